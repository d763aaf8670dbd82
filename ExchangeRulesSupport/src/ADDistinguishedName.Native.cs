/*
 * Wraps a native distinguished-name handle held in m_pDn. Construction creates the handle from a
 * string through AD.CADDistingushedName, Value and ToCanonicalName read through it, and
 * ReleaseUnmanaged frees it. Serialization stores only the string value, and the deserializing
 * constructor builds a fresh handle from that string.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace ExchangeRulesSupport
{
    public partial class ADDistinguishedName
    {
        private const string SerializedValueName = "Value";

        public unsafe ADDistinguishedName()
            : this("")
        {
        }

        public unsafe ADDistinguishedName(string strDn)
        {
            m_pDn = AD.CADDistingushedName.Create(strDn);
        }

        /// <summary>
        /// Reads the string that GetObjectData wrote under SerializedValueName and passes it to the
        /// string constructor, so a round trip yields a new native handle for the same name.
        /// </summary>
        protected ADDistinguishedName(SerializationInfo info, StreamingContext context)
            : this(info.GetString(SerializedValueName))
        {
        }

        ~ADDistinguishedName()
        {
            Dispose(false);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(SerializedValueName, Value());
        }

        public unsafe string Value()
        {
            return AD.CADDistingushedName.Value(m_pDn);
        }

        /// <summary>
        /// "CN=John,OU=Sales,DC=example,DC=com" gives "example.com/Sales/John".
        /// </summary>
        public unsafe string ToCanonicalName()
        {
            string strDomain = "";
            StringBuilder sbPath = new StringBuilder();
            // DC parts are joined left to right with "." through Module1.AppendWithSeparator.
            // Every other part is inserted at the front of the path, which reverses their order:
            // CN=John gives "/John", then OU=Sales gives "/Sales/John". Parts without "=" are
            // skipped.
            foreach (string strPart in AD.CADDistingushedName.Normalize(m_pDn).Split(','))
            {
                string[] pair = strPart.Split(new char[] { '=' }, 2);
                if (pair.Length < 2) continue;
                if (string.Equals(pair[0], "DC", StringComparison.OrdinalIgnoreCase))
                    strDomain = Module1.AppendWithSeparator(strDomain, pair[1], ".");
                else
                    sbPath.Insert(0, "/" + pair[1]);
            }
            return strDomain + sbPath.ToString();
        }

        private unsafe void ReleaseUnmanaged()
        {
            AD.CADDistingushedName.Release(m_pDn);
            // Clearing the field after the release leaves no stale pointer in this object.
            m_pDn = null;
        }
    }
}
