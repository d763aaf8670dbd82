/*
 * Builds the settings server's configuration from values under the product's HKLM registry key,
 * starting from the defaults set in CConfiguration's constructor and overwriting only the values
 * that are present. Load opens the key, converts ServiceActive and PortNumber, then splits
 * AllowedUsers on ';' and hands each trimmed entry to ParseEntry, which turns it into a user,
 * group or external-user descriptor or drops it. When the key itself is absent, the defaults come
 * back unchanged.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using ExchangeRulesSupport;

namespace SELRANO.Settings.Server.Lib
{
    /// <summary>
    /// The settings server's configuration.
    /// </summary>
    public class CConfiguration
    {
        public bool ServiceActive { get; set; }
        public int PortNumber { get; set; }
        public List<ISecurityDesc> AllowedUsers { get; private set; }

        public CConfiguration()
        {
            PortNumber = 8090;
            AllowedUsers = new List<ISecurityDesc>();
        }
    }

    /// <summary>
    /// Reads the configuration from the product's registry key (HKLM), where the advanced
    /// settings editor edits it: ServiceActive (0 or 1), PortNumber, and AllowedUsers, entries
    /// separated by ';', each "U:user DN", "G:group DN" or "E:name:password", with a '+' after
    /// the letter for advanced rights (e.g. "U+:CN=Ann,OU=Staff,DC=example,DC=com").
    /// A missing value keeps its default: inactive, port 8090, nobody allowed.
    /// </summary>
    public class CConfigurationLoaderLocal
    {
        public CConfiguration Load()
        {
            CConfiguration config = new CConfiguration();
            // OpenSubKey opens the key read-only and returns null when it does not exist; the
            // using block disposes the key.
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(ExchangeRulesLib.CProductConfig.RegistryPath))
            {
                if (regKey == null)
                {
                    return config;
                }

                object oServiceActive = regKey.GetValue("ServiceActive");
                // For a DWORD value, Convert.ToBoolean gives true for any nonzero number, so 2
                // also counts as active.
                if (oServiceActive != null)
                    config.ServiceActive = Convert.ToBoolean(oServiceActive);

                object oPortNumber = regKey.GetValue("PortNumber");
                if (oPortNumber != null)
                    config.PortNumber = Convert.ToInt32(oPortNumber);

                // The "as string" cast turns a value of any other registry type into null, which
                // is then treated as missing.
                string strAllowedUsers = regKey.GetValue("AllowedUsers") as string;
                if (strAllowedUsers != null)
                {
                    foreach (string strEntry in strAllowedUsers.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // A blank entry such as " " survives the split, trims to "", and has no
                        // ':', so ParseEntry drops it.
                        ISecurityDesc desc = ParseEntry(strEntry.Trim());
                        if (desc != null)
                            config.AllowedUsers.Add(desc);
                    }
                }
            }
            return config;
        }

        private static ISecurityDesc ParseEntry(string strEntry)
        {
            // A limit of 2 splits at the first colon only, so colons inside a DN or in
            // "name:password" stay in parts[1].
            string[] parts = strEntry.Split(new char[] { ':' }, 2);
            if (parts.Length < 2)
            {
                return null;
            }
            bool bAdvancedRights = parts[0].EndsWith("+");
            // TrimEnd removes every trailing '+' and the letter is upper-cased, so "g+" and "G"
            // both name a group.
            switch (parts[0].TrimEnd('+').ToUpperInvariant())
            {
                case "U":
                    return new CSecurityDescUser(new ADDistinguishedName(parts[1])) { AdvancedRights = bAdvancedRights };
                case "G":
                    return new CSecurityDescGroup(new ADDistinguishedName(parts[1])) { AdvancedRights = bAdvancedRights };
                case "E":
                    string[] user = parts[1].Split(new char[] { ':' }, 2);
                    // The second split again stops at the first colon; "E:name" with no password
                    // part gives an empty password.
                    return new CSecurityDescExternalUser(user[0], (user.Length > 1) ? user[1] : "") { AdvancedRights = bAdvancedRights };
            }
            // Any other prefix letter yields null, and Load skips the entry.
            return null;
        }
    }
}
