/*
 * The two views of an HTML disclaimer: rendered design and source.
 */
namespace JalreRia
{
    public enum HtmlDisclaimerView
    {
        Design,
        Source
    }
}
