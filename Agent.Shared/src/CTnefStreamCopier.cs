/*
 * Copies a TNEF stream attribute by attribute into a new TNEF stream that has the same attachment
 * key, and gives derived classes virtual points to inspect or extend the copy. Proceed dispatches
 * on each attribute's tag. Version and OEM code page are written fresh, Attachment attributes are
 * copied property by property with filename hooks, MAPI properties go through the overridable
 * CopyMAPIProperties, and all other attributes are copied raw. For each attachment the hooks run
 * in this order: OnReadAttachPropertiesStarting on AttachRenderData, then OnReadPropertyValue for
 * each filename property, then OnReadPropertiesFinished at the end of the Attachment attribute.
 * Proceed logs errors and does not throw them.
 */
using System;
using System.IO;
using Microsoft.Exchange.Data.ContentTypes.Tnef;
using Common;

namespace Agent.Shared
{
    public class CTnefStreamCopier
    {
        private IAgentLogFile m_logFile;
        public CTnefStreamCopier(IAgentLogFile logFile)
        {
            m_logFile = logFile;
        }
        /// <summary>
        /// The writer is created with the reader's AttachmentKey, so the key must be read before
        /// any attribute is processed.
        /// </summary>
        public void Proceed(Stream streamRead, Stream streamWrite)
        {
            try
            {
                short keyInput = 0;
                using (TnefReader readerTnef = new TnefReader(streamRead, 0, TnefComplianceMode.Strict))
                {
                    keyInput = readerTnef.AttachmentKey;

                    using (TnefWriter writerTnef = new TnefWriter(streamWrite, keyInput))
                    {
                        while (readerTnef.ReadNextAttribute())
                        {
                            // An error in one attribute is logged and the loop moves on to the
                            // next, so a single attribute does not abort the whole copy.
                            try
                            {
                                TnefAttributeTag attributeTag = readerTnef.AttributeTag;
                                TnefAttributeLevel attributeLevel = readerTnef.AttributeLevel;

                                switch (readerTnef.AttributeTag)
                                {
                                    //
                                    // Copy the Version Attribute
                                    //
                                    case TnefAttributeTag.TnefVersion:
                                        {
                                            // Version and code page are generated by the writer
                                            // rather than copied raw; the code page comes from the
                                            // reader's MessageCodepage.
                                            writerTnef.WriteTnefVersion();
                                        }
                                        break;

                                    //
                                    // Write OEM Code Page
                                    //
                                    case TnefAttributeTag.OemCodepage:
                                        {
                                            writerTnef.WriteOemCodePage(readerTnef.MessageCodepage);
                                        }
                                        break;

                                    //
                                    // Read the Attachment Attributes: 
                                    //
                                    case TnefAttributeTag.AttachRenderData:
                                        {
                                            // The hook fires after the raw copy, so a derived
                                            // class cannot change this attribute; it can only
                                            // reset its per-attachment state.
                                            RawCopyAttributeValue(attributeTag, attributeLevel, readerTnef, writerTnef);

                                            // Proceed in derived class
                                            OnReadAttachPropertiesStarting();
                                        }
                                        break;

                                    //
                                    // Read the Attachment Properties
                                    //
                                    case TnefAttributeTag.Attachment:
                                        {
                                            // This is the only path that reports filenames to the
                                            // derived-class hooks.
                                            CopyAttachmentAttribute(readerTnef, writerTnef, attributeTag, attributeLevel);
                                        }
                                        break;

                                    //
                                    // Read MAPI Properties: Message and Attachment level
                                    //
                                    case TnefAttributeTag.MapiProperties:
                                        {
                                            // Virtual so that a derived class can rewrite MAPI
                                            // properties; the base version copies them raw.
                                            CopyMAPIProperties(readerTnef, writerTnef, attributeTag, attributeLevel);
                                        }
                                        break;

                                    //
                                    // The remaining attributes: just copy the raw values
                                    //
                                    case TnefAttributeTag.RecipientTable:
                                    case TnefAttributeTag.OriginalMessageClass:
                                        {
                                            RawCopyAttributeValue(attributeTag, attributeLevel, readerTnef, writerTnef);
                                        }
                                        break;

                                    default:
                                        {
                                            // Unlisted attributes take the same raw path as
                                            // RecipientTable and OriginalMessageClass.
                                            RawCopyAttributeValue(attributeTag, attributeLevel, readerTnef, writerTnef);
                                        }
                                        break;
                                }
                            }
                            catch (Exception exc)
                            {
                                m_logFile.LogException(exc);
                            }
                        }

                        // write to buffer
                        writerTnef.Flush();

                        // flush to the target stream to make sure all of the data is written to the stream we want
                        streamWrite.Flush();

                        // tell TnefWriter to close things gracefully, including writing all of the data from our internal buffer into the target stream
                        writerTnef.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures while opening the reader or writer, flushing or closing are only
                // logged, and the caller gets no signal.
                m_logFile.LogException(exc);
            }
        }

        /// <summary>
        /// Copies the raw value in repeated reads until the reader returns no more bytes; only the
        /// bytes actually read are written.
        /// </summary>
        private void RawCopyAttributeValue(TnefAttributeTag attribTag, TnefAttributeLevel attribLevel, TnefReader reader, TnefWriter writerTnef)
        {            
            writerTnef.StartAttribute(attribTag, attribLevel);

            int rawValueLength = reader.AttributeRawValueLength;
            // The buffer holds the whole value, so one read usually suffices. Any later chunk is
            // read into offset 0 again because each chunk is written out before the next read.
            byte[] data = new byte[rawValueLength];
            int bytesRead;
            while ((bytesRead = reader.ReadAttributeRawValue(data, 0, rawValueLength)) > 0)
            {
                writerTnef.WriteAttributeRawValue(data, 0, bytesRead);
            }
        }

        protected virtual void CopyMAPIProperties(TnefReader reader, TnefWriter writerTnef, TnefAttributeTag attribTag, TnefAttributeLevel attribLevel)
        {
            RawCopyAttributeValue(attribTag, attribLevel, reader, writerTnef);
        }

        /// <summary>
        /// Filenames are read as strings, passed to OnReadPropertyValue, and written back as text.
        /// Object properties are streamed with their IID, and all other properties are copied
        /// through WriteProperty(propReader). OnReadPropertiesFinished runs after the last property
        /// while the attribute is still open, so a derived class can append to it.
        /// </summary>
        private void CopyAttachmentAttribute(TnefReader reader, TnefWriter writerTnef, TnefAttributeTag attribTag, TnefAttributeLevel attribLevel)
        {
            writerTnef.StartAttribute(attribTag, attribLevel);

            string strFileName = String.Empty;

            TnefPropertyReader propReader = reader.PropertyReader;

            while (propReader.ReadNextProperty())
            {
                if (propReader.PropertyTag.Equals(TnefPropertyTag.AttachFilenameW) ||
                    propReader.PropertyTag.Equals(TnefPropertyTag.AttachLongFilenameW))
                {
                    strFileName = propReader.ReadValueAsString();

                    // The hook sees the value but cannot change what is written, because the
                    // original string is written just after.
                    OnReadPropertyValue(strFileName, attribTag, propReader.PropertyTag);

                    writerTnef.StartProperty(propReader.PropertyTag);
                    char[] chs = strFileName.ToCharArray();
                    writerTnef.WritePropertyTextValue(chs, 0, chs.Length);
                }
                else if (propReader.IsObjectProperty)
                {
                    // get the IID for this attachment/message
                    Guid guidIid = propReader.ObjectIid;

                    // get the property tag for this attachment/message
                    TnefPropertyTag tag = propReader.PropertyTag;

                    // open the read stream for this property
                    using (Stream readStream = propReader.GetRawValueReadStream())
                    {
                        // write the raw property value
                        writerTnef.WriteProperty(tag, guidIid, readStream);
                    }
                }
                else
                {
                    writerTnef.WriteProperty(propReader);
                }
            }

            OnReadPropertiesFinished(attribTag, writerTnef);
        }
        
        /// <summary>
        /// These hooks are empty here, so the base class on its own produces a plain
        /// attribute-for-attribute copy.
        /// </summary>
        protected virtual void OnReadPropertyValue(string strPropValue, TnefAttributeTag attribTag, TnefPropertyTag tnefPropertyTag)
        { }

        protected virtual void OnReadPropertiesFinished(TnefAttributeTag attribTag, TnefWriter writerTnef)
        { }

        protected virtual void OnReadAttachPropertiesStarting()
        { }
    }
}
