/*
 * Tests the Sent Items Updater installer and client, each test against its own files for the
 * organization, the service database and the shell transcript. The constructor points those files
 * into a per-test folder through environment variables and sets the DNS domain the account names
 * are built from. FailedInstall hides the service program so the install fails at its service
 * step; the install, uninstall and retry tests start from there, and Dispose puts the program back
 * and removes every service. The client test starts the service program as a child process, hands
 * it a message built with MimeKit and a TNEF part, and reads what it wrote to its output folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Exchange.Data.ContentTypes.Tnef;
using MimeKit;
using SentItemsUpdater.Interface;
using SentItemsUpdater.UI;
using SentItemsUpdater.UI.Support;
using ServiceControlManager;
using Xunit;

namespace ExchangeRules.Tests
{
    /// <summary>
    /// The Sent Items Updater client (SentItemsUpdater.Interface) and installer
    /// (SentItemsUpdater.UI). The client against the service stand-in; the installer against the
    /// Exchange Management Shell and service control manager stand-ins, each test with its own
    /// organization, services and transcript.
    /// </summary>
    public class SentItemsUpdaterTests : IDisposable
    {
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "siu-" + Guid.NewGuid().ToString("N"));
        readonly string m_strServiceExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SentItemsUpdater.Service.exe");

        public SentItemsUpdaterTests()
        {
            Directory.CreateDirectory(m_strDir);
            // The domain here is the one that appears in the account identities checked below,
            // e.g. 'example.com/Users/Agent X'.
            Environment.SetEnvironmentVariable("USERDNSDOMAIN", "example.com");
            Environment.SetEnvironmentVariable("EXCHANGE_ORGANIZATION", Path.Combine(m_strDir, "organization.txt"));
            Environment.SetEnvironmentVariable("SERVICE_CONTROL_MANAGER_DB", Path.Combine(m_strDir, "services.txt"));
            Environment.SetEnvironmentVariable("EXCHANGE_SHELL_TRANSCRIPT", Path.Combine(m_strDir, "transcript.log"));
        }

        public void Dispose()
        {
            // Puts the service program back when a test moved it away and did not restore it, so
            // later tests find it.
            if (File.Exists(m_strServiceExe + ".away"))
                File.Move(m_strServiceExe + ".away", m_strServiceExe);
            // Removes every service record, including those an install or retry registered.
            foreach (ServiceRecord service in Scm.List())
                Scm.Delete(service.Name);
            Directory.Delete(m_strDir, true);
        }

        string Transcript { get { return File.ReadAllText(Path.Combine(m_strDir, "transcript.log")); } }

        /// <summary>Runs an install that fails at the service step: its program is not in the setup folder.</summary>
        CInstallSentItemsUpdater FailedInstall()
        {
            // With the program absent from the setup folder, the install fails at the step that
            // installs the service.
            if (File.Exists(m_strServiceExe))
                File.Move(m_strServiceExe, m_strServiceExe + ".away");
            CInstallSentItemsUpdater install = new CInstallSentItemsUpdater();
            install.FaildStep = new CFailedScript(false, false, false, false, false, false);
            // The password contains $ and a double quote, so the transcript shows how they are
            // escaped for PowerShell.
            Assert.False(install.Install("Agent X", "Pa$$\"w0rd"));
            return install;
        }

        [Fact]
        public void Install_StopsAtTheFailingStepAndMarksTheLaterOnes()
        {
            CInstallSentItemsUpdater install = FailedInstall();

            // The first four steps succeed, the fifth (the service step) fails, and the step after
            // it is marked as a warning rather than run.
            Assert.Equal(new[] { Status.OK, Status.OK, Status.OK, Status.OK, Status.ERROR, Status.WARNING },
                install.Steps.Select(s => s.Status).ToArray());
            Assert.Contains("SentItemsUpdater.Service.exe", install.Steps[4].Error);
            // The alias is the account name with its space removed.
            Assert.Contains("Enable-Mailbox -Identity 'example.com/Users/Agent X' -Alias 'AgentX'", Transcript);
            // Each $ and the quote are preceded by a backtick, the PowerShell escape character,
            // inside the double-quoted argument.
            Assert.Contains("$newUser.psbase.Invoke(\"SetPassword\",\"Pa`$`$`\"w0rd\")", Transcript);
        }

        [Fact]
        public void Uninstall_RunsTheStepsInReverseAndRemovesTheService()
        {
            CInstallSentItemsUpdater install = FailedInstall();
            // A service record exists even after the failed install, so Uninstall has one to
            // remove.
            Assert.NotNull(Scm.Open(CDefs.ServiceName));
            // The log file is shared, so only the text appended after this length belongs to this
            // uninstall.
            long nLogStart = new FileInfo(CLogFiles.LogFilePath).Length;

            Assert.True(install.Uninstall());

            string strLog;
            using (FileStream stream = File.OpenRead(CLogFiles.LogFilePath))
            {
                stream.Position = nLogStart;
                strLog = new StreamReader(stream).ReadToEnd();
            }
            // Takes the text after " - " on each "Uninstalling Step - " line, which is the step
            // title.
            string[] steps = strLog.Split('\n').Where(l => l.Contains("Uninstalling Step - ")).Select(l => l.Substring(l.IndexOf(" - ") + 3).Trim()).ToArray();
            // Uninstall must log the steps in exactly the reverse of the install order.
            Assert.Equal(install.Steps.Select(s => s.Title).Reverse().ToArray(), steps);
            Assert.Null(Scm.Open(CDefs.ServiceName));
        }
    
        [Fact]
        public void Retry_RunsTheFailedStepsAgainAndCompletesTheInstall()
        {
            CInstallSentItemsUpdater install = FailedInstall();
            File.Move(m_strServiceExe + ".away", m_strServiceExe);
            // The transcript length before the retry marks where the retry's own commands begin.
            int nTranscript = Transcript.Length;

            FormError formError = new FormError { AllowRetry = true };
            // Clicking Retry once the form is shown lets ShowDialog return without any user.
            formError.Shown += (sender, e) => FindButton(formError, "Retry").PerformClick();
            Assert.Equal(DialogResult.Retry, formError.ShowDialog(install));
            CFailedScript failed = formError.FailedScript;
            // Only the last two flags (install and start the service) are set, in the step order
            // of the install.
            Assert.Equal(new[] { false, false, false, false, true, true },
                new[] { failed.CreateUser, failed.CreateMailBox, failed.HiddenMailBox, failed.AddFullAccess, failed.InstallService, failed.StartService });
            install.FaildStep = failed;

            // Install without arguments reuses the account and password from the failed run.
            Assert.True(install.Install());
            Assert.All(install.Steps, s => Assert.Equal(Status.OK, s.Status));
            ServiceRecord service = Scm.Open(CDefs.ServiceName);
            Assert.Equal(ServiceState.Running, service.State);
            Assert.Equal("example.com\\Agent X", service.StartName);
            string strRetry = Transcript.Substring(nTranscript);
            Assert.Contains("$mc.PSBase.InvokeMethod($method,$inparams,$null)", strRetry);
            // The user creation and mailbox steps must not be run again on retry.
            Assert.DoesNotContain("$usersOU.Create(", strRetry);
            Assert.DoesNotContain("Enable-Mailbox", strRetry);
            // The retried step's script to run by hand: one statement a line.
            string[] lines = install.Steps[4].PowerShellManualInstallScript.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // Split by Environment.NewLine, the script must hold each of these statements as a
            // whole line.
            Assert.Contains("$service = Get-WmiObject -Class Win32_Service -Filter \"Name = '" + CDefs.ServiceName + "'\"", lines);
            Assert.Contains("$accountEmail = \"example.com\\Agent X\"", lines);
            Assert.Contains(lines, l => l.StartsWith("$service.Change("));
        }

        static Button FindButton(Control parent, string strText)
        {
            foreach (Control control in parent.Controls)
            {
                // Searches depth first; a button whose text differs is not searched further, and a
                // nested hit already has the text.
                Button button = control as Button ?? FindButton(control, strText);
                if (button != null && button.Text == strText)
                    return button;
            }
            return null;
        }

        [Fact]
        public void Client_HandsTheSentMessageToTheService()
        {
            // The search key is written as a raw TNEF property under the tag given, and the
            // service must report it as Base64.
            byte[] searchKey = { 0x12, 0x34, 0xAB, 0xCD };
            MemoryStream tnef = new MemoryStream();
            TnefWriter writer = new TnefWriter(tnef, 0);
            writer.WriteTnefVersion();
            writer.StartAttribute(TnefAttributeTag.MapiProperties, TnefAttributeLevel.Message);
            writer.StartProperty(new TnefPropertyTag(0x300B0102));
            writer.WritePropertyRawValue(searchKey, 0, searchKey.Length);
            writer.Close();
            MimeMessage message = new MimeMessage();
            message.From.Add(new MailboxAddress("Ann", "ann@example.com"));
            message.To.Add(new MailboxAddress("Bob", "bob@example.com"));
            message.Subject = "Quarterly report";
            message.MessageId = "report-1@example.com";
            TextPart body = new TextPart("plain") { Text = "Hello" };
            // A non-default charset checks that the body's charset reaches the service.
            body.ContentType.Charset = "iso-8859-2";
            message.Body = new Multipart("mixed") { body, new MimePart("application", "ms-tnef") { Content = new MimeContent(new MemoryStream(tnef.ToArray())) } };
            string strEml = Path.Combine(m_strDir, "sent.eml");
            message.WriteTo(strEml);

            string strOutput = Path.Combine(m_strDir, "service");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + m_strServiceExe + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["SENT_ITEMS_UPDATER_OUTPUT"] = strOutput;
            using (Process service = Process.Start(info))
            {
                try
                {
                    // Waits for the first line of the service's output before sending, so the
                    // client does not start before the service.
                    service.StandardOutput.ReadLine();
                    CSentItemsUpdaterClient.Proceed(TransportHost.CTransportHost.LoadMailItem(strEml), new CUpdaterSettings { ReplaceOutlookCopy = true }, true);
                }
                finally
                {
                    // Kill in finally, so a failing Proceed does not leave the service process
                    // running.
                    service.Kill();
                }
            }

            // The service writes the message's fields to 1.txt and the message itself to 1.eml in
            // the output folder.
            string strGot = File.ReadAllText(Path.Combine(strOutput, "1.txt"));
            Assert.Contains("MessageId: <report-1@example.com>", strGot);
            Assert.Contains("EmailFrom: ann@example.com", strGot);
            Assert.Contains("Subject: Quarterly report", strGot);
            Assert.Contains("CharsetName: iso-8859-2", strGot);
            Assert.Contains("SearchKey: " + Convert.ToBase64String(searchKey), strGot);
            Assert.Contains("IsResend: True", strGot);
            Assert.Contains("ReplaceOutlookCopy: True", strGot);
            Assert.Equal("Quarterly report", MimeMessage.Load(Path.Combine(strOutput, "1.eml")).Subject);
        }
    }
}
