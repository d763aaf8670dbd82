using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace ExchangeRulesSupport
{
    public partial class ADGroup
    {
        /// <summary>
        /// The DNs of the group's direct members, read from its member attribute.
        /// </summary>
        protected List<string> m_members = new List<string>();

        /// <summary>
        /// Opens the group by its DN or LDAP path; throws when it is not found.
        /// </summary>
        public static ADGroup ADsGetObject(string strPath)
        {
            ADGroup group = new ADGroup();
            using (DirectoryEntry entry = ADDirectory.GetEntry(strPath))
            {
                // Reading the properties binds to the entry, which throws when there is none.
                foreach (object member in entry.Properties["member"])
                {
                    group.m_members.Add(Convert.ToString(member));
                }
            }
            return group;
        }

        /// <summary>
        /// True when the user's DN is one of the group's members.
        /// </summary>
        public bool UserBelongsToGroup(string strUserDn)
        {
            using (ADDistinguishedName userDn = new ADDistinguishedName(strUserDn))
            {
                foreach (string strMember in m_members)
                {
                    using (ADDistinguishedName memberDn = new ADDistinguishedName(strMember))
                    {
                        if (memberDn.Equals(userDn))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void ReleaseUnmanaged()
        {
        }
    }
}
