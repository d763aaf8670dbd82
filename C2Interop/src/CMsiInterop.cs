/*
 * Declares the msi.dll entry points used to list installed products and their patches, read
 * product properties, set the installer's user interface level and install product or patch
 * packages. Every import uses Unicode marshalling, so strings go to the wide-character entry
 * points. Each returns a Windows Installer result code as an int, except MsiSetInternalUI.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace C2Interop
{
    /// <summary>
    /// Windows Installer (msi.dll) calls: the installed products, their versions and patches, and
    /// the installation of product and patch packages.
    /// </summary>
    public class CMsiInterop
    {
        /// <summary>
        /// The user interface level of the installations this process starts.
        /// </summary>
        public enum INSTALLUILEVEL
        {
            /// <summary>
            /// The values up to 5 are levels. The values from 0x20 up are single bits that can be
            /// ORed onto a level, which is why MsiSetInternalUI takes a plain UInt32.
            /// </summary>
            NoChange = 0,
            Default = 1,
            None = 2,
            Basic = 3,
            Reduced = 4,
            Full = 5,
            HideCancel = 0x20,
            ProgressOnly = 0x40,
            EndDialog = 0x80,
            SourceResOnly = 0x100,
        }

        /// <summary>
        /// How MsiApplyPatch takes its install package.
        /// </summary>
        public enum INSTALLTYPE
        {
            Default = 0,
            NetworkImage = 1,
            SingleInstance = 2,
        }

        /// <summary>
        /// The index starts at 0 and goes up by one per call; the StringBuilder receives one
        /// product code per call.
        /// </summary>
        [DllImport( "msi.dll", CharSet = CharSet.Unicode )]
        public static extern int MsiEnumRelatedProducts( string lpUpgradeCode, int dwReserved, int iProductIndex, StringBuilder lpProductBuf );

        /// <summary>
        /// pcchValueBuf passes in the buffer's capacity in characters and comes back holding the
        /// value's length.
        /// </summary>
        [DllImport( "msi.dll", CharSet = CharSet.Unicode )]
        public static extern int MsiGetProductInfo( string szProduct, string szProperty, StringBuilder lpValueBuf, ref int pcchValueBuf );

        [DllImport( "msi.dll", CharSet = CharSet.Unicode )]
        public static extern int MsiEnumPatches( string szProduct, int iPatchIndex, StringBuilder lpPatchBuf, StringBuilder lpTransformsBuf, ref int pcchTransformsBuf );

        [DllImport( "msi.dll", CharSet = CharSet.Unicode )]
        public static extern int MsiEnumProducts( int iProductIndex, StringBuilder lpProductBuf );

        [DllImport( "msi.dll", CharSet = CharSet.Unicode )]
        public static extern INSTALLUILEVEL MsiSetInternalUI( UInt32 dwUILevel, ref IntPtr phWnd );

        [DllImport( "msi.dll", CharSet = CharSet.Unicode )]
        public static extern int MsiInstallProduct( string szPackagePath, string szCommandLine );

        [DllImport( "msi.dll", CharSet = CharSet.Unicode )]
        public static extern int MsiApplyPatch( string szPatchPackage, string szInstallPackage, INSTALLTYPE eInstallType, string szCommandLine );
    }
}
