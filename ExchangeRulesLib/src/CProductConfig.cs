/*
 * Supplies fixed product-wide strings as static read-only properties: the product name and suffix,
 * a registry key path, the settings server service name, the names of the zip files for the
 * agent's log files and for the sent items updater's log files, and the web addresses of the
 * product page and several help pages. Nothing is stored or computed; each getter returns a
 * literal.
 */
namespace ExchangeRulesLib
{
	public class CProductConfig
	{
		//
		// Persistent data
		//
		public static string ProductName
		{
			get { return "CalneLia Exchange Rules 2007"; }
		}

        public static string ProductNameSuffix
        {
            get { return ""; }
        }

		//
		// Registry Path
		//
        public static string RegistryPath
        {
            // A relative key path with no hive, so the caller chooses the registry root it is
            // opened under.
            get { return @"Software\CalneLia\CalneLia Exchange Rules 2007"; }
        }

        //
        // Settings server
        //
        public static string SettingsServerServiceName
        {
            get { return "CalneLia Exchange Rules 2007 Settings Server"; }
        }

        //
        // Logfiles
        //
        public static string LogFilesZipName
        {
            // Holds only a file name, with no folder.
            get { return "ExchangeRules2007LogFiles.zip"; }
        }

        public static string LogFilesZipNameSentItemsUpdater
        {
            get { return "ExchangeRules2007SentItemsUpdaterLogFiles.zip"; }
        }
        
        // 
		//  URLS
		//
        public static string UrlProductPage
        {
             get { return "http://www.calnelia.com/exchange-rules-2007/"; }
        }
        public static string UrlHelpMainPage
        {
            get { return "http://www.calnelia.com/exchange-rules-2007/userguide/intro.htm"; }
        }

        public static string UrlHelpSuppressDisclaimer
        {
            get { return "http://www.calnelia.com/exchange-rules-2007/userguide/rules/sig-suppress.htm"; }
        }

        public static string UrlHelpArchiving
        {
            get { return "http://www.calnelia.com/exchange-rules-2007/userguide/archive.htm"; }
        }

        public static string UrlHelpLogFiles
        {
            get { return "http://www.calnelia.com/exchange-rules-2007/userguide/log-files.htm"; }
        }


        public static string UrlHelpPersonalSignatures
        {
            get { return "http://www.calnelia.com/exchange-rules-2007/userguide/signatures/personal.htm"; }
        }
        
    }
}
