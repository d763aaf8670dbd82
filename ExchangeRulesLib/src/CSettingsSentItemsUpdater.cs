/*
 * Holds three flags for the sent-items updater, serializable with the other settings. A new
 * instance is inactive, with SaveAllCopiesOfMessage off and ReplaceOutlookCopyOfMessage on. Clone
 * copies each flag into a new instance.
 */
using System;

namespace ExchangeRulesLib
{
    [Serializable()]
    public class CSettingsSentItemsUpdater
    {
        public bool Activated
        {
            get;
            set;
        }

        public bool SaveAllCopiesOfMessage
        {
            get;
            set;
        }

        public bool ReplaceOutlookCopyOfMessage
        {
            get;
            set;
        }

        public CSettingsSentItemsUpdater()
        {
            Activated = false;
            SaveAllCopiesOfMessage = false;
            ReplaceOutlookCopyOfMessage = true;
        }

        public CSettingsSentItemsUpdater Clone()
        {
            CSettingsSentItemsUpdater copy = new CSettingsSentItemsUpdater();
            copy.Activated = Activated;
            copy.SaveAllCopiesOfMessage = SaveAllCopiesOfMessage;
            copy.ReplaceOutlookCopyOfMessage = ReplaceOutlookCopyOfMessage;
            return copy;
        }
    }
}
