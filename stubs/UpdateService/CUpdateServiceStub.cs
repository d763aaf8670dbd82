// Stand-in for the update web service (the SOAP service "ServiceSoftwareUpdater" whose FindUpdates
// the update client calls, see C2SoftUpdateClientLib's WebServiceUpdate/Reference.cs) and the download site of the
// update packages. Listens on 127.0.0.1 only.
//
//     mono UpdateServiceStub.exe PORT UPDATES-FILE
//
// The updates file has one update a line, tab-separated ('#' starts a comment):
//     UpgradeCode  Version  Kind(msi|msp)  UpdateID  Package  Description
// For FindUpdates(upgrade code, installed version, installed patches) the first line of that
// upgrade code that the product lacks is the answer: a product package (msi) of a higher version,
// or a patch (msp) of a higher version whose UpdateID (its patch code) is not installed. The
// packages lie beside the updates file and are served at http://127.0.0.1:PORT/packages/NAME.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace UpdateServiceStub
{
    /// <summary>
    /// Answers the update client's FindUpdates calls and serves the packages from one background
    /// thread, which Start launches after opening the listener. Serve takes one request at a time:
    /// a POST goes to AnswerFindUpdates, and any other method goes to SendPackage. If either
    /// throws, the request gets status 500 and the loop keeps serving. AnswerFindUpdates builds
    /// each package URL from the host the request came in on, and FindUpdate reads the updates file
    /// again on every call, so edits to it apply to the next request. Stop closes the listener,
    /// which makes GetContext throw and ends the loop.
    /// </summary>
    public class CUpdateServiceStub
    {
        private const string NS = "http://tempuri.org/";
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_strUpdatesFile;

        public CUpdateServiceStub( int nPort, string strUpdatesFile )
        {
            m_strUpdatesFile = Path.GetFullPath( strUpdatesFile );
            m_listener.Prefixes.Add( String.Format( "http://127.0.0.1:{0}/", nPort ) );
        }

        public static void Main( string[] args )
        {
            if ( args.Length != 2 )
            {
                Console.Error.WriteLine( "usage: UpdateServiceStub.exe PORT UPDATES-FILE" );
                Environment.Exit( 2 );
            }
            CUpdateServiceStub service = new CUpdateServiceStub( int.Parse( args[0] ), args[1] );
            service.Start();
            Console.WriteLine( "Update service stand-in at http://127.0.0.1:{0}/SoftwareUpdateService.asmx", args[0] );
            Thread.Sleep( Timeout.Infinite );
        }

        public void Start()
        {
            m_listener.Start();
            new Thread( Serve ) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Close();
        }

        private void Serve()
        {
            while ( m_listener.IsListening )
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch ( Exception )
                {
                    return;
                }
                try
                {
                    if ( context.Request.HttpMethod == "POST" )
                    {
                        AnswerFindUpdates( context );
                    }
                    else
                    {
                        SendPackage( context );
                    }
                }
                catch ( Exception ex )
                {
                    Console.Error.WriteLine( ex );
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void SendPackage( HttpListenerContext context )
        {
            string strName = Path.GetFileName( context.Request.Url.AbsolutePath );
            string strPath = Path.Combine( Path.GetDirectoryName( m_strUpdatesFile ), strName );
            if ( !context.Request.Url.AbsolutePath.StartsWith( "/packages/" ) || !File.Exists( strPath ) )
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] data = File.ReadAllBytes( strPath );
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write( data, 0, data.Length );
        }

        private void AnswerFindUpdates( HttpListenerContext context )
        {
            XmlDocument request = new XmlDocument();
            request.Load( context.Request.InputStream );
            XmlNamespaceManager ns = new XmlNamespaceManager( request.NameTable );
            ns.AddNamespace( "t", NS );
            XmlNode call = request.SelectSingleNode( "//t:FindUpdates", ns );
            if ( null == call )
            {
                context.Response.StatusCode = 400;
                return;
            }
            string strUpgradeCode = call.SelectSingleNode( "t:strUpgradeCode", ns )?.InnerText ?? "";
            string strVersion = call.SelectSingleNode( "t:strCurrentVersion", ns )?.InnerText ?? "";
            HashSet<string> setPatches = new HashSet<string>(
                call.SelectNodes( "t:listInstalledPatches/t:string", ns ).Cast<XmlNode>().Select( n => n.InnerText ),
                StringComparer.OrdinalIgnoreCase );

            string[] update = FindUpdate( strUpgradeCode, strVersion, setPatches );
            string strBase = String.Format( "http://{0}/packages/", context.Request.Url.Authority );

            StringBuilder sb = new StringBuilder();
            using ( XmlWriter w = XmlWriter.Create( sb, new XmlWriterSettings { OmitXmlDeclaration = true } ) )
            {
                w.WriteStartElement( "soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/" );
                w.WriteStartElement( "soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/" );
                w.WriteStartElement( "FindUpdatesResponse", NS );
                w.WriteStartElement( "FindUpdatesResult", NS );
                w.WriteElementString( "IsUpdateRecommended", NS, null != update ? "true" : "false" );
                w.WriteElementString( "IsPatch", NS, null != update && update[2] == "msp" ? "true" : "false" );
                if ( null != update )
                {
                    w.WriteElementString( "UpdateUrl", NS, strBase + update[4] );
                    w.WriteElementString( "TargetVersion", NS, update[1] );
                    w.WriteElementString( "Description", NS, update.Length > 5 ? update[5] : "" );
                    w.WriteElementString( "UpdateID", NS, update[3] );
                }
                w.WriteEndDocument();
            }
            byte[] data = Encoding.UTF8.GetBytes( "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sb );
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write( data, 0, data.Length );
        }

        // the first update of the file that the installed product lacks, or null
        private string[] FindUpdate( string strUpgradeCode, string strVersion, HashSet<string> setPatches )
        {
            Version installed;
            if ( !Version.TryParse( strVersion, out installed ) )
            {
                return null;
            }
            foreach ( string strLine in File.ReadAllLines( m_strUpdatesFile ) )
            {
                if ( strLine.Trim().Length == 0 || strLine.TrimStart().StartsWith( "#" ) )
                {
                    continue;
                }
                string[] fields = strLine.Split( '\t' );
                Version version;
                if ( fields.Length < 5 ||
                     !String.Equals( fields[0], strUpgradeCode, StringComparison.OrdinalIgnoreCase ) ||
                     !Version.TryParse( fields[1], out version ) ||
                     version <= installed )
                {
                    continue;
                }
                if ( fields[2] == "msp" && setPatches.Contains( fields[3] ) )
                {
                    continue;
                }
                return fields;
            }
            return null;
        }
    }
}
