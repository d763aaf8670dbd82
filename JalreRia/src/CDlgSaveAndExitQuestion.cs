/*
 * Builds a fixed-size modal question dialog in code, with a message label and Yes, No and Help
 * buttons. Yes and No close the dialog and set the DialogResult that the caller gets back from
 * ShowDialog, while Help leaves the dialog open and launches the given URL through the shell.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace JalreRia
{
    /// <summary>
    /// Asks whether to go back and fill the empty templates (Yes) or close anyway (No); Help opens
    /// the page on converting templates.
    /// </summary>
    public class CDlgSaveAndExitQuestion : Form
    {
        public CDlgSaveAndExitQuestion(string strMessage, string strHelpUrl)
        {
            Text = Common.CDynamicTexts.Instance.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(440, 170);

            Label label = new Label();
            label.Text = strMessage;
            label.SetBounds(12, 12, 416, 110);
            Button yes = new Button { Text = "&Yes", DialogResult = DialogResult.Yes };
            yes.SetBounds(190, 132, 75, 25);
            Button no = new Button { Text = "&No", DialogResult = DialogResult.No };
            no.SetBounds(271, 132, 75, 25);
            // Help is disabled when no URL is given, so this handler never passes an empty string
            // to Process.Start.
            Button help = new Button { Text = "&Help", Enabled = !string.IsNullOrEmpty(strHelpUrl) };
            help.SetBounds(352, 132, 75, 25);
            help.Click += delegate
            {
                // A failure to launch is shown in an error dialog owned by this form instead of
                // escaping from the click handler.
                try { Process.Start(strHelpUrl); }
                catch (Exception ex) { C2WinControls.CDlgErrorReport.Show(ex, this); }
            };
            Controls.AddRange(new Control[] { label, yes, no, help });
            // Enter answers Yes; Esc and the close box answer No.
            AcceptButton = yes;
            CancelButton = no;
        }
    }
}
