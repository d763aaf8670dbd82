using System.Text.RegularExpressions;
using ExchangeRulesSupport;

namespace SELRANO.Shared.RulesProcessor.Parser
{
    public static class CHtmlHelpers
    {
        /// <summary>
        /// The first tag of this name (see ExchangeRulesSupport.Helpers.FindHtmlTag).
        /// </summary>
        public static Group FindHtmlTag(string strTag, string strHtml)
        {
            return Helpers.FindHtmlTag(strTag, strHtml);
        }

        /// <summary>
        /// The body's content; begin is the document up to and with the body tag, end the rest
        /// from the closing body tag. Without a body element, all is content.
        /// </summary>
        public static string ExtractHtmlBody(string strHtml, out string strBegin, out string strEnd)
        {
            Group open = FindHtmlTag("body", strHtml);
            Group close = FindHtmlTag("/body", strHtml);
            int nStart = open != null ? open.Index + open.Length : 0;
            int nEnd = close != null && close.Index >= nStart ? close.Index : strHtml.Length;
            strBegin = strHtml.Substring(0, nStart);
            strEnd = strHtml.Substring(nEnd);
            return strHtml.Substring(nStart, nEnd - nStart);
        }
    }
}
