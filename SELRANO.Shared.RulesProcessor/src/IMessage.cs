using System;
using Common;

namespace SELRANO.Shared.RulesProcessor
{
    /// <summary>
    /// A message as the rules processor reads and changes it.
    /// </summary>
    public interface IMessage
    {
        IEmailPerson Sender { get; }

        IRecipientsCollection Recipients { get; }

        string Subject { get; set; }

        IAttachmentsCollection Attachments { get; }

        IBody Body { get; }

        IProcessedAttachmentsCollection ProcessedAttachments { get; }

        string MessageID { get; }

        DateTime MessageTime { get; }
    }
}
