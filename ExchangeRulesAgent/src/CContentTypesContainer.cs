/*
 * Maps lower-case file extensions to image MIME types for a fixed set of formats, and looks up the
 * type from a file path's extension.
 */
namespace ExchangeRulesAgent
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    class CContentTypesContainer
        :Dictionary<string, string>
    {
        public CContentTypesContainer()
        {
            // Fill in default content types
            this.Add(@".bmp", @"image/bmp");
            this.Add(@".gif", @"image/gif");
            this.Add(@".jpe", @"image/jpeg");
            this.Add(@".jpeg", @"image/jpeg");
            this.Add(@".jpg", @"image/jpeg");
            this.Add(@".tif", @"image/tiff");
            this.Add(@".tiff", @"image/tiff");
            this.Add(@".png", @"image/png");
        } // end of constructor

        private static object m_syncRoot = new Object();
        /// <summary>
        /// Example: "Logo.PNG" gives ".png", which maps to "image/png". An unknown or missing
        /// extension returns null, because TryGetValue resets contentType on a miss. The empty
        /// string is returned only for a null path.
        /// </summary>
        public string GetContentType(string strFilePath)
        {
            // The lock object is static, so lookups are serialized across all instances.
            lock (m_syncRoot)
            {
                string strFileExt = Path.GetExtension(strFilePath);
                if (strFileExt != null)
                {
                    strFileExt = strFileExt.ToLower().Trim();
                    string contentType = "";
                    this.TryGetValue(strFileExt, out contentType);
                    return contentType;
                }
                return "";
            }
        }
    }
}
