/*
 * A dialog for testing rule selection: the user enters or picks a sender and one or more
 * recipients, and the dialog asks the supplied rule container which rule applies. If that rule is
 * a disclaimer rule, the dialog fills in its HTML and plain-text disclaimers. The rule trace goes
 * into a read-only text box, and each disclaimer is merged into an embedded preview template.
 * Directory picker buttons fill the address boxes with each selected user's "mail" attribute. Two
 * toolbar toggles switch between the HTML preview and the plain-text preview, which share the same
 * screen area.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ExchangeRulesAgent;
using ExchangeRulesClientSupport;
using ExchangeRulesLib;
using System.Configuration;

namespace ExchangeRulesAdministrator
{

    /// <summary>
    /// Modal test form; the rules it queries come in through the constructor, and all of its work
    /// happens in event handlers.
    /// </summary>
    public class CDlgTestRuleDisclaimer : Form
    {
    private IContainer components;
    private Label label1;
    private TextBox m_wndSenderAddress;
    private Label m_wndLabelRecipsAddresses;
    private TextBox m_wndRecipsAddresses;
    private Button m_wndBrowseSender;
    private Button m_wndBrowseRecipsButton;
    private Label label2;
    private WebBrowser m_wndWebBrowser;
    private RichTextBox m_wndPureTextPreview;
    private StatusStrip m_wndStatusBar;
    private Label label3;
    private Panel panel1;
    private Label label4;
    private RichTextBox m_wndRuleSelectionTrack;
    private ToolStrip toolStrip1;
    private ToolStripButton toolStripButtonHTML;
    private ToolStripButton toolStripButtonPlainText;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton toolStripButtonPreview;
    private Panel m_wndWebBrowserPanel;
    /// <summary>
    /// Rule container set once in the constructor and read only by OnPreviewDisclaimer through
    /// FindRule.
    /// </summary>
    private CRuleDescContainer m_rules;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgTestRuleDisclaimer));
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
      this.m_wndRuleSelectionTrack = new System.Windows.Forms.RichTextBox();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonHTML = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonPlainText = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripButtonPreview = new System.Windows.Forms.ToolStripButton();
      this.m_wndWebBrowserPanel = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.m_wndWebBrowserPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(13, 130);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(92, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Sender's Address:";
      // 
      // m_wndSenderAddress
      // 
      this.m_wndSenderAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_wndSenderAddress.Location = new System.Drawing.Point(134, 127);
      this.m_wndSenderAddress.Name = "m_wndSenderAddress";
      this.m_wndSenderAddress.Size = new System.Drawing.Size(427, 20);
      this.m_wndSenderAddress.TabIndex = 1;
      // 
      // m_wndLabelRecipsAddresses
      // 
      this.m_wndLabelRecipsAddresses.AutoSize = true;
      this.m_wndLabelRecipsAddresses.Location = new System.Drawing.Point(13, 157);
      this.m_wndLabelRecipsAddresses.Name = "m_wndLabelRecipsAddresses";
      this.m_wndLabelRecipsAddresses.Size = new System.Drawing.Size(124, 13);
      this.m_wndLabelRecipsAddresses.TabIndex = 2;
      this.m_wndLabelRecipsAddresses.Text = "Recipient(s) Address(es):";
      // 
      // m_wndRecipsAddresses
      // 
      this.m_wndRecipsAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_wndRecipsAddresses.Location = new System.Drawing.Point(134, 154);
      this.m_wndRecipsAddresses.Name = "m_wndRecipsAddresses";
      this.m_wndRecipsAddresses.Size = new System.Drawing.Size(427, 20);
      this.m_wndRecipsAddresses.TabIndex = 3;
      // 
      // m_wndBrowseSender
      // 
      this.m_wndBrowseSender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_wndBrowseSender.BackColor = System.Drawing.SystemColors.Control;
      this.m_wndBrowseSender.Location = new System.Drawing.Point(567, 127);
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
      this.m_wndBrowseRecipsButton.Location = new System.Drawing.Point(567, 153);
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
      this.m_wndWebBrowser.Size = new System.Drawing.Size(656, 237);
      this.m_wndWebBrowser.TabIndex = 0;
      this.m_wndWebBrowser.Url = new System.Uri("", System.UriKind.Relative);
      // 
      // m_wndPureTextPreview
      // 
      this.m_wndPureTextPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_wndPureTextPreview.BackColor = System.Drawing.SystemColors.Window;
      this.m_wndPureTextPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_wndPureTextPreview.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.m_wndPureTextPreview.Location = new System.Drawing.Point(14, 327);
      this.m_wndPureTextPreview.Name = "m_wndPureTextPreview";
      this.m_wndPureTextPreview.ReadOnly = true;
      this.m_wndPureTextPreview.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
      this.m_wndPureTextPreview.Size = new System.Drawing.Size(660, 241);
      this.m_wndPureTextPreview.TabIndex = 0;
      this.m_wndPureTextPreview.Text = "";
      this.m_wndPureTextPreview.Visible = false;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(12, 311);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(99, 13);
      this.label2.TabIndex = 9;
      this.label2.Text = "Disclaimer Preview:";
      // 
      // m_wndStatusBar
      // 
      this.m_wndStatusBar.Location = new System.Drawing.Point(0, 571);
      this.m_wndStatusBar.Name = "m_wndStatusBar";
      this.m_wndStatusBar.Size = new System.Drawing.Size(684, 22);
      this.m_wndStatusBar.TabIndex = 10;
      this.m_wndStatusBar.Text = "statusStrip1";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(12, 194);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(77, 13);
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
      this.panel1.Size = new System.Drawing.Size(686, 66);
      this.panel1.TabIndex = 13;
      // 
      // label4
      // 
      this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label4.Location = new System.Drawing.Point(0, 0);
      this.label4.Name = "label4";
      this.label4.Padding = new System.Windows.Forms.Padding(15, 15, 10, 10);
      this.label4.Size = new System.Drawing.Size(686, 66);
      this.label4.TabIndex = 1;
      this.label4.Text = resources.GetString("label4.Text");
      // 
      // m_wndRuleSelectionTrack
      // 
      this.m_wndRuleSelectionTrack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_wndRuleSelectionTrack.BackColor = System.Drawing.Color.White;
      this.m_wndRuleSelectionTrack.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.m_wndRuleSelectionTrack.Location = new System.Drawing.Point(14, 210);
      this.m_wndRuleSelectionTrack.Name = "m_wndRuleSelectionTrack";
      this.m_wndRuleSelectionTrack.ReadOnly = true;
      this.m_wndRuleSelectionTrack.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
      this.m_wndRuleSelectionTrack.Size = new System.Drawing.Size(660, 92);
      this.m_wndRuleSelectionTrack.TabIndex = 14;
      this.m_wndRuleSelectionTrack.Text = "";
      // 
      // toolStrip1
      // 
      this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonHTML,
            this.toolStripButtonPlainText,
            this.toolStripSeparator1,
            this.toolStripButtonPreview});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(684, 40);
      this.toolStrip1.TabIndex = 15;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // toolStripButtonHTML
      // 
      this.toolStripButtonHTML.Checked = true;
      this.toolStripButtonHTML.CheckOnClick = true;
      this.toolStripButtonHTML.CheckState = System.Windows.Forms.CheckState.Checked;
      this.toolStripButtonHTML.Image = global::ExchangeRulesAdministrator.Properties.Resources.iexplorer_paper32x32;
      this.toolStripButtonHTML.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.toolStripButtonHTML.Margin = new System.Windows.Forms.Padding(2);
      this.toolStripButtonHTML.Name = "toolStripButtonHTML";
      this.toolStripButtonHTML.Size = new System.Drawing.Size(119, 36);
      this.toolStripButtonHTML.Text = "&HTML Disclaimer";
      this.toolStripButtonHTML.Click += new System.EventHandler(this.toolStripButtonHTML_Click);
      // 
      // toolStripButtonPlainText
      // 
      this.toolStripButtonPlainText.CheckOnClick = true;
      this.toolStripButtonPlainText.Image = global::ExchangeRulesAdministrator.Properties.Resources.paper;
      this.toolStripButtonPlainText.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.toolStripButtonPlainText.Margin = new System.Windows.Forms.Padding(2);
      this.toolStripButtonPlainText.Name = "toolStripButtonPlainText";
      this.toolStripButtonPlainText.Size = new System.Drawing.Size(140, 36);
      this.toolStripButtonPlainText.Text = "&Plain Text Disclaimer";
      this.toolStripButtonPlainText.Click += new System.EventHandler(this.toolStripButtonPlainText_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 40);
      // 
      // toolStripButtonPreview
      // 
      this.toolStripButtonPreview.Image = global::ExchangeRulesAdministrator.Properties.Resources.applications_system1;
      this.toolStripButtonPreview.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.toolStripButtonPreview.Name = "toolStripButtonPreview";
      this.toolStripButtonPreview.Size = new System.Drawing.Size(93, 37);
      this.toolStripButtonPreview.Text = "&Test Rules";
      this.toolStripButtonPreview.Click += new System.EventHandler(this.OnPreviewDisclaimer);
      // 
      // m_wndWebBrowserPanel
      // 
      this.m_wndWebBrowserPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_wndWebBrowserPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.m_wndWebBrowserPanel.Controls.Add(this.m_wndWebBrowser);
      this.m_wndWebBrowserPanel.Location = new System.Drawing.Point(14, 327);
      this.m_wndWebBrowserPanel.Name = "m_wndWebBrowserPanel";
      this.m_wndWebBrowserPanel.Size = new System.Drawing.Size(660, 241);
      this.m_wndWebBrowserPanel.TabIndex = 16;
      // 
      // CDlgTestRuleDisclaimer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(684, 593);
      this.Controls.Add(this.m_wndWebBrowserPanel);
      this.Controls.Add(this.m_wndPureTextPreview);
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.m_wndRuleSelectionTrack);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.m_wndStatusBar);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.m_wndBrowseRecipsButton);
      this.Controls.Add(this.m_wndBrowseSender);
      this.Controls.Add(this.m_wndRecipsAddresses);
      this.Controls.Add(this.m_wndLabelRecipsAddresses);
      this.Controls.Add(this.m_wndSenderAddress);
      this.Controls.Add(this.label1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(400, 500);
      this.Name = "CDlgTestRuleDisclaimer";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Test Rule Selection";
      this.panel1.ResumeLayout(false);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.m_wndWebBrowserPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    public CDlgTestRuleDisclaimer(CRuleDescContainer rules)
    {
      m_rules = rules;
      // The rules are stored before the controls are built; no handler can fire until the form is
      // shown, so the order is not load-bearing.
      InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      try
      {
        // Prefills both boxes from application settings; the empty catch lets the dialog open even
        // if reading the settings fails.
        m_wndSenderAddress.Text = ConfigurationManager.AppSettings["TestDialogSender"];
        m_wndRecipsAddresses.Text = ConfigurationManager.AppSettings["TestDialogRecipients"];

      }
      catch
      {
      }
    }

    /// <summary>
    /// Reads an embedded manifest resource, named as namespace plus file name, fully into a string.
    /// </summary>
    private string LoadTextFromResources(string strResourceName)
        {
        string strText = "";
            using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(strResourceName))
                {
                using (TextReader tr = new StreamReader(s))
                    {
                    strText = tr.ReadToEnd();
                    }
                }
        return strText;
        }

    private void OnPreviewDisclaimer(object sender, EventArgs e)
    {
      try
        {
        // The browser document and both output boxes are cleared first, so a stale preview never
        // survives a failed validation or a failed rule lookup.
        m_wndWebBrowser.Document.OpenNew(false);
        m_wndPureTextPreview.Text = "";
        m_wndRuleSelectionTrack.ForeColor = Color.Blue;
        m_wndRuleSelectionTrack.Text = "";
        // Only the sender is trimmed; a sender that is blank or only whitespace stops the test
        // with a warning.
        string strSender = m_wndSenderAddress.Text.Trim();
        if (strSender.Length < 1)
        {
          MessageBox.Show("Please enter sender address!", "CalneLia ExchangeRules", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }
        string strRecipients = m_wndRecipsAddresses.Text;
        string[] aRecipientsArr = strRecipients.Split(';');
        List<string> lRecipients = new List<string>();
        foreach (string strRecip in aRecipientsArr)
        {
          string recip = strRecip.Trim();
          if (recip.Length >= 1)
            lRecipients.Add(recip);
        }
        if (lRecipients.Count < 1)
        {
          MessageBox.Show("Please enter at least one recipient address!", "CalneLia ExchangeRules", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }

        try
        {
          // save last to trace choices
          ConfigurationManager.AppSettings["TestDialogSender"] = m_wndSenderAddress.Text;
          ConfigurationManager.AppSettings["TestDialogRecipients"] = m_wndRecipsAddresses.Text;

        }
        catch
        {
        }


        {
        // Criteria are built from the trimmed sender and the cleaned recipient list, not from the
        // raw box text.
        CRuleSelectionCriteriaDisclaimer selectionCriteria = new CRuleSelectionCriteriaDisclaimer(strSender, lRecipients);
        CRuleSelectionResult selectionResult = m_rules.FindRule(selectionCriteria);
        // A null result means no rule matched at all, so there is no description to show.
        if (selectionResult == null)
        {
          m_wndRuleSelectionTrack.Text = "No matching rule found.";
          m_wndRuleSelectionTrack.ForeColor = Color.Red;
          return;
        }

        CRuleDescDisclaimer disclaimerRule = selectionResult.Rule as CRuleDescDisclaimer;
        // A rule can match without being a disclaimer rule; its selection description is still
        // shown in red so the user can see why.
        if (disclaimerRule == null)
        {
          m_wndRuleSelectionTrack.Text = string.Format("No matching rule found.\n{0}", selectionResult.Description);
          m_wndRuleSelectionTrack.ForeColor = Color.Red;
          return;
        }

        m_wndRuleSelectionTrack.Text = string.Format("'{0}' as active rule selected.\n{1}", selectionResult.Rule.Name, selectionResult.Description);

        {
        //pure text
        CDisclaimerTextPureText pureTextDisclaimer = new CDisclaimerTextPureText(disclaimerRule.PureTextDisclaimerTemplatePath);
        // Produces the plain-text disclaimer for this sender, which is spliced into the
        // {DISCLAIMER} slot of the embedded plain-text preview template.
        pureTextDisclaimer.Load(strSender, null);
        string strFullPureText = LoadTextFromResources("ExchangeRulesAdministrator.PureTextPreviewTemplate.txt");
        strFullPureText = strFullPureText.Replace("{DISCLAIMER}", pureTextDisclaimer.Value);
                  m_wndPureTextPreview.Text = strFullPureText;
        }

        {
        //html
        CDisclaimerTextHtml htmlDisclaimer = new CDisclaimerTextHtml(disclaimerRule.HtmlDisclaimerTemplatePath);
        // Images are left unparsed, and only the body of the HTML template is loaded, because the
        // body is inserted into the preview page's own HTML.
        htmlDisclaimer.ParseImagees = false;
        htmlDisclaimer.LoadOnlyHtmlBodyFromTemplate = true;
        htmlDisclaimer.Load(strSender, null);
        string strFullHTML = LoadTextFromResources("ExchangeRulesAdministrator.HtmlPreviewTemplate.txt");
        {
          //BASE SPECIFICATION
          string strPath = Path.GetDirectoryName(disclaimerRule.HtmlDisclaimerTemplatePath);
          strPath += @"\";
          string strBase = string.Format(@"<base href=""file:///{0}"" />", strPath);
          strFullHTML = strFullHTML.Replace("{BASE}", strBase);
          strFullHTML = strFullHTML.Replace("{DISCLAIMER}", htmlDisclaimer.Value);
          // Writes into the document opened by OpenNew at the start of this handler.
          m_wndWebBrowser.Document.Write(strFullHTML);
        }
        }

        }
        }
      catch (Exception ex)
      {
        // Any failure in loading templates or resources, or in rule lookup, ends the test with a
        // message box; output already written stays visible.
        MessageBox.Show(ex.Message, "CalneLia ExchangeRules", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
    }

    private void OnButtonClickBrowseSender(object sender, EventArgs e)
    {
      try
      {
        CADObjectPicker2 picker = new CADObjectPicker2();
        // Proceed returning false means the picker was cancelled, and the address box is left
        // unchanged.
        if (!picker.Proceed(this))
          return;
        if (picker.Result.Count > 0)
        {
          // Only the first selected object is used as the sender.
          CADObjectPickerResultItem resultItem = picker.Result[0];
          string strADsPath = resultItem.AdsPath;
          var ent = new System.DirectoryServices.DirectoryEntry(strADsPath);
            if (ent != null)
            {
              // A missing or empty "mail" attribute raises an error, which the catch below shows,
              // and the box keeps its old text.
              string email = ent.Properties["mail"].Value as string;
              if ((email == null) || (email.Length < 1))
                throw new Exception("The selected user does not have an SMTP email address. In order to test a rule please select a user with a valid SMTP email address.");
              m_wndSenderAddress.Text = email;
            }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "CalneLia Exchange Rules", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
    }

    private void OnButtonClickBrowseRecipients(object sender, EventArgs e)
    {
      string strEmailAddresses = "";
      try
        {
        CADObjectPicker2 picker = new CADObjectPicker2();
        if (!picker.Proceed(this))
          return;
        if (picker.Result.Count > 0)
        {
          // The mail attributes are joined with semicolons, the format OnPreviewDisclaimer splits;
          // objects without mail are skipped, so picking A (a@x), B (none) and C (c@y) gives
          // "a@x;c@y".
          foreach (CADObjectPickerResultItem resultItem in picker.Result)
          {
            string strADsPath = resultItem.AdsPath;
            var ent = new System.DirectoryServices.DirectoryEntry(strADsPath);
              if (ent != null)
              {
                string email = ent.Properties["mail"].Value as string;
                if (email != null)
                {
                  email = email.Trim();
                  if (email.Length > 0)
                  {
                    if (strEmailAddresses.Length > 0)
                      strEmailAddresses += ";";
                    strEmailAddresses += email;
                  }
                }
              }
          }

          // An error is raised only when none of the selected objects had an address; partial
          // results replace the box text.
          if (strEmailAddresses.Length < 1)
            throw new Exception("None of the selected users have valid SMTP email addresses. In order to test a rule please select users with valid SMTP email address.");

          m_wndRecipsAddresses.Text = strEmailAddresses;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "CalneLia Exchange Rules", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
    }

    /// <summary>
    /// The two toggles act like radio buttons; the web browser panel and the text box share the
    /// same bounds, so exactly one of them is shown.
    /// </summary>
    private void toolStripButtonHTML_Click(object sender, EventArgs e)
    {
      m_wndWebBrowserPanel.Visible = true;
      m_wndPureTextPreview.Visible = false;
      toolStripButtonPlainText.Checked = false;
      toolStripButtonHTML.Checked = true;
    }

    private void toolStripButtonPlainText_Click(object sender, EventArgs e)
    {
      // This mirrors the HTML handler, and it resets the Checked state that CheckOnClick would
      // otherwise flip on a second click.
      m_wndWebBrowserPanel.Visible = false;
      m_wndPureTextPreview.Visible = true;
      toolStripButtonHTML.Checked = false;
      toolStripButtonPlainText.Checked = true;
    }

    }
}
