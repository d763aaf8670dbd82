/*
 * A lazily created, process-wide holder for the agent's shared services: service container,
 * registry configuration, AD cache, content type map and log file. The private constructor builds
 * them in a fixed order and registers a MessageArchiveService in the container. The log file is
 * fetched from the container rather than created here. All access goes through Instance, which
 * builds the object on first use from any thread.
 */
using System;

namespace ExchangeRulesAgent
{
    using ExchangeRulesSupport;
    using ExchangeRulesSupport.Services;
    using Agent.Shared;

    class GlobalObjects
    {
        /// <summary>
        /// Marked volatile, so a thread that sees a non-null reference outside the lock also sees a
        /// fully constructed object.
        /// </summary>
        private static volatile GlobalObjects m_instance;
        private static object m_syncRoot = new Object();

        protected ServicesContainer m_services;
        protected CRegistryConfig m_registryConfig;
        protected ADCache m_cacheAD;
        protected CContentTypesContainer m_contentTypes;
        protected IAgentLogFile m_logFile;

        private GlobalObjects()
        {
            // Construct services
            m_services = new ServicesContainer();
            // Get registry config
            m_registryConfig = new CRegistryConfig();
            // Create AD cache
            m_cacheAD = new ADCache();
            // Create content types container
            m_contentTypes = new CContentTypesContainer();
            // IAgentLogFile service
            m_logFile = m_services.GetService<IAgentLogFile>();
            // Add archive service
            m_services.AddService(new MessageArchiveService());
        }

        public static GlobalObjects Instance
        {
            get
            {
                // Uses double-checked locking. The outer test skips the lock once the object is
                // built, and the inner test stops two threads that both saw null from each
                // creating an instance.
                if (m_instance == null)
                {
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                            m_instance = new GlobalObjects();
                    }
                }

                return m_instance;
            }
        }

        public IAgentLogFile LogFile
        {
            get
            {
                return m_logFile;
            }
        } // end of LogFile

        public ServicesContainer ServicesContainer
        {
            get
            {
                return m_services;
            }
        } // end of Services

        public CRegistryConfig RegistryConfig
        {
            get
            {
                return m_registryConfig;
            }
        }

        public ADCache ADCache
        {
            get
            {
                return m_cacheAD;
            }
        }

        public CContentTypesContainer ContentTypes
        {
            get
            {
                return m_contentTypes;
            }
        }

    } // end of global objects class
}
