/*
 * The recipients' variant of the SMTP address filter. It reuses the base matching unchanged, and
 * each of its constructors hands true for the main-address-only flag to the base. So a recipient
 * is compared by the address on the message alone unless UseMainAddressOnly is changed later.
 * Clone is overridden so copies keep this type.
 */
using System;
using System.Collections.Generic;
using ExchangeRulesSupport;

namespace ExchangeRulesLib
{
    // address filter
    [Serializable()]
    public class CUserFilterSmtpAddressRecipients : CUserFilterSmtpAddress
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public CUserFilterSmtpAddressRecipients()
        {
            m_bUseMainAddressOnly = true;
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="addresses"></param>
        public CUserFilterSmtpAddressRecipients(CAddressVector addresses) : 
            base(addresses, true)
        {
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="strAddress">separated by comma list of addresses</param>
        public CUserFilterSmtpAddressRecipients(string strAddress, bool bUseMainAddressOnly) :
            base(strAddress, true)
        {
            
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="addresses"></param>
        public CUserFilterSmtpAddressRecipients(IEnumerable<string> addresses, bool bUseMainAddressOnly) :
            base(addresses, true)
        {
        }

        #region IUserFilter Members

        public override string DisplayName
        {
            get { return "E-mail"; }
        }

        /// <summary>
        /// Builds the copy through the IEnumerable constructor, so the clone is given a new list of
        /// copied address strings.
        /// </summary>
        public override IUserFilter Clone()
        {
            List<string> addresses = new List<string>();
            foreach (string strAddress in Addresses)
            {
                addresses.Add((string)strAddress.Clone());
            }
            return new CUserFilterSmtpAddressRecipients(addresses, m_bUseMainAddressOnly);
        }

        #endregion
    }

}
