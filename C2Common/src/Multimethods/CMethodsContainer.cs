using System;
using System.Collections.Generic;

namespace C2Common.Multimethods
{
    /// <summary>
    /// A method for one derived type TCmd of T, called for objects of that type.
    /// </summary>
    public class CMethodPtr<TCmd, T> where TCmd : T
    {
        private readonly Action<TCmd> m_method;

        public CMethodPtr(Action<TCmd> method)
        {
            m_method = method;
        }

        /// <summary>
        /// Calls the method when the object is a TCmd; true when it did.
        /// </summary>
        public bool TryInvoke(T cmd)
        {
            if (!(cmd is TCmd)) return false;
            m_method((TCmd)(object)cmd);
            return true;
        }
    }

    /// <summary>
    /// Calls, for an object, the method added for its type (the first that fits).
    /// </summary>
    public class CMethodsContainer<T>
    {
        private readonly List<Func<T, bool>> m_methods = new List<Func<T, bool>>();

        public void Add<TCmd>(CMethodPtr<TCmd, T> method) where TCmd : T
        {
            m_methods.Add(method.TryInvoke);
        }

        /// <summary>
        /// True when a method took the object.
        /// </summary>
        public bool Invoke(T cmd)
        {
            foreach (Func<T, bool> method in m_methods)
            {
                if (method(cmd)) return true;
            }
            return false;
        }
    }
}
