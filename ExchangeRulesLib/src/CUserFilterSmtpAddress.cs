/*
 * A user filter that matches a user against a list of address patterns held in a CAddressVector.
 * With UseMainAddressOnly set, only the address on the message is tested. Otherwise every SMTP
 * address the AD cache holds for the user is tested, falling back to the message address when AD
 * lists none. CAddressVector.MatchAddress does the matching, and each outcome is written to a new
 * child node of the selection trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExchangeRulesSupport;
namespace ExchangeRulesLib
{
    // user filter which filters users on matching list of addresses
    [Serializable()]
    public class CUserFilterSmtpAddress : IUserFilter
    {
        // set of address filters
        private CAddressVector m_vecAddresses = null;
        // whether we should check all addresses of user according to AD and compare with out white list or only his main address
        protected bool m_bUseMainAddressOnly = true;

        /// <summary>
        /// default constructor
        /// </summary>
        public CUserFilterSmtpAddress()
        {
            m_vecAddresses = new CAddressVector();
        }


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="addresses"></param>
        public CUserFilterSmtpAddress(CAddressVector addresses, bool bUseMainAddressOnly)
        {
            // Keeps the given vector itself, so later changes the caller makes to that object show
            // in this filter.
            m_vecAddresses = addresses;
            m_bUseMainAddressOnly = bUseMainAddressOnly;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="strAddress">separated by comma list of addresses</param>
        public CUserFilterSmtpAddress(string strAddress, bool bUseMainAddressOnly)
        {
            m_vecAddresses = new CAddressVector(strAddress);
            m_bUseMainAddressOnly = bUseMainAddressOnly;
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="addresses"></param>
        public CUserFilterSmtpAddress(IEnumerable<string> addresses, bool bUseMainAddressOnly)
        {
            m_vecAddresses = new CAddressVector(addresses);
            m_bUseMainAddressOnly = bUseMainAddressOnly;
        }

        /// <summary>
        /// list of address filters
        /// </summary>
        public CAddressVector Addresses
        {
            get { return m_vecAddresses; }
            set { m_vecAddresses = value; }
        }

        /// <summary>
        /// whether we should check all addresses of user according to AD and compare with out white list or only his main address
        /// </summary>
        public bool UseMainAddressOnly
        {
            get { return m_bUseMainAddressOnly; }
            set { m_bUseMainAddressOnly = value; }
        }

        #region IUserFilter Members

        /// <summary>
        /// Virtual so the recipients subclass can supply its own name.
        /// </summary>
        public virtual string DisplayName
        {
            get { return "E-mail"; }
        }

        public string CondtionString()
        {
            return m_vecAddresses.ToString();
        }

        public bool MatchActiveDirectoryUser(UserAddress userAddress, ADCache cache, CUserFilterOptions options, CTreeNode<CSelectionTrackItem> selectionTrack, IAgentLogFile logFile)
        {
            bool bMatch = false;
            CTreeNode<CSelectionTrackItem> nodeSelectionTrack = selectionTrack.AddChild(new CSelectionTrackItem());

            logFile.LogInfo(string.Format("Checking if user '{0}' has address matching following list: {1}", userAddress.SmtpAddress, m_vecAddresses.ToString()), EnumAgentLogLevel.Info);
            // Any exception inside the block leaves bMatch as it stood, so a failure before
            // MatchAddress returns false.
            try
            {
                string strSenderAddress = userAddress.SmtpAddress;
                StringVector userAddresses = null;
                if (m_bUseMainAddressOnly)
                {
                    nodeSelectionTrack.Data.AddMessage(
                        string.Format("Checking if user '{0}' has main address matching following list: {1}", strSenderAddress, m_vecAddresses.ToString())
                        );
                    userAddresses = new StringVector(strSenderAddress);
                }
                else
                {
                    nodeSelectionTrack.Data.AddMessage(
                        string.Format("Checking if user '{0}' has any of his addresses matching following list: {1}", strSenderAddress, m_vecAddresses.ToString())
                        );
                    // When all addresses are requested, a user the cache cannot find leaves
                    // userAddresses null and the filter does not match, even if the message
                    // address alone would have.
                    UserAdData userData = cache.GetUser(userAddress, logFile);

                    if (null != userData)
                    {
                        userAddresses = new StringVector(userData.AllSmtpAddresses());
                        if (userAddresses.Count < 1)
                        {
                            userAddresses.Add(strSenderAddress);
                        }
                    }
                }
                if (null != userAddresses)
                {
                    bMatch = m_vecAddresses.MatchAddress(userAddresses);
                }
                if (bMatch)
                {
                    nodeSelectionTrack.Data.AddMessage(
                        "User address matches the list."
                        );
                }
                else
                {
                    nodeSelectionTrack.Data.AddMessage(
                        "User address does not match the list."
                        );
                }
            }
            catch(Exception)
            {

            }

            return bMatch;
        }

        /// <summary>
        /// Several address filters may be added to one collection.
        /// </summary>
        public bool OnlyOneInstanceAllowed
        {
            get { return false; }
        }

        public bool Editable
        {
            get { return true; }
        }


        /// <summary>
        /// Virtual so the recipients subclass returns its own type. The address strings are copied
        /// into a new list and a new vector is built from them.
        /// </summary>
        public virtual IUserFilter Clone()
        {
            List<string> addresses = new List<string>();
            foreach (string strAddress in m_vecAddresses)
            {
                addresses.Add((string)strAddress.Clone());
            }
            return new CUserFilterSmtpAddress(addresses, m_bUseMainAddressOnly);
        }
        #endregion
    }
}
