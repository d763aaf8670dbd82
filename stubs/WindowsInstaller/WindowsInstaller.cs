// Stand-in for the Windows Installer automation type library (the COM object
// "WindowsInstaller.Installer" of msi.dll, normally imported as an interop assembly): only the
// members the update client's CMsiSql calls. Mono cannot create COM objects (Type.GetTypeFromProgID
// throws "Unmanaged activation is not supported"), so on Mono these interfaces only compile.
using System.Runtime.InteropServices;

namespace WindowsInstaller
{
    [ComImport, Guid( "000C1090-0000-0000-C000-000000000046" ), InterfaceType( ComInterfaceType.InterfaceIsIDispatch )]
    public interface Installer
    {
        Record CreateRecord( int Count );
        Database OpenDatabase( string DatabasePath, object OpenMode );
    }

    [ComImport, Guid( "000C109D-0000-0000-C000-000000000046" ), InterfaceType( ComInterfaceType.InterfaceIsIDispatch )]
    public interface Database
    {
        View OpenView( string Sql );
    }

    [ComImport, Guid( "000C109C-0000-0000-C000-000000000046" ), InterfaceType( ComInterfaceType.InterfaceIsIDispatch )]
    public interface View
    {
        void Execute( Record Params );
        Record Fetch();
    }

    [ComImport, Guid( "000C1093-0000-0000-C000-000000000046" ), InterfaceType( ComInterfaceType.InterfaceIsIDispatch )]
    public interface Record
    {
        // the indexed property StringData, as an imported type library shows it to C#
        string get_StringData( int Field );
        void set_StringData( int Field, string Value );
    }
}
