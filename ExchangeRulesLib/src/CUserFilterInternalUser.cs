/*
 * A user filter with no settings that matches users whom IsAddressInternal classifies as internal.
 * It records the check and its outcome in a new child node of the selection trace and in the log.
 * OnlyOneInstanceAllowed is true and Editable is false. It holds no state, so Clone returns a
 * fresh instance.
 */
using System;
using ExchangeRulesSupport;

namespace ExchangeRulesLib
{
    // user filter which matches users located inside the organization
    [Serializable()]
    public class CUserFilterInternalUser: IUserFilter
    {
        #region IUserFilter Members

        public string DisplayName
        {
            get { return "Internal Users"; }
        }

        public string CondtionString()
        {
            return "Internal Users";
        }

        public IUserFilter Clone()
        {
            return new CUserFilterInternalUser();
        }

        public bool MatchActiveDirectoryUser(UserAddress userAddress, ADCache cache, CUserFilterOptions options, CTreeNode<CSelectionTrackItem> selectionTrack, IAgentLogFile logFile)
        {
            CTreeNode<CSelectionTrackItem> nodeSelectionTrack = selectionTrack.AddChild(new CSelectionTrackItem());
            string strMessage = string.Format("Checking if user '{0}' is internal one.", userAddress.SmtpAddress);
            logFile.LogInfo(strMessage, EnumAgentLogLevel.Info);
            nodeSelectionTrack.Data.AddMessage(strMessage);
            // The node passed down is this filter's own child, so the helper's "exists in
            // ActiveDirectory" message appears beneath this check.
            if (CUserFilterHelpers.IsAddressInternal(userAddress, cache, options, logFile, nodeSelectionTrack))
            {
                nodeSelectionTrack.Data.AddMessage("User is internal one.");
                return true;
            }
            nodeSelectionTrack.Data.AddMessage("User is not internal one.");
            return false;
        }

        public bool OnlyOneInstanceAllowed
        {
            get { return true; }
        }

        public bool Editable
        {
            get { return false; }
        }

        #endregion
    }

}
