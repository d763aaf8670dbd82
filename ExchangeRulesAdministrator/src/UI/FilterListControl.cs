/*
 * Shows the filters of a CUserFiltersCollection as list rows, each row holding its filter in Tag,
 * and lets the user add, remove and edit them while keeping rows and collection in step. On Load
 * the menu is built from the factory's filter types. Each menu item's Tag holds a filter Type, and
 * its image is keyed by the type name in one image list shared by menu and list. A menu pick goes
 * through the factory's editor into the collection and the list, and edits go through the same
 * editor. Binding a collection and removing filter types take effect only if done before Load,
 * since the list and menu are filled there once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ExchangeRulesLib;
using ExchangeRulesAdministrator.Filters;
using ExchangeRulesAdministrator.Properties;

namespace ExchangeRulesAdministrator.UI
{
    public partial class FilterListControl : UserControl
    {

        #region Fields

        /// <summary>
        /// Maps filter types to their editors and supplies the types offered in the Add menu.
        /// </summary>
        private UserFilterEditorsFactory m_editorsFactory = new UserFilterEditorsFactory();
        /// <summary>
        /// Replaced by BindToFiltersCollection; the menu handler does nothing while this is null.
        /// </summary>
        private CUserFiltersCollection m_filters = new CUserFiltersCollection();
        /// <summary>
        /// Images are added in This_OnLoad under the filter type's Name, so lookups by key find
        /// nothing before Load.
        /// </summary>
        private ImageList m_images = new ImageList();

        #endregion

        #region Constructor

        public FilterListControl()
        {
            m_images.ImageSize = new Size(16, 16);
            m_images.TransparentColor = Color.FromArgb(0x00, 0xFF, 0x00);

            // The image list is set up before InitializeComponent and attached to the menu and
            // list after it, once those controls exist.
            this.InitializeComponent();

            this.m_menuPopup.ImageList = m_images;
            m_wndList.SmallImageList = m_images;
        }

        #endregion

        #region Methods

        public void BindToFiltersCollection(CUserFiltersCollection filters)
        {
            // Only swaps the reference; rows are built from it in This_OnLoad, so a collection
            // bound after Load is not shown.
            m_filters = filters;
        }

        public void RemoveFilterType(Type filterType)
        {
            // The menu is filled from the factory in This_OnLoad, so this must run before Load to
            // drop the type from it.
            m_editorsFactory.Remove(filterType);
        }

        #endregion

        #region Properties

        public CUserFiltersCollection Filters
        {
            get { return m_filters; }
        }

        #endregion


        #region Auxiliary methods

        private void AddFilterToList(IUserFilter filter)
        {
            ListViewItem wndItem = new ListViewItem();
            wndItem.Text = filter.CondtionString();

            // assumes that all image keys = filter names
            wndItem.ImageIndex = m_images.Images.IndexOfKey(filter.GetType().Name);

            wndItem.Tag = filter;

            m_wndList.Items.Add(wndItem);

            // The list allows a single selection, so when several filters are added in a row only
            // the last stays selected.
            wndItem.Selected = true;

            AutoResizeColumn();
        }

        private void AutoResizeColumn()
        {
            // Fits the column to its text, then widens it to at least the list width minus 20.
            // With a list 405 wide and text 200 wide, it becomes 385; text 500 wide keeps 500.
            m_wndList.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);

            // the column should be resized according to the list width
            if (m_wndList.Columns[0].Width < m_wndList.Width - 20)
            {
                m_wndList.Columns[0].Width = m_wndList.Width - 20;
            }
        }

        #endregion

        #region Message handlers

        private void m_wndButtonAdd_OnClick(object sender, EventArgs e)
        {
            m_menuPopup.Show( m_wndButtonAdd, new Point( m_wndButtonAdd.Width, 0 ) );
        }

        private bool IsOneInstanceFilterAlreadyOnList(System.Type filterType)
        {
            foreach (ListViewItem wndItem in m_wndList.Items)
            {
                IUserFilter filter = wndItem.Tag as IUserFilter;

                // Matches the exact type, not subclasses, and reads the one-instance flag from the
                // filter already on the list.
                if (filter.GetType().Equals(filterType) &&
                    filter.OnlyOneInstanceAllowed)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The handler is attached to the menu strip, not to each item, so the clicked entry is
        /// found as the one currently highlighted. It returns when nothing is highlighted. The menu
        /// is only opened from the Add button; Mono leaves its SourceControl empty, so that is not
        /// asked.
        /// </summary>
        private void m_wndMenuAddFilter_OnClick(object sender, EventArgs e)
        {
            try
            {
                // obtain the type of the selected filter
                if (m_filters == null)
                {
                    return;
                }

                Type filterType = null;

                foreach (ToolStripItem wndItem in m_menuPopup.Items)
                {
                    if (wndItem.Selected)
                    {
                        filterType = wndItem.Tag as Type;
                        
                        break;
                    }
                }

                if (filterType == null)
                {
                    return;
                }

                // close the menu
                m_menuPopup.Hide();

                if (IsOneInstanceFilterAlreadyOnList(filterType))
                {
                    MessageBox.Show(
                        "Only one instance of this element can be inserted into the list.",
                        CProductConfig.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);

                    return;
                }

                // create the filter editor
                IUserFilterEditor editor = m_editorsFactory.GetEditor(filterType);
                
                // create the filter
                IEnumerable<IUserFilter> filters = editor.CreateFilter(this);

                if (filters == null) 
                {
                    return;
                }

                // add the filter to the list
                m_filters.Add(filters);

                foreach (IUserFilter f in filters)
                {
                    this.AddFilterToList(f);
                }
            }
            catch (Exception ex)
            {
                // Any failure from the editor or collection is reported to the user instead of
                // escaping the menu event.
                MessageBox.Show(
                    ex.Message,
                    CProductConfig.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
        }

        private void m_wndButtonRemove_OnClick(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection wndSelectedItems = m_wndList.SelectedItems;

            if (wndSelectedItems == null)
            {
                return;
            }

            // Walks the selection backwards so removing rows does not shift the ones still to
            // visit.
            for (int i = wndSelectedItems.Count - 1; i >= 0; --i)
            {
                // remove selected item
                ListViewItem wndItem = wndSelectedItems[i];

                // The index is read before removal; afterwards the following row moves into it.
                int index = wndItem.Index;

                // remove filter
                IUserFilter filter = wndItem.Tag as IUserFilter;
                m_wndList.Items.Remove(wndItem);
                m_filters.Remove(filter);

                // select next item
                int nextToSelectIndex = (index >= m_wndList.Items.Count) ? m_wndList.Items.Count - 1 : index;

                if (nextToSelectIndex >= 0)
                {
                    m_wndList.Items[nextToSelectIndex].Selected = true;
                }
            }

            AutoResizeColumn();
        }

        /// <summary>
        /// Also wired to the list's double-click, so every guard below returns quietly instead of
        /// reporting.
        /// </summary>
        private void m_wndButtonEdit_OnClick(object sender, EventArgs e)
        {
            // retrieve the selected filter
            ListView.SelectedListViewItemCollection wndSelectedItems = m_wndList.SelectedItems;

            if (wndSelectedItems == null || wndSelectedItems.Count < 1)
            {
                return;
            }

            ListViewItem wndItem = wndSelectedItems[0];

            // retrieve the filter
            IUserFilter filter = wndItem.Tag as IUserFilter;

            if (filter == null || !filter.Editable)
            {
                return;
            }

            // retrieve the filter's editor
            IUserFilterEditor editor = m_editorsFactory.GetEditor(filter.GetType());

            if (editor == null)
            {
                return;
            }

            // edit the filter
            if (!editor.EditFilter(this, filter))
            {
                return;
            }

            // refresh the filter info on the list
            wndItem.Text = filter.CondtionString();

            this.AutoResizeColumn();
        }

        private void This_OnLoad(object sender, EventArgs e)
        {
            m_wndButtonAdd.BackColor = SystemColors.Control;
            m_wndButtonRemove.BackColor = SystemColors.Control;
            m_wndButtonEdit.BackColor = SystemColors.Control;

            // inicjalizacja menu popup
            foreach (Type filterType in m_editorsFactory.GetAllFilterTypes())
            {
                // An instance is made only to read its display name, so each filter type needs a
                // parameterless constructor; types that are not filters are left out.
                IUserFilter filter = Activator.CreateInstance(filterType) as IUserFilter;
                
                if (filter != null)
                {
                    IUserFilterEditor editor = m_editorsFactory.GetEditor(filterType);

                    // image list
                    m_images.Images.Add(filterType.Name, editor.UserFilterImage);

                    // menu
                    ToolStripMenuItem menuMenuItem = new ToolStripMenuItem(filter.DisplayName);
                    menuMenuItem.Tag = filterType;
                    menuMenuItem.ImageIndex = m_images.Images.IndexOfKey(filterType.Name);

                    m_menuPopup.Items.Add(menuMenuItem);
                }
            }

            // inicjalizacja listy filtra
            foreach (IUserFilter filter in m_filters)
            {
                // Each row selects itself as it is added, so the last filter ends selected.
                AddFilterToList(filter);
            }

            // Called with nulls because the handler ignores its arguments.
            UpdateControlsState(null, null);
        }

        private void UpdateControlsState(object sender, EventArgs e)
        {
            // update the edit button
            bool editButtonEnable = m_wndList.SelectedItems.Count == 1;

            if (editButtonEnable)
            {
                IUserFilter filter = (IUserFilter)m_wndList.SelectedItems[0].Tag;

                editButtonEnable = filter.Editable;
            }

            m_wndButtonEdit.Enabled = editButtonEnable;

            // update the remove button
            m_wndButtonRemove.Enabled = m_wndList.SelectedItems.Count > 0;
        }

        #endregion
    }
}
