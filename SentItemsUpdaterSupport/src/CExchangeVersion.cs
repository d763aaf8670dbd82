using Microsoft.Win32;

namespace SentItemsUpdaterSupport
{
    /// <summary>
    /// The Exchange versions the Sent Items Updater knows. The files name them two ways, so each
    /// has both names with the same value.
    /// </summary>
    public enum EnumExchangeVersion
    {
        Unknown = 0,
        EXCH2007 = 1,
        Exchange2007 = 1,
        EXCH2010 = 2,
        Exchange2010 = 2
    }

    /// <summary>
    /// The Exchange version installed on this machine, read once from the keys Exchange setup
    /// writes: SOFTWARE\Microsoft\ExchangeServer\v14\Setup for 2010, SOFTWARE\Microsoft\Exchange\Setup
    /// for 2007.
    /// </summary>
    public class CExchangeVersion
    {
        private static CExchangeVersion m_instance;

        public static CExchangeVersion Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new CExchangeVersion();
                return m_instance;
            }
        }

        public EnumExchangeVersion Version { get; private set; }

        private CExchangeVersion()
        {
            if (HasKey(@"SOFTWARE\Microsoft\ExchangeServer\v14\Setup"))
                Version = EnumExchangeVersion.EXCH2010;
            else if (HasKey(@"SOFTWARE\Microsoft\Exchange\Setup"))
                Version = EnumExchangeVersion.EXCH2007;
            else
                Version = EnumExchangeVersion.Unknown;
        }

        private static bool HasKey(string strKey)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(strKey))
                return key != null;
        }
    }
}
