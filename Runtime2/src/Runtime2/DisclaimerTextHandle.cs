/*
 * Wraps a raw pointer to a native text disclaimer finder and returns it unchanged from
 * op_MemberSelection. Cleanup follows the dispose pattern, where Dispose(bool) picks one of two
 * routines.
 */
using System;

namespace Runtime2
{
    public partial class DisclaimerTextHandle : IDisposable
    {
        public unsafe SELRANO.Shared.RulesProcessor.Support.Native.CDisclaimerFinderText3* NativeHandle;
        public unsafe SELRANO.Shared.RulesProcessor.Support.Native.CDisclaimerFinderText3* op_MemberSelection()
        {
            return NativeHandle;
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            // True means the call came from Dispose(); false selects the finalizer-style routine.
            if (disposing)
                CPPSample_Dispose_Text_CServiceDisclaimerFinder_OpText();
            else
                CPPSample_finalizer_Text_CServiceDisclaimerFinder_OpText();
        }


        public void Dispose()
        {
            Dispose(true);
            // Stops the runtime from also running a finalizer after cleanup has already happened.
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
