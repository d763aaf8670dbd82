// Stand-in for the Exchange transport API, namespace Microsoft.Exchange.Data.Transport: the mail
// item the transport service hands to an agent, its envelope recipients and the agent base class.
// Only the members the agent and its helpers call; the message itself is a MimeKit message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Exchange.Data.Transport.Email;

namespace Microsoft.Exchange.Data.Transport
{
    /// <summary>
    /// One message in the transport queue: the message, its envelope recipients and the
    /// properties agents and the directory put on it.
    /// </summary>
    public class MailItem
    {
        private EmailMessage m_message;
        private EnvelopeRecipientCollection m_recipients;
        private Dictionary<string, object> m_properties;

        /// <summary>
        /// Messages travel with CRLF line ends, whatever the platform.
        /// </summary>
        internal static readonly MimeKit.FormatOptions SmtpFormat = new MimeKit.FormatOptions { NewLineFormat = MimeKit.NewLineFormat.Dos };

        internal MailItem(MimeKit.MimeMessage mimeMessage, IEnumerable<string> recipients, IDictionary<string, object> properties)
        {
            m_message = new EmailMessage(mimeMessage);
            m_recipients = new EnvelopeRecipientCollection();
            foreach (string strRecipient in recipients)
                m_recipients.Add(new EnvelopeRecipient(strRecipient));
            m_properties = new Dictionary<string, object>(properties);
        }

        /// <summary>
        /// Reads a message file; the envelope recipients are the To, Cc and Bcc addresses.
        /// </summary>
        internal static MailItem Load(Stream stream)
        {
            MimeKit.MimeMessage mime = MimeKit.MimeMessage.Load(stream);
            var recipients = new List<string>();
            foreach (MimeKit.MailboxAddress mailbox in mime.GetRecipients(true))
                recipients.Add(mailbox.Address);
            return new MailItem(mime, recipients, new Dictionary<string, object>());
        }

        /// <summary>
        /// A copy of this item, its message as it is now, with the given recipients (and their
        /// properties).
        /// </summary>
        internal MailItem Clone(IEnumerable<EnvelopeRecipient> recipients)
        {
            var memory = new MemoryStream();
            m_message.Mime.WriteTo(SmtpFormat, memory);
            memory.Position = 0;
            var clone = new MailItem(MimeKit.MimeMessage.Load(memory), new string[0], m_properties);
            foreach (EnvelopeRecipient recipient in recipients)
                clone.m_recipients.Add(recipient);
            return clone;
        }

        public EmailMessage Message
        {
            get { return m_message; }
        }

        public EnvelopeRecipientCollection Recipients
        {
            get { return m_recipients; }
        }

        public IDictionary<string, object> Properties
        {
            get { return m_properties; }
        }

        /// <summary>
        /// The whole message as MIME, as it is now.
        /// </summary>
        public Stream GetMimeReadStream()
        {
            var memory = new MemoryStream();
            m_message.Mime.WriteTo(SmtpFormat, memory);
            memory.Position = 0;
            return memory;
        }
    }

    /// <summary>
    /// An SMTP address of the envelope.
    /// </summary>
    public struct RoutingAddress
    {
        private readonly string m_strAddress;

        public RoutingAddress(string strAddress)
        {
            m_strAddress = strAddress;
        }

        /// <summary>
        /// A local part and a domain around one '@'.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (string.IsNullOrEmpty(m_strAddress))
                    return false;
                int iAt = m_strAddress.LastIndexOf('@');
                return iAt > 0 && iAt < m_strAddress.Length - 1 && m_strAddress.IndexOf(' ') < 0;
            }
        }

        public override string ToString()
        {
            return m_strAddress;
        }
    }

    /// <summary>
    /// One recipient of the envelope and the properties the directory put on it.
    /// </summary>
    public class EnvelopeRecipient
    {
        private RoutingAddress m_address;
        private Dictionary<string, object> m_properties = new Dictionary<string, object>();

        internal EnvelopeRecipient(string strAddress)
        {
            m_address = new RoutingAddress(strAddress);
        }

        public RoutingAddress Address
        {
            get { return m_address; }
        }

        public IDictionary<string, object> Properties
        {
            get { return m_properties; }
        }
    }

    /// <summary>
    /// The envelope recipients of a mail item.
    /// </summary>
    public class EnvelopeRecipientCollection : IEnumerable<EnvelopeRecipient>
    {
        private List<EnvelopeRecipient> m_recipients = new List<EnvelopeRecipient>();

        public int Count
        {
            get { return m_recipients.Count; }
        }

        public EnvelopeRecipient this[int index]
        {
            get { return m_recipients[index]; }
        }

        internal void Add(EnvelopeRecipient recipient)
        {
            m_recipients.Add(recipient);
        }

        internal void Remove(EnvelopeRecipient recipient)
        {
            m_recipients.Remove(recipient);
        }

        public IEnumerator<EnvelopeRecipient> GetEnumerator()
        {
            return m_recipients.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_recipients.GetEnumerator();
        }
    }

    /// <summary>
    /// The transport server an agent is created for.
    /// </summary>
    public class SmtpServer
    {
        internal SmtpServer()
        {
        }
    }

    /// <summary>
    /// Handed out when an agent goes on with an event on another thread; Complete tells the
    /// transport the event has been handled.
    /// </summary>
    public class AgentAsyncContext
    {
        private ManualResetEvent m_completed = new ManualResetEvent(false);

        internal AgentAsyncContext()
        {
        }

        public void Complete()
        {
            m_completed.Set();
        }

        internal void WaitForCompletion()
        {
            m_completed.WaitOne();
        }
    }

    /// <summary>
    /// Base of the transport agents.
    /// </summary>
    public abstract class Agent
    {
        internal AgentAsyncContext m_asyncContext;

        /// <summary>
        /// Marks the event being handled as asynchronous: the transport waits for Complete.
        /// </summary>
        protected AgentAsyncContext GetAgentAsyncContext()
        {
            m_asyncContext = new AgentAsyncContext();
            return m_asyncContext;
        }
    }
}
