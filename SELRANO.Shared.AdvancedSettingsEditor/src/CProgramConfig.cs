/*
 * Exposes a fixed, relative path to the registry settings XML file for other code to read.
 */
using System.Xml.Serialization;

namespace SELRANO.Shared.AdvancedSettingsEditor
{
    public class CProgramConfig
    {
        public static string RegistrySettingsFilePath
        {
            get
            {
                return @"Data\RegistrySettings.xml";
            }
        }
    }
}
