/*
 * Runs the install and uninstall flows through one CInstallSentItemsUpdater created in the
 * constructor. Each install overload first sets its FaildStep to a CFailedScript, all false or the
 * one passed in, before building FormInstall. Overloads that return a result then read the service
 * account login back from the form.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SentItemsUpdater.UI
{
    public class CInstaller
    {
        CInstallSentItemsUpdater m_installSentItemsUpdater;
        /// <summary>
        /// Empty until an install overload other than Install(CFailedScript) has run; after that it
        /// holds the form's ServiceAccountLogin.
        /// </summary>
        private string m_strServiceAccountLoing = "";

        public CInstaller()
        {
            m_installSentItemsUpdater = new CInstallSentItemsUpdater();
        }

        public string ServiceAccountLogin
        {
            get { return m_strServiceAccountLoing; }
        }

        public bool Install()
        {
            m_installSentItemsUpdater.FaildStep = new CFailedScript(false, false, false, false, false, false);
            FormInstall form = new FormInstall(m_installSentItemsUpdater);

            DialogResult res = form.ShowDialog();
            m_strServiceAccountLoing = form.ServiceAccountLogin;

            return (res == DialogResult.OK);
        }

        public bool Install(Point location)
        {
            m_installSentItemsUpdater.FaildStep = new CFailedScript(false, false, false, false, false, false);
            FormInstall form = new FormInstall(m_installSentItemsUpdater, location);

            DialogResult res = form.ShowDialog();
            m_strServiceAccountLoing = form.ServiceAccountLogin;

            return (res == DialogResult.OK);
        }

        /// <summary>
        /// The dialog path returns whether the user confirmed. The silent path runs
        /// form.SilentInstall without showing the form, does not use location, and always returns
        /// true.
        /// </summary>
        public bool Install(bool silentInstall, Point location)
        {
            if (silentInstall == false)
                return Install(location);
            m_installSentItemsUpdater.FaildStep = new CFailedScript(false, false, false, false, false, false);
            FormInstall form = new FormInstall(m_installSentItemsUpdater);
            form.SilentInstall();
            m_strServiceAccountLoing = form.ServiceAccountLogin;
            return true;
        }

        /// <summary>
        /// Shows the form with the given flags; the dialog result is not returned and
        /// ServiceAccountLogin is not updated.
        /// </summary>
        public void Install(CFailedScript faildStep)
        {
            m_installSentItemsUpdater.FaildStep = faildStep;
            FormInstall form = new FormInstall(m_installSentItemsUpdater);
            form.ShowDialog();
        }

        /// <summary>
        /// Resets the flags before uninstalling; on failure FormError is shown with the installer
        /// object.
        /// </summary>
        public void Uninstall()
        {
            m_installSentItemsUpdater.FaildStep = new CFailedScript(false, false, false, false, false, false);
            if (m_installSentItemsUpdater.Uninstall())
            {
                MessageBox.Show("Uninstallation Complete", "CalneLia Sent Items Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                FormError formError = new FormError();
                formError.ShowDialog(m_installSentItemsUpdater);
            }
        }
    }
}
