/*
 * Packs the log folder's files into a fresh archive in its own temporary folder, then either
 * starts a mail message naming the archive and opens its folder, or copies it to a path the user
 * picks. Both buttons pack anew on each click, so the archive holds the logs as they are at that
 * moment. Any failure is shown as a warning and leaves the info text unchanged.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using ExchangeRulesLib;
using ExchangeRulesClientSupport;

namespace ExchangeRulesAdministrator.LogFiles
{
    /// <summary>
    /// Packs the log files into CProductConfig.LogFilesZipName and hands the archive to the
    /// user's mail program, or saves it where the user chooses.
    /// </summary>
    public class DlgSendLogs : Form
    {
        private Label m_wndInfo;

        public DlgSendLogs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Packs every file of the logs folder into a new archive in a temporary folder and
        /// returns its path.
        /// </summary>
        public static string PackLogs(string strLogsFolder)
        {
            // A new GUID folder per call lets the fixed archive name repeat without clashing with
            // an earlier archive.
            string strZipDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(strZipDir);
            string strZipPath = Path.Combine(strZipDir, CProductConfig.LogFilesZipName);
            // The archive is complete only once this block disposes it, so the path is returned
            // after the block.
            using (ZipArchive zip = ZipFile.Open(strZipPath, ZipArchiveMode.Create))
            {
                // Only files directly in the folder are packed, each under its bare file name.
                foreach (string strFile in Directory.GetFiles(strLogsFolder))
                {
                    // The agent may be writing the file, so it is read shared.
                    using (FileStream input = new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (Stream output = zip.CreateEntry(Path.GetFileName(strFile)).Open())
                    {
                        input.CopyTo(output);
                    }
                }
            }
            return strZipPath;
        }

        private void m_wndButtonEmail_Click(object sender, EventArgs e)
        {
            try
            {
                string strZipPath = PackLogs(new CLogFilesSupport().LogsFolderPath());
                // A mail link cannot carry an attachment: the message names the archive, and its
                // folder is opened so it can be attached.
                Process.Start(string.Format("mailto:?subject={0}&body={1}",
                    Uri.EscapeDataString(CProductConfig.ProductName + " log files"),
                    Uri.EscapeDataString("Please find the log files attached: " + strZipPath)));
                // Reached only if the mail link started; an exception from either Process.Start
                // skips the info text.
                Process.Start(Path.GetDirectoryName(strZipPath));
                m_wndInfo.Text = "The log files are packed in " + strZipPath;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to send logs.\n" + ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void m_wndButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = CProductConfig.LogFilesZipName;
                dlg.Filter = "ZIP archives (*.zip)|*.zip";
                // The location is chosen before packing, so cancelling packs nothing.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                string strZipPath = PackLogs(new CLogFilesSupport().LogsFolderPath());
                // Overwriting is allowed because the save dialog has already asked about an
                // existing file.
                File.Copy(strZipPath, dlg.FileName, true);
                m_wndInfo.Text = "The log files are saved in " + dlg.FileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to save logs.\n" + ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void InitializeComponent()
        {
            m_wndInfo = new Label();
            Button buttonEmail = new Button();
            Button buttonSave = new Button();
            Button buttonClose = new Button();
            SuspendLayout();
            m_wndInfo.Location = new Point(12, 12);
            m_wndInfo.Size = new Size(376, 60);
            m_wndInfo.Text = "The log files are packed into one archive, which you can send to the support by e-mail or save.";
            buttonEmail.Location = new Point(12, 84);
            buttonEmail.Size = new Size(120, 23);
            buttonEmail.Text = "Send by &e-mail...";
            buttonEmail.Click += new EventHandler(m_wndButtonEmail_Click);
            buttonSave.Location = new Point(138, 84);
            buttonSave.Size = new Size(120, 23);
            buttonSave.Text = "&Save as...";
            buttonSave.Click += new EventHandler(m_wndButtonSave_Click);
            buttonClose.DialogResult = DialogResult.OK;
            buttonClose.Location = new Point(313, 84);
            buttonClose.Size = new Size(75, 23);
            buttonClose.Text = "Close";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonClose;
            ClientSize = new Size(400, 119);
            Controls.AddRange(new Control[] { m_wndInfo, buttonEmail, buttonSave, buttonClose });
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Send Log Files";
            ResumeLayout(false);
        }
    }
}
