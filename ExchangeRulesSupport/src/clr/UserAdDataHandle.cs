/*
 * Owns one native AD.CUserAdData pointer. The constructor passes a non-null pointer to
 * Module1.dlm, and Release passes it to Module1.dlp once and clears the field. Dispose and the
 * finalizer both route to Release, and op_LogicalNot reports whether the pointer has been released
 * or was null from the start.
 */
namespace clr
{
    using System;

    public class UserAdDataHandle : IDisposable
    {
        public unsafe AD.CUserAdData* handle;

        public unsafe UserAdDataHandle(AD.CUserAdData* lp)
        {
            handle = lp;
            if (lp != null)
            {
                Module1.dlm((NativeHandle*)handle);
            }
        }

        ~UserAdDataHandle()
        {
            Dispose(false);
        }

        /// <summary>
        /// The field is cleared before dlp is called, so repeated Release or Dispose calls find
        /// null and do nothing.
        /// </summary>
        public unsafe void Release()
        {
            AD.CUserAdData* current = handle;
            if (current != null)
            {
                handle = null;
                Module1.dlp((NativeHandle*)current);
            }
        }

        public unsafe AD.CUserAdData* op_Implicit()
        {
            AD.CUserAdData* current = handle;
            return current;
        }

        public unsafe AD.CUserAdData* op_MemberSelection()
        {
            AD.CUserAdData* current = handle;
            return current;
        }

        public unsafe bool op_LogicalNot()
        {
            return handle == null;
        }

        protected virtual void Dispose(bool disposing)
        {
            Release();
        }

        /// <summary>
        /// SuppressFinalize keeps the finalizer from running after an explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
