using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace ExchangeRulesSupport
{
    public partial class ADCache
    {
        /// <summary>
        /// The users looked up so far, by address; null for an address no user has.
        /// </summary>
        private Dictionary<string, UserAdData> m_users = new Dictionary<string, UserAdData>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The directory user with this address, or null when there is none. The address is
        /// compared with mail and with the smtp: entries of proxyAddresses; each address is asked
        /// once, later calls get the cached answer. A directory error gives null and is not cached.
        /// </summary>
        public UserAdData GetUser(UserAddress address, IAgentLogFile logFile)
        {
            string strAddress = address.SmtpAddress.Trim();
            UserAdData user = null;
            lock (m_users)
            {
                if (m_users.TryGetValue(strAddress, out user))
                {
                    return user;
                }
            }

            try
            {
                logFile.LogInfo(string.Format("Looking up user '{0}' in ActiveDirectory.", strAddress), EnumAgentLogLevel.Detailed);
                string strValue = ADDirectory.EscapeFilterValue(strAddress);
                using (DirectoryEntry root = new DirectoryEntry(ADDirectory.RootPath))
                using (DirectorySearcher searcher = new DirectorySearcher(root, string.Format("(&(objectClass=user)(|(mail={0})(proxyAddresses=smtp:{0})))", strValue)))
                {
                    SearchResult result = searcher.FindOne();
                    if (result != null)
                    {
                        user = new UserAdData(strAddress, ADDirectory.ToResultset(result.Properties, result.Path));
                        logFile.LogInfo(string.Format("User '{0}' found in ActiveDirectory as '{1}'.", strAddress, user.Properties.FindValue(ADPropertyNamesContainer.LdapDistinguishedName)), EnumAgentLogLevel.Detailed);
                    }
                    else
                    {
                        logFile.LogInfo(string.Format("User '{0}' not found in ActiveDirectory.", strAddress), EnumAgentLogLevel.Detailed);
                    }
                }
            }
            catch (Exception ex)
            {
                logFile.LogError(string.Format("ActiveDirectory lookup of '{0}' failed: {1}", strAddress, ex.Message));
                return null;
            }

            lock (m_users)
            {
                m_users[strAddress] = user;
            }
            return user;
        }

        private void ReleaseUnmanaged()
        {
            lock (m_users)
            {
                foreach (UserAdData user in m_users.Values)
                {
                    if (user != null)
                    {
                        user.Dispose();
                    }
                }
                m_users.Clear();
            }
        }
    }
}
