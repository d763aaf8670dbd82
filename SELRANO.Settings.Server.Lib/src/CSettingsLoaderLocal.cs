using ExchangeRulesLib;
using SELRANO.Shared.Settings.Remote;

namespace SELRANO.Settings.Server.Lib
{
    /// <summary>
    /// Reads and writes the rules of the local settings file (ExchangeRules.dat beside
    /// ExchangeRulesLib.dll); Store keeps the file's other sections.
    /// </summary>
    public class CSettingsLoaderLocal
    {
        public CSettingsContainer Load()
        {
            CSettings settings = new CSettings();
            settings.Load();
            return new CSettingsContainer(settings.RulesContainer);
        }

        public void Store(CSettingsContainer settingsContainer)
        {
            CSettings settings = new CSettings();
            settings.Load();
            settings.RulesContainer.Clear();
            settings.RulesContainer.AddRange(settingsContainer.RulesContainer);
            settings.Store();
        }
    }
}
