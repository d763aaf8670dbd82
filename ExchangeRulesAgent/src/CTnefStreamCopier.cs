/*
 * Copies a TNEF stream attribute by attribute into a new TNEF stream, and the writer reuses the
 * source's attachment key. Version and code page are regenerated, and most attributes are copied
 * as raw bytes. Attachment attributes are rebuilt property by property, so subclasses can observe
 * attachment file names through the virtual hooks. MAPI properties go through an overridable
 * method that copies them raw by default. Any exception is logged and swallowed, so a caller sees
 * no error and may be left with a partially written output.
 */
using System;
using System.IO;
using Microsoft.Exchange.Data;
using Microsoft.Exchange.Data.ContentTypes.Tnef;

namespace ExchangeRulesAgent
{
    class CTnefStreamCopier
    {
        public CTnefStreamCopier() { }
        
        public void Proceed(Stream streamRead, Stream streamWrite)
        {
            try
            {
                Int16 giAttachmentKey = 0;

                // Loose compliance lets the reader accept TNEF that does not strictly follow the
                // format instead of failing on it.
                using (var reader = new TnefReader(streamRead, 0, TnefComplianceMode.Loose))
                {
                    giAttachmentKey = reader.AttachmentKey;
                    using (var writerTNEF = new TnefWriter(streamWrite, giAttachmentKey))
                    {
                        while (reader.ReadNextAttribute())
                        {
                            TnefAttributeTag tag = reader.AttributeTag;

                            TnefAttributeLevel level = reader.AttributeLevel;

                            switch (reader.AttributeTag)
                            {
                                // Version and OEM code page are emitted through the writer's
                                // dedicated methods instead of raw copies, and the code page is
                                // taken from the reader's MessageCodepage.
                                case TnefAttributeTag.TnefVersion:
                                    writerTNEF.WriteTnefVersion();
                                    continue;
                                case TnefAttributeTag.OemCodepage:
                                    writerTNEF.WriteOemCodePage(reader.MessageCodepage);
                                    continue;
                                // In TNEF, render data opens each attachment, so the hook runs
                                // right after it to mark the start of a new attachment's
                                // attributes.
                                case TnefAttributeTag.AttachRenderData:
                                    RawCopyAttributeValue(tag, level, reader, writerTNEF);
                                    OnReadAttachPropertiesStarting();
                                    continue;
                                case TnefAttributeTag.Attachment:
                                    CopyAttachmentAttribute(reader, writerTNEF, tag, level);
                                    continue;
                                case TnefAttributeTag.MapiProperties:
                                    CopyMAPIProperties(reader, writerTNEF, tag, level);
                                    continue;
                                default:
                                    RawCopyAttributeValue(tag, level, reader, writerTNEF);
                                    continue;
                            }
                        }
                        // Flushing the writer and then the underlying stream pushes buffered TNEF
                        // data out before the writer is closed.
                        writerTNEF.Flush();
                        streamWrite.Flush();

                        writerTNEF.Close();
                    }
                } // end of reader
            }
            catch (Exception exc)
            {
                GlobalObjects.Instance.LogFile.LogException(exc);
            }
        }

        /// <summary>
        /// Copies an attribute's value bytes unchanged. The loop reads until the declared length is
        /// reached or the reader returns nothing more, and only the bytes actually read are
        /// written.
        /// </summary>
        private void RawCopyAttributeValue(TnefAttributeTag attribTag, TnefAttributeLevel attribLevel, 
            TnefReader reader, TnefWriter writerTnef)
        {
            writerTnef.StartAttribute(attribTag, attribLevel);
            int length = reader.AttributeRawValueLength;
            byte[] buffer = new byte[length];
            int count = 0;
            while (count < length)
            {
                int read = reader.ReadAttributeRawValue(buffer, count, length - count);
                if (read <= 0)
                    break;
                count += read;
            }
            writerTnef.WriteAttributeRawValue(buffer, 0, count);
        }

        /// <summary>
        /// Subclasses can override this to rewrite message-level MAPI properties; by default they
        /// pass through as raw bytes.
        /// </summary>
        protected virtual void CopyMAPIProperties(TnefReader reader, TnefWriter writerTnef, TnefAttributeTag attribTag, TnefAttributeLevel attribLevel)
        {
            RawCopyAttributeValue(attribTag, attribLevel, reader, writerTnef);
        }

        /// <summary>
        /// Rebuilds an attachment attribute one property at a time. Wide short and long file names
        /// are read as strings, passed to OnReadPropertyValue and written back as text. Object
        /// properties are streamed with their interface id, and all others are raw-copied with the
        /// same read loop as RawCopyAttributeValue. OnReadPropertiesFinished then receives the
        /// writer while the attribute is still open, so an override can append further properties.
        /// </summary>
        private void CopyAttachmentAttribute(TnefReader reader, TnefWriter writerTnef, TnefAttributeTag attribTag, TnefAttributeLevel attribLevel)
        {
            writerTnef.StartAttribute(attribTag, attribLevel);
            string checkPropValue = "";
            TnefPropertyReader propertyReader = reader.PropertyReader;
            while (propertyReader.ReadNextProperty())
            {
                if (propertyReader.PropertyTag.Equals(TnefPropertyTag.AttachFilenameW) ||
                    propertyReader.PropertyTag.Equals(TnefPropertyTag.AttachLongFilenameW))
                {
                    // The value written back is the one read here; the hook receives it but cannot
                    // change it, since strings are immutable.
                    checkPropValue = propertyReader.ReadValueAsString();
                    OnReadPropertyValue(checkPropValue, attribTag, propertyReader.PropertyTag);
                    writerTnef.StartProperty(propertyReader.PropertyTag);
                    char[] charArray = checkPropValue.ToCharArray();
                    writerTnef.WritePropertyTextValue(charArray, 0, charArray.Length);
                }
                else if (propertyReader.IsObjectProperty)
                {
                    Guid objectIid = propertyReader.ObjectIid;
                    using (Stream rawValueReadStream = propertyReader.GetRawValueReadStream())
                    {
                        writerTnef.WriteProperty(propertyReader.PropertyTag, objectIid, rawValueReadStream);
                    }
                }
                else
                {
                    TnefPropertyTag propertyTag = propertyReader.PropertyTag;
                    writerTnef.StartProperty(propertyTag);
                    int propertyRawValueLength = propertyReader.RawValueLength;
                    byte[] buffer = new byte[propertyRawValueLength];
                    int count = 0;
                    while (count < propertyRawValueLength)
                    {
                        int read = propertyReader.ReadRawValue(buffer, count, propertyRawValueLength - count);
                        if (read <= 0)
                            break;
                        count += read;
                    }
                    writerTnef.WritePropertyRawValue(buffer, 0, count);
                }
            }

            OnReadPropertiesFinished(attribTag, writerTnef);
        }

        /// <summary>
        /// Called for each attachment file name property that has been read.
        /// </summary>
        /// <param name="strPropValue"></param>
        /// <param name="attribTag"></param>
        /// <param name="tnefPropertyTag"></param>
        protected virtual void OnReadPropertyValue(string strPropValue, TnefAttributeTag attribTag, TnefPropertyTag tnefPropertyTag) { }

        /// <summary>
        /// Called after all message attachment properties have been parsed.
        /// </summary>
        /// <param name="attribTag"></param>
        /// <param name="writerTnef"></param>
        protected virtual void OnReadPropertiesFinished(TnefAttributeTag attribTag, TnefWriter writerTnef) { }

        /// <summary>
        /// Called after all parsed message attachment attributes (if any)
        /// <para>prior to reading attachment properties.</para>
        /// </summary>
        protected virtual void OnReadAttachPropertiesStarting() { }
    } // end of class
} // end of namespace
