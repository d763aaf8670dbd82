/*
 * Dialog that edits the Active Directory field criteria of a CUserFilterAdProperty. All edits go
 * to a cloned criteria set, m_criteriaCopy, and only the OK handler assigns that copy back to the
 * filter, so Cancel leaves the filter untouched. The list view and m_criteriaCopy are kept in
 * step: each list item's Tag holds the same criterion object that is in the copy. After every
 * change, UpdateControlsState recomputes which buttons are enabled and runs CheckFilterCorrectness
 * to show or hide the "will not work" link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ExchangeRulesLib;
using ExchangeRulesSupport;

namespace ExchangeRulesAdministrator 
{
    public partial class DlgUserFilterAdProperty : Form
    {
        private CUserFilterAdProperty m_filter;
        /// <summary>
        /// Working set edited by the dialog; m_filter.Criteria is replaced by it only on OK.
        /// </summary>
        private ADPropertyCompareCriteria m_criteriaCopy;

        public DlgUserFilterAdProperty(CUserFilterAdProperty filter)
        {
            m_filter = filter;
            // The clone is taken before InitializeComponent, so it already exists when the Load
            // handler fills the list from it.
            m_criteriaCopy = m_filter.Criteria.Clone();
            InitializeComponent();
        }

        #region Event handlers

        private void m_wndButtonOK_OnClick(object sender, EventArgs e)
        {
            // The "all conditions" radio button is stored as AndCondition. The button's
            // DialogResult is OK, so the form closes after this handler runs.
            m_criteriaCopy.AndCondition = m_wndRadioAllConditions.Checked;
            m_filter.Criteria = m_criteriaCopy;
        }

        private void This_Load(object sender, EventArgs e)
        {            
            foreach (ADPropertyName adProperty in ADPropertyNamesContainer.Instance())
            {
                if (adProperty.LdapName != "objectGUID")
                    m_wndComboProperties.Items.Add(adProperty);
            }
           
            // Both combos must have a selection because the Add handler reads SelectedItem without
            // checking it. The property combo is sorted, so index 0 is the first entry in sort
            // order.
            m_wndComboProperties.SelectedIndex = 0;
            m_wndComboCondition.SelectedIndex = 0; // first 'contains'

            // Loading list
            foreach (ADPropertyCompareCriterion c in m_criteriaCopy)
            {
                AddListViewItem(c);
            }
            // Setting these raises CheckedChanged, which is wired to UpdateControlsState.
            m_wndRadioAllConditions.Checked = m_criteriaCopy.AndCondition;
            m_wndRadioOneCondition.Checked = !m_criteriaCopy.AndCondition;

            m_wndButtonHelpTooltip.SetToolTip(m_wndButtonHelp, "More about defining address range...");

            UpdateControlsState(null, null);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// The criterion is stored in Tag so that Remove can delete the same object from
        /// m_criteriaCopy. The new item is returned so the caller can select it.
        /// </summary>
        private ListViewItem AddListViewItem(ADPropertyCompareCriterion criterion)
        {
            ListViewItem item = new ListViewItem();
            item.Tag = criterion;

            // AD filed
            item.Text = criterion.PropertyName.DisplayName;

            // Condition
            item.SubItems.Add(criterion.ComparsionType == EnumComparsionType.contains ? "contains" : "equals");

            // Value
            item.SubItems.Add(criterion.PropertyValue.ToString());

            return m_wndListFields.Items.Add(item);
        }

        private void m_wndButtonAdd_OnClick(object sender, EventArgs e)
        {
            ADPropertyName adProperty = (ADPropertyName)m_wndComboProperties.SelectedItem;

            // The condition combo holds the plain strings "contains" and "equals", so the enum is
            // chosen by text comparison.
            EnumComparsionType type = m_wndComboCondition.SelectedItem.ToString() == "contains" ? EnumComparsionType.contains : EnumComparsionType.equals;

            ADValueString adValue = new ADValueString();
            adValue.Add(m_wndTextBoxValue.Text.Trim());

            ADPropertyCompareCriterion criterion = new ADPropertyCompareCriterion(adProperty, adValue, type);
            m_criteriaCopy.Add(criterion);

            var item = AddListViewItem(criterion);
            item.Selected = true;

            // Clearing the text makes UpdateControlsState disable Add until a new value is typed.
            m_wndTextBoxValue.Text = null;
            m_wndTextBoxValue.Focus();

            UpdateControlsState(null, null);
        }

        private void m_wndButtonRemove_OnClick(object sender, EventArgs e)
        {
            if (m_wndListFields.SelectedItems == null || m_wndListFields.SelectedItems.Count != 1)
                return;

            ListViewItem item = m_wndListFields.SelectedItems[0];
            int itemIndex = item.Index;
            m_wndListFields.Items.Remove(item);

            ADPropertyCompareCriterion criterion = (ADPropertyCompareCriterion)item.Tag;
            m_criteriaCopy.Remove(criterion);

            // The selection moves to the row that took the removed row's place. If the last row
            // was removed it moves to the new last row: removing index 2 of 3 leaves 2 rows and
            // selects index 1. Removing the only row gives -1, so nothing is selected.
            int newSelectedItemIndex = itemIndex >= m_wndListFields.Items.Count ? m_wndListFields.Items.Count - 1 : itemIndex;
            if (newSelectedItemIndex >= 0)
                m_wndListFields.Items[newSelectedItemIndex].Selected = true;
            UpdateControlsState(null, null);
        }

        private void UpdateControlsState(object sender, EventArgs e)
        {
            m_wndButtonAdd.Enabled = m_wndTextBoxValue.Text.Trim().Length > 0;
            m_wndButtonRemove.Enabled = m_wndListFields.SelectedItems.Count > 0;
            // OK is disabled while the list is empty, so a filter with no criteria cannot be
            // saved.
            m_wndButtonOK.Enabled = m_wndListFields.Items.Count > 0;

            bool success = CheckFilterCorrectness();
            m_wndLinkFilterWillNotWork.Visible = !success;
        }

        private void m_wndLinkFilterWillNotWork_OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ADPropertyCompareCriterion first = null, 
                                       second = null;

            // The check is run again here because the state may have changed since the link was
            // shown. On success there is no conflicting pair to report.
            if (CheckFilterCorrectness(ref first, ref second))
                return;

            string message = String.Format("{0}\n{1}", first.ToString(), second.ToString());
            MessageBox.Show(message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private bool CheckFilterCorrectness()
        {
            ADPropertyCompareCriterion first = null, second = null;
            return CheckFilterCorrectness(ref first, ref second);
        }

        private bool CheckFilterCorrectness(ref ADPropertyCompareCriterion first, ref ADPropertyCompareCriterion second)
        {
            // Under OR logic any single criterion can match, so no pair of criteria can conflict.
            if (m_wndRadioOneCondition.Checked)
                return true;

            // Every ordered pair of criteria on the same display name is checked, so each
            // asymmetric case below is met in both orders. Pairs that Equals reports as equal are
            // skipped.
            foreach (ADPropertyCompareCriterion c1 in m_criteriaCopy)
            {
                foreach (ADPropertyCompareCriterion c2 in m_criteriaCopy)
                {
                    if (c1.Equals(c2))
                        continue;

                    if (c1.PropertyName.DisplayName != c2.PropertyName.DisplayName)
                        continue;

                    // Two "equals" criteria with different values (case-insensitive) can never
                    // both hold, for example equals "Sales" and equals "HR".
                    if (c1.ComparsionType == EnumComparsionType.equals && c2.ComparsionType == EnumComparsionType.equals && 
                        c1.PropertyValue.ToString().ToLower() != c2.PropertyValue.ToString().ToLower())
                    {
                        first = c1;
                        second = c2;
                        return false;
                    }


                    // An "equals" value must contain the "contains" value. Equals "Sales" with
                    // contains "sal" passes, because "sales" contains "sal"; contains "hr" fails.
                    if (c1.ComparsionType == EnumComparsionType.equals &&
                        c2.ComparsionType == EnumComparsionType.contains)
                    {
                        if (c1.PropertyValue.ToString().ToLower().Contains(c2.PropertyValue.ToString().ToLower()))
                            continue;
                        first = c1;
                        second = c2;
                        return false;
                    }

                    if (c1.ComparsionType == EnumComparsionType.contains &&
                        c2.ComparsionType == EnumComparsionType.equals &&
                        !c2.PropertyValue.ToString().ToLower().Contains(c1.PropertyValue.ToString().ToLower()))
                    {
                        first = c1;
                        second = c2;
                        return false;
                    }
                }
            }

            return true;
        }

        private void m_wndButtonHelp_MouseEnter(object sender, EventArgs e)
        {
            // Flat and Standard styles are swapped on mouse enter and leave to give the help
            // button a hover look.
            m_wndButtonHelp.FlatStyle = FlatStyle.Standard;
        }

        private void m_wndButtonHelp_MouseLeave(object sender, EventArgs e)
        {
            m_wndButtonHelp.FlatStyle = FlatStyle.Flat;
        }

        private void m_wndButtonHelp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(CProductConfig.UrlHelpPersonalSignatures);
        }

        private void m_wndListFields_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The Remove handler ignores its arguments, so passing null is fine.
                m_wndButtonRemove_OnClick(null, null);
            }
        }
        #endregion
    }
}
