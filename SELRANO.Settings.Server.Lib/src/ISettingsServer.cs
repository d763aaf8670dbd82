using SELRANO.Shared.Settings.Remote;

namespace SELRANO.Settings.Server.Lib
{
    /// <summary>
    /// What the settings server offers over remoting.
    /// </summary>
    public interface ISettingsServer
    {
        /// <summary>
        /// The settings, or null when the service is inactive or the caller is not allowed.
        /// </summary>
        CSettingsDescriptor GetSettingsEx(ISecurityDesc securityDesc);

        void PutSettings(CSettingsContainer settings, CActionsImagesContainer actionImagesContainer);

        string Echo(string strValue);
    }
}
