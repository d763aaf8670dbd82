/*
 * Holds agent settings read once, at construction, from the product's key under
 * HKEY_LOCAL_MACHINE. Each value is optional, and a missing key or value keeps the field default.
 * An exception while reading is swallowed: values read before it stay in place and the rest keep
 * their defaults.
 */
using Microsoft.Win32;
using ExchangeRulesLib;

namespace ExchangeRulesAgent
{
  internal class CRegistryConfig
  {
    public CRegistryConfig()
    {
      try
      {
        RegistryKey regKey = Registry.LocalMachine.OpenSubKey(
          ExchangeRulesLib.CProductConfig.RegistryPath);

        if (regKey != null)
        {
          // Convert.ToBoolean accepts a DWORD, where any nonzero value is true, or a
          // "True"/"False" string. Any other string throws and ends the reading of the remaining
          // values.
          object oSyncProcessing = regKey.GetValue(@"SyncProcessing");
          if (oSyncProcessing != null)
            m_bSynchronousProcessing = System.Convert.ToBoolean(oSyncProcessing);

          // Defaults to 60 when absent.
          object oDelayWhenDeleteOldArchives = regKey.GetValue(@"DelayWhenDeleteOldArchives");
          if (oDelayWhenDeleteOldArchives != null)
            m_delayWhenDeleteOldArchives = System.Convert.ToInt32(oDelayWhenDeleteOldArchives);

          object oDeepSenderSearch = regKey.GetValue(@"DeepSenderSearch");
          if (oDeepSenderSearch != null)
            m_filterOptions.DeepSenderAdSearch = System.Convert.ToBoolean(oDeepSenderSearch);

          object oDeepRecipientSearch = regKey.GetValue(@"DeepRecipientSearch");
          if (oDeepRecipientSearch != null)
            m_filterOptions.DeepRecipientAdSearch = System.Convert.ToBoolean(oDeepRecipientSearch);

          object oHexHtmlEntities = regKey.GetValue(@"HexHtmlEntities");
          if (oHexHtmlEntities != null)
            m_bHexHtmlEntities = System.Convert.ToBoolean(oHexHtmlEntities);

          object oProcessNonIPM = regKey.GetValue(@"ProcessNonIPM");
          if (oProcessNonIPM != null)
            m_bProcessNonIPM = System.Convert.ToBoolean(oProcessNonIPM);
        }
      }
      catch (System.Exception)
      {

      }
    }

    public bool SynchronousProcessing
    {
      get
      {
        return m_bSynchronousProcessing;
      }
    }
    public int DelayWhenDeleteOldArchives
    {
      get
      {
        return m_delayWhenDeleteOldArchives;
      }
    }
    public CUserFilterOptions UserFilterOptions
    {
      get
      {
        return m_filterOptions;
      }
    }
    public bool HexHtmlEntities
    {
      get
      {
        return m_bHexHtmlEntities;
      }
    }

    public bool ProcessNonIPM
    {
      get
      {
        return m_bProcessNonIPM;
      }
    }

    private bool m_bSynchronousProcessing;
    private int m_delayWhenDeleteOldArchives = 60;
    private CUserFilterOptions m_filterOptions = new CUserFilterOptions();
    private bool m_bHexHtmlEntities;
    private bool m_bProcessNonIPM;
  }
}
