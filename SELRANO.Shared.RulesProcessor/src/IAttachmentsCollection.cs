using System.Collections.Generic;
using Common;

namespace SELRANO.Shared.RulesProcessor
{
    /// <summary>
    /// The attachments of a message; adding puts a file, an inline image, a text or a message into
    /// it.
    /// </summary>
    public interface IAttachmentsCollection : IEnumerable<IAttachment>
    {
        int Count { get; }

        IAttachment this[int iIndex] { get; }

        IAttachment Add(string strFilePath);

        IAttachment Add(CContentAttachmentDesc attachDesc);

        void Add(IEnumerable<CContentAttachmentDesc> attachments);

        IAttachment Add(string filename, string attachmentContent, EnumMailFormat attachmentFormat);

        IAttachment Add(IMessage attachment);

        bool Remove(IAttachment attachment);
    }
}
