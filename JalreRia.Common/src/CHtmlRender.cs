/*
 * Parses an HTML document once, in the constructor, into three things: the plain text the editor
 * shows, runs tying each stretch of that text to its source span and element, and an RTF
 * rendering. Walk tokenizes the source with one regex, keeps a stack of open elements and nesting
 * counters for formatting, and adds runs through AddRun, which also places the deferred breaks of
 * block tags. ElementAt and GetRange map between shown positions and elements. ApplyEdit uses the
 * runs to carry a text edit back into a new source string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace JalreRia.Common
{
    /// <summary>
    /// An element of an HTML document as the editor shows it: its tag, attributes and the element
    /// that contains it.
    /// </summary>
    public class CHtmlElementDesc : ISelectedObjectDesc
    {
        private readonly CHtmlElementDesc m_parent;

        public CHtmlElementDesc(string strTag, string strAttributes, CHtmlElementDesc parent, int nId)
        {
            Tag = strTag;
            Attributes = strAttributes;
            m_parent = parent;
            ID = nId;
        }

        public string Tag { get; private set; }
        public string Attributes { get; private set; }
        public object ID { get; private set; }

        /// <summary>
        /// Browsable(false) keeps the parent out of property-grid listings. GetRange walks the
        /// element tree upward through this property.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ISelectedObjectDesc Parent { get { return m_parent; } }
    }

    /// <summary>
    /// Lays an HTML document out as text: which text each element shows and where it stands in the
    /// source. Tags and text are read in place, so an edit of the shown text can be put back into
    /// the source; the same walk writes the document as RTF (bold, italic, underline, breaks).
    /// </summary>
    public class CHtmlRender
    {
        /// <summary>
        /// A stretch of the shown text: Text runs come from a text node, Atomic runs from a tag that
        /// shows as text (BR, IMG), Structural runs are line breaks of blocks.
        /// </summary>
        public class Run
        {
            /// <summary>
            /// Start indexes Text. SourceStart and SourceLength give the span of Source the run
            /// came from, which can be longer than the run's text because entities and white space
            /// were collapsed. Structural runs have SourceLength 0, so edits never remove markup
            /// for them.
            /// </summary>
            public int Start;
            public string Text;
            public int SourceStart;
            public int SourceLength;
            public char Kind;
            public CHtmlElementDesc Element;
            public int End { get { return Start + Text.Length; } }
        }

        public const char KindText = 'T';
        public const char KindAtomic = 'A';
        public const char KindStructural = 'S';
        public const string ImageText = "[img]";

        /// <summary>
        /// Alternatives are tried in order: comments; whole script, style, head or title elements
        /// with their content; tags with name and attributes; other "&lt;!" or "&lt;?"
        /// declarations; text; and finally a lone '&lt;'. Walk uses only text and tag matches, so
        /// the rest, including a stray '&lt;', vanish from the shown text.
        /// </summary>
        private static readonly Regex m_regexToken = new Regex(
            @"<!--.*?-->|<(?<skip>script|style|head|title)\b.*?</\k<skip>\s*>|<(?<close>/)?(?<tag>[a-zA-Z][a-zA-Z0-9]*)(?<attrs>[^>]*)>|<[!?][^>]*>|(?<text>[^<]+)|<",
            RegexOptions.Singleline | RegexOptions.IgnoreCase);
        private static readonly HashSet<string> m_voidTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "br", "img", "hr", "meta", "link", "input", "col", "area", "base", "wbr" };
        private static readonly HashSet<string> m_blockTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "p", "div", "tr", "li", "h1", "h2", "h3", "h4", "h5", "h6", "table", "ul", "ol", "blockquote", "hr" };

        private readonly List<Run> m_runs = new List<Run>();
        private readonly StringBuilder m_text = new StringBuilder();
        /// <summary>
        /// Colour-table entry 1 is the blue that AppendRtf selects with \cf1 for links. The group
        /// is left open here and is closed only in the Rtf property, so appends can continue.
        /// </summary>
        private readonly StringBuilder m_rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}{\\colortbl;\\red0\\green0\\blue255;}\\f0\\fs20 ");
        /// <summary>
        /// Where ApplyEdit puts inserted text when no run gives a place. It stays 0, the start of
        /// the source, when no html or body tag was seen.
        /// </summary>
        private int m_nBodyContentStart;
        private CHtmlElementDesc m_root;
        /// <summary>
        /// A block tag's line break waits here until the next non-structural run, so blocks at the
        /// end or in a row add no extra breaks.
        /// </summary>
        private Run m_pendingBreak;

        public CHtmlRender(string strHtml)
        {
            // A null source is treated as an empty document. Walk runs only here, and nothing
            // later changes the runs, the text or the RTF.
            Source = strHtml ?? "";
            Walk();
        }

        public string Source { get; private set; }
        public string Text { get { return m_text.ToString(); } }
        public string Rtf { get { return m_rtf.ToString() + "}"; } }
        public List<Run> Runs { get { return m_runs; } }

        /// <summary>
        /// The element at a place of the shown text (the document's root where no element is).
        /// </summary>
        public CHtmlElementDesc ElementAt(int nPos)
        {
            // Runs are in text order, so the first match wins. A position at the end of a text run
            // counts for that run: with runs "ab" (0 to 2) and a break (2 to 3), position 2 gives
            // the element of "ab".
            foreach (Run run in m_runs)
            {
                if (run.Start <= nPos && nPos < run.End || (run.End == nPos && run.Kind == KindText)) return run.Element ?? m_root;
            }
            return m_root;
        }

        /// <summary>
        /// The display range of an element's text.
        /// </summary>
        public bool GetRange(ISelectedObjectDesc element, out int nStart, out int nLength)
        {
            nStart = -1;
            int nEnd = -1;
            foreach (Run run in m_runs)
            {
                // A run belongs to the element when the run's element or any of its ancestors is
                // that element, compared by reference. The range runs from the first such run to
                // the end of the last, including any other runs between them.
                for (ISelectedObjectDesc e = run.Element; e != null; e = e.Parent)
                {
                    if (e != element) continue;
                    if (nStart < 0) nStart = run.Start;
                    nEnd = run.End;
                    break;
                }
            }
            nLength = nEnd - nStart;
            // With no run found, nStart stays -1 and nLength is 0.
            return nStart >= 0;
        }

        private void Walk()
        {
            Stack<CHtmlElementDesc> open = new Stack<CHtmlElementDesc>();
            m_root = new CHtmlElementDesc("html", "", null, 0);
            int nBold = 0, nItalic = 0, nUnderline = 0, nLink = 0, nId = 1;
            // A document without any body tag is treated as all body from the start.
            bool bInBody = !Regex.IsMatch(Source, @"<body\b", RegexOptions.IgnoreCase);
            foreach (Match token in m_regexToken.Matches(Source))
            {
                CHtmlElementDesc current = open.Count > 0 ? open.Peek() : m_root;
                if (token.Groups["text"].Success)
                {
                    if (!bInBody) continue;
                    string strText = CollapseText(token.Value);
                    if (strText.Length == 0) continue;
                    AddRun(strText, token.Index, token.Length, KindText, current);
                    AppendRtf(strText, nBold > 0, nItalic > 0, nUnderline > 0 || nLink > 0, nLink > 0);
                    continue;
                }
                if (!token.Groups["tag"].Success) continue;
                string strTag = token.Groups["tag"].Value.ToLowerInvariant();
                bool bClose = token.Groups["close"].Success;
                if (strTag == "html")
                {
                    // Without a body the content starts after the opening html tag.
                    if (!bClose && m_nBodyContentStart == 0) m_nBodyContentStart = token.Index + token.Length;
                    continue;
                }
                if (strTag == "body")
                {
                    // A closing body tag hides all following text until another opening body tag.
                    bInBody = !bClose;
                    if (!bClose) m_nBodyContentStart = token.Index + token.Length;
                    continue;
                }
                if (!bInBody) continue;
                int nDelta = bClose ? -1 : 1;
                switch (strTag)
                {
                    // Counters are nesting depths clamped at zero, so a stray closing tag cannot
                    // cancel a later opening one.
                    case "b": case "strong": nBold = Math.Max(0, nBold + nDelta); break;
                    case "i": case "em": nItalic = Math.Max(0, nItalic + nDelta); break;
                    case "u": nUnderline = Math.Max(0, nUnderline + nDelta); break;
                    case "a": nLink = Math.Max(0, nLink + nDelta); break;
                }
                if (strTag == "br")
                {
                    // The BR run keeps the tag's full source span, so deleting its line break in
                    // ApplyEdit deletes the tag.
                    AddRun("\n", token.Index, token.Length, KindAtomic, current);
                    m_rtf.Append("\\line ");
                }
                else if (strTag == "img" && !bClose)
                {
                    // Each image gets its own element, a child of the current one, so looking up
                    // the image's text yields its attributes.
                    AddRun(ImageText, token.Index, token.Length, KindAtomic, new CHtmlElementDesc(strTag, token.Groups["attrs"].Value.Trim(), current, nId++));
                    AppendRtf(ImageText, false, false, false, false);
                }
                else if ((strTag == "td" || strTag == "th") && bClose)
                {
                    // A closing cell adds a tab with no source span, so no markup is tied to it.
                    AddRun("\t", token.Index, 0, KindStructural, current);
                    m_rtf.Append("\\tab ");
                }
                else if (m_blockTags.Contains(strTag) && m_text.Length > 0 && m_text[m_text.Length - 1] != '\n')
                {
                    // Opening and closing block tags alike request a break, but only when the text
                    // so far does not already end a line; a newer request replaces an older one.
                    m_pendingBreak = new Run { Start = m_text.Length, Text = "\n", SourceStart = token.Index, Kind = KindStructural, Element = current };
                }
                // Void tags never enter the stack, so they cannot be closed and never become
                // parents.
                if (m_voidTags.Contains(strTag)) continue;
                if (!bClose)
                {
                    // A trailing '/' of a self-closing tag is stripped from the attributes.
                    open.Push(new CHtmlElementDesc(strTag, token.Groups["attrs"].Value.Trim().TrimEnd('/'), current, nId++));
                }
                else
                {
                    // The stack enumerates from the top, so a close tag matches the innermost open
                    // element of that name and pops every element above it too: with div then b
                    // open, "</div>" pops both. A close tag that matches nothing is ignored.
                    foreach (CHtmlElementDesc e in open)
                    {
                        if (e.Tag != strTag) continue;
                        while (open.Pop() != e) { }
                        break;
                    }
                }
            }
        }

        private string CollapseText(string strSource)
        {
            // Entities are decoded before collapsing, and this pattern leaves non-breaking spaces
            // alone, so "&nbsp;&nbsp;x" becomes two spaces plus "x" after the final replace.
            // Leading spaces are dropped at a line start or after an existing space, so adjacent
            // nodes never join with a double space.
            string strText = Regex.Replace(WebUtility.HtmlDecode(strSource), @"[ \t\r\n\f]+", " ");
            bool bLineStart = m_text.Length == 0 || m_text[m_text.Length - 1] == '\n' || m_text[m_text.Length - 1] == ' ';
            if (bLineStart) strText = strText.TrimStart(' ');
            return strText.Replace('\u00a0', ' ');
        }

        private void AddRun(string strText, int nSourceStart, int nSourceLength, char kind, CHtmlElementDesc element)
        {
            // The pending break is written before the next visible run, and only if the text still
            // does not end a line; a structural run such as a cell tab does not flush it. The
            // break is placed at the current end of the text, not where it was requested.
            if (m_pendingBreak != null && kind != KindStructural)
            {
                Run pending = m_pendingBreak;
                m_pendingBreak = null;
                if (m_text.Length > 0 && m_text[m_text.Length - 1] != '\n')
                {
                    AddRun(pending.Text, pending.SourceStart, 0, KindStructural, pending.Element);
                    m_rtf.Append("\\par ");
                }
            }
            m_runs.Add(new Run { Start = m_text.Length, Text = strText, SourceStart = nSourceStart, SourceLength = nSourceLength, Kind = kind, Element = element });
            m_text.Append(strText);
        }

        private void AppendRtf(string strText, bool bBold, bool bItalic, bool bUnderline, bool bLink)
        {
            // Formatting is switched on and off around each run, so no formatting state carries
            // from one run to the next in the RTF.
            m_rtf.Append(bBold ? "\\b " : "").Append(bItalic ? "\\i " : "").Append(bUnderline ? "\\ul " : "").Append(bLink ? "\\cf1 " : "");
            foreach (char c in strText)
            {
                if (c == '\\' || c == '{' || c == '}') m_rtf.Append('\\').Append(c);
                else if (c > 127) m_rtf.Append("\\u").Append((int)(short)c).Append('?');
                else m_rtf.Append(c);
            }
            m_rtf.Append(bBold ? "\\b0 " : "").Append(bItalic ? "\\i0 " : "").Append(bUnderline ? "\\ulnone " : "").Append(bLink ? "\\cf0 " : "");
        }

        /// <summary>
        /// The source after the shown text changed to strNewText: the changed stretch goes into
        /// the text nodes it touches, BR and IMG tags whose text was removed go; all other markup
        /// stays.
        /// </summary>
        public string ApplyEdit(string strNewText)
        {
            string strOld = Text;
            // The common prefix and suffix bound the single changed stretch, and the suffix may
            // not reach into the prefix. Example: old "abc" and new "abXc" give prefix 2 and
            // suffix 1, so the old stretch is 2 to 2 and the inserted text is "X".
            int nPrefix = 0;
            int nMax = Math.Min(strOld.Length, strNewText.Length);
            while (nPrefix < nMax && strOld[nPrefix] == strNewText[nPrefix]) nPrefix++;
            int nSuffix = 0;
            while (nSuffix < nMax - nPrefix && strOld[strOld.Length - 1 - nSuffix] == strNewText[strNewText.Length - 1 - nSuffix]) nSuffix++;
            int nOldEnd = strOld.Length - nSuffix;
            string strInserted = strNewText.Substring(nPrefix, strNewText.Length - nSuffix - nPrefix);

            // Runs that overlap the replaced stretch of the old text.
            List<Run> affected = m_runs.FindAll(r => r.Start < nOldEnd && r.End > nPrefix);
            // A pure insertion overlaps no run, so it goes into the text run that holds the
            // position, preferring one ending there over one starting there. In the example, the
            // run "abc" hosts it.
            if (nPrefix == nOldEnd)
            {
                Run host = m_runs.Find(r => r.Kind == KindText && r.Start < nPrefix && nPrefix <= r.End)
                    ?? m_runs.Find(r => r.Kind == KindText && r.Start == nPrefix);
                affected = host == null ? new List<Run>() : new List<Run> { host };
            }
            // Only the first text run receives the inserted text; any other affected text runs
            // keep just their parts outside the stretch.
            Run first = affected.Find(r => r.Kind == KindText);
            StringBuilder source = new StringBuilder(Source);
            // Runs are rewritten from last to first, so each change leaves the source positions of
            // earlier runs valid.
            for (int i = affected.Count - 1; i >= 0; i--)
            {
                Run run = affected[i];
                if (run.Kind == KindText)
                {
                    string strLeft = run.Text.Substring(0, Math.Max(0, Math.Min(run.Text.Length, nPrefix - run.Start)));
                    string strRight = run.Text.Substring(Math.Max(0, Math.Min(run.Text.Length, nOldEnd - run.Start)));
                    string strNew = strLeft + (run == first ? strInserted : "") + strRight;
                    // The whole node is rewritten from its shown text through Encode, so in the
                    // example "abc" becomes "abXc". Collapsed white space and entities in that
                    // node are written anew rather than kept as they were in the source.
                    source.Remove(run.SourceStart, run.SourceLength).Insert(run.SourceStart, Encode(strNew));
                }
                else if (run.Kind == KindAtomic)
                {
                    // A removed BR or image tag goes entirely. Structural runs have no markup and
                    // are left alone.
                    source.Remove(run.SourceStart, run.SourceLength);
                }
            }
            // With no text run to host the insertion, the text goes before the first affected run;
            // failing that, after the last visible run ending before it; failing that, at the
            // start of the body content.
            if (first == null && strInserted.Length > 0)
            {
                int nAt = m_nBodyContentStart;
                Run before = m_runs.FindLast(r => r.End <= nPrefix && r.Kind != KindStructural);
                if (affected.Count > 0) nAt = affected[0].SourceStart;
                else if (before != null) nAt = before.SourceStart + before.SourceLength;
                source.Insert(nAt, Encode(strInserted));
            }
            // The render itself is unchanged, and its runs still describe the old source.
            return source.ToString();
        }

        /// <summary>
        /// Shown text as HTML: entities for markup characters, BR for line breaks, non-breaking
        /// spaces where spaces would collapse.
        /// </summary>
        public static string Encode(string strText)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < strText.Length; i++)
            {
                char c = strText[i];
                // Example: " a  b\n" gives "&nbsp;a &nbsp;b<br>". A space at the start or after
                // another space becomes a non-breaking space so that HTML does not collapse it.
                if (c == '\n') sb.Append("<br>");
                else if (c == '\r') continue;
                else if (c == ' ' && (i == 0 || strText[i - 1] == ' ')) sb.Append("&nbsp;");
                else sb.Append(WebUtility.HtmlEncode(c.ToString()));
            }
            return sb.ToString();
        }
    }
}
