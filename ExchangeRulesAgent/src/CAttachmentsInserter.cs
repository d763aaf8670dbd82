/*
 * Adds files from disk to an email message as attachments and marks them so they render as
 * embedded content referenced by Content-ID. Each descriptor gets a new attachment whose bytes are
 * streamed from its file. When the attachment exposes a MIME part, a Content-ID header is appended
 * and any Content-Disposition is set to inline directly. Attachments without a MIME part are
 * collected and handled afterwards by rewriting the message's TNEF part through
 * CTnefAttachPropsModifier. A file that cannot be read is logged, its attachment is removed, and
 * processing continues with the next descriptor.
 */
using System.Collections.Generic;
using System.IO;
using ExchangeRulesSupport;
using Microsoft.Exchange.Data.Transport.Email;
using Microsoft.Exchange.Data.Mime;
using Agent.Shared;

namespace ExchangeRulesAgent
{
    class CAttachmentsInserter
    {
        #region protected members

        protected readonly CEmailMessageWrapper m_message;
        protected readonly IEnumerable<AttachDesc> m_attachmentsToAdd;
        #endregion

        #region public methods

        public CAttachmentsInserter(CEmailMessageWrapper message, IEnumerable<AttachDesc> attachmentsToAdd)
        {
            m_message = message;
            m_attachmentsToAdd = attachmentsToAdd;
        }

        public void Proceed()
        {
            if (m_attachmentsToAdd == null)
                return;

            AttachmentCollection collection = m_message.Message.Attachments;
            // Counted before any insertion, so it reflects only the attachments the message
            // already had; later it decides whether TNEF-side hiding is requested.
            bool bHadAttachmentsSaved = collection.Count > 0;


            // Holds the attachments that had no MIME part, mapped to their descriptors, for the
            // TNEF pass after the loop.
            Dictionary<Attachment, AttachDesc> attachInfo = new Dictionary<Attachment, AttachDesc>();

            CContentTypesContainer contentTypes = GlobalObjects.Instance.ContentTypes;

            foreach (AttachDesc attachDesc in m_attachmentsToAdd)
            {
                GlobalObjects.Instance.LogFile.LogInfo(string.Format("Inserting attachment '{0}'-'{1}'", attachDesc.ContentID, attachDesc.FilePath), 
                                                       ExchangeRulesSupport.EnumAgentLogLevel.Debug);


                Attachment attach = null;
                // When the lookup yields null or an empty string, the attachment is added with
                // only its Content-ID and no explicit content type.
                string contentType = contentTypes.GetContentType(attachDesc.FilePath);
                if (contentType != null && contentType.Length > 0)
                    attach = collection.Add(attachDesc.ContentID, contentType);
                else
                    attach = collection.Add(attachDesc.ContentID);

                // Everything after Add is guarded, so a failed file read does not stop the
                // remaining descriptors.
                try
                {
                    using (Stream outStream = attach.GetContentWriteStream())
                    {
                        using (FileStream inputStream = new FileStream(attachDesc.FilePath, FileMode.Open, FileAccess.Read))
                        {
                            // Copies in 1024-byte chunks until Read returns 0; a 2500-byte file is
                            // written as 1024, 1024 and 452 bytes.
                            byte[] arrBuf = new byte[1024];
                            int n = inputStream.Read(arrBuf, 0, 1024);
                            while (n > 0)
                            {
                                outStream.Write(arrBuf, 0, n);
                                n = inputStream.Read(arrBuf, 0, 1024);
                            }
                            outStream.Flush();
                        }
                    }


                    MimePart attachMimePart = attach.MimePart;
                    if (attachMimePart != null)
                    {
                        MimeNode node = attachMimePart.Headers;
                        // Appended rather than replaced, so the MIME part gets this Content-ID
                        // header in addition to whatever headers Add created.
                        Microsoft.Exchange.Data.Mime.Header cidHeader = new Microsoft.Exchange.Data.Mime.TextHeader("Content-ID", attachDesc.ContentID);
                        node.AppendChild(cidHeader);
                        try
                        {
                            // Failures here are swallowed so that a missing or differently typed
                            // disposition header does not reach the outer catch, which would
                            // remove the attachment.
                            ContentDispositionHeader dispHdr = attachMimePart.Headers.FindFirst("Content-Disposition") as ContentDispositionHeader;
                            if (dispHdr != null)
                                dispHdr.Value = "inline";
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    else
                        attachInfo[attach] = attachDesc;

                }
                catch(System.Exception expt)
                {
                    string infoText = string.Format("Failed to add attachment {0} to message. Please make sure that file exists, is accessible and user NetworkService has read permissions for this file. Error: {1} \n\nFor more information see: http://kb.vendor.example/image-is-not-inserted-properly-to-messages/51", attachDesc.FilePath, expt.Message);
                    GlobalObjects.Instance.LogFile.LogError(infoText);
                    GlobalObjects.Instance.LogFile.SystemEventLogWarning(infoText);
                    try
                    {
                        // The attachment was already added before the failure, so it is removed
                        // rather than left empty or partial; a failing removal is ignored.
                        collection.Remove(attach);
                    }
                    catch { }

                }
            }


            //-----Try to hide attachment-----
            if (attachInfo.Values.Count > 0)
            {
                MimePart tnefPart = m_message.Message.TnefPart;
                if (tnefPart != null)
                {
                    // The whole TNEF content is copied into memory and rewound before the modifier
                    // runs, so the modifier reads from the buffer while it writes new content to
                    // the part using the same transfer encoding.
                    using (Stream inputStream = tnefPart.GetContentReadStream())
                    {
                        using (Stream outputStream = tnefPart.GetContentWriteStream(tnefPart.ContentTransferEncoding))
                        {
                            using (MemoryStream buffer = new MemoryStream(1024))
                            {
                                Utils.WriteStreamToStream(inputStream, buffer);
                                buffer.Seek(0, SeekOrigin.Begin);

                                AttachDesc[] attachments = new AttachDesc[attachInfo.Values.Count];
                                attachInfo.Values.CopyTo(attachments, 0);

                                // Hiding is requested only when the message had no attachments
                                // before this call.
                                CTnefAttachPropsModifier property_modifier = new CTnefAttachPropsModifier(attachments, !bHadAttachmentsSaved/*we hide attachment only if it is the only attachment*/);
                                property_modifier.Proceed(buffer, outputStream);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
