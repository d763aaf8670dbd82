/*
 * A StringCollection that can be serialized and built from one string, a sequence, or delimited
 * text. ToString trims entries, drops blank ones and joins the rest with " ;", so ["a ", "", "b"]
 * gives "a ;b".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Specialized;

namespace ExchangeRulesLib
{
    /// <summary>
    /// wrapper on System.Collections.Specialized.StringCollection which supports sertialization
    /// </summary>
    [Serializable()]
    public class StringVector : StringCollection
    {
        public StringVector()
        {
        }
        public StringVector(string strItem)
        {
            Add(strItem);
        }
        public StringVector(IEnumerable<string> items)
        {
            foreach (string item in items)
            {
                Add(item);
            }
        }
        /// <summary>
        /// Splits on any of the separators and skips empty parts, and with trimming on, parts made
        /// only of whitespace too. So "a, ,b" split on ',' gives ["a", "b"] with trimming and ["a",
        /// " ", "b"] without.
        /// </summary>
        public StringVector(string strData, char[] separators, bool bTrimValues)
        {
            string[] parts = strData.Split(separators);
            foreach (string _part in parts)
            {
                string strPart = bTrimValues ? _part.Trim() : _part;
                if (null != strPart && strPart.Length > 0)
                {
                    Add(strPart);
                }
            }
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach(string _strItem in this)
            {
                string strItem = _strItem.Trim();
                if (strItem.Length >= 1)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" ;");
                    }
                    sb.Append(strItem);
                }
            }
            return sb.ToString();
        }
    }
}
