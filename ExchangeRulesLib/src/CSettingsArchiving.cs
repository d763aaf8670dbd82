using System;
using System.IO;
using System.Reflection;

namespace ExchangeRulesLib
{
    [Serializable()]
    public class CSettingsArchiving
    {
        // whether archiving is activated
        public bool ArchivingActivated { get; set; }

        // folder where archive is stored
        public string ArchiveFolderPath { get; set; }

        // whether messages should be automatically deleted after x time period
        public bool DeleteOldMessages { get; set; }

        /// <summary>
        /// Used with DeleteOldMessages; the default is 30 days.
        /// </summary>
        public int DeleteOldMessagesDaysCount { get; set; }

        public string EmlFilenameFormat { get; set; }


        public CSettingsArchiving()
        {
            ArchivingActivated = false;
            DeleteOldMessages = true;
            DeleteOldMessagesDaysCount = 30;
            EmlFilenameFormat = "[sender]_[recipients]_[subject]";
            // CodeBase is a URI. Removing the "file:\" prefix (Windows) or "file:" (Mono) left by
            // Path.GetDirectoryName turns it into a local folder path, and the archive goes in an
            // "Archive" folder next to the assembly.
            string dll = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
            ArchiveFolderPath = System.IO.Path.Combine(dll, "Archive");

            ArchiveFolderPath = ArchiveFolderPath.Replace(@"file:\", "").Replace("file:", "");
        }

        public CSettingsArchiving Clone()
        {
            CSettingsArchiving clone = new CSettingsArchiving();
            // ArchiveFolderPath and EmlFilenameFormat must not be null here, or Clone throws.
            clone.ArchiveFolderPath = (string)ArchiveFolderPath.Clone();
            clone.ArchivingActivated = ArchivingActivated;
            clone.DeleteOldMessages = DeleteOldMessages;
            clone.DeleteOldMessagesDaysCount = DeleteOldMessagesDaysCount;
            clone.EmlFilenameFormat = (string)EmlFilenameFormat.Clone();
            return clone;
        }
    }
}
