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
    }
}
