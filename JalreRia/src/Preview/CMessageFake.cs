/*
 * Supplies an IMessage for preview, with a sender, an editable subject, attachment and body fakes,
 * and its own processing trace. Reply, Forward, Block, ExpandRecipients, RewriteSenderAddress and
 * MakeSureBodyContentExists do nothing. ChangeBodyFormat reports success, and MessageType always
 * returns FAKE_RULE_EDITOR. Recipients throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using SELRANO.Shared.RulesProcessor;
using Common;
using SELRANO.Shared.RulesProcessor.Trace;

namespace JalreRia.Preview
{
    class CMessageFake : IMessage
    {
        private CSenderFake m_sender;
        private string m_strSubject = "";
        /// <summary>
        /// Created once per message, so repeated Attachments and Body gets return the same objects.
        /// </summary>
        private CAttachmentsCollectionFake m_attachments = new CAttachmentsCollectionFake();
        private CBodyFake m_body = new CBodyFake();
        private CProcessingTrace m_trace = new CProcessingTrace();

        public CMessageFake()
        {
            // The default sender is a fixed address with the eAdSearch address type.
            m_sender = new CSenderFake(new ExchangeRulesSupport.UserAddress("sender@domain.com", ExchangeRulesSupport.UserAddress.EnumAddressType.eAdSearch));
        }
        public CMessageFake(CSenderFake sender)
        {
            // Stored without checks; a null sender makes Sender return null.
            m_sender = sender;
        }

        #region IMessage Members

        public IEmailPerson Sender
        {
            get 
            {
                return m_sender;
            }
        }

        public IRecipientsCollection Recipients
        {
            // Throws on every get.
            get { throw new NotImplementedException(); }
        }

        public string Subject
        {
            get
            {
                return m_strSubject;
            }
            set
            {
                m_strSubject = value;
            }
        }

        public IAttachmentsCollection Attachments
        {
            get
            {
                return m_attachments;
            }
        }

        public IBody Body
        {
            get
            {
                return m_body;
            }
        }

        public void Reply(CReplyMessageData data)
        {
            return;
        }

        public void Forward(CForwardMessageData data)
        {
            return;
        }

        public void Block()
        {
            ;
        }

        public EnumMessageType MessageType
        {
            get
            {
                return EnumMessageType.FAKE_RULE_EDITOR;
            }
        }

        public CProcessingTrace ProcessingTrace
        {
            get { return m_trace; }
        }

        public string MessageID
        {
            // Empty ID and DateTime.MinValue time: this message carries no real identity or
            // timestamp.
            get { return ""; }
        }

        public DateTime MessageTime
        {
            get { return DateTime.MinValue; }
        }

        public void ExpandRecipients(System.Collections.Generic.ICollection<IRecipientDesc> recipients)
        {
            ;
        }

        public bool ChangeBodyFormat(EnumMailFormat targetFormat)
        {
            // Reports success without changing the body.
            return true;
        }

        public void MakeSureBodyContentExists()
        {
            
        }



        public IProcessedAttachmentsCollection ProcessedAttachments
        {
            get
            {
                // Returns a new collection on each get; every member of that collection throws.
                return new CMessageProcessedAttachmentsFake();
            }
        }

        public void RewriteSenderAddress(string address)
        {
            ;
        }

        #endregion
    }
}
