namespace Common
{
    /// <summary>
    /// The format of a mail body. TXT and PlainText are Text, RTF is Rtf.
    /// </summary>
    public enum EnumMailFormat
    {
        Unknown,
        Html,
        Rtf,
        Text,
        PlainText = Text,
        TXT = Text,
        RTF = Rtf
    }
}
