/*
 * Turns an HTML or RTF body into plain text and fills a caller-supplied list with, for each output
 * character, the source index it came from, so text found in the output can be traced back to a
 * source position. HtmlToText scans comments, tags and entities by hand with anchored regexes.
 * RtfToText walks braces and control words, keeping a stack of skip flags for ignored groups. Both
 * converters append to the map without clearing it, so the map lines up with the returned string
 * only when it starts empty. Normalize only collapses white space and builds no map.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace ExchangeRulesSupport
{
    /// <summary>
    /// The readable text of an HTML or RTF body, as the disclaimer and reply finders compare it.
    /// Each text character is mapped to the index in the body it comes from; a line break stands
    /// for the block tag or paragraph mark that made it.
    /// </summary>
    internal static class CBodyText
    {
        /// <summary>
        /// The \G anchors make each match start exactly at the index passed to Match, so the scan
        /// never jumps ahead to a later tag, entity or control.
        /// </summary>
        private static readonly Regex TagRegex = new Regex(@"\G<(/?)([A-Za-z][A-Za-z0-9]*)");
        private static readonly Regex EntityRegex = new Regex(@"\G&(#[0-9]+|#[xX][0-9A-Fa-f]+|[A-Za-z][A-Za-z0-9]*);");
        /// <summary>
        /// Group 1 is a control word with an optional signed parameter in group 2 and one swallowed
        /// delimiting space. Group 3 holds the two hex digits of \'hh, and group 4 holds a control
        /// symbol.
        /// </summary>
        private static readonly Regex RtfControlRegex = new Regex(@"\G\\(?:([a-zA-Z]+)(-?[0-9]+)? ?|'([0-9a-fA-F]{2})|([^a-zA-Z]))");
        private static readonly HashSet<string> HtmlSkippedElements = new HashSet<string> { "head", "style", "script", "title" };
        private static readonly HashSet<string> HtmlBlockElements = new HashSet<string> {
            "br", "p", "div", "tr", "li", "hr", "table", "blockquote", "ul", "ol", "h1", "h2", "h3", "h4", "h5", "h6" };
        private static readonly HashSet<string> RtfSkippedDestinations = new HashSet<string> {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header", "footer", "headerl", "headerr",
            "footerl", "footerr", "themedata", "colorschememapping", "datastore", "latentstyles", "listtable",
            "listoverridetable", "rsidtbl", "generator", "xmlnstbl", "filetbl", "revtbl" };

        /// <summary>
        /// Runs of white space become one space; leading and trailing space is dropped.
        /// </summary>
        public static string Normalize(string strText)
        {
            return Regex.Replace(strText, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Example: "&lt;p&gt;a&amp;amp;b" gives "\na&amp;b" with map 0, 3, 4, 9, since the block
        /// tag and the entity map to their '&lt;' and '&amp;'. A tag with no closing '&gt;' ends
        /// the conversion and drops everything after it.
        /// </summary>
        public static string HtmlToText(string strHtml, List<int> map)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < strHtml.Length)
            {
                char ch = strHtml[i];
                if (ch == '<')
                {
                    // An unterminated comment hides the rest of the body.
                    if (string.CompareOrdinal(strHtml, i, "<!--", 0, 4) == 0)
                    {
                        int iCommentEnd = strHtml.IndexOf("-->", i + 4, StringComparison.Ordinal);
                        i = (iCommentEnd < 0) ? strHtml.Length : iCommentEnd + 3;
                        continue;
                    }
                    int iEnd = strHtml.IndexOf('>', i);
                    if (iEnd < 0)
                        break;
                    Match tag = TagRegex.Match(strHtml, i);
                    // Anything that is not a plain tag name, such as "<!DOCTYPE", gets an empty
                    // name and is dropped up to its '>'.
                    string strName = tag.Success ? tag.Groups[2].Value.ToLowerInvariant() : "";
                    if (tag.Success && tag.Groups[1].Length == 0 && HtmlSkippedElements.Contains(strName))
                    {
                        // An opening head, style, script or title tag skips everything up to the
                        // '>' of the first matching close tag, found case-insensitively. With no
                        // close tag, the rest of the input is dropped.
                        int iClose = strHtml.IndexOf("</" + strName, iEnd, StringComparison.OrdinalIgnoreCase);
                        iEnd = (iClose < 0) ? -1 : strHtml.IndexOf('>', iClose);
                        if (iEnd < 0)
                            break;
                    }
                    else if (HtmlBlockElements.Contains(strName))
                    {
                        sb.Append('\n');
                        map.Add(i);
                    }
                    i = iEnd + 1;
                    continue;
                }
                if (ch == '&')
                {
                    Match entity = EntityRegex.Match(strHtml, i);
                    if (entity.Success)
                    {
                        // Every character of the decoded entity maps to the '&', and a
                        // non-breaking space becomes an ordinary space. An '&' that starts no
                        // well-formed entity falls through and is kept as a literal character.
                        foreach (char chDecoded in WebUtility.HtmlDecode(entity.Value))
                        {
                            sb.Append(chDecoded == '\u00A0' ? ' ' : chDecoded);
                            map.Add(i);
                        }
                        i += entity.Length;
                        continue;
                    }
                }
                // Line breaks in the source are white space; only block tags break lines.
                sb.Append(char.IsWhiteSpace(ch) ? ' ' : ch);
                map.Add(i);
                i++;
            }
            return sb.ToString();
        }

        public static string RtfToText(string strRtf, List<int> map)
        {
            StringBuilder sb = new StringBuilder();
            Stack<bool> groups = new Stack<bool>();
            bool bSkipGroup = false;
            int nUnicodeSkip = 1;   // \ucN: characters that stand for each \uN
            int nToSkip = 0;
            Encoding encoding = AnsiEncoding(1252);
            Action<char, int> emit = (chOut, iFrom) =>
            {
                if (bSkipGroup)
                    return;
                if (nToSkip > 0)
                {
                    nToSkip--;
                    return;
                }
                sb.Append(chOut);
                map.Add(iFrom);
            };
            int i = 0;
            while (i < strRtf.Length)
            {
                char ch = strRtf[i];
                if (ch == '{')
                {
                    // Each group saves its parent's skip state, so a skipped destination ends at
                    // its own closing brace.
                    groups.Push(bSkipGroup);
                    i++;
                }
                else if (ch == '}')
                {
                    bSkipGroup = groups.Count > 0 && groups.Pop();
                    nToSkip = 0;
                    i++;
                }
                else if (ch == '\r' || ch == '\n')
                {
                    // Raw line breaks in RTF carry no text; only \par and similar controls break
                    // lines.
                    i++;
                }
                else if (ch != '\\')
                {
                    emit(ch, i);
                    i++;
                }
                else
                {
                    Match control = RtfControlRegex.Match(strRtf, i);
                    // A backslash at the very end of the input matches nothing and ends the
                    // conversion.
                    if (!control.Success)
                        break;
                    string strWord = control.Groups[1].Value;
                    int nParam = control.Groups[2].Success ? int.Parse(control.Groups[2].Value) : 0;
                    if (control.Groups[3].Success)
                    {
                        // \'hh is one byte in the current code page, which is 1252 until \ansicpg
                        // changes it.
                        byte[] bytes = new byte[] { Convert.ToByte(control.Groups[3].Value, 16) };
                        emit(encoding.GetString(bytes)[0], i);
                    }
                    else if (control.Groups[4].Success)
                    {
                        char chSymbol = control.Groups[4].Value[0];
                        // \* marks the rest of the group as an optional destination, which is then
                        // skipped.
                        if (chSymbol == '*')
                            bSkipGroup = true;
                        else if (chSymbol == '\\' || chSymbol == '{' || chSymbol == '}')
                            emit(chSymbol, i);
                        else if (chSymbol == '~')
                            emit(' ', i);
                        else if (chSymbol == '_')
                            emit('-', i);
                        else if (chSymbol == '\r' || chSymbol == '\n')
                            emit('\n', i);
                    }
                    else if (strWord == "par" || strWord == "line" || strWord == "row" || strWord == "sect" || strWord == "page")
                        emit('\n', i);
                    else if (strWord == "tab" || strWord == "cell")
                        emit('\t', i);
                    else if (strWord == "u")
                    {
                        emit((char)(nParam < 0 ? nParam + 65536 : nParam), i);
                        if (!bSkipGroup)
                            nToSkip = nUnicodeSkip;
                    }
                    else if (strWord == "uc")
                        nUnicodeSkip = nParam;
                    else if (strWord == "ansicpg")
                        encoding = AnsiEncoding(nParam);
                    else if (RtfSkippedDestinations.Contains(strWord))
                        bSkipGroup = true;
                    // Unrecognised control words reach this line with no branch taken and produce
                    // no output.
                    i += control.Length;
                }
            }
            return sb.ToString();
        }

        private static Encoding AnsiEncoding(int nCodePage)
        {
            // Code pages the runtime cannot provide fall back to code page 28591 instead of
            // throwing.
            try
            {
                return Encoding.GetEncoding(nCodePage);
            }
            catch (Exception)
            {
                return Encoding.GetEncoding(28591);
            }
        }
    }
}
