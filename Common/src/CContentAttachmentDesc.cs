namespace Common
{
    /// <summary>
    /// A file to add to a message as an inline attachment, and the Content-ID the body refers to
    /// it by: ExchangeRulesSupport's AttachDesc under the name this version's parts use.
    /// </summary>
    public class CContentAttachmentDesc : ExchangeRulesSupport.AttachDesc
    {
        public CContentAttachmentDesc(string strContentID, string strFilePath)
            : base(strContentID, strFilePath)
        {
        }
    }
}
