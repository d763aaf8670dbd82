/*
 * Shows an exception to the user in an error message box captioned with the application's product
 * name. All three public overloads go through one private method that builds the text and picks
 * the owned or unowned MessageBox.Show.
 */
using System;
using System.Windows.Forms;

namespace C2WinControls
{
    /// <summary>
    /// Reports a failure to the user: what failed and the exception's message, with its details
    /// (type and stack) below.
    /// </summary>
    public static class CDlgErrorReport
    {
        public static void Show(Exception ex)
        {
            Show(null, ex, null);
        }

        public static void Show(string strMessage, Exception ex)
        {
            Show(strMessage, ex, null);
        }

        public static void Show(Exception ex, IWin32Window owner)
        {
            Show(null, ex, owner);
        }

        private static void Show(string strMessage, Exception ex, IWin32Window owner)
        {
            // ex must not be null, since its Message is always read. For example, "Saving failed"
            // and an exception message "Access denied" give "Saving failed", a new line, "Access
            // denied", a blank line, then the exception's full type name and its stack trace.
            string strText = string.IsNullOrEmpty(strMessage) ? ex.Message : strMessage + Environment.NewLine + ex.Message;
            strText += Environment.NewLine + Environment.NewLine + ex.GetType().FullName + Environment.NewLine + ex.StackTrace;
            string strCaption = Application.ProductName;
            // With an owner, the box is modal to that window; without one, it uses the active
            // window.
            if (owner != null)
            {
                MessageBox.Show(owner, strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
