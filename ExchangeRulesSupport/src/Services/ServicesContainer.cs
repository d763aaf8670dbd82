using System;
using System.Collections.Generic;
using System.IO;

namespace ExchangeRulesSupport.Services
{
    /// <summary>
    /// The agent's services by type. It starts with the agent's log file (in the "Logs" folder
    /// beside this assembly) and the configuration; the agent adds its own services.
    /// </summary>
    public class ServicesContainer
    {
        protected readonly List<object> m_services = new List<object>();
        protected readonly object m_syncRoot = new object();

        public ServicesContainer()
        {
            string strAssemblyDir = Path.GetDirectoryName(typeof(ServicesContainer).Assembly.Location);
            AddService(new CAgentLogFile(Path.Combine(strAssemblyDir, "Logs")));
            AddService(new CConfig());
        }

        public void AddService(object service)
        {
            lock (m_syncRoot)
            {
                m_services.Add(service);
            }
        }

        /// <summary>
        /// The first service added that is a T; null when there is none.
        /// </summary>
        public T GetService<T>() where T : class
        {
            lock (m_syncRoot)
            {
                foreach (object service in m_services)
                {
                    T result = service as T;
                    if (result != null)
                        return result;
                }
            }
            return null;
        }
    }
}
