/*
 * Writes an error entry to the Windows event log under the given source, first registering that
 * source in the application's log if it does not yet exist.
 */
using System.Diagnostics;
using SELRANO.Settings.Server.Properties;

namespace SELRANO.Settings.Server
{
    class CHelperSystemEventLog
    {
        static public void Error(string strSource, string strMessage)
        {
            if (!EventLog.SourceExists(strSource))
            {
                EventLog.CreateEventSource(strSource, Resources.IDS_APPLICATION);
            }

            EventLog.WriteEntry(strSource, strMessage, EventLogEntryType.Error);
        }

    }
}
