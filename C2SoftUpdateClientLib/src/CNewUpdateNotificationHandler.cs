/*
 * Leads the user through a found update by showing the notification dialog and, if the user
 * chooses to install, the download dialog built from the update's URL and the installer. The
 * choice is then turned into a response. Closing either dialog with anything but OK throws
 * CUpdateAbortException naming the window that was left, so callers see cancellation as an
 * exception rather than as a response.
 */
using C2WinControls.C2Forms;
using C2Common.LogFile;

namespace C2SoftUpdateClientLib
{
    public class CNewUpdateNotificationHandler
    {
        public static CNewUpdateNotificationResponse OnNewUpdateAvailable( string strProductName, CUpdateDescriptor desc, IMsiPackageInstaller installer, ref CDlgUpdateDownloader wndDownloader, C2LogFileManaged logFile )
        {
            // This default is returned when the dialog reports an action that none of the cases
            // handle.
            CNewUpdateNotificationResponse resp = new CNewUpdateNotificationResponse( CNewUpdateNotificationResponse.EnumActionTakenByClient.actionErrorsOccured );

            CDlgUpdateNotification wndNotif = new CDlgUpdateNotification( desc, strProductName );
            if ( System.Windows.Forms.DialogResult.OK != wndNotif.ShowDialog() )
            {
                throw new CUpdateAbortException( CUpdateAbortException.EnumAbortSource.sourceNewUpdateNotificationWindow );
            }

            switch ( wndNotif.ClientAction )
            {
                case CNewUpdateNotificationResponse.EnumActionTakenByClient.actionInstallUpdates:
                    // The new window is handed back through the ref parameter before it is shown,
                    // so the caller holds it even when the download is cancelled and the exception
                    // is thrown.
                    wndDownloader = new CDlgUpdateDownloader( desc.URL, installer, strProductName, logFile );
                    if ( System.Windows.Forms.DialogResult.OK == wndDownloader.ShowDialog() )
                    {
                        resp = new CNewUpdateNotificationResponse( CNewUpdateNotificationResponse.EnumActionTakenByClient.actionInstallUpdates );
                    }
                    else
                    {
                        throw new CUpdateAbortException( CUpdateAbortException.EnumAbortSource.sourceUpdateDownloadWindow );
                    }
                    break;
                case CNewUpdateNotificationResponse.EnumActionTakenByClient.actionSkipThisUpdate:
                    resp = new CNewUpdateNotificationResponse( CNewUpdateNotificationResponse.EnumActionTakenByClient.actionSkipThisUpdate );
                    break;
                case CNewUpdateNotificationResponse.EnumActionTakenByClient.actionRemindMeLater:
                    resp = new CNewUpdateNotificationResponse( wndNotif.RemindIn );
                    break;
                default:
                    break;
            }
            return resp;
        }
    }
}
