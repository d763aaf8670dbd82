/*
 * Shows an exception in a modal window: its message in a label, and its full text with type, stack
 * trace and inner exceptions in a read-only box. Show creates, runs and disposes the window in one
 * call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator
{
    /// <summary>
    /// Reports an unexpected error: its message, and the details to copy into a support request.
    /// </summary>
    public class DlgErrorReport : Form
    {
        private Label m_wndMessage;
        private TextBox m_wndDetails;
        private Button m_wndButtonOK;

        public DlgErrorReport(Exception ex)
        {
            InitializeComponent();
            m_wndMessage.Text = ex.Message;
            m_wndDetails.Text = ex.ToString();
        }

        public static void Show(Exception ex)
        {
            using (DlgErrorReport dlg = new DlgErrorReport(ex))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// OK is both AcceptButton and CancelButton, so Enter and Esc both close the window.
        /// </summary>
        private void InitializeComponent()
        {
            m_wndMessage = new Label();
            m_wndDetails = new TextBox();
            m_wndButtonOK = new Button();
            Label label1 = new Label();
            SuspendLayout();
            m_wndMessage.Location = new Point(12, 12);
            m_wndMessage.Size = new Size(456, 40);
            label1.AutoSize = true;
            label1.Location = new Point(12, 58);
            label1.Text = "Details:";
            m_wndDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_wndDetails.Location = new Point(12, 74);
            m_wndDetails.Multiline = true;
            m_wndDetails.ReadOnly = true;
            m_wndDetails.ScrollBars = ScrollBars.Both;
            m_wndDetails.Size = new Size(456, 150);
            m_wndDetails.WordWrap = false;
            m_wndButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_wndButtonOK.DialogResult = DialogResult.OK;
            m_wndButtonOK.Location = new Point(393, 232);
            m_wndButtonOK.Size = new Size(75, 23);
            m_wndButtonOK.Text = "OK";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AcceptButton = m_wndButtonOK;
            CancelButton = m_wndButtonOK;
            ClientSize = new Size(480, 267);
            Controls.AddRange(new Control[] { m_wndMessage, label1, m_wndDetails, m_wndButtonOK });
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = CProductConfig.ProductName + " - Error";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
