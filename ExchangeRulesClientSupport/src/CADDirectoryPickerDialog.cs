/*
 * Searches the whole directory tree under ADDirectory.RootPath with the given LDAP filter when
 * constructed, fills a two-column list, and lets the caller read SelectedPaths after the dialog
 * returns OK. Each row keeps the object's full LDAP path in its Tag, and its visible columns are
 * derived from the distinguished name.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Drawing;
using System.Windows.Forms;

using ExchangeRulesSupport;

namespace ExchangeRulesClientSupport
{
    /// <summary>
    /// The pickers' window: lists the directory objects an LDAP filter finds under
    /// ADDirectory.RootPath and gives back the chosen ones as LDAP paths.
    /// </summary>
    internal class CADDirectoryPickerDialog : Form
    {
        private ListView m_wndList;
        private Label m_wndDescription;
        private Button m_wndButtonOK;
        private Button m_wndButtonCancel;

        public CADDirectoryPickerDialog(string strCaption, string strDescription, string strLdapFilter, bool bMultiSelect)
        {
            InitializeComponent();
            Text = strCaption;
            m_wndDescription.Text = strDescription;
            m_wndList.MultiSelect = bMultiSelect;

            // The search runs in the constructor, so the constructor returns only after the
            // directory has answered.
            using (DirectorySearcher searcher = new DirectorySearcher(ADDirectory.GetEntry(ADDirectory.RootPath), strLdapFilter))
            {
                searcher.SearchScope = SearchScope.Subtree;
                foreach (SearchResult result in searcher.FindAll())
                {
                    string strDn = ADDirectory.DnOfPath(result.Path);
                    // For "CN=John,OU=Sales,DC=example" the name column gets "John" and the folder
                    // column is built from "OU=Sales,DC=example", the text after the first comma.
                    ListViewItem item = new ListViewItem(new string[] { FirstValue(strDn), new ADDistinguishedName(strDn.Substring(strDn.IndexOf(',') + 1)).ToCanonicalName() });
                    item.Tag = result.Path;
                    m_wndList.Items.Add(item);
                }
            }
            // Set after all items are added; the list sorts by the name column text.
            m_wndList.Sorting = SortOrder.Ascending;
            // Nothing is selected yet, so this disables OK until a row is picked.
            UpdateControlsState(null, null);
        }

        /// <summary>
        /// The LDAP paths of the chosen objects, in list order.
        /// </summary>
        public List<string> SelectedPaths
        {
            get
            {
                List<string> paths = new List<string>();
                foreach (ListViewItem item in m_wndList.SelectedItems)
                    paths.Add((string)item.Tag);
                return paths;
            }
        }

        /// <summary>
        /// The value of the name's first part: "CN=John,DC=example" gives "John".
        /// </summary>
        private static string FirstValue(string strDn)
        {
            string strFirst = strDn.Split(',')[0];
            int iEquals = strFirst.IndexOf('=');
            // With no '=' IndexOf gives -1, so the whole first part is returned.
            return strFirst.Substring(iEquals + 1);
        }

        private void UpdateControlsState(object sender, EventArgs e)
        {
            m_wndButtonOK.Enabled = m_wndList.SelectedItems.Count > 0;
        }

        private void m_wndList_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog, as the OK button would.
            if (m_wndList.SelectedItems.Count > 0)
                DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            m_wndList = new ListView();
            m_wndDescription = new Label();
            m_wndButtonOK = new Button();
            m_wndButtonCancel = new Button();
            SuspendLayout();
            //
            // m_wndDescription
            //
            m_wndDescription.Location = new Point(12, 9);
            m_wndDescription.Size = new Size(456, 30);
            //
            // m_wndList
            //
            m_wndList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_wndList.Columns.Add("Name", 160);
            m_wndList.Columns.Add("In folder", 280);
            m_wndList.FullRowSelect = true;
            m_wndList.HideSelection = false;
            m_wndList.Location = new Point(12, 42);
            m_wndList.Name = "m_wndList";
            m_wndList.Size = new Size(456, 260);
            m_wndList.View = View.Details;
            m_wndList.SelectedIndexChanged += new EventHandler(UpdateControlsState);
            m_wndList.DoubleClick += new EventHandler(m_wndList_DoubleClick);
            //
            // m_wndButtonOK
            //
            m_wndButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_wndButtonOK.DialogResult = DialogResult.OK;
            m_wndButtonOK.Location = new Point(312, 312);
            m_wndButtonOK.Name = "m_wndButtonOK";
            m_wndButtonOK.Size = new Size(75, 23);
            m_wndButtonOK.Text = "OK";
            //
            // m_wndButtonCancel
            //
            m_wndButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_wndButtonCancel.DialogResult = DialogResult.Cancel;
            m_wndButtonCancel.Location = new Point(393, 312);
            m_wndButtonCancel.Name = "m_wndButtonCancel";
            m_wndButtonCancel.Size = new Size(75, 23);
            m_wndButtonCancel.Text = "Cancel";
            //
            // CADDirectoryPickerDialog
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = m_wndButtonOK;
            CancelButton = m_wndButtonCancel;
            ClientSize = new Size(480, 347);
            Controls.AddRange(new Control[] { m_wndDescription, m_wndList, m_wndButtonOK, m_wndButtonCancel });
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
