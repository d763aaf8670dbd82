using System.Collections.Generic;
using System.Text.RegularExpressions;
using ExchangeRulesSupport.Services;

namespace ExchangeRulesSupport
{
    /// <summary>
    /// Finds where the newest reply text of a message ends: the start of the quoted earlier
    /// message (an "Original Message" or "Forwarded message" line, a From:/Sent: header block, an
    /// "On ... wrote:" line or a line quoted with '&gt;'; in HTML also the reply blocks mail
    /// programs write). -1 for a message that quotes nothing.
    /// </summary>
    public class ReplyTextFinder
    {
        private static readonly Regex QuoteStartRegex = new Regex(
            @"^[ \t]*(?:-{2,}[ \t]*(?:Original Message|Forwarded message)[ \t]*-{2,}|From:[ \t].*\n[ \t]*(?:Sent|Date):|On[ \t].{1,200}[ \t]wrote:[ \t\r]*$|>)",
            RegexOptions.IgnoreCase | RegexOptions.Multiline);
        private static readonly Regex HtmlQuoteStartRegex = new Regex(
            @"<div\b[^>]*\bid=[""']?(?:divRplyFwdMsg|appendonsend)\b|<div\b[^>]*\bclass=[""']?gmail_quote\b|<blockquote\b[^>]*\btype=[""']?cite\b|<div\b[^>]*border-top:\s*solid\s+#(?:B5C4DF|E1E1E1)",
            RegexOptions.IgnoreCase);

        public static int ProceedPureText(string strBody, IAgentLogFile log, ServicesContainer services)
        {
            Match match = QuoteStartRegex.Match(strBody);
            return Found(match.Success ? match.Index : -1, log);
        }

        public static int ProceedHtml(string strBody, IAgentLogFile log, ServicesContainer services)
        {
            int iPos = FindInText(CBodyText.HtmlToText, strBody);
            Match tag = HtmlQuoteStartRegex.Match(strBody);
            if (tag.Success && (iPos < 0 || tag.Index < iPos))
                iPos = tag.Index;
            return Found(iPos, log);
        }

        /// <summary>
        /// The position is that of the paragraph mark ending the reply text, so the disclaimer
        /// starts its own paragraph.
        /// </summary>
        public static int ProceedRtf(string strBody, IAgentLogFile log, ServicesContainer services)
        {
            return Found(FindInText(CBodyText.RtfToText, strBody), log);
        }

        /// <summary>
        /// A quote start found in the body's text, as an index in the body: that of the tag or
        /// paragraph mark that began its line.
        /// </summary>
        private static int FindInText(System.Func<string, List<int>, string> toText, string strBody)
        {
            List<int> map = new List<int>();
            string strText = toText(strBody, map);
            Match match = QuoteStartRegex.Match(strText);
            if (!match.Success)
                return -1;
            int iText = (match.Index > 0 && strText[match.Index - 1] == '\n') ? match.Index - 1 : match.Index;
            return map[iText];
        }

        private static int Found(int iPos, IAgentLogFile log)
        {
            if (iPos >= 0)
                log.LogInfo(string.Format("Reply text ends at {0}.", iPos), EnumAgentLogLevel.Detailed);
            return iPos;
        }
    }
}
