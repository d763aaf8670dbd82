/*
 * Appends entries to a fixed log file in the temp folder; File.AppendAllText creates the file on
 * the first entry.
 */
using System;
using System.IO;

namespace SentItemsUpdater.UI.Support
{
    /// <summary>The installer's log: one time-stamped line per entry.</summary>
    public static class CLogFiles
    {
        public static string LogFilePath
        {
            get { return Path.Combine(Path.GetTempPath(), "SentItemsUpdaterSetup.log"); }
        }

        public static void Add(string strText)
        {
            // The stamp is local time to the second, and each call opens and closes the file.
            File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + strText + Environment.NewLine);
        }
    }
}
