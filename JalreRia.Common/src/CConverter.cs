using System;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TXTextControl;

namespace JalreRia.Common
{
    /// <summary>
    /// Converts signatures between HTML, rich text (RTF) and plain text. Bold, italic and
    /// underline, line breaks and paragraphs carry over between HTML and RTF; plain text keeps
    /// the text and its line breaks. Placeholders are text and pass unchanged.
    /// </summary>
    public static class CConverter
    {
        private static readonly Regex m_regexDropped = new Regex(@"<(head|script|style|title)\b[^>]*>.*?</\1\s*>|<!--.*?-->", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// HTML to plain text (PlainText) or to RTF (RichTextFormat).
        /// </summary>
        public static string ConvertFromHtmlToTxControlFormat(string strHtml, StringStreamType type)
        {
            return ConvertFromHtmlToTxControlFormat(strHtml, type, null);
        }

        public static string ConvertFromHtmlToTxControlFormat(string strHtml, StringStreamType type, string strBaseUrl)
        {
            if (type == StringStreamType.PlainText)
            {
                return HtmlToText(strHtml);
            }
            return HtmlToRtf(strHtml);
        }

        /// <summary>
        /// RTF (RichTextFormat) or plain text (PlainText) to HTML.
        /// </summary>
        public static string ConvertFromTxControlToHtmlFormat(string strValue, StringStreamType type, string strBaseUrl)
        {
            if (type == StringStreamType.PlainText || !IsRtf(strValue))
            {
                return TextToHtml(strValue);
            }
            return RtfToHtml(strValue);
        }

        public static string ConvertFromRtfToPureTextFormat(string strRtf)
        {
            if (!IsRtf(strRtf))
            {
                return strRtf ?? "";
            }
            using (RichTextBox box = new RichTextBox())
            {
                box.Rtf = strRtf;
                return TextOf(box).Replace("\n", Environment.NewLine);
            }
        }

        public static bool IsRtf(string strValue)
        {
            return strValue != null && strValue.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal);
        }

        /// <summary>
        /// Drops head, scripts, styles and comments; block ends and BR become line breaks;
        /// entities are decoded.
        /// </summary>
        public static string HtmlToText(string strHtml)
        {
            if (string.IsNullOrEmpty(strHtml))
            {
                return "";
            }
            string strBody = m_regexDropped.Replace(strHtml, "");
            strBody = Regex.Replace(strBody, @"\s+", " ");
            strBody = Regex.Replace(strBody, @"<br\s*/?>|</(p|div|tr|li|h[1-6])\s*>", "\n", RegexOptions.IgnoreCase);
            strBody = Regex.Replace(strBody, @"</t[dh]\s*>", "\t", RegexOptions.IgnoreCase);
            strBody = Regex.Replace(strBody, @"<[^>]*>", "");
            strBody = WebUtility.HtmlDecode(strBody).Replace('\u00a0', ' ');
            strBody = Regex.Replace(strBody, @"[ \t]*\n[ \t]*", "\n").Trim();
            return strBody.Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// Each line becomes an HTML-encoded line ended by BR.
        /// </summary>
        public static string TextToHtml(string strText)
        {
            if (string.IsNullOrEmpty(strText))
            {
                return "";
            }
            string[] lines = strText.Replace("\r\n", "\n").Split('\n');
            return "<html><body>" + string.Join("<br>", Array.ConvertAll(lines, WebUtility.HtmlEncode)) + "</body></html>";
        }

        /// <summary>
        /// The HTML as laid out by CHtmlRender, written as RTF.
        /// </summary>
        public static string HtmlToRtf(string strHtml)
        {
            return new CHtmlRender(strHtml).Rtf;
        }

        /// <summary>
        /// Reads the RTF through a rich-text box and writes runs of equal bold, italic and
        /// underline as HTML.
        /// </summary>
        public static string RtfToHtml(string strRtf)
        {
            StringBuilder html = new StringBuilder("<html><body>");
            using (RichTextBox box = new RichTextBox())
            {
                box.Rtf = strRtf;
                string strText = TextOf(box);
                int nStart = 0;
                FontStyle style = FontStyle.Regular;
                for (int i = 0; i <= strText.Length; i++)
                {
                    FontStyle current = style;
                    if (i < strText.Length)
                    {
                        box.Select(i, 1);
                        current = box.SelectionFont != null ? box.SelectionFont.Style : FontStyle.Regular;
                    }
                    if (i == strText.Length || (i > nStart && current != style))
                    {
                        AppendRun(html, strText.Substring(nStart, i - nStart), style);
                        nStart = i;
                    }
                    style = current;
                }
            }
            html.Append("</body></html>");
            return html.ToString();
        }

        /// <summary>
        /// The text of the RTF; the paragraph mark that ends the last paragraph is no line.
        /// </summary>
        private static string TextOf(RichTextBox box)
        {
            string strText = box.Text;
            return strText.EndsWith("\n") ? strText.Substring(0, strText.Length - 1) : strText;
        }

        private static void AppendRun(StringBuilder html, string strText, FontStyle style)
        {
            if (strText.Length == 0) return;
            string strEncoded = WebUtility.HtmlEncode(strText).Replace("\r\n", "\n").Replace("\n", "<br>");
            if ((style & FontStyle.Underline) != 0) strEncoded = "<u>" + strEncoded + "</u>";
            if ((style & FontStyle.Italic) != 0) strEncoded = "<i>" + strEncoded + "</i>";
            if ((style & FontStyle.Bold) != 0) strEncoded = "<b>" + strEncoded + "</b>";
            html.Append(strEncoded);
        }

    }
}
