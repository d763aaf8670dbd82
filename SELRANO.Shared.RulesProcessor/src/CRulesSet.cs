namespace SELRANO.Shared.RulesProcessor
{
    /// <summary>
    /// A set of rules chosen for some of a message's recipients; the agent keeps these per forked
    /// copy (Agent.Shared.CBifurcatedRulesContainer).
    /// </summary>
    public class CRulesSet
    {
    }
}
