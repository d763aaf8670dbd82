/*
 * Reads and adds top-level headers on a message's MIME root part. Both methods check for a MIME
 * document and a header list. Any failure is rethrown as a new Exception with the same message and
 * the original as its inner exception.
 */
using System;
using Microsoft.Exchange.Data.Transport.Email;
using Microsoft.Exchange.Data.Mime;

namespace Agent.Shared
{
    public class CMailHeaderHelpers
    {
        /// <summary>
        /// The new header goes immediately before the current last header, not at the end. A root
        /// part with no headers at all makes the method throw.
        /// </summary>
        public static void AddHeaderValue( EmailMessage message, string strHeaderName, string strHeaderValue )
        {
            try
            {
                MimeDocument mimeDocument = message.MimeDocument;
                if ( mimeDocument == null )
                {
                    throw new Exception("Mime document is empty.");
                }                
                
                HeaderList headerList = mimeDocument.RootPart.Headers;
                if ( headerList == null )
                {
                    throw new Exception("Failed to obtain mail headers list.");
                }

                MimeNode lastHeader = headerList.LastChild;
                if ( lastHeader == null )
                {
                    throw new Exception("Failed to find last header element.");
                }
            
                Header newHeader = new TextHeader(strHeaderName, strHeaderValue);
                headerList.InsertBefore(newHeader, lastHeader);
            }
            catch( Exception e )
            {
                throw new Exception( e.Message, e );
            }
        }

        /// <summary>
        /// Returns the value of the first header with the given name, or an empty string when there
        /// is none. Callers therefore cannot tell an absent header from an empty one.
        /// </summary>
        public static string GetHeaderValue( EmailMessage message, string strHeaderName )
        {
            try
            {
                MimeDocument mimeDocument = message.MimeDocument;
                if ( mimeDocument == null )
                {
                    throw new Exception("Mime document is empty.");
                }

                HeaderList headerList = mimeDocument.RootPart.Headers;
                if ( headerList == null )
                {
                    throw new Exception("Failed to obtain mail headers list.");
                }

                Header header = headerList.FindFirst( strHeaderName );
                if ( header == null )
                {
                    return "";
                }

                return header.Value;
            }
            catch( Exception e )
            {
                throw new Exception( e.Message, e );
            }
        }
    }
}
