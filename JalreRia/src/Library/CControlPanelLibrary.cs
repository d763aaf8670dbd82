/*
 * Shows a library of saved items, with a list on the left and an HTML preview of the selected item
 * on the right. Initialize takes the startup config and loads the items, either through a loader
 * supplied by that config or from storage keyed by product name. OnLoad then fills the list and
 * selects the first row. Each selection change rebuilds the preview and broadcasts which commands
 * are enabled. Add, delete and rename change both the list rows and m_data, then store the whole
 * collection through the same loader-or-product-name choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JalreRia.Common;
using JalreRia.HTML;
using JalreRia.Preview;
using C2Common;
using Common;
using Telerik.WinControls.UI.Data;
using JalreRia.Settings;
using C2WinControls;

namespace JalreRia.Library
{
	public class CControlPanelLibrary : UserControl
	{
		/// <summary>
		/// The right-click handler on the list is wired in InitializeComponent; the menu item
		/// handlers are wired here.
		/// </summary>
		public CControlPanelLibrary()
		{
			InitializeComponent();
			m_menuItemDelete.Click += OnContextMenuDeleteItem;
			m_menuItemRename.Click += OnContextMenuRenameItem;
			this.Disposed += This_Dispose;
		}

		private void This_Dispose(object sender, EventArgs e)
		{
		}

		private IEditorStartupConfig m_startupConfig;
		/// <summary>
		/// Null when the startup config does not implement ILibraryStartupConfig.
		/// </summary>
		private ILibraryStartupConfig m_startupConfigLibrary;
		/// <summary>
		/// Null when there is no library config or the config supplies no loader; every store and
		/// load below then falls back to m_data and the product name.
		/// </summary>
		private ILibraryItemsLoader m_itemsLoader;
		/// <summary>
		/// Other members dereference m_startupConfig, so this has to run before them.
		/// </summary>
		internal void Initialize(IEditorStartupConfig startupConfig)
		{
			m_startupConfig				= startupConfig;
			m_startupConfigLibrary		= m_startupConfig as ILibraryStartupConfig;
			if (m_startupConfigLibrary != null)
			{
				m_itemsLoader = m_startupConfigLibrary.LibraryItemsLoader;
			}
			if (m_itemsLoader != null)
			{
				// The loader's result replaces the default empty collection.
				m_data = m_itemsLoader.Load();
			}
			else
			{
			// With no loader, the existing collection loads itself using the product name.
			m_data.Load(m_startupConfig.CommonConfig.ProductName);
		}
		}

		internal bool HasItem(string strItemDisplayName)
		{
			return m_data.HasItem(strItemDisplayName);
		}

		/// <summary>
		/// Starts empty, so enumerating it works even before Initialize has loaded anything.
		/// </summary>
		private CLibraryItems m_data = new CLibraryItems();

		/// <summary>
		/// The viewer shows the no-items placeholder first, and this stays until a selection builds
		/// a preview. Failures are reported in an error dialog and not thrown.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				m_wndViewer.Initialize();
				m_wndViewer.SetHtmlContent(Properties.Resources.LibraryNoItems, "");

				foreach (CLibraryItem item in m_data)
				{
					AddItemToList(item);
				}
				// Attached only after the list is filled and before the first row is selected.
				m_wndList.SelectedIndexChanged		+= OnSelectedIndexChanged;
				if (m_wndList.Items.Count > 0)
				{
					m_wndList.SelectedIndex = 0;
				}
			}
			catch(Exception ex)
			{
				CDlgErrorReport.Show("Failed to load library",ex);
			}
		}

		/// <summary>
		/// Windows API import; userNameSize is passed in as the buffer capacity and updated by the
		/// call.
		/// </summary>
		[DllImport("secur32.dll", CharSet = CharSet.Auto)]
		public static extern int GetUserNameEx(int nameFormat, System.Text.StringBuilder userName, ref int userNameSize);

		/// <summary>
		/// Removes the item, stores the collection, then removes the row. The same position is
		/// reselected, clamped to the end of the list. For example, deleting index 3 of 4 rows
		/// leaves 3 rows and selects Math.Min(3, 2) = 2, the new last row.
		/// </summary>
		internal void DeleteSelectedItem()
		{
			Telerik.WinControls.UI.RadListDataItem item = m_wndList.SelectedItem;
			if (item == null)
			{
				return;
			}
			CLibraryItem libraryItem = item.Value as CLibraryItem;
			if (libraryItem == null)
			{
				return;
			}
			int nIndex							= item.RowIndex;
			m_data.Remove(libraryItem);
			if (m_itemsLoader != null)
			{
				m_itemsLoader.Store(m_data);
			}
			else
			{
				m_data.Store(m_startupConfig.CommonConfig.ProductName);
			}
			m_wndList.Items.Remove(item);
			if (m_wndList.Items.Count > 0)
			{
				m_wndList.SelectedIndex = Math.Min(nIndex, m_wndList.Items.Count - 1);
			}
			else
			{
				m_wndViewer.SetHtmlContent(Properties.Resources.LibraryNoItems, "");
			}
			// Called directly so the preview and command state refresh even if changing the list
			// did not raise the event; with nothing selected the preview update returns early and
			// the placeholder stays.
			OnSelectedIndexChanged(this, null);
		}

		/// <summary>
		/// Runs each of the four template texts through CImagesCopier together with its file path,
		/// and the returned text replaces the stored text. Only then is the item added, shown,
		/// selected and stored.
		/// </summary>
		internal void AddItem(CLibraryItem item)
		{
			CImagesCopier copier				= new CImagesCopier(m_startupConfig.CommonConfig.ProductName);
			item.HtmlTemplates.Top.TemplateText		= copier.Proceed(item.HtmlTemplates.Top.TemplateText, item.HtmlTemplates.Top.TemplateFilePath);
			item.HtmlTemplates.Bottom.TemplateText	= copier.Proceed(item.HtmlTemplates.Bottom.TemplateText, item.HtmlTemplates.Bottom.TemplateFilePath);
			item.HtmlTemplates.Left.TemplateText	= copier.Proceed(item.HtmlTemplates.Left.TemplateText, item.HtmlTemplates.Left.TemplateFilePath);
			item.HtmlTemplates.Right.TemplateText	= copier.Proceed(item.HtmlTemplates.Right.TemplateText, item.HtmlTemplates.Right.TemplateFilePath);

			m_data.Add(item);
			m_wndList.SelectedIndex	= AddItemToList(item);
			if (m_itemsLoader != null)
			{
				m_itemsLoader.Store(m_data);
			}
			else
			{
				m_data.Store(m_startupConfig.CommonConfig.ProductName);
			}

			OnSelectedIndexChanged(this, null);
		}

		internal CLibraryItem GetSelectedItem()
		{
			Telerik.WinControls.UI.RadListDataItem item = m_wndList.SelectedItem;
			if (item == null)
			{
				return null;
			}
			return item.Value as CLibraryItem;
		}

		/// <summary>
		/// Removes the first row whose item has the same display name, ignoring case, and then
		/// appends a new row. For example, with rows "Alpha" and "beta", adding "Beta" removes
		/// "beta" and returns index 1. The loop breaks right after the removal because changing
		/// Items during the foreach would break the enumeration.
		/// </summary>
		private int AddItemToList(CLibraryItem item)
		{
			foreach (Telerik.WinControls.UI.RadListDataItem itemDataInList in m_wndList.Items)
			{
				CLibraryItem libraryItem	= itemDataInList.Value as CLibraryItem;
				if (libraryItem != null && string.Compare(libraryItem.DisplayName, item.DisplayName, true) == 0)
				{
					m_wndList.Items.Remove(itemDataInList);
					break;
				}
			}
			Telerik.WinControls.UI.RadListDataItem itemData = new Telerik.WinControls.UI.RadListDataItem(item.DisplayName);
			itemData.Value							= item;
			m_wndList.Items.Add(itemData);
			return itemData.RowIndex;
		}

		/// <summary>
		/// Also called directly with a null e, which is never read.
		/// </summary>
		private void OnSelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			try
			{
				this.UpdatePreviewContent();
				NotifyCommandStateChange();
			}
			catch(Exception ex)
			{
				CDlgErrorReport.Show(ex, this);
			}
		}

		/// <summary>
		/// Builds the preview from the visible templates of the selected item only. Hidden sides
		/// are never passed to the generator.
		/// </summary>
		private void UpdatePreviewContent()
		{
			Telerik.WinControls.UI.RadListDataItem itemData = m_wndList.SelectedItem;
			if (itemData == null)
			{
				return;
			}
			CLibraryItem item								= itemData.Value as CLibraryItem;
			if (item == null)
			{
				return;
			}

			CPreviewDocumentGeneratorHtml previewGenerator	= new CPreviewDocumentGeneratorHtml(new CAgentLogFileFake(), m_startupConfig.CommonConfig.ProductName);
			if (m_startupConfigLibrary != null && m_startupConfigLibrary.UseEmptyMailFakeForPreview)
			{
				previewGenerator.UseEmptyMailFake			= true;
			}

			// The loader's path takes priority over the path the collection derives from the
			// product name.
			string strConfFilePath			= m_data.GetConfFilePath(m_startupConfig.CommonConfig.ProductName);
			if (m_itemsLoader != null)
			{
				strConfFilePath				= m_itemsLoader.ConfFilePath;
			}

			if (item.HtmlTemplates.Top.Visible)
			{
				previewGenerator.PutTemplateTop(item.HtmlTemplates.Top.TemplateText);
			}
			if (item.HtmlTemplates.Bottom.Visible)
			{
				previewGenerator.PutTemplateBottom(item.HtmlTemplates.Bottom.TemplateText);
			}
			if (item.HtmlTemplates.Left.Visible)
			{
				previewGenerator.PutTemplateLeft(item.HtmlTemplates.Left.TemplateText);
			}
			if (item.HtmlTemplates.Right.Visible)
			{
				previewGenerator.PutTemplateRight(item.HtmlTemplates.Right.TemplateText);
			}

			m_wndViewer.SetHtmlContent(previewGenerator.Proceed(), strConfFilePath);
		}

		private void OnContextMenuDeleteItem(object sender, EventArgs e)
		{
			try
			{
				if (DialogResult.Yes != MessageBox.Show("Are you sure you want to delete this item?", Properties.Resources.IDS_MESSAGE_BOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					return;
				}
				this.DeleteSelectedItem();
			}
			catch(Exception ex)
			{
				CDlgErrorReport.Show("Failed to delete this item.", ex);
			}
		}

		/// <summary>
		/// Renames only after OK and only if the name differs by an exact comparison. A name
		/// already in the library is refused before the row or the item is touched. The dialog gets
		/// the current names list, and the new name is stored at once.
		/// </summary>
		private void OnContextMenuRenameItem(object sender, EventArgs e)
		{
			try
			{
				Telerik.WinControls.UI.RadListDataItem itemData	= m_wndList.SelectedItem;
				if (itemData == null)
				{
					return;
				}

				CLibraryItem libraryItem							= itemData.Value as CLibraryItem;
				if (libraryItem == null)
				{
					return;
				}

				using (CDlgEnterLibraryItemName dlg				= new CDlgEnterLibraryItemName(libraryItem.DisplayName, m_startupConfig.Urls))
				{
					dlg.NamesList									= GetItemNamesList();
					dlg.Text										= "Rename";
					if (DialogResult.OK != dlg.ShowDialog())
					{
						return;
					}
					if (libraryItem.DisplayName != dlg.ItemName)
					{
						if (m_data.HasItem(dlg.ItemName))
						{
							MessageBox.Show("Item with this name already exists in the library!", Properties.Resources.IDS_MESSAGE_BOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
							return;
						}
						itemData.Text					= dlg.ItemName;
						libraryItem.DisplayName			= dlg.ItemName;
						if (m_itemsLoader != null)
						{
							m_itemsLoader.Store(m_data);
						}
						else
						{
							m_data.Store(m_startupConfig.CommonConfig.ProductName);
						}
					}
				}
			}
			catch(Exception ex)
			{
				CDlgErrorReport.Show(ex);
			}
		}

		public List<string> GetItemNamesList()
		{
			return m_data.GetItemsNameList();
		}

		#region UI Event handlers
		/// <summary>
		/// Only a right click opens the menu, at the click point, and only while some item is
		/// selected.
		/// </summary>
		private void OnItemsList_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				return;
			}
			if (this.GetSelectedItem() == null)
			{
				return;
			}
			m_contextMenu.Show(m_wndList, e.Location);
		}

		/// <summary>
		/// Delete and import are both enabled exactly when an item is selected, and this state goes
		/// out through the editor's command dispatcher.
		/// </summary>
		private void NotifyCommandStateChange()
		{
			CCmdStateLibraryView cmd	= new CCmdStateLibraryView();
			cmd.EnableDelete					= null != this.GetSelectedItem();
			cmd.EnableImport					= cmd.EnableDelete;
			CCommandDispatchers.Instance.Editor.SendCommand(this, cmd);
		}
		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private Telerik.WinControls.UI.RadSplitContainer m_wndSplitter;
		private Telerik.WinControls.UI.SplitPanel splitPanel1;
		private Telerik.WinControls.UI.SplitPanel splitPanel2;
		private CControlHtmlViewer m_wndViewer;
		private Telerik.WinControls.UI.RadContextMenu m_contextMenu;
		private Telerik.WinControls.UI.RadMenuItem m_menuItemRename;
		private Telerik.WinControls.UI.RadMenuItem m_menuItemDelete;
		private Telerik.WinControls.UI.RadListControl m_wndList;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_wndSplitter = new Telerik.WinControls.UI.RadSplitContainer();
			this.splitPanel1 = new Telerik.WinControls.UI.SplitPanel();
			this.m_wndList = new Telerik.WinControls.UI.RadListControl();
			this.splitPanel2 = new Telerik.WinControls.UI.SplitPanel();
			this.m_wndViewer = new JalreRia.HTML.CControlHtmlViewer();
			this.m_contextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
			this.m_menuItemRename = new Telerik.WinControls.UI.RadMenuItem();
			this.m_menuItemDelete = new Telerik.WinControls.UI.RadMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.m_wndSplitter)).BeginInit();
			this.m_wndSplitter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).BeginInit();
			this.splitPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_wndList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).BeginInit();
			this.splitPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_wndSplitter
			// 
			this.m_wndSplitter.Controls.Add(this.splitPanel1);
			this.m_wndSplitter.Controls.Add(this.splitPanel2);
			this.m_wndSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_wndSplitter.Location = new System.Drawing.Point(0, 0);
			this.m_wndSplitter.Name = "m_wndSplitter";
			this.m_wndSplitter.RootElement.MinSize = new System.Drawing.Size(25, 25);
			this.m_wndSplitter.Size = new System.Drawing.Size(565, 380);
			this.m_wndSplitter.SplitterWidth = 5;
			this.m_wndSplitter.TabIndex = 2;
			this.m_wndSplitter.TabStop = false;
			this.m_wndSplitter.Text = "radSplitContainer1";
			// 
			// splitPanel1
			// 
			this.splitPanel1.Controls.Add(this.m_wndList);
			this.splitPanel1.Location = new System.Drawing.Point(0, 0);
			this.splitPanel1.Name = "splitPanel1";
			this.splitPanel1.RootElement.MinSize = new System.Drawing.Size(25, 25);
			this.splitPanel1.Size = new System.Drawing.Size(132, 380);
			this.splitPanel1.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(-0.2642857F, 0F);
			this.splitPanel1.SizeInfo.SplitterCorrection = new System.Drawing.Size(-148, 0);
			this.splitPanel1.TabIndex = 0;
			this.splitPanel1.TabStop = false;
			this.splitPanel1.Text = "splitPanel1";
			// 
			// m_wndList
			// 
			this.m_wndList.CaseSensitiveSort = true;
			this.m_wndList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_wndList.FilterExpression = null;
			this.m_wndList.Location = new System.Drawing.Point(0, 0);
			this.m_wndList.Name = "m_wndList";
			this.m_wndList.Size = new System.Drawing.Size(132, 380);
			this.m_wndList.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;
			this.m_wndList.TabIndex = 1;
			this.m_wndList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnItemsList_MouseClick);
			this.m_wndList.ThemeName = "C2Theme4";
			// 
			// splitPanel2
			// 
			this.splitPanel2.Controls.Add(this.m_wndViewer);
			this.splitPanel2.Location = new System.Drawing.Point(137, 0);
			this.splitPanel2.Name = "splitPanel2";
			this.splitPanel2.RootElement.MinSize = new System.Drawing.Size(25, 25);
			this.splitPanel2.Size = new System.Drawing.Size(428, 380);
			this.splitPanel2.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.2642857F, 0F);
			this.splitPanel2.SizeInfo.SplitterCorrection = new System.Drawing.Size(148, 0);
			this.splitPanel2.TabIndex = 1;
			this.splitPanel2.TabStop = false;
			this.splitPanel2.Text = "splitPanel2";
			// 
			// m_wndViewer
			// 
			this.m_wndViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_wndViewer.Location = new System.Drawing.Point(0, 0);
			this.m_wndViewer.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_wndViewer.Name = "m_wndViewer";
			this.m_wndViewer.Size = new System.Drawing.Size(428, 380);
			this.m_wndViewer.TabIndex = 0;
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
			this.m_menuItemRename,
			this.m_menuItemDelete});
			// 
			// m_menuItemRename
			// 
			this.m_menuItemRename.Image = JalreRia.Properties.Resources.rename_16x16;
			this.m_menuItemRename.Name = "m_menuItemRename";
			this.m_menuItemRename.Text = "Rename";
			this.m_menuItemRename.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			// 
			// m_menuItemDelete
			// 
			this.m_menuItemDelete.Image = JalreRia.Properties.Resources.remove_16x16;
			this.m_menuItemDelete.Name = "m_menuItemDelete";
			this.m_menuItemDelete.Text = "Delete";
			this.m_menuItemDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			// 
			// CControlPanelLibrary
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_wndSplitter);
			this.Name = "CControlPanelLibrary";
			this.Size = new System.Drawing.Size(565, 380);
			((System.ComponentModel.ISupportInitialize)(this.m_wndSplitter)).EndInit();
			this.m_wndSplitter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).EndInit();
			this.splitPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_wndList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).EndInit();
			this.splitPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
