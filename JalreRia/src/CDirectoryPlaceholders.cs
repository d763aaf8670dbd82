/*
 * Builds, when an instance is created, a flat list of placeholder descriptions, one for each
 * directory property in ADPropertyNamesContainer, and exposes them as a container named
 * "Directory" with no sub-containers.
 */
using System.Collections;
using System.Collections.Generic;
using ExchangeRulesSupport;
using JalreRia.Common;

namespace JalreRia
{
    /// <summary>
    /// The placeholders the agent fills: one per directory attribute it can read, inserted as
    /// %%ldapName%%.
    /// </summary>
    public class CDirectoryPlaceholders : IPlaceholdersPrototypes
    {
        private readonly List<IPlaceholderDesc> m_placeholders = new List<IPlaceholderDesc>();

        public CDirectoryPlaceholders()
        {
            foreach (ADPropertyName property in ADPropertyNamesContainer.Instance())
            {
                // For example, a property whose LDAP name is "mail" gives the value %%mail%%,
                // listed under the property's display name.
                m_placeholders.Add(new CPlaceholder(property.DisplayName, "%%" + property.LdapName + "%%"));
            }
        }

        public string Name { get { return "Directory"; } }

        /// <summary>
        /// Returns a new empty array on each call, so the placeholder tree has no level below this
        /// one.
        /// </summary>
        public IEnumerable<IPlaceholdersPrototypes> SubContainers { get { return new IPlaceholdersPrototypes[0]; } }

        public IEnumerator<IPlaceholderDesc> GetEnumerator()
        {
            return m_placeholders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_placeholders.GetEnumerator();
        }

        /// <summary>
        /// A read-only pair: both values are set once in the constructor.
        /// </summary>
        private class CPlaceholder : IPlaceholderDesc
        {
            public CPlaceholder(string strDisplayName, string strValue)
            {
                DisplayName = strDisplayName;
                Value = strValue;
            }

            public string DisplayName { get; private set; }
            public string Value { get; private set; }
        }
    }
}
