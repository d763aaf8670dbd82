// Stand-in for the Exchange API, namespace Microsoft.Exchange.Data.Mime: the MIME document of a
// message, its parts and their headers, over MimeKit's.
using System;
using System.IO;
using MimeKit;

namespace Microsoft.Exchange.Data.Mime
{
    public enum ContentTransferEncoding
    {
        Unknown,
        SevenBit,
        EightBit,
        Binary,
        QuotedPrintable,
        Base64,
        UUEncode
    }

    /// <summary>
    /// The MIME form of a message.
    /// </summary>
    public class MimeDocument
    {
        private MimeMessage m_mime;

        internal MimeDocument(MimeMessage mime)
        {
            m_mime = mime;
        }

        /// <summary>
        /// The top part; its headers are the message's headers.
        /// </summary>
        public MimePart RootPart
        {
            get { return new MimePart(m_mime); }
        }

        public void WriteTo(Stream stream)
        {
            m_mime.WriteTo(Microsoft.Exchange.Data.Transport.MailItem.SmtpFormat, stream);
        }
    }

    /// <summary>
    /// A node of the MIME tree: a header list or a header.
    /// </summary>
    public abstract class MimeNode
    {
        public virtual MimeNode LastChild
        {
            get { return null; }
        }

        public virtual MimeNode AppendChild(MimeNode newChild)
        {
            throw new NotSupportedException("This node has no children.");
        }

        public virtual MimeNode InsertBefore(MimeNode newChild, MimeNode refChild)
        {
            throw new NotSupportedException("This node has no children.");
        }
    }

    /// <summary>
    /// One part of the message (or the message itself, for the root part).
    /// </summary>
    public class MimePart : MimeNode
    {
        private MimeMessage m_message;
        private MimeEntity m_entity;

        internal MimePart(MimeMessage message)
        {
            m_message = message;
        }

        internal MimePart(MimeEntity entity)
        {
            m_entity = entity;
        }

        public HeaderList Headers
        {
            get
            {
                if (m_message != null)
                    return new HeaderList(m_message.Headers, null);
                return new HeaderList(m_entity.Headers, m_entity);
            }
        }

        public ContentTransferEncoding ContentTransferEncoding
        {
            get
            {
                MimeKit.MimePart part = m_entity as MimeKit.MimePart;
                if (part == null)
                    return ContentTransferEncoding.Unknown;
                switch (part.ContentTransferEncoding)
                {
                    case ContentEncoding.SevenBit: return ContentTransferEncoding.SevenBit;
                    case ContentEncoding.EightBit: return ContentTransferEncoding.EightBit;
                    case ContentEncoding.Binary: return ContentTransferEncoding.Binary;
                    case ContentEncoding.QuotedPrintable: return ContentTransferEncoding.QuotedPrintable;
                    case ContentEncoding.Base64: return ContentTransferEncoding.Base64;
                    case ContentEncoding.UUEncode: return ContentTransferEncoding.UUEncode;
                }
                return ContentTransferEncoding.Unknown;
            }
        }

        /// <summary>
        /// The decoded content of a leaf part.
        /// </summary>
        public Stream GetContentReadStream()
        {
            var memory = new MemoryStream();
            MimeKit.MimePart part = m_entity as MimeKit.MimePart;
            if (part != null && part.Content != null)
                part.Content.DecodeTo(memory);
            memory.Position = 0;
            return memory;
        }

        /// <summary>
        /// What is written replaces the content when the stream is closed; it is sent in the given
        /// transfer encoding.
        /// </summary>
        public Stream GetContentWriteStream(ContentTransferEncoding encoding)
        {
            MimeKit.MimePart part = (MimeKit.MimePart)m_entity;
            switch (encoding)
            {
                case ContentTransferEncoding.SevenBit: part.ContentTransferEncoding = ContentEncoding.SevenBit; break;
                case ContentTransferEncoding.EightBit: part.ContentTransferEncoding = ContentEncoding.EightBit; break;
                case ContentTransferEncoding.Binary: part.ContentTransferEncoding = ContentEncoding.Binary; break;
                case ContentTransferEncoding.QuotedPrintable: part.ContentTransferEncoding = ContentEncoding.QuotedPrintable; break;
                case ContentTransferEncoding.UUEncode: part.ContentTransferEncoding = ContentEncoding.UUEncode; break;
                default: part.ContentTransferEncoding = ContentEncoding.Base64; break;
            }
            return new Microsoft.Exchange.Data.Transport.Email.ContentWriteStream(part, null);
        }
    }

    /// <summary>
    /// The headers of a part, in order.
    /// </summary>
    public class HeaderList : MimeNode
    {
        private MimeKit.HeaderList m_headers;
        private MimeEntity m_owner;

        internal HeaderList(MimeKit.HeaderList headers, MimeEntity owner)
        {
            m_headers = headers;
            m_owner = owner;
        }

        /// <summary>
        /// The first header of that name, null when there is none.
        /// </summary>
        public Header FindFirst(string name)
        {
            int index = m_headers.IndexOf(name);
            if (index < 0)
                return null;
            return Wrap(m_headers[index]);
        }

        public override MimeNode LastChild
        {
            get { return m_headers.Count == 0 ? null : Wrap(m_headers[m_headers.Count - 1]); }
        }

        public override MimeNode AppendChild(MimeNode newChild)
        {
            Header header = (Header)newChild;
            m_headers.Add(header.Attach(m_owner));
            return header;
        }

        public override MimeNode InsertBefore(MimeNode newChild, MimeNode refChild)
        {
            Header header = (Header)newChild;
            if (refChild == null)
                return AppendChild(newChild);
            int index = m_headers.IndexOf(((Header)refChild).Inner);
            m_headers.Insert(index, header.Attach(m_owner));
            return header;
        }

        private Header Wrap(MimeKit.Header header)
        {
            if (header.Id == HeaderId.ContentDisposition)
                return new ContentDispositionHeader(header, m_owner);
            return new TextHeader(header);
        }
    }

    /// <summary>
    /// One header: a name and its value.
    /// </summary>
    public abstract class Header : MimeNode
    {
        private string m_strName;
        private string m_strValue;
        private MimeKit.Header m_header;
        protected MimeEntity m_owner;

        protected Header(string name, string value)
        {
            m_strName = name;
            m_strValue = value;
        }

        internal Header(MimeKit.Header header, MimeEntity owner)
        {
            m_header = header;
            m_owner = owner;
        }

        internal MimeKit.Header Inner
        {
            get { return m_header; }
        }

        /// <summary>
        /// The MimeKit header this one stands for once it is put into a list.
        /// </summary>
        internal MimeKit.Header Attach(MimeEntity owner)
        {
            if (m_header == null)
                m_header = new MimeKit.Header(m_strName, m_strValue);
            m_owner = owner;
            return m_header;
        }

        /// <summary>
        /// The decoded value, without the folding.
        /// </summary>
        public virtual string Value
        {
            get { return m_header != null ? m_header.Value.Trim() : m_strValue; }
            set
            {
                if (m_header != null)
                    m_header.Value = value;
                else
                    m_strValue = value;
            }
        }
    }

    /// <summary>
    /// A header with a text value.
    /// </summary>
    public class TextHeader : Header
    {
        public TextHeader(string name, string value)
            : base(name, value)
        {
        }

        internal TextHeader(MimeKit.Header header)
            : base(header, null)
        {
        }
    }

    /// <summary>
    /// Content-Disposition; its value is the disposition type, its parameters (the file name) stay
    /// when it is set.
    /// </summary>
    public class ContentDispositionHeader : Header
    {
        internal ContentDispositionHeader(MimeKit.Header header, MimeEntity owner)
            : base(header, owner)
        {
        }

        public override string Value
        {
            get
            {
                if (m_owner != null && m_owner.ContentDisposition != null)
                    return m_owner.ContentDisposition.Disposition;
                return base.Value;
            }
            set
            {
                if (m_owner != null && m_owner.ContentDisposition != null)
                    m_owner.ContentDisposition.Disposition = value;
                else
                    base.Value = value;
            }
        }
    }
}
