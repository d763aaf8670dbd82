using System;
using System.Collections.Generic;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator.Filters
{
    /// <summary>
    /// Class UserFilterEditorsFactory.
    /// </summary>
    class UserFilterEditorsFactory
    {
        /// <summary>
        /// The m editors
        /// </summary>
        private Dictionary<Type, IUserFilterEditor> m_editors = new Dictionary<Type,IUserFilterEditor>();
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFilterEditorsFactory" /> class.
        /// </summary>
        public UserFilterEditorsFactory()
        {
            // Each filter type maps to exactly one shared editor instance, created once here;
            // assigning by indexer means a repeated key would replace the earlier editor instead
            // of throwing.
            m_editors[typeof(CUserFilterSmtpAddress)] = new UserFilterEditorSmtpAddress();
            m_editors[typeof(CUserFilterSmtpAddressRecipients)] = new UserFilterEditorSmtpAddressRecipients();
            m_editors[typeof(CUserFilterAdGroup)] = new UserFilterEditorAdGroup();
            m_editors[typeof(CUserFilterAdProperty)] = new UserFilterEditorAdProperty();
            m_editors[typeof(CUserFilterAdUser)] = new UserFilterEditorAdUser();
            m_editors[typeof(CUserFilterOrganizationalUnit)] = new UserFilterEditorOrganizationalUnit();
            m_editors[typeof(CUserFilterInternalUser)] = new UserFilterEditorInternalUser();
            m_editors[typeof(CUserFilterExternalUser)] = new UserFilterEditorExternalUsers();
        }
        /// <summary>
        /// Gets all filter types.
        /// </summary>
        /// <returns>IEnumerable&lt;Type&gt;.</returns>
        public IEnumerable<Type> GetAllFilterTypes()
        {
            // The live key collection is returned, so a later Remove call changes what callers see
            // and breaks any enumeration still in progress.
            return m_editors.Keys;
        }
        /// <summary>
        /// Gets the editor.
        /// </summary>
        /// <param name="filterType">Type of the filter.</param>
        /// <returns>IUserFilterEditor.</returns>
        /// <exception cref="System.Exception"></exception>
        public IUserFilterEditor GetEditor(Type filterType)
        {
            // TryGetValue leaves editor null on a miss, so the null check below covers
            // unregistered types; a null filterType throws from TryGetValue before reaching it.
            IUserFilterEditor editor = null;
            m_editors.TryGetValue(filterType, out editor);
            if (editor == null)
            {
                // A missing editor is treated as an error rather than returning null, so callers
                // never receive a null editor.
                throw new Exception(string.Format("Failed to find editor for filter type '{0}'", filterType.Name));
            }
            return editor;
        }
        /// <summary>
        /// Removes the specified filter type.
        /// </summary>
        /// <param name="filterType">Type of the filter.</param>
        public void Remove(Type filterType)
        {
            // Removing a type that was never registered, or one already removed, does nothing.
            m_editors.Remove(filterType);
        }
    }
}
