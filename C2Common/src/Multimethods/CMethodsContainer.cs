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

    /// <summary>
    /// A method for one command type that returns whether it handled the command fully.
    /// </summary>
    public class CMethodPtrEx<TCmd, T> where TCmd : T
    {
        private readonly Function<TCmd, bool> m_method;

        public CMethodPtrEx(Function<TCmd, bool> method)
        {
            m_method = method;
        }

        public bool TryInvoke(T cmd, out bool bResult)
        {
            bResult = false;
            if (!(cmd is TCmd)) return false;
            bResult = m_method((TCmd)(object)cmd);
            return true;
        }
    }

    /// <summary>
    /// Like CMethodsContainer, for methods that return a result; Invoke returns it (false when
    /// no method took the command).
    /// </summary>
    public class CMethodsContainerEx<T>
    {
        private readonly List<CTry> m_methods = new List<CTry>();

        private delegate bool CTry(T cmd, out bool bResult);

        public void Add<TCmd>(CMethodPtrEx<TCmd, T> method) where TCmd : T
        {
            m_methods.Add(method.TryInvoke);
        }

        public bool Invoke(T cmd)
        {
            bool bResult;
            foreach (CTry method in m_methods)
            {
                if (method(cmd, out bResult)) return bResult;
            }
            return false;
        }
    }
}
