// Stand-in for the Exchange transport API, namespace Microsoft.Exchange.Data.Transport.Email: the
// message as an agent reads and changes it (subject, addresses, body, attachments), held as a
// MimeKit message.
using System;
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
                if (body != null && (body.ContentType.IsMimeType("application", "pkcs7-mime") || body.ContentType.IsMimeType("application", "x-pkcs7-mime")))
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

        /// <summary>
        /// Outlook's body in the TNEF part (HTML or RTF) where there is one, else the MIME body.
        /// </summary>
        public Body Body
        {
            get
            {
                TnefContent tnef = Tnef;
                if (tnef != null)
                {
                    if (tnef.MessageProperty(TnefContent.TagHtml) != null)
                        return new Body(tnef, BodyFormat.Html);
                    if (tnef.MessageProperty(TnefContent.TagRtfCompressed) != null)
                        return new Body(tnef, BodyFormat.Rtf);
                }
                return new Body(FindBodyPart(m_mime.Body));
            }
        }

        /// <summary>
        /// The content of the TNEF part, null when there is none.
        /// </summary>
        internal TnefContent Tnef
        {
            get
            {
                foreach (MimeEntity entity in m_mime.BodyParts)
                {
                    if (entity.ContentType.IsMimeType("application", "ms-tnef") || entity.ContentType.IsMimeType("application", "vnd.ms-tnef"))
                        return new TnefContent((MimeKit.MimePart)entity);
                }
                return null;
            }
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
        private TnefContent m_tnef;
        private BodyFormat m_tnefFormat;

        internal Body(TextPart part)
        {
            m_part = part;
        }

        internal Body(TnefContent tnef, BodyFormat format)
        {
            m_tnef = tnef;
            m_tnefFormat = format;
        }

        public BodyFormat BodyFormat
        {
            get
            {
                if (m_tnef != null)
                    return m_tnefFormat;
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
        /// The charset of the body; MIME's us-ascii when the part names none. A TNEF body is in
        /// the message's internet code page.
        /// </summary>
        public string CharsetName
        {
            get
            {
                if (m_tnef != null)
                {
                    byte[] cpid = m_tnef.MessageProperty(0x3FDE0003);
                    return cpid == null ? "us-ascii" : System.Text.Encoding.GetEncoding(BitConverter.ToInt32(cpid, 0)).WebName;
                }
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
            if (m_tnef != null)
            {
                if (m_tnefFormat == BodyFormat.Html)
                    return new MemoryStream(m_tnef.MessageProperty(TnefContent.TagHtml));
                return new MemoryStream(TnefContent.UnpackRtf(m_tnef.MessageProperty(TnefContent.TagRtfCompressed)));
            }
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
            if (m_tnef != null)
            {
                if (m_tnefFormat == BodyFormat.Html)
                    return new ContentWriteStream(bytes => m_tnef.SetProperty(-1, TnefContent.TagHtml, bytes));
                return new ContentWriteStream(bytes => m_tnef.SetProperty(-1, TnefContent.TagRtfCompressed, TnefContent.PackRtf(bytes)));
            }
            return new ContentWriteStream(m_part, strCharset);
        }
    }

    /// <summary>
    /// An attachment of the message: a MIME part, or for a message with a TNEF part one of the
    /// TNEF's attachments (which has no MIME part).
    /// </summary>
    public class Attachment
    {
        private MimeKit.MimePart m_part;
        private TnefContent m_tnef;
        private int m_iTnefIndex;

        internal Attachment(MimeKit.MimePart part)
        {
            m_part = part;
        }

        internal Attachment(TnefContent tnef, int iIndex)
        {
            m_tnef = tnef;
            m_iTnefIndex = iIndex;
        }

        internal MimeKit.MimePart Part
        {
            get { return m_part; }
        }

        internal int TnefIndex
        {
            get { return m_iTnefIndex; }
        }

        public string FileName
        {
            get { return m_tnef != null ? m_tnef.Items[m_iTnefIndex].FileName : m_part.FileName; }
            set
            {
                if (m_tnef != null)
                    m_tnef.SetProperty(m_iTnefIndex, TnefContent.TagAttachLongFilenameW, TnefContent.UnicodeValue(value));
                else
                    m_part.FileName = value;
            }
        }

        public string ContentType
        {
            get { return m_tnef != null ? m_tnef.Items[m_iTnefIndex].ContentType : m_part.ContentType.MimeType; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;
                if (m_tnef != null)
                {
                    m_tnef.SetProperty(m_iTnefIndex, TnefContent.TagAttachMimeTagW, TnefContent.UnicodeValue(value));
                    return;
                }
                MimeKit.ContentType type = MimeKit.ContentType.Parse(value);
                m_part.ContentType.MediaType = type.MediaType;
                m_part.ContentType.MediaSubtype = type.MediaSubtype;
            }
        }

        public Microsoft.Exchange.Data.Mime.MimePart MimePart
        {
            get { return m_part == null ? null : new Microsoft.Exchange.Data.Mime.MimePart(m_part); }
        }

        public Stream GetContentReadStream()
        {
            if (m_tnef != null)
                return new MemoryStream(m_tnef.Items[m_iTnefIndex].Data);
            var memory = new MemoryStream();
            if (m_part.Content != null)
                m_part.Content.DecodeTo(memory);
            memory.Position = 0;
            return memory;
        }

        /// <summary>
        /// What is written replaces the content (base64 encoded, or the TNEF's attachment data)
        /// when the stream is closed.
        /// </summary>
        public Stream GetContentWriteStream()
        {
            if (m_tnef != null)
                return new ContentWriteStream(bytes => m_tnef.SetProperty(m_iTnefIndex, TnefContent.TagAttachDataBin, bytes));
            return new ContentWriteStream(m_part, null);
        }

        public override bool Equals(object obj)
        {
            Attachment other = obj as Attachment;
            return other != null && other.m_part == m_part && other.m_iTnefIndex == m_iTnefIndex;
        }

        public override int GetHashCode()
        {
            return m_part != null ? m_part.GetHashCode() : m_iTnefIndex;
        }
    }

    /// <summary>
    /// The attachments of the message: every leaf part but the body, or those in the TNEF part
    /// where there is one. An added attachment joins the TNEF, or the message's multipart/mixed,
    /// which is made around the old content where there is none.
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
                var result = new List<Attachment>();
                TnefContent tnef = m_message.Tnef;
                if (tnef != null)
                {
                    int iCount = tnef.Items.Count;
                    for (int i = 0; i < iCount; i++)
                        result.Add(new Attachment(tnef, i));
                    return result;
                }
                MimeMessage mime = m_message.Mime;
                TextPart body = EmailMessage.FindBodyPart(mime.Body);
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
            TnefContent tnef = m_message.Tnef;
            if (tnef != null)
            {
                tnef.AddItem(fileName, contentType);
                return new Attachment(tnef, tnef.Items.Count - 1);
            }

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
            if (attachment.Part == null)
            {
                TnefContent tnef = m_message.Tnef;
                if (tnef == null || attachment.TnefIndex >= tnef.Items.Count)
                    return false;
                tnef.RemoveItem(attachment.TnefIndex);
                return true;
            }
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
    /// Collects what is written and hands it on when the stream is closed.
    /// </summary>
    internal class ContentWriteStream : MemoryStream
    {
        private Action<byte[]> m_onClose;

        public ContentWriteStream(Action<byte[]> onClose)
        {
            m_onClose = onClose;
        }

        /// <summary>
        /// Puts the bytes into the part as its new content (in the given charset when not null).
        /// </summary>
        public ContentWriteStream(MimeKit.MimePart part, string strCharset)
            : this(bytes =>
            {
                if (strCharset != null)
                    part.ContentType.Charset = strCharset;
                part.Content = new MimeContent(new MemoryStream(bytes));
                ContentEncoding encoding = part.ContentTransferEncoding;
                if (encoding == ContentEncoding.Default || encoding == ContentEncoding.SevenBit)
                    part.ContentTransferEncoding = part.GetBestEncoding(EncodingConstraint.SevenBit);
            })
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_onClose != null)
            {
                Action<byte[]> onClose = m_onClose;
                m_onClose = null;
                onClose(ToArray());
            }
            base.Dispose(disposing);
        }
    }
}
