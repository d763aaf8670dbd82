/*
 * Remoting object that gives settings to callers matching an allowed-users entry and stores the
 * settings they send back. GetSettingsEx reloads the configuration on every call and returns null
 * when the service is inactive or no entry matches. Otherwise it loads the settings and their rule
 * images from disk and wraps them with the matching entry's AdvancedRights. Echo returns its
 * argument unchanged.
 */
using System;
using System.ServiceProcess;
using SELRANO.Settings.Server.Lib;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using ExchangeRulesLib;
using SELRANO.Shared.Settings.Remote;

namespace SELRANO.Settings.Server
{
    class CSettingsServer : MarshalByRefObject, SELRANO.Settings.Server.Lib.ISettingsServer
    {
        #region ISettingsServer Members

        public CSettingsDescriptor GetSettingsEx(SELRANO.Settings.Server.Lib.ISecurityDesc securityDesc)
        {
            CConfigurationLoaderLocal loader = new CConfigurationLoaderLocal();
            CConfiguration config = loader.Load();

            CSecurityDescChecker chk = new CSecurityDescChecker(securityDesc);

            if (false == config.ServiceActive)
            {
                return null;
            }

            // Entries are tried in configuration order and the first match wins, so its
            // AdvancedRights decide the returned rights even if a later entry would also match.
            foreach (SELRANO.Settings.Server.Lib.ISecurityDesc desc in config.AllowedUsers)
            {
                chk.Proceed(desc);
                if (chk.Result)
                {
                    CSettingsLoaderLocal settingsLoader = new CSettingsLoaderLocal();
                    CSettingsContainer settingsContainer = settingsLoader.Load();

                    CActionsImagesContainer customRulesImages = new CActionsImagesContainer();
                    customRulesImages.LoadFromDisk(settingsContainer.RulesContainer);


                    CSettingsDescriptor settingsDescriptor = new CSettingsDescriptor(settingsContainer, desc.AdvancedRights, customRulesImages);
                    return settingsDescriptor;
                }
            }
            return null;
        }

        public void PutSettings(CSettingsContainer settings, CActionsImagesContainer actionImagesContainer)
        {
            try
            {
                CSettingsLoaderLocal settingsLoader = new CSettingsLoaderLocal();
                settingsLoader.Store(settings);

                // With a null image container only the settings are stored, and the images already
                // on disk are left untouched.
                if (null != actionImagesContainer)
                {
                    actionImagesContainer.StoreToDisk(settings.RulesContainer);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        public string Echo(string strValue)
        {
            return strValue;
        }

        #endregion
    }
}
