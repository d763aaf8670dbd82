/*
 * Keeps a registry of IService instances keyed by Type, with every call taking one lock so threads
 * share a consistent map. A service is stored under its runtime type or under an explicit type.
 * Lookups return null on a miss, while GetService creates and registers a new instance instead.
 */
using System;
using System.Collections.Generic;

using Common;

namespace JalreRia.Preview
{
    class CServicesContainer : IServicesContainer
    {
        private object m_syncRoot = new object();
        private Dictionary<Type, IService> m_services = new Dictionary<Type, IService>();

        #region IServicesContainer Members

        public void AddService(IService service)
        {
            lock (m_syncRoot)
            {
                var type = service.GetType();
                // A second service of the same key replaces the first rather than throwing.
                m_services.Remove(type);
                m_services[type] = service;
            }
        }

        /// <summary>
        /// Lets a service be registered under an interface or base type, so FindService of that
        /// type finds it.
        /// </summary>
        public void AddService(IService service, Type type)
        {
            lock (m_syncRoot)
            {
                m_services.Remove(type);
                m_services[type] = service;
            }
        }

        public void RemoveService(Type type)
        {
            lock (m_syncRoot)
            {
                m_services.Remove(type);
            }
        }

        public void Flush()
        {
            lock (m_syncRoot)
            {
                m_services.Clear();
            }
        }

        public IService FindSerice(Type type)
        {
            lock (m_syncRoot)
            {
                IService result = null;
                m_services.TryGetValue(type, out result);
                return result;
            }
        }

        public T FindService<T>() where T : class,IService
        {
            lock (m_syncRoot)
            {
                IService service = null;
                // Lookup is by exact key: a service added under its runtime type is not found by
                // asking for an interface it implements.
                m_services.TryGetValue(typeof(T), out service);
                // If the entry stored under typeof(T) is not a T, which AddService(service, type)
                // allows, the cast yields null.
                var result = service as T;
                return result;
            }
        }

        public T GetService<T>() where T : class,IService, new()
        {
            lock (m_syncRoot)
            {
                IService service = null;
                m_services.TryGetValue(typeof(T), out service);
                var result = service as T;
                if (result == null)
                {
                    result = new T();
                    var type = typeof(T);
                    // Creation runs inside the lock, so two concurrent callers on a miss get the
                    // same instance.
                    m_services.Add(type, result);
                }
                return result;
            }
        }

        /// <summary>
        /// Does nothing; registered services survive a settings change.
        /// </summary>
        public void ResetAfterSettingsChange()
        {
        }

        #endregion
    }
}
