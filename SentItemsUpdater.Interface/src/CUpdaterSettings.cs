/*
 * Options that travel by value to the remote updater with each mail.
 */
using System;

namespace SentItemsUpdater.Interface
{
    [Serializable]
    public class CUpdaterSettings
    {
        public bool ReplaceOutlookCopy { get; set; }
        public bool CreateAllCopies { get; set; }
    }
}
