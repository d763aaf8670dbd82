/*
 * Edits one sender-address filter in a modal dialog. The check box shows the inverse of
 * UseMainAddressOnly, and the filter changes only in the OK click handler, which runs before the
 * dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator {
/// <summary>
/// Sender e-mail addresses filter. OK writes the addresses and the main-address choice into the
/// filter given to the constructor; Cancel leaves it unchanged.
/// </summary>
public class DlgUserFilterSmtpAddress : Form {
    private TextBox m_wndTextBoxAddress;
    private CheckBox m_wndCheckAllAddresses;
    private Button m_wndButtonCancel;
    private Button m_wndButtonOK;

    private CUserFilterSmtpAddress m_filter;

    public DlgUserFilterSmtpAddress(CUserFilterSmtpAddress filter) {
        InitializeComponent();
        m_filter = filter;
        m_wndTextBoxAddress.Text = filter.Addresses.ToString();
        m_wndCheckAllAddresses.Checked = !filter.UseMainAddressOnly;
        // Called directly because assigning an empty text raises no TextChanged, and OK must then
        // start disabled.
        UpdateControlsState(null, null);
    }

    private void m_wndButtonOK_Click(object sender, EventArgs e) {
        // The text is trimmed, so surrounding spaces never reach the address list.
        m_filter.Addresses = new CAddressVector(m_wndTextBoxAddress.Text.Trim());
        m_filter.UseMainAddressOnly = !m_wndCheckAllAddresses.Checked;
    }

    private void UpdateControlsState(object sender, EventArgs e) {
        m_wndButtonOK.Enabled = m_wndTextBoxAddress.Text.Trim().Length > 0;
    }

    private void InitializeComponent() {
        m_wndTextBoxAddress = new TextBox();
        m_wndCheckAllAddresses = new CheckBox();
        m_wndButtonCancel = new Button();
        m_wndButtonOK = new Button();
        Label label1 = new Label();
        Label label2 = new Label();
        Label label3 = new Label();
        SuspendLayout();
        //
        // label1
        //
        label1.BackColor = Color.WhiteSmoke;
        label1.Dock = DockStyle.Top;
        label1.Padding = new Padding(8);
        label1.Size = new Size(403, 56);
        label1.Text = "Enter one or multiple SMTP addresses separated by semicolons. The addresses may contain an asterisk (*), which substitutes any sequence of characters in the address.";
        //
        // label2
        //
        label2.AutoSize = true;
        label2.Location = new Point(12, 68);
        label2.Text = "List of addresses:";
        //
        // m_wndTextBoxAddress
        //
        m_wndTextBoxAddress.Location = new Point(12, 84);
        m_wndTextBoxAddress.Name = "m_wndTextBoxAddress";
        m_wndTextBoxAddress.Size = new Size(377, 21);
        m_wndTextBoxAddress.TabIndex = 0;
        m_wndTextBoxAddress.TextChanged += new EventHandler(UpdateControlsState);
        //
        // label3
        //
        label3.AutoSize = true;
        label3.Location = new Point(12, 108);
        label3.Text = "Example: info@company.example; *@company.example";
        //
        // m_wndCheckAllAddresses
        //
        m_wndCheckAllAddresses.AutoSize = true;
        m_wndCheckAllAddresses.Location = new Point(12, 130);
        m_wndCheckAllAddresses.Name = "m_wndCheckAllAddresses";
        m_wndCheckAllAddresses.TabIndex = 1;
        m_wndCheckAllAddresses.Text = "Compare all the sender's addresses, not only the main one";
        //
        // m_wndButtonOK
        //
        m_wndButtonOK.DialogResult = DialogResult.OK;
        m_wndButtonOK.Location = new Point(231, 160);
        m_wndButtonOK.Name = "m_wndButtonOK";
        m_wndButtonOK.Size = new Size(75, 23);
        m_wndButtonOK.TabIndex = 2;
        m_wndButtonOK.Text = "OK";
        m_wndButtonOK.Click += new EventHandler(m_wndButtonOK_Click);
        //
        // m_wndButtonCancel
        //
        m_wndButtonCancel.DialogResult = DialogResult.Cancel;
        m_wndButtonCancel.Location = new Point(313, 160);
        m_wndButtonCancel.Name = "m_wndButtonCancel";
        m_wndButtonCancel.Size = new Size(75, 23);
        m_wndButtonCancel.TabIndex = 3;
        m_wndButtonCancel.Text = "Cancel";
        //
        // DlgUserFilterSmtpAddress
        //
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        AcceptButton = m_wndButtonOK;
        CancelButton = m_wndButtonCancel;
        ClientSize = new Size(403, 195);
        Controls.AddRange(new Control[] { m_wndCheckAllAddresses, label3, m_wndTextBoxAddress, label2, label1, m_wndButtonOK, m_wndButtonCancel });
        Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DlgUserFilterSmtpAddress";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "E-mail Addresses";
        ResumeLayout(false);
        PerformLayout();
    }
}
}
