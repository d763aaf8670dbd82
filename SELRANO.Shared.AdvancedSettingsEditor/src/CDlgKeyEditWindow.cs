/*
 * Lets the user pick one key from a shared list of registry key items, type its value, and get the
 * chosen item back through RegistryItem when the dialog closes with OK. On load, the list is bound
 * to the combo box; in edit mode the passed item is selected and its value is shown. Changing the
 * selection refills the value box and enables server enumeration only for items with a generator.
 * OK stores the typed text in the selected item and closes only if ValidateValue accepts it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using SELRANO.Shared.Common;

namespace SELRANO.Shared.AdvancedSettingsEditor
{
	public class CDlgKeyEditWindow:Form
	{
		/// <summary>
		/// Null in add mode until OK. In edit mode it starts as the item being edited, and on OK it
		/// is replaced by the combo box selection.
		/// </summary>
		private CRegistryKeyItem m_selectedItem;
		private List<CRegistryKeyItem> m_allProductRegistryList;

		private System.ComponentModel.IContainer components = null;
		private Button m_wndBtnOk;
		private Button m_wndBtnCancel;
		private TextBox m_wndTbKeyValue;
		private ComboBox m_wndCbKeyList;
		private Button m_wndBtnEnumerateServers;
		private Label label1;
		private Label label2;

		public CDlgKeyEditWindow(List<CRegistryKeyItem> allProductRegistryList)
		{
			m_allProductRegistryList = allProductRegistryList;

			InitializeComponent();
		}

		public CDlgKeyEditWindow(CRegistryKeyItem editItem, List<CRegistryKeyItem> allProductRegistryList)
		{
			m_selectedItem = editItem;
			m_allProductRegistryList = allProductRegistryList;

			InitializeComponent();

			// In edit mode the key cannot be changed, only its value.
			m_wndCbKeyList.Enabled = false;
		}

		public CRegistryKeyItem RegistryItem
		{
			get{return(m_selectedItem);}
		}

		private void This_Load(object sender, System.EventArgs e)
		{
			try
			{
				m_wndCbKeyList.DataSource = m_allProductRegistryList;
				m_wndCbKeyList.DisplayMember = "Name";
				if(m_selectedItem != null)
				{
					// The value text is set after the selection because selecting fires
					// OnCbKeyListSelectedIndexChanged, which overwrites the box with the list
					// entry's value.
					m_wndCbKeyList.SelectedIndex = m_allProductRegistryList.FindIndex(item => { return (item.Name == m_selectedItem.Name); });
					m_wndTbKeyValue.Text = m_selectedItem.Value.ToString();
				}
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message);
			}
		}

		private void OnCbKeyListSelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				CRegistryKeyItem item = ((CRegistryKeyItem)m_wndCbKeyList.SelectedItem);
				m_wndTbKeyValue.Text = item.Value.ToString();
				m_wndBtnEnumerateServers.Enabled = (item.Generator != EnumGenerator.None);
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message);
			}
		}

		private void OnBtnOkClick(object sender, EventArgs e)
		{
			try
			{
				m_selectedItem = ((CRegistryKeyItem)m_wndCbKeyList.SelectedItem);
				m_selectedItem.Value = m_wndTbKeyValue.Text;
				if(ValidateValue() == false)
				{
					MessageBox.Show("Wrong value type. It must by: " + m_selectedItem.Type);
					return;
				}
				DialogResult = DialogResult.OK;
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message);
			}
		}

		/// <summary>
		/// For String keys the text passes only if it does not parse as uint; for any other kind it
		/// passes only if it does. So "42" is rejected for a String key and accepted for the
		/// others.
		/// </summary>
		private bool ValidateValue()
		{
			uint uiRes = 0;
			CRegistryKeyItem checkItem = (CRegistryKeyItem)m_wndCbKeyList.SelectedItem;
			if(checkItem.Type == Microsoft.Win32.RegistryValueKind.String)
			{
				if(uint.TryParse(m_wndTbKeyValue.Text, out uiRes) == false)
				{
					return(true);
				}
				return(false);
			}
			return(uint.TryParse(m_wndTbKeyValue.Text, out uiRes));
		}

		private void OnEnumerateServersClick(object sender, System.EventArgs e)
		{
			try
			{
				CRegistryKeyItem item = (CRegistryKeyItem)m_wndCbKeyList.SelectedItem;
				if(item.Generator == EnumGenerator.None)
				{
					return;
				}

				switch(item.Generator)
				{
					case EnumGenerator.ExchangeServerEnumerator:
						EnumerateExchangeServers();
					break;

					case EnumGenerator.None:
					break;
				}
			}
			catch(Exception Ex)
			{
				MessageBox.Show(this, Ex.Message);
			}
		}

		private void EnumerateExchangeServers()
		{
			CExchangeServersEnumerator serversEnumerator = new CExchangeServersEnumerator();
			List<string> exchangeServersNames = serversEnumerator.Proceed();
			
			int serversCount = exchangeServersNames.Count;
			StringBuilder totalNames = new StringBuilder();
			// Names are joined in reverse order with semicolons between them, so [A, B, C] becomes
			// "C;B;A", and an empty list gives empty text.
			for(int temp = serversCount - 1; temp >= 0; temp--)
			{
				totalNames.Append(exchangeServersNames[temp]);
				if(temp > 0)
				{
					totalNames.Append(";");
				}
			}

			m_wndTbKeyValue.Text = totalNames.ToString();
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
			this.m_wndBtnOk = new Button();
			this.m_wndBtnCancel = new Button();
			this.m_wndTbKeyValue = new TextBox();
			this.m_wndCbKeyList = new ComboBox();
			this.m_wndBtnEnumerateServers = new Button();
			this.label1 = new Label();
			this.label2 = new Label();
			this.SuspendLayout();
			//
			// m_wndBtnOk
			//
			this.m_wndBtnOk.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.m_wndBtnOk.Location = new System.Drawing.Point(208, 72);
			this.m_wndBtnOk.Name = "m_wndBtnOk";
			this.m_wndBtnOk.Size = new System.Drawing.Size(75, 23);
			this.m_wndBtnOk.TabIndex = 3;
			this.m_wndBtnOk.Text = "OK";
			this.m_wndBtnOk.UseVisualStyleBackColor = true;
			this.m_wndBtnOk.Click += new System.EventHandler(this.OnBtnOkClick);
			//
			// m_wndBtnCancel
			//
			this.m_wndBtnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.m_wndBtnCancel.DialogResult = DialogResult.Cancel;
			this.m_wndBtnCancel.Location = new System.Drawing.Point(289, 72);
			this.m_wndBtnCancel.Name = "m_wndBtnCancel";
			this.m_wndBtnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_wndBtnCancel.TabIndex = 4;
			this.m_wndBtnCancel.Text = "Cancel";
			this.m_wndBtnCancel.UseVisualStyleBackColor = true;
			//
			// m_wndTbKeyValue
			//
			this.m_wndTbKeyValue.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.m_wndTbKeyValue.Location = new System.Drawing.Point(48, 39);
			this.m_wndTbKeyValue.Name = "m_wndTbKeyValue";
			this.m_wndTbKeyValue.Size = new System.Drawing.Size(235, 20);
			this.m_wndTbKeyValue.TabIndex = 1;
			//
			// m_wndCbKeyList
			//
			this.m_wndCbKeyList.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.m_wndCbKeyList.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_wndCbKeyList.FormattingEnabled = true;
			this.m_wndCbKeyList.Location = new System.Drawing.Point(48, 12);
			this.m_wndCbKeyList.Name = "m_wndCbKeyList";
			this.m_wndCbKeyList.Size = new System.Drawing.Size(235, 21);
			this.m_wndCbKeyList.TabIndex = 0;
			this.m_wndCbKeyList.SelectedIndexChanged += new System.EventHandler(this.OnCbKeyListSelectedIndexChanged);
			//
			// m_wndBtnEnumerateServers
			//
			this.m_wndBtnEnumerateServers.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.m_wndBtnEnumerateServers.Location = new System.Drawing.Point(289, 39);
			this.m_wndBtnEnumerateServers.Name = "m_wndBtnEnumerateServers";
			this.m_wndBtnEnumerateServers.Size = new System.Drawing.Size(75, 23);
			this.m_wndBtnEnumerateServers.TabIndex = 2;
			this.m_wndBtnEnumerateServers.Text = "Enumerate";
			this.m_wndBtnEnumerateServers.UseVisualStyleBackColor = true;
			this.m_wndBtnEnumerateServers.Click += new System.EventHandler(this.OnEnumerateServersClick);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(25, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Key";
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(34, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Value";
			//
			// CDlgKeyEditWindow
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(376, 107);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_wndBtnEnumerateServers);
			this.Controls.Add(this.m_wndCbKeyList);
			this.Controls.Add(this.m_wndTbKeyValue);
			this.Controls.Add(this.m_wndBtnCancel);
			this.Controls.Add(this.m_wndBtnOk);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CDlgKeyEditWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Set key";
			this.Load += new System.EventHandler(this.This_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
