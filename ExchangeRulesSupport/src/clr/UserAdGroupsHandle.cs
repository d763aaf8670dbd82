/*
 * Owns one native AD.CUserAdGroups pointer. A Module1.dlm call at construction is paired with one
 * Module1.dlp call on Release, Dispose or finalization, and the pointer is reached through
 * op_MemberSelection.
 */
namespace clr
{
    using System;

    public class UserAdGroupsHandle : IDisposable
    {
        public unsafe AD.CUserAdGroups* handle;

        public unsafe UserAdGroupsHandle(AD.CUserAdGroups* lp)
        {
            handle = lp;
            if (lp != null)
            {
                Module1.dlm((NativeHandle*)handle);
            }
        }

        ~UserAdGroupsHandle()
        {
            Dispose(false);
        }

        /// <summary>
        /// Clearing handle first means a second Release or Dispose skips dlp.
        /// </summary>
        public unsafe void Release()
        {
            AD.CUserAdGroups* current = handle;
            if (current != null)
            {
                handle = null;
                Module1.dlp((NativeHandle*)current);
            }
        }

        public unsafe AD.CUserAdGroups* op_MemberSelection()
        {
            AD.CUserAdGroups* current = handle;
            return current;
        }

        protected virtual void Dispose(bool disposing)
        {
            Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
