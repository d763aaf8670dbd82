/*
 * Shared Active Directory checks for user filters: finding a user's distinguished name, and
 * deciding whether an address belongs to the organization. IsAddressInternal first trusts any
 * location already stored on the address. After that it falls back to the distinguished name,
 * calling GetObjectDN to query the AD cache only when the options allow a deep search for that
 * address type.
 */
using System;
using ExchangeRulesSupport;

namespace ExchangeRulesLib
{
    /// <summary>
    /// helper functions shared by user filters
    /// </summary>
    static class CUserFilterHelpers
    {
        /// <summary>
        /// returns distinguished name of the user, querying Active Directory if deep search is allowed
        /// </summary>
        public static string GetObjectDN(UserAddress userAddress, ADCache cache, CUserFilterOptions options, IAgentLogFile logFile)
        {
            // DistinguishedName must be non-null. A DN made only of whitespace trims to empty and
            // is treated as absent.
            string strDN = userAddress.DistinguishedName.Trim();
            if (strDN.Length > 0)
            {
                return strDN;
            }
            // The cache is consulted only for a sender with DeepSenderAdSearch or a recipient with
            // DeepRecipientAdSearch. Any other address type, or the option turned off, returns the
            // empty string.
            if ((userAddress.AddressType == UserAddress.EnumAddressType.sender && options.DeepSenderAdSearch)
                ||
                (userAddress.AddressType == UserAddress.EnumAddressType.recipient && options.DeepRecipientAdSearch))
            {
                logFile.LogInfo(string.Format("User {0} has no DN. Querying ActiveDirectory.", userAddress.SmtpAddress), EnumAgentLogLevel.Info);
                UserAdData userData = cache.GetUser(userAddress, logFile);
                if (null != userData)
                {
                    ADQueryResultset userProperties = userData.Properties;
                    if (null != userProperties)
                    {
                        // The DN is read from the user's own property set. A user found without
                        // that property still yields an empty result.
                        IADValue value = userProperties.FindValue(ADPropertyNamesContainer.LdapDistinguishedName);
                        if (null != value)
                        {
                            strDN = value.ToString();
                        }
                    }
                }
            }
            return strDN;
        }

        /// <summary>
        /// checks whether the address belongs to an internal user
        /// </summary>
        public static bool IsAddressInternal(UserAddress address, ADCache cache, CUserFilterOptions options, IAgentLogFile logFile, CTreeNode<CSelectionTrackItem> nodeSelectionTrack)
        {
            logFile.LogInfo(string.Format("Checking user {0} location.", address.SmtpAddress), EnumAgentLogLevel.Info);
            // A stored classification short-circuits every AD lookup, so an address marked
            // external returns false even if it carries a DN.
            if (address.UserLocation == UserAddress.EnumUserLocation.internalUser)
            {
                logFile.LogInfo("User address already classified as internal one", EnumAgentLogLevel.Info);
                return true;
            }
            if (address.UserLocation == UserAddress.EnumUserLocation.externalUser)
            {
                logFile.LogInfo("User address already classified as external one", EnumAgentLogLevel.Info);
                return false;
            }
            switch (address.AddressType)
            {
                case UserAddress.EnumAddressType.sender:
                    {
                        // A sender that already carries a DN counts as internal whatever the
                        // options say. The length test is on the untrimmed string.
                        if (address.DistinguishedName.Length > 0)
                        {
                            nodeSelectionTrack.Data.AddMessage(string.Format("User '{0}' exists in ActiveDirectory as '{1}'", address.SmtpAddress, address.DistinguishedName));
                            return true;
                        }
                        if (options.DeepSenderAdSearch)
                        {
                            string strDN = GetObjectDN(address, cache, options, logFile);
                            if (strDN.Length > 0)
                            {
                                nodeSelectionTrack.Data.AddMessage(string.Format("User '{0}' exists in ActiveDirectory as '{1}'", address.SmtpAddress, strDN));
                                return true;
                            }
                        }
                    }
                    break;
                case UserAddress.EnumAddressType.recipient:
                    {
                        // A recipient's own DN is only looked at when DeepRecipientAdSearch is on.
                        // In that case GetObjectDN returns that DN before touching the cache.
                        if (options.DeepRecipientAdSearch)
                        {
                            string strDN = GetObjectDN(address, cache, options, logFile);
                            if (strDN.Length > 0)
                            {
                                nodeSelectionTrack.Data.AddMessage(string.Format("User '{0}' exists in ActiveDirectory as '{1}'", address.SmtpAddress, strDN));
                                return true;
                            }
                        }
                    }
                    break;
            }
            // Reached for addresses of any other type, and for those with no DN found.
            return false;
        }
    }
}
