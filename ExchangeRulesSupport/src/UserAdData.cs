/*
 * Holds one user's primary SMTP address, the AD property set supplied by the caller, a per-user
 * group-membership cache and a native data handle. AllSmtpAddresses merges the primary address
 * with the mail and proxyAddresses values into one list without case-insensitive duplicates.
 * Dispose(true) disposes the native handle.
 */
using System;


namespace ExchangeRulesSupport
{
    public class UserAdData : IDisposable
    {
        protected string m_strEmailAddress;
        protected ADQueryResultset m_mapAdValues = null;
        protected UserAdGroups m_groups = null;
        protected readonly UserAdDataHandle m_pUserDataNative;

        public string SmtpAddress {get {return m_strEmailAddress;}}
        public UserAdGroups Groups {get {return m_groups;}}
        public ADQueryResultset Properties {get {return m_mapAdValues;}}

        /// <summary>
        /// properties may be null; AllSmtpAddresses then returns only the primary address.
        /// </summary>
        public UserAdData(string strEmailAddress, ADQueryResultset properties)
        {
            m_strEmailAddress = strEmailAddress;
            m_mapAdValues = properties;
            m_groups = new UserAdGroups();
            m_pUserDataNative = new UserAdDataHandle();
        }

        /// <summary>
        /// The user's SMTP addresses: mail and the smtp: entries of proxyAddresses.
        /// </summary>
        public string[] AllSmtpAddresses()
        {
            System.Collections.Generic.List<string> addresses = new System.Collections.Generic.List<string>();
            addresses.Add(m_strEmailAddress);
            // A missing property, or one that is not an ADValueString, is treated as empty.
            ADValueString mail = (m_mapAdValues == null) ? null : m_mapAdValues.FindValue("mail") as ADValueString;
            ADValueString proxies = (m_mapAdValues == null) ? null : m_mapAdValues.FindValue("proxyAddresses") as ADValueString;
            System.Collections.Generic.List<string> candidates = new System.Collections.Generic.List<string>();
            if (mail != null)
            {
                foreach (string strMail in mail)
                    candidates.Add(strMail);
            }
            // The prefix test ignores case, so SMTP: and smtp: entries both pass and lose their
            // five-character prefix.
            if (proxies != null)
            {
                foreach (string strProxy in proxies)
                {
                    // Only the smtp: entries are mail addresses; SMTP: marks the main one.
                    if (strProxy.StartsWith("smtp:", StringComparison.OrdinalIgnoreCase))
                        candidates.Add(strProxy.Substring(5));
                }
            }
            foreach (string strSmtp in candidates)
            {
                if (!addresses.Exists(s => string.Equals(s, strSmtp, StringComparison.OrdinalIgnoreCase)))
                    addresses.Add(strSmtp);
            }
            return addresses.ToArray();
        }

        unsafe public AD.CUserAdData* UserDataNative() 
        {
            return m_pUserDataNative;
        }

        // AD_UserData
        public void ReleaseManagedState()
        {
        }

        #region IDisposable Implementation

        protected virtual void Dispose(bool b)
        {
            // The finally block disposes the native handle even if ReleaseManagedState throws;
            // with b false nothing is released here.
            if (b)
            {
                try
                {
                    // Dispose managed resources.
                    ReleaseManagedState();
                }
                finally
                {
                    ((IDisposable)m_pUserDataNative).Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
