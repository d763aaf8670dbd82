/*
 * Shows fixed quick-start steps in a tool window that hides rather than closes, and keeps the
 * user's "don't show" choice in the registry. OnLoad reads the choice, and every change of the box
 * writes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator
{
    /// <summary>
    /// Modeless quick-start window. Closing only hides it, so the main window can show the same
    /// instance again. The "don't show" choice is stored as DontShowQuickStartWindow under the
    /// product's registry key, which the main window reads at start.
    /// </summary>
    public class DlgQuickStart : Form
    {
        private CheckBox m_wndCheckDontShow;

        public DlgQuickStart()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(CProductConfig.RegistryPath))
            {
                // A missing key leaves the box unchecked; the value is kept as the text "True" or
                // "False", which Convert.ToBoolean parses back.
                if (regKey != null)
                    m_wndCheckDontShow.Checked = Convert.ToBoolean(regKey.GetValue("DontShowQuickStartWindow", false));
            }
        }

        private void m_wndCheckDontShow_CheckedChanged(object sender, EventArgs e)
        {
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(CProductConfig.RegistryPath))
            {
                regKey.SetValue("DontShowQuickStartWindow", m_wndCheckDontShow.Checked.ToString());
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only a close by the user becomes a hide; other reasons, such as the application
            // exiting, close the window.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void InitializeComponent()
        {
            Label labelSteps = new Label();
            Button buttonClose = new Button();
            m_wndCheckDontShow = new CheckBox();
            SuspendLayout();
            labelSteps.Location = new Point(15, 15);
            labelSteps.Size = new Size(390, 170);
            labelSteps.Text =
                "1. Add a rule: Rule > Add, and choose who sends and who receives the messages that get a disclaimer.\n\n" +
                "2. Give the rule its templates: on the Templates page, click Edit to write the disclaimer in the HTML and plain text formats.\n\n" +
                "3. Test the rule: Tools > Test, enter a sender and recipients and see which rules apply.\n\n" +
                "4. Save: File > Save. The transport agent uses the saved rules for the next messages.";
            m_wndCheckDontShow.AutoSize = true;
            m_wndCheckDontShow.Location = new Point(15, 197);
            m_wndCheckDontShow.Name = "m_wndCheckDontShow";
            m_wndCheckDontShow.Text = "&Don't show this window at start";
            m_wndCheckDontShow.CheckedChanged += new EventHandler(m_wndCheckDontShow_CheckedChanged);
            buttonClose.Location = new Point(330, 193);
            buttonClose.Size = new Size(75, 23);
            buttonClose.Text = "Close";
            buttonClose.Click += delegate { Hide(); };
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonClose;
            ClientSize = new Size(420, 228);
            Controls.AddRange(new Control[] { labelSteps, m_wndCheckDontShow, buttonClose });
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Quick Start";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
