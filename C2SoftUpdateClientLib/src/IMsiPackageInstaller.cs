/*
 * Installation operations for a downloaded product, patch or other update package.
 */
namespace C2SoftUpdateClientLib
{
    public interface IMsiPackageInstaller
    {
        void InstallProduct( string strPackagePath );
        void InstallPatch( string strPackagePath );
        void InstallUnknownUpdate( string strPackagePath );
    }
}
