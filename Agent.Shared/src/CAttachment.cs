/*
 * Wraps one Exchange transport Attachment as the rules processor's IAttachment, passing FileName
 * straight through and exposing the native object through WrappedObject. Size and SaveToFile each
 * open a new content read stream and dispose it before returning.
 */
using System.IO;
using SELRANO.Shared.RulesProcessor;
using Microsoft.Exchange.Data.Transport.Email; 
using Common;

namespace Agent.Shared 
{
    public class CAttachment : IAttachment
    {
        Attachment m_attachment;

        public CAttachment( Attachment attachment )
        {
            m_attachment = attachment;
        }

        public Attachment WrappedObject
        {
            get
            {
                return m_attachment;
            }
        }

        #region IAttachment Members

        public string FileName
        {
            get { return m_attachment.FileName; }
        }

        public long Size
        {
            get 
            {
                // Size is measured, not stored: every read opens the content stream and returns
                // its Length.
                using( Stream fileStream = m_attachment.GetContentReadStream() )
                {
                    return fileStream.Length;
                }
            }
        }

        public void SaveToFile( string strFilePath )
        {
            using( Stream fileStream = m_attachment.GetContentReadStream() )
            {
                StreamHelpers.WriteStreamToFile( fileStream, strFilePath );                        
            }

            return;
        }


        #endregion
    }
}
