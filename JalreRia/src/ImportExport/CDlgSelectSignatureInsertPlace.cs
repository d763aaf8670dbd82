/*
 * Builds a modal dialog with four radio buttons whose Tags hold SignaturePart values, with Bottom
 * selected at first. The caller sets EnableLeftRight before showing it and reads SelectedPlace
 * once OK is chosen.
 */
using System.Drawing;
using System.Windows.Forms;
using JalreRia.Common;

namespace JalreRia.ImportExport
{
    /// <summary>
    /// Asks which part an imported signature goes into; left and right only where EnableLeftRight
    /// (HTML).
    /// </summary>
    public class CDlgSelectSignatureInsertPlace : Form
    {
        /// <summary>
        /// SelectedPlace reads the boxed SignaturePart back from Tag; all four buttons sit in the
        /// same container, so checking one unchecks the others.
        /// </summary>
        private readonly RadioButton m_wndTop = new RadioButton { Text = "Top", Tag = SignaturePart.Top };
        private readonly RadioButton m_wndBottom = new RadioButton { Text = "Bottom", Tag = SignaturePart.Bottom, Checked = true };
        private readonly RadioButton m_wndLeft = new RadioButton { Text = "Left", Tag = SignaturePart.Left };
        private readonly RadioButton m_wndRight = new RadioButton { Text = "Right", Tag = SignaturePart.Right };

        public CDlgSelectSignatureInsertPlace()
        {
            Text = "Insert signature";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 170);
            Label label = new Label { Text = "Put the signature into the part:", AutoSize = true, Location = new Point(12, 12) };
            int y = 36;
            // Stacks the buttons 22 pixels apart from y = 36, so Top is at 36, Bottom at 58, Left
            // at 80 and Right at 102.
            foreach (RadioButton button in new[] { m_wndTop, m_wndBottom, m_wndLeft, m_wndRight })
            {
                button.SetBounds(24, y, 200, 20);
                y += 22;
            }
            // OK and Cancel carry a DialogResult, so clicking either closes the modal dialog with
            // that result.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(92, 136, 75, 25);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(173, 136, 75, 25);
            Controls.AddRange(new Control[] { label, m_wndTop, m_wndBottom, m_wndLeft, m_wndRight, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public bool EnableLeftRight
        {
            // Left and Right are always set together, so reading Left alone stands for both.
            get { return m_wndLeft.Enabled; }
            set
            {
                m_wndLeft.Enabled = m_wndRight.Enabled = value;
                // A disabled radio button can stay checked, so the selection moves to Bottom: with
                // Left checked, setting false makes SelectedPlace return Bottom.
                if (!value && (m_wndLeft.Checked || m_wndRight.Checked)) m_wndBottom.Checked = true;
            }
        }

        public SignaturePart SelectedPlace
        {
            get
            {
                foreach (RadioButton button in new[] { m_wndTop, m_wndBottom, m_wndLeft, m_wndRight })
                {
                    if (button.Checked) return (SignaturePart)button.Tag;
                }
                // Falls back to Bottom when no button is checked.
                return SignaturePart.Bottom;
            }
        }
    }
}
