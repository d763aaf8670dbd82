/*
 * Serializable record of what happened to one attachment: its name, size, disk path, and whether
 * it was saved or removed. All values are auto-properties set by the creator, and SaveToFile has
 * an empty body.
 */
using System;
using Microsoft.Exchange.Data.Transport.Email;
using SELRANO.Shared.RulesProcessor;

namespace Agent.Shared
{
    [Serializable]
    public class CEmailProcessedAttachment : IProcessedAttachment
    {
        #region IProcessedAttachment Members

        public string FilePath
        {
            get;
            set;
        }

        public bool SavedToDisk
        {
            get;
            set;
        }

        public bool RemovedFromMessage
        {
            get;
            set;
        }

        #endregion

        #region IAttachment Members

        public string FileName
        {
            get;
            set;
        }

        public long Size
        {
            get;
            set;
        }

        public void SaveToFile(string strFilePath)
        {
        }

        #endregion

    }
}
