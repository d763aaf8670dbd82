namespace ExchangeRulesSupport
{
    using System.Collections.Generic;
    using System.Reflection;

    [DefaultMember("Item")]
    public class ADPropertyNamesContainer : List<ADPropertyName>
    {
        /// <summary>
        /// Lazily creates the single shared instance, which starts empty. The outer check skips the
        /// lock once the instance exists. The inner check stops two threads that both saw null from
        /// each creating one.
        /// </summary>
        public static ADPropertyNamesContainer Instance()
        {
            ADPropertyNamesContainer container;
            if (m_instance == null)
            {
                lock (m_syncRoot)
                {
                    if (m_instance == null)
                    {
                        m_instance = new ADPropertyNamesContainer();
                    }
                }
            }

            container = m_instance;
            return container;
        }

        /// <summary>
        /// LDAP attribute names are returned as fixed strings.
        /// </summary>
        public static string LdapDistinguishedName
        {
            get
            {
                string str2 = "distinguishedName";
                return str2;
            }
        }

        public static string LdapCommonName
        {
            get
            {
                string str2 = "cn";
                return str2;
            }
        }

        public static string LdapObjectGuid
        {
            get
            {
                string str2 = "objectGUID";
                return str2;
            }
        }

        protected static ADPropertyNamesContainer m_instance = null;
        protected static object m_syncRoot = new object();
    }
}
