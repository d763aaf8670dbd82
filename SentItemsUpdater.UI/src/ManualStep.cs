/*
 * Builds one installation-step row: the constructor fills the title and script text from a
 * CInstallSentItemsUpdaterStep and picks the initial layout from its Status. The isScriptOpen flag
 * records whether the script area is shown; ShowScript reads it to choose between collapsing and
 * expanding, then flips it. The arrow button and double-clicks on the header panels all go through
 * ShowScript. The copy button and context menu both put the script on the clipboard with CRLF line
 * endings.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SentItemsUpdater.UI
{
    public partial class ManualStep : UserControl
    {
        /// <summary>
        /// Must match the visible layout, because ShowScript collapses when true and expands when
        /// false.
        /// </summary>
        bool isScriptOpen = false;
        public ManualStep(CInstallSentItemsUpdaterStep step, int index)
        {
            InitializeComponent();
            this.Dock = DockStyle.Top;
            // For example, index 3 and Title "Mailbox" give "3. Mailbox".
            lTitle.Text = string.Format("{0}. {1}", index, step.Title );
            tbScript.Text = step.PowerShellManualInstallScript;

            //<OK, ERROR, WARNING>
            switch (step.Status)
            {
                // OK starts collapsed with the script heights set to 0, the control at 86 and the
                // copy button hidden; ERROR and WARNING keep the designer's full 260 height and
                // mark the script open, so their first toggle collapses.
                case Status.OK:
                    pbStatus.Image = Properties.Resources.ok_26x26;
                    lTitleStatus.Text = "Successful - no action required";
                    lTitleStatus.ForeColor = Color.FromArgb(58, 152, 5) ;
                    btCopyClipboard.Visible = false;
                    isScriptOpen = false;
                    panelBottom.Height = 50;
                    panelScript.Height = 0;
                    tbScript.Height = 0;
                    this.Height = 86;
                    btShowScript.Image = SentItemsUpdater.UI.Properties.Resources.down_22x22;
                    break;
                case Status.ERROR:
                    pbStatus.Image = Properties.Resources.error_26x26;
                    lTitleStatus.Text = "Failed - manual script execution required";
                    lTitleStatus.ForeColor = Color.Red;
                    btShowScript.Image = SentItemsUpdater.UI.Properties.Resources.up_26x26;
                    isScriptOpen = true;
                    break;
                case Status.WARNING:
                    pbStatus.Image = Properties.Resources.warning_26x26;
                    lTitleStatus.Text = "Warning - not installed";
                    lTitleStatus.ForeColor = Color.FromArgb(238, 188, 00);
                    btShowScript.Image = SentItemsUpdater.UI.Properties.Resources.up_26x26;
                    isScriptOpen = true;
                    break;
            }
            //</OK, ERROR, WARNING>
        }

        private void btCopyClipboard_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on a null or empty string, so an empty script copies
            // nothing.
            if (!string.IsNullOrEmpty(tbScript.Text))
            {
                StringBuilder builder = new StringBuilder(tbScript.Text);
                // Turns each LF into CRLF; i++ after the insert lands on the '\n', and ++i then
                // moves past it, so "a\nb" becomes "a\r\nb" without looping on the same '\n'.
                for (int i = 0; i < builder.Length; ++i)
                {
                    if (builder[i] == '\n')
                        builder.Insert(i++, '\r');
                }
                System.Windows.Forms.Clipboard.SetText(builder.ToString() );
            }
            // Moves focus off the button to the parent container.
            this.Parent.Select();
        }

        private void ManualStep_Load(object sender, EventArgs e)
        {
            // A new ToolTip is created on each Load and attaches text to both header buttons.
            ToolTip toolTip1 = new ToolTip();

            // Set up the ToolTip text for the buttons.
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;
            toolTip1.SetToolTip(this.btCopyClipboard, "Copy to clipboard");
            toolTip1.SetToolTip(this.btShowScript, "expand/collapse description");
        }

        private void btShowScript_Click(object sender, EventArgs e)
        {
            ShowScript(); 
        }

        /// <summary>
        /// Does the same LF-to-CRLF copy as the copy button but leaves focus where it is.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(tbScript.Text))
            {
                StringBuilder builder = new StringBuilder(tbScript.Text);
                for (int i = 0; i < builder.Length; ++i)
                {
                    if (builder[i] == '\n')
                        builder.Insert(i++, '\r');
                }
                System.Windows.Forms.Clipboard.SetText(builder.ToString());
            }
        }

        private void ShowScript()
        {
            if (isScriptOpen)
            {
                btCopyClipboard.Visible = false;
                // The collapsed sizes here, 65 and 90, differ from the 50 and 86 the constructor
                // uses for OK.
                panelBottom.Height = 65;
                panelScript.Visible = false;
                tbScript.Visible = false;
                this.Height = 90;
                btShowScript.Image = SentItemsUpdater.UI.Properties.Resources.down_22x22;
            }
            else
            {
                btCopyClipboard.Visible = true;
                panelScript.Visible = true;
                tbScript.Visible = true;
                panelBottom.Height = 228;
                this.Height = 260;
                btShowScript.Image = SentItemsUpdater.UI.Properties.Resources.up_26x26;
            }
            // Flipped only after the layout change, so the flag describes the state just shown.
            isScriptOpen = !isScriptOpen;
            this.Parent.Select();
        }

        /// <summary>
        /// Double-clicking any of the three header panels toggles the script like the arrow button.
        /// </summary>
        private void panelGradien_DoubleClick(object sender, EventArgs e)
        {
            ShowScript(); 
        }

        private void pTitleLeft_DoubleClick(object sender, EventArgs e)
        {
            ShowScript(); 
        }

        private void panel3_DoubleClick(object sender, EventArgs e)
        {
            ShowScript(); 
        }

        private void label1_Click(object sender, EventArgs e)
        {

        } 
    }
}
