// Stand-in for the Exchange transport API: the content of a message's TNEF part (winmail.dat) as
// Exchange shows it to an agent — Outlook's body (RTF or HTML) and the attachments are the ones
// inside the TNEF. Read with MimeKit's TNEF reader, rewritten with this stand-in's TnefWriter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Exchange.Data.ContentTypes.Tnef;
using Mk = MimeKit.Tnef;

namespace Microsoft.Exchange.Data.Transport.Email
{
    internal class TnefContent
    {
        internal const int TagRtfCompressed = 0x10090102;
        internal const int TagHtml = 0x10130102;
        internal const int TagAttachDataBin = 0x37010102;
        private const int TagAttachMethod = 0x37050003;
        internal const int TagAttachLongFilenameW = 0x3707001F;
        private const int TagAttachFilenameW = 0x3704001F;
        internal const int TagAttachMimeTagW = 0x370E001F;

        private MimeKit.MimePart m_part;

        /// <summary>
        /// One attachment of the TNEF: its name, content type and data.
        /// </summary>
        internal class Item
        {
            public string FileName;
            public string ContentType;
            public byte[] Data = new byte[0];
        }

        internal TnefContent(MimeKit.MimePart part)
        {
            m_part = part;
        }

        private byte[] Data
        {
            get
            {
                var memory = new MemoryStream();
                m_part.Content.DecodeTo(memory);
                return memory.ToArray();
            }
            set
            {
                m_part.Content = new MimeKit.MimeContent(new MemoryStream(value));
                m_part.ContentTransferEncoding = MimeKit.ContentEncoding.Base64;
            }
        }

        /// <summary>
        /// The message-level property with this tag, null when there is none; a Long as its 4 bytes.
        /// </summary>
        internal byte[] MessageProperty(int tag)
        {
            using (var reader = new Mk.TnefReader(new MemoryStream(Data), 0, Mk.TnefComplianceMode.Loose))
            {
                while (reader.ReadNextAttribute())
                {
                    if (reader.AttributeTag != Mk.TnefAttributeTag.MapiProperties)
                        continue;
                    Mk.TnefPropertyReader properties = reader.TnefPropertyReader;
                    while (properties.ReadNextProperty())
                    {
                        if (Tag(properties.PropertyTag) == tag)
                            return properties.PropertyTag.ValueTnefType == Mk.TnefPropertyType.Long
                                ? BitConverter.GetBytes(properties.ReadValueAsInt32()) : properties.ReadValueAsBytes();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The attachments, in their order in the stream; each starts with its render data.
        /// </summary>
        internal List<Item> Items
        {
            get
            {
                var items = new List<Item>();
                using (var reader = new Mk.TnefReader(new MemoryStream(Data), 0, Mk.TnefComplianceMode.Loose))
                {
                    while (reader.ReadNextAttribute())
                    {
                        if (reader.AttributeTag == Mk.TnefAttributeTag.AttachRenderData)
                            items.Add(new Item());
                        else if (items.Count == 0)
                            continue;
                        else if (reader.AttributeTag == Mk.TnefAttributeTag.AttachData)
                        {
                            byte[] data = new byte[reader.AttributeRawValueLength];
                            reader.ReadAttributeRawValue(data, 0, data.Length);
                            items.Last().Data = data;
                        }
                        else if (reader.AttributeTag == Mk.TnefAttributeTag.Attachment)
                        {
                            Item item = items.Last();
                            Mk.TnefPropertyReader properties = reader.TnefPropertyReader;
                            while (properties.ReadNextProperty())
                            {
                                int tag = Tag(properties.PropertyTag);
                                if (tag == TagAttachLongFilenameW || (tag == TagAttachFilenameW && item.FileName == null))
                                    item.FileName = properties.ReadValueAsString();
                                else if (tag == TagAttachMimeTagW)
                                    item.ContentType = properties.ReadValueAsString();
                                else if (tag == TagAttachDataBin)
                                    item.Data = properties.ReadValueAsBytes();
                            }
                        }
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Sets a property of the message (iAttachment -1) or of one attachment; the other
        /// attributes and properties are copied as they are.
        /// </summary>
        internal void SetProperty(int iAttachment, int tag, byte[] value)
        {
            Rewrite((reader, writer, iCurrent) =>
            {
                bool bTarget = iAttachment < 0
                    ? reader.AttributeTag == TnefAttributeTag.MapiProperties && reader.AttributeLevel == TnefAttributeLevel.Message
                    : reader.AttributeTag == TnefAttributeTag.Attachment && iCurrent == iAttachment;
                if (!bTarget)
                    return false;
                writer.StartAttribute(reader.AttributeTag, reader.AttributeLevel);
                TnefPropertyReader properties = reader.PropertyReader;
                while (properties.ReadNextProperty())
                {
                    if ((int)properties.PropertyTag != tag)
                        CopyProperty(properties, writer);
                }
                writer.StartProperty(new TnefPropertyTag(tag));
                writer.WritePropertyRawValue(value, 0, value.Length);
                return true;
            }, null);
        }

        /// <summary>
        /// Appends an attachment: its render data and its properties (by value, name, type, no data
        /// yet).
        /// </summary>
        internal void AddItem(string strFileName, string strContentType)
        {
            Rewrite(null, writer =>
            {
                writer.StartAttribute(TnefAttributeTag.AttachRenderData, TnefAttributeLevel.Attachment);
                byte[] render = new byte[14];
                BitConverter.GetBytes((short)1).CopyTo(render, 0);
                BitConverter.GetBytes(-1).CopyTo(render, 2);
                BitConverter.GetBytes((short)-1).CopyTo(render, 6);
                BitConverter.GetBytes((short)-1).CopyTo(render, 8);
                writer.WriteAttributeRawValue(render, 0, render.Length);

                writer.StartAttribute(TnefAttributeTag.Attachment, TnefAttributeLevel.Attachment);
                writer.StartProperty(new TnefPropertyTag(TagAttachMethod));
                writer.WritePropertyValue(1);
                if (strFileName != null)
                {
                    writer.StartProperty(new TnefPropertyTag(TagAttachLongFilenameW));
                    writer.WritePropertyTextValue(strFileName.ToCharArray(), 0, strFileName.Length);
                }
                writer.StartProperty(new TnefPropertyTag(TagAttachMimeTagW));
                writer.WritePropertyTextValue(strContentType.ToCharArray(), 0, strContentType.Length);
                writer.StartProperty(new TnefPropertyTag(TagAttachDataBin));
                writer.WritePropertyRawValue(new byte[0], 0, 0);
            });
        }

        /// <summary>
        /// Drops every attribute of one attachment.
        /// </summary>
        internal void RemoveItem(int iAttachment)
        {
            Rewrite((reader, writer, iCurrent) => iCurrent == iAttachment && reader.AttributeLevel == TnefAttributeLevel.Attachment, null);
        }

        /// <summary>
        /// Copies the TNEF attribute by attribute; an attribute the handler takes is written by it
        /// (or dropped), then the tail is appended.
        /// </summary>
        private void Rewrite(Func<TnefReader, TnefWriter, int, bool> handler, Action<TnefWriter> tail)
        {
            var output = new MemoryStream();
            using (var reader = new TnefReader(new MemoryStream(Data), 0, TnefComplianceMode.Loose))
            {
                var writer = new TnefWriter(output, reader.AttachmentKey);
                int iCurrent = -1;
                while (reader.ReadNextAttribute())
                {
                    if (reader.AttributeTag == TnefAttributeTag.AttachRenderData)
                        iCurrent++;
                    if (handler != null && handler(reader, writer, iCurrent))
                        continue;
                    writer.StartAttribute(reader.AttributeTag, reader.AttributeLevel);
                    byte[] raw = new byte[reader.AttributeRawValueLength];
                    int count = reader.ReadAttributeRawValue(raw, 0, raw.Length);
                    writer.WriteAttributeRawValue(raw, 0, count);
                }
                if (tail != null)
                    tail(writer);
                writer.Close();
            }
            Data = output.ToArray();
        }

        private static void CopyProperty(TnefPropertyReader properties, TnefWriter writer)
        {
            TnefPropertyTag tag = properties.PropertyTag;
            if (properties.IsNamedProperty)
            {
                TnefNameId name = properties.PropertyNameId;
                if (name.Kind == TnefNameIdKind.Id)
                    writer.StartProperty(tag, name.PropertySetGuid, name.Id);
                else
                    writer.StartProperty(tag, name.PropertySetGuid, name.Name);
            }
            else
                writer.StartProperty(tag);

            if (properties.IsObjectProperty)
            {
                Guid iid = properties.ObjectIid;
                var memory = new MemoryStream();
                memory.Write(iid.ToByteArray(), 0, 16);
                using (Stream value = properties.GetRawValueReadStream())
                    value.CopyTo(memory);
                byte[] bytes = memory.ToArray();
                writer.WritePropertyRawValue(bytes, 0, bytes.Length);
                return;
            }
            if (properties.IsMultiValuedProperty)
            {
                while (properties.ReadNextValue())
                    CopyValue(properties, writer);
            }
            else
                CopyValue(properties, writer);
        }

        private static void CopyValue(TnefPropertyReader properties, TnefWriter writer)
        {
            byte[] raw = new byte[properties.RawValueLength];
            int count = properties.ReadRawValue(raw, 0, raw.Length);
            writer.WritePropertyRawValue(raw, 0, count);
        }

        /// <summary>
        /// A tag as MAPI writes it: the id in the high 16 bits, the type in the low 16.
        /// </summary>
        private static int Tag(Mk.TnefPropertyTag tag)
        {
            return ((ushort)tag.Id << 16) | (ushort)tag.TnefType;
        }

        internal static byte[] UnicodeValue(string strValue)
        {
            return Encoding.Unicode.GetBytes(strValue + "\0");
        }

        /// <summary>
        /// RTF in the compressed-RTF container, stored uncompressed ("MELA"): sizes, magic, no CRC.
        /// </summary>
        internal static byte[] PackRtf(byte[] rtf)
        {
            var memory = new MemoryStream();
            var writer = new BinaryWriter(memory);
            writer.Write(rtf.Length + 12);
            writer.Write(rtf.Length);
            writer.Write(0x414C454D);
            writer.Write(0);
            writer.Write(rtf);
            writer.Flush();
            return memory.ToArray();
        }

        internal static byte[] UnpackRtf(byte[] compressed)
        {
            var filter = new Mk.RtfCompressedToRtf();
            int outputIndex, outputLength;
            byte[] rtf = filter.Flush(compressed, 0, compressed.Length, out outputIndex, out outputLength);
            return rtf.Skip(outputIndex).Take(outputLength).ToArray();
        }
    }
}
