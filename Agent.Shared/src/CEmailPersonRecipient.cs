/*
 * Presents one envelope recipient as an IEmailPerson. It builds a recipient-type UserAddress from
 * the recipient's address string and its own property bag, and keeps the recipient so callers such
 * as the forked-recipient list can reach the native object. OtherAddresses is always null.
 */
using System.Collections.Generic;
using UserAddress = ExchangeRulesSupport.UserAddress;
using Microsoft.Exchange.Data.Transport;
using Common;
using C2Common.LogFile;

namespace Agent.Shared 
{
    public class CEmailPersonRecipient : IEmailPerson
    {
        UserAddress m_address;
        Microsoft.Exchange.Data.Transport.EnvelopeRecipient m_recipient;

        /// <summary>
        /// The as cast passes null to UserAddress when logFile does not also implement the
        /// ExchangeRulesSupport log interface.
        /// </summary>
        public CEmailPersonRecipient( Microsoft.Exchange.Data.Transport.EnvelopeRecipient recipient, IAgentLogFile logFile )
        {
            m_recipient = recipient;

            string strAddress = recipient.Address.ToString();
            m_address = new UserAddress( 
                strAddress, 
                UserAddress.EnumAddressType.Recipient,
                recipient.Properties, logFile as ExchangeRulesSupport.IAgentLogFile );
        }



        public Microsoft.Exchange.Data.Transport.EnvelopeRecipient WrappedObject
        {
            get
            {
                return m_recipient;
            }
        }

        #region IEmailPerson Members

        public UserAddress Address
        {
            get { return m_address; }
        }

        public UserAddress[] OtherAddresses
        {
            get { return null; }
        }

        #endregion


        protected void Dump()
        {
            foreach ( KeyValuePair< string, object > pair in m_recipient.Properties)
            {
                string name = pair.Key;
                string sValue = pair.Value.ToString();
            }
        }
    }
}
