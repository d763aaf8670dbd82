/*
 * Pairs an Exchange EmailMessage with its MailItem envelope and turns the sender and each valid
 * envelope recipient into UserAddress objects. Recipients are kept both as an ordered list, used
 * for enumeration, counting and the joined string, and as a map back to the originating
 * EnvelopeRecipient. That map lets callers act on the envelope entry for a given address.
 * Everything is gathered once in the constructor, so later changes to the envelope are not
 * reflected.
 */
namespace ExchangeRulesAgent
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Microsoft.Exchange.Data.Transport;
    using Microsoft.Exchange.Data.Transport.Email;
    using ExchangeRulesSupport;
    using ExchangeRulesLib;

    /// <summary>
    /// Class encapsulates email message and envelope classes.
    /// </summary>
    class CEmailMessageWrapper
    {
        private EmailMessage m_message;
        private MailItem m_messageEnvelope;
        private UserAddress m_senderAddress;
        /// <summary>
        /// Holds the same UserAddress instances that serve as keys in m_mapEnvelopeRecips, in
        /// envelope order.
        /// </summary>
        private List<UserAddress> m_listRecipientAddresses = new List<UserAddress>();
        // Map of message recipients UserAdress -> Envelope recipient
        private Dictionary<UserAddress, EnvelopeRecipient> m_mapEnvelopeRecips = new Dictionary<UserAddress, EnvelopeRecipient>();

        public CEmailMessageWrapper(MailItem messageEnvelope, EmailMessage message)
        {
            m_message = message;
            m_messageEnvelope = messageEnvelope;
            // Create sender
            EmailRecipient sender = message.Sender;
            // A message without a sender cannot be wrapped, so construction fails instead of
            // leaving m_senderAddress null.
            if (sender == null)
            {
                throw new Exception("Failed to obtain sender data from message.");
            }
            // The sender is built from the envelope-level properties, while each recipient below
            // uses the properties of its own EnvelopeRecipient.
            m_senderAddress = new UserAddress(sender.SmtpAddress, UserAddress.EnumAddressType.Sender, 
                messageEnvelope.Properties, GlobalObjects.Instance.LogFile);
            // Create recipients
            EnvelopeRecipientCollection recipients = messageEnvelope.Recipients;
            // May be null if configured Journalling envelope
            if (recipients != null)
            {
                foreach (EnvelopeRecipient recip in recipients)
                {
                    string recipAddr = recip.Address.ToString();
                    // Recipients whose address text is empty, or whose Address reports invalid,
                    // are skipped. RecipientsCount can therefore be lower than the envelope's own
                    // recipient count.
                    if ((recipAddr != null) && (recipAddr.Length > 0))
                    {
                        if (recip.Address.IsValid)
                        {
                            UserAddress addrRcp =
                                new UserAddress(recipAddr, UserAddress.EnumAddressType.Recipient, recip.Properties,
                                    GlobalObjects.Instance.LogFile);
                            m_listRecipientAddresses.Add(addrRcp);
                            // Dictionary.Add throws on a duplicate key. Lookups in
                            // EnvelopeAddressFromUserAddress must pass an object equal to one
                            // created here, such as an item taken from Recipients.
                            m_mapEnvelopeRecips.Add(addrRcp, recip);
                        }
                    }
                } // rof
            }
        } // end of constructor

        /// <summary>
        /// Exchange email message
        /// </summary>
        public EmailMessage Message
        {
            get
            {
                return m_message;
            }
        }

        /// <summary>
        /// Return message envelope
        /// </summary>
        public MailItem Envelope
        {
            get
            {
                return m_messageEnvelope;
            }
        }

        public UserAddress SenderAddress
        {
            get
            {
                return m_senderAddress;
            }
        }

        /// <summary>
        /// Return message recipient addresses
        /// </summary>
        public IEnumerable<UserAddress> Recipients
        {
            get
            {
                return m_listRecipientAddresses;
            }
        }

        public int RecipientsCount
        {
            get
            {
                return m_listRecipientAddresses.Count;
            }
        }

        /// <summary>
        /// Return concatenated message recipient addresses
        /// </summary>
        public string RecipientsString
        {
            get
            {
                // Every address is followed by a semicolon, including the last. Two recipients
                // give "a@x;b@y;", and no recipients give an empty string.
                var sb = new StringBuilder();
                foreach (UserAddress addrRcp in m_listRecipientAddresses)
                {
                    sb.Append(addrRcp.SmtpAddress);
                    sb.Append(';');
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns the envelope recipient that produced the given address, or null when the address
        /// is not one of this wrapper's recipients.
        /// </summary>
        public EnvelopeRecipient EnvelopeAddressFromUserAddress(UserAddress userAddress)
        {
            EnvelopeRecipient recip = null;
            if(m_mapEnvelopeRecips.TryGetValue(userAddress, out recip))
            {
                return recip;
            }
            return null;
        }
    }
}
