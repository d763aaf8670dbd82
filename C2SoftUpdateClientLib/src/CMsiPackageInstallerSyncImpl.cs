/*
 * Installs Windows Installer packages synchronously through interop, with the installer's full UI.
 * A product package is installed fresh, or reinstalled in place when its ProductCode is already
 * among the installed products. A patch package is applied to the products it targets.
 */
using System;
using System.Text;
using C2Interop;

namespace C2SoftUpdateClientLib
{
    public class CMsiPackageInstallerSyncImpl : IMsiPackageInstaller
    {
        #region IMsiPackageInstaller Members

        public CMsiPackageInstallerSyncImpl()
        {            
        }

        public void InstallProduct(string strPackagePath)
        {
            IntPtr hWndParent = IntPtr.Zero;
            CMsiInterop.MsiSetInternalUI((UInt32)CMsiInterop.INSTALLUILEVEL.Full, ref hWndParent);
            string strProductCode = CMsiSql.GetMsiProperty( strPackagePath, "ProductCode" );
            bool productFound = false;
            int iIndex = 0;
            System.Text.StringBuilder strBufProductCode = new StringBuilder( 1024 );
            // MsiEnumProducts returns 0 while the index is valid, so the loop walks every
            // installed product code; the comparison ignores case because the same GUID may be
            // written in either case.
            while ( CMsiInterop.MsiEnumProducts( iIndex++, strBufProductCode ) == 0)
            {
                string strCode = strBufProductCode.ToString();
                if ( String.Compare( strProductCode, strCode, true ) == 0 )
                {
                    productFound = true;
                    break;
                }
            }
            string strCmdLine = "";
            if ( productFound )
            {
                // Standard Windows Installer properties: reinstall every feature, replace older or
                // missing files, rewrite machine and user registry data and shortcuts, and
                // re-cache the package.
                strCmdLine = "REINSTALL=ALL REINSTALLMODE=vomus";
            }

            CMsiInterop.MsiInstallProduct(strPackagePath, strCmdLine);
        }

        public void InstallPatch(string strPackagePath)
        {
            IntPtr hWndParent = IntPtr.Zero;
            CMsiInterop.MsiSetInternalUI((UInt32)CMsiInterop.INSTALLUILEVEL.Full, ref hWndParent);
            CMsiInterop.MsiApplyPatch(strPackagePath, null, CMsiInterop.INSTALLTYPE.Default, "");
        }

        public void InstallUnknownUpdate(string strPackagePath)
        {

        }
        #endregion
    }
}
