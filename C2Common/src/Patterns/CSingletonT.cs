namespace C2Common.Patterns
{
    /// <summary>
    /// One shared instance of T per process, made on first use.
    /// </summary>
    public static class CSingletonT<T> where T : class, new()
    {
        private static readonly object m_sync = new object();
        private static T m_instance;

        public static T Instance
        {
            get
            {
                lock (m_sync)
                {
                    if (m_instance == null) m_instance = new T();
                    return m_instance;
                }
            }
        }
    }
}
