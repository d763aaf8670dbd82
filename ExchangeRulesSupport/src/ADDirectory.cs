using System;
using System.DirectoryServices;

namespace ExchangeRulesSupport
{
    /// <summary>
    /// Where the directory lies. The setting EXCHANGERULES_DIRECTORY (environment) gives the server
    /// and base DN as "LDAP://host:port/DC=example,DC=com"; without it the computer's own domain.
    /// </summary>
    public static class ADDirectory
    {
        public const string SettingName = "EXCHANGERULES_DIRECTORY";

        public static string RootPath
        {
            get
            {
                string strRoot = Environment.GetEnvironmentVariable(SettingName);
                return string.IsNullOrEmpty(strRoot) ? "LDAP://" + Helpers.GetComputerDomainName() : strRoot;
            }
        }

        /// <summary>
        /// The entry for an LDAP path as it is, or for a DN on the server of RootPath.
        /// </summary>
        public static DirectoryEntry GetEntry(string strDnOrPath)
        {
            if (strDnOrPath.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
            {
                return new DirectoryEntry(strDnOrPath);
            }
            string strRoot = RootPath.Substring(7);
            int iSlash = strRoot.IndexOf('/');
            string strServer = (iSlash < 0) ? strRoot : strRoot.Substring(0, iSlash);
            return new DirectoryEntry("LDAP://" + strServer + "/" + strDnOrPath);
        }

        /// <summary>
        /// The value with the characters a search filter gives a meaning (RFC 4515) escaped.
        /// </summary>
        public static string EscapeFilterValue(string strValue)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char ch in strValue)
            {
                if (ch == '*' || ch == '(' || ch == ')' || ch == '\\' || ch == '\0')
                {
                    sb.AppendFormat("\\{0:x2}", (int)ch);
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The attributes of a found entry as string values, names compared without case, with
        /// distinguishedName taken from the entry's path where the server does not return it.
        /// </summary>
        public static ADQueryResultset ToResultset(ResultPropertyCollection properties, string strPath)
        {
            ADQueryResultset resultset = new ADQueryResultset();
            foreach (string strName in properties.PropertyNames)
            {
                ADValueString value = new ADValueString();
                foreach (object obj in properties[strName])
                {
                    byte[] bytes = obj as byte[];
                    value.Add((bytes != null && bytes.Length == 16) ? new Guid(bytes).ToString() : Convert.ToString(obj));
                }
                resultset[strName] = value;
            }
            if (resultset.FindValue(ADPropertyNamesContainer.LdapDistinguishedName) == null)
            {
                ADValueString dn = new ADValueString();
                dn.Add(DnOfPath(strPath));
                resultset[ADPropertyNamesContainer.LdapDistinguishedName] = dn;
            }
            return resultset;
        }

        /// <summary>
        /// The DN of an LDAP path ("LDAP://host:port/DN"); a DN stays as it is.
        /// </summary>
        public static string DnOfPath(string strPath)
        {
            if (!strPath.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
            {
                return strPath;
            }
            int iSlash = strPath.IndexOf('/', 7);
            return (iSlash < 0) ? "" : strPath.Substring(iSlash + 1);
        }
    }
}
