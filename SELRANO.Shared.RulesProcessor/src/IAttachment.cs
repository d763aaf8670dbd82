namespace SELRANO.Shared.RulesProcessor
{
    /// <summary>
    /// One attachment of a message: its name, size and content.
    /// </summary>
    public interface IAttachment
    {
        string FileName { get; }

        long Size { get; }

        void SaveToFile(string strFilePath);
    }
}
