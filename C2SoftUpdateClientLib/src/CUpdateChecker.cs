/*
 * Asks the update web service whether a newer build exists for an installed product. Proceed finds
 * the first installed product related to the upgrade code and reads its version string and its
 * applied patches through Windows Installer interop. It sends all three to FindUpdates, and Result
 * holds the answer, or null when no product or version was found. Abort cancels the request in
 * flight from another thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using C2Interop;

namespace C2SoftUpdateClientLib
{
    // performs and gets update check request using remote service FindUpdates()
    class CUpdateChecker
    {
        private string m_strUpgradeCode = "";
        private WebServiceUpdate.CUpdateDesc m_result = null;

        private WebServiceUpdate.ServiceSoftwareUpdater m_service;

        // service parameters
        CUpdateCheckerParams m_params = null;

        public CUpdateChecker( string strUpgradeCode, CUpdateCheckerParams checkerParams )
        {
            m_strUpgradeCode = strUpgradeCode;
            m_params = checkerParams;
        }

        public WebServiceUpdate.CUpdateDesc Result
        {
            get { return m_result; }
        }

        public void Abort()
        {
            // Until Proceed has created the service proxy there is nothing to cancel.
            if ( null == m_service )
            {
                return;
            }
            m_service.Abort();
        }

        public void Proceed()
        {
            m_result = null;

            //
            // product version
            //
            StringBuilder strbufProductCode = new StringBuilder( 1024 );
            // Index 0 takes only the first product registered under the upgrade code.
            int ret = CMsiInterop.MsiEnumRelatedProducts( m_strUpgradeCode, 0, 0, strbufProductCode );
            string strProductCode = strbufProductCode.ToString();
            if ( string.IsNullOrEmpty( strProductCode ) )
            {
                return;
            }
            int iValueBufSize = 100;
            StringBuilder strValueBuf = new StringBuilder( iValueBufSize );
            ret = CMsiInterop.MsiGetProductInfo( strbufProductCode.ToString(), "VersionString", strValueBuf, ref iValueBufSize );
            string strProductVersion = strValueBuf.ToString();
            if ( string.IsNullOrEmpty( strProductVersion ) )
            {
                return;
            }
            //
            // patches
            //
            StringCollection collPatches = new StringCollection();
            ret = 0;
            int iIndex = 0;
            int iPatchNameAndCodeLength;
            StringBuilder strPatchNameAndCode;
            StringBuilder BufTransforms;
            string strPatchNameAndCodeManaged;
            do
            {
                // The length argument is in-out and the buffers are replaced on every pass, so
                // each call starts with the full capacity rather than the length the previous call
                // returned.
                iPatchNameAndCodeLength = 100; // 38 + 1 + X should cover our patches
                strPatchNameAndCode = new StringBuilder( 100 );
                BufTransforms = new StringBuilder( 100 );
                ret = CMsiInterop.MsiEnumPatches( strbufProductCode.ToString(), iIndex++, strPatchNameAndCode, BufTransforms, ref iPatchNameAndCodeLength );
                strPatchNameAndCodeManaged = strPatchNameAndCode.ToString();
                if ( !string.IsNullOrEmpty( strPatchNameAndCodeManaged ) )
                {
                    collPatches.Add( strPatchNameAndCodeManaged );
                }
            }
            while ( 0 == ret );
            // The proxy is then stored in m_service before the blocking FindUpdates call so that
            // Abort can reach it, and its URL is replaced by the one from the parameters.
            string[] strarrPatches = new string[collPatches.Count];
            collPatches.CopyTo( strarrPatches, 0 );
            // Do query service
            m_service = new WebServiceUpdate.ServiceSoftwareUpdater();
            // URL to service from settings
            m_service.Url = m_params.UpdateServiceURL;
            // get result from service
            m_result = m_service.FindUpdates( m_strUpgradeCode,
                                              strProductVersion,
                                              strarrPatches );
        }
    }
}
