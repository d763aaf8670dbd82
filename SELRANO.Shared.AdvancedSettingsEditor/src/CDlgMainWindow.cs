/*
 * Shows the registry values of the current application in a list view and lets the user add, edit
 * and remove them through CDlgKeyEditWindow. On load, a CXmlDocRegistryManager supplies the
 * registry path, the application names and the full key list. A CRegistryManager then reads and
 * writes values at that path; both managers stay null until the load handler runs. Each change is
 * written to the registry first and then mirrored in the list view, whose rows keep their
 * CRegistryKeyItem in Tag. When no application name is preset, a combo box lists the applications,
 * and picking one moves both managers to the new path and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SELRANO.Shared.AdvancedSettingsEditor
{
	public class CDlgMainWindow:Form
	{
		private CXmlDocRegistryManager m_xmlDocRegistryManager;
		private CRegistryManager m_registryManager;

		private System.ComponentModel.IContainer components = null;
		private ListView m_wndLvSettingsList;
		private Button m_wndBtnAdd;
		private Button m_wndBtnEdit;
		private Button m_wndBtnRemove;
		private ColumnHeader m_wndKeyColumn;
		private ColumnHeader m_wndValueColumn;
		private Button m_wndBtnClose;
		private Button m_wndBtnHelp;
		private Label m_wndLabelApplication;
		private ComboBox m_wndComboBoxApplicationList;
		private Panel m_wndPanelMain;

		public CDlgMainWindow()
		{
			InitializeComponent();
		}

		private void This_Load(object sender, System.EventArgs e)
		{
			try
			{
				m_xmlDocRegistryManager = new CXmlDocRegistryManager();
				// Built after the XML manager because it takes that manager's current registry
				// path.
				m_registryManager = new CRegistryManager(m_xmlDocRegistryManager.RegistryPath);

				SetApplicationListControl(	m_xmlDocRegistryManager.ApplicationNameIsSelected,
											m_xmlDocRegistryManager.ListOfApplicationNames);

				SetApplicationControlsVisibilityAndPlacement(m_xmlDocRegistryManager.ApplicationNameIsSelected);

				LoadSettingsFromRegistryToListView();

				SetAddEditRemoveControlsAvailabity();
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message, this.Text);
			}
		}

		private void OnBtnCloseClick(object sender,EventArgs e)
		{
			try
			{
				Application.Exit();
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message, this.Text);
			}
		}

		private void OnBtnAddClick(object sender, EventArgs e)
		{
			try
			{
				// Duplicate names are caught only after the dialog closes, by a case-insensitive
				// match against the rows already shown.
				using(CDlgKeyEditWindow editWindow = new CDlgKeyEditWindow(m_xmlDocRegistryManager.AllProductRegistryList))
				{
					if(editWindow.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}

					ListViewItem item = FindItemInListView(editWindow.RegistryItem.Name);
					if(item != null)
					{
						MessageBox.Show(this, "This value has already been added to the registry", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					m_registryManager.SetValue(editWindow.RegistryItem);
					AddItemToListView(editWindow.RegistryItem);
					// AddItemToListView appends, so the last row is the new one.
					m_wndLvSettingsList.Items[m_wndLvSettingsList.Items.Count - 1].Selected = true;
					m_wndLvSettingsList.Focus();
				}
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message, this.Text);
			}
		}

		private void OnBtnEditClick(object sender, EventArgs e)
		{
			try
			{
				// Index 0 is the only selected row because the list view disallows multi-select,
				// and Edit is enabled only while a row is selected.
				CRegistryKeyItem editItem = m_wndLvSettingsList.SelectedItems[0].Tag as CRegistryKeyItem;
				using(CDlgKeyEditWindow editWindow = new CDlgKeyEditWindow(editItem, m_xmlDocRegistryManager.AllProductRegistryList))
				{
					if(editWindow.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}
					// The registry write comes first, so if it throws, the row keeps its old text
					// and the error is shown.
					m_registryManager.SetValue(editWindow.RegistryItem);
					EditItemInListView(m_wndLvSettingsList.SelectedItems[0], editWindow.RegistryItem);
					m_wndLvSettingsList.Focus();
				}
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message, this.Text);
			}
		}

		private void OnBtnRemoveClick(object sender, EventArgs e)
		{
			try
			{
				if(m_wndLvSettingsList.Items.Count == 0 || m_wndLvSettingsList.SelectedItems.Count == 0)
				{
					return;
				}

				CRegistryKeyItem itemToRemove = (CRegistryKeyItem)m_wndLvSettingsList.SelectedItems[0].Tag;
				// The registry value is deleted before the row, so a failed delete leaves the row
				// in place.
				m_registryManager.DeleteValue(itemToRemove);

				m_wndLvSettingsList.Items.Remove(m_wndLvSettingsList.SelectedItems[0]);

				SetAddEditRemoveControlsAvailabity();

				// Selecting the first remaining row fires the selection handler, which re-enables
				// Edit and Remove.
				if(m_wndLvSettingsList.Items.Count > 0)
				{
					m_wndLvSettingsList.Items[0].Selected = true;
				}

				m_wndLvSettingsList.Focus();
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message, this.Text);
			}
		}

		private void m_wndComboBoxApplicationList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				m_xmlDocRegistryManager.ApplicationName = m_wndComboBoxApplicationList.SelectedItem.ToString();
				// The registry manager keeps its own copy of the path, so it must be updated after
				// the application changes or the reload would read the old location.
				m_registryManager.RegistryPath = m_xmlDocRegistryManager.RegistryPath;

				LoadSettingsFromRegistryToListView();
				SetAddEditRemoveControlsAvailabity();
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message, this.Text);
			}
		}

		private void m_wndLvSettingsList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				SetAddEditRemoveControlsAvailabity();
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message, this.Text);
			}
		}

		private void SetApplicationListControl(bool applicationNameIsSelected, List<string> listOfApplicationNames)
		{
			if(applicationNameIsSelected == false)
			{
				foreach(string appName in listOfApplicationNames)
				{
					m_wndComboBoxApplicationList.Items.Add(appName);
				}
			}
		}

		private void SetApplicationControlsVisibilityAndPlacement(bool applicationNameIsSelected)
		{
			if(applicationNameIsSelected == true)
			{
				// With the designer positions, panel top 47 and combo top 12 give a shift of 35.
				// The panel moves up to 12 and grows from 342 to 377, taking the space of the
				// hidden row.
				int shift = m_wndPanelMain.Top - m_wndComboBoxApplicationList.Top;
				m_wndPanelMain.Top -= shift;
				m_wndPanelMain.Height += shift;
				m_wndLabelApplication.Visible = false;
				m_wndComboBoxApplicationList.Visible = false;
			}
		}

		private void SetAddEditRemoveControlsAvailabity()
		{
			// Add needs only a chosen application; Edit and Remove also need a selected row.
			bool isEditRemovebuttonsEnabled = m_xmlDocRegistryManager.ApplicationNameIsSelected && m_wndLvSettingsList.SelectedItems.Count > 0;

			m_wndBtnAdd.Enabled = m_xmlDocRegistryManager.ApplicationNameIsSelected;
			m_wndBtnEdit.Enabled = isEditRemovebuttonsEnabled;
			m_wndBtnRemove.Enabled = isEditRemovebuttonsEnabled;
		}

		private void LoadSettingsFromRegistryToListView()
	    {
			m_wndLvSettingsList.Items.Clear();

		    List<CRegistryKeyItem> registryItems = m_registryManager.GetValues(m_xmlDocRegistryManager.AllProductRegistryList);
		    foreach(CRegistryKeyItem item in registryItems)
		    {
				AddItemToListView(item);
			}
		}

		private ListViewItem FindItemInListView(string itemName)
		{
			ListViewItem foundItem = null;
			foreach(ListViewItem item in m_wndLvSettingsList.Items)
			{
				// The third argument makes the match ignore case, so "Key" and "key" count as the
				// same name; the first match wins.
				if(String.Compare(item.Text, itemName, true) == 0)
				{
					foundItem = item;
					break;
				}
			}
			return(foundItem);
		}

		private void AddItemToListView(CRegistryKeyItem newItem)
		{
			ListViewItem itemToAdd = new ListViewItem();
			itemToAdd.Tag = newItem;
			itemToAdd.Text = newItem.Name;
			itemToAdd.SubItems.Add(new ListViewItem.ListViewSubItem{Text = newItem.Value.ToString()});
			
			m_wndLvSettingsList.Items.Add(itemToAdd);
		}

		private void EditItemInListView(ListViewItem listViewItem, CRegistryKeyItem changedItem)
		{
			listViewItem.Tag = changedItem;
			// SubItems[0] is the row's main text, the key name, and SubItems[1] is the value
			// column added by AddItemToListView.
			listViewItem.SubItems[0].Text = changedItem.Name;
			listViewItem.SubItems[1].Text = changedItem.Value.ToString();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgMainWindow));
			this.m_wndLvSettingsList = new ListView();
			this.m_wndKeyColumn = new ColumnHeader();
			this.m_wndValueColumn = new ColumnHeader();
			this.m_wndBtnAdd = new Button();
			this.m_wndBtnEdit = new Button();
			this.m_wndBtnRemove = new Button();
			this.m_wndBtnClose = new Button();
			this.m_wndBtnHelp = new Button();
			this.m_wndLabelApplication = new Label();
			this.m_wndComboBoxApplicationList = new ComboBox();
			this.m_wndPanelMain = new Panel();
			this.m_wndPanelMain.SuspendLayout();
			this.SuspendLayout();
			//
			// m_wndLvSettingsList
			//
			this.m_wndLvSettingsList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.m_wndLvSettingsList.Columns.AddRange(new ColumnHeader[] {
				this.m_wndKeyColumn,
				this.m_wndValueColumn});
			this.m_wndLvSettingsList.FullRowSelect = true;
			this.m_wndLvSettingsList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.m_wndLvSettingsList.Location = new System.Drawing.Point(0, 0);
			this.m_wndLvSettingsList.MultiSelect = false;
			this.m_wndLvSettingsList.Name = "m_wndLvSettingsList";
			this.m_wndLvSettingsList.Size = new System.Drawing.Size(426, 339);
			this.m_wndLvSettingsList.TabIndex = 1;
			this.m_wndLvSettingsList.UseCompatibleStateImageBehavior = false;
			this.m_wndLvSettingsList.View = View.Details;
			this.m_wndLvSettingsList.SelectedIndexChanged += new System.EventHandler(this.m_wndLvSettingsList_SelectedIndexChanged);
			//
			// m_wndKeyColumn
			//
			this.m_wndKeyColumn.Text = "Key";
			this.m_wndKeyColumn.Width = 222;
			//
			// m_wndValueColumn
			//
			this.m_wndValueColumn.Text = "Value";
			this.m_wndValueColumn.Width = 198;
			//
			// m_wndBtnAdd
			//
			this.m_wndBtnAdd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.m_wndBtnAdd.Location = new System.Drawing.Point(432, 0);
			this.m_wndBtnAdd.Name = "m_wndBtnAdd";
			this.m_wndBtnAdd.Size = new System.Drawing.Size(75, 23);
			this.m_wndBtnAdd.TabIndex = 2;
			this.m_wndBtnAdd.Text = "Add";
			this.m_wndBtnAdd.UseVisualStyleBackColor = true;
			this.m_wndBtnAdd.Click += new System.EventHandler(this.OnBtnAddClick);
			//
			// m_wndBtnEdit
			//
			this.m_wndBtnEdit.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.m_wndBtnEdit.Location = new System.Drawing.Point(432, 29);
			this.m_wndBtnEdit.Name = "m_wndBtnEdit";
			this.m_wndBtnEdit.Size = new System.Drawing.Size(75, 23);
			this.m_wndBtnEdit.TabIndex = 3;
			this.m_wndBtnEdit.Text = "Edit";
			this.m_wndBtnEdit.UseVisualStyleBackColor = true;
			this.m_wndBtnEdit.Click += new System.EventHandler(this.OnBtnEditClick);
			//
			// m_wndBtnRemove
			//
			this.m_wndBtnRemove.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.m_wndBtnRemove.Location = new System.Drawing.Point(432, 58);
			this.m_wndBtnRemove.Name = "m_wndBtnRemove";
			this.m_wndBtnRemove.Size = new System.Drawing.Size(75, 23);
			this.m_wndBtnRemove.TabIndex = 4;
			this.m_wndBtnRemove.Text = "Remove";
			this.m_wndBtnRemove.UseVisualStyleBackColor = true;
			this.m_wndBtnRemove.Click += new System.EventHandler(this.OnBtnRemoveClick);
			//
			// m_wndBtnClose
			//
			this.m_wndBtnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.m_wndBtnClose.Location = new System.Drawing.Point(440, 395);
			this.m_wndBtnClose.Name = "m_wndBtnClose";
			this.m_wndBtnClose.Size = new System.Drawing.Size(75, 23);
			this.m_wndBtnClose.TabIndex = 5;
			this.m_wndBtnClose.Text = "Close";
			this.m_wndBtnClose.UseVisualStyleBackColor = true;
			this.m_wndBtnClose.Click += new System.EventHandler(this.OnBtnCloseClick);
			//
			// m_wndBtnHelp
			//
			this.m_wndBtnHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.m_wndBtnHelp.CausesValidation = false;
			this.m_wndBtnHelp.Location = new System.Drawing.Point(8, 395);
			this.m_wndBtnHelp.Name = "m_wndBtnHelp";
			this.m_wndBtnHelp.Size = new System.Drawing.Size(75, 23);
			this.m_wndBtnHelp.TabIndex = 7;
			this.m_wndBtnHelp.Text = "Help";
			this.m_wndBtnHelp.UseVisualStyleBackColor = true;
			//
			// m_wndLabelApplication
			//
			this.m_wndLabelApplication.AutoSize = true;
			this.m_wndLabelApplication.Location = new System.Drawing.Point(5, 15);
			this.m_wndLabelApplication.Name = "m_wndLabelApplication";
			this.m_wndLabelApplication.Size = new System.Drawing.Size(62, 13);
			this.m_wndLabelApplication.TabIndex = 7;
			this.m_wndLabelApplication.Text = "Application:";
			//
			// m_wndComboBoxApplicationList
			//
			this.m_wndComboBoxApplicationList.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_wndComboBoxApplicationList.FormattingEnabled = true;
			this.m_wndComboBoxApplicationList.Location = new System.Drawing.Point(108, 12);
			this.m_wndComboBoxApplicationList.Name = "m_wndComboBoxApplicationList";
			this.m_wndComboBoxApplicationList.Size = new System.Drawing.Size(326, 21);
			this.m_wndComboBoxApplicationList.TabIndex = 0;
			this.m_wndComboBoxApplicationList.SelectedIndexChanged += new System.EventHandler(this.m_wndComboBoxApplicationList_SelectedIndexChanged);
			//
			// m_wndPanelMain
			//
			this.m_wndPanelMain.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.m_wndPanelMain.Controls.Add(this.m_wndLvSettingsList);
			this.m_wndPanelMain.Controls.Add(this.m_wndBtnRemove);
			this.m_wndPanelMain.Controls.Add(this.m_wndBtnEdit);
			this.m_wndPanelMain.Controls.Add(this.m_wndBtnAdd);
			this.m_wndPanelMain.Location = new System.Drawing.Point(8, 47);
			this.m_wndPanelMain.Name = "m_wndPanelMain";
			this.m_wndPanelMain.Size = new System.Drawing.Size(507, 342);
			this.m_wndPanelMain.TabIndex = 8;
			//
			// CDlgMainWindow
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(527, 430);
			this.Controls.Add(this.m_wndPanelMain);
			this.Controls.Add(this.m_wndComboBoxApplicationList);
			this.Controls.Add(this.m_wndLabelApplication);
			this.Controls.Add(this.m_wndBtnHelp);
			this.Controls.Add(this.m_wndBtnClose);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CDlgMainWindow";
			this.Text = "Advanced settings editor";
			this.Load += new System.EventHandler(this.This_Load);
			this.m_wndPanelMain.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
