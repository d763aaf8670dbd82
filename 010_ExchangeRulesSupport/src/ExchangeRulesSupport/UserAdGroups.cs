using System;

namespace ExchangeRulesSupport
{
    public class UserAdGroups : IDisposable
    {
        protected readonly UserAdGroupsHandle m_pGroupsNative;


        // Ad_UserData_Groups
        private void Dispose_Ad_UserData_Groups()
        {
        }

        #region IDisposable Implementation

        protected virtual void Dispose(bool b)
        {
            if (b)
            {
                // The finally block ensures the native groups handle is disposed even if the
                // managed cleanup throws.
                try
                {
                    // Dispose managed resources.
                    Dispose_Ad_UserData_Groups();
                }
                finally
                {
                    ((IDisposable)m_pGroupsNative).Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
