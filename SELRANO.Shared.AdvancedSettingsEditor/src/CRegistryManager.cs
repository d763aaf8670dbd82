/*
 * Reads, writes and deletes named values under one HKEY_LOCAL_MACHINE subkey, whose path is held
 * in a settable field and reopened on each call. GetValues takes candidate items and returns new
 * ones only for names that exist, pairing the stored data with the candidate's kind and generator.
 * SetValue and DeleteValue create the subkey when absent before acting.
 */
using System;
using System.Collections.Generic;
using SELRANO.Shared.EnumerationManager;
using Microsoft.Win32;

namespace SELRANO.Shared.AdvancedSettingsEditor
{
  class CRegistryManager
  {
    private string m_strRegistryPath;

    public CRegistryManager (string registryPath) {
      m_strRegistryPath = registryPath;
    }

    public string RegistryPath {
      get { return m_strRegistryPath; }
      set { m_strRegistryPath = value; }
    }

    public List<CRegistryKeyItem> GetValues (List<CRegistryKeyItem> allRegistryValues) {
      List<CRegistryKeyItem> registryValues = new List<CRegistryKeyItem>();

      //In Windows 32/64 bits machine, the registry tree is found in HKEY_LOCAL_MACHINE\Software\Wow6432Node\
      using (RegistryKey hklm = Registry.LocalMachine.OpenSubKey (this.m_strRegistryPath)) {
        // A missing subkey gives an empty list rather than an exception.
        if (hklm != null) {
          foreach (CRegistryKeyItem registryKeyitem in allRegistryValues) {
            // GetValue returns null for an absent name, so such candidates are dropped from the
            // result.
            object obValue = hklm.GetValue(registryKeyitem.Name);
            if (obValue != null) {
              registryValues.Add (new CRegistryKeyItem (registryKeyitem.Name, obValue, registryKeyitem.Type, registryKeyitem.Generator));
            }
          }
        }
      }
      return registryValues;
    }

    public void SetValue (CRegistryKeyItem registryKeyItem) {
      //In Windows 32/64 bits machine, the registry tree is found in HKEY_LOCAL_MACHINE\Software\Wow6432Node\
      using (RegistryKey hklm = Registry.LocalMachine.CreateSubKey (this.m_strRegistryPath)) {
        hklm.SetValue (registryKeyItem.Name, registryKeyItem.Value, registryKeyItem.Type);
      }
    }

    public void DeleteValue (CRegistryKeyItem registryKeyItem) {
      //In Windows 32/64 bits machine, the registry tree is found in HKEY_LOCAL_MACHINE\Software\Wow6432Node\
      using (RegistryKey hklm = Registry.LocalMachine.CreateSubKey (this.m_strRegistryPath)) {
        // Deleting a name that does not exist throws ArgumentException.
        hklm.DeleteValue (registryKeyItem.Name);
      }
    }

    public static RegistryValueKind ParseRegistryValueKind (string registryValueKind) {
      bool bIgnoreCase = true;
      // Matching ignores case, so "dword" parses to RegistryValueKind.DWord; unknown text throws
      // ArgumentException.
      return (RegistryValueKind) Enum.Parse (typeof (RegistryValueKind), registryValueKind, bIgnoreCase);
    }
  }
}
