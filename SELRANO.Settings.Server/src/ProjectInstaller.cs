/*
 * Installer that InstallUtil finds through RunInstaller(true); it registers the settings service
 * to start automatically under LocalSystem, named by CProductConfig.SettingsServerServiceName.
 * Before installing, it tries to stop a running copy and waits up to 60 seconds, and after
 * installing it starts the service. Failures in either step are written to the event log and do
 * not abort the installation.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SELRANO.Settings.Server
{
	[RunInstaller(true)]
	public class ProjectInstaller : System.Configuration.Install.Installer
	{
        private System.ComponentModel.IContainer components = null;
        ServiceInstaller m_serviceInstaller;
        ServiceProcessInstaller m_serviceProcessInstaller;

		public ProjectInstaller()
		{
			// This call is required by the Designer.
            InitializeComponent();

            m_serviceInstaller.Description = ExchangeRulesLib.CProductConfig.SettingsServerServiceName;
            m_serviceInstaller.DisplayName = ExchangeRulesLib.CProductConfig.SettingsServerServiceName;
            m_serviceInstaller.ServiceName = ExchangeRulesLib.CProductConfig.SettingsServerServiceName;
		}


        private void OnBeforeInstall(object sender, InstallEventArgs e)
        {
            try
            {
                string strServiceName = m_serviceInstaller.ServiceName;
                ServiceController serviceController = new ServiceController(strServiceName);
                // On a first install no such service exists yet, so Stop throws, the catch logs
                // the message, and installation continues.
                serviceController.Stop();
                // TimeSpan(0, 0, 60) is 60 seconds; if the service has not stopped by then,
                // WaitForStatus throws a timeout exception, which is also logged.
                serviceController.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 60));
            }
            catch (Exception exp)
            {
                CHelperSystemEventLog.Error(m_serviceInstaller.ServiceName, exp.Message);
            }
        }

        private void OnAfterInstall(object sender, InstallEventArgs e)
        {
            try
            {
                string strServiceName = m_serviceInstaller.ServiceName;
                ServiceController serviceController = new ServiceController(strServiceName);
                // Start returns once the start request is sent, without waiting for the service to
                // reach Running.
                serviceController.Start();
            }
            catch (Exception exp)
            {
                CHelperSystemEventLog.Error(m_serviceInstaller.ServiceName, exp.Message);
            }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_serviceInstaller = new System.ServiceProcess.ServiceInstaller();
            this.m_serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            // 
            // m_serviceInstaller
            // 

            m_serviceInstaller.Description = ExchangeRulesLib.CProductConfig.SettingsServerServiceName;
            m_serviceInstaller.DisplayName = ExchangeRulesLib.CProductConfig.SettingsServerServiceName;
            m_serviceInstaller.ServiceName = ExchangeRulesLib.CProductConfig.SettingsServerServiceName;

            this.m_serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // m_serviceProcessInstaller
            // 
            this.m_serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.m_serviceProcessInstaller.Password = null;
            this.m_serviceProcessInstaller.Username = null;
            // 
            // ProjectInstaller
            // 
            this.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.OnAfterInstall);
            this.BeforeInstall += new System.Configuration.Install.InstallEventHandler(this.OnBeforeInstall);
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.m_serviceInstaller,
            this.m_serviceProcessInstaller});

		}
		#endregion
	}
}
