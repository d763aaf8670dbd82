namespace Common
{
    /// <summary>
    /// Format of a message body or template. The parts name the values differently; each name
    /// pair has one value.
    /// </summary>
    public enum EnumMailFormat
    {
        Unknown = 0,
        Text = 1,
        Html = 2,
        Rtf = 3,
        TXT = Text,
        PlainText = Text,
        RTF = Rtf
    }
}
