/*
 * Owns a native group pointer and releases it through the dispose pattern; Dispose(true) and
 * finalization both end in ReleaseUnmanaged, and Dispose then suppresses finalization so the
 * runtime does not also finalize the object.
 */
using System;

namespace ExchangeRulesSupport
{
    public partial class ADGroup: IDisposable
    {
        unsafe protected AD.C2AdsGroup* m_pGroup;
        // AD_ADGroup
        private void Dispose_Ad_ADGroup()
        {
            ReleaseUnmanaged();
        }


        #region IDisposable Implementation

        protected virtual void Dispose(bool b)
        {
            if (b)
            {
                // Dispose managed resources.
                Dispose_Ad_ADGroup();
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

    }
}
