using System;
using System.IO;
using System.Reflection;
using System.Threading;
using ServiceControlManager;

namespace SentItemsUpdaterUISupport
{
    /// <summary>
    /// Installs, removes, starts and stops one Windows service through the service control
    /// manager. Stop and Uninstall do nothing when the service is not there, so they can run
    /// before an install.
    /// </summary>
    public class C2ServiceManager
    {
        private string m_strServiceName;
        private bool m_bAutoStart;

        public C2ServiceManager(string strServiceName, bool bAutoStart)
        {
            m_strServiceName = strServiceName;
            m_bAutoStart = bAutoStart;
        }

        /// <summary>Stops the service if it runs and waits up to nTimeout ms for it to stop.</summary>
        public void Stop(uint nTimeout)
        {
            ServiceRecord service = Scm.Open(m_strServiceName);
            if (service == null || service.State != ServiceState.Running)
                return;
            Scm.Stop(m_strServiceName);
            WaitFor(ServiceState.Stopped, (int)nTimeout);
        }

        /// <summary>Stops and deletes the service if it is installed.</summary>
        public void Uninstall(int nTimeout)
        {
            if (Scm.Open(m_strServiceName) == null)
                return;
            Stop((uint)nTimeout);
            Scm.Delete(m_strServiceName);
        }

        /// <summary>
        /// Registers the service to run strModule (a name without a folder lies beside this
        /// assembly) under the account strUser.
        /// </summary>
        public void Install(string strModule, string strUser, string strPassword)
        {
            string strPath = Path.IsPathRooted(strModule) ? strModule
                : Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), strModule);
            Scm.Create(m_strServiceName, m_strServiceName, strPath, strUser, strPassword, m_bAutoStart);
        }

        public void Start()
        {
            Scm.Start(m_strServiceName);
        }

        private void WaitFor(ServiceState state, int nTimeout)
        {
            DateTime end = DateTime.Now.AddMilliseconds(nTimeout);
            while (Scm.Open(m_strServiceName).State != state && DateTime.Now < end)
                Thread.Sleep(100);
        }
    }
}
