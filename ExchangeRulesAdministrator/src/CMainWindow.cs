/*
 * Runs the main window of a rule editor. It mirrors the rules held in a CSettings instance into a
 * checkbox list and lets the user add, edit, remove, reorder, enable and test them, then writes
 * them back through CSettings.Store. The constructor loads the settings, and OnLoad builds one
 * list row per rule. Each editing handler changes the list row and RulesContainer together, sets
 * m_bDirty and calls UpdateControlsState to refresh the buttons and the active count. OnClosing
 * reads m_bDirty to decide whether to ask about saving, and m_bClosing, set in OnFormClosing,
 * stops UpdateControlsState while closing is underway.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.ComponentModel;
using ExchangeRulesLib;
using ExchangeRulesClientSupport;



namespace ExchangeRulesAdministrator
{
	/// <summary>
	/// Summary description for CMainWindow.
	/// </summary>
	public class CMainWindow : System.Windows.Forms.Form
	{
        /// <summary>
        /// True from the start of FormClosing until a close is cancelled. While it is set,
        /// UpdateControlsState returns at once.
        /// </summary>
        private bool m_bClosing = false;
        private System.ComponentModel.IContainer components;
        private StatusStrip m_wndStatusBar;
        private ImageList m_images;
        private MenuStrip m_menu;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem m_menuExit;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem menuItemAboutBox;
        private ToolStripStatusLabel m_wndStatusActiveRules;
        private ToolStrip m_wndToolbar;
        private ToolStripButton m_wndButtonAdd;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveExitToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ruleToolStripMenuItem;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem m_menuEdit;
        private ToolStripMenuItem m_menuRemove;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem m_menuMoveUp;
        private ToolStripMenuItem m_menuMoveDown;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem m_menuTest;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private ToolStripMenuItem programWebsiteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton m_wndButtonEdit;
        private ToolStripButton m_wndButtonRemove;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton m_wndButtonMoveUp;
        private ToolStripButton m_wndButtonMoveDown;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton m_wndButtonTest;
        private SplitContainer splitContainer1;
        private TextBox m_wndRuleDesc;
        private ListView m_wndRulesList;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        /// <summary>
        /// Set by adding, removing, editing, reordering or toggling a rule. It is cleared after
        /// loading and by a successful Save command, and OnClosing offers to save only while it is
        /// true.
        /// </summary>
        private bool m_bDirty = false;
        private ToolStripMenuItem m_menuLogFiles;
        private ToolStripMenuItem showQuickstartWindowToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// Owns the rules shown in the list. Row order must match RulesContainer order, because the
        /// move handlers use one index for both.
        /// </summary>
        private CSettings m_settings = new CSettings();

        private CDlgQuickStart m_dlgQuickStartWindow = new CDlgQuickStart();
        
        /// <summary>
        /// Settings must be loaded here, before OnLoad runs, because OnLoad builds the list from
        /// RulesContainer.
        /// </summary>
        public CMainWindow()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
            
            //
            // Load program settings
            //
            m_settings.Load();
            // The window starts with no pending changes.
            m_bDirty = false;
            // Registered after settings load and designer setup, so earlier loads are not covered.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

        /// <summary>
        /// Any name that does not contain the interop name returns null, which leaves the runtime
        /// to resolve that assembly by its usual means.
        /// </summary>
        Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Lowercased so the match ignores case. Only loads requested after this handler is
            // registered in the constructor are redirected.
            string assemblyname = args.Name.ToLower();
            try
            {
                // Contains is used rather than equality, so a full display name with version,
                // culture and key token still matches.
                if (assemblyname.Contains("microsoft.mshtml"))
                {
                    // The directory of this executable assembly, where the interop copy is
                    // expected to sit.
                    string appPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    string fullpath = Path.Combine(appPath, "Microsoft.mshtml.dll");

                    // Loads the copy next to this executable. Any failure falls through to null,
                    // so the runtime reports its normal load error.
                    Assembly assembly = Assembly.LoadFrom(fullpath);
                    return assembly;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        

		//
		//
		//
		protected override void OnLoad(System.EventArgs e)
		{
			// Base OnLoad raises Load, so CMainWindow_Load and its quick-start check run before
			// the list is filled.
			base.OnLoad (e);

        	//
        	// Initialize list
        	//
        
            foreach(CRuleDesc desc in m_settings.RulesContainer)
            {
                // The item's own text, column 0, stays empty, and only its check state shows
                // there.
                ListViewItem LVI = new ListViewItem();

                // The check box reflects the stored Active flag of each rule, in RulesContainer
                // order, which becomes the row order.
                LVI.Checked = desc.Active;


				// Column 0 only holds the checkbox. The rule object lives on sub-item 1's Tag, and
				// every handler reads it from there.
				ListViewItem.ListViewSubItem LVSI = LVI.SubItems.Add(desc.Name);
				LVSI.Tag = desc;

				m_wndRulesList.Items.Add(LVI);
            }
            
            if (m_wndRulesList.Items.Count > 0 )
            {
                // Selecting the first row raises ItemSelectionChanged, which fills the description
                // box for that rule.
                m_wndRulesList.Items[0].Selected = true;
                // Focus is set as well, so keyboard navigation starts from the selected row.
                m_wndRulesList.Items[0].Focused = true;
            }

            // Run here as well, so an empty list still gets disabled buttons and an active count
            // of 0.
            UpdateControlsState();
			// Cleared after the list is filled so that loading alone never counts as an unsaved
			// change.
			m_bDirty = false;
		}

        //
        //
        //
        private void OnButtonClickedAddNewRule(object sender, System.EventArgs e)
        {
            try
            {
                //
                CRuleDescDisclaimer rule_desc = new CRuleDescDisclaimer();
                CDlgEditDisclaimer disclaimerDialog = new CDlgEditDisclaimer(rule_desc, m_settings.RulesContainer);
                if (disclaimerDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // The rule joins the settings only after the dialog returns OK. Cancelling leaves
                // both the list and the settings untouched.
                m_settings.RulesContainer.Add(rule_desc);
                //
                ListViewItem LVI = new ListViewItem();

                // New rows always start checked.
                LVI.Checked = true;


                ListViewItem.ListViewSubItem LVSI = LVI.SubItems.Add(rule_desc.Name);
                LVSI.Tag = rule_desc;

                m_wndRulesList.Items.Add(LVI);
                //
                m_wndRulesList.SelectedItems.Clear();
                LVI.Selected = true;
                LVI.Focused = true;
                // Filled directly with the new rule's text, whether or not a selection event has
                // already done so.
                m_wndRuleDesc.Text = rule_desc.Description;
                m_bDirty = true;
                UpdateControlsState();
            }
            catch (System.Exception ex)
            {
                // Exceptions from the dialog or from adding the rule are shown as a bare message
                // with no title.
                MessageBox.Show(ex.Message);
            }
        }

		//
		//
		//
        private void OnButtonClickedDeleteRule(object sender, System.EventArgs e)
		{
			// A single question covers every selected row.
			DialogResult result = MessageBox.Show("Are you sure to remove selected rule?",
												  "CalneLia Exchange Rules", 
                                                  MessageBoxButtons.YesNo, 
                                                  MessageBoxIcon.Question);
			if ( result == DialogResult.No )
			{
				return;
			}
			// Holds the position of the last removed row. After removal the row that moved into
			// that slot is selected, or the last row if the removed one was at the end. With 3
			// rows, removing index 2 leaves 2 rows, so row 1 is selected.
			int index = -1;
			foreach (ListViewItem LVI in m_wndRulesList.SelectedItems)
			{
				// Rows whose tag is not a CRuleDesc are left in place and not counted as a
				// removal.
				CRuleDesc descr = LVI.SubItems[1].Tag as CRuleDesc;
				if (descr != null)
				{
					// Read before Remove, while the row is still in Items.
					index = m_wndRulesList.Items.IndexOf(LVI);
					m_wndRulesList.Items.Remove(LVI);
					// Cleared for each removed row; selecting another row below refills it.
					m_wndRuleDesc.Text = "";
					m_settings.RulesContainer.Remove(descr);
                    m_bDirty = true;
				}

			}
            if ( m_wndRulesList.Items.Count > 0 )
            {
                if (index >= m_wndRulesList.Items.Count)
                {
                    // The removed row was the last one, so its old index is now past the end.
                    m_wndRulesList.Items[m_wndRulesList.Items.Count-1].Selected = true;
                }
                else
                {
                    m_wndRulesList.Items[index].Selected = true;
                }
            }

			// Needed after removal even when the list is now empty and no selection event fires.
			UpdateControlsState();
		}

		//
		//
		//
        private void OnButtonClickedEditRule(object sender, System.EventArgs e)
		{
			// Edit is enabled only when exactly one row is selected, so SelectedItems[0] exists.
			CRuleDescDisclaimer rule_desc_disclaimer = m_wndRulesList.SelectedItems[0].SubItems[1].Tag as CRuleDescDisclaimer;
            // Rows whose tag is not a disclaimer rule cannot be edited here.
            if ( rule_desc_disclaimer == null)
            {
                return;
            }
            

            // After OK, Name and Description are read back from this same object, so the dialog's
            // changes must land in it.
            CDlgEditDisclaimer disclaimerDialog = new CDlgEditDisclaimer(rule_desc_disclaimer, m_settings.RulesContainer);
			//
			//
			//
            if (disclaimerDialog.ShowDialog(this) == DialogResult.OK ) 
			{
                // The window is marked changed only when the rule reports an edit. The row text
                // and description are refreshed on any OK.
                if (rule_desc_disclaimer.IsDirty)
                {
                    m_bDirty = true;
                }
                // Sub-item 1 is the name column; column 0 holds only the checkbox.
                m_wndRulesList.SelectedItems[0].SubItems[1].Text = rule_desc_disclaimer.Name;
				m_wndRuleDesc.Text = rule_desc_disclaimer.Description;
			}
		}

        //
        //
        //
        private void OnListItemChecked(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the box changes, so the new state comes from e.NewValue.
			// CheckedIndices still holds the old state here, which is why the status count is
			// refreshed from ItemChecked instead.
			CRuleDesc rule_desc = m_wndRulesList.Items[e.Index].SubItems[1].Tag as CRuleDesc;
   
			rule_desc.Active = (e.NewValue == CheckState.Checked);
            // Any toggle marks the window changed, even one that returns a rule to its saved
            // state.
            m_bDirty = true;
		}

        //
        //
        //
        private void OnOK(object sender, System.EventArgs e)
        {
            //
            // Store settings
            //
            saveToolStripMenuItem_Click(sender, e);
            //
            // Close app
            //
            Application.Exit();

        }

        //
        //
        //
        private void OnCancel(object sender, System.EventArgs e)
        {
            // Exit still goes through OnClosing, which offers to save unsaved changes.
            Application.Exit();    
        }


		//
		//
		//
		private void OnCommandAboutBox(object sender, System.EventArgs e)
		{
			// Modal, owned by this window; nothing is read back from it.
			CDlgAboutBox dlg = new CDlgAboutBox();
			dlg.ShowDialog(this);
		}

		//
		//
		//
		private void UpdateControlsState()
		{
			// Set once closing begins, so controls that may already be torn down are not updated.
			if ( m_bClosing ) return;
			//
			//
			//

			int sel_count = m_wndRulesList.SelectedItems.Count;

			// With no row selected, Edit, Remove and both moves are disabled.
			bool single_sel = (sel_count==1);
			bool multi_sel = sel_count>1;
            //
            // Adjust buttons state
            //
            m_wndButtonEdit.            Enabled = m_menuEdit.Enabled    = single_sel;
            // Remove works on one or more selected rows. Edit and the moves need exactly one.
            m_wndButtonRemove.          Enabled = m_menuRemove.Enabled  = (multi_sel)?true:single_sel;
            // Move Up stays enabled on the first row and Move Down on the last; the click handlers
            // return early in those cases.
            m_wndButtonMoveUp.          Enabled = m_menuMoveUp.Enabled  = single_sel;
            m_wndButtonMoveDown.        Enabled = m_menuMoveDown.Enabled= single_sel;
			//
			// Change the status line
			//
			m_wndStatusActiveRules.Text = string.Format("Active rules: {0}", m_wndRulesList.CheckedIndices.Count);
		}

		/// <summary>
		/// The whole rule container is passed, inactive rules included.
		/// </summary>
		void OnButtonClickedTest(object sender, System.EventArgs e)
		{
			//
			// For now just test disclaimers
			//
            CDlgTestRuleDisclaimer dlg = new CDlgTestRuleDisclaimer(m_settings.RulesContainer);
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// Shared by the Save menu item and by Save &amp; Exit. The pending-change flag clears only
		/// when Store succeeds; after a failure it stays set, so a later close still offers to
		/// save.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            try
            {
                m_settings.Store();
                m_bDirty = false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "CalneLia Exchange Rules",
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}
        /// <summary>
        /// Only Insert and Delete are handled, and only while the list has focus; other keys pass
        /// through.
        /// </summary>
        private void m_wndRules_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Insert:
                    // Insert opens the same add dialog as the Add button.
                    OnButtonClickedAddNewRule(sender, e);
				break;
                case Keys.Delete:
                    // Skipped with nothing selected, so the removal confirmation is never shown
                    // for no rows.
                    if (m_wndRulesList.SelectedItems.Count != 0 )
                    {
                        OnButtonClickedDeleteRule(sender, e);
                    }
				break;
			}
		}

        void m_wndRulesList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
            // This fires for both selection and deselection. The text shows the rule whose state
            // just changed.
            CRuleDesc rule_desc = m_wndRulesList.Items[e.ItemIndex].SubItems[1].Tag as CRuleDesc;

            // Deselecting a row also writes that row's description. When another row becomes
            // selected next, its own event replaces the text.
            m_wndRuleDesc.Text = rule_desc.Description;

			UpdateControlsState();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
            try
            {
                // Yes stores the settings, No closes without saving, and Cancel keeps the window
                // open. If Store throws, the warning is shown and closing continues.
                if (m_bDirty)
                {
                    DialogResult result = MessageBox.Show("Do you want to save changes?", "CalneLia Exchange Rules",
                                                           MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        m_settings.Store();
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "CalneLia Exchange Rules",
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
			// Reached on every path after e.Cancel has been decided, so the Closing event carries
			// the user's choice.
			base.OnClosing(e);
		}

		private void m_menuMoveUp_Click(object sender, System.EventArgs e)
		{
			if (m_wndRulesList.SelectedItems.Count !=1)
			{
				return;
			}
			// This is the row's position and, by the ordering rule, also the rule's position in
			// RulesContainer.
			int sel_index = m_wndRulesList.Items.IndexOf(m_wndRulesList.SelectedItems[0]);
			// The top row has nowhere to go.
			if (sel_index == 0)
			{
				return;
			}
			// The list rows and RulesContainer are kept in the same order, so the row index also
			// indexes the rule. The row is cloned because a removed item cannot be inserted again,
			// and both collections are shifted the same way: a rule at index 2 moves to index 1 in
			// each.
			object lvi = m_wndRulesList.Items[sel_index].Clone();
			// The rule is fetched by position before either collection is changed.
			CRuleDesc desc = m_settings.RulesContainer[sel_index];
			
			m_wndRulesList.Items[sel_index].Remove();
			m_wndRulesList.Items.Insert(sel_index-1, lvi as ListViewItem);

			// RemoveAt followed by Insert one slot earlier mirrors the list step exactly, keeping
			// both orders equal.
			m_settings.RulesContainer.RemoveAt(sel_index);
			m_settings.RulesContainer.Insert(sel_index - 1, desc);

			// The moved rule is reselected at its new position, so repeated clicks keep moving the
			// same rule.
			m_wndRulesList.Items[sel_index-1].Selected = true;
			m_wndRulesList.Items[sel_index-1].Focused = true;
            m_bDirty = true;
            UpdateControlsState();
		}

		private void m_menuMoveDown_Click(object sender, System.EventArgs e)
		{
			if (m_wndRulesList.SelectedItems.Count !=1)
			{
				return;
			}
			int sel_index = m_wndRulesList.Items.IndexOf(m_wndRulesList.SelectedItems[0]);
			// The bottom row cannot move down; with a single row this also stops at index 0.
			if (sel_index == m_wndRulesList.Items.Count-1)
			{
				return;
			}
            // Same paired shift as Move Up, one place down: a rule at index 1 moves to index 2 in
            // both the list and RulesContainer.
            object lvi = m_wndRulesList.Items[sel_index].Clone();
            // Fetched before either collection changes, like Move Up.
            CRuleDesc desc = m_settings.RulesContainer[sel_index];

            m_wndRulesList.Items[sel_index].Remove();
            m_wndRulesList.Items.Insert(sel_index + 1, lvi as ListViewItem);

            m_settings.RulesContainer.RemoveAt(sel_index);
            m_settings.RulesContainer.Insert(sel_index + 1, desc);

            // Reselects the rule in its new slot, so Move Down can be clicked again at once.
            m_wndRulesList.Items[sel_index + 1].Selected = true;
            m_wndRulesList.Items[sel_index + 1].Focused = true;
            m_bDirty = true;
            UpdateControlsState();
		}

        /// <summary>
        /// Hover text replaces the active rule count. Each MouseLeave handler calls
        /// UpdateControlsState to put the count back.
        /// </summary>
        private void m_wndButtonAdd_MouseHover(object sender, EventArgs e)
        {
            m_wndStatusActiveRules.Text = "Add a new rule.";
        }

        private void m_wndButtonAdd_MouseLeave(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        private void m_wndButtonEdit_MouseHover(object sender, EventArgs e)
        {
            m_wndStatusActiveRules.Text = "Edit the selected rule.";
        }

        private void m_wndButtonEdit_MouseLeave(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        private void m_wndButtonRemove_MouseHover(object sender, EventArgs e)
        {
            m_wndStatusActiveRules.Text = "Remove the selected rule from the list.";
        }

        private void m_wndButtonRemove_MouseLeave(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        private void m_wndButtonMoveUp_MouseHover(object sender, EventArgs e)
        {
            m_wndStatusActiveRules.Text = "Move the selected rule up the list.";
        }

        private void m_wndButtonMoveUp_MouseLeave(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        private void m_wndButtonMoveDown_MouseHover(object sender, EventArgs e)
        {
            m_wndStatusActiveRules.Text = "Move the selected rule down the list.";
        }

        private void m_wndButtonMoveDown_MouseLeave(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        private void m_wndButtonTest_MouseHover(object sender, EventArgs e)
        {
            m_wndStatusActiveRules.Text = "Test the rule selection criteria.";
        }

        private void m_wndButtonTest_MouseLeave(object sender, EventArgs e)
        {
            UpdateControlsState();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Keeps the name column filling the window beyond the 30-pixel checkbox column. A form
            // 600 pixels wide gives 540, which is the designer width.
            m_wndRulesList.Columns[1].Width = ( this.Width - 60 );

            // The column width is set before the base handler raises SizeChanged.
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Runs after the check state has changed, so the active rule count shown in the status bar
        /// is correct.
        /// </summary>
        private void m_wndRulesList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            UpdateControlsState();

        }

        /// <summary>
        /// Finding and showing the logs folder is left to CLogFilesSupport.
        /// </summary>
        private void OnCommandShowLogFiles(object sender, EventArgs e)
        {
            CLogFilesSupport support = new CLogFilesSupport();

            support.DisplayLogsFolder();
        }

        private void CMainWindow_Load(object sender, EventArgs e)
        {
            // OpenSubKey opens the key read-only and returns null when it does not exist.
            RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\CalneLia\\CalneLia Exchange Rules 2007");

            //
            // By default Quick start window is visible. Check in registry if we should show Quick Start window or not
            // 
            if ( key != null)
            {
                // A missing key or value defaults to false, so the quick-start window shows unless
                // the value is explicitly true.
                object dont_show_qs_window = key.GetValue("DontShowQuickStartWindow", false);
                // A DWORD value counts as true when nonzero; a string value must read True or
                // False.
                if (Convert.ToBoolean(dont_show_qs_window) == true)
                {
                    return;
                }
            }
            
            ShowQuitStartWindow();
        }

        private void ShowQuitStartWindow()
        {
            // Setting Owner keeps the modeless quick-start window above the main window. The same
            // instance is reused each time.
            m_dlgQuickStartWindow.Owner = this;
            // The window is raised before it is shown, so a window that is already open comes
            // forward again.
            m_dlgQuickStartWindow.BringToFront();
            m_dlgQuickStartWindow.Show();
        }

        private void showQuickstartWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowQuitStartWindow();
        }

        private void programWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("http://www.calnelia.com/pages/products/exchange-rules-2007.php");
            // Opens the address with the shell's default handler for it.
            Process.Start(startInfo);
        }

        private void OnHelpButtonClicked(object sender, EventArgs e)
        {
            string helpFileUrl = "http://www.calnelia.com/pages/products/exchange-rules-2007/userguide/start.htm";
            ProcessStartInfo startInfo = new ProcessStartInfo( helpFileUrl );
            // The guide is opened through the shell like the website link, not from a local file.
            Process.Start(startInfo);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Set before the FormClosing event is raised, so its handlers already see the window
            // as closing.
            m_bClosing = true;

            base.OnFormClosing(e);
            // A cancelled close turns updates back on, because the window stays open.
            if (e.Cancel)
            {
                m_bClosing = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the image list created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMainWindow));
            this.m_wndStatusBar = new System.Windows.Forms.StatusStrip();
            this.m_wndStatusActiveRules = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_images = new System.Windows.Forms.ImageList(this.components);
            this.m_menu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ruleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuTest = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.programWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showQuickstartWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuLogFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemAboutBox = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndToolbar = new System.Windows.Forms.ToolStrip();
            this.m_wndButtonAdd = new System.Windows.Forms.ToolStripButton();
            this.m_wndButtonEdit = new System.Windows.Forms.ToolStripButton();
            this.m_wndButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_wndButtonMoveUp = new System.Windows.Forms.ToolStripButton();
            this.m_wndButtonMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.m_wndButtonTest = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_wndRulesList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.m_wndRuleDesc = new System.Windows.Forms.TextBox();
            this.m_wndStatusBar.SuspendLayout();
            this.m_menu.SuspendLayout();
            this.m_wndToolbar.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_wndStatusBar
            // 
            this.m_wndStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_wndStatusActiveRules});
            this.m_wndStatusBar.Location = new System.Drawing.Point(0, 374);
            this.m_wndStatusBar.Name = "m_wndStatusBar";
            this.m_wndStatusBar.Size = new System.Drawing.Size(592, 22);
            this.m_wndStatusBar.TabIndex = 0;
            this.m_wndStatusBar.Text = "statusStrip1";
            // 
            // m_wndStatusActiveRules
            // 
            this.m_wndStatusActiveRules.Name = "m_wndStatusActiveRules";
            this.m_wndStatusActiveRules.Size = new System.Drawing.Size(0, 17);
            // 
            // m_images
            // 
            this.m_images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_images.ImageStream")));
            this.m_images.TransparentColor = System.Drawing.Color.Fuchsia;
            this.m_images.Images.SetKeyName(0, "emptybox.bmp");
            this.m_images.Images.SetKeyName(1, "greentick.bmp");
            // 
            // m_menu
            // 
            this.m_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.ruleToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.m_menu.Location = new System.Drawing.Point(0, 0);
            this.m_menu.Name = "m_menu";
            this.m_menu.Size = new System.Drawing.Size(592, 24);
            this.m_menu.TabIndex = 8;
            this.m_menu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.toolStripSeparator2,
            this.saveExitToolStripMenuItem,
            this.m_menuExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::ExchangeRulesAdministrator.Properties.Resources.media_floppy;
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            // 
            // saveExitToolStripMenuItem
            // 
            this.saveExitToolStripMenuItem.Name = "saveExitToolStripMenuItem";
            this.saveExitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveExitToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.saveExitToolStripMenuItem.Text = "S&ave && Exit";
            this.saveExitToolStripMenuItem.Click += new System.EventHandler(this.OnOK);
            // 
            // m_menuExit
            // 
            this.m_menuExit.Image = global::ExchangeRulesAdministrator.Properties.Resources.system_log_out;
            this.m_menuExit.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.m_menuExit.Name = "m_menuExit";
            this.m_menuExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.m_menuExit.Size = new System.Drawing.Size(208, 22);
            this.m_menuExit.Text = "E&xit";
            this.m_menuExit.Click += new System.EventHandler(this.OnCancel);
            // 
            // ruleToolStripMenuItem
            // 
            this.ruleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.m_menuEdit,
            this.m_menuRemove,
            this.toolStripSeparator1,
            this.m_menuMoveUp,
            this.m_menuMoveDown});
            this.ruleToolStripMenuItem.Name = "ruleToolStripMenuItem";
            this.ruleToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.ruleToolStripMenuItem.Text = "Ru&le";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Image = global::ExchangeRulesAdministrator.Properties.Resources.list_add_small;
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.addToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.addToolStripMenuItem.Text = "&Add...";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.OnButtonClickedAddNewRule);
            // 
            // m_menuEdit
            // 
            this.m_menuEdit.Image = global::ExchangeRulesAdministrator.Properties.Resources.accessories_text_editor_small;
            this.m_menuEdit.Name = "m_menuEdit";
            this.m_menuEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.m_menuEdit.Size = new System.Drawing.Size(163, 22);
            this.m_menuEdit.Text = "&Edit...";
            this.m_menuEdit.Click += new System.EventHandler(this.OnButtonClickedEditRule);
            // 
            // m_menuRemove
            // 
            this.m_menuRemove.Image = global::ExchangeRulesAdministrator.Properties.Resources.delete_small;
            this.m_menuRemove.ImageTransparentColor = System.Drawing.Color.White;
            this.m_menuRemove.Name = "m_menuRemove";
            this.m_menuRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.m_menuRemove.Size = new System.Drawing.Size(163, 22);
            this.m_menuRemove.Text = "&Remove";
            this.m_menuRemove.Click += new System.EventHandler(this.OnButtonClickedDeleteRule);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(160, 6);
            // 
            // m_menuMoveUp
            // 
            this.m_menuMoveUp.Image = global::ExchangeRulesAdministrator.Properties.Resources.go_up_small;
            this.m_menuMoveUp.Name = "m_menuMoveUp";
            this.m_menuMoveUp.Size = new System.Drawing.Size(163, 22);
            this.m_menuMoveUp.Text = "Move &Up";
            this.m_menuMoveUp.Click += new System.EventHandler(this.m_menuMoveUp_Click);
            // 
            // m_menuMoveDown
            // 
            this.m_menuMoveDown.Image = global::ExchangeRulesAdministrator.Properties.Resources.go_down_small;
            this.m_menuMoveDown.Name = "m_menuMoveDown";
            this.m_menuMoveDown.Size = new System.Drawing.Size(163, 22);
            this.m_menuMoveDown.Text = "Move &Down";
            this.m_menuMoveDown.Click += new System.EventHandler(this.m_menuMoveDown_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuTest});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "T&ools";
            // 
            // m_menuTest
            // 
            this.m_menuTest.Image = global::ExchangeRulesAdministrator.Properties.Resources.emblem_system;
            this.m_menuTest.Name = "m_menuTest";
            this.m_menuTest.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.m_menuTest.Size = new System.Drawing.Size(156, 22);
            this.m_menuTest.Text = "&Test...";
            this.m_menuTest.Click += new System.EventHandler(this.OnButtonClickedTest);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.programWebsiteToolStripMenuItem,
            this.showQuickstartWindowToolStripMenuItem,
            this.toolStripSeparator6,
            this.m_menuLogFiles,
            this.toolStripSeparator3,
            this.menuItemAboutBox});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Image = global::ExchangeRulesAdministrator.Properties.Resources.menu_help;
            this.helpToolStripMenuItem1.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(253, 22);
            this.helpToolStripMenuItem1.Text = "&Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.OnHelpButtonClicked);
            // 
            // programWebsiteToolStripMenuItem
            // 
            this.programWebsiteToolStripMenuItem.Name = "programWebsiteToolStripMenuItem";
            this.programWebsiteToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.programWebsiteToolStripMenuItem.Text = "Program &Website...";
            this.programWebsiteToolStripMenuItem.Click += new System.EventHandler(this.programWebsiteToolStripMenuItem_Click);
            // 
            // showQuickstartWindowToolStripMenuItem
            // 
            this.showQuickstartWindowToolStripMenuItem.Name = "showQuickstartWindowToolStripMenuItem";
            this.showQuickstartWindowToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.showQuickstartWindowToolStripMenuItem.Text = "Show &Quickstart Window...";
            this.showQuickstartWindowToolStripMenuItem.Click += new System.EventHandler(this.showQuickstartWindowToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(250, 6);
            // 
            // m_menuLogFiles
            // 
            this.m_menuLogFiles.Name = "m_menuLogFiles";
            this.m_menuLogFiles.Size = new System.Drawing.Size(253, 22);
            this.m_menuLogFiles.Text = "&Log Files...";
            this.m_menuLogFiles.Click += new System.EventHandler(this.OnCommandShowLogFiles);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(250, 6);
            // 
            // menuItemAboutBox
            // 
            this.menuItemAboutBox.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuItemAboutBox.Name = "menuItemAboutBox";
            this.menuItemAboutBox.Size = new System.Drawing.Size(253, 22);
            this.menuItemAboutBox.Text = "&About CalneLia Exchange Rules...";
            this.menuItemAboutBox.Click += new System.EventHandler(this.OnCommandAboutBox);
            // 
            // m_wndToolbar
            // 
            this.m_wndToolbar.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_wndToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_wndButtonAdd,
            this.m_wndButtonEdit,
            this.m_wndButtonRemove,
            this.toolStripSeparator4,
            this.m_wndButtonMoveUp,
            this.m_wndButtonMoveDown,
            this.toolStripSeparator5,
            this.m_wndButtonTest});
            this.m_wndToolbar.Location = new System.Drawing.Point(0, 24);
            this.m_wndToolbar.Name = "m_wndToolbar";
            this.m_wndToolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.m_wndToolbar.Size = new System.Drawing.Size(592, 52);
            this.m_wndToolbar.TabIndex = 12;
            this.m_wndToolbar.Text = "toolStrip1";
            // 
            // m_wndButtonAdd
            // 
            this.m_wndButtonAdd.Image = global::ExchangeRulesAdministrator.Properties.Resources.list_add;
            this.m_wndButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonAdd.Name = "m_wndButtonAdd";
            this.m_wndButtonAdd.Size = new System.Drawing.Size(36, 49);
            this.m_wndButtonAdd.Text = "&Add";
            this.m_wndButtonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonAdd.ToolTipText = "Add new rule";
            this.m_wndButtonAdd.MouseLeave += new System.EventHandler(this.m_wndButtonAdd_MouseLeave);
            this.m_wndButtonAdd.MouseHover += new System.EventHandler(this.m_wndButtonAdd_MouseHover);
            this.m_wndButtonAdd.Click += new System.EventHandler(this.OnButtonClickedAddNewRule);
            // 
            // m_wndButtonEdit
            // 
            this.m_wndButtonEdit.Image = global::ExchangeRulesAdministrator.Properties.Resources.accessories_text_editor;
            this.m_wndButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonEdit.Name = "m_wndButtonEdit";
            this.m_wndButtonEdit.Size = new System.Drawing.Size(36, 49);
            this.m_wndButtonEdit.Text = "&Edit";
            this.m_wndButtonEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonEdit.ToolTipText = "Edit selected rule";
            this.m_wndButtonEdit.MouseLeave += new System.EventHandler(this.m_wndButtonEdit_MouseLeave);
            this.m_wndButtonEdit.MouseHover += new System.EventHandler(this.m_wndButtonEdit_MouseHover);
            this.m_wndButtonEdit.Click += new System.EventHandler(this.OnButtonClickedEditRule);
            // 
            // m_wndButtonRemove
            // 
            this.m_wndButtonRemove.Image = global::ExchangeRulesAdministrator.Properties.Resources.delete;
            this.m_wndButtonRemove.ImageTransparentColor = System.Drawing.Color.White;
            this.m_wndButtonRemove.Name = "m_wndButtonRemove";
            this.m_wndButtonRemove.Size = new System.Drawing.Size(50, 49);
            this.m_wndButtonRemove.Text = "&Remove";
            this.m_wndButtonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonRemove.ToolTipText = "Remove selected rule(s)";
            this.m_wndButtonRemove.MouseLeave += new System.EventHandler(this.m_wndButtonRemove_MouseLeave);
            this.m_wndButtonRemove.MouseHover += new System.EventHandler(this.m_wndButtonRemove_MouseHover);
            this.m_wndButtonRemove.Click += new System.EventHandler(this.OnButtonClickedDeleteRule);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 52);
            // 
            // m_wndButtonMoveUp
            // 
            this.m_wndButtonMoveUp.Image = global::ExchangeRulesAdministrator.Properties.Resources.go_up;
            this.m_wndButtonMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonMoveUp.Name = "m_wndButtonMoveUp";
            this.m_wndButtonMoveUp.Size = new System.Drawing.Size(53, 49);
            this.m_wndButtonMoveUp.Text = "Move &Up";
            this.m_wndButtonMoveUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonMoveUp.MouseLeave += new System.EventHandler(this.m_wndButtonMoveUp_MouseLeave);
            this.m_wndButtonMoveUp.Click += new System.EventHandler(this.m_menuMoveUp_Click);
            this.m_wndButtonMoveUp.MouseHover += new System.EventHandler(this.m_wndButtonMoveUp_MouseHover);
            // 
            // m_wndButtonMoveDown
            // 
            this.m_wndButtonMoveDown.Image = global::ExchangeRulesAdministrator.Properties.Resources.go_down;
            this.m_wndButtonMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonMoveDown.Name = "m_wndButtonMoveDown";
            this.m_wndButtonMoveDown.Size = new System.Drawing.Size(67, 49);
            this.m_wndButtonMoveDown.Text = "Move &Down";
            this.m_wndButtonMoveDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonMoveDown.MouseLeave += new System.EventHandler(this.m_wndButtonMoveDown_MouseLeave);
            this.m_wndButtonMoveDown.Click += new System.EventHandler(this.m_menuMoveDown_Click);
            this.m_wndButtonMoveDown.MouseHover += new System.EventHandler(this.m_wndButtonMoveDown_MouseHover);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 52);
            // 
            // m_wndButtonTest
            // 
            this.m_wndButtonTest.Image = global::ExchangeRulesAdministrator.Properties.Resources.applications_system;
            this.m_wndButtonTest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonTest.Name = "m_wndButtonTest";
            this.m_wndButtonTest.Size = new System.Drawing.Size(36, 49);
            this.m_wndButtonTest.Text = "&Test";
            this.m_wndButtonTest.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonTest.MouseLeave += new System.EventHandler(this.m_wndButtonTest_MouseLeave);
            this.m_wndButtonTest.Click += new System.EventHandler(this.OnButtonClickedTest);
            this.m_wndButtonTest.MouseHover += new System.EventHandler(this.m_wndButtonTest_MouseHover);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 76);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_wndRulesList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_wndRuleDesc);
            this.splitContainer1.Size = new System.Drawing.Size(592, 298);
            this.splitContainer1.SplitterDistance = 241;
            this.splitContainer1.TabIndex = 13;
            // 
            // m_wndRulesList
            // 
            this.m_wndRulesList.CheckBoxes = true;
            this.m_wndRulesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.m_wndRulesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndRulesList.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_wndRulesList.FullRowSelect = true;
            this.m_wndRulesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_wndRulesList.Location = new System.Drawing.Point(0, 0);
            this.m_wndRulesList.MultiSelect = false;
            this.m_wndRulesList.Name = "m_wndRulesList";
            this.m_wndRulesList.Size = new System.Drawing.Size(592, 241);
            this.m_wndRulesList.SmallImageList = this.m_images;
            this.m_wndRulesList.StateImageList = this.m_images;
            this.m_wndRulesList.TabIndex = 3;
            this.m_wndRulesList.UseCompatibleStateImageBehavior = false;
            this.m_wndRulesList.View = System.Windows.Forms.View.Details;
            this.m_wndRulesList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_wndRulesList_ItemChecked);
            this.m_wndRulesList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnListItemChecked);
            this.m_wndRulesList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_wndRules_KeyDown);
            this.m_wndRulesList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.m_wndRulesList_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 30;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Rule name";
            this.columnHeader2.Width = 540;
            // 
            // m_wndRuleDesc
            // 
            this.m_wndRuleDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndRuleDesc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_wndRuleDesc.Location = new System.Drawing.Point(0, 0);
            this.m_wndRuleDesc.Multiline = true;
            this.m_wndRuleDesc.Name = "m_wndRuleDesc";
            this.m_wndRuleDesc.ReadOnly = true;
            this.m_wndRuleDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_wndRuleDesc.Size = new System.Drawing.Size(592, 53);
            this.m_wndRuleDesc.TabIndex = 0;
            // 
            // CMainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 396);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.m_wndToolbar);
            this.Controls.Add(this.m_wndStatusBar);
            this.Controls.Add(this.m_menu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.m_menu;
            this.Name = "CMainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " CalneLia Exchange Rules 2007";
            this.Load += new System.EventHandler(this.CMainWindow_Load);
            this.m_wndStatusBar.ResumeLayout(false);
            this.m_wndStatusBar.PerformLayout();
            this.m_menu.ResumeLayout(false);
            this.m_menu.PerformLayout();
            this.m_wndToolbar.ResumeLayout(false);
            this.m_wndToolbar.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
