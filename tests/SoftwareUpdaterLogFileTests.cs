/*
 * Checks that the updater's log writer creates a single .txt file under SoftwareUpdaterLogs, with
 * a header written once and each message on its own line after a year.month.day hour:minute:second
 * timestamp.
 */
using System;
using System.IO;
using SELRANO.Shared.SoftwareUpdater.Support;
using Xunit;

namespace ExchangeRules.Tests
{
    public class SoftwareUpdaterLogFileTests
    {
        [Fact]
        public void WritesHeaderOnceAndPrefixesEachLine()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                var log = new CSoftwareUpdaterLogFile(dir + Path.DirectorySeparatorChar);
                log.LogInfoMessage("Checking for updates.");
                log.LogInfoMessage("Update found: 42");

                string[] files = Directory.GetFiles(Path.Combine(dir, "SoftwareUpdaterLogs"), "*.txt");
                string text = File.ReadAllText(Assert.Single(files));
                Assert.StartsWith("#---", text);
                Assert.Contains("Software Updater Log file", text);
                // Splitting on the header text gives one more piece than it has occurrences, so
                // this asserts exactly one header for two messages.
                Assert.Equal(1, text.Split(new[] { "Software Updater Log file" }, StringSplitOptions.None).Length - 1);
                // The leading \n requires the timestamp to start a line.
                Assert.Matches(@"\n\d{4}\.\d\d\.\d\d \d\d:\d\d:\d\d Checking for updates\.", text);
                Assert.Matches(@"\n\d{4}\.\d\d\.\d\d \d\d:\d\d:\d\d Update found: 42", text);
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
