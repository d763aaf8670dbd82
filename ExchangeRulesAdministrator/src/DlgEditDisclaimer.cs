/*
 * Edits a clone of one disclaimer rule on five tabs. The constructor gives the clone to the three
 * embedded pages through SetData and binds the four filter lists to the clone's collections, so
 * they edit it in place. Leaving a page validates it and writes it back into the clone; a page
 * that refuses keeps its tab selected. OK validates every page in tab order, writes each one back,
 * marks the rule dirty and closes the form. The window placement is restored from the settings at
 * construction and saved there whenever the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ExchangeRulesLib;
using ExchangeRulesAdministrator.UI;
using ExchangeRulesAdministrator.AdvancedOptions;

namespace ExchangeRulesAdministrator
{
    /// <summary>
    /// Editor of one disclaimer rule: the general, senders, recipients, templates and advanced
    /// pages on tabs. It works on a copy of the rule; after OK, Rule holds the edited copy and the
    /// rule given to the constructor is unchanged.
    /// </summary>
    public class DlgEditDisclaimer : Form
    {
        /// <summary>
        /// The clone that all pages and lists work on; Rule returns it.
        /// </summary>
        private CRuleDescDisclaimer m_rule;
        /// <summary>
        /// Only passed to the pages through SetData.
        /// </summary>
        private CRuleDescContainer m_rulesContainer;
        /// <summary>
        /// The three embedded pages. The two filter tabs hold plain Panels, so PageOf returns null
        /// for them.
        /// </summary>
        private IEmbeddedDialog<CRuleDescDisclaimer>[] m_pages;

        private TabControl m_wndTabs;
        private DlgDisclaimerGeneral m_wndPageGeneral;
        private DlgDisclaimerTemplates m_wndPageTemplates;
        private DlgAdvancedOptions m_wndPageAdvanced;
        private FilterListControl m_wndAcceptedSenders;
        private FilterListControl m_wndExcludedSenders;
        private FilterListControl m_wndAcceptedRecipients;
        private FilterListControl m_wndExcludedRecipients;
        private Button m_wndButtonOK;
        private Button m_wndButtonCancel;

        public DlgEditDisclaimer(CRuleDescDisclaimer rule, CRuleDescContainer rulesContainer)
        {
            InitializeComponent();

            // Cloning happens after InitializeComponent, which creates the pages and lists that
            // receive the clone.
            m_rule = rule.Clone();
            m_rulesContainer = rulesContainer;

            m_pages = new IEmbeddedDialog<CRuleDescDisclaimer>[] { m_wndPageGeneral, m_wndPageTemplates, m_wndPageAdvanced };
            foreach (IEmbeddedDialog<CRuleDescDisclaimer> page in m_pages)
            {
                page.SetData(m_rule, m_rulesContainer);
            }

            // The lists edit the copy's collections in place.
            m_wndAcceptedSenders.BindToFiltersCollection(m_rule.AcceptedSenders);
            m_wndExcludedSenders.BindToFiltersCollection(m_rule.ExcludedSenders);
            m_wndAcceptedRecipients.BindToFiltersCollection(m_rule.AcceptedRecipients);
            m_wndExcludedRecipients.BindToFiltersCollection(m_rule.ExcludedRecipients);
            // Senders are matched by their own addresses, recipients by the recipients' ones.
            m_wndAcceptedSenders.RemoveFilterType(typeof(CUserFilterSmtpAddressRecipients));
            m_wndExcludedSenders.RemoveFilterType(typeof(CUserFilterSmtpAddressRecipients));
            m_wndAcceptedRecipients.RemoveFilterType(typeof(CUserFilterSmtpAddress));
            m_wndExcludedRecipients.RemoveFilterType(typeof(CUserFilterSmtpAddress));

            // The setting is empty until the form has been closed once, so the first opening uses
            // CenterParent.
            string strPlacement = Properties.Settings.Default.EditRuleWindowPlacement;
            if (!String.IsNullOrEmpty(strPlacement))
            {
                new WindowPlacement(strPlacement).ApplyToForm(this);
            }
        }

        /// <summary>
        /// The edited copy of the rule.
        /// </summary>
        public CRuleDescDisclaimer Rule
        {
            get { return m_rule; }
        }

        /// <summary>
        /// A page is the first control of its tab. On the filter tabs that control is a Panel, so
        /// the "as" cast gives null, and so does a tab with no controls.
        /// </summary>
        private IEmbeddedDialog<CRuleDescDisclaimer> PageOf(TabPage tab)
        {
            return (tab != null && tab.Controls.Count > 0) ? tab.Controls[0] as IEmbeddedDialog<CRuleDescDisclaimer> : null;
        }

        /// <summary>
        /// e.TabPage is the tab being left. Filter tabs return early because their lists already
        /// edit the clone directly.
        /// </summary>
        private void m_wndTabs_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            IEmbeddedDialog<CRuleDescDisclaimer> page = PageOf(e.TabPage);
            if (page == null)
                return;
            // Cancelling the event keeps the user on the page that failed validation.
            if (!page.ValidateData(EnumEmbeddedDialogValidationType.validationFreeSelection))
            {
                e.Cancel = true;
                return;
            }
            // The next page may use what this one holds (the templates page names its files
            // after the rule).
            page.GetData(m_rule);
        }

        /// <summary>
        /// e.TabPage is the newly shown tab; only embedded pages are told they have focus.
        /// </summary>
        private void m_wndTabs_Selected(object sender, TabControlEventArgs e)
        {
            IEmbeddedDialog<CRuleDescDisclaimer> page = PageOf(e.TabPage);
            if (page != null)
                page.OnSetFocus();
        }

        private void m_wndButtonOK_Click(object sender, EventArgs e)
        {
            // Each page is checked in turn; the first that refuses is shown and the dialog stays
            // open.
            foreach (TabPage tab in m_wndTabs.TabPages)
            {
                IEmbeddedDialog<CRuleDescDisclaimer> page = PageOf(tab);
                if (page == null)
                    continue;
                if (!page.ValidateData(EnumEmbeddedDialogValidationType.validationFinishButton))
                {
                    m_wndTabs.SelectedTab = tab;
                    return;
                }
                // Pages that pass have already written into the clone when a later page refuses.
                // Only the clone is affected.
                page.GetData(m_rule);
            }

            // The rule is marked dirty on every OK, even when nothing was changed.
            m_rule.IsDirty = true;
            // The OK button has no DialogResult of its own, so the form closes only here, after
            // every page has passed.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs on every close, Cancel included, so the next editor opens with the last size and
        /// position.
        /// </summary>
        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.EditRuleWindowPlacement = new WindowPlacement(this).ToString();
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The page fills its tab, which is appended after the existing tabs.
        /// </summary>
        private TabPage AddPage(string strText, Control page)
        {
            TabPage tab = new TabPage(strText);
            tab.BackColor = Color.White;
            page.Dock = DockStyle.Fill;
            tab.Controls.Add(page);
            m_wndTabs.TabPages.Add(tab);
            return tab;
        }

        /// <summary>
        /// A page of two filter lists: the accepted users above, the excluded ones below.
        /// </summary>
        private void AddFiltersPage(string strText, string strHeader, FilterListControl wndAccepted, FilterListControl wndExcluded)
        {
            // The page holds a grey header strip on top and a padded body with the two lists
            // below.
            Panel page = new Panel();
            Panel body = new Panel();
            Label header = new Label();
            header.BackColor = Color.WhiteSmoke;
            header.Dock = DockStyle.Top;
            header.Padding = new Padding(20, 15, 15, 0);
            header.Height = 60;
            header.Text = strHeader;

            Label labelAccepted = new Label();
            labelAccepted.Dock = DockStyle.Top;
            labelAccepted.Height = 20;
            labelAccepted.TextAlign = ContentAlignment.BottomLeft;
            labelAccepted.Text = "The rule applies to:";
            // The accepted list keeps a fixed 130-pixel height. The excluded list fills whatever
            // height is left.
            wndAccepted.Dock = DockStyle.Top;
            wndAccepted.Height = 130;

            Label labelExcluded = new Label();
            labelExcluded.Dock = DockStyle.Top;
            labelExcluded.Height = 30;
            labelExcluded.TextAlign = ContentAlignment.BottomLeft;
            labelExcluded.Text = "Except:";
            wndExcluded.Dock = DockStyle.Fill;

            // Docking runs from the last control added to the first, so the order is bottom-up.
            body.Controls.AddRange(new Control[] { wndExcluded, labelExcluded, wndAccepted, labelAccepted });
            body.Dock = DockStyle.Fill;
            body.Padding = new Padding(20, 5, 20, 10);
            // By the same docking rule, the header, added last, takes the top first and the body
            // fills the rest.
            page.Controls.AddRange(new Control[] { body, header });
            AddPage(strText, page);
        }

        /// <summary>
        /// Builds the tabs in the order General, Senders, Recipients, Templates, Advanced; the OK
        /// handler validates the pages in this order.
        /// </summary>
        private void InitializeComponent()
        {
            m_wndTabs = new TabControl();
            m_wndPageGeneral = new DlgDisclaimerGeneral();
            m_wndPageTemplates = new DlgDisclaimerTemplates();
            m_wndPageAdvanced = new DlgAdvancedOptions();
            m_wndAcceptedSenders = new FilterListControl();
            m_wndExcludedSenders = new FilterListControl();
            m_wndAcceptedRecipients = new FilterListControl();
            m_wndExcludedRecipients = new FilterListControl();
            m_wndButtonOK = new Button();
            m_wndButtonCancel = new Button();
            SuspendLayout();
            //
            // m_wndTabs
            //
            m_wndTabs.Location = new Point(8, 8);
            m_wndTabs.Size = new Size(600, 430);
            m_wndTabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_wndTabs.Name = "m_wndTabs";
            AddPage("General", m_wndPageGeneral);
            AddFiltersPage("Senders", "Choose the senders whose messages get the disclaimer, and the senders left out.", m_wndAcceptedSenders, m_wndExcludedSenders);
            AddFiltersPage("Recipients", "Choose the recipients for whom the disclaimer is added, and the recipients left out.", m_wndAcceptedRecipients, m_wndExcludedRecipients);
            AddPage("Templates", m_wndPageTemplates);
            AddPage("Advanced", m_wndPageAdvanced);
            m_wndTabs.Deselecting += new TabControlCancelEventHandler(m_wndTabs_Deselecting);
            m_wndTabs.Selected += new TabControlEventHandler(m_wndTabs_Selected);
            //
            // m_wndButtonOK
            //
            m_wndButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_wndButtonOK.Location = new Point(452, 446);
            m_wndButtonOK.Name = "m_wndButtonOK";
            m_wndButtonOK.Size = new Size(75, 23);
            m_wndButtonOK.Text = "OK";
            m_wndButtonOK.Click += new EventHandler(m_wndButtonOK_Click);
            //
            // m_wndButtonCancel
            //
            m_wndButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_wndButtonCancel.DialogResult = DialogResult.Cancel;
            m_wndButtonCancel.Location = new Point(533, 446);
            m_wndButtonCancel.Name = "m_wndButtonCancel";
            m_wndButtonCancel.Size = new Size(75, 23);
            m_wndButtonCancel.Text = "Cancel";
            //
            // DlgEditDisclaimer
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = m_wndButtonOK;
            CancelButton = m_wndButtonCancel;
            ClientSize = new Size(616, 478);
            Controls.Add(m_wndTabs);
            Controls.Add(m_wndButtonOK);
            Controls.Add(m_wndButtonCancel);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            MinimizeBox = false;
            MinimumSize = new Size(632, 516);
            Name = "DlgEditDisclaimer";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Disclaimer Rule";
            FormClosing += new FormClosingEventHandler(This_FormClosing);
            ResumeLayout(false);
        }
    }
}
