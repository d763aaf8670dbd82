using System;
using System.Windows.Forms;
using C2Common;
using JalreRia.Common;
using JalreRia.Properties;

namespace JalreRia
{
    /// <summary>
    /// Store and restore layout of the window.
    /// </summary>
    internal class CPersistMainWindowState : CPersistWindowState
    {
        /// <summary>
        /// Set while the layout is loaded or stored, so a visibility change that this raises is
        /// skipped.
        /// </summary>
        private bool m_blockNextEvent = false;

        #region Constructors

        public CPersistMainWindowState(Form form)
            : base(form)
        {
        }

        #endregion

        #region Protected methods

        protected override void Advise()
        {
            m_window.VisibleChanged += new EventHandler(m_window_VisibleChanged);
        }

        protected override void Unadvise()
        {
            m_window.VisibleChanged -= new EventHandler(m_window_VisibleChanged);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Becoming visible restores the saved layout and becoming hidden stores it; exceptions are
        /// swallowed so a layout problem cannot break showing or hiding the window.
        /// </summary>
        void m_window_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Control blocking
                if (m_blockNextEvent)
                {
                    m_blockNextEvent = false;
                    return;
                }

                // Control blocking
                m_blockNextEvent = true;

                // Proceed
                if (m_window.Visible)
                {
                    base.Load();
                }
                else
                {
                    base.Store();
                }

                // Control blocking
                m_blockNextEvent = false;
            }
            catch
            { }
        }

        #endregion
    }
}
