using System.Collections.Generic;

namespace ExchangeRulesSupport
{
    /// <summary>
    /// Whether a plain-text disclaimer is already in a plain-text body. White space may differ
    /// (line breaks rewrapped by a mail client).
    /// </summary>
    public class DisclaimerFinderText
    {
        public static bool Proceed(string strDisclaimer, string strBody)
        {
            string strWanted = CBodyText.Normalize(strDisclaimer);
            return strWanted.Length > 0 && CBodyText.Normalize(strBody).Contains(strWanted);
        }
    }

    /// <summary>
    /// Whether an HTML disclaimer is already in an HTML body: the text of both is compared, so
    /// markup, image sources and the form of character entities may differ.
    /// </summary>
    public class DisclaimerFinderHtml
    {
        public static bool Proceed(string strDisclaimer, string strBody)
        {
            string strWanted = CBodyText.Normalize(CBodyText.HtmlToText(strDisclaimer, new List<int>()));
            return strWanted.Length > 0
                && CBodyText.Normalize(CBodyText.HtmlToText(strBody, new List<int>())).Contains(strWanted);
        }
    }

    /// <summary>
    /// Whether a plain-text disclaimer is already in the text of an RTF body.
    /// </summary>
    public class DisclaimerFinderRtf
    {
        public static bool Proceed(string strDisclaimer, string strBody)
        {
            string strWanted = CBodyText.Normalize(strDisclaimer);
            return strWanted.Length > 0
                && CBodyText.Normalize(CBodyText.RtfToText(strBody, new List<int>())).Contains(strWanted);
        }
    }
}
