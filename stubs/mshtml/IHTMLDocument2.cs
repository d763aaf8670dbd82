// Stand-in for the MSHTML interop assembly (Internet Explorer's HTML engine, absent under Mono):
// the document interface whose designMode switches editing on.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        string designMode { get; set; }
    }
}
