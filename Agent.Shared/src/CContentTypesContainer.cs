/*
 * Maps image file extensions to MIME content types for inline attachments, as a dictionary keyed
 * by the lower-case extension including its dot.
 */
using System;
using System.Collections.Generic;

namespace Agent.Shared
{
    public class CContentTypesContainer : Dictionary< string, string >
    {
        private object m_syncRoot = new object();

        public CContentTypesContainer() : base()
        {
            Add( ".bmp", "image/bmp" );
            Add( ".gif", "image/gif" );
            Add( ".jpe", "image/jpeg" );
            Add( ".jpeg", "image/jpeg" );
            Add( ".jpg", "image/jpeg" );
            Add( ".tif", "image/tiff" );
            Add( ".tiff", "image/tiff" );
            Add( ".png", "image/png" );
        }

        /// <summary>
        /// Lower-cases and trims the extension before lookup because the dictionary compares keys
        /// case-sensitively. An unknown or missing extension gives null, and a null path gives an
        /// empty string. For example, Logo.PNG becomes .png and yields image/png.
        /// </summary>
        public string GetContentType( string strFilePath )
        {
            lock ( m_syncRoot )
            {
                string strFileExt = System.IO.Path.GetExtension( strFilePath );
                if ( strFileExt == null )
                {
                    return string.Empty;
                }

                strFileExt = strFileExt.ToLower().Trim();

                string strContentType = "";

                TryGetValue( strFileExt, out strContentType  );
                return strContentType;
            } 
        }
    }
}
