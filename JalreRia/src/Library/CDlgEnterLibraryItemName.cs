/*
 * Builds a modal dialog that asks for a library item's name. Its OK button has no DialogResult, so
 * clicks go to OnOk, which sets DialogResult.OK only when the trimmed name is non-empty and is
 * either new or approved for replacement. The caller puts the existing names in NamesList and
 * reads ItemName afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JalreRia.Common;

namespace JalreRia.Library
{
    /// <summary>
    /// Asks for a library item's name. An empty name is not taken; a name already in NamesList
    /// (case ignored) is taken only when the user agrees to replace that item.
    /// </summary>
    public class CDlgEnterLibraryItemName : Form
    {
        private readonly TextBox m_wndName = new TextBox();

        public CDlgEnterLibraryItemName(IEditorStartupConfigUrls urls) : this("", urls)
        {
        }

        public CDlgEnterLibraryItemName(string strName, IEditorStartupConfigUrls urls)
        {
            Text = "Export to library";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 100);
            Label label = new Label { Text = "Name of the library item:", AutoSize = true, Location = new Point(12, 12) };
            m_wndName.SetBounds(12, 32, 336, 20);
            m_wndName.Text = strName;
            // Because the button has no DialogResult, a failed check leaves the dialog open so the
            // user can edit the name.
            Button ok = new Button { Text = "OK" };
            ok.SetBounds(192, 66, 75, 25);
            ok.Click += delegate { OnOk(); };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(273, 66, 75, 25);
            Controls.AddRange(new Control[] { label, m_wndName, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            // The default empty list lets OnOk run even when the caller never sets NamesList.
            NamesList = new List<string>();
        }

        public List<string> NamesList { get; set; }

        public string ItemName
        {
            // The text is trimmed, so "  Sig " counts as "Sig" and a name of only spaces counts as
            // empty.
            get { return m_wndName.Text.Trim(); }
            set { m_wndName.Text = value; }
        }

        private void OnOk()
        {
            if (ItemName.Length == 0)
            {
                MessageBox.Show(this, "Enter a name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // The match ignores case, so "sig" matches "Sig"; answering No to the replace question
            // keeps the dialog open.
            if (NamesList.Exists(name => string.Compare(name, ItemName, true) == 0)
                && MessageBox.Show(this, "An item with this name is already in the library. Do you want to replace it?", Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // Setting DialogResult on a modal form closes it and returns OK from ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
