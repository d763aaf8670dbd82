/*
 * Embedded page that edits a disclaimer rule's name and description. SetData fills the text boxes
 * and keeps the rule and container that ValidateData relies on, so it must run first. ValidateData
 * checks the name and, when the checks pass, writes both fields back to the stored rule through
 * GetData.
 */
using System.Drawing;
using System.Windows.Forms;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator {
public class DlgDisclaimerGeneral : UserControl, IEmbeddedDialog<CRuleDescDisclaimer> {
    private System.ComponentModel.IContainer components;
    private Panel m_wndPanelHeader;
    private PictureBox pictureBox1;
    private Label label1;
    private TextBox m_wndRuleName;
    private Label label2;
    private TextBox m_wndRuleDesc;
    private Label label3;

    private CRuleDescDisclaimer m_rule;
    private CRuleDescContainer m_rulesContainer;

    public DlgDisclaimerGeneral() {
        InitializeComponent();
    }

    #region IEmbeddedDialog<CRuleDescDisclaimer> Members
    public void SetData(CRuleDescDisclaimer rule, CRuleDescContainer rulesContainer) {
        m_wndRuleName.Text = rule.Name;
        m_wndRuleDesc.Text = rule.Description;
        m_rule = rule;
        m_rulesContainer = rulesContainer;
    }

    public void GetData(CRuleDescDisclaimer rule) {
        rule.Name = m_wndRuleName.Text;
        rule.Description = m_wndRuleDesc.Text;
    }

    /// <summary>
    /// Leaving by MoveOut skips all checks. Otherwise an empty name is refused, and an existing
    /// name is refused unless it equals the rule's current name, so keeping the name passes. Names
    /// are compared as typed, without trimming.
    /// </summary>
    public bool ValidateData(EnumEmbeddedDialogValidationType type) {
        if (type == EnumEmbeddedDialogValidationType.MoveOut)
            return true;
        if (string.IsNullOrEmpty(m_wndRuleName.Text)) {
            MessageBox.Show("Please enter the rule name!",CProductConfig.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }
        if (m_rulesContainer.HasRule(m_wndRuleName.Text) &&	m_rule.Name != m_wndRuleName.Text) {
            MessageBox.Show("A rule with this name already exists!",CProductConfig.ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }
        GetData(m_rule);
        return true;
    }

    public void OnSetFocus() {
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
        label1 = new Label();
        m_wndRuleName = new TextBox();
        label2 = new Label();
        m_wndRuleDesc = new TextBox();
        m_wndPanelHeader = new Panel();
        label3 = new Label();
        pictureBox1 = new PictureBox();
        m_wndPanelHeader.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
        SuspendLayout();
        //
        // label1
        //
        label1.AutoSize = true;
        label1.Location = new Point(20, 118);
        label1.Name = "label1";
        label1.Size = new Size(61, 13);
        label1.TabIndex = 1;
        label1.Text = "&Rule name:";
        //
        // m_wndRuleName
        //
        m_wndRuleName.Location = new Point(23, 134);
        m_wndRuleName.Name = "m_wndRuleName";
        m_wndRuleName.Size = new Size(501, 21);
        m_wndRuleName.TabIndex = 2;
        //
        // label2
        //
        label2.AutoSize = true;
        label2.Location = new Point(20, 170);
        label2.Name = "label2";
        label2.Size = new Size(87, 13);
        label2.TabIndex = 3;
        label2.Text = "Rule &description:";
        //
        // m_wndRuleDesc
        //
        m_wndRuleDesc.Location = new Point(23, 186);
        m_wndRuleDesc.Multiline = true;
        m_wndRuleDesc.Name = "m_wndRuleDesc";
        m_wndRuleDesc.ScrollBars = ScrollBars.Vertical;
        m_wndRuleDesc.Size = new Size(501, 160);
        m_wndRuleDesc.TabIndex = 4;
        //
        // m_wndPanelHeader
        //
        m_wndPanelHeader.BackColor = Color.WhiteSmoke;
        m_wndPanelHeader.Controls.Add(label3);
        m_wndPanelHeader.Controls.Add(pictureBox1);
        m_wndPanelHeader.Dock = DockStyle.Top;
        m_wndPanelHeader.ForeColor = SystemColors.ControlText;
        m_wndPanelHeader.Location = new Point(0, 0);
        m_wndPanelHeader.Name = "m_wndPanelHeader";
        m_wndPanelHeader.Size = new Size(590, 95);
        m_wndPanelHeader.TabIndex = 3;
        //
        // label3
        //
        label3.BackColor = Color.Transparent;
        label3.Dock = DockStyle.Left;
        label3.Location = new Point(0, 0);
        label3.Name = "label3";
        label3.Padding = new Padding(20, 15, 15, 0);
        label3.Size = new Size(517, 95);
        label3.TabIndex = 0;
        label3.Text = "Enter the name of the rule and its description.";
        //
        // pictureBox1
        //
        pictureBox1.BackColor = Color.Transparent;
        pictureBox1.Image = Properties.Resources.general;
        pictureBox1.Location = new Point(520, 24);
        pictureBox1.Margin = new Padding(0);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new Size(48, 48);
        pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
        pictureBox1.TabIndex = 0;
        pictureBox1.TabStop = false;
        //
        // DlgDisclaimerGeneral
        //
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.White;
        Controls.Add(m_wndRuleDesc);
        Controls.Add(label2);
        Controls.Add(m_wndRuleName);
        Controls.Add(label1);
        Controls.Add(m_wndPanelHeader);
        Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        Name = "DlgDisclaimerGeneral";
        Size = new Size(590, 403);
        m_wndPanelHeader.ResumeLayout(false);
        m_wndPanelHeader.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
    #endregion
}
}
