/*
 * Adapts an Exchange AttachmentCollection to the rules processor's IAttachmentsCollection by
 * keeping a parallel list of CAttachment wrappers. The constructor fills that list in the
 * collection's own order, so the indexer matches it. New attachments can come from a file on disk,
 * from a content descriptor that becomes an inline part with a Content-ID, or from a string in a
 * chosen mail format. Remove takes an item out of both lists. The caller-supplied descriptor list
 * is appended to on each inline add, and only that path uses the content-type map and the log
 * file.
 */
using System;
using System.Collections.Generic;
using SELRANO.Shared.RulesProcessor;
using Microsoft.Exchange.Data.Transport.Email;
using System.IO;
using System.Collections;
using Common;
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Mime;
using C2Common.LogFile;

namespace Agent.Shared 
{
    public class CAttachmentsCollection : IAttachmentsCollection
    {
        AttachmentCollection m_attachments;
        List< CAttachment > m_wrappers = new List<CAttachment>();
        CContentTypesContainer m_contentTypes;
        IAgentLogFile m_logFile;

        List< CContentAttachmentDesc > m_contentAttachmentsAdded;

        public CAttachmentsCollection( AttachmentCollection attachments, List< CContentAttachmentDesc > contentAttachmentsAdded,
                                       CContentTypesContainer contentTypes, IAgentLogFile logFile )
        {
            m_attachments = attachments;
            m_contentAttachmentsAdded = contentAttachmentsAdded;
            m_contentTypes = contentTypes;
            m_logFile = logFile;

            foreach( Attachment attachment in m_attachments )
            {
                m_wrappers.Add( new CAttachment(attachment) );
            }
        }

        public List< CContentAttachmentDesc > ContentAttachmentsAdded
        {
            get { return m_contentAttachmentsAdded; }
        }


        #region IAttachmentsCollection Members

        public int Count
        {
            get { return m_wrappers.Count; }
        }

        public IAttachment this[int iIndex]
        {
            get { return m_wrappers[iIndex]; }
        }

        /// <summary>
        /// The attachment is named by the file name alone, so C:\out\report.pdf becomes report.pdf,
        /// and the file's bytes are copied into its write stream.
        /// </summary>
        public IAttachment Add( string strFilePath )
        {
            string strFileName = System.IO.Path.GetFileName( strFilePath );

            Attachment attachment = m_attachments.Add( strFileName );
            using ( Stream fileStream = attachment.GetContentWriteStream() )
            {
                StreamHelpers.ReadStreamFromFile( strFilePath, fileStream );
                fileStream.Flush();
            }

            CAttachment wrapper = new CAttachment( attachment );
            m_wrappers.Add( wrapper );

            return wrapper;
        }

        /// <summary>
        /// Records the descriptor, then adds an attachment named by its ContentID, with a content
        /// type looked up from the file extension or with the name only when none is known. It
        /// copies the file in, then marks the MIME part with a Content-ID header and an inline
        /// disposition. On any failure in that sequence it logs the error to the agent log and as a
        /// system event warning, tries to remove the half-made attachment and returns null.
        /// Exceptions from the content-type lookup or the initial Add are outside the try and reach
        /// the caller.
        /// </summary>
        public IAttachment Add( CContentAttachmentDesc attachDesc) 
        {
            m_contentAttachmentsAdded.Add( attachDesc );
            Attachment attachment = null;

            string strContentType = m_contentTypes.GetContentType( attachDesc.FilePath );
            if ( strContentType != null && strContentType.Length > 0 )
            {
                attachment = m_attachments.Add( attachDesc.ContentID, strContentType );
            }
            else
            {
                attachment = m_attachments.Add( attachDesc.ContentID ); 
            }
            
            try
            {
                using ( Stream fileStream = attachment.GetContentWriteStream() )
                {
                    StreamHelpers.ReadStreamFromFile( attachDesc.FilePath, fileStream );
                    fileStream.Flush();
                }

                MimePart mimePart = attachment.MimePart;
                if (mimePart != null)
                {
                    Header newHeader = new TextHeader("Content-ID", attachDesc.ContentID);
                    MimeNode appended = mimePart.Headers.AppendChild(newHeader);

                    // A failure while changing the disposition is swallowed, so an attachment that
                    // already has its content and Content-ID is still returned. When no
                    // Content-Disposition header exists, nothing is set.
                    try
                    {
                        ContentDispositionHeader dispositionHeader = mimePart.Headers.FindFirst("Content-Disposition") as ContentDispositionHeader;
                        if (dispositionHeader != null)
                        {
                            dispositionHeader.Value = "inline";
                        }
                    }
                    catch (System.Exception) 
                    {
                    }
                }

                CAttachment wrapper = new CAttachment(attachment);
                return wrapper;
            }
            catch (System.Exception e)
            {
                string strError = string.Format(
                        "Failed to add attachment {0} to message." + 
                        " Please make sure that file exists, is accessible and user NetworkService has read permissions for this file." +
                        " Error: {1} \n\nFor more information see: http://www.vendor.example/kb/image-is-not-inserted-properly-to-messages/51", 
                        attachDesc.FilePath,
                        e.Message);

                m_logFile.LogErrorMessage( strError );
                m_logFile.SystemEventLogWarning(strError);

                // Cleanup is best effort, so the logged error is the one reported.
                try
                {
                    m_attachments.Remove( attachment );
                }
                catch
                {
                }
            }

            return null;
        }

        /// <summary>
        /// A null sequence does nothing. The result of each Add, including null for a failed one,
        /// is discarded.
        /// </summary>
        public void Add( IEnumerable< CContentAttachmentDesc > attachments )
        {
            if ( attachments != null )
            {
                foreach( CContentAttachmentDesc attachDesc in attachments)
                {
                    Add( attachDesc );
                }
            }

            return;
        }

        /// <summary>
        /// Only wrappers of type CAttachment can be removed; any other IAttachment gives false. The
        /// wrapper list changes only after the Exchange collection reports success, which keeps the
        /// two lists in step.
        /// </summary>
        public bool Remove( IAttachment attachment )
        {
            CAttachment wrapper = attachment as CAttachment;
            if ( wrapper == null )
            {
                return false;
            }

            bool bRemovedAtt = m_attachments.Remove( wrapper.WrappedObject );

            if ( bRemovedAtt )
            {
                m_wrappers.Remove( wrapper );
            }

            return bRemovedAtt;
        }

        /// <summary>
        /// Enumerates a snapshot copy, so calling Remove while iterating does not invalidate the
        /// iterator. The non-generic enumerator below walks the live list instead.
        /// </summary>
        public IEnumerator< IAttachment > GetEnumerator()
        {
            List<IAttachment> list = new List<IAttachment>();
            m_wrappers.ForEach(delegate(CAttachment x) { list.Add(x); });
            return list.GetEnumerator();
        }

        #endregion


        #region IEnumerable Members

        IEnumerator  System.Collections.IEnumerable.GetEnumerator()
        {
            return m_wrappers.GetEnumerator();
        }

        #endregion


        /// <summary>
        /// Writes the text through a StreamWriter with its default UTF-8 encoding, then sets the
        /// content type and file name from the format. For example, the name summary with Html
        /// gives summary.html as text/html. A format other than Html, Text or Rtf leaves an empty
        /// content type and no extension.
        /// </summary>
        public IAttachment Add( string filename, string attachmentContent, EnumMailFormat attachmentFormat )
        {
            Attachment attachment = m_attachments.Add();

            using ( Stream fileStream = attachment.GetContentWriteStream() )
            {
                using ( StreamWriter streamWriter = new StreamWriter( fileStream ) )
                {
                    streamWriter.Write( attachmentContent );
                    streamWriter.Flush();
                }
            }

            string strFormat = string.Empty;
            string strExtension = string.Empty;
            switch ( attachmentFormat )
            {
                case EnumMailFormat.Html:
                {
                    strFormat = "text/html";
                    strExtension = ".html";
                    break;
                }

                case EnumMailFormat.Text:
                {
                    strFormat = "text/plain";
                    strExtension = ".txt";
                    break;
                }

                case EnumMailFormat.Rtf:
                {
                    strFormat = "text/rtf";
                    strExtension = ".rtf";
                    break;
                }
            }

            attachment.ContentType = strFormat;
            attachment.FileName = filename + strExtension;

            CAttachment wrapper = new CAttachment(attachment);
            m_wrappers.Add( wrapper );

            return wrapper;
        }

        #region IAttachmentsCollection Members

        /// <summary>
        /// Always returns null without touching the collection.
        /// </summary>
        public IAttachment Add(IMessage attachment)
        {
            return null;
        }

        #endregion
    }
}
