/*
 * Extends the TNEF stream copier so that, while a TNEF stream is copied, the attachments this
 * agent added get extra properties that mark them as inline. Callbacks from the copier track the
 * file name of the attachment whose properties are being read. Once those properties are finished,
 * the matching descriptor supplies a Content-ID plus flag and hidden-marker properties. When
 * hiding is requested and there are descriptors, MAPI property attributes are re-copied property
 * by property, and a named Boolean property is appended to each of them. The name tracking relies
 * on the start, value and finished callbacks arriving in that order for each attachment.
 */
using System.Collections.Generic;
using System.IO;
using ExchangeRulesSupport;
using Microsoft.Exchange.Data.ContentTypes.Tnef;
namespace ExchangeRulesAgent
{
    class CTnefAttachPropsModifier : CTnefStreamCopier
    {
        /// <summary>
        /// Keyed by the file-name part of each descriptor's ContentID; for example,
        /// "images/logo.png" is stored under "logo.png". Descriptors whose ContentIDs share a file
        /// name overwrite one another, and the last one wins.
        /// </summary>
        private readonly Dictionary<string/*fileName*/,AttachDesc> m_attachments = new Dictionary<string,AttachDesc>();
        private string m_strLastFoundAttachName = "";
        private readonly bool m_bTryToHideAttachments;

        public CTnefAttachPropsModifier(AttachDesc[] attachmentsAdded, bool bTryToHideAttachments)
        {
            m_bTryToHideAttachments = bTryToHideAttachments;
            foreach (AttachDesc desc in attachmentsAdded)
            {
                string fileName = Path.GetFileName(desc.ContentID);
                m_attachments[fileName] = desc;
            }
        }

        protected override void OnReadAttachPropertiesStarting()
        {
            // Cleared for each attachment, so a name from an earlier attachment cannot match the
            // properties of one that has no filename property.
            m_strLastFoundAttachName = "";
        }
        protected override void OnReadPropertyValue(string strPropValue, TnefAttributeTag attribTag, TnefPropertyTag tnefPropertyTag)
        {
            // Both the short and the long Unicode filename properties set the name; if both
            // appear, the one read later is kept.
            if ((int)tnefPropertyTag == (int)TnefPropertyTag.AttachFilenameW ||
                (int)tnefPropertyTag == (int)TnefPropertyTag.AttachLongFilenameW)
            {
                m_strLastFoundAttachName = strPropValue;
            }
        }

        protected override void OnReadPropertiesFinished(TnefAttributeTag attribTag, TnefWriter writerTnef)
        {
            if (m_strLastFoundAttachName.Length < 1)
                return;

            AttachDesc desc = null;
            // The lookup uses the default case-sensitive string comparison, so the TNEF file name
            // must match the stored key exactly.
            m_attachments.TryGetValue(m_strLastFoundAttachName, out desc);
            if (desc == null)
                return;

            // Each property is opened with StartProperty and then given exactly one value; the
            // Content-ID is written as Unicode text taken from the descriptor.
            writerTnef.StartProperty(TnefPropertyTag.AttachContentIdW);
            char[] resultClases = desc.ContentID.ToCharArray();
            writerTnef.WritePropertyTextValue(resultClases, 0, resultClases.Length);

            writerTnef.StartProperty(TnefPropertyTag.AttachFlags);
            int nValue = 4;
            writerTnef.WritePropertyValue(nValue);
            
            writerTnef.StartProperty(new TnefPropertyTag(0x7FFD0003)); //PidTagAttachmentFlags
            nValue = 4;
            writerTnef.WritePropertyValue(nValue);

            writerTnef.StartProperty(new TnefPropertyTag(0x7FFE000B)); //PidTagAttachmentHidden
            const bool bValue = true;
            writerTnef.WritePropertyValue(bValue);
        }

        protected override void CopyMAPIProperties(TnefReader reader, TnefWriter writerTnef, TnefAttributeTag attribTag, TnefAttributeLevel attribLevel)
        {
            // Without descriptors or without the hide flag, the base copy is used unchanged and no
            // extra property is appended.
            if (m_attachments.Count < 1 || !m_bTryToHideAttachments)
            {
                base.CopyMAPIProperties(reader, writerTnef, attribTag, attribLevel);
                return;
            }

            writerTnef.StartAttribute(attribTag, attribLevel);

            TnefPropertyReader propReader = reader.PropertyReader;
            while (propReader.ReadNextProperty())
            {
                bool bIsMultiValuedProperty = propReader.IsMultiValuedProperty;
                bool bIsNamedProperty = propReader.IsNamedProperty;
                bool bIsObjectProperty = propReader.IsObjectProperty;
                TnefPropertyTag propertyTag = propReader.PropertyTag;
                // Object properties are copied as a stream tagged with their interface ID; all
                // other properties are rebuilt from their tag, name and raw value.
                if (bIsObjectProperty)
                {
                    // get the ID of the embedded object from the property value.
                    System.Guid iid = propReader.ObjectIid;
                    // copy the object writing its bytes directly to the writer's stream.
                    using (Stream inputStream = propReader.GetRawValueReadStream())
                    {
                        writerTnef.WriteProperty(propertyTag, iid, inputStream);
                    }
                }
                else
                {
                    if (bIsNamedProperty)
                    {
                        TnefNameId propertyNameId = propReader.PropertyNameId;
                        // Named properties keep their property set GUID and either their numeric
                        // id or their string name, as in the source stream.
                        if (propertyNameId.Kind == TnefNameIdKind.Id)
                        {
                            writerTnef.StartProperty(propertyTag, propertyNameId.PropertySetGuid, (int)propertyNameId.Id);
                        }
                        else
                        {
                            writerTnef.StartProperty(propertyTag, propertyNameId.PropertySetGuid, propertyNameId.Name);
                        }
                    }
                    else
                    {
                        writerTnef.StartProperty(propertyTag);
                    }

                    // Multi-valued properties are copied value by value, each through
                    // CopyPropertyValue.
                    if (bIsMultiValuedProperty)
                    {
                        while (propReader.ReadNextValue())
                        {
                            CopyPropertyValue(propReader, writerTnef);
                        }
                    }
                    else
                    {
                        CopyPropertyValue(propReader, writerTnef);
                    }
                }
            }
            int nHasAttachTag = 0x8514; //PidLidSmartNoAttach
            // -31468 has the same 16-bit pattern as 0x8514 (65536 - 31468 = 34068 = 0x8514), hence
            // the unchecked cast; the same number is also passed as the named id within the given
            // property set.
            writerTnef.StartProperty(new TnefPropertyTag(unchecked((TnefPropertyId)(-31468)) /*0x8514*/, TnefPropertyType.Boolean),
                                     new System.Guid("{00062008-0000-0000-C000-000000000046}"), (int)nHasAttachTag);
            writerTnef.WritePropertyValue(true);

        }


        protected void CopyPropertyValue(TnefPropertyReader propReader, TnefWriter writerTnef)
        {
            // A zero-length value allocates an empty array and writes an empty raw value.
            int length = propReader.RawValueLength;
            byte[] bytes = new byte[length];
            // Reads until the whole value is in, then writes only the bytes actually read.
            int count = 0, chunk;
            while (count < length && (chunk = propReader.ReadRawValue(bytes, count, length - count)) > 0)
                count += chunk;
            writerTnef.WritePropertyRawValue(bytes, 0, count);
        }

    }
}
