// Stand-in for TX Text Control (outside word-processing library): the format of a text handed to
// or read from a text control.
namespace TXTextControl
{
    public enum StringStreamType
    {
        RichTextFormat = 1,
        HTMLFormat = 4,
        PlainText = 8
    }
}
