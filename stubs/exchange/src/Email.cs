// Stand-in for the Exchange transport API, namespace Microsoft.Exchange.Data.Transport.Email: the
// message as an agent reads and changes it (subject, addresses, body, attachments), held as a
// MimeKit message.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using Microsoft.Exchange.Data.Mime;

namespace Microsoft.Exchange.Data.Transport.Email
{
    public enum BodyFormat
    {
        None,
        Text,
        Rtf,
        Html
    }

    public enum MessageSecurityType
    {
        None,
        ClearSigned,
        OpaqueSigned,
        Encrypted
    }

    /// <summary>
    /// An address of the message's headers.
    /// </summary>
    public class EmailRecipient
    {
        private MailboxAddress m_mailbox;

        internal EmailRecipient(MailboxAddress mailbox)
        {
            m_mailbox = mailbox;
        }

        public string SmtpAddress
        {
            get { return m_mailbox.Address; }
        }

        public string DisplayName
        {
            get { return m_mailbox.Name; }
        }
    }

    /// <summary>
    /// The addresses of one header (To, Cc).
    /// </summary>
    public class EmailRecipientCollection : IEnumerable<EmailRecipient>
    {
        private List<EmailRecipient> m_recipients;

        internal EmailRecipientCollection(InternetAddressList list)
        {
            m_recipients = list.Mailboxes.Select(m => new EmailRecipient(m)).ToList();
        }

        public int Count
        {
            get { return m_recipients.Count; }
        }

        public EmailRecipient this[int index]
        {
            get { return m_recipients[index]; }
        }

        public IEnumerator<EmailRecipient> GetEnumerator()
        {
            return m_recipients.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_recipients.GetEnumerator();
        }
    }

    /// <summary>
    /// The message of a mail item.
    /// </summary>
    public class EmailMessage
    {
        private MimeMessage m_mime;

        internal EmailMessage(MimeMessage mime)
        {
            m_mime = mime;
        }

        internal MimeMessage Mime
        {
            get { return m_mime; }
        }

        public string Subject
        {
            get { return m_mime.Subject ?? ""; }
            set { m_mime.Subject = value; }
        }

        public string MessageId
        {
            get { return m_mime.MessageId == null ? "" : "<" + m_mime.MessageId + ">"; }
        }

        /// <summary>
        /// The Sender header, or the first From address where there is none.
        /// </summary>
        public EmailRecipient Sender
        {
            get
            {
                if (m_mime.Sender != null)
                    return new EmailRecipient(m_mime.Sender);
                return From;
            }
        }

        public EmailRecipient From
        {
            get
            {
                MailboxAddress mailbox = m_mime.From.Mailboxes.FirstOrDefault();
                return mailbox == null ? null : new EmailRecipient(mailbox);
            }
        }

        public EmailRecipientCollection To
        {
            get { return new EmailRecipientCollection(m_mime.To); }
        }

        /// <summary>
        /// Reports (delivery and read notices) are system messages; everything else is mail between
        /// people.
        /// </summary>
        public bool IsSystemMessage
        {
            get { return m_mime.Body is MultipartReport; }
        }

        public bool IsInterpersonalMessage
        {
            get { return !IsSystemMessage; }
        }

        /// <summary>
        /// Content that cannot be read: signed or encrypted as a whole.
        /// </summary>
        public bool IsOpaqueMessage
        {
            get
            {
                MessageSecurityType type = MessageSecurityType;
                return type == MessageSecurityType.OpaqueSigned || type == MessageSecurityType.Encrypted;
            }
        }

        public MessageSecurityType MessageSecurityType
        {
            get
            {
                MimeEntity body = m_mime.Body;
                if (body != null && body.ContentType.IsMimeType("multipart", "signed"))
                    return MessageSecurityType.ClearSigned;
                if (body != null && body.ContentType.IsMimeType("multipart", "encrypted"))
                    return MessageSecurityType.Encrypted;
                if (body != null && body.ContentType.IsMimeType("application", "*pkcs7-mime"))
                {
                    string strType = body.ContentType.Parameters["smime-type"];
                    return strType != null && strType.ToLowerInvariant() == "signed-data"
                        ? MessageSecurityType.OpaqueSigned : MessageSecurityType.Encrypted;
                }
                return MessageSecurityType.None;
            }
        }

        /// <summary>
        /// The text/calendar part, null when there is none.
        /// </summary>
        public Microsoft.Exchange.Data.Mime.MimePart CalendarPart
        {
            get { return FindPart("text", "calendar"); }
        }

        /// <summary>
        /// The application/ms-tnef part (winmail.dat), null when there is none.
        /// </summary>
        public Microsoft.Exchange.Data.Mime.MimePart TnefPart
        {
            get { return FindPart("application", "ms-tnef") ?? FindPart("application", "vnd.ms-tnef"); }
        }

        public MimeDocument MimeDocument
        {
            get { return new MimeDocument(m_mime); }
        }

        public Body Body
        {
            get { return new Body(FindBodyPart(m_mime.Body)); }
        }

        public AttachmentCollection Attachments
        {
            get { return new AttachmentCollection(this); }
        }

        private Microsoft.Exchange.Data.Mime.MimePart FindPart(string strType, string strSubtype)
        {
            foreach (MimeEntity entity in m_mime.BodyParts)
            {
                if (entity.ContentType.IsMimeType(strType, strSubtype))
                    return new Microsoft.Exchange.Data.Mime.MimePart(entity);
            }
            return null;
        }

        /// <summary>
        /// The text part that is the body: of alternatives the richest (HTML before RTF before
        /// plain text), of a mixed or related multipart the first part.
        /// </summary>
        internal static TextPart FindBodyPart(MimeEntity entity)
        {
            TextPart text = entity as TextPart;
            if (text != null)
                return text.IsAttachment ? null : text;

            Multipart multipart = entity as Multipart;
            if (multipart == null || multipart.Count == 0 || multipart.ContentType.IsMimeType("multipart", "signed") ||
                multipart.ContentType.IsMimeType("multipart", "encrypted"))
                return null;

            if (multipart.ContentType.IsMimeType("multipart", "alternative"))
            {
                TextPart best = null;
                foreach (MimeEntity child in multipart)
                {
                    TextPart part = FindBodyPart(child);
                    if (part != null && (best == null || Rank(part) >= Rank(best)))
                        best = part;
                }
                return best;
            }
            return FindBodyPart(multipart[0]);
        }

        private static int Rank(TextPart part)
        {
            if (part.IsHtml)
                return 3;
            if (part.ContentType.IsMimeType("text", "rtf"))
                return 2;
            return 1;
        }
    }

    /// <summary>
    /// The body of a message: its format, its charset and its content.
    /// </summary>
    public class Body
    {
        private TextPart m_part;

        internal Body(TextPart part)
        {
            m_part = part;
        }

        public BodyFormat BodyFormat
        {
            get
            {
                if (m_part == null)
                    return BodyFormat.None;
                if (m_part.IsHtml)
                    return BodyFormat.Html;
                if (m_part.ContentType.IsMimeType("text", "rtf"))
                    return BodyFormat.Rtf;
                return BodyFormat.Text;
            }
        }

        /// <summary>
        /// The charset of the body; MIME's us-ascii when the part names none.
        /// </summary>
        public string CharsetName
        {
            get
            {
                if (m_part == null)
                    return null;
                return m_part.ContentType.Charset ?? "us-ascii";
            }
        }

        /// <summary>
        /// The decoded content in the body's charset.
        /// </summary>
        public Stream GetContentReadStream()
        {
            var memory = new MemoryStream();
            if (m_part != null && m_part.Content != null)
                m_part.Content.DecodeTo(memory);
            memory.Position = 0;
            return memory;
        }

        /// <summary>
        /// What is written, in the body's charset, replaces the content when the stream is closed.
        /// </summary>
        public Stream GetContentWriteStream()
        {
            return GetContentWriteStream(CharsetName);
        }

        public Stream GetContentWriteStream(string strCharset)
        {
            return new ContentWriteStream(m_part, strCharset);
        }
    }

    /// <summary>
    /// An attachment of the message.
    /// </summary>
    public class Attachment
    {
        private MimeKit.MimePart m_part;

        internal Attachment(MimeKit.MimePart part)
        {
            m_part = part;
        }

        internal MimeKit.MimePart Part
        {
            get { return m_part; }
        }

        public string FileName
        {
            get { return m_part.FileName; }
            set { m_part.FileName = value; }
        }

        public string ContentType
        {
            get { return m_part.ContentType.MimeType; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;
                MimeKit.ContentType type = MimeKit.ContentType.Parse(value);
                m_part.ContentType.MediaType = type.MediaType;
                m_part.ContentType.MediaSubtype = type.MediaSubtype;
            }
        }

        public Microsoft.Exchange.Data.Mime.MimePart MimePart
        {
            get { return new Microsoft.Exchange.Data.Mime.MimePart(m_part); }
        }

        public Stream GetContentReadStream()
        {
            var memory = new MemoryStream();
            if (m_part.Content != null)
                m_part.Content.DecodeTo(memory);
            memory.Position = 0;
            return memory;
        }

        /// <summary>
        /// What is written replaces the content, base64 encoded, when the stream is closed.
        /// </summary>
        public Stream GetContentWriteStream()
        {
            return new ContentWriteStream(m_part, null);
        }

        public override bool Equals(object obj)
        {
            Attachment other = obj as Attachment;
            return other != null && other.m_part == m_part;
        }

        public override int GetHashCode()
        {
            return m_part.GetHashCode();
        }
    }

    /// <summary>
    /// The attachments of the message: every leaf part but the body. An added attachment joins
    /// the message's multipart/mixed, which is made around the old content where there is none.
    /// </summary>
    public class AttachmentCollection : IEnumerable<Attachment>
    {
        private EmailMessage m_message;

        internal AttachmentCollection(EmailMessage message)
        {
            m_message = message;
        }

        private List<Attachment> Items
        {
            get
            {
                MimeMessage mime = m_message.Mime;
                TextPart body = EmailMessage.FindBodyPart(mime.Body);
                var result = new List<Attachment>();
                foreach (MimeEntity entity in mime.BodyParts)
                {
                    MimeKit.MimePart part = entity as MimeKit.MimePart;
                    if (part != null && part != body && !IsAlternativeBody(mime, part))
                        result.Add(new Attachment(part));
                }
                return result;
            }
        }

        /// <summary>
        /// The other renderings of the body (the plain text beside the HTML) are no attachments.
        /// </summary>
        private static bool IsAlternativeBody(MimeMessage mime, MimeEntity part)
        {
            var iter = new MimeIterator(mime);
            while (iter.MoveNext())
            {
                if (iter.Current == part)
                    return iter.Parent is MultipartAlternative && !part.IsAttachment;
            }
            return false;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public Attachment Add()
        {
            return Add(null, "application/octet-stream");
        }

        public Attachment Add(string fileName)
        {
            return Add(fileName, "application/octet-stream");
        }

        public Attachment Add(string fileName, string contentType)
        {
            MimeKit.ContentType type = MimeKit.ContentType.Parse(contentType);
            var part = new MimeKit.MimePart(type.MediaType, type.MediaSubtype);
            part.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment);
            if (fileName != null)
                part.FileName = fileName;
            part.ContentTransferEncoding = ContentEncoding.Base64;
            part.Content = new MimeContent(new MemoryStream());

            MimeMessage mime = m_message.Mime;
            Multipart mixed = mime.Body as Multipart;
            if (mixed == null || !mixed.ContentType.IsMimeType("multipart", "mixed"))
            {
                mixed = new Multipart("mixed");
                if (mime.Body != null)
                    mixed.Add(mime.Body);
                mime.Body = mixed;
            }
            mixed.Add(part);
            return new Attachment(part);
        }

        public bool Remove(Attachment attachment)
        {
            var iter = new MimeIterator(m_message.Mime);
            while (iter.MoveNext())
            {
                if (iter.Current == attachment.Part)
                {
                    Multipart parent = iter.Parent as Multipart;
                    return parent != null && parent.Remove(attachment.Part);
                }
            }
            return false;
        }

        public IEnumerator<Attachment> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    /// <summary>
    /// Collects what is written and puts it into the part as its new content when closed.
    /// </summary>
    internal class ContentWriteStream : MemoryStream
    {
        private MimeKit.MimePart m_part;
        private string m_strCharset;
        private bool m_bClosed;

        public ContentWriteStream(MimeKit.MimePart part, string strCharset)
        {
            m_part = part;
            m_strCharset = strCharset;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !m_bClosed && m_part != null)
            {
                m_bClosed = true;
                var content = new MemoryStream(ToArray());
                if (m_strCharset != null)
                    m_part.ContentType.Charset = m_strCharset;
                m_part.Content = new MimeContent(content);
                ContentEncoding encoding = m_part.ContentTransferEncoding;
                if (encoding == ContentEncoding.Default || encoding == ContentEncoding.SevenBit)
                    m_part.ContentTransferEncoding = m_part.GetBestEncoding(EncodingConstraint.SevenBit);
            }
            base.Dispose(disposing);
        }
    }
}
