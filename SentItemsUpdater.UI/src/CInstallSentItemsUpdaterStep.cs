/*
 * One step of the install script, holding what it runs on install and uninstall, the equivalent
 * manual script text, and the outcome. Install runs the optional check first, then either the
 * custom action or the PowerShell command list. Any exception ends the step early, and its message
 * lands in Error with Status set to ERROR.
 */
using System;
using System.Collections.Generic;
using SentItemsUpdater.UI.Support;

namespace SentItemsUpdater.UI
{
    public class CInstallSentItemsUpdaterStep
    {
        public string Title { get; set; }
        /// <summary>
        /// Read by the installer after each step; only the constructors, the exception handlers and
        /// outside callers set it.
        /// </summary>
        public Status Status { get; set; }
        /// <summary>
        /// Run before the install action on every Install; its own outcome-dependent commands carry
        /// out the conditional work.
        /// </summary>
        public CInstallSentItemsUpdaterStepCheck CheckInstallStep { get; set; }
        public List<CCommandPS> PowerShellInstallCommands { get; set; } 
        public List<CCommandPS> PowerShellUninstallCommands { get; set; }
        public string PowerShellManualInstallScript { get; set; }
        public string PowerShellManualUninstallScript { get; set; }
        public string Error { get; set; }
        /// <summary>
        /// Takes precedence: when set, PowerShellInstallCommands are ignored.
        /// </summary>
        public ICustomAction CustomActionInstall { get; set; }
        public ICustomAction CustomActionUninstall { get; set; }
        public IconType IconType { get; set; }

        public CInstallSentItemsUpdaterStep()
        {
        }

        /// <summary>
        /// Only this constructor and the ones taking a Status or the manual scripts set Status; the
        /// IconType-only constructor leaves it at its default value.
        /// </summary>
        public CInstallSentItemsUpdaterStep(string title)
        {
            Title = title;
            Status = Status.OK;
        }

        public CInstallSentItemsUpdaterStep(string title,Status status)
        {
            Title = title;
            Status = status;
        }

        public CInstallSentItemsUpdaterStep(string title, IconType iconType)
        {
            Title = title;
            IconType = iconType;
        }

        public CInstallSentItemsUpdaterStep(string title, Status status,IconType iconType)
        {
            Title = title;
            Status = status;
            IconType = iconType;
        }

        /// <summary>
        /// Stores the title, the status and both manual scripts.
        /// </summary>
        public CInstallSentItemsUpdaterStep(string title, string PowerShellInstallScript, string PowerShellUnInstallScript)
        {
            Title = title;
            Status = Status.OK;
            PowerShellManualInstallScript = PowerShellInstallScript;
            PowerShellManualUninstallScript = PowerShellUnInstallScript;
        }

        public void Install()
        {
            try
            {
                CLogFiles.Add(string.Format("Installing Step - {0}", Title));
                // Runs even when a custom action or command list follows, so a step can do its
                // work through the check alone.
                if (CheckInstallStep != null)
					CheckInstallStep.Proceed();

                if (CustomActionInstall != null)
                {
                    CustomActionInstall.Proceed();
                }
                else if (PowerShellInstallCommands != null)
                {
                    // Commands run in list order, and an exception from one skips the rest.
                    foreach (CCommandPS command in PowerShellInstallCommands)
                    {
                        command.Proceed();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept for display; the stack trace goes to the log.
                Error = ex.Message;
                CLogFiles.Add(string.Format("Exception {0}", ex.StackTrace));
                Status = Status.ERROR;
            }
        }

        /// <summary>
        /// Uninstall runs no check; it uses the uninstall custom action if set, otherwise the
        /// uninstall command list, otherwise nothing.
        /// </summary>
        public void Uninstall()
        {
            try
            {
                CLogFiles.Add(string.Format("Uninstalling Step - {0}", Title));

                if (CustomActionUninstall != null)
                {
                    CustomActionUninstall.Proceed();
                }
                else if(PowerShellUninstallCommands != null)
                {
                    foreach (CCommandPS command in PowerShellUninstallCommands)
                    {
                        command.Proceed();
                    }
                }
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                CLogFiles.Add(string.Format("Exception {0}", ex.StackTrace));
                Status = Status.ERROR;
            }
        }
    }
}
