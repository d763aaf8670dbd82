/*
 * Builds a Telerik drop-down button's menu from a tree of placeholder containers. Proceed adds one
 * submenu per sub-container of the root and then one leaf item per root placeholder, while
 * FillSubItems fills a submenu and recurses into nested containers to any depth. Every leaf item
 * carries a CCmdInsertPlaceholder in its Tag and shares the single click handler given to the
 * constructor, so the Tag is how that handler can tell which placeholder was picked. Proceed
 * appends to the button's existing items, so a second call adds every entry again.
 */
using JalreRia.Common;
using JalreRia.Common.Commands;
using Common;
using System;
using Telerik.WinControls.UI;

namespace JalreRia
{
    /// <summary>
    /// Fills popup menu with placeholders.
    /// </summary>
    class CPlaceholdersPopupBuilder
    {
        private IPlaceholdersPrototypes m_placeholders;
        private RadDropDownButtonElement m_parentButton;
        private EventHandler m_eventOnClick;

        public CPlaceholdersPopupBuilder(
            IPlaceholdersPrototypes placeholders,
            RadDropDownButtonElement parentButton,
            EventHandler eventOnClick
        )
        {
            m_placeholders = placeholders;
            m_parentButton = parentButton;
            m_eventOnClick = eventOnClick;
        }

        /// <summary>
        /// The root level lists sub-containers before placeholders, but FillSubItems lists
        /// placeholders first, so nested menus are ordered the other way round from the top level.
        /// </summary>
        public void Proceed()
        {
            RadMenuItem item;
            // first SuContainers
            foreach (IPlaceholdersPrototypes subContainer in m_placeholders.SubContainers)
            {
                item = new RadMenuItem(subContainer.Name);
                FillSubItems(item, subContainer);
                m_parentButton.Items.Add(item);
            }

            // then all items from current container
            RadMenuItem parentItem;
            foreach (IPlaceholderDesc placeholder in m_placeholders)
            {
                parentItem = new RadMenuItem(placeholder.DisplayName);
                // Only leaf items get a Tag and the click handler; container menu items only open
                // their submenu.
                parentItem.Tag = new CCmdInsertPlaceholder(placeholder);
                parentItem.Click += m_eventOnClick;

                m_parentButton.Items.Add(parentItem);
            }
        }

        protected void FillSubItems(RadMenuItem parentButton, IPlaceholdersPrototypes container)
        {
            RadMenuItem item;
            foreach (IPlaceholderDesc placeholder in container)
            {
                item = new RadMenuItem(placeholder.DisplayName);
                item.Tag = new CCmdInsertPlaceholder(placeholder);
                item.Click += m_eventOnClick;
                
                parentButton.Items.Add(item);
            }

            // then all other SuContainers
            RadMenuItem subContainerMenuItem;
            // Each sub-container becomes a child menu item of the current one, so the menu depth
            // matches the container nesting.
            foreach (IPlaceholdersPrototypes subContainer in container.SubContainers)
            {
                subContainerMenuItem = new RadMenuItem(subContainer.Name);
                parentButton.Items.Add(subContainerMenuItem);

                // and fill new container recursively
                FillSubItems(subContainerMenuItem, subContainer);
            }
        }
    }
}
