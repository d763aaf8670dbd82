using System;
using System.Runtime.InteropServices;

namespace AD
{
    /// <summary>
    /// The native distinguished name the managed ADDistinguishedName points at: its text in
    /// unmanaged UTF-16 memory.
    /// </summary>
    public unsafe struct CADDistingushedName
    {
        public char* Text;

        public static CADDistingushedName* Create(string strDn)
        {
            CADDistingushedName* pDn = (CADDistingushedName*)Marshal.AllocHGlobal(sizeof(CADDistingushedName));
            pDn->Text = (char*)Marshal.StringToHGlobalUni(strDn ?? "");
            return pDn;
        }

        public static void Release(CADDistingushedName* pDn)
        {
            if (pDn == null) return;
            Marshal.FreeHGlobal((IntPtr)pDn->Text);
            Marshal.FreeHGlobal((IntPtr)pDn);
        }

        public static string Value(CADDistingushedName* pDn)
        {
            return (pDn == null) ? "" : new string(pDn->Text);
        }

        /// <summary>
        /// The name without an LDAP://host/ prefix and without blanks around its separators.
        /// </summary>
        public static string Normalize(CADDistingushedName* pDn)
        {
            string strDn = ExchangeRulesSupport.ADDirectory.DnOfPath(Value(pDn).Trim());
            string[] parts = strDn.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                string[] pair = parts[i].Split(new char[] { '=' }, 2);
                parts[i] = (pair.Length == 2) ? pair[0].Trim() + "=" + pair[1].Trim() : parts[i].Trim();
            }
            return string.Join(",", parts);
        }
    }

    /// <summary>Native directory objects the managed wrappers once pointed at; the managed side holds their data now.</summary>
    public struct C2AdsGroup { }
    public struct CUserAdData { }
    public struct CUserAdGroups { }
    public struct C2ADValueInteger { }
}

namespace ExchangeRulesSupport
{
    /// <summary>The native cache the managed ADCache once pointed at; the managed side holds the users now.</summary>
    public struct ADCacheImpl { }

    /// <summary>
    /// Owns the native user record of a UserAdData; the record is empty, so there is nothing to free.
    /// </summary>
    public class UserAdDataHandle : IDisposable
    {
        public unsafe AD.CUserAdData* handle;

        public static unsafe implicit operator AD.CUserAdData*(UserAdDataHandle h)
        {
            return (h == null) ? null : h.handle;
        }

        public unsafe void Dispose()
        {
            handle = null;
        }
    }

    public class UserAdGroupsHandle : IDisposable
    {
        public unsafe AD.CUserAdGroups* handle;

        public unsafe void Dispose()
        {
            handle = null;
        }
    }
}
