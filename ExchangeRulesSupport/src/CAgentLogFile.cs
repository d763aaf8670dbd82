/*
 * Writes the agent's messages through the inherited LogInfoMessage, with each line prefixed by
 * local time and managed thread id. Info messages pass only when their level is at or below
 * LogLevel. Errors, exceptions and event-log messages pass at every level, each with a prefix
 * naming its kind. EnsureLogFileManagerExists builds the file manager only while m_pManager is
 * null, using the folder and the current maximum count. Before that, SetMaxLogsCount only stores
 * the count; afterwards it also updates the manager and prunes files at once.
 */
using System;
using System.Diagnostics;
using System.Threading;
using C2Common.LogFile;

namespace ExchangeRulesSupport
{
    /// <summary>
    /// The agent's log file: one file a day ("yyyyMMdd_HHmmss.log") in the given folder, the oldest
    /// deleted past the maximum count the settings give. Messages above the log level are dropped.
    /// </summary>
    public class CAgentLogFile : C2LogFileManaged, IAgentLogFile
    {
        private const string EventLogSource = "ExchangeRulesAgent";
        private readonly string m_strDirectoryPath;
        private int m_nMaxLogsCount = 10;
        private EnumAgentLogLevel m_logLevel = EnumAgentLogLevel.Standard;

        public CAgentLogFile(string strDirectoryPath)
        {
            m_strDirectoryPath = strDirectoryPath;
        }

        public EnumAgentLogLevel LogLevel
        {
            get { return m_logLevel; }
            set { m_logLevel = value; }
        }

        public void LogInfo(string strMessage, EnumAgentLogLevel level)
        {
            // Standard is 0 and Detailed 1. At level Standard a Detailed message fails (1 <= 0)
            // and is dropped; at Detailed both levels pass.
            if (level <= m_logLevel)
                LogInfoMessage(strMessage);
        }

        public void LogError(string strMessage)
        {
            LogInfoMessage("ERROR: " + strMessage);
        }

        public void LogException(Exception ex)
        {
            LogInfoMessage("EXCEPTION: " + ex.ToString());
        }

        public void SystemEventLogError(string strMessage)
        {
            WriteEventLog(strMessage, EventLogEntryType.Error);
        }

        public void SystemEventLogWarning(string strMessage)
        {
            WriteEventLog(strMessage, EventLogEntryType.Warning);
        }

        void IAgentLogFile.ResetIfNecessary()
        {
            ResetIfNecessary();
        }

        /// <summary>
        /// A changed count takes effect in the current file, deleting the files past it.
        /// </summary>
        public void SetMaxLogsCount(int nMaxLogsCount)
        {
            if (nMaxLogsCount == m_nMaxLogsCount)
                return;
            m_nMaxLogsCount = nMaxLogsCount;
            // Without a manager yet, the stored count is picked up when EnsureLogFileManagerExists
            // creates one.
            if (m_pManager != null)
            {
                m_pManager.MaxFiles = nMaxLogsCount;
                m_pManager.DeleteOldFiles();
            }
        }

        protected override string GetReportHeader()
        {
            return "#------------------------------------------------------------------------" + Environment.NewLine
                 + "#                            Agent log file" + Environment.NewLine
                 + "#------------------------------------------------------------------------" + Environment.NewLine;
        }

        protected override string GetLinePrefix()
        {
            // The thread id tells apart interleaved lines written by concurrent threads.
            return string.Format("{0} [{1}] ", DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"), Thread.CurrentThread.ManagedThreadId);
        }

        protected override string AdjustStringLine(string strLine)
        {
            return strLine;
        }

        protected override void EnsureLogFileManagerExists()
        {
            if (null == m_pManager)
            {
                // The cast makes the product 10 * 1024 * 1024 = 10485760 a long value.
                m_pManager = new C2LogFileManager(m_strDirectoryPath, m_nMaxLogsCount, (long)10 * 1024 * 1024, "log");
            }
        }

        /// <summary>
        /// The message goes to the log file too, as the system event log may refuse it.
        /// </summary>
        private void WriteEventLog(string strMessage, EventLogEntryType type)
        {
            LogInfoMessage(type.ToString().ToUpperInvariant() + ": " + strMessage);
            // Any exception from the event log is swallowed so it does not reach the caller; the
            // message is already in the file.
            try
            {
                EventLog.WriteEntry(EventLogSource, strMessage, type);
            }
            catch (Exception)
            {
            }
        }
    }
}
