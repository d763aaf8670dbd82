/*
 * Runs the advanced settings editor's windows against the real product registry key, and runs the
 * settings server as a separate process that the tests call over remoting. ProductRegistryTest
 * empties the product key before and after each test, so every test starts with no values.
 * DialogRobot polls on a Windows Forms timer and feeds queued steps to the key dialog while the
 * test thread is blocked inside a button click that opened it modally; any other visible form is
 * counted as a message box and closed. SettingsServerProcess is an xunit class fixture: it stores
 * a free port as PortNumber, launches the service, waits until Echo answers, and stops the service
 * on dispose. The server tests then rewrite ServiceActive and AllowedUsers for each test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExchangeRulesLib;
using ExchangeRulesSupport;
using Microsoft.Win32;
using SELRANO.Settings.Server.Lib;
using SELRANO.Shared.AdvancedSettingsEditor;
using SELRANO.Shared.Settings.Remote;
using Xunit;

namespace ExchangeRules.Tests
{
    /// <summary>Clears the product's registry key (Mono keeps HKLM in a file) before and after.</summary>
    public abstract class ProductRegistryTest : IDisposable
    {
        /// <summary>
        /// xunit builds a new instance for each test, so every test sees an absent product key.
        /// </summary>
        protected ProductRegistryTest() { ClearProductKey(); }
        /// <summary>
        /// Virtual so a derived test can add cleanup; an override should still call this to keep
        /// the key cleared.
        /// </summary>
        public virtual void Dispose() { ClearProductKey(); }

        protected static void ClearProductKey()
        {
            // Passing false makes a missing key a no-op instead of an exception, so clearing twice
            // or on a fresh machine does not throw.
            Registry.LocalMachine.DeleteSubKeyTree(CProductConfig.RegistryPath, false);
        }

        protected static object ProductValue(string strName)
        {
            // Returns null both when the key is missing and when the value is missing, which is
            // what the removal asserts rely on.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CProductConfig.RegistryPath))
                return key == null ? null : key.GetValue(strName);
        }

        protected static void SetProductValue(string strName, object value, RegistryValueKind kind)
        {
            // CreateSubKey opens the key writable or creates it, so this works right after
            // ClearProductKey.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CProductConfig.RegistryPath))
                key.SetValue(strName, value, kind);
        }
    }

    public class AdvancedSettingsEditorTests : ProductRegistryTest
    {
        /// <summary>
        /// Reads a private instance field by name so the tests can reach the forms' controls; a
        /// misspelt name yields a null FieldInfo and a NullReferenceException, and a wrong type
        /// parameter throws on the cast.
        /// </summary>
        static T Field<T>(object owner, string strName)
        {
            return (T)owner.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Plays the Set key dialog: each step runs once the dialog is up and no message box is
        /// open; message boxes are counted and closed.
        /// </summary>
        class DialogRobot : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks through the UI message loop, which keeps running inside
            /// a modal dialog, so steps can act on the dialog while the opening click has not yet
            /// returned.
            /// </summary>
            readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer { Interval = 50 };
            /// <summary>
            /// Steps run in queue order, one per pass of the dialog; a refused value leaves the
            /// same dialog open for the next step.
            /// </summary>
            readonly Queue<Action<CDlgKeyEditWindow>> m_steps = new Queue<Action<CDlgKeyEditWindow>>();
            /// <summary>
            /// True from dequeuing a step until its delegate finishes, so ticks that arrive while
            /// the step's OK click shows a message box do not start the next step on that dialog.
            /// </summary>
            bool m_bBusy;
            public int MessageBoxes;

            public DialogRobot()
            {
                m_timer.Tick += delegate
                {
                    // Only visible forms are considered, so a dialog that is closing and already
                    // hidden is neither fed a step nor counted.
                    List<Form> forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    Form box = forms.FirstOrDefault(f => !(f is CDlgMainWindow) && !(f is CDlgKeyEditWindow));
                    // Any visible form other than the two editor windows is treated as a message
                    // box; the tick ends after closing it, so no step runs while one is up.
                    if (box != null) { MessageBoxes++; box.Close(); return; }
                    CDlgKeyEditWindow dlg = forms.OfType<CDlgKeyEditWindow>().FirstOrDefault();
                    // With an empty queue a shown dialog is left open, so each dialog needs enough
                    // steps queued to close it.
                    if (m_bBusy || dlg == null || m_steps.Count == 0) return;
                    Action<CDlgKeyEditWindow> step = m_steps.Dequeue();
                    m_bBusy = true;
                    // BeginInvoke posts the step rather than running it inside the tick, so the
                    // timer handler returns before the OK click can open a nested modal loop.
                    dlg.BeginInvoke((MethodInvoker)delegate { step(dlg); m_bBusy = false; });
                };
                m_timer.Start();
            }

            /// <summary>
            /// Queues one pass of the dialog: select the key by name (null keeps the current
            /// selection, as when editing or retrying), type the value and press OK.
            /// </summary>
            public void Step(string strKey, string strValue)
            {
                m_steps.Enqueue(dlg =>
                {
                    ComboBox keys = Field<ComboBox>(dlg, "m_wndCbKeyList");
                    if (strKey != null)
                        keys.SelectedIndex = keys.Items.Cast<CRegistryKeyItem>().ToList().FindIndex(i => i.Name == strKey);
                    Field<TextBox>(dlg, "m_wndTbKeyValue").Text = strValue;
                    Field<Button>(dlg, "m_wndBtnOk").PerformClick();
                });
            }

            /// <summary>
            /// Stops polling; any steps still queued are dropped.
            /// </summary>
            public void Dispose() { m_timer.Dispose(); }
        }

        static void Select(ListView list, string strName)
        {
            // Single throws when no row or more than one row has that text, so a missing or
            // duplicated row fails the test here.
            list.Items.Cast<ListViewItem>().Single(i => i.Text == strName).Selected = true;
        }

        [Fact]
        public void AddsEditsAndRemovesAValueOfEachTypeAndRefusesABadNumber()
        {
            // Each Add or Edit click blocks in the modal key dialog until the robot's steps close
            // it, so steps are queued before the click.
            using (CDlgMainWindow window = new CDlgMainWindow())
            using (DialogRobot robot = new DialogRobot())
            {
                window.Show();
                // Lets the window finish showing before the list is read; the list is empty
                // because the base constructor cleared the key.
                Application.DoEvents();
                ListView list = Field<ListView>(window, "m_wndLvSettingsList");
                Assert.Empty(list.Items);

                // DWord: "abc" is refused with a message and the dialog stays open; 75 is taken.
                robot.Step("DelayWhenDeleteOldArchives", "abc");
                // The null key keeps DelayWhenDeleteOldArchives selected from the refused first
                // pass, so the retry only changes the text.
                robot.Step(null, "75");
                Field<Button>(window, "m_wndBtnAdd").PerformClick();
                // The count is cumulative for the whole test, which is why it is still 1 after the
                // edits below.
                Assert.Equal(1, robot.MessageBoxes);
                // The value is stored as a DWord, so the registry returns a boxed int equal to 75.
                Assert.Equal(75, ProductValue("DelayWhenDeleteOldArchives"));

                robot.Step("AllowedUsers", "E:bob:secret");
                Field<Button>(window, "m_wndBtnAdd").PerformClick();
                Assert.Equal("E:bob:secret", ProductValue("AllowedUsers"));
                // Rows appear in the order the values were added, with the value in the second
                // column.
                Assert.Equal(new[] { "DelayWhenDeleteOldArchives|75", "AllowedUsers|E:bob:secret" },
                    list.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text));

                Select(list, "DelayWhenDeleteOldArchives");
                robot.Step(null, "90");
                // Edit opens the dialog on the selected value, so the step names no key.
                Field<Button>(window, "m_wndBtnEdit").PerformClick();
                Select(list, "AllowedUsers");
                robot.Step(null, "E:ann:other");
                Field<Button>(window, "m_wndBtnEdit").PerformClick();
                Assert.Equal(90, ProductValue("DelayWhenDeleteOldArchives"));
                Assert.Equal("E:ann:other", ProductValue("AllowedUsers"));
                Assert.Equal(1, robot.MessageBoxes);

                Select(list, "DelayWhenDeleteOldArchives");
                Field<Button>(window, "m_wndBtnRemove").PerformClick();
                Select(list, "AllowedUsers");
                Field<Button>(window, "m_wndBtnRemove").PerformClick();
                // Removing deletes the registry value itself, not only its row.
                Assert.Null(ProductValue("DelayWhenDeleteOldArchives"));
                Assert.Null(ProductValue("AllowedUsers"));
                Assert.Empty(list.Items);
                window.Close();
            }
        }

        [Fact]
        public void EnumerateFillsInTheExchangeServersOfTheDirectory()
        {
            // One string key whose enumerator is ExchangeServerEnumerator, which the dialog's
            // enumerate button runs.
            List<CRegistryKeyItem> keys = new List<CRegistryKeyItem> { new CRegistryKeyItem("Servers", "", RegistryValueKind.String, EnumGenerator.ExchangeServerEnumerator) };
            using (CDlgKeyEditWindow dlg = new CDlgKeyEditWindow(keys))
            using (DialogRobot robot = new DialogRobot())
            {
                dlg.Show();
                Application.DoEvents();
                // This click opens no key dialog, so no steps are queued; the robot only counts
                // any message box the lookup shows.
                Field<Button>(dlg, "m_wndBtnEnumerateServers").PerformClick();
                Assert.Equal(0, robot.MessageBoxes);
                // The names come back joined by semicolons and are sorted first, so enumeration
                // order does not matter.
                Assert.Equal(new[] { "EXCH01", "EXCH02" }, Field<TextBox>(dlg, "m_wndTbKeyValue").Text.Split(';').OrderBy(n => n));
                dlg.Close();
            }
        }
    }
}

namespace ExchangeRules.Tests
{
    /// <summary>
    /// Runs the settings server from the tests' folder with mono-service, on a free loopback port.
    /// </summary>
    public sealed class SettingsServerProcess : IDisposable
    {
        /// <summary>
        /// The lock file gets a fresh GUID name, and Dispose parses a process id from it to stop
        /// the service.
        /// </summary>
        readonly string m_strLockFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lock");
        public readonly int Port;

        public SettingsServerProcess()
        {
            // Port 0 lets the system pick a free loopback port; the listener is stopped at once so
            // the port can be handed to the server.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The chosen port is written as PortNumber before the service is launched.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CProductConfig.RegistryPath))
                key.SetValue("PortNumber", Port, RegistryValueKind.DWord);
            // The service executable is expected next to the assembly that defines
            // ISettingsServer, and that folder is passed to mono-service with -d.
            string strDir = Path.GetDirectoryName(typeof(ISettingsServer).Assembly.Location);
            // WaitForExit waits only for the launcher; readiness is checked by the loop below.
            Process.Start(new ProcessStartInfo("mono-service", string.Format("-l:\"{0}\" -d:\"{1}\" SELRANO.Settings.Server.exe", m_strLockFile, strDir)) { UseShellExecute = false }).WaitForExit();

            // Polls Echo every 200 ms; after 102 failed tries, about 20 seconds of sleeps, the
            // last error is rethrown.
            for (int i = 0; ; i++)
            {
                try { Tcp.Echo("up"); break; }
                catch (Exception) { if (i > 100) throw; Thread.Sleep(200); }
            }
        }

        public ISettingsServer Tcp
        {
            // Each get builds a new remoting proxy; Activator.GetObject does not contact the
            // server, so a server that is down only shows on the first call.
            get { return (ISettingsServer)Activator.GetObject(typeof(ISettingsServer), "tcp://127.0.0.1:" + Port + "/CalneLiaSettingsServer"); }
        }

        public ISettingsServer Ipc
        {
            // The ipc address uses a fixed channel name, so it does not depend on the chosen port.
            get { return (ISettingsServer)Activator.GetObject(typeof(ISettingsServer), "ipc://CalneLiaExchangeRulesSettings/CalneLiaSettingsServer.rem"); }
        }

        public void Dispose()
        {
            // If no lock file exists, nothing is stopped.
            if (File.Exists(m_strLockFile))
            {
                Process service = Process.GetProcessById(int.Parse(File.ReadAllText(m_strLockFile).Trim()));
                // kill without a signal sends SIGTERM so the service can shut down; it is killed
                // outright only if still running after 10 seconds.
                Process.Start(new ProcessStartInfo("kill", service.Id.ToString()) { UseShellExecute = false }).WaitForExit();
                if (!service.WaitForExit(10000)) service.Kill();
            }
        }
    }

    /// <summary>
    /// IClassFixture shares one server process across this class's tests, while the base
    /// constructor still clears the product key before each test.
    /// </summary>
    public class SettingsServerTests : ProductRegistryTest, IClassFixture<SettingsServerProcess>
    {
        const string CarolDn = "CN=Carol White,OU=Engineering,DC=example,DC=com";
        const string SalesTeamDn = "CN=Sales Team,CN=Users,DC=example,DC=com";
        readonly SettingsServerProcess m_server;

        public SettingsServerTests(SettingsServerProcess server)
        {
            m_server = server;
        }

        /// <summary>
        /// AllowedUsers is a semicolon-separated list; the tests write U: for a user DN, U+: for a
        /// user given advanced rights, G: for a group DN and E:name:password for an external user.
        /// </summary>
        static void Configure(bool bActive, string strAllowedUsers)
        {
            SetProductValue("ServiceActive", bActive ? 1 : 0, RegistryValueKind.DWord);
            SetProductValue("AllowedUsers", strAllowedUsers, RegistryValueKind.String);
        }

        [Fact]
        public void AnswersEchoOverBothChannels()
        {
            Assert.Equal("over tcp", m_server.Tcp.Echo("over tcp"));
            Assert.Equal("over ipc", m_server.Ipc.Echo("over ipc"));
        }

        [Fact]
        public void RefusesWhenInactiveAndCallersNotAllowed()
        {
            // A null descriptor means refused: an inactive service refuses even a listed user.
            Configure(false, "U:" + CarolDn + ";E:bob:secret");
            Assert.Null(m_server.Tcp.GetSettingsEx(new CSecurityDescUser(new ADDistinguishedName(CarolDn))));

            Configure(true, "U:" + CarolDn + ";G:" + SalesTeamDn + ";E:bob:secret");
            // After activation a DN that is neither listed nor in the listed group is still
            // refused.
            Assert.Null(m_server.Tcp.GetSettingsEx(new CSecurityDescUser(new ADDistinguishedName("CN=Dave Brown,OU=Engineering,DC=example,DC=com"))));
            Assert.Null(m_server.Tcp.GetSettingsEx(new CSecurityDescExternalUser("bob", "wrong")));
            // A listed password under another name is refused, so the password alone does not
            // match an entry.
            Assert.Null(m_server.Tcp.GetSettingsEx(new CSecurityDescExternalUser("carol", "secret")));
        }

        [Fact]
        public void GivesTheSettingsToAnAllowedUserGroupMemberAndExternalUser()
        {
            // Spaces after the semicolons are tolerated, and the U+ entry is the one expected to
            // get advanced rights.
            Configure(true, "U+:" + CarolDn + "; G:" + SalesTeamDn + "; E:bob:secret");

            // The DN is given in lower case, so a match here shows the comparison ignores case.
            CSettingsDescriptor forCarol = m_server.Ipc.GetSettingsEx(new CSecurityDescUser(new ADDistinguishedName("cn=carol white,ou=engineering,dc=example,dc=com")));
            Assert.NotNull(forCarol);
            Assert.True(forCarol.AdvancedRights);
            Assert.NotNull(forCarol.Settings.RulesContainer);

            // This DN is not listed itself, so it can only be let in through the G: entry.
            CSettingsDescriptor forMember = m_server.Tcp.GetSettingsEx(new CSecurityDescUser(new ADDistinguishedName("CN=Bob Jones,OU=Sales,DC=example,DC=com")));
            Assert.NotNull(forMember);
            Assert.False(forMember.AdvancedRights);

            // The external name is sent in upper case, so names match regardless of case.
            CSettingsDescriptor forBob = m_server.Tcp.GetSettingsEx(new CSecurityDescExternalUser("BOB", "secret"));
            Assert.NotNull(forBob);
            Assert.False(forBob.AdvancedRights);
        }

        [Fact]
        public void PutSettingsStoresWhatTheNextGetSettingsExReturns()
        {
            string strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The stored settings are taken to be ExchangeRules.dat beside the assembly that
            // defines CSettings; deleting it in finally keeps these rules from reaching other
            // tests.
            string strDat = Path.Combine(Path.GetDirectoryName(typeof(CSettings).Assembly.Location), "ExchangeRules.dat");
            try
            {
                Directory.CreateDirectory(strDir);
                string strHtml = Path.Combine(strDir, "Footer.html");
                string strText = Path.Combine(strDir, "Footer.txt");
                string strImage = Path.Combine(strDir, "logo.png");
                // The HTML template refers to logo.png, which is why three files are expected
                // back: both templates and the image.
                File.WriteAllText(strHtml, "<p>Regards</p><img src=\"logo.png\">");
                File.WriteAllText(strText, "Regards");
                File.WriteAllBytes(strImage, new byte[] { 1, 2, 3 });

                CRuleDescContainer rules = new CRuleDescContainer();
                rules.Add(new CRuleDescDisclaimer("Footer") { Active = true, HtmlDisclaimerTemplatePath = strHtml, PureTextDisclaimerTemplatePath = strText });
                CActionsImagesContainer files = new CActionsImagesContainer();
                // LoadFromDisk reads the files the rules point to into memory, so the folder can
                // be deleted before sending and only the sent copies remain.
                files.LoadFromDisk(rules);
                Directory.Delete(strDir, true);

                Configure(true, "E:bob:secret");
                m_server.Tcp.PutSettings(new CSettingsContainer(rules), files);

                CSettingsDescriptor back = m_server.Tcp.GetSettingsEx(new CSecurityDescExternalUser("bob", "secret"));
                CRuleDescDisclaimer rule = (CRuleDescDisclaimer)Assert.Single(back.Settings.RulesContainer);
                Assert.Equal("Footer", rule.Name);
                // Paths come back as they were sent, and files are keyed by their original full
                // paths even though that folder is gone.
                Assert.Equal(strHtml, rule.HtmlDisclaimerTemplatePath);
                Assert.Equal(new[] { 1, 2, 3 }, back.ActionsImages.Files[strImage].Select(b => (int)b));
                // The folder was deleted before sending, so this read succeeds only because the
                // round trip wrote the files back to their paths.
                Assert.Equal("Regards", File.ReadAllText(strText));
                Assert.Equal(3, back.ActionsImages.Files.Count);
            }
            finally
            {
                // The folder is normally already gone; this covers a failure before the deletion
                // above.
                if (Directory.Exists(strDir)) Directory.Delete(strDir, true);
                File.Delete(strDat);
            }
        }
    }
}
