using System;
using System.IO;
using System.Linq;
using SentItemsUpdater.UI;
using SentItemsUpdater.UI.Support;
using ServiceControlManager;
using Xunit;

namespace ExchangeRules.Tests
{
    /// <summary>
    /// The Sent Items Updater installer against the Exchange Management Shell and service control
    /// manager stand-ins, each test with its own organization, services and transcript.
    /// </summary>
    public class SentItemsUpdaterTests : IDisposable
    {
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "siu-" + Guid.NewGuid().ToString("N"));
        readonly string m_strServiceExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SentItemsUpdater.Service.exe");

        public SentItemsUpdaterTests()
        {
            Directory.CreateDirectory(m_strDir);
            Environment.SetEnvironmentVariable("USERDNSDOMAIN", "example.com");
            Environment.SetEnvironmentVariable("EXCHANGE_ORGANIZATION", Path.Combine(m_strDir, "organization.txt"));
            Environment.SetEnvironmentVariable("SERVICE_CONTROL_MANAGER_DB", Path.Combine(m_strDir, "services.txt"));
            Environment.SetEnvironmentVariable("EXCHANGE_SHELL_TRANSCRIPT", Path.Combine(m_strDir, "transcript.log"));
        }

        public void Dispose()
        {
            if (File.Exists(m_strServiceExe + ".away"))
                File.Move(m_strServiceExe + ".away", m_strServiceExe);
            foreach (ServiceRecord service in Scm.List())
                Scm.Delete(service.Name);
            Directory.Delete(m_strDir, true);
        }

        string Transcript { get { return File.ReadAllText(Path.Combine(m_strDir, "transcript.log")); } }

        /// <summary>Runs an install that fails at the service step: its program is not in the setup folder.</summary>
        CInstallSentItemsUpdater FailedInstall()
        {
            if (File.Exists(m_strServiceExe))
                File.Move(m_strServiceExe, m_strServiceExe + ".away");
            CInstallSentItemsUpdater install = new CInstallSentItemsUpdater();
            install.FaildStep = new CFailedScript(false, false, false, false, false, false);
            Assert.False(install.Install("Agent X", "Pa$$\"w0rd"));
            return install;
        }

        [Fact]
        public void Install_StopsAtTheFailingStepAndMarksTheLaterOnes()
        {
            CInstallSentItemsUpdater install = FailedInstall();

            Assert.Equal(new[] { Status.OK, Status.OK, Status.OK, Status.OK, Status.ERROR, Status.WARNING },
                install.Steps.Select(s => s.Status).ToArray());
            Assert.Contains("SentItemsUpdater.Service.exe", install.Steps[4].Error);
            Assert.Contains("Enable-Mailbox -Identity 'example.com/Users/Agent X' -Alias 'AgentX'", Transcript);
            Assert.Contains("$newUser.psbase.Invoke(\"SetPassword\",\"Pa`$`$`\"w0rd\")", Transcript);
        }

        [Fact]
        public void Uninstall_RunsTheStepsInReverseAndRemovesTheService()
        {
            CInstallSentItemsUpdater install = FailedInstall();
            Assert.NotNull(Scm.Open(CDefs.ServiceName));
            long nLogStart = new FileInfo(CLogFiles.LogFilePath).Length;

            Assert.True(install.Uninstall());

            string strLog;
            using (FileStream stream = File.OpenRead(CLogFiles.LogFilePath))
            {
                stream.Position = nLogStart;
                strLog = new StreamReader(stream).ReadToEnd();
            }
            string[] steps = strLog.Split('\n').Where(l => l.Contains("Uninstalling Step - ")).Select(l => l.Substring(l.IndexOf(" - ") + 3).Trim()).ToArray();
            Assert.Equal(install.Steps.Select(s => s.Title).Reverse().ToArray(), steps);
            Assert.Null(Scm.Open(CDefs.ServiceName));
        }
    }
}
