/*
 * Reinstalls a Windows service as a custom action: Proceed stops the service under the configured
 * name, uninstalls it, installs the given module under the given account, and starts it.
 */
using System.ServiceProcess;
using System.Windows.Forms;
using SentItemsUpdaterUISupport;

namespace SentItemsUpdater.UI
{
	class CCustomActionInstallService: ICustomAction
	{
		private string m_strServiceName;
		private string m_strServiceModuleName;
		private string m_strUserName;
		private string m_strPassword;

		public CCustomActionInstallService(string strServiceName, string strServiceModuleName,
			string strUserName, string strPassword)
		{
			m_strServiceName = strServiceName;
			m_strServiceModuleName = strServiceModuleName;
			m_strUserName = strUserName;
			m_strPassword = strPassword;
		}

		public void Proceed()
		{
			C2ServiceManager serviceManager = new C2ServiceManager(m_strServiceName, true);
			// Stop and uninstall run first, so the install begins with no service under this name.
			serviceManager.Stop(2000u);
			serviceManager.Uninstall(2000);
			serviceManager.Install(m_strServiceModuleName, m_strUserName, m_strPassword);
			serviceManager.Start();
		}
	}
}
