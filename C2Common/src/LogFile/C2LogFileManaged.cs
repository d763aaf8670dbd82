using System;
using System.Text;

namespace C2Common.LogFile
{
    public enum EnumC2LogFileLevel
    {
        Standard = 0,
        Debug = 1
    }

    /// <summary>
    /// A log file written through a C2LogFileManager: each line gets the prefix and is adjusted by
    /// the subclass; each new file starts with the subclass's header.
    /// </summary>
    public abstract class C2LogFileManaged
    {
        protected C2LogFileManager m_pManager;
        private readonly object m_syncRoot = new object();
        private bool m_bResetRequested;

        protected abstract string GetReportHeader();

        protected abstract string GetLinePrefix();

        protected abstract string AdjustStringLine(string strLine);

        protected abstract void EnsureLogFileManagerExists();

        /// <summary>
        /// Each line of a multi-line message gets the prefix.
        /// </summary>
        public void LogInfoMessage(string strInfo)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string strLine in (strInfo ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                sb.Append(GetLinePrefix()).Append(AdjustStringLine(strLine)).Append(Environment.NewLine);
            }
            lock (m_syncRoot)
            {
                EnsureLogFileManagerExists();
                if (m_bResetRequested)
                {
                    m_pManager.StartNewFile();
                    m_bResetRequested = false;
                }
                m_pManager.Write(sb.ToString(), GetReportHeader);
            }
        }

        /// <summary>
        /// Starts a new file when the day has changed since the current one began; true when it
        /// will.
        /// </summary>
        public virtual bool ResetIfNecessary()
        {
            lock (m_syncRoot)
            {
                if (m_pManager == null || m_pManager.CurrentFilePath == null) return false;
                DateTime started = System.IO.File.GetCreationTime(m_pManager.CurrentFilePath);
                if (started.Date == DateTime.Now.Date) return false;
                m_bResetRequested = true;
                return true;
            }
        }
    }
}
