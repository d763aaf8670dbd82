namespace Common
{
    /// <summary>
    /// A file to add to a message as an inline attachment, and the Content-ID the body refers to
    /// it by.
    /// </summary>
    public class CContentAttachmentDesc
    {
        public CContentAttachmentDesc(string strFilePath, string strContentID)
        {
            FilePath = strFilePath;
            ContentID = strContentID;
        }

        public string FilePath { get; private set; }

        public string ContentID { get; private set; }
    }
}
