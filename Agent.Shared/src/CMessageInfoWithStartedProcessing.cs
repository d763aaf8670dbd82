/*
 * Serializable snapshot of one message: its ID, the sender's SMTP address, the envelope recipient
 * addresses, and the local time the snapshot was taken. The equality operators compare the
 * identity fields only, so two snapshots of the same message taken at different times match.
 */
using System;
using System.Collections.Generic;

namespace Agent.Shared
{
    [Serializable]
    public class CMessageInfoWithStartedProcessing
    {
        private string m_sMessageId;
        private string m_sSender;
        private List<string> m_listOfRecipients;
        private DateTime m_dtCreatedDateTime;

        /// <summary>
        /// Parameterless constructor for XmlSerializer, which fills the public read/write
        /// properties after construction.
        /// </summary>
        public CMessageInfoWithStartedProcessing()
        {
            m_sMessageId = null;
            m_sSender = null;
            m_listOfRecipients = new List<string>();
            m_dtCreatedDateTime = DateTime.Now;
        }

        /// <summary>
        /// Recipients are copied from the envelope, not the message headers, in envelope order.
        /// Order matters because equality compares them position by position.
        /// </summary>
        public CMessageInfoWithStartedProcessing( Microsoft.Exchange.Data.Transport.MailItem mailItemEnvelope )
        {
            Microsoft.Exchange.Data.Transport.Email.EmailMessage message = mailItemEnvelope.Message;
            m_sMessageId = message.MessageId;
            m_sSender = message.From.SmtpAddress;
            m_listOfRecipients = new List<string>();
            Microsoft.Exchange.Data.Transport.EnvelopeRecipientCollection envelopeRecipientCollection = mailItemEnvelope.Recipients;
            for ( int i = 0; i < envelopeRecipientCollection.Count; i++ )
            {
                m_listOfRecipients.Add( envelopeRecipientCollection[i].Address.ToString() );
            }
            m_dtCreatedDateTime = DateTime.Now;
        }

        /// <summary>
        /// Two reference-equal values, including two nulls, give true, and a single null gives
        /// false. Otherwise the message ID, sender and recipient list must match under ordinal,
        /// case-sensitive comparison, and CreatedDateTime is ignored. For example, recipients [a,
        /// b] against [b, a] are unequal because order counts.
        /// </summary>
        public static bool operator ==( CMessageInfoWithStartedProcessing a, CMessageInfoWithStartedProcessing b )
        {
            if ( System.Object.ReferenceEquals( a, b ) )
            {
                return true;
            }
            if ( ( ( object ) a == null ) || ( ( object ) b == null ) )
            {
                return false;
            }

            if ( a.MessageId != b.MessageId || 
                 a.ListOfRecipients.Count != b.ListOfRecipients.Count || 
                 a.Sender != b.Sender )
            {
                return false;
            }

            for ( int i = 0; i < a.ListOfRecipients.Count; i++ )
            {
                if ( a.ListOfRecipients[i] != b.ListOfRecipients[i] )
                {
                    return false;
                }
            }

            return true;
        }

        public static bool operator !=( CMessageInfoWithStartedProcessing a, CMessageInfoWithStartedProcessing b )
        {
            return !( a == b );
        }

        public override bool Equals( object o )
        {
            return base.Equals( o );
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public string MessageId
        {
            get { return m_sMessageId; }
            set { m_sMessageId = value; }
        }

        public string Sender
        {
            get { return m_sSender; }
            set { m_sSender = value; }
        }

        public List<string> ListOfRecipients
        {
            get { return m_listOfRecipients; }
            set { m_listOfRecipients = value; }
        }

        public DateTime CreatedDateTime
        {
            get { return m_dtCreatedDateTime; }
            set { m_dtCreatedDateTime = value; }
        }
    }
}
