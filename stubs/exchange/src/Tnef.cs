// Stand-in for the Exchange API, namespace Microsoft.Exchange.Data.ContentTypes.Tnef: reading TNEF
// (winmail.dat) is MimeKit's TNEF reader; the writer is written here from the TNEF layout
// (signature, key, then attributes of level, tag, length, data and checksum).
using System;
using System.IO;
using System.Text;
using Mk = MimeKit.Tnef;

namespace Microsoft.Exchange.Data.ContentTypes.Tnef
{
    /// <summary>
    /// Reading wraps MimeKit's TnefReader, after first copying the whole input into memory so that
    /// the raw data of an attribute can be copied straight from that buffer by its stream offset.
    /// The property reader reads each string, binary or object value once into a cache, then serves
    /// raw reads, streams and strings from it, with an object's first 16 bytes left out. The writer
    /// writes the signature and key when it is built. It then collects the current attribute and
    /// property in memory streams. It writes an attribute (level, tag, length, data and a 16-bit
    /// byte-sum checksum) only when StartAttribute, Flush, Close or Dispose comes next. Properties
    /// and their values are collected only while an attribute has been started.
    /// </summary>
    public enum TnefComplianceMode
    {
        Loose,
        Strict
    }

    public enum TnefAttributeLevel
    {
        Message = 1,
        Attachment = 2
    }

    /// <summary>
    /// The TNEF attribute tags (the values are the tags in the stream).
    /// </summary>
    public enum TnefAttributeTag
    {
        TnefVersion = Mk.TnefAttributeTag.TnefVersion,
        OemCodepage = Mk.TnefAttributeTag.OemCodepage,
        OriginalMessageClass = Mk.TnefAttributeTag.OriginalMessageClass,
        AttachRenderData = Mk.TnefAttributeTag.AttachRenderData,
        Attachment = Mk.TnefAttributeTag.Attachment,
        MapiProperties = Mk.TnefAttributeTag.MapiProperties,
        RecipientTable = Mk.TnefAttributeTag.RecipientTable
    }

    /// <summary>
    /// The MAPI property ids; any 16-bit id is a value of this type.
    /// </summary>
    public enum TnefPropertyId : short
    {
        AttachFilename = Mk.TnefPropertyId.AttachFilename,
        AttachLongFilename = Mk.TnefPropertyId.AttachLongFilename,
        AttachContentId = Mk.TnefPropertyId.AttachContentId,
        AttachFlags = Mk.TnefPropertyId.AttachFlags
    }

    public enum TnefPropertyType : short
    {
        Unspecified = Mk.TnefPropertyType.Unspecified,
        Null = Mk.TnefPropertyType.Null,
        I2 = Mk.TnefPropertyType.I2,
        Long = Mk.TnefPropertyType.Long,
        R4 = Mk.TnefPropertyType.R4,
        Double = Mk.TnefPropertyType.Double,
        Currency = Mk.TnefPropertyType.Currency,
        AppTime = Mk.TnefPropertyType.AppTime,
        Error = Mk.TnefPropertyType.Error,
        Boolean = Mk.TnefPropertyType.Boolean,
        Object = Mk.TnefPropertyType.Object,
        I8 = Mk.TnefPropertyType.I8,
        String8 = Mk.TnefPropertyType.String8,
        Unicode = Mk.TnefPropertyType.Unicode,
        SysTime = Mk.TnefPropertyType.SysTime,
        ClassId = Mk.TnefPropertyType.ClassId,
        Binary = Mk.TnefPropertyType.Binary,
        MultiValued = Mk.TnefPropertyType.MultiValued
    }

    public enum TnefNameIdKind
    {
        Id = Mk.TnefNameIdKind.Id,
        Name = Mk.TnefNameIdKind.Name
    }

    /// <summary>
    /// A MAPI property tag: the id in the high 16 bits, the type in the low 16.
    /// </summary>
    public struct TnefPropertyTag
    {
        public static readonly TnefPropertyTag AttachFilenameW = new TnefPropertyTag(TnefPropertyId.AttachFilename, TnefPropertyType.Unicode);
        public static readonly TnefPropertyTag AttachLongFilenameW = new TnefPropertyTag(TnefPropertyId.AttachLongFilename, TnefPropertyType.Unicode);
        public static readonly TnefPropertyTag AttachContentIdW = new TnefPropertyTag(TnefPropertyId.AttachContentId, TnefPropertyType.Unicode);
        public static readonly TnefPropertyTag AttachFlags = new TnefPropertyTag(TnefPropertyId.AttachFlags, TnefPropertyType.Long);

        private readonly int m_tag;

        public TnefPropertyTag(int tag)
        {
            m_tag = tag;
        }

        public TnefPropertyTag(TnefPropertyId id, TnefPropertyType type)
        {
            m_tag = ((ushort)id << 16) | (ushort)type;
        }

        public TnefPropertyId Id
        {
            get { return (TnefPropertyId)(short)(m_tag >> 16); }
        }

        internal TnefPropertyType TnefType
        {
            get { return (TnefPropertyType)(short)(m_tag & 0xFFFF); }
        }

        internal TnefPropertyType ValueTnefType
        {
            get { return (TnefPropertyType)(short)(m_tag & 0x0FFF); }
        }

        internal bool IsMultiValued
        {
            get { return (m_tag & (int)TnefPropertyType.MultiValued) != 0; }
        }

        public static explicit operator int(TnefPropertyTag tag)
        {
            return tag.m_tag;
        }

        public static bool operator ==(TnefPropertyTag left, TnefPropertyTag right)
        {
            return left.m_tag == right.m_tag;
        }

        public static bool operator !=(TnefPropertyTag left, TnefPropertyTag right)
        {
            return left.m_tag != right.m_tag;
        }

        public override bool Equals(object obj)
        {
            return obj is TnefPropertyTag && ((TnefPropertyTag)obj).m_tag == m_tag;
        }

        public override int GetHashCode()
        {
            return m_tag;
        }
    }

    /// <summary>
    /// The name of a named property: a property set and a number or a string.
    /// </summary>
    public struct TnefNameId
    {
        private readonly Mk.TnefNameId m_nameId;

        internal TnefNameId(Mk.TnefNameId nameId)
        {
            m_nameId = nameId;
        }

        public TnefNameIdKind Kind
        {
            get { return (TnefNameIdKind)m_nameId.Kind; }
        }

        public Guid PropertySetGuid
        {
            get { return m_nameId.PropertySetGuid; }
        }

        public int Id
        {
            get { return m_nameId.Id; }
        }

        public string Name
        {
            get { return m_nameId.Name; }
        }
    }

    /// <summary>
    /// Reads a TNEF stream attribute by attribute. The raw value of an attribute is all its data
    /// as it stands in the stream (MimeKit's reader holds back the property count of the property
    /// attributes, so it is copied from the stream here).
    /// </summary>
    public class TnefReader : IDisposable
    {
        private Mk.TnefReader m_reader;
        private byte[] m_data;
        private int m_iRawRead;

        public TnefReader(Stream inputStream, int defaultMessageCodepage, TnefComplianceMode complianceMode)
        {
            var memory = new MemoryStream();
            inputStream.CopyTo(memory);
            m_data = memory.ToArray();
            m_reader = new Mk.TnefReader(new MemoryStream(m_data), defaultMessageCodepage,
                complianceMode == TnefComplianceMode.Strict ? Mk.TnefComplianceMode.Strict : Mk.TnefComplianceMode.Loose);
        }

        public short AttachmentKey
        {
            get { return m_reader.AttachmentKey; }
        }

        public int MessageCodepage
        {
            get { return m_reader.MessageCodepage; }
        }

        public TnefAttributeTag AttributeTag
        {
            get { return (TnefAttributeTag)(int)m_reader.AttributeTag; }
        }

        public TnefAttributeLevel AttributeLevel
        {
            get { return m_reader.AttributeLevel == Mk.TnefAttributeLevel.Attachment ? TnefAttributeLevel.Attachment : TnefAttributeLevel.Message; }
        }

        public int AttributeRawValueLength
        {
            get { return m_reader.AttributeRawValueLength; }
        }

        public TnefPropertyReader PropertyReader
        {
            get { return new TnefPropertyReader(m_reader.TnefPropertyReader); }
        }

        public bool ReadNextAttribute()
        {
            m_iRawRead = 0;
            return m_reader.ReadNextAttribute();
        }

        public int ReadAttributeRawValue(byte[] buffer, int offset, int count)
        {
            int n = Math.Min(count, m_reader.AttributeRawValueLength - m_iRawRead);
            Array.Copy(m_data, m_reader.AttributeRawValueStreamOffset + m_iRawRead, buffer, offset, n);
            m_iRawRead += n;
            return n;
        }

        public void Dispose()
        {
            m_reader.Dispose();
        }
    }

    /// <summary>
    /// Reads the MAPI properties of the current attribute. The raw value of a string, binary or
    /// object value is its bytes without the length and padding around them; an object value
    /// starts with the interface id of the object, which ObjectIid takes, the raw value is the
    /// rest.
    /// </summary>
    public class TnefPropertyReader
    {
        private Mk.TnefPropertyReader m_reader;
        private byte[] m_value;
        private int m_iValueStart;
        private int m_iRead;

        internal TnefPropertyReader(Mk.TnefPropertyReader reader)
        {
            m_reader = reader;
        }

        public bool ReadNextProperty()
        {
            m_value = null;
            return m_reader.ReadNextProperty();
        }

        public bool ReadNextValue()
        {
            m_value = null;
            return m_reader.ReadNextValue();
        }

        public TnefPropertyTag PropertyTag
        {
            get { return new TnefPropertyTag((TnefPropertyId)m_reader.PropertyTag.Id, (TnefPropertyType)m_reader.PropertyTag.TnefType); }
        }

        public TnefNameId PropertyNameId
        {
            get { return new TnefNameId(m_reader.PropertyNameId); }
        }

        public bool IsMultiValuedProperty
        {
            get { return m_reader.IsMultiValuedProperty; }
        }

        public bool IsNamedProperty
        {
            get { return m_reader.IsNamedProperty; }
        }

        public bool IsObjectProperty
        {
            get { return m_reader.IsObjectProperty; }
        }

        public bool IsEmbeddedMessage
        {
            get { return m_reader.IsEmbeddedMessage; }
        }

        /// <summary>
        /// A value of 32 KB or more, which is better read as a stream.
        /// </summary>
        public bool IsLargeValue
        {
            get { return RawValueLength >= 32768; }
        }

        /// <summary>
        /// The sizes and the has-attachments flag, which a TNEF writer computes itself.
        /// </summary>
        public bool IsComputedProperty
        {
            get
            {
                int id = (ushort)PropertyTag.Id;
                return id == 0x0E08 || id == 0x0E20 || id == 0x0E1B;
            }
        }

        public int RawValueLength
        {
            get { return IsVariableLength ? Value.Length - m_iValueStart : m_reader.RawValueLength; }
        }

        public Guid ObjectIid
        {
            get
            {
                byte[] iid = new byte[16];
                Array.Copy(Value, iid, Math.Min(16, Value.Length));
                return new Guid(iid);
            }
        }

        public int ReadRawValue(byte[] buffer, int offset, int count)
        {
            if (!IsVariableLength)
                return m_reader.ReadRawValue(buffer, offset, count);
            int n = Math.Min(count, Value.Length - m_iRead);
            Array.Copy(Value, m_iRead, buffer, offset, n);
            m_iRead += n;
            return n;
        }

        public Stream GetRawValueReadStream()
        {
            if (!IsVariableLength)
                return m_reader.GetRawValueReadStream();
            return new MemoryStream(Value, m_iValueStart, Value.Length - m_iValueStart);
        }

        public string ReadValueAsString()
        {
            if (m_value == null)
                return m_reader.ReadValueAsString();
            Encoding encoding = PropertyTag.ValueTnefType == TnefPropertyType.Unicode ? Encoding.Unicode : Encoding.Default;
            return encoding.GetString(m_value).TrimEnd('\0');
        }

        public byte[] ReadValueAsBytes()
        {
            if (m_value == null)
                return m_reader.ReadValueAsBytes();
            return m_value;
        }

        private bool IsVariableLength
        {
            get
            {
                TnefPropertyType type = PropertyTag.ValueTnefType;
                return type == TnefPropertyType.String8 || type == TnefPropertyType.Unicode ||
                    type == TnefPropertyType.Binary || type == TnefPropertyType.Object;
            }
        }

        /// <summary>
        /// The current string, binary or object value, read once.
        /// </summary>
        private byte[] Value
        {
            get
            {
                if (m_value == null)
                {
                    m_value = m_reader.ReadValueAsBytes();
                    m_iValueStart = IsObjectProperty ? 16 : 0;
                    m_iRead = m_iValueStart;
                }
                return m_value;
            }
        }
    }

    /// <summary>
    /// Writes a TNEF stream. An attribute is kept until the next one starts (or Flush), because
    /// its length, its property count and its checksum come before or after its data.
    /// </summary>
    public class TnefWriter : IDisposable
    {
        private const int TnefSignature = 0x223E9F78;

        private Stream m_stream;
        private bool m_bInAttribute;
        private TnefAttributeTag m_attributeTag;
        private TnefAttributeLevel m_attributeLevel;
        private MemoryStream m_rawValue = new MemoryStream();
        private MemoryStream m_properties = new MemoryStream();
        private int m_iPropertyCount;

        private bool m_bInProperty;
        private TnefPropertyTag m_propertyTag;
        private MemoryStream m_values = new MemoryStream();
        private int m_iValueCount;

        public TnefWriter(Stream outputStream, short attachmentKey)
        {
            m_stream = outputStream;
            var header = new BinaryWriter(m_stream);
            header.Write(TnefSignature);
            header.Write(attachmentKey);
            header.Flush();
        }

        public void WriteTnefVersion()
        {
            StartAttribute(TnefAttributeTag.TnefVersion, TnefAttributeLevel.Message);
            WriteInt32(m_rawValue, 0x00010000);
        }

        public void WriteOemCodePage(int codepage)
        {
            StartAttribute(TnefAttributeTag.OemCodepage, TnefAttributeLevel.Message);
            WriteInt32(m_rawValue, codepage);
            WriteInt32(m_rawValue, 0);
        }

        public void StartAttribute(TnefAttributeTag tag, TnefAttributeLevel level)
        {
            EndAttribute();
            m_bInAttribute = true;
            m_attributeTag = tag;
            m_attributeLevel = level;
        }

        public void WriteAttributeRawValue(byte[] buffer, int offset, int count)
        {
            m_rawValue.Write(buffer, offset, count);
        }

        public void StartProperty(TnefPropertyTag tag)
        {
            EndProperty();
            m_bInProperty = true;
            m_propertyTag = tag;
            m_iPropertyCount++;
            WriteInt32(m_properties, (int)tag);
        }

        public void StartProperty(TnefPropertyTag tag, Guid propertySetGuid, int id)
        {
            StartProperty(tag);
            m_properties.Write(propertySetGuid.ToByteArray(), 0, 16);
            WriteInt32(m_properties, (int)TnefNameIdKind.Id);
            WriteInt32(m_properties, id);
        }

        public void StartProperty(TnefPropertyTag tag, Guid propertySetGuid, string name)
        {
            StartProperty(tag);
            m_properties.Write(propertySetGuid.ToByteArray(), 0, 16);
            WriteInt32(m_properties, (int)TnefNameIdKind.Name);
            byte[] nameBytes = Encoding.Unicode.GetBytes(name + "\0");
            WriteInt32(m_properties, nameBytes.Length);
            m_properties.Write(nameBytes, 0, nameBytes.Length);
            Pad(m_properties, nameBytes.Length);
        }

        /// <summary>
        /// One value of the current property as it stands in the stream, without its length and
        /// padding.
        /// </summary>
        public void WritePropertyRawValue(byte[] buffer, int offset, int count)
        {
            m_iValueCount++;
            if (IsVariableLength(m_propertyTag.ValueTnefType))
                WriteInt32(m_values, count);
            m_values.Write(buffer, offset, count);
            Pad(m_values, count);
        }

        public void WritePropertyTextValue(char[] buffer, int offset, int count)
        {
            string strText = new string(buffer, offset, count) + "\0";
            byte[] bytes = m_propertyTag.ValueTnefType == TnefPropertyType.String8
                ? Encoding.Default.GetBytes(strText) : Encoding.Unicode.GetBytes(strText);
            WritePropertyRawValue(bytes, 0, bytes.Length);
        }

        public void WritePropertyValue(int value)
        {
            WritePropertyRawValue(BitConverter.GetBytes(value), 0, 4);
        }

        public void WritePropertyValue(bool value)
        {
            WritePropertyValue(value ? 1 : 0);
        }

        /// <summary>
        /// An object property: the interface id, then the object's bytes.
        /// </summary>
        public void WriteProperty(TnefPropertyTag tag, Guid iid, Stream valueStream)
        {
            StartProperty(tag);
            var memory = new MemoryStream();
            memory.Write(iid.ToByteArray(), 0, 16);
            valueStream.CopyTo(memory);
            byte[] value = memory.ToArray();
            WritePropertyRawValue(value, 0, value.Length);
        }

        public void Flush()
        {
            EndAttribute();
            m_stream.Flush();
        }

        public void Close()
        {
            Flush();
        }

        public void Dispose()
        {
            Close();
        }

        private static bool IsVariableLength(TnefPropertyType type)
        {
            return type == TnefPropertyType.String8 || type == TnefPropertyType.Unicode ||
                type == TnefPropertyType.Binary || type == TnefPropertyType.Object;
        }

        /// <summary>
        /// Multi-valued and variable-length values are preceded by their count.
        /// </summary>
        private void EndProperty()
        {
            if (!m_bInProperty)
                return;
            if (m_propertyTag.IsMultiValued || IsVariableLength(m_propertyTag.ValueTnefType))
                WriteInt32(m_properties, m_iValueCount);
            m_values.WriteTo(m_properties);
            m_values.SetLength(0);
            m_iValueCount = 0;
            m_bInProperty = false;
        }

        private void EndAttribute()
        {
            if (!m_bInAttribute)
                return;
            EndProperty();
            byte[] data;
            if (m_iPropertyCount > 0)
            {
                var memory = new MemoryStream();
                WriteInt32(memory, m_iPropertyCount);
                m_properties.WriteTo(memory);
                data = memory.ToArray();
            }
            else
                data = m_rawValue.ToArray();

            int checksum = 0;
            foreach (byte b in data)
                checksum += b;

            var writer = new BinaryWriter(m_stream);
            writer.Write((byte)m_attributeLevel);
            writer.Write((int)m_attributeTag);
            writer.Write(data.Length);
            writer.Write(data);
            writer.Write((ushort)(checksum & 0xFFFF));
            writer.Flush();

            m_rawValue.SetLength(0);
            m_properties.SetLength(0);
            m_iPropertyCount = 0;
            m_bInAttribute = false;
        }

        private static void WriteInt32(Stream stream, int value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        private static void Pad(Stream stream, int length)
        {
            int padding = (4 - (length & 3)) & 3;
            for (int i = 0; i < padding; i++)
                stream.WriteByte(0);
        }
    }
}
