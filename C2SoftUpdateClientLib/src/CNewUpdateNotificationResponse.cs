/*
 * Carries the user's answer to an update notification: the chosen action and, for a reminder, how
 * long to wait before checking again.
 */
using System;

namespace C2SoftUpdateClientLib
{
    public class CNewUpdateNotificationResponse
    {
        protected EnumActionTakenByClient m_action;
        /// <summary>
        /// Sixty minutes, kept by the action-only constructor, so every response has a usable span
        /// even when the action is not a reminder.
        /// </summary>
        private TimeSpan m_spanRemindMeAfter = new TimeSpan( 0, 60, 0 );
        public EnumActionTakenByClient Action
        {
            get { return m_action; }
        }

        public TimeSpan SpanRemindMeAfter
        {
            get { return m_spanRemindMeAfter; }
        }
	
        public enum EnumActionTakenByClient
        {
            actionInstallUpdates,
            actionRemindMeLater,
            actionSkipThisUpdate,
            actionErrorsOccured,
        }

        public CNewUpdateNotificationResponse( EnumActionTakenByClient action )
        {
            m_action = action;
        }

        public CNewUpdateNotificationResponse( TimeSpan spanRemindMeAfter )
        {
            m_action = EnumActionTakenByClient.actionRemindMeLater;
            m_spanRemindMeAfter = spanRemindMeAfter;
        }
    }
}
