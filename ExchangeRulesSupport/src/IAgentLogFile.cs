using System;

namespace ExchangeRulesSupport
{
    /// <summary>
    /// Level of the agent's log. The names differ between the parts that use it; each pair of
    /// aliases has one value, so stored settings keep their numbers.
    /// </summary>
    [Serializable]
    public enum EnumAgentLogLevel
    {
        Standard = 0,
        Normal = Standard,
        Info = Standard,
        usual = Standard,
        Detailed = 1,
        Debug = Detailed,
        levelDetailed = Detailed
    }

    /// <summary>
    /// The agent's log file as the rules library, the agent and the administrator call it.
    /// </summary>
    public interface IAgentLogFile
    {
        EnumAgentLogLevel LogLevel { get; set; }

        void LogInfo(string strMessage, EnumAgentLogLevel level);

        void LogError(string strMessage);

        void LogException(Exception ex);

        void SystemEventLogError(string strMessage);

        void SystemEventLogWarning(string strMessage);

        void ResetIfNecessary();

        void SetMaxLogsCount(int nMaxLogsCount);
    }
}
