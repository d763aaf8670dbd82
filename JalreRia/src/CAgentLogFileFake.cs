/*
 * Implements the agent log file interface with members that do nothing: every logging, system
 * event log, limit and reset call returns at once without recording anything. LogLevel always
 * reads Debug whatever has been called before.
 */
using System;
using C2Common.LogFile;

namespace JalreRia
{
    class CAgentLogFileFake : global::Common.IAgentLogFile
    {
        #region IAgentLogFile Members

        public void LogInfoMessage(string strInfo, EnumC2LogFileLevel level)
        {
        }

        public void LogInfoMessage(string strInfo)
        {
        }

        public void LogInfoMulitiline(string strInfo, EnumC2LogFileLevel level)
        {
        }

        public bool LogErrorMessage(string strError)
        {
            // Returns true for any input, so callers that branch on this result always take their
            // success path.
            return true;
        }

        public void LogException(Exception ex)
        {
        }

        public void LogException(Exception ex, string strAdditionalInfo)
        {
        }

        public void SystemEventLogError(string strErrorMessage)
        {
        }

        public void SystemEventLogWarning(string strErrorMessage)
        {
        }

        public void SetMaxLogsCount(long nMaxLogsCount)
        {
        }

        public void ResetIfNecessary()
        {
        }

        public EnumC2LogFileLevel LogLevel
        {
            get { return EnumC2LogFileLevel.Debug; }
        }

        #endregion
    }
}
