/*
 * Asks for a name for a copy of a disclaimer rule, then copies the rule's HTML and plain-text
 * template files under that name and points the passed rule at the copies. The caller's rule
 * object is changed in place, and DialogResult becomes OK only after both copies succeed. On load
 * the box is prefilled from the current name. Each text change or move of the dialog rechecks the
 * name against the rules container, which enables OK or shows a balloon warning when the name is
 * taken.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator {
public class DlgCloneRuleName : Form {
    private System.ComponentModel.IContainer components;
    private TextBox m_wndTextBoxName;
    private Button m_wndButtonOK;
    private Button m_wndButtonCancel;
    private PictureBox pictureBox1;
    private Label label2;
    private PictureBox pictureBox2;
    private Label label3;
    private Label label5;
    private ToolTip m_tooltip;

    #region Properties
    /// <summary>
    /// The rule to clone; m_wndButtonOK_Click overwrites its name and both template paths on
    /// success.
    /// </summary>
    public CRuleDescDisclaimer Rule {
        get;
        private set;
    }

    private CRuleDescContainer Rules {
        get;
        set;
    }
    #endregion

    #region Public Methods
    public DlgCloneRuleName(CRuleDescDisclaimer rule, CRuleDescContainer rulesContainer) {
        InitializeComponent();
        Rule = rule;
        Rules = rulesContainer;
    }
    #endregion

    #region Window Messages
    private void This_Load(object sender, EventArgs e) {
        // For example, "Sales" becomes "Copy of Sales".
        m_wndTextBoxName.Text = Rule.Name.Insert(0, "Copy of ");
        UpdateControlsState(null, null);

        m_tooltip.Active = false;
        m_tooltip.Show("", this);
        m_tooltip.Active = true;
    }

    private void m_wndButtonOK_Click(object sender, EventArgs e) {
        try {
            string name = m_wndTextBoxName.Text.Trim();

            // replace invalid characters
            Regex rx = new Regex(@"[\\/:*?""<>|]");
            // Each of \ / : * ? " < > | becomes an underscore, so "Sales: EU" gives the file base
            // name "Sales_ EU".
            string fileName = rx.Replace(name, "_"); 

            // create templates paths for the clone files
            string htmlDir = Path.GetDirectoryName(Rule.HtmlDisclaimerTemplatePath);
            string textDir = Path.GetDirectoryName(Rule.PureTextDisclaimerTemplatePath);

            // The new files sit beside the existing templates and are named after the rule, e.g.
            // "Sales_ EU.html" and "Sales_ EU.txt".
            string htmlPath = Path.Combine(htmlDir, fileName + ".html");
            string textPath = Path.Combine(textDir, fileName + ".txt");

            string msg = null;
            if (File.Exists(htmlPath) && File.Exists(textPath))
                msg = "HTML and plain text template files already exist. Do you want to overwrite them?";
            else if (File.Exists(htmlPath))
                msg = "HTML template file already exists. Do you want to overwrite it?";
            else if (File.Exists(textPath))
                msg = "Plain text template file already exists. Do you want to overwrite it?";
            // Answering No keeps the dialog open with the name selected for editing; Yes, or no
            // existing file, goes on to overwrite.
            if (msg != null && MessageBox.Show(msg, CProductConfig.ProductName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                    m_wndTextBoxName.Focus();
                    m_wndTextBoxName.SelectAll();
                    return;
            }

            File.Copy(Rule.HtmlDisclaimerTemplatePath, htmlPath, true);
            File.Copy(Rule.PureTextDisclaimerTemplatePath, textPath, true);

            // The rule is renamed only after both copies succeed; an exception from either copy
            // leaves it unchanged and is reported while the dialog stays open.
            Rule.Name = name.Trim();
            Rule.HtmlDisclaimerTemplatePath = htmlPath;
            Rule.PureTextDisclaimerTemplatePath = textPath;

            DialogResult = DialogResult.OK;
            Close();
        } catch (Exception ex) {
            DlgErrorReport.Show(ex);
        }
    }

    /// <summary>
    /// OK is enabled only for a non-blank trimmed name that HasRule does not find; a taken name
    /// also shows the balloon 60 pixels above the text box.
    /// </summary>
    private void UpdateControlsState(object sender, EventArgs e) {
        bool ruleExist = Rules.HasRule(m_wndTextBoxName.Text.Trim());
        bool isDisabledOK = m_wndTextBoxName.Text.Trim().Length > 0 &&
            !ruleExist;
        m_wndButtonOK.Enabled =
            isDisabledOK;
        if (ruleExist)
            m_tooltip.Show(
                "A rule with this name already exists. Choose a different name.",
                m_wndTextBoxName, new Point(0, -60));
        else
            m_tooltip.Hide(m_wndTextBoxName);
    }

    /// <summary>
    /// Hiding and then rechecking redraws the balloon at the text box's new position after the
    /// dialog moves.
    /// </summary>
    private void DlgCloneRuleName_Move(object sender, EventArgs e) {
        m_tooltip.Hide(m_wndTextBoxName);
        UpdateControlsState(null, null);
    }
    #endregion

    #region Designer
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        components = new System.ComponentModel.Container();
        m_wndTextBoxName = new TextBox();
        m_wndButtonOK = new Button();
        m_wndButtonCancel = new Button();
        label2 = new Label();
        label3 = new Label();
        pictureBox2 = new PictureBox();
        pictureBox1 = new PictureBox();
        label5 = new Label();
        m_tooltip = new ToolTip(components);
        PictureBox pictureBox3 = new PictureBox();
        ((System.ComponentModel.ISupportInitialize)pictureBox3).BeginInit();
        ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
        SuspendLayout();
        //
        // pictureBox3
        //
        pictureBox3.Image = Properties.Resources.rename48x48;
        pictureBox3.Location = new Point(13, 13);
        pictureBox3.Name = "pictureBox3";
        pictureBox3.Size = new Size(48, 48);
        pictureBox3.TabIndex = 8;
        pictureBox3.TabStop = false;
        //
        // m_wndTextBoxName
        //
        m_wndTextBoxName.Location = new Point(83, 40);
        m_wndTextBoxName.Name = "m_wndTextBoxName";
        m_wndTextBoxName.Size = new Size(255, 21);
        m_wndTextBoxName.TabIndex = 3;
        m_wndTextBoxName.TextChanged += new EventHandler(UpdateControlsState);
        //
        // m_wndButtonOK
        //
        m_wndButtonOK.Location = new Point(182, 100);
        m_wndButtonOK.Name = "m_wndButtonOK";
        m_wndButtonOK.Size = new Size(75, 23);
        m_wndButtonOK.TabIndex = 4;
        m_wndButtonOK.Text = "OK";
        m_wndButtonOK.UseVisualStyleBackColor = true;
        m_wndButtonOK.Click += new EventHandler(m_wndButtonOK_Click);
        //
        // m_wndButtonCancel
        //
        m_wndButtonCancel.DialogResult = DialogResult.Cancel;
        m_wndButtonCancel.Location = new Point(263, 100);
        m_wndButtonCancel.Name = "m_wndButtonCancel";
        m_wndButtonCancel.Size = new Size(75, 23);
        m_wndButtonCancel.TabIndex = 5;
        m_wndButtonCancel.Text = "Cancel";
        m_wndButtonCancel.UseVisualStyleBackColor = true;
        //
        // label2
        //
        label2.BorderStyle = BorderStyle.Fixed3D;
        label2.Location = new Point(-1, 130);
        label2.Name = "label2";
        label2.Size = new Size(352, 2);
        label2.TabIndex = 6;
        label2.Text = "label2";
        //
        // label3
        //
        label3.Location = new Point(49, 137);
        label3.Name = "label3";
        label3.Size = new Size(302, 49);
        label3.TabIndex = 7;
        label3.Text = "When copying a rule, footer templates are duplicated too. The new template file names will correspond to the name of the newly created rule.";
        //
        // pictureBox2
        //
        pictureBox2.Image = Properties.Resources.infoicon1;
        pictureBox2.Location = new Point(16, 145);
        pictureBox2.Name = "pictureBox2";
        pictureBox2.Size = new Size(26, 30);
        pictureBox2.TabIndex = 6;
        pictureBox2.TabStop = false;
        //
        // pictureBox1
        //
        pictureBox1.BackColor = Color.White;
        pictureBox1.Dock = DockStyle.Top;
        pictureBox1.Location = new Point(0, 0);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new Size(351, 89);
        pictureBox1.TabIndex = 4;
        pictureBox1.TabStop = false;
        //
        // label5
        //
        label5.AutoSize = true;
        label5.BackColor = Color.White;
        label5.Location = new Point(80, 18);
        label5.Name = "label5";
        label5.Size = new Size(171, 13);
        label5.TabIndex = 1;
        label5.Text = "Provide the name for the new rule";
        //
        // m_tooltip
        //
        m_tooltip.IsBalloon = true;
        m_tooltip.ShowAlways = true;
        m_tooltip.ToolTipIcon = ToolTipIcon.Info;
        m_tooltip.ToolTipTitle = "Rule exists";
        //
        // DlgCloneRuleName
        //
        AcceptButton = m_wndButtonOK;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = m_wndButtonCancel;
        ClientSize = new Size(351, 186);
        Controls.Add(label5);
        Controls.Add(pictureBox3);
        Controls.Add(label3);
        Controls.Add(pictureBox2);
        Controls.Add(label2);
        Controls.Add(m_wndButtonCancel);
        Controls.Add(m_wndButtonOK);
        Controls.Add(m_wndTextBoxName);
        Controls.Add(pictureBox1);
        Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DlgCloneRuleName";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Copy Rule";
        Load += new EventHandler(This_Load);
        Move += new EventHandler(DlgCloneRuleName_Move);
        ((System.ComponentModel.ISupportInitialize)pictureBox3).EndInit();
        ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
    #endregion
}
}
