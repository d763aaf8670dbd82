/*
 * Loads and saves the agent configuration as objects written back to back by BinaryFormatter into
 * one file: a version record first, then the rules container and the log, archiving, advanced and
 * sent-items-updater settings. Load reads the version and then reads only as many following
 * objects as that version held, leaving constructor defaults in place for the rest. Version 1
 * files hold only old-format rules, which are read through a legacy binder and then converted.
 * Store always writes version 4 with every section, so its write order must match the read order
 * of the version 4 branch in Load.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using ExchangeRulesLib.Legacy;

using ADDNAMESPACE = ExchangeRulesSupport;

namespace ExchangeRulesLib
{
		/// <summary>
		/// Only two distinct values exist; every later name is an alias with the same underlying
		/// number, so a switch can list just one name per value.
		/// </summary>
		public enum EnumInsertOption { insertAfterResponse, insertAtVeryEnd,
			// The names the agent and the administrator use for the same two values.
			AfterResponse = insertAfterResponse, ResponseDescriptionSupport = insertAfterResponse,
			kInsertUnderResponse = insertAfterResponse, AddBeforeResponseText = insertAfterResponse,
			kInsertAtTheVeryEnd = insertAtVeryEnd }
		
		/// <summary>
		/// Class used to Serialize/Deserialize the settings version
		/// </summary>
		[Serializable]
		public class CSettingsVersion
		{
			/// <summary>
			/// Matches the newest layout that Store writes; Load replaces this whole object with
			/// the one read from the file.
			/// </summary>
			protected int m_iVersionNumber = 4;
			public int VersionNumber
			{
				get { return m_iVersionNumber; }
				set { m_iVersionNumber = value; }
			}
		}

		/// <summary>
		/// Class used to Serialize/Deserialize Log-File settings
		/// </summary>
		[Serializable]
		public class CSettingsLogFile
		{
			private ADDNAMESPACE.EnumAgentLogLevel m_logLevel;
			/// <summary>
			/// Kept whenever no stored log settings are read, as for version 1 files.
			/// </summary>
			private long m_iMaxLogCount = 10;

			public CSettingsLogFile()
			{}

			public long MaxLogCount
			{
				get { return m_iMaxLogCount; }
				set { m_iMaxLogCount = value; }
			}

			public ADDNAMESPACE.EnumAgentLogLevel LogLevel
			{
				get { return m_logLevel; }
				set { m_logLevel = value; }
			}

			/// <summary>
			/// Both values are value types, so the copy shares nothing with the original.
			/// </summary>
			public CSettingsLogFile Clone()
			{
				CSettingsLogFile retVal = new CSettingsLogFile();
				retVal.MaxLogCount = MaxLogCount;
				retVal.LogLevel = LogLevel;
				return retVal;
			}
		}

		/// <summary>
		/// Class used to access disclaimer rules and Configuration settings
		/// </summary>
		public class CSettings
		{
			/// <summary>
			/// List of the disclaimer rules
			/// </summary>
			protected CRuleDescContainer m_rules;

			public CSettingsLogFile LogFile { get; set; }
			/// <summary>
			/// Settings used to archive emails
			/// </summary>
            public CSettingsArchiving Archiving { get; set; }

            public CSettingsAdvanced AdvancedSettings { get; set; }

            public CSettingsSentItemsUpdater SentItemsUpdate { get; set; }
			/// <summary>
			/// Full path name of the configuration file
			/// </summary>
			public string ConfigFilePath { get; set; }

			/// <summary>
			/// Version number that will be validate to check if cofiguration file is valid
			/// </summary>
			protected CSettingsVersion m_version = new CSettingsVersion();

			/// <summary>
			/// Constructor
			/// </summary>
            public CSettings()
			{
				// Every section starts with defaults so that a Load that reads only some sections
				// still leaves the others usable.
				m_rules = new CRuleDescContainer();
                LogFile = new CSettingsLogFile();
                Archiving = new CSettingsArchiving();
                AdvancedSettings = new CSettingsAdvanced();
                SentItemsUpdate = new CSettingsSentItemsUpdater();

				ConfigFilePath = GetDeafultConfigFilePath();
			}
            
			/// <summary>
			/// Returns the default path of the configuration file
			/// </summary>
			/// <returns></returns>
			protected string GetDeafultConfigFilePath()
			{
				// The file sits in the same folder as the executing assembly, so the path follows
				// wherever this library is installed.
				return Path.Combine(
					Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
					, "ExchangeRules.dat");
			}

			/// <summary>
			/// Loads the disclaimer rules from the configuration file
			/// </summary>
			public void Load()
			{
				// A missing or zero-length file leaves every setting at its current value without
				// error.
				if (File.Exists(ConfigFilePath))
				{
					using (FileStream fileConfig = new FileStream(ConfigFilePath, FileMode.Open, FileAccess.Read))
					{
						if (fileConfig.Length > 0)
						{
							BinaryFormatter  bf = new BinaryFormatter();
                            // Simple style lets the formatter resolve types without requiring the
                            // exact assembly version recorded in the file.
                            bf.AssemblyFormat = FormatterAssemblyStyle.Simple;
							// The version object always comes first and decides how many objects
							// follow it.
							m_version = bf.Deserialize(fileConfig) as CSettingsVersion;

							// Each later version appends one more section, and the reads must
							// follow the exact order Store used because the stream holds the
							// objects back to back; a version outside 1 to 4 reads nothing further
							// and keeps the defaults.
							switch (m_version.VersionNumber)
							{
                                case 1:
                                    // The legacy binder is installed only in this branch, before
                                    // the old container is read, and the CRuleDescContainer
                                    // constructor then converts the old rules.
                                    bf.Binder = new CSettingsSerializationLegacyBinder();
                                    CRuleDescContainerOld rulesOld = bf.Deserialize(fileConfig) as CRuleDescContainerOld;
                                    m_rules = new CRuleDescContainer(rulesOld);
                                    break;
                                case 2:
                                    m_rules = bf.Deserialize(fileConfig) as CRuleDescContainer;
                                    LogFile = bf.Deserialize(fileConfig) as CSettingsLogFile;
                                    Archiving = bf.Deserialize(fileConfig) as CSettingsArchiving;
                                    break;
                                case 3:
                                    m_rules = bf.Deserialize(fileConfig) as CRuleDescContainer;
                                    LogFile = bf.Deserialize(fileConfig) as CSettingsLogFile;
                                    Archiving = bf.Deserialize(fileConfig) as CSettingsArchiving;
                                    AdvancedSettings = bf.Deserialize(fileConfig) as CSettingsAdvanced;
                                    break;
                                case 4:
                                    m_rules = bf.Deserialize(fileConfig) as CRuleDescContainer;
                                    LogFile = bf.Deserialize(fileConfig) as CSettingsLogFile;
                                    Archiving = bf.Deserialize(fileConfig) as CSettingsArchiving;
                                    AdvancedSettings = bf.Deserialize(fileConfig) as CSettingsAdvanced;
                                    SentItemsUpdate = bf.Deserialize(fileConfig) as CSettingsSentItemsUpdater;
                                    break;
							}
						}
					}
				}
			}

			/// <summary>
			/// Stores the disclaimer rules to the configuration file.
			/// </summary>
			public void Store()
			{
				// FileMode.Create replaces any existing file, so its previous contents are gone as
				// soon as it opens.
				using (FileStream fileConfig = new FileStream(ConfigFilePath, FileMode.Create, FileAccess.ReadWrite))
				{
                    // Stamped as 4 before writing, because the six objects below form the version
                    // 4 layout that Load expects.
                    m_version.VersionNumber = 4;
					IFormatter bf = new BinaryFormatter();
					bf.Serialize(fileConfig, m_version);
					bf.Serialize(fileConfig, m_rules);
                    bf.Serialize(fileConfig, LogFile);
                    bf.Serialize(fileConfig, Archiving);
                    bf.Serialize(fileConfig, AdvancedSettings);
                    bf.Serialize(fileConfig, SentItemsUpdate);
                    fileConfig.Flush();
					fileConfig.Close();
					
				}
			}

			/// <summary>
			/// Gets the disclaimer rules
			/// </summary>
			public CRuleDescContainer RulesContainer { get { return m_rules; } }
		}
}
