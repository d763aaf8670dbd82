/*
 * Extends the TNEF copier so that attachments whose filename matches a supplied content
 * description get extra properties written into their attachment attribute. When hiding is
 * enabled, each MAPI properties attribute is also rewritten property by property, with a named
 * boolean appended. The constructor indexes the descriptions by the file-name part of their
 * ContentID. During the copy, OnReadAttachPropertiesStarting clears the remembered name,
 * OnReadPropertyValue captures each filename seen, and OnReadPropertiesFinished looks the name up
 * and appends the properties. Because that state lives in instance fields, calls on one instance
 * must not overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Exchange.Data.ContentTypes.Tnef;
using Common;

namespace Agent.Shared
{
    public class CTnefAttachPropsModifier : CTnefStreamCopier
    {
        public CTnefAttachPropsModifier(IEnumerable<CContentAttachmentDesc> attachmentsAdded, bool bTryToHideAttachments, IAgentLogFile logFile) : base(logFile)
        {
            m_bTryToHideAttachments = bTryToHideAttachments;

            foreach (var attach in attachmentsAdded)
            {
                // The key is the file-name part of ContentID, e.g. "dir/img1.png" becomes
                // "img1.png". A later description with the same file name replaces an earlier one.
                var filename = Path.GetFileName(attach.ContentID);
                m_attachments[filename] = attach;
            }
        }

        protected override void OnReadAttachPropertiesStarting()
        {
            // Runs on each AttachRenderData attribute, so a name left from the previous attachment
            // is not matched against an attachment that has no filename property.
            m_strLastFoundAttachName = "";
        }

        protected override void OnReadPropertyValue(string strPropValue, TnefAttributeTag attribTag, TnefPropertyTag tnefPropertyTag)
        {
            if (tnefPropertyTag == TnefPropertyTag.AttachFilenameW || tnefPropertyTag == TnefPropertyTag.AttachLongFilenameW)
            {
                // When both the short and the long filename appear, whichever is read last wins.
                m_strLastFoundAttachName = strPropValue;
            }
        }

        protected override void OnReadPropertiesFinished(TnefAttributeTag attribTag, TnefWriter writerTnef)
        {
            if (m_strLastFoundAttachName.Length < 1)
                return;

            CContentAttachmentDesc foundAttachment = null;

            // The lookup is an exact, case-sensitive match of the filename against the keys built
            // in the constructor.
            m_attachments.TryGetValue(m_strLastFoundAttachName, out foundAttachment);

            if (foundAttachment == null)
                return;

            // These properties are appended after the copied ones, inside the attachment attribute
            // still open in the writer. The full ContentID is written, not just its file-name
            // part.
            writerTnef.StartProperty(TnefPropertyTag.AttachContentIdW);
            char[] chs = foundAttachment.ContentID.ToCharArray();
            writerTnef.WritePropertyTextValue(chs, 0, chs.Length);
            writerTnef.StartProperty(TnefPropertyTag.AttachFlags);
            writerTnef.WritePropertyValue(4);
            // this one is PR_ATTACHMENT_FLAGS - set it to 4 (rendered in body)
            writerTnef.StartProperty(new TnefPropertyTag(0x7FFD0003));
            writerTnef.WritePropertyValue(4);
            // this one is PR_ATTACHMENT_HIDDEN - set it to true
            writerTnef.StartProperty(new TnefPropertyTag(0x7FFE000B));
            writerTnef.WritePropertyValue((bool)true);
        }

        /// <summary>
        /// With hiding off, the base class copies the attribute raw. With hiding on, every property
        /// is written again so a new one can be appended at the end. This runs for every
        /// MapiProperties attribute, at message level and attachment level alike.
        /// </summary>
        protected override void CopyMAPIProperties(TnefReader reader, TnefWriter writerTnef, TnefAttributeTag attribTag, TnefAttributeLevel attribLevel)
        {
            if (!m_bTryToHideAttachments)
            {
                base.CopyMAPIProperties(reader, writerTnef, attribTag, attribLevel);
                return;
            }

            writerTnef.StartAttribute(attribTag, attribLevel);

            var propReader = reader.PropertyReader;
            while (propReader.ReadNextProperty())
            {
                bool isMultiValue = propReader.IsMultiValuedProperty;
                bool isNamed = propReader.IsNamedProperty;
                bool isObject = propReader.IsObjectProperty;
                TnefPropertyTag tag = propReader.PropertyTag;

                // Object properties are streamed whole together with their interface id, so they
                // need no separate value copy.
                if (isObject)
                {
                    var guid = propReader.ObjectIid;
                    using (Stream rawValue = propReader.GetRawValueReadStream())
                    {
                        writerTnef.WriteProperty(tag, guid, rawValue);
                    }
                    continue;
                }

                if (isNamed)
                {
                    TnefNameId propNameId = propReader.PropertyNameId;
                    // Named properties keep their property set and either their numeric id or
                    // their string name.
                    if (propNameId.Kind == TnefNameIdKind.Id)
                    {
                        writerTnef.StartProperty(tag, propNameId.PropertySetGuid, propNameId.Id);
                    }
                    else
                    {
                        writerTnef.StartProperty(tag, propNameId.PropertySetGuid, propNameId.Name);
                    }
                }
                else
                {
                    writerTnef.StartProperty(tag);
                }

                // A multi-valued property is opened once, and then each value is copied in turn.
                if (isMultiValue)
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
            // PidLidSmartNoAttach
            int tag_attachmentHidden = 0x8514; // kind of magic number
            // Written as a Boolean named property in the given property set, with its tag and id
            // both taken from tag_attachmentHidden.
            writerTnef.StartProperty(new TnefPropertyTag((TnefPropertyId)(short)tag_attachmentHidden, TnefPropertyType.Boolean), new Guid("{00062008-0000-0000-C000-000000000046}"), tag_attachmentHidden);
            writerTnef.WritePropertyValue(true);
        }

        /// <summary>
        /// Reads the current value's raw bytes in chunks until RawValueLength is reached or a read
        /// returns zero, then writes only the bytes obtained.
        /// </summary>
        protected void CopyPropertyValue(TnefPropertyReader propReader, TnefWriter writerTnef)
        {
            int rawValueLength = propReader.RawValueLength;
            byte[] data = new byte[rawValueLength];
            int bytesRead = 0;
            int chunk;
            while (bytesRead < rawValueLength && (chunk = propReader.ReadRawValue(data, bytesRead, rawValueLength - bytesRead)) > 0)
                bytesRead += chunk;
            writerTnef.WritePropertyRawValue(data, 0, bytesRead);
        }

        /// <summary>
        /// Maps attachment file names to descriptions; it is filled once in the constructor and
        /// only read afterwards.
        /// </summary>
        private Dictionary<string, CContentAttachmentDesc> m_attachments = new Dictionary<string, CContentAttachmentDesc>();
        private string m_strLastFoundAttachName = "";
        private bool m_bTryToHideAttachments;
    }
}
