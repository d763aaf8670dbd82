/*
 * Reads one property value from an MSI file's Property table through the Windows Installer COM
 * automation object, and returns an empty string when the property is absent.
 */
using System;

namespace C2SoftUpdateClientLib
{
    public class CMsiSql
    {
        public static string GetMsiProperty( string msiFile, string property )
        {
            string value = "";
            Type type = Type.GetTypeFromProgID( "WindowsInstaller.Installer" );
            Object installerObj = Activator.CreateInstance( type );
            WindowsInstaller.Installer installerMsi = installerObj as WindowsInstaller.Installer;
            // Mode 0 opens the database read-only; the ? in the query is bound from field 1 of the
            // one-field record, so the property name is not spliced into the SQL text.
            WindowsInstaller.Database msiDatabase = installerMsi.OpenDatabase( msiFile, 0 );
            string strQuery = "SELECT Value FROM Property WHERE Property=?";
            WindowsInstaller.View msiView = msiDatabase.OpenView( strQuery );
            WindowsInstaller.Record queryParams = installerMsi.CreateRecord( 1 );
            queryParams.set_StringData( 1, property );
            msiView.Execute( queryParams );
            WindowsInstaller.Record resultQuery = msiView.Fetch();
            if ( null != resultQuery)
            {
                value = resultQuery.get_StringData( 1 );
            }
            return value;
        }
    }
}
