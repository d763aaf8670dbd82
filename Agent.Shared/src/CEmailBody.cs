/*
 * Adapts an Exchange message Body to the rules processor's IBody, translating its format and
 * charset and handing out its content streams.
 */
using System;
using System.Text;
using Microsoft.Exchange.Data.Transport.Email;
using System.IO;
using SELRANO.Shared.RulesProcessor;
using Common;

namespace Agent.Shared
{
    public class CEmailBody : IBody
    {
        Body m_body;

        public CEmailBody( Body body )
        {
            m_body = body;
        }

        #region IBody Members

        /// <summary>
        /// Html, Rtf and Text map one to one; any other body format reports Unknown.
        /// </summary>
        public EnumMailFormat Format
        {
            get 
            {
                switch( m_body.BodyFormat )
                {
                    case BodyFormat.Html:
                    {
                        return EnumMailFormat.Html;
                    }

                    case BodyFormat.Rtf:
	                {
	                    return EnumMailFormat.Rtf;            
	                }

                    case BodyFormat.Text:
	                {
	                    return EnumMailFormat.Text;            
	                }
                }

                return EnumMailFormat.Unknown;
            }
        }

        /// <summary>
        /// Throws rather than falling back when the charset name is missing or unknown to the
        /// Exchange charset table, so callers must expect an exception on unusual bodies.
        /// </summary>
        public System.Text.Encoding EncodingFormat
        {
            get 
            {
                System.Text.Encoding encoding;
                string strCharset = m_body.CharsetName;
                if ( strCharset == null || 
                     !Microsoft.Exchange.Data.Globalization.Charset.TryGetEncoding(strCharset, out encoding ) )
                {
                    throw new Exception( string.Format( "Unsupported/unknown mail body encoding: {0}", strCharset ) );
                }

                return encoding;
            }
        }

        public Stream GetContentReadStream()
        {
            return m_body.GetContentReadStream();
        }

        /// <summary>
        /// An empty string selects the parameterless overload. Any other value, null included, goes
        /// to the overload that takes a charset name.
        /// </summary>
        public Stream GetContentWriteStream(string strCharset)
        {
            if ( strCharset == string.Empty )
            {
                return m_body.GetContentWriteStream();
            }

            return m_body.GetContentWriteStream( strCharset );
        }

        #endregion
    }
}
