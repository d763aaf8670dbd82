using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using ExchangeRulesLib;
using MimeKit;
using Xunit;

namespace ExchangeRules.Tests
{
    /// <summary>
    /// The transport agent as the transport service runs it: CAgentFactory loaded from the agent's
    /// folder by the host stand-in, one message file in, the resulting message files out.
    /// </summary>
    public class AgentTests : IDisposable, IClassFixture<DirectoryFixture>
    {
        /// <summary>
        /// Both templates start with these strings, so the assertions can find where the agent put
        /// them.
        /// </summary>
        const string TextDisclaimer = "Example Ltd, 1 Main Street";
        const string HtmlDisclaimer = "<p>Example Ltd disclaimer</p>";

        readonly string m_dir = Path.Combine(Path.GetTempPath(), "agent-" + Guid.NewGuid());
        readonly CSettings m_settings = new CSettings();
        /// <summary>
        /// The test output folder, where the agent DLL, TransportHost.exe and the agent's Logs
        /// folder are looked for.
        /// </summary>
        readonly string m_strAgentFolder = AppDomain.CurrentDomain.BaseDirectory;

        public AgentTests()
        {
            Directory.CreateDirectory(m_dir);
            File.WriteAllText(Path.Combine(m_dir, "text.txt"), TextDisclaimer, Encoding.Unicode);
            // The HTML template ends with an img tag naming logo.png by a relative name; the image
            // tests expect it to be resolved against this folder and sent inline.
            File.WriteAllText(Path.Combine(m_dir, "html.htm"), HtmlDisclaimer + "<img src=\"logo.png\">", Encoding.Unicode);
            // Only a few bytes are written: the tests check the part's type, disposition and
            // content ID, never the picture.
            File.WriteAllBytes(Path.Combine(m_dir, "logo.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        }

        public void Dispose()
        {
            // The configuration file written by Store is removed together with the temporary
            // folder.
            File.Delete(m_settings.ConfigFilePath);
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Adds an active rule using both templates and one accepted-sender filter built from the
        /// pattern. It returns the rule so a test can change it before Route stores the settings;
        /// "*" as the pattern is cleared by the directory-group test.
        /// </summary>
        CRuleDescDisclaimer Rule(string name, string senders)
        {
            var rule = new CRuleDescDisclaimer(name)
            {
                Active = true,
                PureTextDisclaimerTemplatePath = Path.Combine(m_dir, "text.txt"),
                HtmlDisclaimerTemplatePath = Path.Combine(m_dir, "html.htm")
            };
            rule.AcceptedSenders.Add(new CUserFilterSmtpAddress(senders, true));
            m_settings.RulesContainer.Add(rule);
            return rule;
        }

        List<MimeMessage> Route(string contentType, string body)
        {
            // Settings are stored on every call, so changes made to a rule after Rule returned are
            // what the agent reads.
            m_settings.Store();
            string eml = Path.Combine(m_dir, "in.eml");
            // A new GUID per call gives every routed message its own Message-ID; the log test uses
            // it to find the entries of its own run.
            File.WriteAllText(eml,
                "From: Ann <ann@example.com>\r\nTo: bob@example.org\r\nSubject: Report\r\nMessage-ID: <" + Guid.NewGuid() + "@example.com>\r\n" +
                "MIME-Version: 1.0\r\nContent-Type: " + contentType + "\r\n\r\n" + body);
            // The host loads CAgentFactory by type name from the agent DLL, runs the message
            // through it and returns the paths of the files written to out, each parsed back with
            // MimeKit.
            return TransportHost.CTransportHost.Route(Path.Combine(m_strAgentFolder, "ExchangeRulesAgent.dll"),
                "ExchangeRulesAgent.CAgentFactory", eml, Path.Combine(m_dir, "out"))
                .Select(f => MimeMessage.Load(f)).ToList();
        }

        /// <summary>
        /// The README's command in a process of its own, whose registry (Mono's HKLM in files, in a
        /// folder of its own) holds the installed values DeepSenderSearch and DeepRecipientSearch 0.
        /// </summary>
        List<MimeMessage> RouteInTransportHost(string from, string to)
        {
            // Settings are stored first because the child process reads them from disk, not from
            // this object.
            m_settings.Store();
            string eml = Path.Combine(m_dir, "host.eml");
            File.WriteAllText(eml, "From: " + from + "\r\nTo: " + to + "\r\nSubject: Host\r\nContent-Type: text/plain; charset=us-ascii\r\n\r\nFine.\r\n");
            string registry = Path.Combine(m_dir, "registry");
            string key = Path.Combine(registry, "LocalMachine", "software", "calnelia", "calnelia exchange rules 2007");
            // The key folder holds one values.xml with both search values set to 0, matching what
            // an installation writes.
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"),
                "<values><value name=\"DeepSenderSearch\" type=\"int\">0</value><value name=\"DeepRecipientSearch\" type=\"int\">0</value></values>");
            var info = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" ExchangeRulesAgent.CAgentFactory \"{2}\" \"{3}\"",
                Path.Combine(m_strAgentFolder, "TransportHost.exe"), Path.Combine(m_strAgentFolder, "ExchangeRulesAgent.dll"), eml, Path.Combine(m_dir, "host")))
                { UseShellExecute = false, RedirectStandardOutput = true };
            // MONO_REGISTRY_PATH points Mono at this folder instead of the machine registry, so
            // only the child process sees these values.
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            using (Process host = Process.Start(info))
            {
                // The host prints one output path per line; stdout is read to the end before
                // WaitForExit so a full pipe cannot stall the child, and Trim drops any carriage
                // return.
                string[] files = host.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                host.WaitForExit();
                return files.Select(f => MimeMessage.Load(f.Trim())).ToList();
            }
        }

        /// <summary>
        /// The body part's content as it travels (CRLF line ends kept).
        /// </summary>
        static string Body(MimeMessage message, string subtype = "plain")
        {
            // Takes the first text part of the subtype anywhere in the message, so it works both
            // for a single-part body and for parts nested in a multipart.
            var part = message.BodyParts.OfType<TextPart>().First(p => p.ContentType.IsMimeType("text", subtype));
            using (var memory = new MemoryStream())
            {
                // DecodeTo undoes the transfer encoding only; decoding the bytes as UTF-8 suits
                // the us-ascii and utf-8 bodies used here.
                part.Content.DecodeTo(memory);
                return Encoding.UTF8.GetString(memory.ToArray());
            }
        }

        /// <summary>
        /// An Outlook message: a plain-text part for other mail programs and winmail.dat (TNEF)
        /// holding the body property and, as Outlook writes it, the internet code page (a Long).
        /// </summary>
        List<MimeMessage> RouteOutlook(int bodyTag, byte[] body)
        {
            var tnef = new MemoryStream();
            var writer = new Microsoft.Exchange.Data.ContentTypes.Tnef.TnefWriter(tnef, 0x1234);
            // The version and OEM code page go first, then one message-level attribute that holds
            // both properties.
            writer.WriteTnefVersion();
            writer.WriteOemCodePage(1252);
            writer.StartAttribute(Microsoft.Exchange.Data.ContentTypes.Tnef.TnefAttributeTag.MapiProperties,
                Microsoft.Exchange.Data.ContentTypes.Tnef.TnefAttributeLevel.Message);
            writer.StartProperty(new Microsoft.Exchange.Data.ContentTypes.Tnef.TnefPropertyTag(0x3FDE0003)); // PR_INTERNET_CPID
            writer.WritePropertyValue(1252);
            writer.StartProperty(new Microsoft.Exchange.Data.ContentTypes.Tnef.TnefPropertyTag(bodyTag));
            // The body is written raw, exactly as given, so callers pass bytes already in the form
            // the tag expects, such as the packed RTF.
            writer.WritePropertyRawValue(body, 0, body.Length);
            writer.Close();
            // The plain-text part comes first and winmail.dat follows it in base64, so the message
            // carries both forms of the body.
            return Route("multipart/mixed; boundary=\"m\"", "--m\r\nContent-Type: text/plain\r\n\r\nFine.\r\n--m\r\n" +
                "Content-Type: application/ms-tnef; name=winmail.dat\r\nContent-Transfer-Encoding: base64\r\n\r\n" +
                Convert.ToBase64String(tnef.ToArray()) + "\r\n--m--\r\n");
        }

        /// <summary>
        /// The text of each file of the agent's log (Logs beside ExchangeRulesSupport.dll).
        /// </summary>
        IEnumerable<string> AgentLogs()
        {
            // Every file in the folder is read, not just the newest, so an entry is found
            // whichever file it was written to.
            return Directory.GetFiles(Path.Combine(m_strAgentFolder, "Logs")).Select(File.ReadAllText);
        }

        static MimeMessage Outlook(MimeMessage message)
        {
            // Single demands exactly one TNEF part; ConvertToMessage turns its properties, body
            // and attachments into a MimeMessage for the assertions.
            return message.BodyParts.OfType<MimeKit.Tnef.TnefPart>().Single().ConvertToMessage();
        }

        [Fact]
        public void TextMessageGetsTheDisclaimerAfterTheReplyText()
        {
            // AfterResponse places the disclaimer between the reply text and the quoted original
            // that begins at the Original Message line.
            Rule("Text", "*@example.com").DisclaimerInsertOptions = EnumInsertOption.AfterResponse;
            var result = Route("text/plain; charset=us-ascii", "Fine.\r\n\r\n-----Original Message-----\r\nFrom: bob@example.org\r\nOld text\r\n");

            // The expected text has "(Demo version)" after the disclaimer, and the quoted part
            // below it is unchanged.
            Assert.Equal("Fine.\r\n\r\n" + TextDisclaimer + "\r\n(Demo version)\r\n-----Original Message-----\r\nFrom: bob@example.org\r\nOld text\r\n",
                Body(result.Single()));
        }

        [Fact]
        public void HtmlMessageGetsTheDisclaimerBeforeTheEndOfTheBody()
        {
            Rule("Html", "*@example.com");
            var result = Route("text/html; charset=utf-8", "<html><body><p>Fine.</p></body></html>");

            string html = Body(result.Single(), "html");
            // The disclaimer directly follows the existing paragraph, and the closing tags stay
            // last.
            Assert.StartsWith("<html><body><p>Fine.</p>" + HtmlDisclaimer, html);
            Assert.EndsWith("</body></html>", html);
        }

        [Fact]
        public void RtfMessageGetsTheDisclaimerAsAParagraphBeforeTheLastBrace()
        {
            Rule("Rtf", "*@example.com");
            // The 23 RTF bytes are packed behind a 16-byte compressed-RTF header: compressed size
            // 35 (the data plus the 12 header bytes after that field), raw size 23, the type
            // marker, and a CRC field of 0.
            byte[] rtf = Encoding.ASCII.GetBytes(@"{\rtf1\ansi Fine.\par }");
            var compressed = new MemoryStream();
            var packer = new BinaryWriter(compressed);
            packer.Write(rtf.Length + 12);
            packer.Write(rtf.Length);
            packer.Write(0x414C454D); // stored uncompressed
            packer.Write(0);
            packer.Write(rtf);
            var result = RouteOutlook(0x10090102, compressed.ToArray()); // compressed RTF body

            string text = Body(Outlook(result.Single()), "rtf");
            // The disclaimer becomes a new plain paragraph at \fs20 (10 points, since RTF sizes
            // are in half-points) placed before the document's final brace.
            Assert.StartsWith(@"{\rtf1\ansi Fine.\par \par\plain\fs20 " + TextDisclaimer, text);
            Assert.EndsWith("}", text);
        }

        [Fact]
        public void DisclaimerAlreadyInTheMessageIsNotAddedAgain()
        {
            Rule("Once", "*@example.com");
            // The body already ends with the disclaimer and demo line exactly as the agent adds
            // them, so the output must equal the input.
            string body = "Fine.\r\n" + TextDisclaimer + "\r\n(Demo version)\r\n";
            var result = Route("text/plain; charset=us-ascii", body);

            Assert.Equal(body, Body(result.Single()));
        }

        [Fact]
        public void ContentFilterPhraseSuppressesTheDisclaimer()
        {
            var rule = Rule("Filtered", "*@example.com");
            rule.ContentFilter.Enabled = true;
            // The phrase has three spaces, while the body splits the words across a line break, so
            // a run of whitespace must match any other run; false leaves the phrase in the text.
            rule.ContentFilter.Add(new ContentFilter("no   disclaimer", ContentFilterSearchType.Body, false));
            var result = Route("text/plain; charset=us-ascii", "Fine, no\r\ndisclaimer please.\r\n");

            Assert.Equal("Fine, no\r\ndisclaimer please.\r\n", Body(result.Single()));
        }

        [Fact]
        public void ContentFilterPhraseMarkedForRemovalIsRemovedAndSuppresses()
        {
            var rule = Rule("Removed", "*@example.com");
            rule.ContentFilter.Enabled = true;
            // The lower-case phrase matches "[NODISC]" and removes it from the body, leaving the
            // space before it, so the result is "Fine. " with no disclaimer.
            rule.ContentFilter.Add(new ContentFilter("[nodisc]", ContentFilterSearchType.BodyAndSubject, true));
            var result = Route("text/plain; charset=us-ascii", "Fine. [NODISC]\r\n").Single();

            Assert.Equal("Fine. \r\n", Body(result));
        }

        [Fact]
        public void HtmlTemplateImageArrivesInlineWithItsContentId()
        {
            Rule("Image", "*@example.com");
            var result = Route("text/html; charset=utf-8", "<html><body><p>Fine.</p></body></html>").Single();

            // The template image becomes a part of its own, marked inline, and the HTML refers to
            // it by cid: with that part's Content-ID instead of the file name.
            var image = result.BodyParts.OfType<MimePart>().Single(p => p.ContentType.IsMimeType("image", "png"));
            Assert.Equal("inline", image.ContentDisposition.Disposition);
            Assert.Contains("src=\"cid:" + image.ContentId + "\"", Body(result, "html"));
        }

        [Fact]
        public void MissingTemplateImageIsLoggedByTheAgent()
        {
            // With the image gone, the template refers to a missing file; the disclaimer is still
            // added and the failure goes to the agent's log.
            File.Delete(Path.Combine(m_dir, "logo.png"));
            Rule("No image", "*@example.com");
            var result = Route("text/html; charset=utf-8", "<html><body><p>Fine.</p></body></html>").Single();

            Assert.Contains(HtmlDisclaimer, Body(result, "html"));
            Assert.Contains(AgentLogs(), log => log.Contains("Failed to add attachment " + Path.Combine(m_dir, "logo.png")));
        }

        [Fact]
        public void MessageLogStaysInOneFileWhenTheRulesFileChangesTheLogCount()
        {
            // A unique rule name lets the test pick out its own entries among logs left by earlier
            // runs.
            string name = "Log " + Guid.NewGuid();
            Rule(name, "*@example.com");
            // The changed log count is saved in the stored rules file; every entry for the
            // message, from detection to rule execution, must still be in a single log file.
            m_settings.LogFile.MaxLogCount = 11;
            string id = Route("text/plain; charset=us-ascii", "Fine.\r\n").Single().MessageId;

            Assert.Contains(AgentLogs(), log => log.Contains("New routed message detected: 'Report', <" + id + ">") && log.Contains("Executing rule " + name));
        }

        [Fact]
        public void OutlookMessageGetsTheImageInItsTnefWithTheContentId()
        {
            Rule("Outlook", "*@example.com");
            // For an Outlook HTML body the image goes into the TNEF attachments, and the HTML
            // inside it gets the cid reference.
            var result = RouteOutlook(0x10130102, Encoding.ASCII.GetBytes("<html><body><p>Fine.</p></body></html>")); // HTML body

            var outlook = Outlook(result.Single());
            var image = outlook.BodyParts.OfType<MimePart>().Single(p => p.ContentType.IsMimeType("image", "png"));
            Assert.Contains(HtmlDisclaimer + "<img src=\"cid:" + image.ContentId + "\"", outlook.HtmlBody);
        }

        [Fact]
        public void RecipientsWithDifferentRulesAreSplitIntoTwoMessages()
        {
            // Splitting lets the agent send separate copies when recipients match different rules;
            // here only the first recipient matches.
            m_settings.AdvancedSettings.SplitMessages = true;
            var rule = Rule("For bob", "*@example.com");
            rule.AcceptedRecipients.Add(new CUserFilterSmtpAddressRecipients("bob@example.org", true));
            m_settings.Store();
            // Route always writes a single recipient, so this two-recipient message is written and
            // routed directly.
            string eml = Path.Combine(m_dir, "two.eml");
            File.WriteAllText(eml, "From: ann@example.com\r\nTo: bob@example.org, carl@example.net\r\nSubject: Two\r\n" +
                "Content-Type: text/plain; charset=us-ascii\r\n\r\nFine.\r\n");
            var result = TransportHost.CTransportHost.Route(Path.Combine(m_strAgentFolder, "ExchangeRulesAgent.dll"),
                "ExchangeRulesAgent.CAgentFactory", eml, Path.Combine(m_dir, "out")).Select(f => MimeMessage.Load(f)).ToList();

            // The matching recipient's copy comes first with the disclaimer; the other copy keeps
            // the body unchanged.
            Assert.Equal(2, result.Count);
            Assert.Contains(TextDisclaimer, Body(result[0]));
            Assert.Equal("Fine.\r\n", Body(result[1]));
        }

        [Fact]
        public void DirectoryGroupSenderAndInternalRecipientAreKnownWithTheInstalledRegistryValues()
        {
            // The sender pattern is replaced at once by a directory group filter, and the
            // recipient must be internal, so both lookups depend on the registry values.
            var rule = Rule("Sales to colleagues", "*");
            rule.AcceptedSenders.Clear();
            rule.AcceptedSenders.Add(new CUserFilterAdGroup("CN=Sales Team,CN=Users,DC=example,DC=com"));
            rule.AcceptedRecipients.Add(new CUserFilterInternalUser());
            m_settings.AdvancedSettings.SplitMessages = true;

            // Split by rule set: the outside recipient's copy first, then the colleague's.
            var result = RouteInTransportHost("alice.smith@example.com", "partner@other.org, cw@example.com");
            Assert.Equal("Fine.\r\n", Body(result[0]));
            Assert.Contains(TextDisclaimer, Body(result[1]));
            // A sender outside the group gets no disclaimer even when writing to an internal
            // recipient, and the message is not split.
            Assert.Equal("Fine.\r\n", Body(RouteInTransportHost("dave@other.net", "cw@example.com").Single()));
        }

        [Fact]
        public void SignedMessageIsLeftAlone()
        {
            Rule("Signed", "*@example.com");
            string body = "--b1\r\nContent-Type: text/plain; charset=us-ascii\r\n\r\nFine.\r\n--b1\r\n" +
                "Content-Type: application/pkcs7-signature; name=smime.p7s\r\nContent-Transfer-Encoding: base64\r\n\r\nAAAA\r\n--b1--\r\n";
            // The signed multipart must come out with its two parts and text intact, since any
            // change to the signed content would break the signature.
            var result = Route("multipart/signed; protocol=\"application/pkcs7-signature\"; micalg=sha-256; boundary=\"b1\"", body).Single();

            var signed = (Multipart)result.Body;
            Assert.Equal("Fine.", ((TextPart)signed[0]).Text);
            Assert.Equal(2, signed.Count);
        }

        [Fact]
        public void ArchiveFileIsWrittenUnderTheConfiguredNameInTheDefaultFolder()
        {
            Rule("Archive", "*@example.com");
            m_settings.Archiving.ArchivingActivated = true;
            // A GUID in the name format keeps this run's archive file apart from files left by
            // earlier runs.
            m_settings.Archiving.EmlFilenameFormat = "[sender] to [recipients] - [subject] " + Guid.NewGuid();
            Route("text/plain; charset=us-ascii", "Fine.\r\n");

            // The default folder is "Archive" beside ExchangeRulesLib.dll.
            string file = Path.Combine(Path.GetDirectoryName(typeof(CSettings).Assembly.Location), "Archive",
                m_settings.Archiving.EmlFilenameFormat.Replace("[sender]", "ann@example.com")
                .Replace("[recipients]", "bob@example.org").Replace("[subject]", "Report") + ".eml");
            try
            {
                Assert.True(File.Exists(file));
                Assert.Contains(TextDisclaimer, Body(MimeMessage.Load(file)));
            }
            finally
            {
                // The archive folder sits beside the library and is shared across runs, so the
                // file is deleted even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
