/*
 * Lets the user edit a list of content filters, each a phrase, a place to search and a
 * remove-phrase flag, shown one per row in a ListView. The constructor fills Filters, and Load
 * copies each filter into a row whose Tag holds that filter and whose Name holds a key built from
 * all three fields. The add, edit and remove handlers change Filters and the rows together, using
 * the key to spot duplicates. Row order must match the order of Filters, because edit writes back
 * by row index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using ExchangeRulesLib;

namespace ExchangeRulesAdministrator.AdvancedOptions
{
    public partial class DlgSuppressingOptions : Form
    {
        /// <summary>
        /// Changed by the handlers as the user works; the OK and Cancel buttons only set the dialog
        /// result.
        /// </summary>
        public ContentFilterCollection Filters { get; private set; }        

        public DlgSuppressingOptions(ContentFilterCollection contentFilter)
        {
            this.InitializeComponent();

            // A null argument gives an empty list instead of a null Filters, so Load and the
            // handlers can run on it.
            if (contentFilter != null)
            {
                this.Filters = contentFilter.Clone();
            }
            else
            {
                this.Filters = new ContentFilterCollection();
            }
        }

        private void This_Load(object sender, EventArgs e)
        {
            // Rows are added in collection order, which sets up the row index equals filter index
            // rule that the edit handler relies on.
            foreach (ContentFilter f in this.Filters)
            {
                AddFilterToList(f);
            }

            // Each AddFilterToList call selects its own row, so the last one is left selected;
            // this moves the selection back to the first row.
            if (m_wndListCriteria.Items.Count > 0)
            {
                m_wndListCriteria.Items[0].Selected = true;
            }

            m_wndTooltipButtonHelp.SetToolTip(m_wndButtonHelp, "Learn more...");

            // Called directly so the Edit and Remove buttons are enabled or disabled to match the
            // selection, even when the list is empty.
            UpdateControlsState(null, null);
        }

        private void m_wndButtonAddCriteria_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts the editor with an empty phrase, the subject as the search place and
                // removal on.
                DlgPhraseEditor phraseEditor = new DlgPhraseEditor(new ContentFilter("",ContentFilterSearchType.MessageSubject,true));
                if (DialogResult.OK != phraseEditor.ShowDialog())
                {
                    return;
                }

                // Builds the same key that AddFilterToList stores in item.Name, for example
                // "offer" + "Message text" + "Yes" gives "offerMessage textYes".
                string addStr = phraseEditor.Filter.Phrase + 
                                TranslateEnumToName(phraseEditor.Filter.SearchType) + 
                                (phraseEditor.Filter.RemovePhrase ? "Yes" : "No");

                ListViewItem[] items = m_wndListCriteria.Items.Find(addStr, false);

                // An identical filter already exists, so that row is selected and nothing is
                // added.
                if (items.Length > 0)
                {
                    items[0].Selected = true;
                    return;
                }

                // The filter is appended to Filters and to the list, so both keep the same order.
                this.Filters.Add(phraseEditor.Filter);

                AddFilterToList(phraseEditor.Filter);
            }
            catch
            {
                MessageBox.Show("Failed to add new item.", CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }//m_wndButtonAddCriteria_Click

        private void m_wndButtonEditCriteria_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the first selected row, and MultiSelect is off, so there is at most one.
                ListViewItem item = m_wndListCriteria.SelectedItems[0];

                if (item == null)
                {
                    return;
                }

                ContentFilter filter = (ContentFilter)item.Tag;

                DlgPhraseEditor phraseEditor = new DlgPhraseEditor(filter);

                if (DialogResult.OK != phraseEditor.ShowDialog())
                {
                    return;
                }

                string addStr = phraseEditor.Filter.Phrase +
                                TranslateEnumToName(phraseEditor.Filter.SearchType) +
                                (phraseEditor.Filter.RemovePhrase ? "Yes" : "No");

                ListViewItem[] items = m_wndListCriteria.Items.Find(addStr, false);

                // Also true when nothing was changed, because the row being edited still has the
                // same key; that row is then selected and left as it is.
                if (items.Length > 0)
                {
                    items[0].Selected = true;
                    return;
                }

                filter = phraseEditor.Filter;

                // Uses the row index as the position in Filters, so both must stay in the same
                // order.
                this.Filters[item.Index] = filter;
                item.Tag                 = filter;
                item.Text                = filter.Phrase;
                item.SubItems[1].Text    = TranslateEnumToName(filter.SearchType);
                item.SubItems[2].Text    = filter.RemovePhrase ? "Yes" : "No";
                // The key is refreshed so later duplicate checks see the new values.
                item.Name                = addStr;
                item.Selected            = true;
            }
            catch
            {
                MessageBox.Show("Failed to edit item.", CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
	    }//m_wndButtonEditCriteria_Click

        private void m_wndButtonRemoveCriteria_Click(object sender, EventArgs e)
        {
            try
            {
                ListViewItem item = m_wndListCriteria.SelectedItems[0];

                if (item == null)
                {
                    return;
                }

                int itemIndex = item.Index;

                this.Filters.Remove((ContentFilter)item.Tag);

                m_wndListCriteria.Items.Remove(item);

                // Keeps the selection at the same place, or on the new last row. Example: removing
                // index 2 of 3 rows leaves 2 rows, so index 1 is selected. Removing the only row
                // gives -1, so nothing is selected.
                int selIndex = (itemIndex >= m_wndListCriteria.Items.Count) ? m_wndListCriteria.Items.Count - 1 : itemIndex;

                if (selIndex >= 0)
                {
                    m_wndListCriteria.Items[selIndex].Selected = true;
                }

            }
            catch
            {
                MessageBox.Show("Failed to remove item.", CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
	    }//m_wndButtonRemoveCriteria_Click

        private void AddFilterToList(ContentFilter filter)
        {
            ListViewItem item = new ListViewItem();

            item.Tag   = filter;
             
            item.Text = filter.Phrase;
            item.SubItems.Add(TranslateEnumToName(filter.SearchType));
            item.SubItems.Add(filter.RemovePhrase ? "Yes" : "No");
            item.Name = filter.Phrase + 
                        TranslateEnumToName(filter.SearchType) + 
                        (filter.RemovePhrase ? "Yes" : "No");

            m_wndListCriteria.Items.Add(item);

            item.Selected = true;
        }//AddFilterToList

        /// <summary>
        /// Returns the first row whose shown phrase matches exactly, or null if no row matches.
        /// </summary>
        private ListViewItem FindPhraseInList(string strPhrase)
        {
            foreach (ListViewItem li in m_wndListCriteria.Items)
            {
                if (li.Text == strPhrase)
                {
                    return li;
                }
            }

            return null;            
        }//FindPhraseInList


        private void UpdateControlsState(object sender, EventArgs e)
        {
            m_wndButtonEditCriteria.Enabled  = (m_wndListCriteria.SelectedItems.Count > 0);

            m_wndButtonRemoveCriteria.Enabled= (m_wndListCriteria.SelectedItems.Count > 0);
        }

        /// <summary>
        /// Gives the text shown in the Search In column, which is also part of each row's key; any
        /// other value gives an empty string.
        /// </summary>
        private string TranslateEnumToName(ContentFilterSearchType type)
        {
            switch (type)
            {
                case ContentFilterSearchType.MessageSubject:
                    return "Message subject";
                case ContentFilterSearchType.MessageText:
                    return "Message text";
                case ContentFilterSearchType.MessageSubjectAndBody:
                    return "Message subject and body";
            }

            return "";
        }//TranslateEnumToName

        private void m_wndButtonHelp_Click(object sender, EventArgs e)
        {
            Process.Start(CProductConfig.UrlHelpSuppressDisclaimer);
        }

        /// <summary>
        /// Hovering draws the help button with a standard border, and MouseLeave sets it back to
        /// flat.
        /// </summary>
        private void m_wndButtonHelp_MouseEnter(object sender, EventArgs e)
        {
            m_wndButtonHelp.FlatStyle = FlatStyle.Standard;
        }

        private void m_wndButtonHelp_MouseLeave(object sender, EventArgs e)
        {
            m_wndButtonHelp.FlatStyle = FlatStyle.Flat;
        }


        private void m_wndListCriteria_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Runs the Edit button handler, which reads the selection and ignores its arguments.
            m_wndButtonEditCriteria_Click(sender, null);
        }

    }//class DlgSuppressingOptions
}//namespace ExchangeRulesAdministrator.AdvancedOptions
