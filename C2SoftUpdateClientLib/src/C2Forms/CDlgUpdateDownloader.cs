/*
 * Downloads one update package with a progress bar and then installs it through
 * IMsiPackageInstaller. The download starts when the form is shown. It goes asynchronously through
 * a WebClient into the temp folder. Progress events fill the bar and the status label. The
 * completion handler picks the install call by the file's extension. Success sets DialogResult to
 * OK, which closes the modal form. A failure leaves the form open with its button relabelled
 * Close, and closing the form while the download is busy cancels it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using C2Common.LogFile;
using C2SoftUpdateClientLib;

namespace C2WinControls.C2Forms
{
    /// <summary>
    /// Downloads an update package with a progress bar and installs it: a patch (.msp), a product
    /// package (.msi) or another update. Closes with OK once the update is installed.
    /// </summary>
    public class CDlgUpdateDownloader : Form
    {
        /// <summary>
        /// The package's address; the last segment of its path also names the local file.
        /// </summary>
        private string m_strUrl;
        /// <summary>
        /// Set in OnShown; it is the temp-folder file the download writes and the installer reads.
        /// </summary>
        private string m_strPackagePath;
        private IMsiPackageInstaller m_installer;
        private C2LogFileManaged m_logFile;
        /// <summary>
        /// Null until OnShown, which is why OnFormClosing checks it before cancelling.
        /// </summary>
        private WebClient m_client;

        private Label m_lblTitle;
        private ProgressBar m_progress;
        private Label m_lblStatus;
        private Button m_btnCancel;

        /// <summary>
        /// Only stores its arguments and sets the captions; nothing is downloaded until the form is
        /// shown.
        /// </summary>
        public CDlgUpdateDownloader( string strUrl, IMsiPackageInstaller installer, string strProductName, C2LogFileManaged logFile )
        {
            m_strUrl = strUrl;
            m_installer = installer;
            m_logFile = logFile;
            InitializeComponent();
            Text = String.Format( "{0} Update", strProductName );
            m_lblTitle.Text = String.Format( "Downloading the update of {0}...", strProductName );
        }

        protected override void OnShown( EventArgs e )
        {
            base.OnShown( e );
            // For example, a URL ending in "/dl/Product.msp?x=1" has the LocalPath
            // "/dl/Product.msp", so the package is saved as "Product.msp" in the temp folder and
            // the query is dropped.
            m_strPackagePath = Path.Combine( Path.GetTempPath(), Path.GetFileName( new Uri( m_strUrl ).LocalPath ) );
            m_logFile.LogInfoMessage( String.Format( "Downloading update from {0}.", m_strUrl ) );
            m_client = new WebClient();
            // Under WinForms, WebClient raises these events through the UI thread's
            // synchronization context, so the handlers may touch controls directly. Both are
            // attached before the download starts.
            m_client.DownloadProgressChanged += OnDownloadProgressChanged;
            m_client.DownloadFileCompleted += OnDownloadFileCompleted;
            m_client.DownloadFileAsync( new Uri( m_strUrl ), m_strPackagePath );
        }

        /// <summary>
        /// Closing while the download is busy cancels it. The completion event then arrives with
        /// Cancelled set and only logs.
        /// </summary>
        protected override void OnFormClosing( FormClosingEventArgs e )
        {
            if ( null != m_client && m_client.IsBusy )
            {
                m_client.CancelAsync();
            }
            base.OnFormClosing( e );
        }

        private void OnDownloadProgressChanged( object sender, DownloadProgressChangedEventArgs e )
        {
            // ProgressPercentage runs from 0 to 100, which matches the bar's default Maximum of
            // 100. The sizes use integer division, so 1,536,000 bytes show as "1,500" KB, with N0
            // adding the group separators.
            m_progress.Value = e.ProgressPercentage;
            m_lblStatus.Text = String.Format( "{0:N0} of {1:N0} KB", e.BytesReceived / 1024, e.TotalBytesToReceive / 1024 );
        }

        private void OnDownloadFileCompleted( object sender, AsyncCompletedEventArgs e )
        {
            // On a cancel the form is already closing, so no control is updated.
            if ( e.Cancelled )
            {
                m_logFile.LogInfoMessage( "Update download cancelled." );
                return;
            }
            // A failed download keeps the form open. The renamed button still carries
            // DialogResult.Cancel, so it closes the form.
            if ( null != e.Error )
            {
                m_logFile.LogInfoMessage( String.Format( "Update download failed: {0}", e.Error.Message ) );
                m_lblStatus.Text = "The download failed.";
                m_btnCancel.Text = "Close";
                return;
            }
            // The label is repainted now because the installation below runs on the UI thread and
            // blocks painting until it returns.
            m_progress.Value = m_progress.Maximum;
            m_lblStatus.Text = "Installing the update...";
            m_lblStatus.Refresh();
            m_logFile.LogInfoMessage( String.Format( "Update downloaded to {0}. Installing.", m_strPackagePath ) );
            try
            {
                // The extension is lowercased first, so "Update.MSP" gives ".msp" and goes to
                // InstallPatch; any other extension, or none, goes to InstallUnknownUpdate.
                switch ( Path.GetExtension( m_strPackagePath ).ToLowerInvariant() )
                {
                    case ".msp":
                        m_installer.InstallPatch( m_strPackagePath );
                        break;
                    case ".msi":
                        m_installer.InstallProduct( m_strPackagePath );
                        break;
                    default:
                        m_installer.InstallUnknownUpdate( m_strPackagePath );
                        break;
                }
            }
            catch ( Exception ex )
            {
                // Any exception from the installer is logged and shown in the label, and the form
                // stays open as it does for a failed download.
                m_logFile.LogInfoMessage( String.Format( "Update installation failed: {0}", ex.Message ) );
                m_lblStatus.Text = "The installation failed.";
                m_btnCancel.Text = "Close";
                return;
            }
            m_logFile.LogInfoMessage( "Update installed." );
            // Setting DialogResult on a modal form closes it, and the caller reads OK as
            // "installed".
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The Cancel button is also the form's CancelButton, so Esc closes it with
        /// DialogResult.Cancel, and this goes through OnFormClosing's cancelling of the download.
        /// </summary>
        private void InitializeComponent()
        {
            m_lblTitle = new Label();
            m_progress = new ProgressBar();
            m_lblStatus = new Label();
            m_btnCancel = new Button();
            SuspendLayout();
            // m_lblTitle
            m_lblTitle.BackColor = Color.Transparent;
            m_lblTitle.Font = new Font( "Microsoft Sans Serif", 10F, FontStyle.Bold );
            m_lblTitle.Location = new Point( 12, 16 );
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size( 396, 30 );
            // m_progress
            m_progress.Location = new Point( 12, 54 );
            m_progress.Name = "m_progress";
            m_progress.Size = new Size( 396, 20 );
            // m_lblStatus
            m_lblStatus.BackColor = Color.Transparent;
            m_lblStatus.Location = new Point( 12, 80 );
            m_lblStatus.Name = "m_lblStatus";
            m_lblStatus.Size = new Size( 396, 18 );
            // m_btnCancel
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.Location = new Point( 328, 106 );
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Size = new Size( 80, 24 );
            m_btnCancel.Text = "Cancel";
            // CDlgUpdateDownloader
            BackgroundImage = C2SoftUpdateClientLib.Properties.Resources.DownloaderBackground;
            CancelButton = m_btnCancel;
            ClientSize = new Size( 420, 140 );
            Controls.Add( m_lblTitle );
            Controls.Add( m_progress );
            Controls.Add( m_lblStatus );
            Controls.Add( m_btnCancel );
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CDlgUpdateDownloader";
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout( false );
        }
    }
}
