/*
 * Writes software updater log lines into a "SoftwareUpdaterLogs" folder by overriding hooks of a
 * managed log-file base class. The constructor builds the folder path and creates the folder. The
 * file manager is created only when first needed, using that path. Each line gets a timestamp
 * prefix and passes through unchanged, and reset requests are throttled by the time since the last
 * reset.
 */
using System;
using System.IO;
using C2Common.LogFile;

namespace SELRANO.Shared.SoftwareUpdater.Support
{
    public class CSoftwareUpdaterLogFile : C2LogFileManaged
    {
        private string m_strDirectoryPath;
        private DateTime m_timeLastReset;

        /// <summary>
        /// Both "C:\Logs" and "C:\Logs\" become "C:\Logs\SoftwareUpdaterLogs", with no trailing
        /// backslash.
        /// </summary>
        public CSoftwareUpdaterLogFile(string strDirectoryPath)
        {
            if(!strDirectoryPath.EndsWith("\\"))
            {
                m_strDirectoryPath = strDirectoryPath + "\\";
            }
            else
            {
                m_strDirectoryPath = strDirectoryPath;
            }
            m_strDirectoryPath += "SoftwareUpdaterLogs";

            EnsureDirectoryExist();

            // Starting the clock here means a reset asked for in the first seconds after
            // construction is skipped.
            m_timeLastReset = DateTime.Now;
        }

        protected override string GetReportHeader()
        {
            string strHeader  = "#------------------------------------------------------------------------" + Environment.NewLine;
                   strHeader += "#" + Environment.NewLine;
                   strHeader += "#                            Software Updater Log file";
                   strHeader += Environment.NewLine;
                   strHeader += "#" + Environment.NewLine;
                   strHeader += "#------------------------------------------------------------------------" + Environment.NewLine;
            return strHeader;
        }

        protected override string GetLinePrefix()
        {
            // Gives, for example, "2024.01.05 14:03:09 " with a trailing space before the text.
            return string.Format("{0} ", DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"));
        }

        protected override string AdjustStringLine(string strLine)
        {
            return strLine;
        }

        protected override void EnsureLogFileManagerExists()
        {
            if(null == m_pManager)
            {
                // The cast makes the size product a long: 2 * 1024 * 1024 = 2,097,152.
                m_pManager = new C2LogFileManager(m_strDirectoryPath, 20, (long)2 * 1024 * 1024, "txt");
            }
        }

        private void DeleteOldFiles()
        {
            if(m_pManager != null)
            {
                m_pManager.DeleteOldFiles();
            }
        }

        public override bool ResetIfNecessary()
        {
            TimeSpan timeDiff = DateTime.Now.Subtract(m_timeLastReset);
            // This checks the Minutes and Seconds components of the span, not its total. For
            // example, 2.5 s returns false, while 5 s or 1 min 1 s calls the base reset.
            if(timeDiff.Minutes > 0 || timeDiff.Seconds > 3)
            {
                m_timeLastReset = DateTime.Now;
                return base.ResetIfNecessary();
            }
            return false;
        }

        //--------------------------------------------------
        //  D I R E C T O R Y   H A N D L I N G
        //-------------------------------------------------- Directory handling

        public void EnsureDirectoryExist()
        {
            if(!Directory.Exists(m_strDirectoryPath))
            {
                Directory.CreateDirectory(m_strDirectoryPath);
            }
        }
    }
}
