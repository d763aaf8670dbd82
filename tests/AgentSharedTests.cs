using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Agent.Shared;
using C2Common.LogFile;
using Microsoft.Exchange.Data.Transport;
using SELRANO.Shared.RulesProcessor;
using Xunit;

namespace ExchangeRules.Tests
{
    /// <summary>Agent.Shared's log file of this version, kept in memory.</summary>
    class SharedTestLogFile : Common.IAgentLogFile
    {
        /// <summary>
        /// Every message, error, event-log text and exception text is appended here in call order;
        /// levels and additional info are dropped.
        /// </summary>
        public List<string> Lines = new List<string>();
        public void LogInfoMessage(string strInfo, EnumC2LogFileLevel level) { Lines.Add(strInfo); }
        public void LogInfoMessage(string strInfo) { Lines.Add(strInfo); }
        public void LogInfoMulitiline(string strInfo, EnumC2LogFileLevel level) { Lines.Add(strInfo); }
        public bool LogErrorMessage(string strError) { Lines.Add(strError); return true; }
        public void LogException(Exception ex) { Lines.Add(ex.ToString()); }
        public void LogException(Exception ex, string strAdditionalInfo) { Lines.Add(ex.ToString()); }
        public void SystemEventLogError(string strErrorMessage) { Lines.Add(strErrorMessage); }
        public void SystemEventLogWarning(string strErrorMessage) { Lines.Add(strErrorMessage); }
        /// <summary>
        /// There is no file to rotate, so the count limit and reset do nothing, and the level
        /// reported is fixed at Debug.
        /// </summary>
        public void SetMaxLogsCount(long nMaxLogsCount) { }
        public void ResetIfNecessary() { }
        public EnumC2LogFileLevel LogLevel { get { return EnumC2LogFileLevel.Debug; } }
    }

    public class AgentSharedTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps runs apart, so the started-processing file read by two
        /// managers in one test is never shared with another test.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "agentshared-" + Guid.NewGuid());
        readonly SharedTestLogFile m_log = new SharedTestLogFile();

        public AgentSharedTests() { Directory.CreateDirectory(m_dir); }

        /// <summary>
        /// Deletes recursively, so the .eml and .xml files a test wrote go with the folder.
        /// </summary>
        public void Dispose() { Directory.Delete(m_dir, true); }

        /// <summary>
        /// Writes a plain-text message with one sender, two recipients and a Message-ID built from
        /// id, then loads it. Calling it again with the same id, as the started-processing test
        /// does with "s1", gives a new MailItem carrying the same Message-ID.
        /// </summary>
        MailItem Message(string id)
        {
            string path = Path.Combine(m_dir, id + ".eml");
            File.WriteAllText(path,
                "From: Ann <ann@example.com>\r\nTo: bob@example.org, carl@example.net\r\nSubject: Hello\r\n" +
                "Message-ID: <" + id + "@example.com>\r\nMIME-Version: 1.0\r\nContent-Type: text/plain; charset=us-ascii\r\n\r\nHi Bob.\r\n");
            return TransportHost.CTransportHost.LoadMailItem(path);
        }

        [Fact]
        public void MessageIsProcessedOnceByItsProperty()
        {
            MailItem item = Message("p1");
            // The same false flag is passed to the check and to AddInfoAboutMessageProcessed, so
            // the mark written by one is the mark the other reads.
            Assert.False(CProcessingMessagesByServer.MessageHasBeenAlreadyProcessed(item, m_log, false));
            CProcessingMessagesByServer.AddInfoAboutMessageProcessed(1, item, m_log, false);
            Assert.True(CProcessingMessagesByServer.MessageHasBeenAlreadyProcessed(item, m_log, false));
        }

        [Fact]
        public void MessageIsNotProcessedAgainByAServerInItsHeader()
        {
            // The local machine name is in the list, so once this server has stamped the header
            // the message is refused; with only "OTHER" listed, the same stamped message is
            // accepted.
            var excluded = new List<string> { "OTHER", Environment.MachineName };
            MailItem item = Message("h1");
            Assert.True(CProcessingMessagesByServer.MessageCanByProcessedByServer(item, m_log, excluded));
            CProcessingMessagesByServer.AddServerNameToMessageHeader(1, item, m_log, excluded);
            Assert.False(CProcessingMessagesByServer.MessageCanByProcessedByServer(item, m_log, excluded));
            Assert.True(CProcessingMessagesByServer.MessageCanByProcessedByServer(item, m_log, new List<string> { "OTHER" }));
        }

        [Fact]
        public void StartedProcessingFileCountsAMessageOnceFor180Seconds()
        {
            string file = Path.Combine(m_dir, "started.xml");
            var manager = new CMessageInfoWithStartedProcessingManager(file, m_log);
            // The first call records s1 in the file and reports it as new.
            Assert.False(CProcessingMessagesByServer.MessageProcessingHasBeenAlreadyStarted(Message("s1"), manager, m_log, true));
            // Another instance of the agent reads the same file.
            var other = new CMessageInfoWithStartedProcessingManager(file, m_log);
            // A second manager on the same file sees the entry the first one wrote, which is what
            // keeps two agent instances from both handling s1.
            Assert.True(CProcessingMessagesByServer.MessageProcessingHasBeenAlreadyStarted(Message("s1"), other, m_log, true));

            // Age the entry past 180 seconds; the next new message drops it.
            var serializer = new XmlSerializer(typeof(CMessageInfoWithStartedProcessingCollection));
            CMessageInfoWithStartedProcessingCollection entries;
            using (var stream = File.OpenRead(file))
                entries = (CMessageInfoWithStartedProcessingCollection)serializer.Deserialize(stream);
            // The first entry's time is moved 181 seconds back, one second past the window.
            entries[0].CreatedDateTime = DateTime.Now.AddSeconds(-181);
            using (var stream = File.Create(file))
                serializer.Serialize(stream, entries);
            Assert.False(CProcessingMessagesByServer.MessageProcessingHasBeenAlreadyStarted(Message("s2"), other, m_log, true));
            // With the aged entry gone, s1 is reported as not started even though it was recorded
            // earlier.
            Assert.False(CProcessingMessagesByServer.MessageProcessingHasBeenAlreadyStarted(Message("s1"), other, m_log, true));
        }

        [Fact]
        public void BifurcatedRulesAreGivenOutOnce()
        {
            var container = new CBifurcatedRulesContainer();
            var first = new List<CRulesSet> { new CRulesSet() };
            var second = new List<CRulesSet> { new CRulesSet(), new CRulesSet() };
            // Each AddRules returns the index that later fetches that list back.
            int iFirst = container.AddRules(first);
            int iSecond = container.AddRules(second);

            // RemoveRules returns the very list instance that was added, in any order, and null
            // once that index has been taken.
            Assert.Same(second, container.RemoveRules(iSecond));
            Assert.Null(container.RemoveRules(iSecond));
            Assert.Same(first, container.RemoveRules(iFirst));
        }

        [Fact]
        public void HeaderIsAddedAndReadBack()
        {
            MailItem item = Message("x1");
            // A header that is not present reads as an empty string, not null.
            Assert.Equal("", CMailHeaderHelpers.GetHeaderValue(item.Message, "X-C2AutoRespond"));
            CMailHeaderHelpers.AddHeaderValue(item.Message, "X-C2AutoRespond", "yes");
            Assert.Equal("yes", CMailHeaderHelpers.GetHeaderValue(item.Message, "X-C2AutoRespond"));
            // Reading the MIME stream shows the header reached the serialized message, not only
            // the in-memory header list.
            using (var reader = new StreamReader(item.GetMimeReadStream()))
                Assert.Contains("X-C2AutoRespond: yes", reader.ReadToEnd());
        }
    }
}
