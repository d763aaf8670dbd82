/*
 * Presents a message's sender as an IEmailPerson by building a sender-type UserAddress from its
 * SMTP address. OtherAddresses is always null.
 */
using Microsoft.Exchange.Data.Transport;
using UserAddress = ExchangeRulesSupport.UserAddress;
using Common;
using C2Common.LogFile;
using Microsoft.Exchange.Data.Transport.Email;

namespace Agent.Shared 
{
    public class CEmailPersonSender : IEmailPerson
    {
        EmailRecipient m_sender;
        UserAddress m_address;

        /// <summary>
        /// The address takes its properties from the mail item envelope, not from the sender
        /// object. The as cast yields null when logFile lacks the other log interface.
        /// </summary>
        public CEmailPersonSender( EmailRecipient sender, MailItem envelope, IAgentLogFile logFile )
        {
            m_sender = sender;
            m_address = 
                new UserAddress( sender.SmtpAddress, UserAddress.EnumAddressType.Sender, 
                                 envelope.Properties, logFile as ExchangeRulesSupport.IAgentLogFile );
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
    }
}
