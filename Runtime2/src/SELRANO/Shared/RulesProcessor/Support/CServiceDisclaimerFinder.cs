/*
 * Provides a disclaimer-finder service whose members do nothing: the constructor, Create, Reset
 * and Dispose have empty bodies. KillAfterSettingsChange always returns false.
 * CUniqueCounterGenerator likewise has only an empty constructor.
 */
using System;

namespace SELRANO.Shared.RulesProcessor.Support
{
    public class CServiceDisclaimerFinder : Common.IServiceDisclaimerFinder, IDisposable
    {
        public CServiceDisclaimerFinder()
        {

        }
        public virtual void Create(Common.IServicesContainer parentContainer)
        {

        }

        void CPPSample_HTML_CServiceDisclaimerFinder_constructor()
        {

        }
        void CPPSample_HTML_CServiceDisclaimerFinder_destructor()
        {

        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }


        public void Dispose()
        {
            Dispose(true);
            // Keeps the runtime from finalizing an object that has already been disposed.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IServiceComponent Members

        /// <summary>
        /// The constant false tells any caller that checks it to keep this component after a
        /// settings change.
        /// </summary>
        public virtual bool KillAfterSettingsChange
        {
            get { return false; }
        }
        #endregion

        #region IContainableComponent Members

        public virtual void Reset()
        {

        }

        #endregion
    }
    public class CUniqueCounterGenerator
    {
        public CUniqueCounterGenerator()
        {


        }
    }
}
