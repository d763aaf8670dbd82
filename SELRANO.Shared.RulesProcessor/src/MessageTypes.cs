namespace SELRANO.Shared.RulesProcessor
{
    /// <summary>
    /// Where a message comes from; the editor's preview makes FAKE_RULE_EDITOR messages.
    /// </summary>
    public enum EnumMessageType
    {
        Mail,
        FAKE_RULE_EDITOR
    }

    /// <summary>What a reply action sends.</summary>
    public class CReplyMessageData
    {
    }

    /// <summary>What a forward action sends.</summary>
    public class CForwardMessageData
    {
    }

    /// <summary>A recipient to expand.</summary>
    public interface IRecipientDesc
    {
    }
}

namespace SELRANO.Shared.RulesProcessor.Trace
{
    /// <summary>The record of the rules applied to a message.</summary>
    public class CProcessingTrace
    {
    }
}
