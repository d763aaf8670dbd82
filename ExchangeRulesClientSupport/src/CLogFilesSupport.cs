using System.IO;
using System.Reflection;

namespace ExchangeRulesClientSupport
{
    /// <summary>
    /// Where the product's log files lie: the Logs folder of the installation.
    /// </summary>
    public class CLogFilesSupport
    {
        public string LogsFolderPath()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Logs");
        }
    }
}
