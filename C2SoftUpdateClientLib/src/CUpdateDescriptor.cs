/*
 * Describes an offered update as shown to the user, unchanged after construction: download URL,
 * target version, description and whether the package is a patch or a full product package.
 */
using System;

namespace C2SoftUpdateClientLib
{
    public class CUpdateDescriptor
    {
        private bool m_bIsPatch = false; // msp or msi
        private string m_strDownloadUrl = "";
        private string m_strTargetVersion = "";
        private string m_strDescription = "";
        public CUpdateDescriptor( string strUrl, bool bIsPatch, string strTargetVersion, string strDescription )
        {
            m_bIsPatch = bIsPatch;
            // Null or empty arguments leave the fields as empty strings, so the properties never
            // return null; only the URL is trimmed of surrounding whitespace.
            if ( !string.IsNullOrEmpty( strUrl ) )
            {
                m_strDownloadUrl = strUrl.Trim();
            }
            if ( !string.IsNullOrEmpty( strTargetVersion ) )
            {
                m_strTargetVersion = strTargetVersion;
            }
            if ( !string.IsNullOrEmpty( strDescription ) )
            {
                m_strDescription = strDescription;
            }
        }

        public string URL
        {
            get { return m_strDownloadUrl; }
        }
        public string TargetVersion
        {
            get { return m_strTargetVersion; }
        }
        public string Description
        {
            get { return m_strDescription; }
        }
        public bool IsPatch
        {
            get { return m_bIsPatch; }
        }
    }
}
