/*
 * Edits the recipient address list of an SMTP address filter as one semicolon-separated line. The
 * dialog works on the object returned by Clone. The OK click stores a new CAddressVector built
 * from the trimmed text there, and the button's DialogResult then closes the form, so the caller
 * reads the result from Filter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator {
public class DlgUserFilterSmtpAddressRecipients : Form {
    private System.ComponentModel.IContainer components;
    private TextBox m_wndTextBoxAddress;
    private Label label1;
    private Panel panel1;
    private Button m_wndButtonCancel;
    private Button m_wndButtonOK;

    public CUserFilterSmtpAddressRecipients Filter {
        get;
        private set;
    }

    public DlgUserFilterSmtpAddressRecipients(CUserFilterSmtpAddressRecipients filter) {
        InitializeComponent();
        Filter = (CUserFilterSmtpAddressRecipients)filter.Clone();
        // Runs while the box is still empty, so OK starts disabled until This_Load sets the text.
        UpdateControlsState(null, null);
    }

    private void This_Load(object sender, EventArgs e) {
        m_wndTextBoxAddress.Text = Filter.Addresses.ToString();
    }

    private void m_wndButtonOK_Click(object sender, EventArgs e) {
        Filter.Addresses = new CAddressVector(m_wndTextBoxAddress.Text.Trim());
    }

    private void UpdateControlsState(object sender, EventArgs e) {
        bool isDisabledOK = m_wndTextBoxAddress.Text.Trim().Length > 0;
        m_wndButtonOK.Enabled = isDisabledOK;
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        m_wndTextBoxAddress = new TextBox();
        label1 = new Label();
        panel1 = new Panel();
        m_wndButtonCancel = new Button();
        m_wndButtonOK = new Button();
        Label label5 = new Label();
        Label label4 = new Label();
        Label label3 = new Label();
        Label label2 = new Label();
        panel1.SuspendLayout();
        SuspendLayout();
        //
        // label5
        //
        label5.BorderStyle = BorderStyle.Fixed3D;
        label5.Location = new Point(0, 62);
        label5.Name = "label5";
        label5.Size = new Size(409, 2);
        label5.TabIndex = 17;
        //
        // label4
        //
        label4.BorderStyle = BorderStyle.Fixed3D;
        label4.Location = new Point(12, 144);
        label4.Name = "label4";
        label4.Size = new Size(374, 2);
        label4.TabIndex = 16;
        //
        // label3
        //
        label3.AutoSize = true;
        label3.Location = new Point(12, 115);
        label3.Name = "label3";
        label3.Size = new Size(233, 13);
        label3.TabIndex = 15;
        label3.Text = "Example: info@company.example; *@company.example";
        //
        // label2
        //
        label2.AutoSize = true;
        label2.Location = new Point(12, 75);
        label2.Name = "label2";
        label2.Size = new Size(92, 13);
        label2.TabIndex = 14;
        label2.Text = "List of addresses:";
        //
        // m_wndTextBoxAddress
        //
        m_wndTextBoxAddress.Location = new Point(12, 91);
        m_wndTextBoxAddress.Name = "m_wndTextBoxAddress";
        m_wndTextBoxAddress.Size = new Size(377, 21);
        m_wndTextBoxAddress.TabIndex = 10;
        m_wndTextBoxAddress.TextChanged += new EventHandler(UpdateControlsState);
        //
        // label1
        //
        label1.Location = new Point(3, 4);
        label1.Name = "label1";
        label1.Padding = new Padding(5);
        label1.Size = new Size(399, 51);
        label1.TabIndex = 0;
        label1.Text = "Enter one or multiple SMTP addresses separated by semicolons. The addresses may contain an asterisk (*), which substitutes any sequence of characters in the address.";
        //
        // panel1
        //
        panel1.BackColor = Color.WhiteSmoke;
        panel1.Controls.Add(label1);
        panel1.Dock = DockStyle.Top;
        panel1.Location = new Point(0, 0);
        panel1.Name = "panel1";
        panel1.Size = new Size(403, 64);
        panel1.TabIndex = 9;
        //
        // m_wndButtonCancel
        //
        m_wndButtonCancel.BackColor = SystemColors.Control;
        m_wndButtonCancel.DialogResult = DialogResult.Cancel;
        m_wndButtonCancel.Location = new Point(313, 155);
        m_wndButtonCancel.Name = "m_wndButtonCancel";
        m_wndButtonCancel.Size = new Size(75, 23);
        m_wndButtonCancel.TabIndex = 13;
        m_wndButtonCancel.Text = "Cancel";
        m_wndButtonCancel.UseVisualStyleBackColor = false;
        //
        // m_wndButtonOK
        //
        m_wndButtonOK.BackColor = SystemColors.Control;
        m_wndButtonOK.DialogResult = DialogResult.OK;
        m_wndButtonOK.Location = new Point(231, 155);
        m_wndButtonOK.Name = "m_wndButtonOK";
        m_wndButtonOK.Size = new Size(75, 23);
        m_wndButtonOK.TabIndex = 12;
        m_wndButtonOK.Text = "OK";
        m_wndButtonOK.UseVisualStyleBackColor = false;
        m_wndButtonOK.Click += new EventHandler(m_wndButtonOK_Click);
        //
        // DlgUserFilterSmtpAddressRecipients
        //
        AcceptButton = m_wndButtonOK;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = m_wndButtonCancel;
        ClientSize = new Size(403, 190);
        Controls.Add(label5);
        Controls.Add(label4);
        Controls.Add(label3);
        Controls.Add(label2);
        Controls.Add(m_wndTextBoxAddress);
        Controls.Add(panel1);
        Controls.Add(m_wndButtonCancel);
        Controls.Add(m_wndButtonOK);
        Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DlgUserFilterSmtpAddressRecipients";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "E-mail Addresses";
        Load += new EventHandler(This_Load);
        panel1.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
}
