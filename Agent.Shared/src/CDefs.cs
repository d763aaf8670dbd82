/*
 * Holds shared string keys: three property names with a common prefix and two custom mail header
 * names, all as public static fields.
 */
namespace Agent.Shared
{
    public class CDefs
    {
        public static string PropExpandedMessage = "CalneLia.ExpandedMessage";
        public static string PropBifurcatedRules = "CalneLia.BifurcatedRules";
        public static string PropMessageProcessed = "CalneLia.MessageProcessed";

        public static string HeaderNameAutoResponse = "X-C2AutoRespond";
        public static string HeaderExchangeServersNames = "X-C2ExchangeServersNames";
    }
}
