/*
 * Signals that the user closed an update notification or download dialog instead of confirming it;
 * AbortSource tells which one, and the message comes from the library's resources.
 */
using System;

namespace C2SoftUpdateClientLib
{
    public class CUpdateAbortException : Exception
    {
        public enum EnumAbortSource
        {
            sourceNewUpdateNotificationWindow,
            sourceUpdateDownloadWindow,
        }
        EnumAbortSource m_source;
        public CUpdateAbortException( EnumAbortSource source )
            : base( Properties.Resources.IDS_UPDATE_ABORTED_BY_USER )
        {
            m_source = source;
        }

        public EnumAbortSource AbortSource
        {
            get 
            { 
                return m_source; 
            }
        }
    }
}
