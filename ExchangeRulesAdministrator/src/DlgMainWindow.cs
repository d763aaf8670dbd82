/*
 * Runs the main window of a rules console: it loads the stored settings, lists each rule with an
 * Active checkbox and a description pane, and edits the rules and related settings through modal
 * dialogs. The constructor loads CSettings and OnLoad builds one row per rule in container order.
 * Every handler that adds, edits, clones, removes or moves a rule changes the list and
 * m_settings.RulesContainer together, sets m_bDirty, and ends in UpdateControlsState, which
 * derives the title and command enabling. Checkbox clicks reach the rule through ItemCheck, with a
 * one-shot flag that undoes the toggle caused by a double-click. Save calls Store, and closing
 * saves the window placement and then asks about unsaved changes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;

using ExchangeRulesLib;
using ExchangeRulesClientSupport;
using ExchangeRulesAdministrator.LogFiles;
using System.Diagnostics;
using ExchangeRulesAdministrator.Archiving;


namespace ExchangeRulesAdministrator
{
	/// <summary>
	/// Main window of the rules console. Each list row holds its rule in the Tag of sub-item 1, and
	/// the row order always matches m_settings.RulesContainer, because Edit and Move address the
	/// container by row index.
	/// </summary>
	public class DlgMainWindow : Form
	{
        /// <summary>
        /// Holds the rules container and the log, archiving and advanced parts that the dialogs
        /// replace. It is filled by Load in the constructor and written by Store.
        /// </summary>
        private CSettings m_settings = new CSettings();
        /// <summary>
        /// One instance is created with the window and reused by every request to show the
        /// quick-start window.
        /// </summary>
        DlgQuickStart m_dlgQuickStartWindow = new DlgQuickStart();
        /// <summary>
        /// Set by a double-click in the rules list so that the next ItemCheck is undone. A
        /// double-click opens the editor and must not also flip the rule's Active state.
        /// </summary>
        bool m_itemCheckBlocking;
        
        /// <summary>
        /// Owns the image list and the context menu, which InitializeComponent creates with it, so
        /// Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private StatusStrip m_wndStatusBar;
        /// <summary>
        /// Supplies the state images for the list's checkboxes: index 0 is the empty box and index
        /// 1 the green tick.
        /// </summary>
        private ImageList m_images;
        private MenuStrip m_menu;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem m_menuExit;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem menuItemAboutBox;
        private ToolStripStatusLabel m_wndStatusActiveRules;
        private ToolStrip m_wndToolbar;
        private ToolStripMenuItem m_menuSave;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem m_menuSaveAndExit;
        private ToolStripMenuItem ruleToolStripMenuItem;
        private ToolStripMenuItem m_menuAddRule;
        private ToolStripMenuItem m_menuEdit;
        private ToolStripMenuItem m_menuRemove;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem m_menuMoveUp;
        private ToolStripMenuItem m_menuMoveDown;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem m_menuTest;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private ToolStripMenuItem programWebsiteToolStripMenuItem;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Read-only, multiline pane that shows the Description of the rule named by the latest
        /// selection event, add or edit.
        /// </summary>
        private TextBox m_wndRuleDesc;
        /// <summary>
        /// Column 0 carries only the checkbox and column 1 the rule name. MultiSelect is off, so at
        /// most one row is selected.
        /// </summary>
        private ListView m_wndRulesList;
        /// <summary>
        /// True while the rules or settings differ from what was last loaded or stored. It drives
        /// the title suffix, the Save controls and the prompt on closing.
        /// </summary>
        private bool m_bDirty;
        private ToolStripMenuItem showQuickstartWindowToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem m_MenuLogFiles;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton m_wndButtonSave;
        private ToolStripButton m_wndButtonEdit;
        private ToolStripButton m_wndButtonRemove;
        private ToolStripButton m_wndButtonMoveUp;
        private ToolStripButton m_wndButtonMoveDown;
        private ToolStripButton m_wndButtonTest;
        private ToolStripButton m_wndButtonPreview;
        private ToolStripMenuItem m_menuPreview;
        /// <summary>
        /// Clicking the main part of this split button runs m_wndButtonAdd2_ButtonClick. Each
        /// drop-down entry has its own template handler.
        /// </summary>
        private ToolStripSplitButton m_wndButtonAdd2;
        private ToolStripMenuItem m_menuAddCustomDisclaimer;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem m_menuAddInternalDisclaimer;
        private ToolStripMenuItem m_menuAddExternalDisclaimer;
        private ToolStripMenuItem m_menuAddInternalOutgoingDisclaimer;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem m_menuCloneRule;
        private ToolStripMenuItem m_menuLicensing;
        ColumnHeader columnHeader1;
        ColumnHeader columnHeader2;
        private ContextMenuStrip m_wndContextMenu;
        private ToolStripMenuItem m_wndContextMenuEdit;
        private ToolStripMenuItem m_wndContextMenuRemove;
        private ToolStripMenuItem m_wndContextMenuClone;
        private ToolStripMenuItem m_menuAdvancedSettings;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem m_menuArchiving;
        private ToolStripMenuItem m_wndButtonAddCustomDisclaimer;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem m_wndButtonAddInternalDisclaimer;
        private ToolStripMenuItem m_wndButtonAddExternalDisclaimer;
        private ToolStripMenuItem m_wndButtonAddInternalAndOutgoingDisclaimer;
        private ToolStripMenuItem m_wndContextMenuAdd;
        private ToolStripMenuItem m_wndContextMenuAddCustom;
        private ToolStripSeparator m_wndContextMenuAddSeparator1;
        private ToolStripMenuItem m_wndContextMenuAddInternal;
        private ToolStripMenuItem m_wndContextMenuAddExternal;
        private ToolStripMenuItem m_wndContextMenuAddAll;
        private ToolStripSeparator m_wndContextMenuSeparator1;

		/// <summary>
		/// The order of steps matters: the controls must exist before the settings are read, and
		/// the settings must be loaded before OnLoad reads RulesContainer.
		/// </summary>
		public DlgMainWindow()
		{
            // Creates and wires every control. The later steps and the placement restore touch
            // these fields.
            InitializeComponent();

            // Settings are loaded before OnLoad, which fills the list from RulesContainer.
            this.m_settings.Load();
			m_bDirty = false;

            // The handler is attached here, before the form loads, and stays attached for the rest
            // of the process because it is not removed here.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            // The placement is restored only when a saved string exists, so the first run keeps
            // the designer's centred start position.
            string wndPlacementRegistryString = Properties.Settings.Default.MainWindowPlacement;
            if (!String.IsNullOrEmpty(wndPlacementRegistryString))
            {
                // The saved string is handed to WindowPlacement, which applies the stored position
                // and size to this form.
                WindowPlacement wndPlacement = new WindowPlacement(wndPlacementRegistryString);
                wndPlacement.ApplyToForm(this);
            }
		}


        /// <summary>
        /// Loads Microsoft.mshtml.dll from the executable's folder when the runtime cannot resolve
        /// it. Any other name, or a failed load, returns null, so the load fails in the usual way.
        /// </summary>
        Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Lower-casing makes the match case-insensitive. Contains also matches a full display
            // name that carries version and culture parts.
            string lowerName = args.Name.ToLower();
            try
            {
                if (lowerName.Contains("microsoft.mshtml"))
                {
                    // The DLL is looked for next to this executable, found through the executing
                    // assembly's Location.
                    string htmlLibraryPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Microsoft.mshtml.dll");
                    Assembly htmlLibraryAssembly = Assembly.LoadFrom(htmlLibraryPath);
                    return htmlLibraryAssembly;
                }
            }
            catch (Exception ex)
            {
            }
            // Returning null tells the runtime that this handler supplies nothing for the name.
            return null;
        }


		/// <summary>
		/// base.OnLoad raises the Load event, so This_OnLoad sets the title and may show the
		/// quick-start window before any row is added.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			try
			{
                // Add all the rules to the list view
                foreach (CRuleDesc rule in m_settings.RulesContainer)
                {					
					// The item's own text stays empty, so the row shows only the checkbox in
					// column 0. The name and the rule go into sub-item 1.
					ListViewItem item = new ListViewItem();

					// Checked is set while the item is not yet in the list, so no ItemCheck
					// handler runs for it.
					item.Checked = rule.Active;

					ListViewItem.ListViewSubItem subItem = item.SubItems.Add( rule.Name );
					subItem.Tag = rule;

					// Items are appended in container order, which sets up the
					// row-index-to-container-index match that Edit and Move rely on.
					m_wndRulesList.Items.Add( item );
				}

				if ( m_wndRulesList.Items.Count > 0 )
				{
					// Selecting the row raises ItemSelectionChanged, which fills the description
					// pane. Focused makes keyboard navigation start there.
					m_wndRulesList.Items[0].Selected = true;
					m_wndRulesList.Items[0].Focused = true;
				}

				// Filling the list is not a user change, so the title and Save controls start
				// clean.
				m_bDirty = false;
				UpdateControlsState();
			}
			catch ( Exception ex )
			{
                // If a rule throws part way through, the rows added so far stay in the list.
                DlgErrorReport.Show(ex);
			}
		}

		/// <summary>
		/// Handles the Load event. The title built here is built the same way in
		/// UpdateControlsState, which adds the unsaved suffix.
		/// </summary>
		private void This_OnLoad(object sender, EventArgs e)
		{
			if (CProductConfig.ProductNameSuffix.Length > 0)
			{
				this.Text = ( " " + CProductConfig.ProductName + " " + CProductConfig.ProductNameSuffix );
			}
			else
			{
                this.Text = (" " + CProductConfig.ProductName);
			}
            
            try
            {
                // OpenSubKey returns null when the key is missing, and then the quick-start window
                // is shown.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(CProductConfig.RegistryPath);

                if (regKey != null)
                {
                    // A missing key or value defaults to false, which shows the quick-start
                    // window.
                    object val = regKey.GetValue("DontShowQuickStartWindow", false);
                    // A DWORD value counts as true when it is nonzero. A string value must read
                    // True or False, or Convert throws and the error report is shown in place of
                    // the window.
                    if (Convert.ToBoolean(val))
                        return;

                }
                ShowQuitStartWindow();
            }
            catch (Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
        }

        /// <summary>
        /// Serves the Remove button, menu item, context item and the Delete key. It asks for
        /// confirmation before changing anything.
        /// </summary>
        private void m_wndButtonDeleteRule_OnClick(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show(
                    "Are you sure to remove selected rule?",
                    CProductConfig.ProductName,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                // Only an explicit No stops the removal. Yes falls through to the removal loop.
                if (result == DialogResult.No)
                    return;

                // MultiSelect is off, so this loop sees at most one row. After removal, the row
                // that moved into the freed index is selected, or the last row when the removed
                // one was last. Example: with 5 rows, removing index 4 leaves 4 rows, so index 3
                // is selected.
                int selectedRowIndex = -1;
                ListView.SelectedListViewItemCollection items = this.m_wndRulesList.SelectedItems;
                foreach (ListViewItem item in items)
                {
                    // A row whose Tag is not a CRuleDesc is skipped and stays in the list.
                    CRuleDesc rule = item.SubItems[1].Tag as CRuleDesc;
                    if (rule == null)
                        continue;

                    // The index is read before the row is removed, because after removal it names
                    // the row that followed.
                    selectedRowIndex = this.m_wndRulesList.Items.IndexOf(item);
                    m_wndRulesList.Items.Remove(item);
                    m_wndRuleDesc.Text = "";

                    // The rule leaves the container in the same step as its row, which keeps the
                    // two in the same order.
                    this.m_settings.RulesContainer.Remove(rule);

                    m_bDirty = true;
                }

                if (this.m_wndRulesList.Items.Count > 0)
                {
                    if (selectedRowIndex >= this.m_wndRulesList.Items.Count)
                    {
                        this.m_wndRulesList.Items[this.m_wndRulesList.Items.Count - 1].Selected = true;
                    }
                    else
                    {
                        this.m_wndRulesList.Items[selectedRowIndex].Selected = true;
                    }
                }

                // Selecting a row above already refreshes through the selection event. This call
                // also covers an emptied list, where no row is selected and no event fires.
                this.UpdateControlsState();
            }
            catch (Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
        }

        private void m_wndButtonEditRule_Click(object sender, EventArgs e)
        {
            try
            {
                // Several entry points reach this method, including the menu, the toolbar, the
                // context menu and a double-click with no row under the cursor, so an empty
                // selection is possible.
                if (m_wndRulesList.SelectedItems.Count == 0)
                    return;

                // Only disclaimer rules open the editor. A row holding another CRuleDesc type is
                // left unchanged, with no message.
                CRuleDescDisclaimer rule = m_wndRulesList.SelectedItems[0].SubItems[1].Tag as CRuleDescDisclaimer;
                if (rule == null)
                    return;

                // The dialog receives the whole rules container as well as the rule.
                DlgEditDisclaimer dlg = new DlgEditDisclaimer(rule, m_settings.RulesContainer);
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                // The dialog may return a different object than it was given, so the container
                // slot and the row's Tag are both replaced.
                rule = dlg.Rule;
                // The selected row's Index is used as the container slot, which holds only because
                // rows and container share the same order.
                m_settings.RulesContainer[this.m_wndRulesList.SelectedItems[0].Index] = rule;

                // The flag is set only when the edited rule reports a change. Confirming the
                // dialog with no edits leaves it as it was.
                if (rule.IsDirty)
                    m_bDirty = true;

                m_wndRulesList.SelectedItems[0].SubItems[1].Tag = rule;
                // The row text is refreshed because the dialog may have renamed the rule.
                m_wndRulesList.SelectedItems[0].SubItems[1].Text = rule.Name;
                m_wndRuleDesc.Text = rule.Description;

                UpdateControlsState();
            }
            catch (Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
        }

        /// <summary>
        /// Handles the Save &amp; Exit menu item, which InitializeComponent creates hidden.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            // If Store fails, the save handler shows its own warning and m_bDirty stays true.
            // Application.Exit raises FormClosing, so the unsaved-changes prompt then offers
            // saving again.
            m_wndButtonSave_OnClick(sender, e);
            // After a successful save m_bDirty is false, so This_OnClosing closes without asking.
            Application.Exit();
        }

        /// <summary>
        /// Handles the Exit menu item.
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            // Closing still goes through This_OnClosing, which asks about unsaved changes.
            Application.Exit();
        }

        private void OnCommandAboutBox(object sender, EventArgs e)
        {
            DlgAboutBox dlg = new DlgAboutBox();
            dlg.ShowDialog(this);
        }


		/// <summary>
		/// Recomputes the status text, title and command enabling from the selection and m_bDirty.
		/// Call it after every change to either one.
		/// </summary>
		private void UpdateControlsState()
		{
			// The outer catch reports failures in the title and enabling steps. The inner one
			// covers only the status label.
			try
			{
				// A failure here is swallowed, so the title and command states are still updated.
				try
                {
                    // This label is also used for hover hints. Each MouseLeave handler calls this
                    // method to put the count back.
                    m_wndStatusActiveRules.Text = string.Format("Active rules: {0}", m_wndRulesList.CheckedIndices.Count);
				}
				catch ( Exception ex )
				{
				}

				string str = "" ;
				if (CProductConfig.ProductNameSuffix.Length > 0)
				{
                    str = (" " + CProductConfig.ProductName + " " + CProductConfig.ProductNameSuffix);
				}
				else
				{
					str = ( " " + CProductConfig.ProductName );
				}

				this.Text = ( m_bDirty? str + " - (changes not saved)": str );

				// Each row command needs exactly one selected row. With MultiSelect off, that
				// means any selection.
				bool enable = m_wndRulesList.SelectedItems.Count == 1;
				bool firstIndex = false;
				bool lastIndex = false;
				if ( enable )
				{
					// With a single row both first and last are true, so Up and Down are both
					// disabled. With 5 rows and row 4 selected, only Down is disabled.
					firstIndex = m_wndRulesList.SelectedItems[0].Index == 0;
					lastIndex = m_wndRulesList.SelectedItems[0].Index == ( m_wndRulesList.Items.Count - 1 );
				}

                m_wndButtonEdit.Enabled = m_menuEdit.Enabled = enable;
                m_wndButtonRemove.Enabled = m_menuRemove.Enabled = enable;
                // The Save controls follow m_bDirty alone, not the selection.
                m_wndButtonSave.Enabled = m_menuSave.Enabled = m_menuSaveAndExit.Enabled = m_bDirty;
                // Up is disabled on the first row and Down on the last, matching the early returns
                // in the move handlers.
                m_wndButtonMoveUp.Enabled = m_menuMoveUp.Enabled = enable && !firstIndex;
                m_wndButtonMoveDown.Enabled = m_menuMoveDown.Enabled = enable && !lastIndex;
                m_wndButtonPreview.Enabled = m_menuPreview.Enabled = enable;
                m_menuCloneRule.Enabled = enable;
                this.m_wndContextMenuEdit.Enabled = enable;
                this.m_wndContextMenuRemove.Enabled = enable;
                this.m_wndContextMenuClone.Enabled = enable;

			}
			catch ( Exception ex )
			{
                DlgErrorReport.Show(ex);
			}
		}

		/// <summary>
		/// The test dialog is given the in-memory container, so its rules include changes that are
		/// not yet stored.
		/// </summary>
		private void m_wndButtonTest_OnClick(object sender, System.EventArgs e)
		{
			try
			{
                DlgTestRuleDisclaimer dlg = new DlgTestRuleDisclaimer(m_settings.RulesContainer);
				dlg.ShowDialog( this );
			}
			catch ( Exception ex )
			{
                DlgErrorReport.Show(ex);
			}
		}

		/// <summary>
		/// Serves the Save button, the Save menu item and Ctrl+S, and OnOK calls it too.
		/// </summary>
		private void m_wndButtonSave_OnClick(object sender, System.EventArgs e)
		{
			try
			{
                // If Store throws, the next two lines are skipped, so m_bDirty and the unsaved
                // title stay.
                m_settings.Store();
				m_bDirty = false;
				UpdateControlsState();
			}
			catch ( Exception ex )
			{
                // Only the exception message is shown, as a warning. The full error report dialog
                // is not used here.
                MessageBox.Show(ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// KeyData includes modifier keys, so Shift+Delete or Ctrl+Insert match neither case.
		/// </summary>
		private void m_wndListRules_OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch ( e.KeyData )
			{
				case Keys.Insert:
					// Insert adds a custom disclaimer with no sender or recipient filters.
					m_wndButtonAddCustomDisclaimer_Click( sender, e );
					break;

				case Keys.Delete:
					// Delete needs a selected row. Insert works on an empty list too.
					if ( m_wndRulesList.SelectedItems.Count != 0 )
					{
						m_wndButtonDeleteRule_OnClick( sender, e );
					}
					break;
			}
		}

		/// <summary>
		/// This event fires for deselection as well as selection, so the description follows
		/// whichever row the event names.
		/// </summary>
		private void m_wndRulesList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// e.ItemIndex names the row whose state changed, which may be the row just deselected.
			CRuleDesc rule = m_wndRulesList.Items[e.ItemIndex].SubItems[1].Tag as CRuleDesc;
			if ( rule == null )
				return;

			m_wndRuleDesc.Text = rule.Description;
			// The refresh runs on selection and deselection alike, so the row commands turn off
			// when nothing stays selected.
			UpdateControlsState();
		}

		/// <summary>
		/// Serves the Up button and the Move Up menu item.
		/// </summary>
		private void OnButton_MoveUpClick(object sender, System.EventArgs e)
		{
			try
			{
				if ( m_wndRulesList.SelectedItems.Count != 1 )
					return;

				// With MultiSelect off, the single selected row's position is also the container
				// index.
				int index = m_wndRulesList.Items.IndexOf( m_wndRulesList.SelectedItems[0] );
				if ( index == 0 )
					return;

				// The row is removed and reinserted one position higher. The rule is
				// moved the same way in RulesContainer, so row index and container index stay
				// aligned.
				ListViewItem item = m_wndRulesList.Items[index];
				CRuleDesc rule = m_settings.RulesContainer[index];

				// The same ListViewItem object is reinserted, so it keeps its checkbox state and
				// its Tag. Example: moving index 3 up puts it at 2, and the rule that was at 2
				// drops to 3 in both the list and the container.
				m_wndRulesList.Items[index].Remove();
				m_wndRulesList.Items.Insert( index - 1, item );

				m_settings.RulesContainer.RemoveAt( index );
				m_settings.RulesContainer.Insert( index - 1, rule );

				// Selecting the moved row refreshes the description through the selection event.
				// Focus follows it for the keyboard.
				m_wndRulesList.Items[index - 1].Selected = true;
				m_wndRulesList.Items[index - 1].Focused = true;
				
				m_bDirty = true;

				UpdateControlsState();
			}
			catch ( Exception ex )
			{
                DlgErrorReport.Show(ex);
			}
		}

		/// <summary>
		/// Serves the Down button and the Move Down menu item.
		/// </summary>
		private void m_wndButtonMoveDown_OnClick(object sender, System.EventArgs e)
		{
			try
			{
				if ( m_wndRulesList.SelectedItems.Count != 1 )
					return;

				int index = m_wndRulesList.Items.IndexOf( m_wndRulesList.SelectedItems[0] );
				// The last row cannot move down. With 4 rows, index 3 returns here and index 2
				// swaps with 3.
				if ( index == ( m_wndRulesList.Items.Count - 1 ) )
					return;

				// This mirrors the move-up handler and inserts one position lower. Both the list
				// and the container must move together.
				ListViewItem item = m_wndRulesList.Items[index];
				CRuleDesc rule = m_settings.RulesContainer[index];

				// The remove and reinsert happen in the same order as in the move-up handler.
				m_wndRulesList.Items[index].Remove();
				m_wndRulesList.Items.Insert( index + 1, item );

				m_settings.RulesContainer.RemoveAt( index );
				m_settings.RulesContainer.Insert( index + 1, rule );

				m_wndRulesList.Items[index + 1].Selected = true;
				m_wndRulesList.Items[index + 1].Focused = true;
				
				m_bDirty = true;

				UpdateControlsState();
			}
			catch ( Exception ex )
			{
                DlgErrorReport.Show(ex);
			}
		}

		/// <summary>
		/// Hover hints exist only for Edit, Remove, Up, Down and Test. Save, Add and Preview have
		/// none.
		/// </summary>
		private void m_wndButtonEdit_MouseHover(object sender, System.EventArgs e)
		{
			m_wndStatusActiveRules.Text = "Edit the selected rule.";
		}

		private void m_wndButtonEdit_MouseLeave(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void m_wndButtonRemove_MouseHover(object sender, System.EventArgs e)
		{
			m_wndStatusActiveRules.Text = "Remove the selected rule from the list.";
		}

		private void m_wndButtonRemove_MouseLeave(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void m_wndButtonMoveUp_MouseHover(object sender, System.EventArgs e)
		{
			m_wndStatusActiveRules.Text = "Move the selected rule up the list.";
		}

		private void m_wndButtonMoveUp_MouseLeave(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void m_wndButtonMoveDown_MouseHover(object sender, System.EventArgs e)
		{
			m_wndStatusActiveRules.Text = "Move the selected rule down the list.";
		}

		private void m_wndButtonMoveDown_MouseLeave(object sender, System.EventArgs e)
		{
			UpdateControlsState();
		}

		private void m_wndButtonTest_MouseHover(object sender, System.EventArgs e)
		{
			m_wndStatusActiveRules.Text = "Test the rule selection criteria.";
		}

		private void m_wndButtonTest_MouseLeave(object sender, System.EventArgs e)
		{
			UpdateControlsState();
        }
        protected override void OnSizeChanged(System.EventArgs e)
        {
            try
            {
                // The rule-name column fills the width left after the fixed 50-pixel Active column
                // and the borders. Example: a form 700 pixels wide gives a name column of 610.
                m_wndRulesList.Columns[1].Width = this.Width - 90;
                // The base handler runs after the width is set, so handlers of the SizeChanged
                // event see the new column width.
                base.OnSizeChanged(e);
            }
            catch (Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
        }

        /// <summary>
        /// This overload handles ItemChecked, which fires after the change and only refreshes the
        /// active-rule count. The ItemCheck overload below records the new state on the rule.
        /// </summary>
        private void m_wndRulesList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // ItemChecked runs after the change, so CheckedIndices already includes the new state
            // when the count is rebuilt.
            UpdateControlsState();
        }

        /// <summary>
        /// Called from This_OnLoad and from the Help menu.
        /// </summary>
        private void ShowQuitStartWindow()
        {
            // One quick-start instance is reused. It is shown modeless and owned by this window,
            // so it stays above it.
            this.m_dlgQuickStartWindow.Owner = this;
            // BringToFront is called before Show on the owned instance.
            this.m_dlgQuickStartWindow.BringToFront();
            this.m_dlgQuickStartWindow.Show();
        }

        private void showQuickstartWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowQuitStartWindow();
        }

        private void programWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(CProductConfig.UrlProductPage);
        }

        private void m_wndButtonHelp_OnClicked(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(CProductConfig.UrlHelpMainPage);
        }

        /// <summary>
        /// The log dialog works on the current LogFile settings. Only OK replaces them.
        /// </summary>
        private void m_menuLogFiles_Click(object sender, EventArgs e)
        {
            try
            {
                DlgLogFilesSettings dlg = new DlgLogFilesSettings(this.m_settings.LogFile);
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                this.m_settings.LogFile = dlg.LogSettings;

                // Pressing OK marks the window dirty even when nothing was changed. This differs
                // from Edit, which checks IsDirty.
                this.m_bDirty = true;
                this.UpdateControlsState();
            }
            catch (Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
        }

        /// <summary>
        /// Runs for every close path, including Exit, Save &amp; Exit and the window's close box.
        /// </summary>
        private void This_OnClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The window placement is saved on every close attempt, even when the user then
                // cancels.
                WindowPlacement wPlc = new WindowPlacement(this);
                string savedPlacement = wPlc.ToString();
                Properties.Settings.Default.MainWindowPlacement = savedPlacement;
                // Save writes the user settings at once, so the placement persists even if saving
                // the rules later fails.
                Properties.Settings.Default.Save();

                if (this.m_bDirty)
                {
                    DialogResult result = MessageBox.Show(
                    "Do you want to save changes?",
                    CProductConfig.ProductName,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                    // "No" closes without storing. If Store throws, the warning is shown and the
                    // close is cancelled, so the changes stay in the window.
                    if (result == DialogResult.Yes)
                    {
                        try
                        {
                            m_settings.Store();
                        }
                        catch
                        {
                            e.Cancel = true;
                            throw;
                        }
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception that gets here is shown as a warning. Whether the window still
                // closes depends only on whether e.Cancel was set.
                MessageBox.Show(ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same pattern as the log-file dialog, except the dialog is shown with no owner window.
        /// </summary>
        private void m_menuArchiving_Click(object sender, EventArgs e)
        {
            try
            {
                DlgArchivingOptions dlg = new DlgArchivingOptions(this.m_settings.Archiving);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                m_settings.Archiving = dlg.Settings;

                this.m_bDirty = true;
                this.UpdateControlsState();
            }
            catch (Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
        }

        private void OnAdvancedSettingsMenuClick(object sender, EventArgs e)
        {
            try
            {
                // Only OK replaces the advanced settings, and OK alone marks the window dirty.
                CDlgAdvancedSettings advSets = new CDlgAdvancedSettings(this.m_settings.AdvancedSettings);
                if (advSets.ShowDialog() != DialogResult.OK)
                    return;

                m_settings.AdvancedSettings = advSets.Settings;

                this.m_bDirty = true;
                this.UpdateControlsState();
            }
            catch (Exception ex)
            {
                DlgErrorReport.Show(ex);
            }            
        }

        /// <summary>
        /// Serves the Preview button, the Preview menu item and Ctrl+P.
        /// </summary>
        private void m_wndButtonPreview_Click(object sender, EventArgs e)
        {
            try
            {
                CRuleDescDisclaimer rule = m_wndRulesList.SelectedItems[0].SubItems[1].Tag as CRuleDescDisclaimer;
                if (rule == null)
                    return;

                // The preview receives both template paths of the rule, the HTML one and the
                // plain-text one.
                DlgDisclaimerPreview dlg = new DlgDisclaimerPreview(rule.HtmlDisclaimerTemplatePath, rule.PureTextDisclaimerTemplatePath);
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
        }

        /// <summary>
        /// Handles both the double-click guard and the context menu.
        /// </summary>
        private void m_wndRulesList_MouseDown(object sender, MouseEventArgs e)
        {
            // The first click of a double-click has already toggled the checkbox. The flag makes
            // the ItemCheck raised by the second click restore the current value.
            if (e.Button == MouseButtons.Left && e.Clicks > 1)
            {
                this.m_itemCheckBlocking = true;
            }

            if (e.Button == MouseButtons.Right)
            {
                // The context menu opens at the click point in list coordinates, on rows and on
                // empty space alike. Its items were enabled or disabled by the last
                // UpdateControlsState.
                this.m_wndContextMenu.Show(this.m_wndRulesList, e.Location);
            }
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so NewValue can still be overridden here. The
        /// flag is cleared after one use.
        /// </summary>
        private void m_wndRulesList_ItemChecked(object sender, ItemCheckEventArgs e)
        {
            try
            {
                if (this.m_itemCheckBlocking)
                {
                    // Setting NewValue back to CurrentValue cancels the change before the checkbox
                    // is redrawn.
                    e.NewValue = e.CurrentValue;
                    // The flag is always true at this point, so negating it clears it.
                    this.m_itemCheckBlocking = !this.m_itemCheckBlocking;
                    return;
                }

                // e.Index is the row being toggled, not necessarily the selected row.
                CRuleDesc rule = this.m_wndRulesList.Items[e.Index].SubItems[1].Tag as CRuleDesc;
                // Only ItemCheck writes Active into the rule. Setting item.Checked in code outside
                // the list does not reach this handler.
                rule.Active = e.NewValue == CheckState.Checked;
                // The title and Save controls are refreshed by the ItemChecked handler that runs
                // after this one.
                m_bDirty = true;
            }
            catch(Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
        }

        private void m_wndRulesList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The first click has already selected the row under the cursor, so Edit works on it.
            // The null arguments are not read.
            this.m_wndButtonEditRule_Click(null, null);
        }

        /// <summary>
        /// A custom disclaimer starts with no sender or recipient filters.
        /// </summary>
        private void m_wndButtonAddCustomDisclaimer_Click(object sender, EventArgs e)
        {
            // Like every add handler, it builds a template and lets AddRule open the editor on it.
            CRuleDescDisclaimer rule = new CRuleDescDisclaimer();
            this.AddRule(rule);
        }

        private void m_wndButtonAddInternalDisclaimer_Click(object sender, EventArgs e)
        {
            CRuleDescDisclaimer rule = new CRuleDescDisclaimer();
            // Internal template: both the sender and recipient filters accept internal users.
            rule.AcceptedSenders.Add(new CUserFilterInternalUser());
            rule.AcceptedRecipients.Add(new CUserFilterInternalUser());
            this.AddRule(rule);
        }

        private void m_wndButtonAddExternalDisclaimer_Click(object sender, EventArgs e)
        {
            CRuleDescDisclaimer rule = new CRuleDescDisclaimer();
            // External template: internal senders, external recipients.
            rule.AcceptedSenders.Add(new CUserFilterInternalUser());
            rule.AcceptedRecipients.Add(
                new CUserFilterExternalUser());
            this.AddRule(rule);
        }

        private void m_wndButtonAddInternalAndOutgoingDisclaimer_Click(object sender, EventArgs e)
        {
            CRuleDescDisclaimer rule = new CRuleDescDisclaimer();
            rule.AcceptedSenders.Add(new CUserFilterInternalUser());
            // The internal-and-outgoing template is the same as the one the toolbar Add button
            // creates when its main part is clicked.
            rule.AcceptedRecipients.Add(new CUserFilterSmtpAddressRecipients("*", false));
            this.AddRule(rule);
        }

        /// <summary>
        /// Opens the editor on a prepared template. On anything but OK nothing is added. An
        /// accepted rule is made active and appended to both the container and the list, so the
        /// indexes stay aligned.
        /// </summary>
        private void AddRule(CRuleDescDisclaimer rule)
        {
            try
            {
                DlgEditDisclaimer dlg = new DlgEditDisclaimer(rule, this.m_settings.RulesContainer);
                if (DialogResult.OK != dlg.ShowDialog(this))
                {
                    return;
                }

                // The dialog may hand back a different object, so the returned one is the one
                // stored.
                rule = dlg.Rule;
                // A new rule is always made active, whatever the template held.
                rule.Active = true;
                // The container append is matched by the row append in AddRuleToListView, which
                // keeps the two orders aligned.
                this.m_settings.RulesContainer.Add(rule);

                this.AddRuleToListView(rule);
            }
            catch (Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
            
        }

        /// <summary>
        /// Shared by AddRule and clone, after each has already appended the rule to the container.
        /// </summary>
        private void AddRuleToListView(CRuleDescDisclaimer rule)
        {
            ListViewItem item = new ListViewItem();
            // Checked is set before the item joins the list, so this does not pass through the
            // ItemCheck handler.
            item.Checked = rule.Active;
            ListViewItem.ListViewSubItem subItem = item.SubItems.Add(rule.Name);
            subItem.Tag = rule;

            this.m_wndRulesList.Items.Add(item);

            // Clearing first leaves the new row as the only selection, so the Edit, Move and
            // Preview states follow it.
            m_wndRulesList.SelectedItems.Clear();

            item.Selected = true;
            item.Focused = true;
            this.m_wndRuleDesc.Text = rule.Description;

            // Setting the flag here covers both adding and cloning.
            this.m_bDirty = true;

            this.UpdateControlsState();
        }

        private void m_wndButtonAdd2_ButtonClick(object sender, EventArgs e)
        {
            // Fires only for the main part of the split button. The drop-down entries have their
            // own handlers.
            CRuleDescDisclaimer rule = new CRuleDescDisclaimer();
            rule.AcceptedSenders.Add(new CUserFilterInternalUser());
            rule.AcceptedRecipients.Add(new CUserFilterSmtpAddressRecipients("*", false));
            this.AddRule(rule);
        }

        /// <summary>
        /// Serves the Clone menu item, Ctrl+C and the context menu's Clone.
        /// </summary>
        private void m_menuCloneRule_Click(object sender, EventArgs e)
        {
            try
            {
                CRuleDescDisclaimer rule =
                    m_wndRulesList.SelectedItems[0].SubItems[1].Tag as CRuleDescDisclaimer;
                if (rule == null)
                    return;


                // The copy is appended at the end of the list, not next to its source. It is kept
                // only if the name dialog returns OK.
                CRuleDescDisclaimer clonedRule = rule.Clone();

                // The name dialog works on the copy and also receives the container.
                DlgCloneRuleName dlg = new DlgCloneRuleName(clonedRule, this.m_settings.RulesContainer);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                // Unlike AddRule, the clone keeps its source's Active state and is not forced on.
                this.m_settings.RulesContainer.Add(clonedRule);
                this.AddRuleToListView(clonedRule);
            }
            catch(Exception ex)
            {
                DlgErrorReport.Show(ex);
            }
        }

        /// <summary>
        /// Existence is checked again here, since the file may have been removed after the menu
        /// opened.
        /// </summary>
        private void m_menuLicensing_Click(object sender, EventArgs e)
        {
            string logFilePath = LicensingFilePath();
            if (File.Exists(logFilePath))
            {
                // The log is opened in Notepad as a separate process.
                Process.Start("notepad.exe", logFilePath);
            }
        }

        private void toolsToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            string logFilePath = LicensingFilePath();


            // This is checked each time the Tools menu opens, so the item follows whether the file
            // exists now.
            m_menuLicensing.Enabled = File.Exists(logFilePath);
        }

        /// <summary>
        /// The licensing log sits in the parent of the logs folder. Example: D:\App\Logs becomes
        /// D:\App\Licensing.log. Replace removes every "\Logs" in the path, not only the last one.
        /// </summary>
        private static string LicensingFilePath()
        {
            // A new helper is created on each call, so the path is recomputed every time the menu
            // opens or is clicked.
            CLogFilesSupport logFilesSupport = new CLogFilesSupport();
            string logFolderPath = logFilesSupport.LogsFolderPath().Replace(@"\Logs", @"");
            logFolderPath = Path.Combine(logFolderPath, @"Licensing.log");
            return logFolderPath;
        }

        private void m_wndRulesList_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // The Active column is held at its designer width of 50, which the name-column sizing
            // in OnSizeChanged assumes.
            if (e.ColumnIndex == 0)
            {
                // Cancelling the resize stops the drag, and NewWidth keeps the column at 50
                // pixels.
                e.Cancel = true;
                e.NewWidth = 50;
            }
        }


        /// <summary>
        /// Standard designer disposal. Child controls are disposed by the base class through the
        /// Controls collection.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the layout and wires events. The list is set up with CheckBoxes, MultiSelect off
        /// and state images from m_images. Both ItemChecked and ItemCheck are attached to the two
        /// m_wndRulesList_ItemChecked overloads. The Add entries in the menu, the toolbar drop-down
        /// and the context menu reuse the same template handlers. The Save &amp; Exit item starts
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMainWindow));
            this.m_wndStatusBar = new System.Windows.Forms.StatusStrip();
            this.m_wndStatusActiveRules = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_images = new System.Windows.Forms.ImageList(this.components);
            this.m_menu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuSaveAndExit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ruleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuAddRule = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuAddCustomDisclaimer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuAddInternalDisclaimer = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuAddExternalDisclaimer = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuAddInternalOutgoingDisclaimer = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuCloneRule = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuTest = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.m_MenuLogFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuLicensing = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuAdvancedSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.programWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showQuickstartWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemAboutBox = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndToolbar = new System.Windows.Forms.ToolStrip();
            this.m_wndButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_wndButtonAdd2 = new System.Windows.Forms.ToolStripSplitButton();
            this.m_wndButtonEdit = new System.Windows.Forms.ToolStripButton();
            this.m_wndButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.m_wndButtonMoveUp = new System.Windows.Forms.ToolStripButton();
            this.m_wndButtonMoveDown = new System.Windows.Forms.ToolStripButton();
            this.m_wndButtonTest = new System.Windows.Forms.ToolStripButton();
            this.m_wndButtonPreview = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_wndRulesList = new System.Windows.Forms.ListView();
            this.m_wndRuleDesc = new System.Windows.Forms.TextBox();
            this.m_wndContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_wndContextMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndContextMenuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndContextMenuClone = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.m_menuArchiving = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.m_wndButtonAddCustomDisclaimer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_wndButtonAddInternalDisclaimer = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndButtonAddExternalDisclaimer = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndButtonAddInternalAndOutgoingDisclaimer = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndContextMenuAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndContextMenuAddCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndContextMenuAddSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_wndContextMenuAddInternal = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndContextMenuAddExternal = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndContextMenuAddAll = new System.Windows.Forms.ToolStripMenuItem();
            this.m_wndContextMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_wndStatusBar.SuspendLayout();
            this.m_menu.SuspendLayout();
            this.m_wndToolbar.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.m_wndContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 52);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 52);
            // 
            // m_menuArchiving
            // 
            this.m_menuArchiving.Name = "m_menuArchiving";
            this.m_menuArchiving.Size = new System.Drawing.Size(186, 22);
            this.m_menuArchiving.Text = "&Archiving...";
            this.m_menuArchiving.Click += new System.EventHandler(this.m_menuArchiving_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Active";
            this.columnHeader1.Width = 50;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Rule name";
            this.columnHeader2.Width = 540;
            // 
            // m_wndButtonAddCustomDisclaimer
            // 
            this.m_wndButtonAddCustomDisclaimer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_wndButtonAddCustomDisclaimer.Name = "m_wndButtonAddCustomDisclaimer";
            this.m_wndButtonAddCustomDisclaimer.Size = new System.Drawing.Size(262, 22);
            this.m_wndButtonAddCustomDisclaimer.Text = "&Custom disclaimer";
            this.m_wndButtonAddCustomDisclaimer.Click += new System.EventHandler(this.m_wndButtonAddCustomDisclaimer_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(259, 6);
            // 
            // m_wndButtonAddInternalDisclaimer
            // 
            this.m_wndButtonAddInternalDisclaimer.Image = global::ExchangeRulesAdministrator.Properties.Resources.filterInternalUsers;
            this.m_wndButtonAddInternalDisclaimer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_wndButtonAddInternalDisclaimer.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_wndButtonAddInternalDisclaimer.Name = "m_wndButtonAddInternalDisclaimer";
            this.m_wndButtonAddInternalDisclaimer.Size = new System.Drawing.Size(262, 22);
            this.m_wndButtonAddInternalDisclaimer.Text = "Disclaimer for &internal mail";
            this.m_wndButtonAddInternalDisclaimer.Click += new System.EventHandler(this.m_wndButtonAddInternalDisclaimer_Click);
            // 
            // m_wndButtonAddExternalDisclaimer
            // 
            this.m_wndButtonAddExternalDisclaimer.Image = global::ExchangeRulesAdministrator.Properties.Resources.filterExternalUsers;
            this.m_wndButtonAddExternalDisclaimer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_wndButtonAddExternalDisclaimer.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_wndButtonAddExternalDisclaimer.Name = "m_wndButtonAddExternalDisclaimer";
            this.m_wndButtonAddExternalDisclaimer.Size = new System.Drawing.Size(262, 22);
            this.m_wndButtonAddExternalDisclaimer.Text = "Disclaimer for &external mail";
            this.m_wndButtonAddExternalDisclaimer.Click += new System.EventHandler(this.m_wndButtonAddExternalDisclaimer_Click);
            // 
            // m_wndButtonAddInternalAndOutgoingDisclaimer
            // 
            this.m_wndButtonAddInternalAndOutgoingDisclaimer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_wndButtonAddInternalAndOutgoingDisclaimer.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_wndButtonAddInternalAndOutgoingDisclaimer.Name = "m_wndButtonAddInternalAndOutgoingDisclaimer";
            this.m_wndButtonAddInternalAndOutgoingDisclaimer.Size = new System.Drawing.Size(262, 22);
            this.m_wndButtonAddInternalAndOutgoingDisclaimer.Text = "Disclaimer for internal && external &mail";
            this.m_wndButtonAddInternalAndOutgoingDisclaimer.Click += new System.EventHandler(this.m_wndButtonAddInternalAndOutgoingDisclaimer_Click);
            // 
            // m_wndContextMenuAdd
            // 
            this.m_wndContextMenuAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_wndContextMenuAddCustom,
            this.m_wndContextMenuAddSeparator1,
            this.m_wndContextMenuAddInternal,
            this.m_wndContextMenuAddExternal,
            this.m_wndContextMenuAddAll});
            this.m_wndContextMenuAdd.Image = global::ExchangeRulesAdministrator.Properties.Resources.list_add_small;
            this.m_wndContextMenuAdd.Name = "m_wndContextMenuAdd";
            this.m_wndContextMenuAdd.Size = new System.Drawing.Size(124, 22);
            this.m_wndContextMenuAdd.Text = "Add";
            // 
            // m_wndContextMenuAddCustom
            // 
            this.m_wndContextMenuAddCustom.Name = "m_wndContextMenuAddCustom";
            this.m_wndContextMenuAddCustom.Size = new System.Drawing.Size(264, 22);
            this.m_wndContextMenuAddCustom.Text = "Custom Disclaimer";
            this.m_wndContextMenuAddCustom.Click += new System.EventHandler(this.m_wndButtonAddCustomDisclaimer_Click);
            // 
            // m_wndContextMenuAddSeparator1
            // 
            this.m_wndContextMenuAddSeparator1.Name = "m_wndContextMenuAddSeparator1";
            this.m_wndContextMenuAddSeparator1.Size = new System.Drawing.Size(261, 6);
            // 
            // m_wndContextMenuAddInternal
            // 
            this.m_wndContextMenuAddInternal.Image = global::ExchangeRulesAdministrator.Properties.Resources.filterInternalUsers;
            this.m_wndContextMenuAddInternal.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_wndContextMenuAddInternal.Name = "m_wndContextMenuAddInternal";
            this.m_wndContextMenuAddInternal.Size = new System.Drawing.Size(264, 22);
            this.m_wndContextMenuAddInternal.Text = "Disclaimer for internal mail";
            this.m_wndContextMenuAddInternal.Click += new System.EventHandler(this.m_wndButtonAddInternalDisclaimer_Click);
            // 
            // m_wndContextMenuAddExternal
            // 
            this.m_wndContextMenuAddExternal.Image = global::ExchangeRulesAdministrator.Properties.Resources.filterExternalUsers;
            this.m_wndContextMenuAddExternal.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_wndContextMenuAddExternal.Name = "m_wndContextMenuAddExternal";
            this.m_wndContextMenuAddExternal.Size = new System.Drawing.Size(264, 22);
            this.m_wndContextMenuAddExternal.Text = "Disclaimer for external/outgoing mail";
            this.m_wndContextMenuAddExternal.Click += new System.EventHandler(this.m_wndButtonAddExternalDisclaimer_Click);
            // 
            // m_wndContextMenuAddAll
            // 
            this.m_wndContextMenuAddAll.Image = global::ExchangeRulesAdministrator.Properties.Resources.filterSmtpAddress;
            this.m_wndContextMenuAddAll.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_wndContextMenuAddAll.Name = "m_wndContextMenuAddAll";
            this.m_wndContextMenuAddAll.Size = new System.Drawing.Size(264, 22);
            this.m_wndContextMenuAddAll.Text = "Disclaimer for internal && outgoing mail";
            this.m_wndContextMenuAddAll.Click += new System.EventHandler(this.m_wndButtonAddInternalAndOutgoingDisclaimer_Click);
            // 
            // m_wndContextMenuSeparator1
            // 
            this.m_wndContextMenuSeparator1.Name = "m_wndContextMenuSeparator1";
            this.m_wndContextMenuSeparator1.Size = new System.Drawing.Size(121, 6);
            // 
            // m_wndStatusBar
            // 
            this.m_wndStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_wndStatusActiveRules});
            this.m_wndStatusBar.Location = new System.Drawing.Point(0, 451);
            this.m_wndStatusBar.Name = "m_wndStatusBar";
            this.m_wndStatusBar.Size = new System.Drawing.Size(692, 22);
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
            this.m_images.Images.AddRange(new System.Drawing.Image[] { Properties.Resources.emptybox, Properties.Resources.greentick });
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
            this.m_menu.Size = new System.Drawing.Size(692, 24);
            this.m_menu.TabIndex = 8;
            this.m_menu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuSave,
            this.toolStripSeparator2,
            this.m_menuSaveAndExit,
            this.m_menuExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // m_menuSave
            // 
            this.m_menuSave.Image = global::ExchangeRulesAdministrator.Properties.Resources.media_floppy;
            this.m_menuSave.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.m_menuSave.Name = "m_menuSave";
            this.m_menuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.m_menuSave.Size = new System.Drawing.Size(208, 22);
            this.m_menuSave.Text = "&Save";
            this.m_menuSave.Click += new System.EventHandler(this.m_wndButtonSave_OnClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            // 
            // m_menuSaveAndExit
            // 
            this.m_menuSaveAndExit.Name = "m_menuSaveAndExit";
            this.m_menuSaveAndExit.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.S)));
            this.m_menuSaveAndExit.Size = new System.Drawing.Size(208, 22);
            this.m_menuSaveAndExit.Text = "S&ave && Exit";
            this.m_menuSaveAndExit.Visible = false;
            this.m_menuSaveAndExit.Click += new System.EventHandler(this.OnOK);
            // 
            // m_menuExit
            // 
            this.m_menuExit.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.m_menuExit.Name = "m_menuExit";
            this.m_menuExit.Size = new System.Drawing.Size(208, 22);
            this.m_menuExit.Text = "E&xit";
            this.m_menuExit.Click += new System.EventHandler(this.OnCancel);
            // 
            // ruleToolStripMenuItem
            // 
            this.ruleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuAddRule,
            this.m_menuEdit,
            this.m_menuRemove,
            this.toolStripSeparator1,
            this.m_menuCloneRule,
            this.toolStripMenuItem3,
            this.m_menuMoveUp,
            this.m_menuMoveDown});
            this.ruleToolStripMenuItem.Name = "ruleToolStripMenuItem";
            this.ruleToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.ruleToolStripMenuItem.Text = "Ru&le";
            // 
            // m_menuAddRule
            // 
            this.m_menuAddRule.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuAddCustomDisclaimer,
            this.toolStripMenuItem2,
            this.m_menuAddInternalDisclaimer,
            this.m_menuAddExternalDisclaimer,
            this.m_menuAddInternalOutgoingDisclaimer});
            this.m_menuAddRule.Image = global::ExchangeRulesAdministrator.Properties.Resources.list_add_small;
            this.m_menuAddRule.Name = "m_menuAddRule";
            this.m_menuAddRule.Size = new System.Drawing.Size(163, 22);
            this.m_menuAddRule.Text = "&Add";
            // 
            // m_menuAddCustomDisclaimer
            // 
            this.m_menuAddCustomDisclaimer.Name = "m_menuAddCustomDisclaimer";
            this.m_menuAddCustomDisclaimer.Size = new System.Drawing.Size(262, 22);
            this.m_menuAddCustomDisclaimer.Text = "&Custom Disclaimer";
            this.m_menuAddCustomDisclaimer.Click += new System.EventHandler(this.m_wndButtonAddCustomDisclaimer_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(259, 6);
            // 
            // m_menuAddInternalDisclaimer
            // 
            this.m_menuAddInternalDisclaimer.Image = global::ExchangeRulesAdministrator.Properties.Resources.filterInternalUsers;
            this.m_menuAddInternalDisclaimer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_menuAddInternalDisclaimer.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_menuAddInternalDisclaimer.Name = "m_menuAddInternalDisclaimer";
            this.m_menuAddInternalDisclaimer.Size = new System.Drawing.Size(262, 22);
            this.m_menuAddInternalDisclaimer.Text = "Disclaimer for &internal mail";
            this.m_menuAddInternalDisclaimer.Click += new System.EventHandler(this.m_wndButtonAddInternalDisclaimer_Click);
            // 
            // m_menuAddExternalDisclaimer
            // 
            this.m_menuAddExternalDisclaimer.Image = global::ExchangeRulesAdministrator.Properties.Resources.filterExternalUsers;
            this.m_menuAddExternalDisclaimer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_menuAddExternalDisclaimer.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_menuAddExternalDisclaimer.Name = "m_menuAddExternalDisclaimer";
            this.m_menuAddExternalDisclaimer.Size = new System.Drawing.Size(262, 22);
            this.m_menuAddExternalDisclaimer.Text = "Disclaimer for &external mail";
            this.m_menuAddExternalDisclaimer.Click += new System.EventHandler(this.m_wndButtonAddExternalDisclaimer_Click);
            // 
            // m_menuAddInternalOutgoingDisclaimer
            // 
            this.m_menuAddInternalOutgoingDisclaimer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_menuAddInternalOutgoingDisclaimer.ImageTransparentColor = System.Drawing.Color.Lime;
            this.m_menuAddInternalOutgoingDisclaimer.Name = "m_menuAddInternalOutgoingDisclaimer";
            this.m_menuAddInternalOutgoingDisclaimer.Size = new System.Drawing.Size(262, 22);
            this.m_menuAddInternalOutgoingDisclaimer.Text = "Disclaimer for internal && external &mail";
            this.m_menuAddInternalOutgoingDisclaimer.Click += new System.EventHandler(this.m_wndButtonAddInternalAndOutgoingDisclaimer_Click);
            // 
            // m_menuEdit
            // 
            this.m_menuEdit.Image = global::ExchangeRulesAdministrator.Properties.Resources.accessories_text_editor_small;
            this.m_menuEdit.Name = "m_menuEdit";
            this.m_menuEdit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.m_menuEdit.Size = new System.Drawing.Size(163, 22);
            this.m_menuEdit.Text = "&Edit...";
            this.m_menuEdit.Click += new System.EventHandler(this.m_wndButtonEditRule_Click);
            // 
            // m_menuRemove
            // 
            this.m_menuRemove.Image = global::ExchangeRulesAdministrator.Properties.Resources.delete_small;
            this.m_menuRemove.ImageTransparentColor = System.Drawing.Color.White;
            this.m_menuRemove.Name = "m_menuRemove";
            this.m_menuRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.m_menuRemove.Size = new System.Drawing.Size(163, 22);
            this.m_menuRemove.Text = "&Remove";
            this.m_menuRemove.Click += new System.EventHandler(this.m_wndButtonDeleteRule_OnClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(160, 6);
            // 
            // m_menuCloneRule
            // 
            this.m_menuCloneRule.Name = "m_menuCloneRule";
            this.m_menuCloneRule.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.m_menuCloneRule.Size = new System.Drawing.Size(163, 22);
            this.m_menuCloneRule.Text = "Clone";
            this.m_menuCloneRule.Click += new System.EventHandler(this.m_menuCloneRule_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(160, 6);
            // 
            // m_menuMoveUp
            // 
            this.m_menuMoveUp.Image = global::ExchangeRulesAdministrator.Properties.Resources.go_up_small;
            this.m_menuMoveUp.Name = "m_menuMoveUp";
            this.m_menuMoveUp.Size = new System.Drawing.Size(163, 22);
            this.m_menuMoveUp.Text = "Move &Up";
            this.m_menuMoveUp.Click += new System.EventHandler(this.OnButton_MoveUpClick);
            // 
            // m_menuMoveDown
            // 
            this.m_menuMoveDown.Image = global::ExchangeRulesAdministrator.Properties.Resources.go_down_small;
            this.m_menuMoveDown.Name = "m_menuMoveDown";
            this.m_menuMoveDown.Size = new System.Drawing.Size(163, 22);
            this.m_menuMoveDown.Text = "Move &Down";
            this.m_menuMoveDown.Click += new System.EventHandler(this.m_wndButtonMoveDown_OnClick);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuTest,
            this.m_menuPreview,
            this.toolStripSeparator7,
            this.m_menuArchiving,
            this.m_MenuLogFiles,
            this.m_menuLicensing,
            this.m_menuAdvancedSettings});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            this.toolsToolStripMenuItem.DropDownOpened += new System.EventHandler(this.toolsToolStripMenuItem_DropDownOpened);
            // 
            // m_menuTest
            // 
            this.m_menuTest.Image = global::ExchangeRulesAdministrator.Properties.Resources.emblem_system;
            this.m_menuTest.Name = "m_menuTest";
            this.m_menuTest.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.m_menuTest.Size = new System.Drawing.Size(186, 22);
            this.m_menuTest.Text = "&Test...";
            this.m_menuTest.Click += new System.EventHandler(this.m_wndButtonTest_OnClick);
            // 
            // m_menuPreview
            // 
            this.m_menuPreview.Image = global::ExchangeRulesAdministrator.Properties.Resources.previewicon;
            this.m_menuPreview.Name = "m_menuPreview";
            this.m_menuPreview.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.m_menuPreview.Size = new System.Drawing.Size(186, 22);
            this.m_menuPreview.Text = "Preview";
            this.m_menuPreview.Click += new System.EventHandler(this.m_wndButtonPreview_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(183, 6);
            // 
            // m_MenuLogFiles
            // 
            this.m_MenuLogFiles.Name = "m_MenuLogFiles";
            this.m_MenuLogFiles.Size = new System.Drawing.Size(186, 22);
            this.m_MenuLogFiles.Text = "&Log files...";
            this.m_MenuLogFiles.Click += new System.EventHandler(this.m_menuLogFiles_Click);
            // 
            // m_menuLicensing
            // 
            this.m_menuLicensing.Name = "m_menuLicensing";
            this.m_menuLicensing.Size = new System.Drawing.Size(186, 22);
            this.m_menuLicensing.Text = "Licenses in use...";
            this.m_menuLicensing.Click += new System.EventHandler(this.m_menuLicensing_Click);
            // 
            // m_menuAdvancedSettings
            // 
            this.m_menuAdvancedSettings.Name = "m_menuAdvancedSettings";
            this.m_menuAdvancedSettings.Size = new System.Drawing.Size(186, 22);
            this.m_menuAdvancedSettings.Text = "Advanced settings...";
            this.m_menuAdvancedSettings.Click += new System.EventHandler(this.OnAdvancedSettingsMenuClick);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.programWebsiteToolStripMenuItem,
            this.showQuickstartWindowToolStripMenuItem,
            this.toolStripSeparator6,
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
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.m_wndButtonHelp_OnClicked);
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
            this.m_wndToolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_wndToolbar.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_wndToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_wndButtonSave,
            this.toolStripSeparator3,
            this.m_wndButtonAdd2,
            this.m_wndButtonEdit,
            this.m_wndButtonRemove,
            this.toolStripSeparator4,
            this.m_wndButtonMoveUp,
            this.m_wndButtonMoveDown,
            this.toolStripSeparator5,
            this.m_wndButtonTest,
            this.m_wndButtonPreview});
            this.m_wndToolbar.Location = new System.Drawing.Point(0, 24);
            this.m_wndToolbar.Name = "m_wndToolbar";
            this.m_wndToolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.m_wndToolbar.Size = new System.Drawing.Size(692, 52);
            this.m_wndToolbar.TabIndex = 12;
            this.m_wndToolbar.Text = "toolStrip1";
            // 
            // m_wndButtonSave
            // 
            this.m_wndButtonSave.AutoSize = false;
            this.m_wndButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("m_wndButtonSave.Image")));
            this.m_wndButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonSave.Name = "m_wndButtonSave";
            this.m_wndButtonSave.Size = new System.Drawing.Size(60, 49);
            this.m_wndButtonSave.Text = "Save";
            this.m_wndButtonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonSave.Click += new System.EventHandler(this.m_wndButtonSave_OnClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 52);
            // 
            // m_wndButtonAdd2
            // 
            this.m_wndButtonAdd2.AutoSize = false;
            this.m_wndButtonAdd2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_wndButtonAddCustomDisclaimer,
            this.toolStripMenuItem1,
            this.m_wndButtonAddInternalDisclaimer,
            this.m_wndButtonAddExternalDisclaimer,
            this.m_wndButtonAddInternalAndOutgoingDisclaimer});
            this.m_wndButtonAdd2.Image = global::ExchangeRulesAdministrator.Properties.Resources.list_add;
            this.m_wndButtonAdd2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonAdd2.Name = "m_wndButtonAdd2";
            this.m_wndButtonAdd2.Size = new System.Drawing.Size(60, 49);
            this.m_wndButtonAdd2.Text = "&Add";
            this.m_wndButtonAdd2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonAdd2.ButtonClick += new System.EventHandler(this.m_wndButtonAdd2_ButtonClick);
            // 
            // m_wndButtonEdit
            // 
            this.m_wndButtonEdit.AutoSize = false;
            this.m_wndButtonEdit.Image = global::ExchangeRulesAdministrator.Properties.Resources.accessories_text_editor;
            this.m_wndButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonEdit.Name = "m_wndButtonEdit";
            this.m_wndButtonEdit.Size = new System.Drawing.Size(60, 49);
            this.m_wndButtonEdit.Text = "&Edit";
            this.m_wndButtonEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonEdit.ToolTipText = "Edit selected rule";
            this.m_wndButtonEdit.MouseHover += new System.EventHandler(this.m_wndButtonEdit_MouseHover);
            this.m_wndButtonEdit.MouseLeave += new System.EventHandler(this.m_wndButtonEdit_MouseLeave);
            this.m_wndButtonEdit.Click += new System.EventHandler(this.m_wndButtonEditRule_Click);
            // 
            // m_wndButtonRemove
            // 
            this.m_wndButtonRemove.AutoSize = false;
            this.m_wndButtonRemove.Image = global::ExchangeRulesAdministrator.Properties.Resources.delete;
            this.m_wndButtonRemove.ImageTransparentColor = System.Drawing.Color.White;
            this.m_wndButtonRemove.Name = "m_wndButtonRemove";
            this.m_wndButtonRemove.Size = new System.Drawing.Size(60, 49);
            this.m_wndButtonRemove.Text = "&Remove";
            this.m_wndButtonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonRemove.ToolTipText = "Remove selected rule(s)";
            this.m_wndButtonRemove.MouseHover += new System.EventHandler(this.m_wndButtonRemove_MouseHover);
            this.m_wndButtonRemove.MouseLeave += new System.EventHandler(this.m_wndButtonRemove_MouseLeave);
            this.m_wndButtonRemove.Click += new System.EventHandler(this.m_wndButtonDeleteRule_OnClick);
            // 
            // m_wndButtonMoveUp
            // 
            this.m_wndButtonMoveUp.AutoSize = false;
            this.m_wndButtonMoveUp.Image = global::ExchangeRulesAdministrator.Properties.Resources.go_up;
            this.m_wndButtonMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonMoveUp.Name = "m_wndButtonMoveUp";
            this.m_wndButtonMoveUp.Size = new System.Drawing.Size(60, 49);
            this.m_wndButtonMoveUp.Text = "&Up";
            this.m_wndButtonMoveUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonMoveUp.MouseHover += new System.EventHandler(this.m_wndButtonMoveUp_MouseHover);
            this.m_wndButtonMoveUp.MouseLeave += new System.EventHandler(this.m_wndButtonMoveUp_MouseLeave);
            this.m_wndButtonMoveUp.Click += new System.EventHandler(this.OnButton_MoveUpClick);
            // 
            // m_wndButtonMoveDown
            // 
            this.m_wndButtonMoveDown.AutoSize = false;
            this.m_wndButtonMoveDown.Image = global::ExchangeRulesAdministrator.Properties.Resources.go_down;
            this.m_wndButtonMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonMoveDown.Name = "m_wndButtonMoveDown";
            this.m_wndButtonMoveDown.Size = new System.Drawing.Size(60, 49);
            this.m_wndButtonMoveDown.Text = "&Down";
            this.m_wndButtonMoveDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonMoveDown.MouseHover += new System.EventHandler(this.m_wndButtonMoveDown_MouseHover);
            this.m_wndButtonMoveDown.MouseLeave += new System.EventHandler(this.m_wndButtonMoveDown_MouseLeave);
            this.m_wndButtonMoveDown.Click += new System.EventHandler(this.m_wndButtonMoveDown_OnClick);
            // 
            // m_wndButtonTest
            // 
            this.m_wndButtonTest.AutoSize = false;
            this.m_wndButtonTest.Image = global::ExchangeRulesAdministrator.Properties.Resources.applications_system;
            this.m_wndButtonTest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonTest.Name = "m_wndButtonTest";
            this.m_wndButtonTest.Size = new System.Drawing.Size(60, 49);
            this.m_wndButtonTest.Text = "&Test";
            this.m_wndButtonTest.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonTest.MouseHover += new System.EventHandler(this.m_wndButtonTest_MouseHover);
            this.m_wndButtonTest.MouseLeave += new System.EventHandler(this.m_wndButtonTest_MouseLeave);
            this.m_wndButtonTest.Click += new System.EventHandler(this.m_wndButtonTest_OnClick);
            // 
            // m_wndButtonPreview
            // 
            this.m_wndButtonPreview.AutoSize = false;
            this.m_wndButtonPreview.Image = global::ExchangeRulesAdministrator.Properties.Resources.MagnifyingGlassIcon_32x32;
            this.m_wndButtonPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_wndButtonPreview.Name = "m_wndButtonPreview";
            this.m_wndButtonPreview.Size = new System.Drawing.Size(60, 49);
            this.m_wndButtonPreview.Text = "&Preview";
            this.m_wndButtonPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.m_wndButtonPreview.Click += new System.EventHandler(this.m_wndButtonPreview_Click);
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
            this.splitContainer1.Size = new System.Drawing.Size(692, 375);
            this.splitContainer1.SplitterDistance = 319;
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
            this.m_wndRulesList.HideSelection = false;
            this.m_wndRulesList.Location = new System.Drawing.Point(0, 0);
            this.m_wndRulesList.MultiSelect = false;
            this.m_wndRulesList.Name = "m_wndRulesList";
            this.m_wndRulesList.Size = new System.Drawing.Size(692, 319);
            this.m_wndRulesList.StateImageList = this.m_images;
            this.m_wndRulesList.TabIndex = 3;
            this.m_wndRulesList.UseCompatibleStateImageBehavior = false;
            this.m_wndRulesList.View = System.Windows.Forms.View.Details;
            this.m_wndRulesList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_wndRulesList_MouseDoubleClick);
            this.m_wndRulesList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_wndRulesList_ItemChecked);
            this.m_wndRulesList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_wndRulesList_ItemChecked);
            this.m_wndRulesList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_wndRulesList_MouseDown);
            this.m_wndRulesList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.m_wndRulesList_ItemSelectionChanged);
            this.m_wndRulesList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.m_wndRulesList_ColumnWidthChanging);
            this.m_wndRulesList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_wndListRules_OnKeyDown);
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
            this.m_wndRuleDesc.Size = new System.Drawing.Size(692, 52);
            this.m_wndRuleDesc.TabIndex = 0;
            // 
            // m_wndContextMenu
            // 
            this.m_wndContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_wndContextMenuAdd,
            this.m_wndContextMenuEdit,
            this.m_wndContextMenuRemove,
            this.m_wndContextMenuSeparator1,
            this.m_wndContextMenuClone});
            this.m_wndContextMenu.Name = "m_wndContextMenu";
            this.m_wndContextMenu.Size = new System.Drawing.Size(125, 98);
            // 
            // m_wndContextMenuEdit
            // 
            this.m_wndContextMenuEdit.Image = global::ExchangeRulesAdministrator.Properties.Resources.accessories_text_editor_small;
            this.m_wndContextMenuEdit.Name = "m_wndContextMenuEdit";
            this.m_wndContextMenuEdit.Size = new System.Drawing.Size(124, 22);
            this.m_wndContextMenuEdit.Text = "Edit";
            this.m_wndContextMenuEdit.Click += new System.EventHandler(this.m_wndButtonEditRule_Click);
            // 
            // m_wndContextMenuRemove
            // 
            this.m_wndContextMenuRemove.Image = global::ExchangeRulesAdministrator.Properties.Resources.delete_small;
            this.m_wndContextMenuRemove.ImageTransparentColor = System.Drawing.Color.White;
            this.m_wndContextMenuRemove.Name = "m_wndContextMenuRemove";
            this.m_wndContextMenuRemove.Size = new System.Drawing.Size(124, 22);
            this.m_wndContextMenuRemove.Text = "Remove";
            this.m_wndContextMenuRemove.Click += new System.EventHandler(this.m_wndButtonDeleteRule_OnClick);
            // 
            // m_wndContextMenuClone
            // 
            this.m_wndContextMenuClone.Name = "m_wndContextMenuClone";
            this.m_wndContextMenuClone.Size = new System.Drawing.Size(124, 22);
            this.m_wndContextMenuClone.Text = "Clone";
            this.m_wndContextMenuClone.Click += new System.EventHandler(this.m_menuCloneRule_Click);
            // 
            // DlgMainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 473);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.m_wndToolbar);
            this.Controls.Add(this.m_wndStatusBar);
            this.Controls.Add(this.m_menu);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.m_menu;
            this.MinimumSize = new System.Drawing.Size(550, 350);
            this.Name = "DlgMainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new System.EventHandler(this.This_OnLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_OnClosing);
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
            this.m_wndContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

	}
}
