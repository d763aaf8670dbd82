using System.Collections.Generic;

namespace SELRANO.Shared.RulesProcessor
{
    /// <summary>
    /// What processing did with one attachment: saved to disk, removed from the message.
    /// </summary>
    public interface IProcessedAttachment : IAttachment
    {
        string FilePath { get; }

        bool SavedToDisk { get; }

        bool RemovedFromMessage { get; }
    }

    /// <summary>
    /// The processed-attachment records of one message.
    /// </summary>
    public interface IProcessedAttachmentsCollection : IEnumerable<IProcessedAttachment>
    {
        int Count { get; }

        IProcessedAttachment this[int index] { get; }

        void Add(IProcessedAttachment attachment);

        void Add(string filename, string path, bool saved, bool removed);
    }
}
