/*
 * Supplies disclaimer content for preview: HTML for all four sides with a base URL, and plain text
 * and RTF for top and bottom only.
 */
namespace JalreRia.Preview
{
    public interface IDisclaimerDataProvider
    {
        string HtmlDisclaimerTop { get; }
        string HtmlDisclaimerBottom { get; }
        string HtmlDisclaimerLeft { get; }
        string HtmlDisclaimerRight { get; }

        string HtmlBaseUrl { get; }

        string TextDisclaimerTop { get; }
        string TextDisclaimerBottom { get; }

        string RtfDisclaimerTop { get; }
        string RtfDisclaimerBottom { get; }
    }
}
