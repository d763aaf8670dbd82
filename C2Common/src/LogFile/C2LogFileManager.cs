using System;
using System.IO;
using System.Linq;

namespace C2Common.LogFile
{
    /// <summary>
    /// The files of one log in one folder: "yyyyMMdd_HHmmss.ext", a new one when the current one
    /// passes the byte limit, the oldest deleted past the file limit.
    /// </summary>
    public class C2LogFileManager
    {
        private readonly string m_strDirectory;
        private int m_nMaxFiles;
        private readonly long m_nMaxBytes;
        private readonly string m_strExtension;
        private string m_strCurrentFile;

        public C2LogFileManager(string strDirectory, int nMaxFiles, long nMaxBytes, string strExtension)
        {
            m_strDirectory = strDirectory;
            m_nMaxFiles = nMaxFiles;
            m_nMaxBytes = nMaxBytes;
            m_strExtension = strExtension;
        }

        public string CurrentFilePath
        {
            get { return m_strCurrentFile; }
        }

        public int MaxFiles
        {
            get { return m_nMaxFiles; }
            set { m_nMaxFiles = value; }
        }

        /// <summary>
        /// Writes the lines to the current file; a new file starts with the header.
        /// </summary>
        public void Write(string strText, Func<string> header)
        {
            Directory.CreateDirectory(m_strDirectory);
            if (m_strCurrentFile == null || !File.Exists(m_strCurrentFile)
                || new FileInfo(m_strCurrentFile).Length >= m_nMaxBytes)
            {
                StartNewFile();
                File.AppendAllText(m_strCurrentFile, header());
            }
            File.AppendAllText(m_strCurrentFile, strText);
        }

        /// <summary>
        /// The next write goes to a new file.
        /// </summary>
        public void StartNewFile()
        {
            string strName = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            string strPath = Path.Combine(m_strDirectory, strName + "." + m_strExtension);
            for (int i = 1; File.Exists(strPath); i++)
                strPath = Path.Combine(m_strDirectory, string.Format("{0}_{1}.{2}", strName, i, m_strExtension));
            m_strCurrentFile = strPath;
            DeleteOldFiles();
        }

        /// <summary>
        /// Keeps the newest files up to the limit, counting the current one.
        /// </summary>
        public void DeleteOldFiles()
        {
            if (!Directory.Exists(m_strDirectory)) return;
            int nKeep = Math.Max(1, m_nMaxFiles) - 1;
            foreach (FileInfo file in new DirectoryInfo(m_strDirectory).GetFiles("*." + m_strExtension)
                .Where(f => f.FullName != m_strCurrentFile)
                .OrderByDescending(f => f.Name).Skip(nKeep))
            {
                try { file.Delete(); }
                catch (IOException) { }
            }
        }
    }
}
