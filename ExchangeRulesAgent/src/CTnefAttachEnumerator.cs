/*
 * Walks a TNEF stream attribute by attribute in strict compliance mode, reading every attribute's
 * raw value and, for attachment attributes, every MAPI property inside them. Attachment file names
 * in short or long Unicode form are read as strings, and all other property values are read as raw
 * bytes into freshly sized buffers. Any exception during reading ends the walk silently, so the
 * caller gets no indication of how far it got.
 */
using System.IO;
using Microsoft.Exchange.Data.ContentTypes.Tnef;
using Microsoft.Exchange.Data.Mime;

using ExchangeRulesSupport;
using Microsoft.Exchange.Data.Transport.Email;

namespace ExchangeRulesAgent
{
    internal class CTnefAttachEnumerator
    {
        #region public methods
        public void Proceed(Stream streamRead)
        {
            try
            {
                using (TnefReader reader = new TnefReader(streamRead, 0, TnefComplianceMode.Strict))
                {
                    int attachIndex = reader.AttachmentKey;
                    while (reader.ReadNextAttribute())
                    {
                        TnefAttributeTag attr_tag = reader.AttributeTag;
                        TnefAttributeLevel attr_level = reader.AttributeLevel;
                        // AttachRenderData and unrecognized tags share the same raw read; only
                        // Attachment attributes are opened at property level.
                        switch (reader.AttributeTag)
                        {
                            case TnefAttributeTag.AttachRenderData:
                                RawReadAttributeValue(attr_tag, attr_level, reader);
                                break;
                            case TnefAttributeTag.Attachment:
                                ReadAttachmentAttribute(reader, attr_tag, attr_level);
                                break;
                            default:
                                RawReadAttributeValue(attr_tag, attr_level, reader);
                                break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
            }
        }
        #endregion

        #region private methods
        private void RawReadAttributeValue(TnefAttributeTag attrib_tag, TnefAttributeLevel attrib_level, TnefReader reader)
        {
            // The buffer is sized from the reader's reported length, so a zero-length value
            // allocates an empty array and reads nothing.
            int nValueLength = reader.AttributeRawValueLength;
            byte[] bin_value = new byte[nValueLength];
            reader.ReadAttributeRawValue(bin_value, 0, nValueLength);
        }

        private void ReadAttachmentAttribute(TnefReader reader, TnefAttributeTag attrib_tag, TnefAttributeLevel attrib_level)
        {
            string strAttachName = "";

            // Properties are read in stream order; when both filename properties occur, the later
            // one overwrites the earlier in strAttachName.
            TnefPropertyReader propReader = reader.PropertyReader;
            while (propReader.ReadNextProperty())
            {
                TnefPropertyTag proper_tag = propReader.PropertyTag;
                if (proper_tag.Equals(TnefPropertyTag.AttachFilenameW) || propReader.PropertyTag.Equals(TnefPropertyTag.AttachLongFilenameW))
                {
                    strAttachName = propReader.ReadValueAsString();
                    char[] resultClases = strAttachName.ToCharArray();
                }
                else
                {
                    bool bMV = propReader.IsMultiValuedProperty;
                    bool bNamed = propReader.IsNamedProperty;
                    bool bObject = propReader.IsObjectProperty;
                    bool bEmbeddedMessage = propReader.IsEmbeddedMessage;
                    bool bLargeProp = propReader.IsLargeValue;
                    bool bComputedProp = propReader.IsComputedProperty;
                    // Each property other than the filename ones is consumed as raw bytes, with
                    // the flag queries made before its value is read.
                    int nValueLength = propReader.RawValueLength;
                    byte[] bin_value = new byte[nValueLength];
                    propReader.ReadRawValue(bin_value, 0, nValueLength);
                }
            }

        }
        #endregion
    }
}
