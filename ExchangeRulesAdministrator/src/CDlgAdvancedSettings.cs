/*
 * Edits the SplitMessages flag on a clone of the advanced settings, and copies the checkbox into
 * Settings only when OK is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator
{
    /// <summary>
    /// The advanced settings. It works on a copy; after OK the caller reads Settings.
    /// </summary>
    public class CDlgAdvancedSettings : Form
    {
        private CheckBox m_wndCheckSplitMessages;
        private Button m_wndButtonOK;

        public CSettingsAdvanced Settings { get; private set; }

        public CDlgAdvancedSettings(CSettingsAdvanced settings)
        {
            InitializeComponent();
            // The dialog works on this clone, so closing with Cancel leaves the caller's object as
            // it was.
            Settings = settings.Clone();
            m_wndCheckSplitMessages.Checked = Settings.SplitMessages;
        }

        private void m_wndButtonOK_Click(object sender, EventArgs e)
        {
            // This runs before the form closes, because the OK button's DialogResult is OK.
            Settings.SplitMessages = m_wndCheckSplitMessages.Checked;
        }

        private void InitializeComponent()
        {
            m_wndCheckSplitMessages = new CheckBox();
            Label label1 = new Label();
            m_wndButtonOK = new Button();
            Button buttonCancel = new Button();
            SuspendLayout();
            m_wndCheckSplitMessages.AutoSize = true;
            m_wndCheckSplitMessages.Location = new Point(15, 15);
            m_wndCheckSplitMessages.Name = "m_wndCheckSplitMessages";
            m_wndCheckSplitMessages.Text = "&Split messages when recipients need different disclaimers";
            label1.Location = new Point(32, 38);
            label1.Size = new Size(330, 42);
            label1.Text = "A message whose recipients match different rules is sent as separate copies, each with the disclaimers of its recipients' rules.";
            m_wndButtonOK.DialogResult = DialogResult.OK;
            m_wndButtonOK.Location = new Point(206, 90);
            m_wndButtonOK.Size = new Size(75, 23);
            m_wndButtonOK.Text = "OK";
            m_wndButtonOK.Click += new EventHandler(m_wndButtonOK_Click);
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(287, 90);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = m_wndButtonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(374, 125);
            Controls.AddRange(new Control[] { m_wndCheckSplitMessages, label1, m_wndButtonOK, buttonCancel });
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Advanced Settings";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
