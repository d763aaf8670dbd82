/*
 * Shows a new update's version and description and lets the user choose to install it, be reminded
 * after one of four delays, or skip it. The OK handler turns the radio buttons and the delay combo
 * into ClientAction and RemindIn, which the caller reads after the dialog closes with OK. After
 * Cancel the two properties keep their defaults, so only the DialogResult tells the two cases
 * apart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C2SoftUpdateClientLib;

namespace C2WinControls.C2Forms
{
    /// <summary>
    /// Tells about a new update of the product and asks what to do with it: install it now,
    /// be reminded later or skip this update.
    /// </summary>
    public class CDlgUpdateNotification : Form
    {
        /// <summary>
        /// The entries are in the same order as the combo's items: 1 hour, 4 hours, 1 day and 7
        /// days. So "tomorrow" (index 2) means 24 hours from now, not the next calendar day.
        /// </summary>
        private static readonly TimeSpan[] s_arrRemindSpans = { new TimeSpan( 1, 0, 0 ), new TimeSpan( 4, 0, 0 ), new TimeSpan( 1, 0, 0, 0 ), new TimeSpan( 7, 0, 0, 0 ) };

        /// <summary>
        /// The defaults are install and the first span; they stay in place if OK is never clicked.
        /// </summary>
        private CNewUpdateNotificationResponse.EnumActionTakenByClient m_clientAction = CNewUpdateNotificationResponse.EnumActionTakenByClient.actionInstallUpdates;
        private TimeSpan m_spanRemindIn = s_arrRemindSpans[0];

        private Panel m_panelTop;
        private Label m_lblTitle;
        private Label m_lblVersion;
        private TextBox m_txtDescription;
        private RadioButton m_rbInstall;
        private RadioButton m_rbRemind;
        private ComboBox m_cbRemindIn;
        private RadioButton m_rbSkip;
        private Panel m_panelBottom;
        private Button m_btnOK;
        private Button m_btnCancel;

        public CDlgUpdateNotification( CUpdateDescriptor desc, string strProductName )
        {
            InitializeComponent();
            Text = String.Format( "{0} Update", strProductName );
            m_lblTitle.Text = String.Format( "A new version of {0} is available.", strProductName );
            // A patch gets "(patch)" after its version, for example "Version 2.1 (patch)".
            m_lblVersion.Text = String.Format( desc.IsPatch ? "Version {0} (patch)" : "Version {0}", desc.TargetVersion );
            m_txtDescription.Text = desc.Description;
        }

        /// <summary>
        /// What the user chose: install, remind later or skip.
        /// </summary>
        public CNewUpdateNotificationResponse.EnumActionTakenByClient ClientAction
        {
            get { return m_clientAction; }
        }

        /// <summary>
        /// When to remind the user again, if he chose so.
        /// </summary>
        public TimeSpan RemindIn
        {
            get { return m_spanRemindIn; }
        }

        /// <summary>
        /// The combo is a DropDownList that starts at index 0, so SelectedIndex is always a valid
        /// index into s_arrRemindSpans. The span is read only for the remind choice, so RemindIn
        /// keeps its default otherwise.
        /// </summary>
        private void OnOK( object sender, EventArgs e )
        {
            if ( m_rbRemind.Checked )
            {
                m_clientAction = CNewUpdateNotificationResponse.EnumActionTakenByClient.actionRemindMeLater;
                m_spanRemindIn = s_arrRemindSpans[m_cbRemindIn.SelectedIndex];
            }
            else if ( m_rbSkip.Checked )
            {
                m_clientAction = CNewUpdateNotificationResponse.EnumActionTakenByClient.actionSkipThisUpdate;
            }
            else
            {
                m_clientAction = CNewUpdateNotificationResponse.EnumActionTakenByClient.actionInstallUpdates;
            }
            // The OK button has no DialogResult of its own, so the form closes only here, after
            // the choice is stored.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            m_panelTop = new Panel();
            m_lblTitle = new Label();
            m_lblVersion = new Label();
            m_txtDescription = new TextBox();
            m_rbInstall = new RadioButton();
            m_rbRemind = new RadioButton();
            m_cbRemindIn = new ComboBox();
            m_rbSkip = new RadioButton();
            m_panelBottom = new Panel();
            m_btnOK = new Button();
            m_btnCancel = new Button();
            m_panelTop.SuspendLayout();
            m_panelBottom.SuspendLayout();
            SuspendLayout();
            // m_panelTop
            m_panelTop.BackgroundImage = C2SoftUpdateClientLib.Properties.Resources.UpdateNotificationTopBackground;
            m_panelTop.Controls.Add( m_lblTitle );
            m_panelTop.Dock = DockStyle.Top;
            m_panelTop.Name = "m_panelTop";
            m_panelTop.Size = new Size( 460, 64 );
            // m_lblTitle
            m_lblTitle.BackColor = Color.Transparent;
            m_lblTitle.Font = new Font( "Microsoft Sans Serif", 10F, FontStyle.Bold );
            m_lblTitle.Location = new Point( 12, 12 );
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size( 436, 40 );
            m_lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // m_lblVersion
            m_lblVersion.Location = new Point( 12, 74 );
            m_lblVersion.Name = "m_lblVersion";
            m_lblVersion.Size = new Size( 436, 18 );
            // m_txtDescription
            m_txtDescription.Location = new Point( 12, 96 );
            m_txtDescription.Multiline = true;
            m_txtDescription.Name = "m_txtDescription";
            m_txtDescription.ReadOnly = true;
            m_txtDescription.ScrollBars = ScrollBars.Vertical;
            m_txtDescription.Size = new Size( 436, 80 );
            m_txtDescription.TabStop = false;
            // m_rbInstall
            m_rbInstall.Checked = true;
            m_rbInstall.Location = new Point( 12, 186 );
            m_rbInstall.Name = "m_rbInstall";
            m_rbInstall.Size = new Size( 300, 22 );
            m_rbInstall.Text = "Download and install the update now";
            // m_rbRemind
            m_rbRemind.Location = new Point( 12, 212 );
            m_rbRemind.Name = "m_rbRemind";
            m_rbRemind.Size = new Size( 130, 22 );
            m_rbRemind.Text = "Remind me later:";
            // m_cbRemindIn
            m_cbRemindIn.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cbRemindIn.Items.AddRange( new object[] { "in 1 hour", "in 4 hours", "tomorrow", "in a week" } );
            m_cbRemindIn.Location = new Point( 148, 212 );
            m_cbRemindIn.Name = "m_cbRemindIn";
            m_cbRemindIn.SelectedIndex = 0;
            m_cbRemindIn.Size = new Size( 130, 21 );
            // m_rbSkip
            m_rbSkip.Location = new Point( 12, 238 );
            m_rbSkip.Name = "m_rbSkip";
            m_rbSkip.Size = new Size( 300, 22 );
            m_rbSkip.Text = "Skip this update";
            // m_panelBottom
            m_panelBottom.BackgroundImage = C2SoftUpdateClientLib.Properties.Resources.UpdateNotificationBottomBackground;
            m_panelBottom.Controls.Add( m_btnOK );
            m_panelBottom.Controls.Add( m_btnCancel );
            m_panelBottom.Dock = DockStyle.Bottom;
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new Size( 460, 48 );
            // m_btnOK
            m_btnOK.Location = new Point( 282, 12 );
            m_btnOK.Name = "m_btnOK";
            m_btnOK.Size = new Size( 80, 24 );
            m_btnOK.Text = "OK";
            m_btnOK.Click += OnOK;
            // m_btnCancel
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.Location = new Point( 368, 12 );
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Size = new Size( 80, 24 );
            m_btnCancel.Text = "Cancel";
            // CDlgUpdateNotification
            AcceptButton = m_btnOK;
            CancelButton = m_btnCancel;
            ClientSize = new Size( 460, 320 );
            Controls.Add( m_lblVersion );
            Controls.Add( m_txtDescription );
            Controls.Add( m_rbInstall );
            Controls.Add( m_rbRemind );
            Controls.Add( m_cbRemindIn );
            Controls.Add( m_rbSkip );
            Controls.Add( m_panelTop );
            Controls.Add( m_panelBottom );
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CDlgUpdateNotification";
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            m_panelTop.ResumeLayout( false );
            m_panelBottom.ResumeLayout( false );
            ResumeLayout( false );
            PerformLayout();
        }
    }
}
