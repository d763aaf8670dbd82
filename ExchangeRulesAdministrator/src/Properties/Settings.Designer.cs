namespace ExchangeRulesAdministrator.Properties
{
	// This class allows you to handle specific events on the settings class:
	//  The SettingChanging event is raised before a setting's value is changed.
	//  The PropertyChanged event is raised after a setting's value is changed.
	//  The SettingsLoaded event is raised after the setting values are loaded.
	//  The SettingsSaving event is raised before the setting values are saved.
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
	internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public Settings()
		{
		}

		private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e)
		{
		}

		private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
		{
		}

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string SenderAddress
		{
			get
			{
				return ((string)(this["SenderAddress"]));
			}
			set
			{
				this["SenderAddress"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string RecipientsAddresses
		{
			get
			{
				return ((string)(this["RecipientsAddresses"]));
			}
			set
			{
				this["RecipientsAddresses"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string Setting
		{
			get
			{
				return ((string)(this["Setting"]));
			}
			set
			{
				this["Setting"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string MainWindowPlacement
		{
			get
			{
				return ((string)(this["MainWindowPlacement"]));
			}
			set
			{
				this["MainWindowPlacement"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string EditRuleWindowPlacement
		{
			get
			{
				return ((string)(this["EditRuleWindowPlacement"]));
			}
			set
			{
				this["EditRuleWindowPlacement"] = value;
			}
		}
	}
}
