using C2Common;
using C2Common.Patterns;

namespace Common
{
    /// <summary>
    /// The process's command dispatchers; the editor's windows and panels talk through Editor.
    /// </summary>
    public class CCommandDispatchers
    {
        private readonly C2CommandsDispatcher m_editor = new C2CommandsDispatcher();

        public static CCommandDispatchers Instance
        {
            get { return CSingletonT<CCommandDispatchers>.Instance; }
        }

        public C2CommandsDispatcher Editor
        {
            get { return m_editor; }
        }
    }
}
