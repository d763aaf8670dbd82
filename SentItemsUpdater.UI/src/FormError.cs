using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SentItemsUpdater.UI
{
    /// <summary>
    /// Shows every step of a failed install or uninstall with its status and its manual script
    /// (ManualStep), the first error above them. With AllowRetry it offers a retry of the failed
    /// and skipped steps: FailedScript then marks them and the dialog closes with Retry.
    /// </summary>
    public class FormError : Form
    {
        private Label lError;
        private Panel panelSteps;
        private Button btRetry;
        private Button btClose;

        public FormError()
        {
            InitializeComponent();
        }

        public bool AllowRetry { get; set; }

        /// <summary>The steps to run again, set when the dialog closes with Retry.</summary>
        public CFailedScript FailedScript { get; private set; }

        private List<CInstallSentItemsUpdaterStep> m_steps;

        public DialogResult ShowDialog(CInstallSentItemsUpdater install)
        {
            m_steps = install.Steps ?? new List<CInstallSentItemsUpdaterStep>();
            btRetry.Visible = AllowRetry;
            lError.Text = "Setup could not finish. Run the scripts of the failed steps in the Exchange Management Shell, then the ones after them.";
            foreach (CInstallSentItemsUpdaterStep step in m_steps)
            {
                if (step.Status == Status.ERROR)
                {
                    lError.Text = string.Format("{0} failed: {1}", step.Title, step.Error);
                    break;
                }
            }
            if (m_steps.Count == 0)
                lError.Text = "Setup could not prepare its steps; the setup log tells why: " + Support.CLogFiles.LogFilePath;
            // Docked controls stack from the last added, so the steps go in from the last one.
            for (int i = m_steps.Count - 1; i >= 0; i--)
                panelSteps.Controls.Add(new ManualStep(m_steps[i], i + 1));
            return ShowDialog();
        }

        private void btRetry_Click(object sender, EventArgs e)
        {
            bool[] failed = new bool[6];
            for (int i = 0; i < m_steps.Count && i < failed.Length; i++)
                failed[i] = m_steps[i].Status != Status.OK;
            FailedScript = new CFailedScript(failed[0], failed[1], failed[2], failed[3], failed[4], failed[5]);
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void InitializeComponent()
        {
            GradientPanel panelTop = new GradientPanel();
            PictureBox pbError = new PictureBox();
            Panel panelButtons = new Panel();
            lError = new Label();
            panelSteps = new Panel();
            btRetry = new Button();
            btClose = new Button();
            SuspendLayout();

            panelTop.BackColor = Color.White;
            panelTop.PageStartColor = Color.FromArgb(206, 206, 206);
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 64;
            panelTop.Controls.Add(lError);
            panelTop.Controls.Add(pbError);
            pbError.BackColor = Color.Transparent;
            pbError.Image = Properties.Resources.Cancel_48x48;
            pbError.Location = new Point(12, 8);
            pbError.Size = new Size(48, 48);
            lError.BackColor = Color.Transparent;
            lError.ForeColor = Color.Red;
            lError.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            lError.Location = new Point(70, 8);
            lError.Size = new Size(760, 50);

            panelSteps.AutoScroll = true;
            panelSteps.BackColor = Color.White;
            panelSteps.Dock = DockStyle.Fill;

            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Height = 44;
            panelButtons.Controls.Add(btRetry);
            panelButtons.Controls.Add(btClose);
            btRetry.Location = new Point(664, 9);
            btRetry.Size = new Size(78, 26);
            btRetry.Text = "Retry";
            btRetry.Click += new EventHandler(btRetry_Click);
            btClose.Location = new Point(750, 9);
            btClose.Size = new Size(78, 26);
            btClose.Text = "Close";
            btClose.DialogResult = DialogResult.Cancel;

            CancelButton = btClose;
            ClientSize = new Size(840, 600);
            Controls.Add(panelSteps);
            Controls.Add(panelButtons);
            Controls.Add(panelTop);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CalneLia Sent Items Update";
            ResumeLayout(false);
        }
    }
}
