/*
 * Stores a directory attribute value as a list of strings and implements IADValue on top of it.
 * ToString trims the entries and joins the non-blank ones into one line. Clone copies every entry
 * into a new collection. Empty reports whether the list holds no entries at all.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Specialized;

using AD;

namespace ExchangeRulesSupport
{
    [Serializable]
    public class ADValueString
        : System.Collections.Specialized.StringCollection, IADValue
    {
        //
        // String representation
        //
        override public string ToString()
        {
            string str = null;
            StringBuilder sb = null;
            string strRet = null;

            sb = new StringBuilder();
            // Example: entries " a ", "  " and "b" give "a ;b". Each entry is trimmed, the blank
            // one is dropped, and the separator is added only when something has already been
            // written.
            foreach (string s in this)
            {
                str = s;
                str = str.Trim();

                if (str.Length == 0)
                {
                    continue;
                }

                if (sb.Length > 0)
                {
                    // Different string collection values
                    // are separated by sequence 'Space'+'SemiColon'
                    sb.Append(" ;");
                }

                sb.Append(str);
            }

            strRet = sb.ToString();

            return strRet;
        }


        //
        // Returns clone of this object 
        //
        public virtual IADValue 
        Clone(
           )
        {
            ADValueString result = null;
            StringEnumerator enumerator = null;

            result = new ADValueString();

            enumerator = GetEnumerator();
            // Entries are copied in order, including blank ones that ToString would hide.
            while (enumerator.MoveNext() == true)
            {
                result.Add(enumerator.Current);
            }

            return result;
        }

        //
        // Returns true if the value is empty
        // 
        public virtual bool 
        Empty
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Counts raw entries, so a collection holding only blank strings is not Empty even
                // though its ToString returns an empty string.
                if (this.Count < 1)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
