/*
 * Holds one registry value's name, data, value kind and enumeration generator, set by the
 * constructor and freely changeable afterwards.
 */
using System;
using SELRANO.Shared.EnumerationManager;
using Microsoft.Win32;


namespace SELRANO.Shared.AdvancedSettingsEditor
{
  public class CRegistryKeyItem {
    public CRegistryKeyItem (string keyName, object keyValue, RegistryValueKind keyType, EnumGenerator generator) {
      Name = keyName;
      Value = keyValue;
      Type = keyType;
      Generator = generator;
    }

    public string                 Name      { get; set; }
    /// <summary>
    /// Value is untyped; Type supplies the RegistryValueKind used when it is written.
    /// </summary>
    public object                 Value     { get; set; }
    public RegistryValueKind      Type      { get; set; }
    public EnumGenerator          Generator { get; set; }
  }
}
