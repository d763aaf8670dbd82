/*
 * Wraps a native distinguished-name pointer and exposes its string form, native comparisons and
 * disposal. Contains and Equals pass this object's pointer and the other object's NativeObject
 * pointer to Module1 routines. Both dispose paths free native state through ReleaseUnmanaged.
 */
using System;


namespace ExchangeRulesSupport
{
    [Serializable]
    public partial class ADDistinguishedName : System.Runtime.Serialization.ISerializable, IDisposable
    {
        unsafe protected AD.CADDistingushedName* m_pDn;

        // AD_ADDistinguishedName
        private void Dispose_Ad_AdDistinguishedName()
        {
            ReleaseUnmanaged();
        }


        #region Other class members
        public override string ToString()
        {
            return (Value());
        }

        /// <summary>
        /// Returns Module1.IsDistinguishedNameLess for (this, other), in that order; otherName
        /// itself must not be null.
        /// </summary>
        unsafe public bool Contains(ADDistinguishedName otherName)
        {
            AD.CADDistingushedName* pcOtherName = otherName.NativeObject();
            return Module1.IsDistinguishedNameLess(m_pDn, pcOtherName);
        }

        unsafe public bool Equals(ADDistinguishedName otherName)
        {
            bool bRetVal;
            AD.CADDistingushedName* pcOtherName = otherName.NativeObject();

            // A null pointer on either side gives false without a native call, so two names that
            // both lack a native object are not equal.
            if ((null == pcOtherName) || (null == m_pDn))
            {
                bRetVal = false;
            }
            else
            {
                bRetVal = Module1.IsDistinguishedNameEqual(m_pDn, pcOtherName);
            }

            return bRetVal;
        }

        unsafe public AD.CADDistingushedName* NativeObject()
        {
            return ( m_pDn);
        }

        #endregion


        #region IDisposable Implementation

        protected virtual void Dispose(bool b)
        {
            if (b)
            {
                // Dispose managed resources.
                Dispose_Ad_AdDistinguishedName();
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
