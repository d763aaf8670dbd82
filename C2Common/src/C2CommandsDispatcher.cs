using System;

namespace C2Common
{
    /// <summary>
    /// Hands each command sent to it to every subscriber, in the order they subscribed.
    /// </summary>
    public class C2CommandsDispatcher
    {
        private Action<object, ICmd> m_subscribers;

        public event Action<object, ICmd> OnCommandReceived
        {
            add { m_subscribers += value; }
            remove { m_subscribers -= value; }
        }

        /// <summary>
        /// Subscribers added or removed while a command is handed on take effect from the next
        /// command.
        /// </summary>
        public void SendCommand(object sender, ICmd cmd)
        {
            Action<object, ICmd> subscribers = m_subscribers;
            if (subscribers != null)
            {
                subscribers(sender, cmd);
            }
        }

        public void UnadviseAllSubscribers()
        {
            m_subscribers = null;
        }
    }
}
