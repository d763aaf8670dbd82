/*
 * Caches per-user answers to group-membership checks, keyed by group distinguished name, and owns
 * a native groups handle that Dispose(true) disposes.
 */
using System;

namespace ExchangeRulesSupport
{
    public class UserAdGroups : IDisposable
    {
        protected readonly UserAdGroupsHandle m_pGroupsNative = new UserAdGroupsHandle();
        /// <summary>
        /// Keys compare ordinal ignoring case, so DNs differing only in letter case share one
        /// record.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, bool> m_records = new System.Collections.Generic.Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// True when the membership in the group is cached; bBelongs is the cached answer.
        /// </summary>
        public bool FindRecord(string strGroupDn, out bool bBelongs)
        {
            // On a miss returns false and sets bBelongs to false; a null key throws
            // ArgumentNullException.
            return m_records.TryGetValue(strGroupDn, out bBelongs);
        }

        public void AddItem(string strGroupDn, bool bBelongs)
        {
            // The indexer overwrites, so a repeated group keeps the latest answer instead of
            // throwing.
            m_records[strGroupDn] = bBelongs;
        }


        // Ad_UserData_Groups
        private void Dispose_Ad_UserData_Groups()
        {
        }

        #region IDisposable Implementation

        protected virtual void Dispose(bool b)
        {
            if (b)
            {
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
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
