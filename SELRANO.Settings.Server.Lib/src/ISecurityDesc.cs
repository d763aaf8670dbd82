using System;
using ExchangeRulesSupport;

namespace SELRANO.Settings.Server.Lib
{
    /// <summary>
    /// Who calls the settings server, or whom its configuration allows.
    /// </summary>
    public interface ISecurityDesc
    {
        /// <summary>
        /// Whether the allowed caller may also change the advanced settings.
        /// </summary>
        bool AdvancedRights { get; }
    }

    /// <summary>
    /// A directory user, by distinguished name.
    /// </summary>
    [Serializable]
    public class CSecurityDescUser : ISecurityDesc
    {
        public CSecurityDescUser(ADDistinguishedName distinguishedName)
        {
            DistinguishedName = distinguishedName;
        }

        public ADDistinguishedName DistinguishedName { get; private set; }
        public bool AdvancedRights { get; set; }
    }

    /// <summary>
    /// A directory group, by distinguished name: its members are allowed.
    /// </summary>
    [Serializable]
    public class CSecurityDescGroup : ISecurityDesc
    {
        public CSecurityDescGroup(ADDistinguishedName distinguishedName)
        {
            DistinguishedName = distinguishedName;
        }

        public ADDistinguishedName DistinguishedName { get; private set; }
        public bool AdvancedRights { get; set; }
    }

    /// <summary>
    /// A user outside the directory, by name and password. A caller sends its password encoded
    /// (CPasswordEncoder); the configuration holds it as it is.
    /// </summary>
    [Serializable]
    public class CSecurityDescExternalUser : ISecurityDesc
    {
        public CSecurityDescExternalUser(string strUserName, string strUserPassword)
        {
            UserName = strUserName;
            UserPassword = strUserPassword;
        }

        public string UserName { get; private set; }
        public string UserPassword { get; private set; }
        public bool AdvancedRights { get; set; }
    }
}
