/*
 * Provides one shared, lazily built list of the user attributes that compare criteria can refer
 * to. The first call to Instance creates the list and fills it from a fixed table of LDAP names
 * and labels, all typed as strings; later calls return that same object. The LDAP names for common
 * name, distinguished name and object GUID are also exposed as static properties, so other code
 * can use them without spelling out the strings.
 */
namespace ExchangeRulesSupport
{
    using System.Collections.Generic;
    using System.Reflection;

    [DefaultMember("Item")]
    public class ADPropertyNamesContainer : List<ADPropertyName>
    {
        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the list exists, and the
        /// inner test stops two threads that both saw null from each building a list.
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
                        m_instance.AddUserProperties();
                    }
                }
            }

            container = m_instance;
            return container;
        }

        /// <summary>
        /// The user attributes a property filter can compare: LDAP name and display name.
        /// </summary>
        protected void AddUserProperties()
        {
            string[,] names = {
                { LdapCommonName, "Common Name" }, { LdapDistinguishedName, "Distinguished Name" }, { LdapObjectGuid, "Object GUID" },
                { "displayName", "Display Name" }, { "givenName", "First Name" }, { "initials", "Initials" }, { "sn", "Last Name" },
                { "mail", "E-mail" }, { "proxyAddresses", "E-mail Addresses" }, { "sAMAccountName", "Logon Name (pre-Windows 2000)" },
                { "userPrincipalName", "User Logon Name" }, { "title", "Job Title" }, { "department", "Department" },
                { "company", "Company" }, { "manager", "Manager" }, { "physicalDeliveryOfficeName", "Office" },
                { "telephoneNumber", "Telephone Number" }, { "homePhone", "Home Phone" }, { "mobile", "Mobile" },
                { "pager", "Pager" }, { "facsimileTelephoneNumber", "Fax" }, { "streetAddress", "Street" },
                { "postOfficeBox", "P.O. Box" }, { "l", "City" }, { "st", "State/Province" }, { "postalCode", "ZIP/Postal Code" },
                { "co", "Country/Region" }, { "description", "Description" }, { "info", "Notes" }, { "wWWHomePage", "Web Page" }
            };
            // GetLength(0) is the row count, 30 here. Column 0 becomes the LDAP name and column 1
            // the display name, so the row for displayName yields LDAP name displayName with label
            // Display Name.
            for (int i = 0; i < names.GetLength(0); i++)
            {
                Add(new ADPropertyName(names[i, 0], EnumADPropertyType.typeString, names[i, 1]));
            }
        }

        public static string LdapDistinguishedName
        {
            get
            {
                return "distinguishedName";
            }
        }

        public static string LdapCommonName
        {
            get
            {
                return "cn";
            }
        }

        public static string LdapObjectGuid
        {
            get
            {
                return "objectGUID";
            }
        }

        /// <summary>
        /// Null until the first Instance call; afterwards it holds the single shared list.
        /// </summary>
        protected static ADPropertyNamesContainer m_instance = null;
        /// <summary>
        /// Lock object that guards creation of m_instance.
        /// </summary>
        protected static object m_syncRoot = new object();
    }
}
