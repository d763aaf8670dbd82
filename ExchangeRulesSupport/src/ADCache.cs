/*
 * Wraps a pointer to a native cache implementation and frees it through the dispose pattern; a
 * static ADCache field and a static lock object are shared by every instance of the class.
 */
using System;

namespace ExchangeRulesSupport
{
    public partial class ADCache: IDisposable
    {
        unsafe private ADCacheImpl* m_pCacheImpl;

        #region IDisposable Members

        private static ADCache m_instance = null;
        private static Object m_syncRoot = new Object();

        // AD_ADCache
        private void Dispose_AD_ADCache()
        {
            ReleaseUnmanaged();
        }

        #region IDisposable Implementation

        protected virtual void Dispose(bool b)
        {
            // Both branches end in ReleaseUnmanaged, so explicit disposal and finalization free
            // the same native state.
            if (b)
            {
                // Dispose managed resources.
                Dispose_AD_ADCache();
            }
            else
            {
                // Dispose unmanaged resources.
                ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion

    }

}
