using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace C2Common
{
    /// <summary>
    /// A window whose place and size are kept between runs under its ID.
    /// </summary>
    public interface IPersistWindow
    {
        string PersistWindowID { get; }
    }

    /// <summary>
    /// Keeps a window's bounds and state in the current user's registry, under the window's
    /// PersistWindowID. Subclasses decide when to load and store (Advise/Unadvise); a closing
    /// window is always stored.
    /// </summary>
    public abstract class CPersistWindowState
    {
        protected Form m_window;

        protected CPersistWindowState(Form form)
        {
            m_window = form;
            Advise();
            m_window.FormClosed += delegate { Store(); };
            m_window.Disposed += delegate { Unadvise(); };
        }

        protected abstract void Advise();

        protected abstract void Unadvise();

        private string KeyPath
        {
            get
            {
                string strId = m_window is IPersistWindow ? ((IPersistWindow)m_window).PersistWindowID : m_window.Name;
                return string.Format("Software\\{0}\\WindowStates\\{1}", Application.ProductName, strId);
            }
        }

        /// <summary>
        /// Restores the stored bounds when they still lie on a screen.
        /// </summary>
        public void Load()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                if (key == null) return;
                Rectangle bounds = new Rectangle(
                    Convert.ToInt32(key.GetValue("Left", m_window.Left)), Convert.ToInt32(key.GetValue("Top", m_window.Top)),
                    Convert.ToInt32(key.GetValue("Width", m_window.Width)), Convert.ToInt32(key.GetValue("Height", m_window.Height)));
                if (Screen.FromRectangle(bounds).WorkingArea.IntersectsWith(bounds))
                {
                    m_window.StartPosition = FormStartPosition.Manual;
                    m_window.Bounds = bounds;
                }
                if ((FormWindowState)Convert.ToInt32(key.GetValue("State", 0)) == FormWindowState.Maximized)
                {
                    m_window.WindowState = FormWindowState.Maximized;
                }
            }
        }

        /// <summary>
        /// Stores the normal bounds and whether the window is maximized.
        /// </summary>
        public void Store()
        {
            Rectangle bounds = m_window.WindowState == FormWindowState.Normal ? m_window.Bounds : m_window.RestoreBounds;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue("Left", bounds.Left);
                key.SetValue("Top", bounds.Top);
                key.SetValue("Width", bounds.Width);
                key.SetValue("Height", bounds.Height);
                key.SetValue("State", m_window.WindowState == FormWindowState.Maximized ? (int)FormWindowState.Maximized : 0);
            }
        }
    }
}
