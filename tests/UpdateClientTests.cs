/*
 * Runs the update checker thread end to end against an update service on a loopback port and an
 * installer database kept in the text file named by MSISTANDIN_DATABASE, where the product is
 * recorded at version 2.5.0.60. Each test instance gets its own temp folder, random upgrade code,
 * updates file and log folder. Start attaches a handler to OnNewUpdateAvailable and starts a
 * checker; tests then wait with WaitFor until Count finds the expected log message, and only then
 * stop the checker. Skip and postpone choices persist between runs in the per-upgrade-code
 * settings file under ApplicationData, which the tests inspect and Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using C2Common;
using C2Interop;
using C2SoftUpdateClientLib;
using C2WinControls.C2Forms;
using SELRANO.Shared.SoftwareUpdater.Support;
using UpdateServiceStub;
using Xunit;

namespace ExchangeRules.Tests
{
    /// <summary>
    /// The update client (C2SoftUpdateClientLib) with SELRANO.Shared.SoftwareUpdater.Support's log
    /// file, against the update service and the Windows Installer stand-ins. The installed product
    /// is at version 2.5.0.60.
    /// </summary>
    public class UpdateClientTests : IDisposable
    {
        const string ProductCode = "{0F1E2D3C-4B5A-4978-8695-A4B3C2D1E0F9}";
        const string PatchCode = "{11223344-5566-4778-899A-ABBCCDDEEFF0}";
        /// <summary>
        /// A random upgrade code keeps each test's settings file and service answers apart from
        /// other tests.
        /// </summary>
        readonly string upgradeCode = Guid.NewGuid().ToString("B").ToUpperInvariant();
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly string updatesFile;
        readonly int port;
        readonly CUpdateServiceStub service;
        readonly CSoftwareUpdaterLogFile log;

        public UpdateClientTests()
        {
            Directory.CreateDirectory(dir);
            string installed = Path.Combine(dir, "installed.txt");
            Environment.SetEnvironmentVariable("MSISTANDIN_DATABASE", installed);
            // Tab-separated fields: kind, product code, upgrade code, installed version, product
            // name.
            File.WriteAllText(installed, string.Format("product\t{0}\t{1}\t2.5.0.60\tTest Product\n", ProductCode, upgradeCode));
            updatesFile = Path.Combine(dir, "updates.txt");
            // Empty at first, so the service offers nothing until Updates writes a line.
            File.WriteAllText(updatesFile, "");
            port = FreePort();
            service = new CUpdateServiceStub(port, updatesFile);
            service.Start();
            log = new CSoftwareUpdaterLogFile(dir);
        }

        public void Dispose()
        {
            service.Stop();
            // The settings file lives outside dir, so it is deleted on its own.
            File.Delete(SettingsFile());
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UpdateIsOfferedForAnOlderVersionAndNoneForTheCurrentOne()
        {
            // Fields after the upgrade code: target version, package kind, id, package file name,
            // description.
            Updates("2.6.0.0\tmsi\tUPD-260\tProduct-2.6.0.0.msi\tVersion 2.6");
            CUpdateDescriptor offered = null;
            // The handler can fire more than once during a run; ?? keeps the first descriptor.
            CThreadUpdateChecker checker = Start(desc => { offered = offered ?? desc; return null; });
            WaitFor(() => offered != null);
            checker.Stop();
            Assert.Equal("2.6.0.0", offered.TargetVersion);
            Assert.False(offered.IsPatch);
            Assert.Equal(string.Format("http://127.0.0.1:{0}/packages/Product-2.6.0.0.msi", port), offered.URL);

            // The offered version equals the installed one, so no update is offered and the run
            // logs No updates found.
            Updates("2.5.0.60\tmsi\tUPD-250\tProduct-2.5.0.60.msi\tVersion 2.5");
            int nCalls = 0;
            checker = Start(desc => { nCalls++; return null; });
            WaitFor(() => Count("No updates found.") > 0);
            checker.Stop();
            Assert.Equal(0, nCalls);

            // The version asked about is the one installed.
            File.WriteAllText(Environment.GetEnvironmentVariable("MSISTANDIN_DATABASE"), string.Format("product\t{0}\t{1}\t2.6.0.0\tTest Product\n", ProductCode, upgradeCode));
            Updates("2.6.0.0\tmsi\tUPD-260\tProduct-2.6.0.0.msi\tVersion 2.6");
            checker = Start(desc => { nCalls++; return null; });
            // Greater than 1 because the previous run already logged the message once.
            WaitFor(() => Count("No updates found.") > 1);
            checker.Stop();
            Assert.Equal(0, nCalls);
        }

        [Fact]
        public void SkippedUpdateIsNotOfferedAgainInTheNextRun()
        {
            SkipUpdate();

            int nCalls = 0;
            CThreadUpdateChecker checker = Start(desc => { nCalls++; return null; });
            WaitFor(() => Count("This update was already skipped by user.") > 0);
            checker.Stop();
            Assert.Equal(0, nCalls);
        }

        [Fact]
        public void RemindLaterWaitsTheTimeAskedFor()
        {
            Updates("2.6.0.0\tmsi\tUPD-260\tProduct-2.6.0.0.msi\tVersion 2.6");
            int nCalls = 0;
            CThreadUpdateChecker checker = Start(desc => { nCalls++; return new CNewUpdateNotificationResponse(TimeSpan.FromHours(1)); });
            WaitFor(() => Count("Update postponed.") > 0);
            checker.Stop();

            checker = Start(desc => { nCalls++; return null; });
            // Both runs share one log; a single check in total means the second run made none
            // during the hour it was asked to wait.
            Thread.Sleep(4500);
            checker.Stop();
            Assert.Equal(1, nCalls);
            Assert.Equal(1, Count("Checking for updates."));
        }

        [Fact]
        public void ServiceThatDoesNotAnswerLeavesTheSettingsAsTheyWere()
        {
            SkipUpdate();
            // Snapshot of the settings file holding the skip, compared after a run that cannot
            // reach the service.
            byte[] before = File.ReadAllBytes(SettingsFile());
            int nChecks = Count("Checking for updates.");

            // A freshly freed port with nothing listening, so every check fails to connect.
            CThreadUpdateChecker checker = Start(desc => null, string.Format("http://127.0.0.1:{0}/SoftwareUpdateService.asmx", FreePort()));
            // Waiting for two more checks makes sure at least one failed check has finished before
            // comparing.
            WaitFor(() => Count("Checking for updates.") >= nChecks + 2);
            checker.Stop();
            Assert.Equal(before, File.ReadAllBytes(SettingsFile()));
        }

        [Fact]
        public void PatchDownloadIsAppliedThroughTheInstaller()
        {
            Updates(string.Format("2.5.0.61\tmsp\t{0}\tFix-2.5.0.61.msp\tCorrects the preview", PatchCode));
            // The package file holds the patch code and the product it targets as key=value lines.
            File.WriteAllText(Path.Combine(dir, "Fix-2.5.0.61.msp"), string.Format("PatchCode={0}\nTargetProductCode={1}\n", PatchCode, ProductCode));
            CDlgUpdateDownloader wndDownloader = null;
            CThreadUpdateChecker checker = Start(desc =>
            {
                // The timer is created inside the handler so it ticks on the same thread that
                // shows the notification dialog.
                AnswerNotification("m_rbInstall");
                return CNewUpdateNotificationHandler.OnNewUpdateAvailable("Test Product", desc, new CMsiPackageInstallerSyncImpl(), ref wndDownloader, log);
            });
            // an installed update ends the checker
            WaitFor(() => !checker.IsRunning(), 30000);
            Assert.Contains("Update installed.", Log());

            StringBuilder patch = new StringBuilder(100), transforms = new StringBuilder(100);
            int nLength = 100;
            // Index 0 asks for the first patch applied to the product; 0 is the success code, and
            // the buffers then hold its patch code and transforms.
            Assert.Equal(0, CMsiInterop.MsiEnumPatches(ProductCode, 0, patch, transforms, ref nLength));
            Assert.Equal(PatchCode, patch.ToString());
        }

        /// <summary>Answers the notification dialog the handler shows on this thread.</summary>
        static void AnswerNotification(string strChoice)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.OfType<CDlgUpdateNotification>().FirstOrDefault();
                // Waits until the dialog is actually shown; the timer stops before clicking so the
                // answer is given only once.
                if (dlg == null || !dlg.Visible) return;
                timer.Stop();
                ((RadioButton)dlg.Controls.Find(strChoice, true)[0]).Checked = true;
                ((Button)dlg.Controls.Find("m_btnOK", true)[0]).PerformClick();
            };
            timer.Start();
        }

        void SkipUpdate()
        {
            Updates("2.6.0.0\tmsi\tUPD-260\tProduct-2.6.0.0.msi\tVersion 2.6");
            // Answers every offer with skip, so the settings file records this update as skipped.
            CThreadUpdateChecker checker = Start(desc => new CNewUpdateNotificationResponse(CNewUpdateNotificationResponse.EnumActionTakenByClient.actionSkipThisUpdate));
            WaitFor(() => Count("Update skipped by user.") > 0);
            checker.Stop();
        }

        CThreadUpdateChecker Start(Function<CUpdateDescriptor, CNewUpdateNotificationResponse> handler, string strUrl = null)
        {
            // strUrl lets a test point the checker at another address; Interval is set to zero.
            var checkerParams = new CUpdateCheckerParams
            {
                UpdateServiceURL = strUrl ?? string.Format("http://127.0.0.1:{0}/SoftwareUpdateService.asmx", port),
                Interval = TimeSpan.Zero
            };
            var checker = new CThreadUpdateChecker(log, checkerParams);
            checker.OnNewUpdateAvailable += handler;
            checker.Start(upgradeCode);
            return checker;
        }

        void Updates(string strLine)
        {
            // Overwrites the file with a single line, keyed by this test's upgrade code.
            File.WriteAllText(updatesFile, upgradeCode + "\t" + strLine + "\n");
        }

        string Log()
        {
            string logs = Path.Combine(dir, "SoftwareUpdaterLogs");
            // Joins all log files in name order, or gives an empty string before any log exists.
            return Directory.Exists(logs) ? string.Concat(Directory.GetFiles(logs).OrderBy(f => f).Select(File.ReadAllText)) : "";
        }

        int Count(string strLine)
        {
            // Matches only lines ending in a space and the message, so the timestamp is skipped
            // and longer messages that merely contain the text are not counted.
            return Log().Split('\n').Count(l => l.TrimEnd().EndsWith(" " + strLine));
        }

        string SettingsFile()
        {
            // Per-user file named after the upgrade code, where the checker keeps skip and
            // postpone choices.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CalneLia Software Update", upgradeCode + ".dat");
        }

        static void WaitFor(Func<bool> condition, int nTimeoutMs = 15000)
        {
            // Fails the test with timed out once the deadline passes while the condition is still
            // false.
            DateTime end = DateTime.Now.AddMilliseconds(nTimeoutMs);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                // Mono posts the download's completion to the first thread that used Windows Forms,
                // which is this one when a window test ran before.
                Application.DoEvents();
                // Polls ten times a second.
                Thread.Sleep(100);
            }
        }

        static int FreePort()
        {
            // Binding port 0 lets the system choose a free port, which is released right away for
            // the caller to use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return nPort;
        }
    }
}
