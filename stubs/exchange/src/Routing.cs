// Stand-in for the Exchange transport API, namespace Microsoft.Exchange.Data.Transport.Routing:
// the routing agent, its factory and the routed-message event with Fork.
using System.Collections.Generic;

namespace Microsoft.Exchange.Data.Transport.Routing
{
    public delegate void RoutedMessageEventHandler(RoutedMessageEventSource source, QueuedMessageEventArgs e);

    /// <summary>
    /// Makes the routing agents the transport service loads.
    /// </summary>
    public abstract class RoutingAgentFactory
    {
        public abstract RoutingAgent CreateAgent(SmtpServer server);
    }

    /// <summary>
    /// A transport agent that handles routed messages.
    /// </summary>
    public abstract class RoutingAgent : Agent
    {
        protected event RoutedMessageEventHandler OnRoutedMessage;

        /// <summary>
        /// Raises OnRoutedMessage and, when a handler took the asynchronous context, waits until it
        /// completes.
        /// </summary>
        internal void RaiseRoutedMessage(RoutedMessageEventSource source, QueuedMessageEventArgs e)
        {
            m_asyncContext = null;
            RoutedMessageEventHandler handler = OnRoutedMessage;
            if (handler != null)
                handler(source, e);
            if (m_asyncContext != null)
                m_asyncContext.WaitForCompletion();
        }
    }

    /// <summary>
    /// The mail item an event is raised for.
    /// </summary>
    public class QueuedMessageEventArgs
    {
        private MailItem m_mailItem;

        internal QueuedMessageEventArgs(MailItem mailItem)
        {
            m_mailItem = mailItem;
        }

        public MailItem MailItem
        {
            get { return m_mailItem; }
        }
    }

    /// <summary>
    /// What an agent may do with the routed message.
    /// </summary>
    public class RoutedMessageEventSource
    {
        private MailItem m_mailItem;
        private List<MailItem> m_forks = new List<MailItem>();

        internal RoutedMessageEventSource(MailItem mailItem)
        {
            m_mailItem = mailItem;
        }

        /// <summary>
        /// The copies split off by Fork; the transport routes each of them again.
        /// </summary>
        internal List<MailItem> Forks
        {
            get { return m_forks; }
        }

        /// <summary>
        /// Splits the mail item in two: this one keeps the given recipients, a copy of the message
        /// as it is now takes all the others.
        /// </summary>
        public void Fork(IList<EnvelopeRecipient> recipients)
        {
            var others = new List<EnvelopeRecipient>();
            foreach (EnvelopeRecipient recipient in m_mailItem.Recipients)
            {
                if (!recipients.Contains(recipient))
                    others.Add(recipient);
            }
            if (others.Count == 0)
                return;
            m_forks.Add(m_mailItem.Clone(others));
            foreach (EnvelopeRecipient recipient in others)
                m_mailItem.Recipients.Remove(recipient);
        }
    }
}
