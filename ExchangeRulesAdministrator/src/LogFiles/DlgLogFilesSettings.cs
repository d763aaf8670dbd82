/*
 * Edits a copy of the log file settings passed in and hands it back through LogSettings. The
 * constructor clones the input, Load fills the controls and binds the count spinner to the copy's
 * MaxLogCount, and the OK click writes the combo choice back as the log level. The Browse and Send
 * buttons open further dialogs and show any exception in a message box.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using ExchangeRulesLib;
using ExchangeRulesSupport;
using ExchangeRulesClientSupport;

namespace ExchangeRulesAdministrator.LogFiles
{
	public partial class DlgLogFilesSettings : Form
	{
		public CSettingsLogFile LogSettings { get; private set; }

		public DlgLogFilesSettings(CSettingsLogFile logfilesettings)
		{
			InitializeComponent();

			// The spinner binding and the OK handler both edit whatever Clone returns.
			this.LogSettings = logfilesettings.Clone();
		}

		private void This_Load(object sender, EventArgs e)
		{
			CLogFilesSupport support = new CLogFilesSupport();

			m_wndTextLogsPath.Text = support.LogsFolderPath();

			m_wndTooltipButtonHelp.SetToolTip(m_wndButtonHelp, "More about log files...");
			
			// Any level other than Standard selects index 1, "Detailed". This relies on the order
			// of the Items added in InitializeComponent.
			m_wndComboLogLevel.SelectedIndex = (LogSettings.LogLevel == EnumAgentLogLevel.Standard) ? 0 : 1;

			// Spinner edits flow straight into MaxLogCount, which the designer limits to 1 through
			// 365.
			m_wndNumericDeleteLogs.DataBindings.Add("Value", LogSettings, "MaxLogCount");
		}

		private void m_wndButtonBrowse_Click(object sender, EventArgs e)
		{
			try
			{
				DlgLogFilesExplorer dlgExplorer = new DlgLogFilesExplorer();
				dlgExplorer.Directory = new DirectoryInfo(m_wndTextLogsPath.Text);

				dlgExplorer.ShowDialog();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Failed to open log files explorer. " + ex.Message);
			}
		}

		private void m_wndButtonSendLogs_Click(object sender, EventArgs e)
		{
			try
			{
				DlgSendLogs dlg = new DlgSendLogs();

				dlg.ShowDialog();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Failed to send logs." + "\n" + ex.Message);
			}
		}

		/// <summary>
		/// Opens Log Files help/support website
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_wndButtonHelp_Click(object sender, EventArgs e)
		{
			Process.Start(CProductConfig.UrlHelpLogFiles);
		}

		private void m_wndButtonHelp_MouseEnter(object sender, EventArgs e)
		{
			m_wndButtonHelp.FlatStyle = FlatStyle.Standard;
		}

		private void m_wndButtonHelp_MouseLeave(object sender, EventArgs e)
		{
			m_wndButtonHelp.FlatStyle = FlatStyle.Flat;
		}

		private void m_wndButtonOK_Click(object sender, EventArgs e)
		{
			// The combo is not bound, so its choice reaches LogSettings only here.
			LogSettings.LogLevel = (m_wndComboLogLevel.SelectedIndex == 0) ? EnumAgentLogLevel.Standard : EnumAgentLogLevel.Detailed;
		}
	}
}
