using System;
using System.Windows.Forms;

namespace C2Common
{
    /// <summary>
    /// Shows the wait cursor until disposed, then the cursor shown before.
    /// </summary>
    public class CWaitCursor : IDisposable
    {
        private Cursor m_previous;

        public CWaitCursor()
        {
            m_previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = m_previous;
        }
    }
}
