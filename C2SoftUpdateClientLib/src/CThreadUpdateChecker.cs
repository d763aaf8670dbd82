/*
 * Runs periodic update checks for one upgrade code on a background STA thread. Start loads the
 * product's settings and launches MainThreadProc, which wakes every two seconds and runs a
 * CUpdateChecker once the wait since the last check has passed. It then raises
 * OnNewUpdateAvailable so the host can answer install, remind or skip. Each answer updates the
 * shared settings object and saves it, and install ends the thread. Stop signals the kill event
 * and, if the thread does not finish, aborts it and the request in flight.
 */
using System;
using System.Linq;
using System.Threading;
using C2Common.LogFile;
using C2Common;

namespace C2SoftUpdateClientLib
{
    public class CThreadUpdateChecker
    {
        #region Properties

        // Note that:
        // we need volatile in order to prevent the compiler and/or processor from reordering instructions between threads in a way that changes the meaning.
        Thread m_thread;
        volatile string m_strUpgradeCode = "";
        volatile CThreadUpdateCheckerSettings m_settings = new CThreadUpdateCheckerSettings();
        /// <summary>
        /// Set by the worker for each check and read by Stop to cancel its web request.
        /// </summary>
        CUpdateChecker m_checker = null;
        /// <summary>
        /// Set by Stop and consumed by the worker's wait; Start resets it so that a signal left by
        /// an earlier Stop does not end the new thread at once.
        /// </summary>
        AutoResetEvent m_eventKill = new AutoResetEvent( false );
        C2LogFileManaged m_logFile = null;
        CUpdateCheckerParams m_checkerParams = null;


        // The event OnNewUpdateAvailable allows to notify the foremost application about avaiable upgrades
        // and pass the custom response back to the SoftUpdater. This response would have an impact on the current
        // update search and follow the smallest unsatisfied update for which the OnNewUpdateAvailable is queried by
        // this class
        public event Function<CUpdateDescriptor, CNewUpdateNotificationResponse> OnNewUpdateAvailable;
        #endregion

        #region Interface
        public CThreadUpdateChecker( C2LogFileManaged logFile, CUpdateCheckerParams checkerParams )
        {
            m_logFile = logFile;
            m_checkerParams = checkerParams;
        }

        public void Start( string strUpgradeCode )
        {
            // A Start while the worker is alive is ignored, and the first upgrade code and
            // settings are kept.
            if ( null != m_thread &&
                 m_thread.IsAlive )
            {
                return;
            }

            m_logFile.LogInfoMessage( "Software Update Checker started. Loading settings." );
            // Settings load on the caller's thread, so a settings file or folder error comes out
            // of Start and no thread is created.
            m_settings = CThreadUpdateCheckerSettings.Load( strUpgradeCode );
            m_strUpgradeCode = strUpgradeCode;

            m_thread = new Thread( MainThreadProc );
            // STA lets handlers that show Windows Forms dialogs, as CNewUpdateNotificationHandler
            // does, run on this thread.
            m_thread.SetApartmentState( ApartmentState.STA );
            m_eventKill.Reset();
            m_thread.Start();
        }

        // stops the SoftUpdater by waiting for a graceful join of the worker
        // thread or by freeing the thread by the means of calling Abort()
        public void Stop()
        {
            m_eventKill.Set();
            if ( null != m_thread )
            {
                if ( !m_thread.Join( 2000 ) )
                {
                    m_thread.Abort();
                    if ( m_thread.IsAlive )
                    {
                        // When the first Abort leaves the thread alive, the pending web request is
                        // cancelled before aborting again; failures here are swallowed.
                        if ( null != m_checker )
                        {
                            try
                            {
                                m_checker.Abort();
                                m_thread.Abort();
                            }
                            catch
                            {

                            }
                        }
                    }
                }


            }
            m_thread = null;
        }

        public bool IsRunning()
        {
            if ( null == m_thread )
            {
                return false;
            }
            return m_thread.IsAlive;
        }
        #endregion

        #region Method Impl
        //
        // thread routine
        //
        private void MainThreadProc()
        {
            while ( true )
            {
                // standard tick interval
                if ( m_eventKill.WaitOne( 2 * 1000 ) )
                {
                    return;
                };

                try
                {
                    // check if checking time interval
                    DateTime timeCanCheckNow = m_settings.TimeLastCheckPerfomed + m_settings.TimeSpanNextUpdate;
                    // With a last check at 10:00 and a 15-minute span, ticks before 10:15 skip.
                    // Fresh settings have a last check far in the past and a zero span, so the
                    // first tick checks at once.
                    if ( DateTime.Now < timeCanCheckNow )
                    {
                        continue;
                    }

                    // The last-check time is set in memory before the check runs, so the next wait
                    // counts from the start of this one; it reaches the file only when a branch
                    // below stores the settings.
                    m_logFile.LogInfoMessage( "Checking for updates." );

                    // we count this check from this moment
                    m_settings.TimeLastCheckPerfomed = DateTime.Now;

                    // perform check!
                    m_checker = new CUpdateChecker( m_strUpgradeCode, m_checkerParams );

                    // this call may take a while
                    m_checker.Proceed();

                    // Result stays null when no product is installed for the upgrade code; a found
                    // update with no subscriber is also logged as none found.
                    WebServiceUpdate.CUpdateDesc result = m_checker.Result;
                    if ( null != result &&
                         result.IsUpdateRecommended &&
                         null != OnNewUpdateAvailable )
                    {
                        // IDs are matched exactly against those the user skipped earlier, which
                        // survive restarts, and no notification is raised for them.
                        m_logFile.LogInfoMessage( String.Format( "Update found: {0}", result.UpdateID ) );
                        // skip update if was rejected by user
                        if ( m_settings.SkippedUpdates.Contains( result.UpdateID ) )
                        {
                            m_logFile.LogInfoMessage( "This update was already skipped by user." );
                            continue;
                        }

                        // notify about new update
                        CNewUpdateNotificationResponse response =
                            OnNewUpdateAvailable( new CUpdateDescriptor( result.UpdateUrl,
                                                                         result.IsPatch,
                                                                         result.TargetVersion,
                                                                         result.Description ) );
                        // if notification event not attached, ignore
                        if ( null == response )
                        {
                            continue;
                        }
                        // take action requested by client
                        switch ( response.Action )
                        {
                            // The interval is reset and saved, then the worker returns, so no more
                            // checks run until Start is called again; an errors response matches
                            // no case and changes nothing.
                            case CNewUpdateNotificationResponse.EnumActionTakenByClient.actionInstallUpdates:
                                // install updates
                                m_settings.SetStandardTimeSpanNextUpdate( m_checkerParams.Interval );
                                CThreadUpdateCheckerSettings.Store( m_settings, m_strUpgradeCode );
                                return;
                            // The chosen span stays in force until a later install, skip or abort
                            // resets it, and storing it keeps it across restarts.
                            case CNewUpdateNotificationResponse.EnumActionTakenByClient.actionRemindMeLater:
                                m_settings.TimeSpanNextUpdate = response.SpanRemindMeAfter;
                                CThreadUpdateCheckerSettings.Store( m_settings, m_strUpgradeCode );
                                m_logFile.LogInfoMessage( "Update postponed." );
                                break;
                            case CNewUpdateNotificationResponse.EnumActionTakenByClient.actionSkipThisUpdate:
                                m_settings.SetStandardTimeSpanNextUpdate( m_checkerParams.Interval );
                                m_settings.SkippedUpdates.Add( result.UpdateID );
                                CThreadUpdateCheckerSettings.Store( m_settings, m_strUpgradeCode );
                                m_logFile.LogInfoMessage( "Update skipped by user." );
                                break;
                        }
                    }
                    else
                    {
                        m_logFile.LogInfoMessage( "No updates found." );
                    }
                }
                catch ( CUpdateAbortException )
                {
                    // Thrown when the user cancels a notification or download dialog: the wait
                    // restarts now at the standard interval and is saved, so the user is not asked
                    // again until it passes.
                    m_settings.TimeLastCheckPerfomed = DateTime.Now;
                    m_settings.SetStandardTimeSpanNextUpdate( m_checkerParams.Interval );

                    CThreadUpdateCheckerSettings.Store( m_settings, m_strUpgradeCode );
                    m_logFile.LogInfoMessage( "Update check aborted!." );
                }
                catch ( Exception )
                {
                    // surpress any exceptions that are thrown from CUpdateChecker.Proceed() in case connection timed out
                    // and the checks are to be performed normally in a periodic manner
                }
            }
        }
     #endregion
    }
}
