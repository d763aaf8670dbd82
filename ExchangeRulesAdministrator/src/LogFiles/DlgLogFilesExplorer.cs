/*
 * Lists a folder's files by last write time, newest first, and shows the chosen file's text.
 * Loading fills the list and selects the first item, whose selection event reads that file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ExchangeRulesAdministrator.LogFiles
{
    /// <summary>
    /// Lists the files of Directory, newest first, and shows the chosen one. Set Directory before
    /// the dialog loads.
    /// </summary>
    public class DlgLogFilesExplorer : Form
    {
        private ListBox m_wndFiles;
        private TextBox m_wndContent;

        public DirectoryInfo Directory { get; set; }

        public DlgLogFilesExplorer()
        {
            InitializeComponent();
        }

        private void This_Load(object sender, EventArgs e)
        {
            // Directory here is the property, not System.IO.Directory; the title shows the path
            // even when the folder is missing and the list stays empty.
            Text = "Log Files - " + Directory.FullName;
            if (!Directory.Exists)
                return;
            FileInfo[] files = Directory.GetFiles();
            // Comparing b to a reverses the order: a file written at 10:00 sorts before one
            // written at 09:00.
            Array.Sort(files, delegate(FileInfo a, FileInfo b) { return b.LastWriteTime.CompareTo(a.LastWriteTime); });
            m_wndFiles.DisplayMember = "Name";
            m_wndFiles.Items.AddRange(files);
            if (m_wndFiles.Items.Count > 0)
                m_wndFiles.SelectedIndex = 0;
        }

        private void m_wndFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            FileInfo file = m_wndFiles.SelectedItem as FileInfo;
            if (file == null)
                return;
            // The agent may be writing the file, so it is opened for shared reading.
            using (StreamReader reader = new StreamReader(new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // The file is read again on each selection, so the view shows its current
                // contents.
                m_wndContent.Text = reader.ReadToEnd();
            }
        }

        private void InitializeComponent()
        {
            m_wndFiles = new ListBox();
            m_wndContent = new TextBox();
            Button buttonClose = new Button();
            SuspendLayout();
            m_wndFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            m_wndFiles.IntegralHeight = false;
            m_wndFiles.Location = new Point(8, 8);
            m_wndFiles.Name = "m_wndFiles";
            m_wndFiles.Size = new Size(200, 400);
            m_wndFiles.SelectedIndexChanged += new EventHandler(m_wndFiles_SelectedIndexChanged);
            m_wndContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_wndContent.BackColor = Color.White;
            m_wndContent.Font = new Font(FontFamily.GenericMonospace, 8.25F);
            m_wndContent.Location = new Point(216, 8);
            m_wndContent.Multiline = true;
            m_wndContent.Name = "m_wndContent";
            m_wndContent.ReadOnly = true;
            m_wndContent.ScrollBars = ScrollBars.Both;
            m_wndContent.Size = new Size(476, 400);
            m_wndContent.WordWrap = false;
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.OK;
            buttonClose.Location = new Point(617, 416);
            buttonClose.Size = new Size(75, 23);
            buttonClose.Text = "Close";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonClose;
            ClientSize = new Size(700, 448);
            Controls.AddRange(new Control[] { m_wndFiles, m_wndContent, buttonClose });
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(This_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
