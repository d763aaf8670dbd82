/*
 * Collects every message sent to the agent log interface, whatever its level, into a public list
 * the tests inspect; LogLevel is only stored, and resetting and log-count limits do nothing.
 */
using System;
using System.Collections.Generic;
using ExchangeRulesSupport;

namespace ExchangeRules.Tests
{
    /// <summary>Keeps the log lines in memory for the tests.</summary>
    class TestLogFile : IAgentLogFile
    {
        public List<string> Lines = new List<string>();
        public EnumAgentLogLevel LogLevel { get; set; }
        public void LogInfo(string strMessage, EnumAgentLogLevel level) { Lines.Add(strMessage); }
        public void LogError(string strMessage) { Lines.Add(strMessage); }
        /// <summary>
        /// Exceptions are stored as ToString text, so their stack traces end up in the list.
        /// </summary>
        public void LogException(Exception ex) { Lines.Add(ex.ToString()); }
        public void SystemEventLogError(string strMessage) { Lines.Add(strMessage); }
        public void SystemEventLogWarning(string strMessage) { Lines.Add(strMessage); }
        public void ResetIfNecessary() { }
        public void SetMaxLogsCount(int nMaxLogsCount) { }
    }
}
