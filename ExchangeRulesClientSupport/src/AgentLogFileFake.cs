using System;

using ExchangeRulesSupport;

namespace ExchangeRulesClientSupport
{
    /// <summary>
    /// A log file that keeps nothing: the rule tester passes it where the rules library logs, so
    /// testing a rule leaves the agent's logs untouched.
    /// </summary>
    public class AgentLogFileFake : IAgentLogFile
    {
        public EnumAgentLogLevel LogLevel { get; set; }

        public void LogInfo(string strMessage, EnumAgentLogLevel level) { }

        public void LogError(string strMessage) { }

        public void LogException(Exception ex) { }

        public void SystemEventLogError(string strMessage) { }

        public void SystemEventLogWarning(string strMessage) { }

        public void ResetIfNecessary() { }

        public void SetMaxLogsCount(int nMaxLogsCount) { }
    }
}
