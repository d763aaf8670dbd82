/*
 * Pairs a directory attribute's LDAP name with its value type and a human-readable label; the
 * values are fixed at construction and exposed read-only.
 */
namespace ExchangeRulesSupport
{
    using System;

    [Serializable]
    public class ADPropertyName
    {
        public ADPropertyName(string strLdapName, EnumADPropertyType type, string strDisplayName)
        {
            m_strLdapName = strLdapName;
            m_type = type;
            m_strDisplayName = strDisplayName;
        }

        /// <summary>
        /// The fields are strings and an enum, so a new instance built from the same values is an
        /// independent copy.
        /// </summary>
        public ADPropertyName Clone()
        {
            ADPropertyName result = new ADPropertyName(m_strLdapName, m_type, m_strDisplayName);
            return result;
        }

        public string DisplayName
        {
            get
            {
                return m_strDisplayName;
            }
        }

        public string LdapName
        {
            get
            {
                return m_strLdapName;
            }
        }

        public EnumADPropertyType Type
        {
            get
            {
                return m_type;
            }
        }


        /// <summary>
        /// Shows the display name only, so two properties with the same label print alike even when
        /// their LDAP names differ.
        /// </summary>
        public override string ToString()
        {
            string displayName = DisplayName;
            return displayName;
        }


        protected string m_strLdapName;
        protected EnumADPropertyType m_type;
        protected string m_strDisplayName;
    }
}
