using System;
using C2Common.LogFile;

namespace Common
{
    /// <summary>
    /// The log file of this version of the agent's helpers and the editor.
    /// </summary>
    public interface IAgentLogFile
    {
        void LogInfoMessage(string strInfo, EnumC2LogFileLevel level);

        void LogInfoMessage(string strInfo);

        void LogInfoMulitiline(string strInfo, EnumC2LogFileLevel level);

        bool LogErrorMessage(string strError);

        void LogException(Exception ex);

        void LogException(Exception ex, string strAdditionalInfo);

        void SystemEventLogError(string strErrorMessage);

        void SystemEventLogWarning(string strErrorMessage);

        void SetMaxLogsCount(long nMaxLogsCount);

        void ResetIfNecessary();

        EnumC2LogFileLevel LogLevel { get; }
    }
}
