/*
 * A dialog for testing which disclaimer rules apply to a given sender and set of recipients. When
 * it loads, it fills in the sender and recipient addresses saved last time, and falls back to the
 * user's directory mail value for the sender. Test Rules parses both boxes and asks m_rules for
 * matching disclaimers, recording each decision in a trace tree. It renders that tree into the
 * upper browser. It then fills two resource templates into HTML and plain-text sample messages.
 * The HTML sample is written to a fresh temp directory and opened in the lower browser. The
 * toolbar pair switches between the two previews. Closing deletes every temp directory recorded in
 * m_vecTempDirs and saves the address boxes. m_cache is shared by all runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using ExchangeRulesLib;
using ExchangeRulesSupport;
using ExchangeRulesAdministrator.UI;
using ExchangeRulesClientSupport;
using System.DirectoryServices;
using ExchangeRulesAdministrator.Properties;

namespace ExchangeRulesAdministrator
{
	/// <summary>
	/// Dialog that runs the disclaimer rules in m_rules against a sender and recipients, then shows
	/// the selection trace and a sample message in HTML and plain text.
	/// </summary>
	public class DlgTestRuleDisclaimer : Form
	{
	    private System.ComponentModel.IContainer components = null;
	    /// <summary>
	    /// The component container is disposed only on an explicit dispose; the base form then
	    /// releases its own controls.
	    /// </summary>
	    protected override void Dispose(bool disposing)
	    {
		if (disposing && components != null)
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
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTestRuleDisclaimer));
            this.label1 = new System.Windows.Forms.Label();
            this.m_wndSenderAddress = new System.Windows.Forms.TextBox();
            this.m_wndLabelRecipsAddresses = new System.Windows.Forms.Label();
            this.m_wndRecipsAddresses = new System.Windows.Forms.TextBox();
            this.m_wndBrowseSender = new System.Windows.Forms.Button();
            this.m_wndBrowseRecipsButton = new System.Windows.Forms.Button();
            this.m_wndWebBrowser = new System.Windows.Forms.WebBrowser();
            this.m_wndPureTextPreview = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_wndStatusBar = new System.Windows.Forms.StatusStrip();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonHTML = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlainText = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPreview = new System.Windows.Forms.ToolStripButton();
            this.m_wndSelectionTrack = new System.Windows.Forms.WebBrowser();
            this.m_wndPanelSelectionTrack = new System.Windows.Forms.Panel();
            this.m_wndPanelSelectionTrackFrame = new System.Windows.Forms.Panel();
            this.m_wndSplitContainer = new ExchangeRulesAdministrator.UI.TestRulesSplitContainer();
            this.m_wndPanelPreview = new System.Windows.Forms.Panel();
            this.m_wndPanelPreviewFrame = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.m_wndPanelSelectionTrack.SuspendLayout();
            this.m_wndPanelSelectionTrackFrame.SuspendLayout();
            this.m_wndSplitContainer.Panel1.SuspendLayout();
            this.m_wndSplitContainer.Panel2.SuspendLayout();
            this.m_wndSplitContainer.SuspendLayout();
            this.m_wndPanelPreview.SuspendLayout();
            this.m_wndPanelPreviewFrame.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStripSeparator1
            //
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 40);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 130);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Sender\'s Address:";
            //
            // m_wndSenderAddress
            //
            this.m_wndSenderAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndSenderAddress.Location = new System.Drawing.Point(148, 127);
            this.m_wndSenderAddress.Name = "m_wndSenderAddress";
            this.m_wndSenderAddress.Size = new System.Drawing.Size(347, 21);
            this.m_wndSenderAddress.TabIndex = 1;
            //
            // m_wndLabelRecipsAddresses
            //
            this.m_wndLabelRecipsAddresses.AutoSize = true;
            this.m_wndLabelRecipsAddresses.Location = new System.Drawing.Point(13, 157);
            this.m_wndLabelRecipsAddresses.Name = "m_wndLabelRecipsAddresses";
            this.m_wndLabelRecipsAddresses.Size = new System.Drawing.Size(129, 13);
            this.m_wndLabelRecipsAddresses.TabIndex = 2;
            this.m_wndLabelRecipsAddresses.Text = "Recipient(s) Address(es):";
            //
            // m_wndRecipsAddresses
            //
            this.m_wndRecipsAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndRecipsAddresses.Location = new System.Drawing.Point(148, 154);
            this.m_wndRecipsAddresses.Name = "m_wndRecipsAddresses";
            this.m_wndRecipsAddresses.Size = new System.Drawing.Size(347, 21);
            this.m_wndRecipsAddresses.TabIndex = 3;
            //
            // m_wndBrowseSender
            //
            this.m_wndBrowseSender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndBrowseSender.BackColor = System.Drawing.SystemColors.Control;
            this.m_wndBrowseSender.Location = new System.Drawing.Point(501, 126);
            this.m_wndBrowseSender.Name = "m_wndBrowseSender";
            this.m_wndBrowseSender.Size = new System.Drawing.Size(75, 22);
            this.m_wndBrowseSender.TabIndex = 6;
            this.m_wndBrowseSender.Text = "&Browse...";
            this.m_wndBrowseSender.UseVisualStyleBackColor = false;
            this.m_wndBrowseSender.Click += new System.EventHandler(this.OnButtonClickBrowseSender);
            //
            // m_wndBrowseRecipsButton
            //
            this.m_wndBrowseRecipsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndBrowseRecipsButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_wndBrowseRecipsButton.Location = new System.Drawing.Point(501, 153);
            this.m_wndBrowseRecipsButton.Name = "m_wndBrowseRecipsButton";
            this.m_wndBrowseRecipsButton.Size = new System.Drawing.Size(75, 22);
            this.m_wndBrowseRecipsButton.TabIndex = 7;
            this.m_wndBrowseRecipsButton.Text = "B&rowse...";
            this.m_wndBrowseRecipsButton.UseVisualStyleBackColor = false;
            this.m_wndBrowseRecipsButton.Click += new System.EventHandler(this.OnButtonClickBrowseRecipients);
            //
            // m_wndWebBrowser
            //
            this.m_wndWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.m_wndWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_wndWebBrowser.Name = "m_wndWebBrowser";
            this.m_wndWebBrowser.Size = new System.Drawing.Size(558, 275);
            this.m_wndWebBrowser.TabIndex = 0;
            this.m_wndWebBrowser.Url = new System.Uri("", System.UriKind.Relative);
            //
            // m_wndPureTextPreview
            //
            this.m_wndPureTextPreview.BackColor = System.Drawing.SystemColors.Window;
            this.m_wndPureTextPreview.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_wndPureTextPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndPureTextPreview.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((byte)(238)));
            this.m_wndPureTextPreview.Location = new System.Drawing.Point(0, 0);
            this.m_wndPureTextPreview.Name = "m_wndPureTextPreview";
            this.m_wndPureTextPreview.ReadOnly = true;
            this.m_wndPureTextPreview.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.m_wndPureTextPreview.Size = new System.Drawing.Size(558, 275);
            this.m_wndPureTextPreview.TabIndex = 0;
            this.m_wndPureTextPreview.Text = "";
            this.m_wndPureTextPreview.Visible = false;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Disclaimer Preview:";
            //
            // m_wndStatusBar
            //
            this.m_wndStatusBar.Location = new System.Drawing.Point(0, 601);
            this.m_wndStatusBar.Name = "m_wndStatusBar";
            this.m_wndStatusBar.Size = new System.Drawing.Size(592, 22);
            this.m_wndStatusBar.TabIndex = 10;
            this.m_wndStatusBar.Text = "statusStrip1";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Selected Rule:";
            //
            // panel1
            //
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Location = new System.Drawing.Point(-1, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(594, 66);
            this.panel1.TabIndex = 13;
            //
            // label4
            //
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((byte)(238)));
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Padding = new System.Windows.Forms.Padding(15, 15, 10, 10);
            this.label4.Size = new System.Drawing.Size(594, 66);
            this.label4.TabIndex = 1;
            this.label4.Text = resources.GetString("label4.Text");
            //
            // toolStrip1
            //
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.toolStripButtonHTML,
                    this.toolStripButtonPlainText,
                    toolStripSeparator1,
                    this.toolStripButtonPreview});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(592, 40);
            this.toolStrip1.TabIndex = 15;
            this.toolStrip1.Text = "toolStrip1";
            //
            // toolStripButtonHTML
            //
            this.toolStripButtonHTML.AutoSize = false;
            this.toolStripButtonHTML.Checked = true;
            this.toolStripButtonHTML.CheckOnClick = true;
            this.toolStripButtonHTML.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonHTML.Image = ((System.Drawing.Image)(ExchangeRulesAdministrator.Properties.Resources.iexplorer_paper32x32));
            this.toolStripButtonHTML.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripButtonHTML.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripButtonHTML.Name = "toolStripButtonHTML";
            this.toolStripButtonHTML.Size = new System.Drawing.Size(140, 36);
            this.toolStripButtonHTML.Text = "&HTML Disclaimer";
            this.toolStripButtonHTML.Click += new System.EventHandler(this.toolStripButtonHTML_Click);
            //
            // toolStripButtonPlainText
            //
            this.toolStripButtonPlainText.AutoSize = false;
            this.toolStripButtonPlainText.CheckOnClick = true;
            this.toolStripButtonPlainText.Image = ((System.Drawing.Image)(ExchangeRulesAdministrator.Properties.Resources.paper));
            this.toolStripButtonPlainText.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripButtonPlainText.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripButtonPlainText.Name = "toolStripButtonPlainText";
            this.toolStripButtonPlainText.Size = new System.Drawing.Size(140, 36);
            this.toolStripButtonPlainText.Text = "&Plain Text Disclaimer";
            this.toolStripButtonPlainText.Click += new System.EventHandler(this.toolStripButtonPlainText_Click);
            //
            // toolStripButtonPreview
            //
            this.toolStripButtonPreview.AutoSize = false;
            this.toolStripButtonPreview.Image = ((System.Drawing.Image)(ExchangeRulesAdministrator.Properties.Resources.applications_system1));
            this.toolStripButtonPreview.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripButtonPreview.Name = "toolStripButtonPreview";
            this.toolStripButtonPreview.Size = new System.Drawing.Size(140, 36);
            this.toolStripButtonPreview.Text = "&Test Rules";
            this.toolStripButtonPreview.Click += new System.EventHandler(this.OnPreviewDisclaimer);
            //
            // m_wndSelectionTrack
            //
            this.m_wndSelectionTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndSelectionTrack.Location = new System.Drawing.Point(0, 0);
            this.m_wndSelectionTrack.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_wndSelectionTrack.Name = "m_wndSelectionTrack";
            this.m_wndSelectionTrack.Size = new System.Drawing.Size(562, 107);
            this.m_wndSelectionTrack.TabIndex = 17;
            //
            // m_wndPanelSelectionTrack
            //
            this.m_wndPanelSelectionTrack.Controls.Add(this.m_wndPanelSelectionTrackFrame);
            this.m_wndPanelSelectionTrack.Controls.Add(this.label3);
            this.m_wndPanelSelectionTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndPanelSelectionTrack.Location = new System.Drawing.Point(0, 0);
            this.m_wndPanelSelectionTrack.Name = "m_wndPanelSelectionTrack";
            this.m_wndPanelSelectionTrack.Size = new System.Drawing.Size(562, 120);
            this.m_wndPanelSelectionTrack.TabIndex = 18;
            //
            // m_wndPanelSelectionTrackFrame
            //
            this.m_wndPanelSelectionTrackFrame.Controls.Add(this.m_wndSelectionTrack);
            this.m_wndPanelSelectionTrackFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndPanelSelectionTrackFrame.Location = new System.Drawing.Point(0, 13);
            this.m_wndPanelSelectionTrackFrame.Name = "m_wndPanelSelectionTrackFrame";
            this.m_wndPanelSelectionTrackFrame.Size = new System.Drawing.Size(562, 107);
            this.m_wndPanelSelectionTrackFrame.TabIndex = 18;
            //
            // m_wndSplitContainer
            //
            this.m_wndSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.m_wndSplitContainer.Location = new System.Drawing.Point(16, 182);
            this.m_wndSplitContainer.Name = "m_wndSplitContainer";
            this.m_wndSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            //
            // m_wndSplitContainer.Panel1
            //
            this.m_wndSplitContainer.Panel1.Controls.Add(this.m_wndPanelSelectionTrack);
            this.m_wndSplitContainer.Panel1MinSize = 120;
            //
            // m_wndSplitContainer.Panel2
            //
            this.m_wndSplitContainer.Panel2.Controls.Add(this.m_wndPanelPreview);
            this.m_wndSplitContainer.Size = new System.Drawing.Size(562, 416);
            this.m_wndSplitContainer.SplitterDistance = 120;
            this.m_wndSplitContainer.TabIndex = 19;
            //
            // m_wndPanelPreview
            //
            this.m_wndPanelPreview.Controls.Add(this.m_wndPanelPreviewFrame);
            this.m_wndPanelPreview.Controls.Add(this.label2);
            this.m_wndPanelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndPanelPreview.Location = new System.Drawing.Point(0, 0);
            this.m_wndPanelPreview.Name = "m_wndPanelPreview";
            this.m_wndPanelPreview.Size = new System.Drawing.Size(562, 292);
            this.m_wndPanelPreview.TabIndex = 0;
            //
            // m_wndPanelPreviewFrame
            //
            this.m_wndPanelPreviewFrame.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_wndPanelPreviewFrame.Controls.Add(this.m_wndWebBrowser);
            this.m_wndPanelPreviewFrame.Controls.Add(this.m_wndPureTextPreview);
            this.m_wndPanelPreviewFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndPanelPreviewFrame.Location = new System.Drawing.Point(0, 13);
            this.m_wndPanelPreviewFrame.Name = "m_wndPanelPreviewFrame";
            this.m_wndPanelPreviewFrame.Size = new System.Drawing.Size(562, 279);
            this.m_wndPanelPreviewFrame.TabIndex = 10;
            //
            // DlgTestRuleDisclaimer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(592, 623);
            this.Controls.Add(this.m_wndSplitContainer);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_wndStatusBar);
            this.Controls.Add(this.m_wndBrowseRecipsButton);
            this.Controls.Add(this.m_wndBrowseSender);
            this.Controls.Add(this.m_wndRecipsAddresses);
            this.Controls.Add(this.m_wndLabelRecipsAddresses);
            this.Controls.Add(this.m_wndSenderAddress);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
                    ((byte)(238)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 500);
            this.Name = "DlgTestRuleDisclaimer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test Rule Selection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_OnClosing);
            this.panel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.m_wndPanelSelectionTrack.ResumeLayout(false);
            this.m_wndPanelSelectionTrack.PerformLayout();
            this.m_wndPanelSelectionTrackFrame.ResumeLayout(false);
            this.m_wndSplitContainer.Panel1.ResumeLayout(false);
            this.m_wndSplitContainer.Panel2.ResumeLayout(false);
            this.m_wndSplitContainer.ResumeLayout(false);
            this.m_wndPanelPreview.ResumeLayout(false);
            this.m_wndPanelPreview.PerformLayout();
            this.m_wndPanelPreviewFrame.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion
		
		#region Members
		
		/// <summary>
		/// The rule set supplied by the caller. It is the only source FindDisclaimerRules is called
		/// on, and it is held by reference.
		/// </summary>
		CRuleDescContainer	m_rules;
		/// <summary>
		/// Receives one directory for each preview run that gets past validation and rule lookup.
		/// This_OnClosing walks it to delete them.
		/// </summary>
		List<string>		m_vecTempDirs = new List<string>();
		/// <summary>
		/// Shared by every run of this dialog, so directory lookups are reused between runs.
		/// </summary>
		ADCache				m_cache = new ADCache();
		#endregion

		#region Construction/Destruction
		
		public DlgTestRuleDisclaimer(CRuleDescContainer rules)
		{
			m_rules = rules;

			// Must run before the DocumentText assignment below, because m_wndSelectionTrack is
			// created inside InitializeComponent.
			InitializeComponent();
	
			// DocumentText rather than Document.Write: a browser control without an engine (Mono)
			// has no Document.
			using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("ExchangeRulesAdministrator.HtmlTemplates.SelectionTrackEmpty.htm")))
			{
				string strPage = sr.ReadToEnd();
				// The empty trace page stays visible until the first Test Rules run replaces it.
				m_wndSelectionTrack.DocumentText = strPage;
			}
		}
		
		#endregion

		#region Overrides
		
		/// <summary>
		/// Saved addresses come first. The sender falls back to the current user's directory "mail"
		/// value only when the saved one is blank.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			// The recipients string is restored exactly as saved, including ';' separators.
			m_wndRecipsAddresses.Text = Settings.Default.RecipientsAddresses;

			string strSenderEmailAddress = Settings.Default.SenderAddress;
			// A null or whitespace-only saved sender triggers the directory lookup.
			if (strSenderEmailAddress == null || strSenderEmailAddress.Trim().Length < 1)
			{
				// Fill sender's email if possible			
				try
				{
					// Any failure in the lookup is swallowed by the empty catch, so the dialog
					// still opens with whatever sender text it has.
					string strCurUserDN = Helpers.GetCurrentUserDN();
					DirectoryEntry entry = ADDirectory.GetEntry(strCurUserDN);
					if (entry != null)
					{
						strSenderEmailAddress = entry.Properties["mail"].Value as string;
					}
				}
				catch
				{
				}
			}
			
			// A missing "mail" value leaves the designer default in the box.
			if (strSenderEmailAddress != null)
			{
				m_wndSenderAddress.Text = strSenderEmailAddress;
			}
		}
		
		#endregion

		#region Event Handlers
		
		/// <summary>
		/// GetManifestResourceStream returns null for an unknown name, and StreamReader then
		/// throws. The caller's catch reports it.
		/// </summary>
		private string LoadTextFromResources(string strResourceName)
		{
			string strTxt = "";
			
			using (Stream strm = Assembly.GetExecutingAssembly().GetManifestResourceStream(strResourceName))
			{
				using (TextReader tr = new StreamReader(strm))
				{
					strTxt = tr.ReadToEnd();
				}
			}
			
			return strTxt;
		}
		
		private void OnPreviewDisclaimer(object sender, EventArgs e)
		{
			try
			{
				// The same instance is handed to the rule lookup and to every user lookup in this
				// run.
				AgentLogFileFake fakeLogFile = new AgentLogFileFake();

                // Previews are cleared before validation, so a rejected run leaves them empty.
                m_wndWebBrowser.DocumentText = "";
                m_wndPureTextPreview.Text = "";

                // Trimming makes a whitespace-only sender count as empty and be rejected.
                string strSenderAddress = m_wndSenderAddress.Text.Trim();
                
                if (strSenderAddress.Length < 1)
                {
                    MessageBox.Show("Please enter sender address!", "CalneLia ExchangeRules", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
                }
                
				string strRecipsAddresses = m_wndRecipsAddresses.Text;
				// Only ';' separates addresses; blank entries are skipped. Recipients are typed EX
				// while the sender is SMTP.
				string[] vecRecipsAddresses = strRecipsAddresses.Split(';');
				List<UserAddress> vecRecipients = new List<UserAddress>();
				
				foreach (string strAddress in vecRecipsAddresses)
				{
					string strAddressTrimmed = strAddress.Trim();
					if (strAddressTrimmed.Length >= 1)
					{
						vecRecipients.Add(new UserAddress(strAddressTrimmed, UserAddress.EnumAddressType.EX));
					}
				}

				if (vecRecipients.Count < 1)
				{
					MessageBox.Show("Please enter at least one recipient address!", "CalneLia ExchangeRules", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}


				// Root of the trace tree. FindDisclaimerRules adds its decisions beneath it, and
				// the visualizer renders the whole tree below.
				CTreeNode<CSelectionTrackItem> selection_track_node = new CTreeNode<CSelectionTrackItem>(new CSelectionTrackItem("Checking rules"));

					UserAddress senderAddress = new UserAddress(strSenderAddress, UserAddress.EnumAddressType.SMTP);
					
					CUserFilterOptions options = new CUserFilterOptions();
					// Both deep directory searches are switched on for every test run.
					options.DeepSenderAdSearch = true;
					options.DeepRecipientAdSearch = true;
					
					// Passing m_cache lets directory data found in an earlier run be reused here.
					ICollection<CRuleDescDisclaimer> disclaimers = m_rules.FindDisclaimerRules(senderAddress, vecRecipients, m_cache, options, selection_track_node, fakeLogFile);
					// Null and empty both add the note to the trace.
					if (disclaimers == null || disclaimers.Count < 1)
					{
						selection_track_node.AddChild(new CSelectionTrackItem("No matching rule found. No disclaimer/signature will be added."));
					}

					SelectionTrackVisualizer v = new SelectionTrackVisualizer(selection_track_node);
					// Proceed builds the page; Result is read only after it.
					v.Proceed();

					string strHtml = v.Result;

					m_wndSelectionTrack.DocumentText = strHtml;

					
					// Only null stops here. An empty collection still renders both sample
					// messages, with the placeholders replaced by empty strings.
					if (disclaimers == null) return;
					
					// Build disclaimer message
					string strPureTextBeforeResponsePreview = "";
					string strPureTextAtVeryEndPreview = "";
					string strHtmlBeforeResponsePreview = "";
					string strHtmlAtVeryEndPreview = "";

					// Each run gets its own directory so the files of an earlier preview are never
					// overwritten. Every directory is listed so closing can remove it.
					string strTempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
					Directory.CreateDirectory(strTempDir);
					// The directory is recorded as soon as it exists, so a later exception in this
					// run still leaves it for This_OnClosing to delete.
					m_vecTempDirs.Add(strTempDir);
					
					// The processor is bound to this run's directory, so the image files for one
					// preview land next to that run's message.html.
					TesterInlineImagesProcessor inlineImagesProcessor = new TesterInlineImagesProcessor(strTempDir);
					
					foreach (CRuleDescDisclaimer disclaimer in disclaimers)
					{
						DisclaimerTextPureText textDisclaimerPureText = new DisclaimerTextPureText(disclaimer.PureTextDisclaimerTemplatePath, false);
                        // Both templates are loaded with the sender's directory data, never a
                        // recipient's. The lookup is repeated for each disclaimer.
                        UserAdData userData = m_cache.GetUser(senderAddress, fakeLogFile);
                        textDisclaimerPureText.Load(userData);

						DisclaimerTextHtml textDisclaimerHtml = new DisclaimerTextHtml(disclaimer.HtmlDisclaimerTemplatePath, false, false);
						// Only the template body is taken, and images are not handled here; the
						// images processor rewrites them for the files in strTempDir.
						textDisclaimerHtml.ParseImagees = false;
						textDisclaimerHtml.LoadOnlyHtmlBodyFromTemplate = true;
                        textDisclaimerHtml.Load(userData);
						
						string strHtmlTemplatePath = disclaimer.HtmlDisclaimerTemplatePath;
						string strHtmlProcessed = inlineImagesProcessor.ProcessDisclaimer(strHtmlTemplatePath, textDisclaimerHtml.Value);
						// Any insert option other than AddBeforeResponseText goes into the block
						// at the very end.
						if (disclaimer.DisclaimerInsertOptions == EnumInsertOption.AddBeforeResponseText)
						{
							strHtmlBeforeResponsePreview = AppendStringHtml(strHtmlBeforeResponsePreview, strHtmlProcessed);
							strPureTextBeforeResponsePreview = AppendStringPureText(strPureTextBeforeResponsePreview, textDisclaimerPureText.Value);
						}
						else
						{
							strHtmlAtVeryEndPreview = AppendStringHtml(strHtmlAtVeryEndPreview, strHtmlProcessed);
							strPureTextAtVeryEndPreview = AppendStringPureText(strPureTextAtVeryEndPreview, textDisclaimerPureText.Value);
						}
					}
					
					string strPureTextPreviewTemplate = LoadTextFromResources("ExchangeRulesAdministrator.Resources.txt_test_mail_en.txt");
					// The before-response block fills the {DISCLAIMER_AFTER_RESPONSE} placeholder;
					// the other block fills {DISCLAIMER_AT_VERY_END}.
					strPureTextPreviewTemplate = strPureTextPreviewTemplate.Replace("{DISCLAIMER_AFTER_RESPONSE}", strPureTextBeforeResponsePreview);
					strPureTextPreviewTemplate = strPureTextPreviewTemplate.Replace("{DISCLAIMER_AT_VERY_END}", strPureTextAtVeryEndPreview);
					m_wndPureTextPreview.Text = strPureTextPreviewTemplate;


					string strHtmlPreviewTemplate = LoadTextFromResources("ExchangeRulesAdministrator.Resources.html_test_mail_en.txt");
					// {BASE} is always emptied here, so relative paths in the page resolve against
					// the file's own folder.
					strHtmlPreviewTemplate = strHtmlPreviewTemplate.Replace("{BASE}", "");
					strHtmlPreviewTemplate = strHtmlPreviewTemplate.Replace("{DISCLAIMER_AFTER_RESPONSE}", strHtmlBeforeResponsePreview);
					strHtmlPreviewTemplate = strHtmlPreviewTemplate.Replace("{DISCLAIMER_AT_VERY_END}", strHtmlAtVeryEndPreview);

					string strHtmlFilePath = Path.Combine(strTempDir, "message.html");
					// File.Delete does not throw when the file is absent, which is always the case
					// in a freshly created directory.
					File.Delete(strHtmlFilePath);
					// Encoding.Unicode writes UTF-16 with a byte order mark. Navigating to the
					// file, not writing into Document, gives the page a file location in
					// strTempDir.
					using (StreamWriter sw = new StreamWriter(strHtmlFilePath, false, Encoding.Unicode))
					{
						sw.Write(strHtmlPreviewTemplate);
						sw.Flush();
					}
					// The page loads into the HTML view even while the plain-text view is the one
					// showing.
					m_wndWebBrowser.Navigate(strHtmlFilePath);
			}
			catch(Exception ex)
			{
				// Any exception in the run lands here, including a missing resource or a failed
				// file write. The previews keep whatever was set before the failure.
				DlgErrorReport.Show(ex);
			}
		}
		
		/// <summary>
		/// The separator is added even when strHtml is empty, so the first block also gets one.
		/// Example: "" then "A" gives "&lt;BR&gt;&lt;/BR&gt;A", and adding "B" gives
		/// "&lt;BR&gt;&lt;/BR&gt;A&lt;BR&gt;&lt;/BR&gt;B". An empty strAppended leaves strHtml
		/// unchanged.
		/// </summary>
		private string AppendStringHtml(string strHtml, string strAppended)
		{
			if (strAppended.Length < 1) return strHtml;
			StringBuilder sb = new StringBuilder();
			sb.Append(strHtml);
			sb.Append("<BR></BR>");
			sb.Append(strAppended);
			return sb.ToString();
		}
		
		/// <summary>
		/// Same joining rule as AppendStringHtml, with "\r\n" as separator: "" then "A" gives
		/// "\r\nA".
		/// </summary>
		private string AppendStringPureText(string strText, string strAppended)
		{
			if (strAppended.Length < 1) return strText;
			StringBuilder sb = new StringBuilder();
			sb.Append(strText);
			sb.Append("\r\n");
			sb.Append(strAppended);
			return sb.ToString();
		}
		
		private void OnButtonClickBrowseSender(object sender, EventArgs e)
		{
			try
			{
				CADObjectPicker2 picker = new CADObjectPicker2();
				// Cancelling changes nothing; only the first picked object is used.
				if (!picker.Proceed(this)) return;
				// An empty pick leaves the sender box untouched.
				if (picker.Result.Count > 0)
				{
					CADObjectPickerResultItem item = picker.Result[0];
					string strAdsPath = item.AdsPath;
					DirectoryEntry entry = new DirectoryEntry(strAdsPath);
					if (entry != null)
					{
						// A mail value that is missing or not a string becomes null and leads to
						// the warning below.
						string strMail = entry.Properties["mail"].Value as string;
						if (strMail == null || strMail.Length < 1)
						{
							// Caught below and shown as a warning; the sender box keeps its old
							// text.
							throw new Exception("The selected user does not have an SMTP email address. In order to test a rule please select a user with a valid SMTP email address.");
						}
						
						m_wndSenderAddress.Text = strMail;
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		
		private void OnButtonClickBrowseRecipients(object sender, EventArgs e)
		{
			string strRecipsAddresses = "";
			
			try
			{
				CADObjectPicker2 picker = new CADObjectPicker2();
				
				if (!picker.Proceed(this)) return;

				if (picker.Result.Count > 0)
				{
					// Every picked user is visited in order. The same address picked twice appears
					// twice in the result.
					foreach (CADObjectPickerResultItem item in picker.Result)
					{
						string strAdsPath = item.AdsPath;

						DirectoryEntry entry = new DirectoryEntry(strAdsPath);
						if (entry != null)
						{
							string strMail = entry.Properties["mail"].Value as string;
							if (strMail != null)
							{
								strMail = strMail.Trim();
								if (strMail.Length > 0)
								{
									if (strRecipsAddresses.Length > 0)
									{
										// Joined with ';' to match the split in
										// OnPreviewDisclaimer.
										strRecipsAddresses += ";";
									}
									strRecipsAddresses += strMail;
								}
							}
						}
					}

					// Users without a "mail" value are skipped silently; the box is replaced only
					// when at least one address was found.
					if (strRecipsAddresses.Length < 1)
					{
						throw new Exception("None of the selected users have valid SMTP email addresses. In order to test a rule please select users with valid SMTP email address.");
					}
					
					// Replaces the existing recipients text rather than adding to it.
					m_wndRecipsAddresses.Text = strRecipsAddresses;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void toolStripButtonHTML_Click(object sender, EventArgs e)
		{
			// The two buttons act as a pair. Checked is set again because CheckOnClick would
			// otherwise uncheck the active button when it is clicked twice.
			m_wndWebBrowser.Visible = true;
			m_wndPureTextPreview.Visible = false;
			toolStripButtonPlainText.Checked = false;
			toolStripButtonHTML.Checked = true;
		}

		private void toolStripButtonPlainText_Click(object sender, EventArgs e)
		{
			m_wndWebBrowser.Visible = false;
			m_wndPureTextPreview.Visible = true;
			toolStripButtonHTML.Checked = false;
			toolStripButtonPlainText.Checked = true;
		}

		private void This_OnClosing(object sender, FormClosingEventArgs e)
		{
			// Failed deletions are ignored so closing is never blocked; remaining files stay in
			// the temp path.
			foreach (string strDir in m_vecTempDirs)
			{
				try
				{
					// The delete is recursive, so image files and message.html go with their
					// directory.
					Directory.Delete(strDir, true);
				}
				catch(System.Exception)
				{
					
				}
			}
			
			// Stored trimmed and read back in OnLoad on the next opening.
			Settings.Default.SenderAddress = m_wndSenderAddress.Text.Trim();
			Settings.Default.RecipientsAddresses = m_wndRecipsAddresses.Text.Trim();
			// Without Save the changed values would not be read back in OnLoad.
			Settings.Default.Save();
		}
		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_wndSenderAddress;
		private System.Windows.Forms.Label m_wndLabelRecipsAddresses;
		private System.Windows.Forms.TextBox m_wndRecipsAddresses;
		private System.Windows.Forms.Button m_wndBrowseSender;
		private System.Windows.Forms.Button m_wndBrowseRecipsButton;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Shows the HTML sample. It shares its frame with m_wndPureTextPreview, and the toolbar
		/// pair keeps only one of the two visible.
		/// </summary>
		private System.Windows.Forms.WebBrowser m_wndWebBrowser;
		private System.Windows.Forms.RichTextBox m_wndPureTextPreview;
		private System.Windows.Forms.StatusStrip m_wndStatusBar;
		
		#region Commons

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonHTML;
        private System.Windows.Forms.ToolStripButton toolStripButtonPlainText;
        private System.Windows.Forms.ToolStripButton toolStripButtonPreview;
        #endregion

        /// <summary>
        /// Shows the rendered trace; it starts with the empty template page loaded in the
        /// constructor.
        /// </summary>
        private WebBrowser m_wndSelectionTrack;
        private Panel m_wndPanelSelectionTrack;
        /// <summary>
        /// Panel2, the preview, keeps its height when the form resizes, so the trace pane above
        /// absorbs the change, never shrinking below 120 pixels.
        /// </summary>
        private SplitContainer m_wndSplitContainer;
        private Panel m_wndPanelPreview;
        private Panel m_wndPanelSelectionTrackFrame;
        private Panel m_wndPanelPreviewFrame;
	}
}
