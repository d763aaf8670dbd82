/*
 * Checks how disclaimer templates are filled from sender data and how an existing disclaimer or a
 * quoted reply is found in a mail body. Each test instance writes UTF-16 templates into its own
 * temporary directory, which Dispose deletes. The fill tests cover placeholder substitution, the
 * demo line, HTML encoding and turning local images into content-ID attachments. The finder tests
 * show that plain text, HTML and RTF bodies are compared by their text, not their layout or
 * markup. The last test checks the agent log's level filter and its limit on the number of files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ExchangeRulesSupport;
using ExchangeRulesSupport.Services;
using Xunit;

namespace ExchangeRules.Tests
{
    public class DisclaimerTextTests : IDisposable
    {
        /// <summary>
        /// Formatting "N" gives 32 hex digits without dashes, and xUnit builds a new instance per
        /// test, so every test gets its own directory.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public DisclaimerTextTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes the images and Logs subfolders that tests create.
            Directory.Delete(m_dir, true);
        }

        string Template(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            // Encoding.Unicode writes UTF-16 little-endian with a byte-order mark, so the loaders
            // are exercised on that encoding.
            File.WriteAllText(path, text, Encoding.Unicode);
            return path;
        }

        /// <summary>
        /// Values carry an '&amp;' and a non-ASCII letter so the HTML test can check encoding;
        /// telephoneNumber is left out on purpose so its placeholder must come out empty.
        /// </summary>
        static UserAdData Ann()
        {
            var props = new ADQueryResultset();
            foreach (var pair in new[] { new[] { "displayName", "Ann Lee" }, new[] { "department", "R&D" }, new[] { "company", "Café Ltd" } })
            {
                var value = new ADValueString();
                value.Add(pair[1]);
                props.Add(pair[0], value);
            }
            return new UserAdData("ann@example.com", props);
        }

        [Fact]
        public void PureTextFillsPlaceholdersFromTheSender()
        {
            // Placeholders are %%name%%; %%Department%% still finds the "department" property, so
            // names match regardless of case, and the missing telephoneNumber becomes an empty
            // string.
            string path = Template("t.txt", "Regards\r\n%%displayName%%, %%Department%%\r\nTel: %%telephoneNumber%%");

            var text = new DisclaimerTextPureText(path, false);
            text.Load(Ann());
            Assert.Equal("Regards\r\nAnn Lee, R&D\r\nTel: ", text.Value);

            // The second argument set to true appends "\r\n(Demo version)\r\n"; with a null sender
            // every placeholder is emptied rather than left in place.
            var noSender = new DisclaimerTextPureText(path, true);
            noSender.Load(null);
            Assert.Equal("Regards\r\n, \r\nTel: \r\n(Demo version)\r\n", noSender.Value);

            // A missing template yields an empty value with no exception, and the demo line is not
            // added either.
            var missing = new DisclaimerTextPureText(Path.Combine(m_dir, "none.txt"), true);
            missing.Load(Ann());
            Assert.Equal("", missing.Value);
        }

        [Fact]
        public void HtmlAttachesLocalImagesAndEncodesValues()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "images"));
            string image = Path.Combine(m_dir, "images", "logo.png");
            File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
            // Both local references point at the same file, one double-quoted with a forward slash
            // and one single-quoted with a backslash; the third is remote.
            string path = Template("t.htm", "<html><head><title>T</title></head><body><p>%%department%% %%company%%</p>"
                + "<img src=\"images/logo.png\"><img src='images\\logo.png'><img src=\"http://example.com/x.png\"></body></html>");

            var html = new DisclaimerTextHtml(path, true, true);
            html.Load(Ann());

            // Single proves the two local references share one attachment; its ContentID is a bare
            // file name ending in logo.png.
            AttachDesc desc = html.ImageAttachments.Single();
            Assert.Equal(Path.GetFullPath(image), Path.GetFullPath(desc.FilePath));
            Assert.Equal(desc.ContentID, Path.GetFileName(desc.ContentID));
            Assert.EndsWith("logo.png", desc.ContentID);
            // Splitting on the rewritten src gives one more piece than there are occurrences, so 2
            // means both local references became double-quoted cid links while the remote one kept
            // its URL.
            Assert.Equal(2, html.Value.Split(new[] { "src=\"cid:" + desc.ContentID + "\"" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("src=\"http://example.com/x.png\"", html.Value);
            // Values are HTML-encoded: '&' becomes &amp; and the accented letter becomes &#xE9;.
            Assert.Contains("<p>R&amp;D Caf&#xE9; Ltd</p>", html.Value);
            Assert.Contains("(Demo version)</p></body>", html.Value);

            // The administrator's test takes the body alone and leaves the images to itself.
            var preview = new DisclaimerTextHtml(path, false, false);
            // Image parsing off keeps the src relative and attaches nothing; body-only loading
            // drops the html and body wrappers, and both placeholders empty out to leave "<p>
            // </p>".
            preview.ParseImagees = false;
            preview.LoadOnlyHtmlBodyFromTemplate = true;
            preview.Load(null);
            Assert.StartsWith("<p> </p><img src=\"images/logo.png\">", preview.Value);
            Assert.DoesNotContain("<body", preview.Value);
            Assert.Empty(preview.ImageAttachments);
        }

        [Fact]
        public void TextFinderIgnoresRewrappedLines()
        {
            // The disclaimer's CRLF-separated lines match one line joined by a space, so runs of
            // whitespace compare equal; dropping the second line fails.
            Assert.True(DisclaimerFinderText.Proceed("Ann Lee\r\nSales", "Hello\n\nAnn Lee Sales\n"));
            Assert.False(DisclaimerFinderText.Proceed("Ann Lee\r\nSales", "Hello\n\nAnn Lee\n"));
        }

        [Fact]
        public void HtmlFinderComparesTextNotMarkup()
        {
            string disclaimer = "<p>Caf&#xE9; <b>Ltd</b></p><img src=\"cid:x_logo.png\">";
            // Different entity forms of the same letter and different tags still match, and the
            // image is ignored; text that appears only in the head's title does not count as the
            // body.
            Assert.True(DisclaimerFinderHtml.Proceed(disclaimer, "<html><body><p>Hi</p><div>Caf&#233; Ltd</div></body></html>"));
            Assert.False(DisclaimerFinderHtml.Proceed(disclaimer, "<html><head><title>Café Ltd</title></head><body><p>Hi</p></body></html>"));
        }

        [Fact]
        public void RtfFinderReadsTheTextOfTheBody()
        {
            const string body = @"{\rtf1\ansi\ansicpg1252{\fonttbl{\f0 Arial;}}\f0 Hi\par\par\plain\fs20 Caf\u233?\par Ltd}";
            Assert.True(DisclaimerFinderRtf.Proceed("Café\r\nLtd", body));
            Assert.True(DisclaimerFinderRtf.Proceed("Café Ltd", body.Replace(@"\u233?", @"\'e9")));
            Assert.False(DisclaimerFinderRtf.Proceed("Arial", body));
        }

        [Fact]
        public void ReplyFinderFindsTheQuotedMessage()
        {
            var log = new TestLogFile();
            var services = new ServicesContainer();

            // Each finder returns the index where the quoted message begins, or -1: here the
            // separator line, then an "On ... wrote:" header; a lone "From:" line is not enough.
            string text = "Thanks!\r\n\r\n-----Original Message-----\r\nFrom: Bob\r\nHi";
            Assert.Equal(text.IndexOf("-----"), ReplyTextFinder.ProceedPureText(text, log, services));
            string quoted = "Sure.\r\nOn Mon, 1 Jun 2026, Bob <bob@example.com> wrote:\r\n> Lunch?";
            Assert.Equal(quoted.IndexOf("On Mon"), ReplyTextFinder.ProceedPureText(quoted, log, services));
            Assert.Equal(-1, ReplyTextFinder.ProceedPureText("Hello,\r\nsee you on Monday.\r\nFrom: here", log, services));

            string html = "<html><body><p>Thanks!</p><p><b>From:</b> Bob<br><b>Sent:</b> Monday</p><p>Hi</p></body></html>";
            // In HTML the match is the paragraph opening a bold From:/Sent: header block, or a div
            // carrying the top-border style; in RTF it is the \par before the separator.
            Assert.Equal(html.IndexOf("<p><b>From"), ReplyTextFinder.ProceedHtml(html, log, services));
            string outlook = "<body><p>Thanks!</p><div style=\"border:none;border-top:solid #E1E1E1 1.0pt\"><p><b>From:</b> Bob</p></div></body>";
            Assert.Equal(outlook.IndexOf("<div"), ReplyTextFinder.ProceedHtml(outlook, log, services));
            Assert.Equal(-1, ReplyTextFinder.ProceedHtml("<html><body><p>From: me</p></body></html>", log, services));

            const string rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Thanks!\par\pard -----Original Message-----\par From: Bob\par Hi}";
            Assert.Equal(rtf.IndexOf(@"\par\pard"), ReplyTextFinder.ProceedRtf(rtf, log, services));
            Assert.Equal(-1, ReplyTextFinder.ProceedRtf(@"{\rtf1\ansi Hello\par}", log, services));
        }

        [Fact]
        public void AgentLogFileKeepsLevelAndCount()
        {
            string dir = Path.Combine(m_dir, "Logs");
            Directory.CreateDirectory(dir);
            // Three older logs with timestamp names; with a limit of two, only the newest of them
            // should survive beside the new file.
            foreach (string old in new[] { "20200101_000000.log", "20200102_000000.log", "20200103_000000.log" })
                File.WriteAllText(Path.Combine(dir, old), "old");

            IAgentLogFile log = new CAgentLogFile(dir);
            log.SetMaxLogsCount(2);
            log.LogLevel = EnumAgentLogLevel.Standard;
            // At Standard level the Detailed message is dropped, and after raising the level it is
            // written.
            log.LogInfo("standard line", EnumAgentLogLevel.Standard);
            log.LogInfo("detailed line", EnumAgentLogLevel.Detailed);
            log.LogLevel = EnumAgentLogLevel.Detailed;
            log.LogInfo("second detailed line", EnumAgentLogLevel.Detailed);

            // Sorting by name puts the surviving old log first, so the test relies on the new
            // file's name sorting after it.
            string[] files = Directory.GetFiles(dir).OrderBy(f => f).ToArray();
            Assert.Equal(2, files.Length);
            Assert.Equal("20200103_000000.log", Path.GetFileName(files[0]));
            string written = File.ReadAllText(files[1]);
            Assert.Contains("standard line", written);
            // Written lines carry a bracketed prefix, so "] detailed line" matches only the
            // dropped message and not "second detailed line".
            Assert.DoesNotContain("] detailed line", written);
            Assert.Contains("second detailed line", written);
        }
    }
}
