/*
 * Provides the managed-side runtime support for a module that mixes native and managed code. It
 * declares native entry points for the C runtime, Win32, COM, ATL and module-specific routines,
 * keeps load and exit state in fixed-address static fields, and wraps many small native helpers
 * for strings, containers, handles and COM pointers. Loading runs through LoadLanguageSupport,
 * which counts the domain in domainCount and writes a failure message into a GCHandle slot before
 * each stage; on failure it undoes the count through ReleaseAfterFailure and reports whichever
 * message is in the slot. Unloading arrives through OnAppDomainUnload, which runs the per-domain
 * exit callback once and runs the process exit path when the last domain leaves. Many of the
 * remaining members reinterpret a pointer to a native object as its first field, then read it,
 * write it, forward it or free it.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType gives the field one address for the life of the domain, so native code
    /// can keep a pointer to it. ResetStartupProgress sets it back to the default State value.
    /// </summary>
    [FixedAddressValueType]
    internal static c.Progress.State startupProgress;

    /// <summary>
    /// Cleared by ResetInitialized; it is not read by any of the members here.
    /// </summary>
    [FixedAddressValueType]
    internal static bool isInitialized;

    /// <summary>
    /// ResetExitProgress returns this field to the default State value, as the other Reset methods
    /// do for their progress fields.
    /// </summary>
    [FixedAddressValueType]
    internal static c.Progress.State exitProgress;

    [FixedAddressValueType]
    internal static c.Progress.State loadProgress;

    /// <summary>
    /// OnAppDomainUnload sets this to 1 with Interlocked.Exchange and goes on only when the old
    /// value was 0, so only the first caller runs the exit callbacks. ResetExitSignaled writes 0,
    /// which lets a later unload run them again.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitSignaled;

    /// <summary>
    /// OnAppDomainUnload returns at once while this is 0, so the unload path stays closed until
    /// some code sets a nonzero value. ResetExitRequested puts it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitRequested;

    [FixedAddressValueType]
    internal static c.Progress.State unloadProgress;

    /// <summary>
    /// Capacity of the app-domain exit list, counted in pointer slots. _initatexit_app_domain sets
    /// 32, which is its 256-byte block divided by 8 bytes per function pointer.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Holds the start of the exit-list block after _encode_pointer has encoded it. It has to go
    /// through _decode_pointer before anything is read through it.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Encoded end of the app-domain exit list. It equals the begin pointer right after
    /// _initatexit_app_domain, which marks an empty list.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Counts the references taken by EnsureStoredObject that ReleaseStoredObject or
    /// ReleaseStoredObjectCount have not yet given back. When the count reaches exactly 0,
    /// FreeStoredObject drops the stored lock object.
    /// </summary>
    [FixedAddressValueType]
    internal static int fiberRefCount;

    /// <summary>
    /// Raw form of the GCHandle for the stored object. GetStoredObject rebuilds the handle with
    /// GCHandle.FromIntPtr, and null means nothing is stored. StoreObject and EnsureStoredObject
    /// clear it before they attach a new object.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* fiberDataPointer;

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern unsafe static void* _getFiberPtrId();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void _amsg_exit(
        int i);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static void __security_init_cookie();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void Sleep(
        uint dwMilliseconds);

    /// <summary>
    /// LoadLanguageSupport calls this with the message read from the support object's GCHandle
    /// slot, together with the caught exception. The exception argument is null when the thrown
    /// object was caught by the untyped catch.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void ReportErrorWithException(
        string s,
        Exception innerException);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void ReportError(
        string s);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void ClearErrorState();

    /// <summary>
    /// ReleaseAfterFailure passes the original load failure as the outer argument. The inner
    /// argument is the exception raised during cleanup, or null when cleanup threw something the
    /// typed catch did not take.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void ChainExceptions(
        Exception outerException,
        Exception innerException);

    /// <summary>
    /// RegisterUnloadEvents passes a delegate bound to OnAppDomainUnload, which is how the unload
    /// path gets triggered.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void RegisterUnloadHandler(
        EventHandler value);

    /// <summary>
    /// RunExitCallbacks calls this only while crtStarted is true and clears that flag in the same
    /// branch. A second call to RunExitCallbacks therefore skips it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void _cexit();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void terminate();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.locale.facet* CreateLocaleFacet(
        std.locale.facet* _Right);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.aj* AssignStreamBuffer(
        std.aj* _Val,
        std.aj* source);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void ReleaseStreamBuffer(
        std.aj* buffer);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static sbyte* GetStreamBufferData(
        std.aj* _Left);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* AllocateMemory(
        ulong cb);

    /// <summary>
    /// The release helpers below pass pointers here when bit 0 of their flags argument is set. The
    /// Free* allocator helpers pass their block here whatever count they were given.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void delete(
        void* ptr);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void DeleteObject(
        void* ptr);

    /// <summary>
    /// _Fac_tidy_m holds this lock at level 0 while it empties the facet list. The matching
    /// LeaveLockLevel call must use the same level value.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void EnterLockLevel(
        int length);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void LeaveLockLevel(
        int length);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.exception* CopyExceptionObject(
        std.exception* _Val,
        std.exception* source);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void ThrowStdException(
        std.exception* exception);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void abort();

    /// <summary>
    /// Exit-list blocks are encoded with this before they are stored in the begin and end fields.
    /// _decode_pointer reverses the encoding, and the stored value is not a usable address until it
    /// is decoded.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* _encode_pointer(
        void* ptr);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* _decode_pointer(
        void* ptr);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* _encoded_null();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int __FrameUnwindFilter(
        _EXCEPTION_POINTERS* exceptionPointers);

    /// <summary>
    /// Counts the UTF-16 units before the terminating zero. GetWideStringLength checks for null
    /// before calling it; GetWideLength passes its argument straight through.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static ulong wcslen(
        char* _Str);

    /// <summary>
    /// With cchWideChar set to -1, the source is read up to and including its terminator, and the
    /// returned count includes that terminator. With a null output buffer and size 0, the call only
    /// reports the size it needs, which is how GetMultiByteLength and GetWideToMultiByteLength use
    /// it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int WideCharToMultiByte(
        uint CodePage,
        uint dwFlags,
        char* lpWideCharStr,
        int cchWideChar,
        sbyte* lpMultiByteStr,
        int cbMultiByte,
        sbyte* lpDefaultChar,
        int* lpUsedDefaultChar);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.exception* CloneExceptionObject(
        std.exception* _Left);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.aj* AssignStreamBufferFromString(
        std.aj* _Val,
        sbyte* _Message);

    /// <summary>
    /// Takes the destination capacity and the copy count in bytes, and reports failure through its
    /// return code rather than by throwing. CopyMultiByteMoveSafe and CopyWideChars discard that
    /// code, while MoveMemoryChecked passes it to ThrowForErrorCode.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int memmove_s(
        void* dest,
        ulong numberOfElements,
        void* src,
        ulong count);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.exception* CopyExceptionWithMessage(
        std.exception* _Val,
        sbyte** message);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static sbyte* GetExceptionMessage(
        std.exception* _Right);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void __CxxUnregisterExceptionObject(
        void* exceptionObject,
        int _BadAlloc);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int __CxxDetectRethrow(
        void* exceptionPtr);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int __CxxRegisterExceptionObject(
        void* exceptionPtr,
        void* exceptionHeader);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int __CxxExceptionFilter(
        void* ptr,
        void* cppEh_record,
        int fRethrow,
        void* pThrowInfo);

    /// <summary>
    /// Uses the same argument order as memmove_s: destination, destination capacity in bytes,
    /// source, byte count. CopyWideMemoryChecked sends its result on to ThrowForErrorCode.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int CopyMemorySafe(
        void* dest,
        ulong numberOfElements,
        void* src,
        ulong count);

    /// <summary>
    /// EnterAutoSection and EnterComCriticalSection cast their object pointer straight to this
    /// structure. The critical section must therefore sit at offset 0 of those wrapper objects.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void EnterCriticalSection(
        _RTL_CRITICAL_SECTION* lpCriticalSection);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void LeaveCriticalSection(
        _RTL_CRITICAL_SECTION* lpCriticalSection);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void _CxxThrowException(
        void* pExceptionObject,
        _s__ThrowInfo* _ThrowInfo);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int CompareMultiByteString(
        byte* _Str1,
        byte* _Str2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static void _invalid_parameter_noinfo();

    /// <summary>
    /// Mirrors WideCharToMultiByte: with cbMultiByte set to -1, the returned count includes the
    /// terminator, and GetMultiByteToWideLength subtracts 1 for it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int MultiByteToWideChar(
        uint CodePage,
        uint dwFlags,
        sbyte* lpMultiByteStr,
        int cbMultiByte,
        char* lpWideCharStr,
        int cchWideChar);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int CompareWideStringNoCase(
        char* _Str1,
        char* _Str2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool IsUserAdDataEqual(
        AD.CUserAdData* userData,
        ATL.gi* arrayDomains);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static HINSTANCE__* GetBaseModuleHandle(
        ATL.CAtlBaseModule* module,
        int nResID);

    /// <summary>
    /// Takes the resource type before the name, the opposite order to FindResourceA.
    /// FindStringResourceLanguage and FindStringResource each pass their block number and type in
    /// the order their API expects.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static HRSRC__* FindResourceExA(
        HINSTANCE__* hModule,
        sbyte* lpType,
        sbyte* lpName,
        ushort wLanguage);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static HRSRC__* FindResourceA(
        HINSTANCE__* hModule,
        sbyte* lpName,
        sbyte* lpType);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* LoadResource(
        HINSTANCE__* hModule,
        HRSRC__* hResInfo);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* LockResource(
        void* hResData);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static uint SizeofResource(
        HINSTANCE__* hModule,
        HRSRC__* hResInfo);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static AD.CUserAdData* BuildUserAdData(
        AD.CUserAdData* userData,
        ATL.cx* rc,
        ATL.dw* pszDomain);

    /// <summary>
    /// Returns the formatted length without the terminator. FormatIntoCx adds 1 to it to get the
    /// buffer size it gives vsprintf_s.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int _vscprintf(
        sbyte* _Format,
        sbyte* _ArgList);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int vsprintf_s(
        sbyte* _Dst,
        ulong _SizeInBytes,
        sbyte* _Format,
        sbyte* _ArgList);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int RegQueryValueExA(
        HKEY__* hKey,
        sbyte* lpValueName,
        uint* lpReserved,
        uint* lpType,
        byte* lpData,
        uint* lpcbData);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int RegOpenKeyExA(
        HKEY__* hKey,
        sbyte* lpSubKey,
        uint ulOptions,
        uint samDesired,
        HKEY__** phkResult);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int RegCloseKey(
        HKEY__* hKey);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static int clock();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void DeleteCriticalSection(
        _RTL_CRITICAL_SECTION* lpCriticalSection);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void InitializeCriticalSection(
        _RTL_CRITICAL_SECTION* lpCriticalSection);

    /// <summary>
    /// SetCurrentTime passes null, so the current time comes back only through the return value.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static long _time64(
        long* _Time);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool IsDistinguishedNameEqual(
        AD.CADDistingushedName* left,
        AD.CADDistingushedName* right);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool IsDistinguishedNameLess(
        AD.CADDistingushedName* left,
        AD.CADDistingushedName* right);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static ATL.cx* AssignDistinguishedName(
        AD.CADDistingushedName* name,
        ATL.cx* str);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static ATL.cx* AppendDistinguishedName(
        AD.CADDistingushedName* name,
        ATL.cx* value);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static AD.CADDistingushedName* CopyDistinguishedName(
        AD.CADDistingushedName* name,
        ATL.cx* strObjectName);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static AD.CADDistingushedName* ResetDistinguishedName(
        AD.CADDistingushedName* name);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int ADsGetObject(
        char* lpszPathName,
        _GUID* riid,
        void** ppObject);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static byte* FindLastMultiByteChar(
        byte* _Str,
        uint _Ch);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static int _purecall();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static ATL.cx* GetExceptionDescription(
        Error.C2ExceptionCommon* exception,
        ATL.cx* str);

    /// <summary>
    /// GetMultiByteStringLength checks for null before calling this, and returns 0 for a null
    /// string.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static ulong strlen(
        sbyte* _Str);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool IsAdsGroupMember(
        AD.C2AdsGroup* group,
        ATL.cx* strUserName);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ResetAdsGroup(
        AD.C2AdsGroup* group);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static AD.C2AdsGroup* CloneAdsGroup(
        AD.C2AdsGroup* group);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ResetPropertyNames(
        AD.CPropertyNamesContainer* container);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static AD.CPropertyNamesContainer* ClonePropertyNames(
        AD.CPropertyNamesContainer* container);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* __RTDynamicCast(
        void* inptr,
        int VfDelta,
        void* SrcType,
        void* TargetType,
        int isReference);

    /// <summary>
    /// ZeroCriticalSection uses this to clear 40 bytes of a critical-section wrapper.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* memset(
        void* dest,
        int c,
        ulong count);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void InitLicenseChecker(
        CLicenseValidityChecker* checker,
        ILogFile* lpLogFile);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool CheckLicencedUsers(
        CLicencedUsersContainer* container,
        ATL.cx* strUserToResolve,
        ATL.cx* strUserToCompare,
        [MarshalAs(UnmanagedType.U1)] bool bCompare,
        ILogFile* lpLog);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CLicencedUsersContainer* ResetLicencedUsers(
        CLicencedUsersContainer* container);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CLicenseValidityChecker* CloneLicenseChecker(
        CLicenseValidityChecker* checker);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool FindDisclaimerHtml(
        CDisclaimerFinderHtml2* finder,
        ATL.dw* pRes,
        ATL.dw* pDest);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ResetDisclaimerHtml(
        CDisclaimerFinderHtml2* finder);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CDisclaimerFinderHtml2* CloneDisclaimerHtml(
        CDisclaimerFinderHtml2* finder);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool FindDisclaimerRtf(
        CDisclaimerFinderRtf2* finder,
        ATL.dw* pRes,
        ATL.dw* pDest);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ResetDisclaimerRtf(
        CDisclaimerFinderRtf2* finder);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CDisclaimerFinderRtf2* CloneDisclaimerRtf(
        CDisclaimerFinderRtf2* finder);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool HasDisclaimerText(
        CDisclaimerFinderText3* finder);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ResetDisclaimerText(
        CDisclaimerFinderText3* finder);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CDisclaimerFinderText3* FindDisclaimerText(
        CDisclaimerFinderText3* finder,
        ATL.dw* pRes,
        ATL.dw* pDest);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static ATL.dw* ProcessInlineImages(
        CInlineImagesProcessor* processor,
        ATL.dw* pDestString,
        ATL.dw* pSourceString,
        ATL.dw* pMessageText);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ResetInlineImages(
        CInlineImagesProcessor* processor);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CInlineImagesProcessor* CloneInlineImages(
        CInlineImagesProcessor* processor);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static ATL.dw* ParseText(
        Parser.CParser* parser,
        ATL.dw* messageText,
        char* header);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ResetParser(
        Parser.CParser* parser);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static Parser.CParser* InitParser(
        Parser.CParser* parser,
        TBodyFormat bodyFormat,
        dv* logFile,
        Parser.SParserHtmlOptions htmlOptions);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int PathFileExistsA(
        sbyte* pszPath);

    /// <summary>
    /// GetStringLengthInChars caps the scan with this, so a buffer without a terminator is read no
    /// further than the given count.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static ulong strnlen(
        sbyte* _Str,
        ulong _MaxCount);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static uint GetSystemWindowsDirectoryA(
        sbyte* lpBuffer,
        uint uSize);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static ATL.cx* ReserveStringBuffer(
        ATL.cx* strValue,
        int KnownDefinition);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static HINSTANCE__* ShellExecuteA(
        HWND__* hwnd,
        sbyte* lpOperation,
        sbyte* lpFile,
        sbyte* lpParameters,
        sbyte* lpDirectory,
        int nShowCmd);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int GetComputerNameExA(
        _COMPUTER_NAME_FORMAT NameType,
        sbyte* lpBuffer,
        uint* nSize);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static byte GetUserNameExA(
        EXTENDED_NAME_FORMAT NameFormat,
        sbyte* lpNameBuffer,
        uint* nSize);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.au* SeekStream(
        std.au* stream,
        long offset,
        int flags);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.bd* GetStreamBuffer(
        std.au* stream,
        std.bd* buffer);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool IsStreamOpen(
        std.kb* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void WriteStreamData(
        std.kb* stream,
        sbyte* data,
        int mode,
        int protection);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void FlushStream(
        std.kb* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static long ReadStreamData(
        std.aw* stream,
        sbyte* buffer,
        long count);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static sbyte ReadStreamChar(
        std.av* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.kb* SetStreamPosition(
        std.kb* stream,
        int position);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static int _ismbcspace(
        uint _C);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static long SetStreamFlags(
        std.ios_base* stream,
        long flags);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static long GetStreamFlags(
        std.ios_base* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int FreeLibrary(
        HINSTANCE__* hLibModule);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static HINSTANCE__* LoadLibraryA(
        sbyte* lpLibFileName);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int FindClose(
        void* hFindFile);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* FindFirstFileA(
        sbyte* lpFileName,
        _WIN32_FIND_DATAA* lpFindFileData);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static byte* FindMultiByteSubstring(
        byte* _Str,
        byte* _SubStr);

    /// <summary>
    /// Steps past one character, which is one or two bytes depending on the lead byte.
    /// TrimTrailingSpaces walks its string with this, so a trail byte is never tested as a
    /// character of its own.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static byte* _mbsinc(
        byte* _Str);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static sbyte* IntToString(
        int _Value,
        sbyte* _Buffer,
        int _Radix);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static Error.C2LogFileManager* LogFileFormat(
        Error.C2LogFileManager* manager,
        uint uLine,
        uint uFile,
        ATL.cx* strExpr,
        ATL.cx* strMessage);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static hv* GetLogFileHandle(
        Error.C2LogFileManager* manager,
        hv* logFile);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int GetFileAttributesExA(
        sbyte* lpFileName,
        _GET_FILEEX_INFO_LEVELS fInfoLevelId,
        void* lpFileInformation);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static hv* ReleaseLogFileHandle(
        Error.C2LogFileManager* manager,
        hv* p);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.au* AppendStreamBuffer(
        std.au* stream,
        std.aj* text);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static ulong CountLeadingMultiByteMatches(
        byte* _Str,
        byte* _Control);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static ulong CountLeadingMultiByteNonMatches(
        byte* _Str,
        byte* _Control);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void CloseStreamReader(
        std.aw* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.au* GetStreamBufferFromChar(
        std.av* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void ResetStreamReader(
        std.aw* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public extern static bool IsLocaleSupported();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int GetStreamState(
        std.ios_base* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void ResetStreamBuffer(
        std.au* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int PutStreamChar(
        std.aw* stream,
        sbyte ch);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.aw* GetStreamReader(
        std.av* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static ulong GetStringLengthSafe(
        sbyte* _Str);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void SetStreamCharMode(
        std.av* stream,
        int state,
        [MarshalAs(UnmanagedType.U1)] bool reraise);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.au* CloneStreamBuffer(
        std.au* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.au* NormalizeStreamBuffer(
        std.au* stream);

    /// <summary>
    /// ThrowLastWin32Error calls this before anything else, so no other call can overwrite the
    /// thread's last-error value first.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static uint GetLastError();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool IsStreamGood(
        std.ios_base* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe extern static bool IsSameInt(
        int* left,
        int* right);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static int GetPendingCount();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void ResetStreamWriter(
        std.kb* stream);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int CreateDirectoryA(
        sbyte* lpPathName,
        _SECURITY_ATTRIBUTES* lpSecurityAttributes);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ResetLogFileManager(
        Error.C2LogFileManager* manager);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static Error.C2LogFileManager* LogFileFormatWithHandle(
        Error.C2LogFileManager* manager,
        hv* pLogFile,
        uint uLine,
        uint uFile,
        ATL.cx* strExpr);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int _localtime64_s(
        tm* _Tm,
        long* _Time);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static ulong strftime(
        sbyte* _Buf,
        ulong _SizeInBytes,
        sbyte* _Format,
        tm* _Tm);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public extern static uint GetCurrentThreadId();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static uint GetModuleFileNameA(
        HINSTANCE__* hModule,
        sbyte* lpFilename,
        uint nSize);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static uint GetFileVersionInfoSizeA(
        sbyte* lptstrFilename,
        uint* lpdwHandle);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int GetFileVersionInfoA(
        sbyte* lptstrFilename,
        uint dwHandle,
        uint dwLen,
        void* lpData);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void* AllocateFiberStorage(
        ulong elem_size);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static byte* _mbstok(
        byte* _Str,
        byte* _Delim);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int ParseInt(
        sbyte* _Str);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int VerQueryValueA(
        void* pBlock,
        sbyte* lpSubBlock,
        void** lplpBuffer,
        uint* puLen);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* CopyMemory(
        void* dest,
        void* src,
        ulong count);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* calloc(
        ulong num,
        ulong size);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* _recalloc(
        void* _Memory,
        ulong _Count,
        ulong _Size);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void FreeBuffer(
        void* ptr);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int lstrlenW(
        char* lpString);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ReadTextTemplate(
        CTextTemplatesReader* reader,
        ATL.gi* arrayConfigMessages,
        char** pOut);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ReadTextTemplateSection(
        CTextTemplatesReader* reader,
        ATL.gi* strSignificator,
        char** pOut);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static int FindReplyText(
        CReplyTextFinder* finder,
        char* pszTextToLocateBeginOf,
        ATL.dw* pRes);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ResetReplyTextFinder(
        CReplyTextFinder* finder);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CReplyTextFinder* CloneReplyTextFinder(
        CReplyTextFinder* finder);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void ReadTextTemplateItem(
        CTextTemplatesReader* reader,
        ATL.gi* arrayConfigMessages,
        char** pOut);

    /// <summary>
    /// FreeBstr passes the stored pointer here without clearing the slot. ResetBstr is the method
    /// that writes 0 into it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void SysFreeString(
        char* bstrString);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static CTextTemplatesReader* CloneTextTemplatesReader(
        CTextTemplatesReader* reader);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.locale* CombineLocales(
        std.locale* locale,
        std.locale* _Loc);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void ReleaseLocale(
        std.locale* locale);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.pj* AssignStreamState(
        std.pj* _Val,
        std.pj* source);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void ReleaseStreamState(
        std.pj* state);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static std.tw* AssignStreamView(
        std.tw* _Val,
        std.tw* source);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void* LocalFree(
        void* hMem);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int CloseHandle(
        void* hObject);

    /// <summary>
    /// CloneBstr pairs this with SysAllocStringByteLen, so the copy keeps the source's exact byte
    /// length, embedded zero characters included.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static uint SysStringByteLen(
        char* bstr);

    /// <summary>
    /// ThrowIfComFailed calls this only for negative codes.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public extern static void _com_issue_error(
        int hr);

    /// <summary>
    /// AssignVariantTFrom calls this before VariantCopy, so the copy finds a valid empty
    /// destination to clear.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static void VariantInit(
        tagVARIANT* pvarg);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static char* SysAllocStringByteLen(
        sbyte* psz,
        uint len);

    /// <summary>
    /// Returns an HRESULT. AssignVariantTFrom turns a failure into an exception through
    /// ThrowIfComFailed, while CopyVariantValue hands the code back to its caller as it is.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
    public unsafe extern static int VariantCopy(
        tagVARIANT* pvargDest,
        tagVARIANT* pvargSrc);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static mc* AssignUserAdData(
        AD.CUserAdData* userData,
        mc* str);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static ATL.dw* GetUserAdDataValue(
        AD.CUserAdData* userData,
        ATL.dw* str,
        ATL.cx* name);

    /// <summary>
    /// Returns true for every value of __native_dllmain_reason except uint.MaxValue. For example,
    /// 0, 1 and 3 all give true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeDllMainUnset()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    /// <summary>
    /// True only when the DllMain reason is exactly 1, one of the two values that
    /// IsNativeRuntimeIdle treats as busy.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeDllMainAttach()
    {
        return __native_dllmain_reason == 1u;
    }

    /// <summary>
    /// True only when the DllMain reason is exactly 0, the other busy value tested by
    /// IsNativeRuntimeIdle.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeDllMainDetach()
    {
        return __native_dllmain_reason == 0u;
    }

    /// <summary>
    /// Same test as IsNativeDllMainUnset, applied to __native_vcclrit_reason: any value other than
    /// uint.MaxValue gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeVcclritUnset()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    /// <summary>
    /// Returns true in three cases: the DllMain reason is uint.MaxValue, the vcclrit reason is
    /// anything but uint.MaxValue, or the DllMain reason is neither 1 nor 0. For example, DllMain
    /// reason 1 with vcclrit reason uint.MaxValue falls through to the last line and gives false,
    /// while DllMain reason 2 gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeRuntimeIdle()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Always returns 0, and the cookie argument is never read.
    /// </summary>
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True in either of two cases: a managed module load is pending while moduleInitialized is
    /// still false, or a native load is pending while nativeModuleInitialized is false and
    /// __native_startup_state still holds its default value. Because &amp;&amp; binds tighter than
    /// ||, each case is tested as one unit.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStartupPending()
    {
        return IsModuleLoadPending() && !moduleInitialized
            || IsNativeLoadPending() && !nativeModuleInitialized && __native_startup_state == default(__enative_startup_state);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetShutdownFlag()
    {
        return shutdownFlag;
    }

    internal static void ResetExitRequested()
    {
        exitRequested = 0;
    }

    /// <summary>
    /// Writing 0 here re-arms OnAppDomainUnload: its next Interlocked.Exchange sees 0 again and
    /// lets that unload run the exit callbacks.
    /// </summary>
    internal static void ResetExitSignaled()
    {
        exitSignaled = 0;
    }

    internal static void ResetInitialized()
    {
        isInitialized = false;
    }

    internal static void ResetStartupProgress()
    {
        startupProgress = default(c.Progress.State);
    }

    internal static void ResetLoadProgress()
    {
        loadProgress = default(c.Progress.State);
    }

    internal static void ResetUnloadProgress()
    {
        unloadProgress = default(c.Progress.State);
    }

    internal static void ResetExitProgress()
    {
        exitProgress = default(c.Progress.State);
    }

    /// <summary>
    /// Writes the failure message before InitializeDefaultDomain runs. A handler that reads the
    /// slot through GetHandleTarget, as LoadLanguageSupport's does, then reports this text if that
    /// call throws. The support object must already hold a GCHandle from AllocateHandle.
    /// </summary>
    internal static unsafe void ReportDefaultAppDomainFailure(c.LanguageSupport* support)
    {
        SetHandleTarget((j*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    /// <summary>
    /// Writes a registration-specific failure message into the handle slot, then hooks
    /// OnAppDomainUnload. If registration throws, a handler reading the slot reports this message
    /// rather than an earlier one.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(c.LanguageSupport* support)
    {
        SetHandleTarget((j*)support, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(new EventHandler(OnAppDomainUnload));
    }

    /// <summary>
    /// Lets ReleaseAfterFailure run the same per-domain exit step that OnAppDomainUnload calls
    /// directly.
    /// </summary>
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback, then marks the managed module as uninitialized. The CRT is shut down
    /// with _cexit only while crtStarted is true, and the startup state and that flag are cleared
    /// only in that branch, so a repeat call skips _cexit. nativeModuleInitialized is cleared
    /// either way. The cookie is ignored and the result is always 0.
    /// </summary>
    internal static unsafe int RunExitCallbacks(void* cookie)
    {
        _exit_callback();
        moduleInitialized = false;
        if (crtStarted)
        {
            _cexit();
            __native_startup_state = default(__enative_startup_state);
            crtStarted = false;
        }
        nativeModuleInitialized = false;
        return 0;
    }

    /// <summary>
    /// Does nothing while exitRequested is 0, and the exchange on exitSignaled lets only the first
    /// caller through. domainCount is decremented before _app_exit_callback runs, and the result of
    /// that decrement decides whether RunProcessExit follows. For example, with two domains
    /// counted, the first unload leaves 1 and skips it, and the second reaches 0 and runs it. The
    /// ReliabilityContract and PrePrepareMethod attributes ask the runtime to prepare the method
    /// ahead of time.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnAppDomainUnload(object source, EventArgs arguments)
    {
        if (exitRequested != 0 && Interlocked.Exchange(ref exitSignaled, 1) == 0)
        {
            bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
            _app_exit_callback();
            if (lastDomain)
            {
                RunProcessExit();
            }
        }
    }

    /// <summary>
    /// Undoes the domainCount increment made by LoadLanguageSupport and runs the same exit steps as
    /// an unload, so a failed load does not leave the count one too high. A failure during this
    /// cleanup is not rethrown. It is attached to the original exception through ChainExceptions,
    /// with null passed when cleanup threw something the typed catch did not take.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void ReleaseAfterFailure(c.LanguageSupport* support, Exception innerException)
    {
        try
        {
            bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
            RunAppExitCallback();
            if (lastDomain)
            {
                RunProcessExit();
            }
        }
        catch (Exception exception)
        {
            ChainExceptions(innerException, exception);
        }
        catch
        {
            ChainExceptions(innerException, null);
        }
    }

    /// <summary>
    /// Writes the generic failure message, counts this domain, then calls
    /// InitializeLanguageSupport. Whatever fails, the catch reports the message currently held in
    /// the handle slot, which later stages may have replaced with more specific text.
    /// ReleaseAfterFailure runs only when the count was actually taken.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void LoadLanguageSupport(c.LanguageSupport* support)
    {
        bool counted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleTarget((j*)support, "The C++ module failed to load.\n");
            // The increment sits in the finally block of an empty try inside a constrained region.
            // That way the increment and setting counted run as one step that a thread abort
            // cannot split, so the catch can rely on counted.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref domainCount);
                counted = true;
            }
            InitializeLanguageSupport(support);
        }
        catch (Exception exception)
        {
            // When SetHandleTarget itself threw, the count was never taken, counted is still
            // false, and nothing is given back.
            if (counted)
            {
                ReleaseAfterFailure(support, exception);
            }
            ReportErrorWithException(GetHandleTarget((j*)support), exception);
        }
        catch
        {
            // Takes any thrown object the typed catch did not; the same cleanup and report run
            // with a null inner exception.
            if (counted)
            {
                ReleaseAfterFailure(support, null);
            }
            ReportErrorWithException(GetHandleTarget((j*)support), null);
        }
    }

    /// <summary>
    /// Gives the support object its GCHandle slot and returns the same pointer. This must happen
    /// before any SetHandleTarget or GetHandleTarget call on the object, and ReleaseLanguageHandle
    /// later frees the slot.
    /// </summary>
    internal static unsafe c.LanguageSupport* CreateLanguageHandle(c.LanguageSupport* support)
    {
        AllocateHandle((j*)support);
        return support;
    }

    internal static unsafe void ReleaseLanguageHandle(c.LanguageSupport* support)
    {
        FreeHandle((j*)support);
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and writes its IntPtr into the first
    /// pointer-sized field of the native object. Later SetHandleTarget calls change the target
    /// through that same handle without allocating a new one.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe j* AllocateHandle(j* handle)
    {
        IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
        *(void**)handle = pointer.ToPointer();
        return handle;
    }

    /// <summary>
    /// Reads the slot as a 64-bit value, frees the handle, and writes 0 so the slot no longer names
    /// a freed handle. A second call would cast 0 to GCHandle, and that cast throws
    /// InvalidOperationException.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(j* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Points the existing handle at a new string and returns the same object pointer, so calls can
    /// be chained. The string stays reachable through the handle until it is replaced or the handle
    /// is freed.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe j* SetHandleTarget(j* handle, string target)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)handle);
        gcHandle.Target = target;
        return handle;
    }

    /// <summary>
    /// Casts the handle's target back to string. After AllocateHandle with no SetHandleTarget, the
    /// target is null and so is the result.
    /// </summary>
    internal static unsafe string GetHandleTarget(j* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)handle);
        return (string)gcHandle.Target;
    }

    /// <summary>
    /// This assignment copies nothing and returns the left operand. The other SpecialName Assign
    /// methods that only return self behave the same way.
    /// </summary>
    [SpecialName]
    internal static unsafe std._Container_base_aux* AssignContainerBase(std._Container_base_aux* self, std._Container_base_aux* other)
    {
        return self;
    }

    /// <summary>
    /// Registers pf on the app-domain exit list. A nonzero result from the registration leads to
    /// abort, so a failed registration ends the process rather than silently dropping the callback.
    /// </summary>
    internal static unsafe void _AtModuleExit_m(delegate*<void> pf)
    {
        if (_atexit_m_appdomain(pf) != 0)
        {
            abort();
        }
    }

    /// <summary>
    /// Empties the singly linked list rooted at facetListHead while holding lock level 0. The outer
    /// finally releases the lock only if locked shows it was entered. Afterwards the head is null,
    /// so a second call finds nothing to free.
    /// </summary>
    internal static unsafe void _Fac_tidy_m()
    {
        bool locked = false;
        int level = 0;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The empty try with a finally body makes EnterLockLevel and setting locked one
            // uninterruptible step. The outer finally therefore leaves the lock exactly when it
            // was entered.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                EnterLockLevel(level);
                locked = true;
            }
            while (facetListHead != null)
            {
                std._Fac_node* node = facetListHead;
                // The head moves on to the node's first field, its next link, before the node is
                // freed, because reading that link after FreeFacetNode deletes the node would
                // touch released memory.
                facetListHead = *(std._Fac_node**)facetListHead;
                FreeFacetNode(node, 1u);
            }
        }
        finally
        {
            if (locked)
            {
                LeaveLockLevel(level);
            }
        }
    }

    /// <summary>
    /// Runs DestroyFacetNode and deletes the memory only when bit 0 of flags is set. Flags 1
    /// destroys and frees; flags 0 only destroys. The node pointer is returned either way and must
    /// not be dereferenced after a delete. DestroyGmNode, DestroyValueNode, DestroyImageDescNode,
    /// DestroyImageErrorNode, DestroyCx and the DNS item destroyers follow the same rule.
    /// </summary>
    internal static unsafe void* FreeFacetNode(std._Fac_node* node, uint flags)
    {
        DestroyFacetNode(node);
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return node;
    }

    [SpecialName]
    internal static unsafe std.be* AssignStreamBase(std.be* self, std.be* other)
    {
        return self;
    }

    /// <summary>
    /// Rebuilds the GCHandle from fiberDataPointer and returns it boxed as a ValueType, or returns
    /// null when no pointer is stored.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ValueType GetStoredObject()
    {
        if (fiberDataPointer != null)
        {
            return GCHandle.FromIntPtr(new IntPtr(fiberDataPointer));
        }
        return null;
    }

    /// <summary>
    /// Clears fiberDataPointer before AttachStoredObject, so the attach starts from an empty slot.
    /// Any handle previously held in that slot is not freed here.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void StoreObject(object value)
    {
        fiberDataPointer = null;
        AttachStoredObject(value);
    }

    /// <summary>
    /// True when GetStoredObjectTarget yields a non-null object.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasStoredObject()
    {
        return GetStoredObjectTarget() != null;
    }

    /// <summary>
    /// Creates a new lock object only when none is stored, and sets the count to 0 at that moment.
    /// Every call then adds 1, so the first call leaves the count at 1 and the second at 2. Each
    /// call needs one matching release before the count reaches 0.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void EnsureStoredObject()
    {
        if (!HasStoredObject())
        {
            object lockObject = new object();
            fiberDataPointer = null;
            AttachStoredObject(lockObject);
            fiberRefCount = 0;
        }
        fiberRefCount = fiberRefCount + 1;
    }

    /// <summary>
    /// Decrements the count and frees the stored object when it reaches exactly 0. A release with
    /// no matching EnsureStoredObject drives the count below 0, where the free is not reached.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ReleaseStoredObject()
    {
        fiberRefCount = fiberRefCount - 1;
        if (fiberRefCount == 0)
        {
            FreeStoredObject();
        }
    }

    /// <summary>
    /// Locks on the stored object itself. With nothing stored, Monitor.Enter receives null and
    /// throws ArgumentNullException.
    /// </summary>
    [DebuggerStepThrough]
    internal static void EnterStoredObjectLock()
    {
        Monitor.Enter(GetStoredObjectTarget());
    }

    /// <summary>
    /// Must run on the thread that entered the lock, against the same stored object; otherwise
    /// Monitor.Exit throws SynchronizationLockException.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ExitStoredObjectLock()
    {
        Monitor.Exit(GetStoredObjectTarget());
    }

    /// <summary>
    /// Unlike EnterStoredObjectLock, it checks for a stored object first and returns false instead
    /// of throwing. A true result must later be paired with ExitStoredObjectLock or
    /// TryExitStoredObjectLock.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterStoredObjectLock()
    {
        bool entered = false;
        if (HasStoredObject())
        {
            Monitor.Enter(GetStoredObjectTarget());
            entered = true;
        }
        return entered;
    }

    /// <summary>
    /// Returns false without touching any monitor when nothing is stored. A true result means the
    /// lock held on the stored object was released.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitStoredObjectLock()
    {
        bool exited = false;
        if (HasStoredObject())
        {
            Monitor.Exit(GetStoredObjectTarget());
            exited = true;
        }
        return exited;
    }

    /// <summary>
    /// Takes a reference the way EnsureStoredObject does, then reports whether an object is now
    /// stored. The reference is counted even when the result is false.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PrepareStoredObject()
    {
        EnsureStoredObject();
        return HasStoredObject();
    }

    /// <summary>
    /// Performs the same decrement-and-free steps as ReleaseStoredObject.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ReleaseStoredObjectCount()
    {
        fiberRefCount = fiberRefCount - 1;
        if (fiberRefCount == 0)
        {
            FreeStoredObject();
        }
    }

    /// <summary>
    /// Allocates 256 bytes for the module exit list and stores the encoded block as both begin and
    /// end, meaning an empty list. It records 32 slots, which is 256 divided by 8 bytes per
    /// function pointer. It returns 1 on success and 0 when no stored object could be prepared, in
    /// which case nothing is allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;
        if (PrepareStoredObject())
        {
            IntPtr block = Marshal.AllocHGlobal(256);
            moduleExitListBegin = (delegate*<void>*)_encode_pointer(block.ToPointer());
            moduleExitListEnd = moduleExitListBegin;
            moduleExitListSize = 32ul;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Sets up the app-domain exit list the same way as _initatexit_m, but returns 1 even when
    /// PrepareStoredObject fails, leaving the list fields untouched in that case.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (PrepareStoredObject())
        {
            IntPtr block = Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32ul;
        }
        return 1;
    }

    /// <summary>
    /// Uses the module that contains the type c.ThisModule, so tokens resolved through this handle
    /// are looked up in that module's metadata.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(c.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the bits of methodToken as a metadata method token, resolves it in this module, and
    /// returns the method's native entry point. A value that is not a valid method token there
    /// makes ResolveMethodHandle throw.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle module = GetThisModuleHandle();
        RuntimeMethodHandle method = module.ResolveMethodHandle((int)(nint)methodToken);
        IntPtr pointer = method.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }

    /// <summary>
    /// The object's first field is its character buffer pointer, so reading that field yields the
    /// text directly.
    /// </summary>
    internal static unsafe char* GetStringBuffer(ATL.fc* self)
    {
        return *(char**)self;
    }

    internal static unsafe char* PrepareStringBuffer(ATL.fc* self, int nMinBufferLength)
    {
        return PrepareWideWrite(self, nMinBufferLength);
    }

    /// <summary>
    /// Converts both counts from characters to bytes by multiplying by 2. For example, nDestLen 10
    /// and nChars 4 become 20 and 8 bytes. The result of memmove_s is dropped here, unlike in
    /// CopyWideMemoryChecked.
    /// </summary>
    internal static unsafe void CopyWideChars(char* pchDest, ulong nDestLen, char* pchSrc, int nChars)
    {
        memmove_s(pchDest, nDestLen * 2ul, pchSrc, (ulong)nChars * 2ul);
    }

    internal static unsafe void SetStringLength(ATL.fc* self, int nNewLength)
    {
        SetWideLength(self, nNewLength);
    }

    /// <summary>
    /// A null pointer gives 0 without calling wcslen. The cast to int keeps only the low 32 bits of
    /// the length.
    /// </summary>
    internal static unsafe int GetWideStringLength(char* psz)
    {
        if (psz == null)
        {
            return 0;
        }
        return (int)wcslen(psz);
    }

    /// <summary>
    /// Measures the null-terminated source, then forwards to the three-argument overload with that
    /// length. A null source is passed on with length 0.
    /// </summary>
    internal static unsafe void SetStringValue(ATL.fc* self, char* pszSrc)
    {
        SetStringValue(self, pszSrc, GetWideStringLength(pszSrc));
    }

    internal static unsafe ATL.fc* AssignWideString(ATL.fc* self, char* pszSrc)
    {
        SetStringValue(self, pszSrc);
        return self;
    }

    internal static unsafe ATL.dw* AssignWideStringToDw(ATL.dw* self, char* pszSrc)
    {
        AssignWideString((ATL.fc*)self, pszSrc);
        return self;
    }

    /// <summary>
    /// Asks WideCharToMultiByte how much room the whole terminated string needs, then subtracts 1
    /// for the terminator. For example, L"abc" needs 4 bytes and the result is 3. When the
    /// conversion fails, the API returns 0 and the result is -1.
    /// </summary>
    internal static unsafe int GetMultiByteLength(char* pszSource)
    {
        return WideCharToMultiByte(GetCodePage(), 0u, pszSource, -1, null, 0, null, null) - 1;
    }

    internal static unsafe sbyte* PrepareMultiByteBuffer(ATL.ff* self, int nMinBufferLength)
    {
        return PrepareMultiByteWrite(self, nMinBufferLength);
    }

    /// <summary>
    /// Every conversion here passes this one code page value, so text converted in either direction
    /// goes through the same mapping.
    /// </summary>
    internal static uint GetCodePage()
    {
        return 3u;
    }

    /// <summary>
    /// nDestLength is the output size in bytes. When nSrcLength is -1, the terminator is converted
    /// as well and needs room within that size.
    /// </summary>
    internal static unsafe void ConvertWideToMultiByte(sbyte* pszDest, int nDestLength, char* pszSrc, int nSrcLength)
    {
        WideCharToMultiByte(GetCodePage(), 0u, pszSrc, nSrcLength, pszDest, nDestLength, null, null);
    }

    internal static unsafe void SetMultiByteLength(ATL.ff* self, int nNewLength)
    {
        SetMultiByteLengthInternal(self, nNewLength);
    }

    /// <summary>
    /// A null source, an empty source, or a failed measurement (0 or -1) all take the else branch
    /// and empty the target. Otherwise the measured byte length is reserved, the source is
    /// converted into that buffer, and the length is recorded.
    /// </summary>
    internal static unsafe ATL.cx* AssignWideStringToCx(ATL.cx* self, char* pszSrc)
    {
        int length = pszSrc != null ? GetMultiByteLength(pszSrc) : 0;
        if (length > 0)
        {
            sbyte* buffer = PrepareMultiByteBuffer((ATL.ff*)self, length);
            ConvertWideToMultiByte(buffer, length, pszSrc, -1);
            SetMultiByteLength((ATL.ff*)self, length);
        }
        else
        {
            EmptyMultiByte((ATL.ff*)self);
        }
        return self;
    }

    /// <summary>
    /// Throws through ThrowAtlException with the fixed code -2147024882. ThrowOutOfMemoryCode, case
    /// 12 of ThrowForErrorCode and AssignBstrFrom use the same code.
    /// </summary>
    internal static void ThrowOutOfMemory()
    {
        ThrowAtlException(-2147024882);
    }

    /// <summary>
    /// Same character-to-byte doubling as CopyWideChars, but it copies through CopyMemorySafe. Its
    /// return code is dropped as well.
    /// </summary>
    internal static unsafe void CopyWideCharsSafe(char* pchDest, ulong nDestLen, char* pchSrc, int nChars)
    {
        CopyMemorySafe(pchDest, nDestLen * 2ul, pchSrc, (ulong)nChars * 2ul);
    }

    /// <summary>
    /// Stores the character buffer of pData as the object's first field. GetStringData recovers the
    /// header by subtracting 24, so the two round-trip only if the buffer starts 24 bytes after the
    /// header.
    /// </summary>
    internal static unsafe void AttachStringData(ATL.fc* self, ATL.CStringData* pData)
    {
        *(void**)self = GetStringDataBuffer(pData);
    }

    /// <summary>
    /// Takes the source's header, gets a copy or shared reference from CloneStringData, and
    /// attaches it to self. Whatever data self held before is not released here.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.fc* AssignStringFrom(ATL.fc* self, ATL.fc* strSrc)
    {
        ATL.CStringData* sourceData = GetStringData(strSrc);
        ATL.CStringData* copy = CloneStringData(sourceData);
        AttachStringData(self, copy);
        return self;
    }

    [SpecialName]
    internal static unsafe ATL.dw* AssignDwFrom(ATL.dw* self, ATL.dw* strSrc)
    {
        AssignStringFrom((ATL.fc*)self, (ATL.fc*)strSrc);
        return self;
    }

    /// <summary>
    /// The header sits 24 bytes before the character buffer. For example, a buffer at 0x1018 gives
    /// a header at 0x1000.
    /// </summary>
    internal static unsafe ATL.CStringData* GetStringData(ATL.fc* self)
    {
        return (ATL.CStringData*)(*(long*)self - 24L);
    }

    internal static unsafe void ReleaseStringData(ATL.fc* self)
    {
        ReleaseStringDataRef(GetStringData(self));
    }

    internal static unsafe void ReleaseDw(ATL.dw* self)
    {
        ReleaseStringData((ATL.fc*)self);
    }

    /// <summary>
    /// Follows each node's first link field until the next node is flagged nil, and returns the
    /// last real node reached. The starting node must itself be real. For a chain A, B, nil it
    /// returns B.
    /// </summary>
    internal static unsafe std.fh._Node* FindLeftmostNode(std.fh._Node* _Pnode)
    {
        while (*GetNodeIsNil(*GetNodeLink(_Pnode)) == 0)
        {
            _Pnode = *GetNodeLink(_Pnode);
        }
        return _Pnode;
    }

    internal static unsafe std.dl.const_iterator* AdvanceConstIterator(std.dl.const_iterator* self)
    {
        IncrementConstIterator(self);
        return self;
    }

    /// <summary>
    /// Builds an iterator positioned at the node stored in the container's leftmost link, which is
    /// where iteration starts.
    /// </summary>
    internal static unsafe std.dl.iterator* BeginListIterator(std.dl* self, std.dl.iterator* iterator)
    {
        SetListIterator(iterator, *GetLeftmostLink(self), self);
        return iterator;
    }

    /// <summary>
    /// Same walk as FindLeftmostNode, but over GetNodeRightLink; it stops at the last node whose
    /// right link is not nil.
    /// </summary>
    internal static unsafe std.fh._Node* FindRightmostNode(std.fh._Node* _Pnode)
    {
        while (*GetNodeIsNil(*GetNodeRightLink(_Pnode)) == 0)
        {
            _Pnode = *GetNodeRightLink(_Pnode);
        }
        return _Pnode;
    }

    internal static unsafe std.dl.const_iterator* AdvanceConstIteratorBack(std.dl.const_iterator* self)
    {
        DecrementConstIterator(self);
        return self;
    }

    internal static unsafe std.dl.iterator* AdvanceIteratorBack(std.dl.iterator* self)
    {
        AdvanceConstIteratorBack((std.dl.const_iterator*)self);
        return self;
    }

    /// <summary>
    /// Fixed limit equal to ulong.MaxValue divided by 16, rounded down: 18446744073709551615 / 16 =
    /// 1152921504606846975. The self argument is not read.
    /// </summary>
    internal static unsafe ulong GetMaxSize(std.fi* self)
    {
        return 1152921504606846975ul;
    }

    /// <summary>
    /// Passes a null hint to the allocator. Blocks obtained here are given back through FreeNodes.
    /// </summary>
    internal static unsafe std.fh._Node* AllocateNodes(std.fp* self, ulong _Count)
    {
        return AllocateTreeNodes(_Count, null);
    }

    /// <summary>
    /// Placement allocation: returns the supplied address unchanged, so the caller constructs into
    /// memory it already owns. The size is not checked against that memory.
    /// </summary>
    internal static unsafe void* @new(ulong size, void* _Where)
    {
        return _Where;
    }

    internal static unsafe void delete(void* ptr, void* place)
    {
    }

    /// <summary>
    /// Deletes the whole block in one call; the count argument is not read.
    /// </summary>
    internal static unsafe void FreeNodes(std.fp* self, std.fh._Node* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static void ThrowOutOfMemoryCode()
    {
        ThrowAtlException(-2147024882);
    }

    /// <summary>
    /// Byte counts equal character counts for this copy, so unlike the wide copies nothing is
    /// doubled. The result code is dropped.
    /// </summary>
    internal static unsafe void CopyMultiByteSafe(sbyte* pchDest, ulong nDestLen, sbyte* pchSrc, int nChars)
    {
        CopyMemorySafe(pchDest, nDestLen, pchSrc, (ulong)nChars);
    }

    internal static unsafe void AttachMultiByteData(ATL.ff* self, ATL.CStringData* pData)
    {
        *(void**)self = GetStringDataBuffer(pData);
    }

    /// <summary>
    /// Multibyte counterpart of AssignStringFrom: the source header is cloned and attached to self,
    /// and self's earlier data is not released.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.ff* AssignMultiByteFrom(ATL.ff* self, ATL.ff* strSrc)
    {
        ATL.CStringData* sourceData = GetStringDataMb(strSrc);
        ATL.CStringData* copy = CloneStringDataMb(sourceData);
        AttachMultiByteData(self, copy);
        return self;
    }

    [SpecialName]
    internal static unsafe ATL.cx* AssignCxFrom(ATL.cx* self, ATL.cx* strSrc)
    {
        AssignMultiByteFrom((ATL.ff*)self, (ATL.ff*)strSrc);
        return self;
    }

    /// <summary>
    /// Releases the value in place through ReleaseCx, treating the value's storage as that type's
    /// object.
    /// </summary>
    internal static unsafe void ReleaseValue(std.fq* self)
    {
        ReleaseCx((ATL.cx*)self);
    }

    /// <summary>
    /// Casts the wrapper straight to the critical section, so the section must be the wrapper's
    /// first field.
    /// </summary>
    internal static unsafe void EnterAutoSection(CCriticalSectionAuto* self)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    /// <summary>
    /// Stores the section pointer and enters the section only when it is non-null.
    /// ReleaseAutoSectionLock tests the same stored pointer, so a null section makes both steps do
    /// nothing, and a non-null section is entered and left once each.
    /// </summary>
    internal static unsafe ft* InitAutoSectionLock(ft* self, CCriticalSectionAuto* pSection)
    {
        *(CCriticalSectionAuto**)self = pSection;
        if (*(CCriticalSectionAuto**)self != null)
        {
            EnterAutoSection(*(CCriticalSectionAuto**)self);
        }
        return self;
    }

    internal static unsafe void LeaveAutoSection(CCriticalSectionAuto* self)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static unsafe void ReleaseAutoSectionLock(ft* self)
    {
        if (*(CCriticalSectionAuto**)self != null)
        {
            LeaveAutoSection(*(CCriticalSectionAuto**)self);
        }
    }

    /// <summary>
    /// Returns the node's own address as the address of its first link field; the walkers read the
    /// next node through it.
    /// </summary>
    internal static unsafe std.fh._Node** GetNodeLink(std.fh._Node* _Pnode)
    {
        return (std.fh._Node**)_Pnode;
    }

    /// <summary>
    /// Positions the iterator at the lower-bound node for the key, meaning the first node not
    /// ordered before it.
    /// </summary>
    internal static unsafe std.dl.iterator* FindListIterator(std.dl* self, std.dl.iterator* iterator, ATL.cx* _Keyval)
    {
        SetListIterator(iterator, FindLowerBoundNode(self, _Keyval), self);
        return iterator;
    }

    /// <summary>
    /// Checks only for null. nMaxLength is not used, so a string without a terminator is not
    /// detected here.
    /// </summary>
    internal static unsafe int IsNonNullString(sbyte* psz, ulong nMaxLength)
    {
        return psz != null ? 1 : 0;
    }

    /// <summary>
    /// Stores the code in the exception object's first int field, where the thrower expects to find
    /// it.
    /// </summary>
    internal static unsafe ATL.CAtlException* InitAtlException(ATL.CAtlException* self, int hr)
    {
        *(int*)self = hr;
        return self;
    }

    internal static unsafe int CompareMultiByte(sbyte* pszA, sbyte* pszB)
    {
        return CompareMultiByteString((byte*)pszA, (byte*)pszB);
    }

    internal static unsafe sbyte* GetMultiByteData(ATL.ff* self)
    {
        return *(sbyte**)self;
    }

    /// <summary>
    /// A null psz throws with code -2147467259 instead of being compared. Otherwise the method
    /// returns the multibyte comparison of self's text with psz: negative, zero or positive.
    /// </summary>
    internal static unsafe int CompareCxToString(ATL.cx* self, sbyte* psz)
    {
        if (IsNonNullString(psz, 4294967295ul) == 0)
        {
            ThrowAtlException(-2147467259);
        }
        return CompareMultiByte(GetMultiByteData((ATL.ff*)self), psz);
    }

    internal static unsafe sbyte* GetMultiByteDataAlt(ATL.ff* self)
    {
        return *(sbyte**)self;
    }

    /// <summary>
    /// Strict ordering for the keyed containers, reached through CompareLess. For example, "abc"
    /// against "abd" compares negative and gives true, while equal strings give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessThan(ATL.cx* str1, ATL.cx* str2)
    {
        return CompareCxToString(str1, GetMultiByteDataAlt((ATL.ff*)str2)) < 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareLess(std.ds* self, ATL.cx* _Left, ATL.cx* _Right)
    {
        return IsLessThan(_Left, _Right);
    }

    internal static unsafe ATL.cx* GetCxFromValue(std.fq* _Val)
    {
        return (ATL.cx*)_Val;
    }

    /// <summary>
    /// Reinterprets the node's value as starting with its key, so the key pointer is the value
    /// pointer.
    /// </summary>
    internal static unsafe ATL.cx* GetCxFromNode(std.fh._Node* _Pnode)
    {
        return GetCxFromValue(GetNodeValue(_Pnode));
    }

    /// <summary>
    /// Two iterators compare equal when their first 8-byte fields match. Nothing beyond that field
    /// is compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameIterator(std._Iterator_base_aux* self, std._Iterator_base_aux* _Other)
    {
        return *(long*)self == *(long*)_Other;
    }

    /// <summary>
    /// Clears the iterator's first 8-byte field, which IsIteratorValid reads as the valid marker.
    /// Many of the Reset wrappers below come down to this one write.
    /// </summary>
    internal static unsafe std._Iterator_base_aux* ResetIterator(std._Iterator_base_aux* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe std.fw* ResetIteratorFw(std.fw* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.fx* ResetIteratorFx(std.fx* self)
    {
        ResetIteratorFw((std.fw*)self);
        return self;
    }

    /// <summary>
    /// Copies the container's first field into the iterator's first field, which is the field that
    /// IsSameIterator and IsIteratorValid look at.
    /// </summary>
    internal static unsafe void AttachIterator(std._Iterator_base_aux* self, std._Container_base_aux* _Pcont)
    {
        *(long*)self = *(long*)_Pcont;
    }

    internal static unsafe std.dl.iterator* SetListIterator(std.dl.iterator* self, std.fh._Node* _Pnode, std.dl* _Plist)
    {
        InitConstIterator((std.dl.const_iterator*)self, _Pnode, _Plist);
        return self;
    }

    /// <summary>
    /// True once the first field is nonzero, for example after AttachIterator; false after
    /// ResetIterator.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorValid(std._Iterator_base_aux* self)
    {
        return *(long*)self != 0L;
    }

    internal static unsafe std._Container_base_aux* GetContainerBase(std._Aux_cont* self)
    {
        return *(std._Container_base_aux**)self;
    }

    internal static unsafe std.fq* GetListValue(std.dl.iterator* self)
    {
        return GetConstIteratorValue((std.dl.const_iterator*)self);
    }

    internal static unsafe ATL.CStringData* GetStringDataMb(ATL.ff* self)
    {
        return (ATL.CStringData*)(*(long*)self - 24L);
    }

    internal static unsafe void ReleaseStringDataMb(ATL.ff* self)
    {
        ReleaseStringDataRef(GetStringDataMb(self));
    }

    internal static unsafe void ReleaseCx(ATL.cx* self)
    {
        ReleaseStringDataMb((ATL.ff*)self);
    }

    /// <summary>
    /// Tests only the first byte of the cache item; any nonzero value counts as set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCacheItemSet(ExchangeRulesSupport.ADCacheItem* self)
    {
        return *(byte*)self != 0;
    }

    internal static unsafe void ReleaseGh(std.gh* self)
    {
        DestroyGg((std.gg*)self);
    }

    /// <summary>
    /// Forwards the log pointer to AssignGoFrom. AssignGiFromGi reads the pointer out of the
    /// source's first field and takes the same path.
    /// </summary>
    internal static unsafe ATL.gi* AssignGiFromLog(ATL.gi* self, ILogFile* lp)
    {
        AssignGoFrom((ATL.go*)self, lp);
        return self;
    }

    [SpecialName]
    internal static unsafe ATL.gi* AssignGiFromGi(ATL.gi* self, ATL.gi* lp)
    {
        AssignGoFrom((ATL.go*)self, *(ILogFile**)lp);
        return self;
    }

    internal static unsafe std.gj* GetGgValue(std.gg.iterator* self)
    {
        return GetGgConstValue((std.gg.const_iterator*)self);
    }

    internal static unsafe void ReleaseGk(std.gk* self)
    {
        ReleaseGl((std.gl*)self);
    }

    internal static unsafe void ReleaseGl(std.gl* self)
    {
        ReleaseGm((std.gm*)self);
    }

    internal static unsafe void ReleaseGm(std.gm* self)
    {
        ReleaseGn((std.gn*)self);
    }

    internal static unsafe void ReleaseGn(std.gn* self)
    {
        ReleaseGw((std.gw*)self);
    }

    /// <summary>
    /// Converts the multibyte source into self. The length from GetMultiByteToWideLength excludes
    /// the terminator, so "abc" gives 3. A null source, an empty source or a failed measurement (0
    /// or -1) empty the string instead.
    /// </summary>
    internal static unsafe ATL.dw* AssignDwFromSbyte(ATL.dw* self, sbyte* pszSrc)
    {
        int length = pszSrc != null ? GetMultiByteToWideLength(pszSrc) : 0;
        if (length > 0)
        {
            char* buffer = PrepareStringBuffer((ATL.fc*)self, length);
            ConvertMultiByteToWide(buffer, length, pszSrc, -1);
            SetStringLength((ATL.fc*)self, length);
        }
        else
        {
            EmptyWideString((ATL.fc*)self);
        }
        return self;
    }

    /// <summary>
    /// Adds a reference to the new object before releasing the old one. If the same object is
    /// passed again (lp == *pp), it stays alive, whereas releasing first could drop its last
    /// reference before it is stored. A null on either side skips that side's call. The new pointer
    /// is returned.
    /// </summary>
    internal static unsafe AD.CUserAdData* SwapUserAdData(dv* self, AD.CUserAdData** pp, AD.CUserAdData* lp)
    {
        if (lp != null)
        {
            AddRefObject((fy*)lp);
        }
        if (*pp != null)
        {
            ReleaseObject((fy*)*pp);
        }
        *pp = lp;
        return lp;
    }

    internal static unsafe ATL.dw* GetDwFromNode(std.gm._Node* _Pnode)
    {
        return GetDwFromGj(GetGmNodeValue(_Pnode));
    }

    /// <summary>
    /// Positions the iterator at the lower-bound node for the key, as FindListIterator does for its
    /// container.
    /// </summary>
    internal static unsafe std.gg.iterator* FindGgIterator(std.gg* self, std.gg.iterator* iterator, ATL.dw* _Keyval)
    {
        SetGgIterator(iterator, FindGgLowerBound(self, _Keyval), self);
        return iterator;
    }

    internal static unsafe std.gp* IdentityGp(std.gp* self)
    {
        return self;
    }

    internal static unsafe std.gg.iterator* SetGgIterator(std.gg.iterator* self, std.gm._Node* _Pnode, std.gg* _Plist)
    {
        InitGgConstIterator((std.gg.const_iterator*)self, _Pnode, _Plist);
        return self;
    }

    internal static unsafe std.gm._Node** GetGmNodeLink(std.gm._Node* _Pnode)
    {
        return (std.gm._Node**)_Pnode;
    }

    internal static unsafe std.gg.iterator* BeginGgIterator(std.gg* self, std.gg.iterator* iterator)
    {
        SetGgIterator(iterator, *GetGgLeftmostLink(self), self);
        return iterator;
    }

    internal static unsafe ATL.dw* GetDwFromGj(std.gj* _Val)
    {
        return (ATL.dw*)_Val;
    }

    [SpecialName]
    internal static unsafe std.gp* AssignGp(std.gp* self, std.gp* other)
    {
        return self;
    }

    internal static unsafe void FreeGmNodes(std.gy* self, std.gm._Node* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void ReleaseGmPointer(std.gz* self, std.gm._Node** _Ptr)
    {
        ReleaseGmNodePointer(_Ptr);
    }

    internal static unsafe std.gg.const_iterator* AdvanceGgConstIterator(std.gg.const_iterator* self)
    {
        IncrementGgConstIterator(self);
        return self;
    }

    internal static unsafe std.gg.const_iterator* AdvanceGgConstIteratorBack(std.gg.const_iterator* self)
    {
        DecrementGgConstIterator(self);
        return self;
    }

    internal static unsafe std.ha* ResetHa(std.ha* self)
    {
        ResetHb((std.hb*)self);
        return self;
    }

    internal static unsafe std.hb* ResetHb(std.hb* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.gg.iterator* AdvanceGgIteratorBack(std.gg.iterator* self)
    {
        AdvanceGgConstIteratorBack((std.gg.const_iterator*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualGg(std.gg.const_iterator* self, std.gg.const_iterator* _Right)
    {
        return !IsEqualGg(self, _Right);
    }

    /// <summary>
    /// Follows right links until the next node is flagged nil and returns the last real node
    /// reached.
    /// </summary>
    internal static unsafe std.gm._Node* FindGmLeftmost(std.gm._Node* _Pnode)
    {
        while (*GetGmNodeIsNil(*GetGmRightLink(_Pnode)) == 0)
        {
            _Pnode = *GetGmRightLink(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// Follows first links until the next node is flagged nil and returns the last real node
    /// reached. The starting node must be real.
    /// </summary>
    internal static unsafe std.gm._Node* FindGmRightmost(std.gm._Node* _Pnode)
    {
        while (*GetGmNodeIsNil(*GetGmNodeLink(_Pnode)) == 0)
        {
            _Pnode = *GetGmNodeLink(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// Fixed limit equal to ulong.MaxValue divided by 40, rounded down: 461168601842738790. The
    /// self argument is not read.
    /// </summary>
    internal static unsafe ulong GetGpMaxSize(std.gp* self)
    {
        return 461168601842738790ul;
    }

    internal static unsafe std.gm._Node* AllocateGmNodes(std.gy* self, ulong _Count)
    {
        return AllocateGmNodesInternal(_Count, null);
    }

    /// <summary>
    /// Destroys the node's contents in place with flags 0, so the memory itself stays with the
    /// allocator.
    /// </summary>
    internal static unsafe void FreeGmNode(std.gy* self, std.gm._Node* _Ptr)
    {
        FreeGmNodeValue(_Ptr);
    }

    internal static unsafe void AssignGmPointer(std.gz* self, std.gm._Node** _Ptr, std.gm._Node** _Val)
    {
        CopyGmNodePointer(_Ptr, _Val);
    }

    /// <summary>
    /// Does nothing; a stored node pointer needs no cleanup.
    /// </summary>
    internal static unsafe void ReleaseGmNodePointer(std.gm._Node** _Ptr)
    {
    }

    internal static unsafe std.gz* ConvertGz(std.gz* self, std.gp* other)
    {
        return self;
    }

    internal static unsafe std.gy* ConvertGy(std.gy* self, std.gp* other)
    {
        return self;
    }

    internal static unsafe void FreeGmNodeValue(std.gm._Node* _Ptr)
    {
        DestroyGmNode(_Ptr, 0u);
    }

    internal static unsafe void CopyGmNodePointer(std.gm._Node** _Ptr, std.gm._Node** _Val)
    {
        std.gm._Node** slot = (std.gm._Node**)@new(8ul, _Ptr);
        if (slot != null)
        {
            *slot = *_Val;
        }
    }

    internal static unsafe std.hc* ConvertHc(std.hc* self, std.gp* other)
    {
        return self;
    }

    /// <summary>
    /// Same flags rule as FreeFacetNode: the node's value is destroyed, and the memory is deleted
    /// only when bit 0 is set.
    /// </summary>
    internal static unsafe void* DestroyGmNode(std.gm._Node* node, uint flags)
    {
        DestroyGmNodeValue(node);
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return node;
    }

    internal static unsafe std._Aux_cont* AttachAuxContainer(std._Aux_cont* self, std._Container_base_aux* _Pcont)
    {
        *(std._Container_base_aux**)self = _Pcont;
        return self;
    }

    internal static unsafe std._Aux_cont* AllocateAuxCont(std.hc* self, ulong _Count)
    {
        return AllocateAuxContInternal(_Count, null);
    }

    internal static unsafe std._Container_base_aux* IdentityContainerBase(std._Container_base_aux* self)
    {
        return self;
    }

    /// <summary>
    /// Exchanges two bytes through a temporary. When both pointers name the same byte, nothing is
    /// written.
    /// </summary>
    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        if (_Left != _Right)
        {
            sbyte value = *_Left;
            *_Left = *_Right;
            *_Right = value;
        }
    }

    internal static unsafe void FreeAuxCont(std.hc* self, std._Aux_cont* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void ReleaseContainerBase(std._Container_base_aux* self)
    {
    }

    /// <summary>
    /// nDestLength counts wide characters. With nSrcLength -1, the terminator is converted too and
    /// needs a slot.
    /// </summary>
    internal static unsafe void ConvertMultiByteToWide(char* pszDest, int nDestLength, sbyte* pszSrc, int nSrcLength)
    {
        MultiByteToWideChar(GetCodePage(), 0u, pszSrc, nSrcLength, pszDest, nDestLength);
    }

    /// <summary>
    /// With -1 the count includes the terminator, so 1 is subtracted: "abc" gives 3. A failed
    /// conversion returns 0, giving -1.
    /// </summary>
    internal static unsafe int GetMultiByteToWideLength(sbyte* pszSrc)
    {
        return MultiByteToWideChar(GetCodePage(), 0u, pszSrc, -1, null, 0) - 1;
    }

    /// <summary>
    /// Checks only for null; nMaxLength is not used.
    /// </summary>
    internal static unsafe int IsNonNullWideString(char* psz, ulong nMaxLength)
    {
        return psz != null ? 1 : 0;
    }

    internal static unsafe int CompareWideNoCase(char* pszA, char* pszB)
    {
        return CompareWideStringNoCase(pszA, pszB);
    }

    /// <summary>
    /// A null psz throws with code -2147467259. Otherwise the method returns a case-insensitive
    /// comparison of self's buffer with psz.
    /// </summary>
    internal static unsafe int CompareDwToWide(ATL.dw* self, char* psz)
    {
        if (IsNonNullWideString(psz, 2147483647ul) == 0)
        {
            ThrowAtlException(-2147467259);
        }
        return CompareWideNoCase(GetStringBuffer((ATL.fc*)self), psz);
    }

    /// <summary>
    /// Greater-than predicate for descending order. For example, "Abc" against "abb" compares
    /// positive and gives true, while "ABC" against "abc" compares 0 and gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGreaterNoCase(STLPred.BinStrNoCaseGreaterW* self, ATL.dw* str1, ATL.dw* str2)
    {
        return CompareDwToWide(str1, GetWideStringData((ATL.fc*)str2)) > 0;
    }

    /// <summary>
    /// Looks up the module that holds string nID, using language 0.
    /// </summary>
    internal static unsafe HINSTANCE__* LoadStringModule(uint nID)
    {
        return GetResourceInstanceFor(nID, 0);
    }

    /// <summary>
    /// Returns nLength unchanged; pszSrc is not read.
    /// </summary>
    internal static unsafe int GetLengthOrDefault(char* pszSrc, int nLength)
    {
        return nLength;
    }

    /// <summary>
    /// Calls wcslen without a null check, unlike GetWideStringLength.
    /// </summary>
    internal static unsafe int GetWideLength(char* pszSrc)
    {
        return (int)wcslen(pszSrc);
    }

    /// <summary>
    /// Maps a CRT error code to an exception. Codes 0 and 80 return normally; 12 throws
    /// -2147024882; 22 and 34 throw -2147024809; any other value throws -2147467259. When the
    /// method returns, it returns the input code, so 80 reaches the caller as it is.
    /// </summary>
    internal static int ThrowForErrorCode(int nError)
    {
        switch (nError)
        {
            case 0:
            case 80:
                break;
            case 12:
                ThrowAtlException(-2147024882);
                break;
            case 22:
            case 34:
                ThrowAtlException(-2147024809);
                break;
            default:
                ThrowAtlException(-2147467259);
                break;
        }
        return nError;
    }

    /// <summary>
    /// Doubles both counts from characters to bytes and returns the copy's error code unchanged.
    /// </summary>
    internal static unsafe int CopyWideMemorySafe(char* _S1, ulong _N1, char* _S2, ulong _N)
    {
        return CopyMemorySafe(_S1, _N1 * 2ul, _S2, _N * 2ul);
    }

    /// <summary>
    /// Turns the copy's error code into an exception through ThrowForErrorCode, so callers need no
    /// check of their own.
    /// </summary>
    internal static unsafe void CopyWideMemoryChecked(char* _S1, ulong _N1, char* _S2, ulong _N)
    {
        ThrowForErrorCode(CopyWideMemorySafe(_S1, _N1, _S2, _N));
    }

    /// <summary>
    /// An nSrcLength of -1 means measure the source and add 1 so the terminator is copied too;
    /// "abc" copies 4 characters. Both counts here are in characters, and CopyWideMemorySafe
    /// doubles them into bytes.
    /// </summary>
    internal static unsafe void CopyWideStringChecked(char* pszDest, int nDestLength, char* pszSrc, int nSrcLength)
    {
        if (nSrcLength == -1)
        {
            nSrcLength = GetWideLength(pszSrc) + 1;
        }
        CopyWideMemoryChecked(pszDest, (ulong)nDestLength, pszSrc, (ulong)nSrcLength);
    }

    /// <summary>
    /// Returns 0 when no module holds the ID. Otherwise the three-argument overload loads the
    /// string from the module found.
    /// </summary>
    internal static unsafe int LoadStringResource(ATL.dw* self, uint nID)
    {
        HINSTANCE__* instance = LoadStringModule(nID);
        if (instance == null)
        {
            return 0;
        }
        return LoadStringResource(self, instance, nID);
    }

    /// <summary>
    /// The span is a single 64-bit value at offset 0; SetTimeSpanTicks writes the same field.
    /// </summary>
    internal static unsafe long GetTimeSpanTicks(ATL.CTimeSpan* self)
    {
        return *(long*)self;
    }

    internal static unsafe ATL.CTimeSpan* SetTimeSpanTicks(ATL.CTimeSpan* self, long time)
    {
        *(long*)self = time;
        return self;
    }

    internal static unsafe void ReleaseGiStorage(ATL.gi* self)
    {
        ReleaseGoStorage((ATL.go*)self);
    }

    internal static unsafe char* GetWideStringData(ATL.fc* self)
    {
        return *(char**)self;
    }

    /// <summary>
    /// String resources are grouped in blocks of 16 IDs, so the block name is (id &gt;&gt; 4) + 1,
    /// passed as an integer resource name. For example, id 35 gives 35 &gt;&gt; 4 = 2, so block 3.
    /// The type 6 is likewise an integer cast to a pointer. When no such block exists the method
    /// returns null; otherwise GetStringResourceImage finds id inside the block.
    /// </summary>
    internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* FindStringResourceLanguage(HINSTANCE__* hInstance, uint id, ushort wLanguage)
    {
        HRSRC__* resource = FindResourceExA(hInstance, (sbyte*)6, (sbyte*)(ulong)(ushort)((id >> 4) + 1u), wLanguage);
        if (resource == null)
        {
            return null;
        }
        return GetStringResourceImage(hInstance, resource, id);
    }

    internal static unsafe HINSTANCE__* GetResourceModule(uint nID)
    {
        return GetResourceInstanceFor(nID, 0);
    }

    /// <summary>
    /// Same block computation as FindStringResourceLanguage, but with FindResourceA, which takes
    /// the name before the type; so here the block number comes before 6. No language is given.
    /// </summary>
    internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* FindStringResource(HINSTANCE__* hInstance, uint id)
    {
        HRSRC__* resource = FindResourceA(hInstance, (sbyte*)(ulong)(ushort)((id >> 4) + 1u), (sbyte*)6);
        if (resource == null)
        {
            return null;
        }
        return GetStringResourceImage(hInstance, resource, id);
    }

    /// <summary>
    /// Unlike GetMultiByteLength, it returns the API's count as it is. With nLength -1 that count
    /// includes the terminator; with an explicit length it does not.
    /// </summary>
    internal static unsafe int GetWideToMultiByteLength(char* pszSource, int nLength)
    {
        return WideCharToMultiByte(GetCodePage(), 0u, pszSource, nLength, null, 0, null, null);
    }

    /// <summary>
    /// Returns 0 when no module holds the ID, and otherwise loads the string through the
    /// three-argument overload.
    /// </summary>
    internal static unsafe int LoadStringIntoCx(ATL.cx* self, uint nID)
    {
        HINSTANCE__* instance = GetResourceModule(nID);
        if (instance == null)
        {
            return 0;
        }
        return LoadStringIntoCx(self, instance, nID);
    }

    /// <summary>
    /// Sets self up with the default string manager before any text is assigned.
    /// </summary>
    internal static unsafe ATL.cx* AssignCxFromStringResource(ATL.cx* self)
    {
        AssignMultiByteFrom((ATL.ff*)self, GetDefaultStringManager());
        return self;
    }

    internal static unsafe int CountFormatLength(sbyte* pszFormat, sbyte* args)
    {
        return _vscprintf(pszFormat, args);
    }

    internal static unsafe int FormatIntoBuffer(sbyte* pszBuffer, ulong nlength, sbyte* pszFormat, sbyte* args)
    {
        return vsprintf_s(pszBuffer, nlength, pszFormat, args);
    }

    /// <summary>
    /// A null format throws -2147024809 before anything is measured. The buffer is reserved for
    /// exactly the formatted length, and vsprintf_s is told it has length + 1 bytes so the
    /// terminator fits. For example, "%d" with 42 measures 2, and 3 bytes are allowed.
    /// </summary>
    internal static unsafe void FormatIntoCx(ATL.cx* self, sbyte* pszFormat, sbyte* args)
    {
        if (pszFormat == null)
        {
            ThrowAtlException(-2147024809);
        }
        int length = CountFormatLength(pszFormat, args);
        sbyte* buffer = PrepareMultiByteBuffer((ATL.ff*)self, length);
        FormatIntoBuffer(buffer, (ulong)(length + 1), pszFormat, args);
        SetMultiByteLength((ATL.ff*)self, length);
    }

    internal static unsafe void ReleaseRegKey(ATL.CRegKey* self)
    {
        CloseRegKey(self);
    }

    /// <summary>
    /// A section must be deleted only after its last LeaveAutoSection. InitializeAutoSection must
    /// run before the first EnterAutoSection.
    /// </summary>
    internal static unsafe void DeleteAutoSection(CCriticalSectionAuto* self)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static unsafe CCriticalSectionAuto* InitializeAutoSection(CCriticalSectionAuto* self)
    {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return self;
    }

    /// <summary>
    /// Stores the current calendar time from _time64, which SetTime writes as the object's single
    /// 64-bit field.
    /// </summary>
    internal static unsafe ATL.CTime* SetCurrentTime(ATL.CTime* self)
    {
        SetTime(self, _time64(null));
        return self;
    }

    internal static unsafe ATL.CTime* SetTime(ATL.CTime* self, long time)
    {
        *(long*)self = time;
        return self;
    }

    /// <summary>
    /// Passes the group pointer held in lp's first field to SetHuGroup.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.hp* AssignHpFrom(ATL.hp* self, ATL.hp* lp)
    {
        SetHuGroup((ATL.hu*)self, *(IADsGroup**)lp);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullHq(ATL.hq* self)
    {
        return *(long*)self == 0L;
    }

    internal static unsafe void ReleaseHs(ATL.hs* self)
    {
        ReleaseHt((ATL.ht*)self);
    }

    /// <summary>
    /// Assigns lp's group pointer into self only when it differs from the one self already holds,
    /// and returns the result of that assignment. When they are the same, self is left untouched
    /// and its current pointer is returned, which skips a needless release and re-add.
    /// </summary>
    internal static unsafe IADsGroup* SelectGroupInterface(ATL.hp* self, ATL.hp* lp)
    {
        if (IsDifferentGroup((ATL.hq*)self, GetGroupInterface((ATL.hq*)lp)))
        {
            return (IADsGroup*)AssignComPointer((IUnknown**)self, *(IUnknown**)lp);
        }
        return GetGroupInterface((ATL.hq*)self);
    }

    internal static unsafe ATL.hs* ResetHs(ATL.hs* self)
    {
        ClearHt((ATL.ht*)self);
        return self;
    }

    internal static unsafe IADs** GetIAdsArray(ATL.ht* self)
    {
        return (IADs**)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullHt(ATL.ht* self)
    {
        return *(long*)self == 0L;
    }

    internal static unsafe IADsGroup* GetGroupInterface(ATL.hq* self)
    {
        return *(IADsGroup**)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDifferentGroup(ATL.hq* self, IADsGroup* pT)
    {
        return !IsEqualGroup(self, pT);
    }

    /// <summary>
    /// ClearHt and ClearHq zero the first 8-byte field, which IsNullHt and IsNullHq test.
    /// </summary>
    internal static unsafe ATL.ht* ClearHt(ATL.ht* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe ATL.hq* ClearHq(ATL.hq* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe ATL.hu* ClearHu(ATL.hu* self)
    {
        ClearHq((ATL.hq*)self);
        return self;
    }

    internal static unsafe ATL.hu* SetHuGroup(ATL.hu* self, IADsGroup* lp)
    {
        SetHqGroup((ATL.hq*)self, lp);
        return self;
    }

    /// <summary>
    /// Empty means a stored length of 0, not a null buffer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmptyMultiByte(ATL.ff* self)
    {
        return GetMultiByteLengthOf(self) == 0;
    }

    internal static unsafe sbyte* FindLastChar(sbyte* psz, sbyte ch)
    {
        return (sbyte*)FindLastMultiByteChar((byte*)psz, (byte)ch);
    }

    /// <summary>
    /// Finds the last occurrence of ch and returns its byte offset, or -1 when ch is absent. For
    /// example, "a.b.c" with '.' returns 3.
    /// </summary>
    internal static unsafe int FindCharIndex(ATL.cx* self, sbyte ch)
    {
        sbyte* found = FindLastChar(GetMultiByteData((ATL.ff*)self), ch);
        if (found == null)
        {
            return -1;
        }
        return (int)(found - GetMultiByteData((ATL.ff*)self));
    }

    /// <summary>
    /// Does nothing when self and the source already share one header. If self's data is locked, or
    /// the first 8-byte fields of the two headers differ, the characters are copied into self.
    /// Otherwise self releases its own header and takes a reference to the source's through
    /// CloneStringDataMb.
    /// </summary>
    internal static unsafe ATL.ff* AssignMultiByteIfDifferent(ATL.ff* self, ATL.ff* strSrc)
    {
        ATL.CStringData* sourceData = GetStringDataMb(strSrc);
        ATL.CStringData* ownData = GetStringDataMb(self);
        if (sourceData != ownData)
        {
            if (IsStringDataLocked(ownData) || *(long*)sourceData != *(long*)ownData)
            {
                AssignMultiByteString(self, GetMultiByteData(strSrc), GetMultiByteLengthOf(strSrc));
            }
            else
            {
                ATL.CStringData* copy = CloneStringDataMb(sourceData);
                ReleaseStringDataRef(ownData);
                AttachMultiByteData(self, copy);
            }
        }
        return self;
    }

    internal static unsafe ATL.cx* AssignCxIfDifferent(ATL.cx* self, ATL.cx* strSrc)
    {
        AssignMultiByteIfDifferent((ATL.ff*)self, (ATL.ff*)strSrc);
        return self;
    }

    /// <summary>
    /// Tests int.MaxValue - tLeft &lt; tRight before adding, so the sum is written only when it
    /// fits. For example, tLeft 2147483640 with tRight 10 leaves room 7, which is less than 10, so
    /// the method returns -2147024809 and leaves *ptResult untouched. tLeft 5 with tRight 10 stores
    /// 15 and returns 0.
    /// </summary>
    internal static unsafe int AddIntChecked(int* ptResult, int tLeft, int tRight)
    {
        if (int.MaxValue - tLeft < tRight)
        {
            return -2147024809;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    internal static unsafe ATL.cx* AssignCxWithManager(ATL.cx* self, sbyte* pch, int nLength, ATL.IAtlStringMgr* pStringMgr)
    {
        AssignMultiByteFrom((ATL.ff*)self, pch, nLength, pStringMgr);
        return self;
    }

    internal static unsafe void CopyMultiByteMoveSafe(sbyte* pchDest, ulong nDestLen, sbyte* pchSrc, int nChars)
    {
        memmove_s(pchDest, nDestLen, pchSrc, (ulong)nChars);
    }

    /// <summary>
    /// Null gives 0 rather than reaching strlen.
    /// </summary>
    internal static unsafe int GetMultiByteStringLength(sbyte* psz)
    {
        if (psz == null)
        {
            return 0;
        }
        return (int)strlen(psz);
    }

    /// <summary>
    /// Measures the null-terminated source and forwards to the three-argument overload; a null
    /// source goes on with length 0.
    /// </summary>
    internal static unsafe void AssignMultiByteString(ATL.ff* self, sbyte* pszSrc)
    {
        AssignMultiByteString(self, pszSrc, GetMultiByteStringLength(pszSrc));
    }

    internal static unsafe ATL.ff* AssignMultiByteStringCopy(ATL.ff* self, sbyte* pszSrc)
    {
        AssignMultiByteString(self, pszSrc);
        return self;
    }

    internal static unsafe ATL.cx* AssignCxFromMultiByte(ATL.cx* self, sbyte* pszSrc)
    {
        AssignMultiByteStringCopy((ATL.ff*)self, pszSrc);
        return self;
    }

    internal static unsafe void ReleaseHu(ATL.hu* self)
    {
        ReleaseHq((ATL.hq*)self);
    }

    internal static unsafe void ReleaseHp(ATL.hp* self)
    {
        ReleaseHu((ATL.hu*)self);
    }

    /// <summary>
    /// Joins two strings with a separator only when both have content. For example, ("a", "b", ",
    /// ") gives "a, b"; ("", "b", ", ") gives "b"; ("a", "", ", ") gives "a". A null
    /// strAppendedText throws NullReferenceException at the Length check.
    /// </summary>
    internal static string AppendWithSeparator(string strExistingText, string strAppendedText, string strSeparator)
    {
        if (strAppendedText.Length < 1)
        {
            return strExistingText;
        }
        if (strExistingText.Length > 0)
        {
            strExistingText = string.Concat(strExistingText, strSeparator);
        }
        strExistingText = string.Concat(strExistingText, strAppendedText);
        return strExistingText;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualIb(std.ib* self, std.ib* _Right)
    {
        return !IsEqualIb(self, _Right);
    }

    internal static unsafe void ReleaseIm(std.im* self)
    {
        ReleaseIo((std.io*)self);
    }

    internal static unsafe std.ig* IdentityIg(std.ig* self)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.ig* AssignIg(std.ig* self, std.ig* other)
    {
        return self;
    }

    /// <summary>
    /// Builds the iterator at _Ptr, tied to the given container base.
    /// </summary>
    internal static unsafe std.ie* ConstructPropertyNameIterator(std.ie* self, AD.C2ADPropertyName* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitIbIterator((std.ib*)self, _Ptr, _Pvector);
        return self;
    }

    /// <summary>
    /// Deletes the whole block in one call; the count argument is not read.
    /// </summary>
    internal static unsafe void FreePropertyNames(std.ig* self, AD.C2ADPropertyName* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe AD.C2ADPropertyName* AllocatePropertyNames(std.ig* self, ulong _Count)
    {
        return AllocatePropertyNamesInternal(_Count, null);
    }

    internal static unsafe std.ip* ResetIp(std.ip* self)
    {
        ResetIq((std.iq*)self);
        return self;
    }

    internal static unsafe std.iq* ResetIq(std.iq* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    /// <summary>
    /// Fixed limit equal to ulong.MaxValue divided by 32, rounded down: 576460752303423487.
    /// </summary>
    internal static unsafe ulong GetPropertyNameMaxSize(std.ig* self)
    {
        return 576460752303423487ul;
    }

    internal static unsafe std.ir* AssignIrContainer(std.ir* self, std.ic* _Cont)
    {
        SetIrContainer(self, _Cont);
        return self;
    }

    internal static unsafe std.hc* ConvertHcIg(std.hc* self, std.ig* other)
    {
        return self;
    }

    internal static unsafe std.it.iterator* BeginItIterator(std.it* self, std.it.iterator* iterator)
    {
        SetItIterator(iterator, *GetItLeftmostLink(self), self);
        return iterator;
    }

    /// <summary>
    /// Stores the target container in the first field; AppendPropertyName reads it back from there.
    /// </summary>
    internal static unsafe std.ir* SetIrContainer(std.ir* self, std.ic* _Cont)
    {
        *(std.ic**)self = _Cont;
        return self;
    }

    /// <summary>
    /// Inserter step: pushes the value onto the container held in the first field and returns self,
    /// so repeated assignments through it append in order.
    /// </summary>
    internal static unsafe std.ir* AppendPropertyName(std.ir* self, AD.C2ADPropertyName* _Val)
    {
        PushBackPropertyName(*(std.ic**)self, _Val);
        return self;
    }

    internal static unsafe std.ir* IdentityIr(std.ir* self)
    {
        return self;
    }

    internal static unsafe std.it.const_iterator* AdvanceItConstIterator(std.it.const_iterator* self)
    {
        IncrementItConstIterator(self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualItConst(std.it.const_iterator* self, std.it.const_iterator* _Right)
    {
        return !IsEqualItConst(self, _Right);
    }

    internal static unsafe std.it.iterator* SetItIterator(std.it.iterator* self, std.iu._Node* _Pnode, std.it* _Plist)
    {
        InitItConstIterator((std.it.const_iterator*)self, _Pnode, _Plist);
        return self;
    }

    internal static unsafe std.iu._Node** GetIuNodeLink(std.iu._Node* _Pnode)
    {
        return (std.iu._Node**)_Pnode;
    }

    internal static unsafe std.iu._Node* FindIuLeftmost(std.iu._Node* _Pnode)
    {
        while (*GetIuNodeIsNil(*GetIuNodeLink(_Pnode)) == 0)
        {
            _Pnode = *GetIuNodeLink(_Pnode);
        }
        return _Pnode;
    }

    internal static unsafe std.iv* ResetIv(std.iv* self)
    {
        ResetIw((std.iw*)self);
        return self;
    }

    internal static unsafe std.iw* ResetIw(std.iw* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.ie* AdvancePropertyNameIterator(std.ie* self, long _Off)
    {
        AdvanceIbIterator((std.ib*)self, _Off);
        return self;
    }

    /// <summary>
    /// Tag helpers like this one return a default tag value; their arguments only choose an
    /// overload and are never read.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerIteratorTag(AD.C2ADPropertyName** first, AD.C2ADPropertyName** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe void DestroyPropertyName(std.ig* self, AD.C2ADPropertyName* _Ptr)
    {
        FreePropertyName(_Ptr);
    }

    internal static unsafe AD.C2ADPropertyName* GetPropertyNamePointer(AD.C2ADPropertyName** _It)
    {
        return GetPropertyNamePointerUnchecked(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    internal static unsafe std.random_access_iterator_tag* GetRandomAccessTag(std.random_access_iterator_tag* self, AD.C2ADPropertyName** first, AD.C2ADPropertyName** last)
    {
        return self;
    }

    internal static unsafe std._Undefined_move_tag GetUndefinedMoveTag(AD.C2ADPropertyName** iterator)
    {
        return default(std._Undefined_move_tag);
    }

    internal static unsafe void ConstructPropertyName(std.ig* self, AD.C2ADPropertyName* _Ptr, AD.C2ADPropertyName* _Val)
    {
        ConstructPropertyNameAt(_Ptr, _Val);
    }

    /// <summary>
    /// The two tag arguments only choose this overload; the move itself happens in
    /// MovePropertyNamesInternal.
    /// </summary>
    internal static unsafe AD.C2ADPropertyName* MovePropertyNames(AD.C2ADPropertyName* _First, AD.C2ADPropertyName* _Last, AD.C2ADPropertyName* _Dest, std.ig* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
    {
        return MovePropertyNamesInternal(_First, _Last, _Dest, _Al);
    }

    internal static unsafe AD.C2ADPropertyName* GetPropertyNamePointerUnchecked(AD.C2ADPropertyName** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        return *_It;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualIx(std.ix* self, std.ix* _Right)
    {
        return !IsEqualIx(self, _Right);
    }

    internal static unsafe void ReleaseJg(std.jg* self)
    {
        ReleaseJh((std.jh*)self);
    }

    internal static unsafe std.jd* IdentityJd(std.jd* self)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.jd* AssignJd(std.jd* self, std.jd* other)
    {
        return self;
    }

    internal static unsafe std.ja* ConstructValueIterator(std.ja* self, std.iy* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitIxIterator((std.ix*)self, _Ptr, _Pvector);
        return self;
    }

    internal static unsafe void FreeValues(std.jd* self, std.iy* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe std.iy* AllocateValues(std.jd* self, ulong _Count)
    {
        return AllocateValuesInternal(_Count, null);
    }

    /// <summary>
    /// Takes no action on either argument.
    /// </summary>
    internal static unsafe void ConvertAdValue(AD.C2ADValue* p, ExchangeRulesSupport.CADQueryResultsetConverter exec)
    {
    }

    internal static unsafe std.jk* ResetJk(std.jk* self)
    {
        ResetJl((std.jl*)self);
        return self;
    }

    internal static unsafe std.jl* ResetJl(std.jl* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    /// <summary>
    /// Fixed limit equal to ulong.MaxValue divided by 24, rounded down: 768614336404564650.
    /// </summary>
    internal static unsafe ulong GetValueMaxSize(std.jd* self)
    {
        return 768614336404564650ul;
    }

    internal static unsafe std.jm* AssignJmContainer(std.jm* self, std.iz* _Cont)
    {
        SetJmContainer(self, _Cont);
        return self;
    }

    internal static unsafe std.hc* ConvertHcJd(std.hc* self, std.jd* other)
    {
        return self;
    }

    internal static unsafe std.jn.iterator* BeginJnIterator(std.jn* self, std.jn.iterator* iterator)
    {
        SetJnIterator(iterator, *GetJnLeftmostLink(self), self);
        return iterator;
    }

    internal static unsafe std.jm* SetJmContainer(std.jm* self, std.iz* _Cont)
    {
        *(std.iz**)self = _Cont;
        return self;
    }

    /// <summary>
    /// Pushes the value onto the container held in the first field, which SetJmContainer wrote.
    /// </summary>
    internal static unsafe std.jm* AppendValue(std.jm* self, std.iy* _Val)
    {
        PushBackValue(*(std.iz**)self, _Val);
        return self;
    }

    internal static unsafe std.jm* IdentityJm(std.jm* self)
    {
        return self;
    }

    internal static unsafe std.jo* GetJnValue(std.jn.iterator* self)
    {
        return GetJnConstValue((std.jn.const_iterator*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualJnConst(std.jn.const_iterator* self, std.jn.const_iterator* _Right)
    {
        return !IsEqualJnConst(self, _Right);
    }

    internal static unsafe std.jn.iterator* SetJnIterator(std.jn.iterator* self, std.jp._Node* _Pnode, std.jn* _Plist)
    {
        InitJnConstIterator((std.jn.const_iterator*)self, _Pnode, _Plist);
        return self;
    }

    /// <summary>
    /// Moves the iterator one element forward through its const view and returns it.
    /// </summary>
    internal static unsafe std.jn.iterator* AdvanceJnIterator(std.jn.iterator* self)
    {
        AdvanceJnConstIterator((std.jn.const_iterator*)self);
        return self;
    }

    internal static unsafe std.jp._Node** GetJpNodeLink(std.jp._Node* _Pnode)
    {
        return (std.jp._Node**)_Pnode;
    }

    internal static unsafe std.jn.const_iterator* AdvanceJnConstIterator(std.jn.const_iterator* self)
    {
        IncrementJnConstIterator(self);
        return self;
    }

    internal static unsafe std.jq* ResetJq(std.jq* self)
    {
        ResetJr((std.jr*)self);
        return self;
    }

    internal static unsafe std.jr* ResetJr(std.jr* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    /// <summary>
    /// Follows first links until the next node is flagged nil and returns the last real node
    /// reached.
    /// </summary>
    internal static unsafe std.jp._Node* FindJpLeftmost(std.jp._Node* _Pnode)
    {
        while (*GetJpNodeIsNil(*GetJpNodeLink(_Pnode)) == 0)
        {
            _Pnode = *GetJpNodeLink(_Pnode);
        }
        return _Pnode;
    }

    internal static unsafe std.ja* AdvanceValueIterator(std.ja* self, long _Off)
    {
        AdvanceIxIterator((std.ix*)self, _Off);
        return self;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetValuePointerTag(std.iy** first, std.iy** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe void DestroyValue(std.jd* self, std.iy* _Ptr)
    {
        FreeValue(_Ptr);
    }

    internal static unsafe std.iy* GetValuePointer(std.iy** _It)
    {
        return GetValuePointerUnchecked(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    internal static unsafe std.random_access_iterator_tag* GetValueRandomAccessTag(std.random_access_iterator_tag* self, std.iy** first, std.iy** last)
    {
        return self;
    }

    internal static unsafe std._Undefined_move_tag GetValueUndefinedMoveTag(std.iy** iterator)
    {
        return default(std._Undefined_move_tag);
    }

    /// <summary>
    /// Destroys the value in place with flags 0; the memory stays with the container.
    /// </summary>
    internal static unsafe void FreeValue(std.iy* _Ptr)
    {
        DestroyValueNode(_Ptr, 0u);
    }

    internal static unsafe void* DestroyValueNode(std.iy* node, uint flags)
    {
        DestroyValueContents(node);
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return node;
    }

    internal static unsafe void ConstructValue(std.jd* self, std.iy* _Ptr, std.iy* _Val)
    {
        ConstructValueAt(_Ptr, _Val);
    }

    /// <summary>
    /// Same order as SwapUserAdData: the new object gets a reference before the old one is
    /// released, so assigning an object to itself keeps it alive.
    /// </summary>
    internal static unsafe AD.C2ADValue* SwapC2AdValue(jb* self, AD.C2ADValue** pp, AD.C2ADValue* lp)
    {
        if (lp != null)
        {
            AddRefObject((fy*)lp);
        }
        if (*pp != null)
        {
            ReleaseObject((fy*)*pp);
        }
        *pp = lp;
        return lp;
    }

    internal static unsafe std.iy* MoveValues(std.iy* _First, std.iy* _Last, std.iy* _Dest, std.jd* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
    {
        return MoveValuesInternal(_First, _Last, _Dest, _Al);
    }

    internal static unsafe std.iy* GetValuePointerUnchecked(std.iy** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        return *_It;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualDj(std.dj* self, std.dj* _Right)
    {
        return !IsEqualDj(self, _Right);
    }

    internal static unsafe std.jv* ResetJv(std.jv* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.jw* ResetJw(std.jw* self)
    {
        ResetJv((std.jv*)self);
        return self;
    }

    internal static unsafe std.ju* ConstructDwIterator(std.ju* self, ATL.dw* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitDjIterator((std.dj*)self, _Ptr, _Pvector);
        return self;
    }

    /// <summary>
    /// Looks iid up in the log file's interface table. QueryJxInterface casts its argument and
    /// forwards here, so both answer from the same table.
    /// </summary>
    internal static unsafe int QueryLogFileInterface(CLogFileImpl* self, _GUID* iid, void** ppvObject)
    {
        return QueryComInterface(self, GetLogFileInterfaceMap(), iid, ppvObject);
    }

    /// <summary>
    /// Takes no action; the flag value is discarded.
    /// </summary>
    internal static unsafe void SetLogFileFlag(CLogFileImpl* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
    }

    internal static unsafe int QueryJxInterface(ATL.jx* self, _GUID* iid, void** ppvObject)
    {
        return QueryLogFileInterface((CLogFileImpl*)self, iid, ppvObject);
    }

    /// <summary>
    /// Treats the object's first int as its reference count and returns the count the increment
    /// reports.
    /// </summary>
    internal static unsafe uint AddRefJy(ATL.jy* self)
    {
        return IncrementRefCount((int*)self);
    }

    internal static unsafe uint ReleaseJy(ATL.jy* self)
    {
        return DecrementRefCount((int*)self);
    }

    internal static unsafe void InitComObjectRoot(ATL.CComObjectRootBase* self)
    {
    }

    internal static unsafe int QueryComInterface(void* pThis, ATL._ATL_INTMAP_ENTRY* pEntries, _GUID* iid, void** ppvObject)
    {
        return QueryInterfaceInternal(pThis, pEntries, iid, ppvObject);
    }

    /// <summary>
    /// Looks iid up in the fake log's interface table; QueryKuInterface forwards here.
    /// </summary>
    internal static unsafe int QueryFakeLogFileInterface(CLogFileFakeImpl* self, _GUID* iid, void** ppvObject)
    {
        return QueryComInterface(self, GetFakeLogFileInterfaceMap(), iid, ppvObject);
    }

    /// <summary>
    /// The fake log's write methods accept every message and return 0 without recording anything,
    /// so code holding this logger sees success and produces no output.
    /// </summary>
    internal static unsafe int WriteFakeLogAnsi(CLogFileFakeImpl* self, sbyte* pszMessage, ILogFile.tagEnumLogLevel nLogLevel)
    {
        return 0;
    }

    internal static unsafe int WriteFakeLogAnsiLevel(CLogFileFakeImpl* self, sbyte* pszMessage, ILogFile.tagEnumLogLevel nLogLevel)
    {
        return 0;
    }

    internal static unsafe int WriteFakeLogWide(CLogFileFakeImpl* self, char* pszMessage, ILogFile.tagEnumLogLevel nLogLevel)
    {
        return 0;
    }

    internal static unsafe int WriteFakeLogWideLevel(CLogFileFakeImpl* self, char* pszMessage, ILogFile.tagEnumLogLevel nLogLevel)
    {
        return 0;
    }

    /// <summary>
    /// The fake log's setters do nothing, and GetFakeLogLevel always returns the default level
    /// value, whatever was set.
    /// </summary>
    internal static unsafe void SetFakeLogLevel(CLogFileFakeImpl* self, ILogFile.tagEnumLogLevel nLevel)
    {
    }

    internal static unsafe ILogFile.tagEnumLogLevel GetFakeLogLevel(CLogFileFakeImpl* self)
    {
        return default(ILogFile.tagEnumLogLevel);
    }

    internal static unsafe void SetFakeMaxLogsCount(CLogFileFakeImpl* self, int nMaxLogsCount)
    {
    }

    internal static unsafe void ResetFakeLog(CLogFileFakeImpl* self)
    {
    }

    internal static unsafe void SetFakeLogFlag(CLogFileFakeImpl* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
    }

    /// <summary>
    /// Initialization goes through the safe-delete layer; ReleaseAutoDeleteSection later tears down
    /// through that same layer.
    /// </summary>
    internal static unsafe ATL.CComAutoDeleteCriticalSection* InitAutoDeleteSection(ATL.CComAutoDeleteCriticalSection* self)
    {
        InitSafeDeleteSection((ATL.CComSafeDeleteCriticalSection*)self);
        return self;
    }

    internal static unsafe int QueryKuInterface(ATL.ku* self, _GUID* iid, void** ppvObject)
    {
        return QueryFakeLogFileInterface((CLogFileFakeImpl*)self, iid, ppvObject);
    }

    /// <summary>
    /// Clears the first 40 bytes of the wrapper. A section left in this zeroed state has not been
    /// initialized and must not be entered.
    /// </summary>
    internal static unsafe ATL.CComCriticalSection* ZeroCriticalSection(ATL.CComCriticalSection* self)
    {
        memset(self, 0, 40ul);
        return self;
    }

    /// <summary>
    /// Sets the object's first int, the count that AddRefJy and ReleaseJy change, to 0.
    /// </summary>
    internal static unsafe ATL.CComObjectRootBase* ResetComObjectRoot(ATL.CComObjectRootBase* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe void ReleaseComObjectRoot(ATL.CComObjectRootBase* self)
    {
    }

    internal static unsafe void ReleaseCriticalSectionWrapper(ATL.CComCriticalSection* self)
    {
    }

    /// <summary>
    /// Always returns 0 after deleting the section, so a caller cannot tell a failure from success
    /// here.
    /// </summary>
    internal static unsafe int DeleteCriticalSectionWrapper(ATL.CComCriticalSection* self)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }

    internal static unsafe void ReleaseAutoDeleteSection(ATL.CComAutoDeleteCriticalSection* self)
    {
        ReleaseSafeDeleteSection((ATL.CComSafeDeleteCriticalSection*)self);
    }

    /// <summary>
    /// Empty means the size is exactly 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmptyLh(std.lh* self)
    {
        return GetLhSize(self) == 0ul;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualLd(std.ld* self, std.ld* _Right)
    {
        return !IsEqualLd(self, _Right);
    }

    internal static unsafe void ReleaseLl(std.ll* self)
    {
        ReleaseLr((std.lr*)self);
    }

    internal static unsafe void ReleaseLq(std.lq* self)
    {
        ReleaseLs((std.ls*)self);
    }

    internal static unsafe std.li* IdentityLi(std.li* self)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.li* AssignLi(std.li* self, std.li* other)
    {
        return self;
    }

    internal static unsafe std.lm* IdentityLm(std.lm* self)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.lm* AssignLm(std.lm* self, std.lm* other)
    {
        return self;
    }

    /// <summary>
    /// Builds the iterator at _Ptr, tied to the given container base.
    /// </summary>
    internal static unsafe std.lg* ConstructImageDescIterator(std.lg* self, CInlineImagesProcessor.SImageDesc* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitLdIterator((std.ld*)self, _Ptr, _Pvector);
        return self;
    }

    /// <summary>
    /// Deletes the whole block in one call; the count argument is not read.
    /// </summary>
    internal static unsafe void FreeImageDescs(std.li* self, CInlineImagesProcessor.SImageDesc* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe CInlineImagesProcessor.SImageDesc* AllocateImageDescs(std.li* self, ulong _Count)
    {
        return AllocateImageDescsInternal(_Count, null);
    }

    internal static unsafe void FreeImageErrorDescs(std.lm* self, CInlineImagesProcessor.SImageErrorDesc* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe CInlineImagesProcessor.SImageErrorDesc* AllocateImageErrorDescs(std.lm* self, ulong _Count)
    {
        return AllocateImageErrorDescsInternal(_Count, null);
    }

    internal static unsafe std.lt* ResetLt(std.lt* self)
    {
        ResetLu((std.lu*)self);
        return self;
    }

    internal static unsafe std.lu* ResetLu(std.lu* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    /// <summary>
    /// Fixed limit equal to ulong.MaxValue divided by 16, rounded down: 1152921504606846975.
    /// GetImageErrorDescMaxSize returns the same value.
    /// </summary>
    internal static unsafe ulong GetImageDescMaxSize(std.li* self)
    {
        return 1152921504606846975ul;
    }

    internal static unsafe ulong GetImageErrorDescMaxSize(std.lm* self)
    {
        return 1152921504606846975ul;
    }

    internal static unsafe std.lv* ConstructLvContainer(std.lv* self, std.lf* _Cont)
    {
        SetLvContainer(self, _Cont);
        return self;
    }

    internal static unsafe std.lb* ConstructLbContainer(std.lb* self, std.lh* _Cont)
    {
        SetLbContainer(self, _Cont);
        return self;
    }

    internal static unsafe std.hc* ConvertHcLi(std.hc* self, std.li* other)
    {
        return self;
    }

    internal static unsafe std.hc* ConvertHcLm(std.hc* self, std.lm* other)
    {
        return self;
    }

    internal static unsafe std.lv* SetLvContainer(std.lv* self, std.lf* _Cont)
    {
        *(std.lf**)self = _Cont;
        return self;
    }

    /// <summary>
    /// Pushes the descriptor onto the container held in the first field.
    /// </summary>
    internal static unsafe std.lv* AppendImageDesc(std.lv* self, CInlineImagesProcessor.SImageDesc* _Val)
    {
        PushBackImageDesc(*(std.lf**)self, _Val);
        return self;
    }

    internal static unsafe std.lv* IdentityLv(std.lv* self)
    {
        return self;
    }

    internal static unsafe std.lb* SetLbContainer(std.lb* self, std.lh* _Cont)
    {
        *(std.lh**)self = _Cont;
        return self;
    }

    internal static unsafe std.lc* ConstructImageErrorIterator(std.lc* self, CInlineImagesProcessor.SImageErrorDesc* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitLeIterator((std.le*)self, _Ptr, _Pvector);
        return self;
    }

    internal static unsafe std.lw* ResetLw(std.lw* self)
    {
        ResetLx((std.lx*)self);
        return self;
    }

    internal static unsafe std.lx* ResetLx(std.lx* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.lg* AdvanceImageDescIterator(std.lg* self, long _Off)
    {
        AdvanceLdIterator((std.ld*)self, _Off);
        return self;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetImageDescPointerTag(CInlineImagesProcessor.SImageDesc** first, CInlineImagesProcessor.SImageDesc** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetImageErrorPointerTag(CInlineImagesProcessor.SImageErrorDesc** first, CInlineImagesProcessor.SImageErrorDesc** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe void DestroyImageDesc(std.li* self, CInlineImagesProcessor.SImageDesc* _Ptr)
    {
        FreeImageDescValue(_Ptr);
    }

    internal static unsafe void DestroyImageErrorDesc(std.lm* self, CInlineImagesProcessor.SImageErrorDesc* _Ptr)
    {
        FreeImageErrorValue(_Ptr);
    }

    internal static unsafe CInlineImagesProcessor.SImageErrorDesc* GetImageErrorIteratorValue(std.lc* _It)
    {
        return GetImageErrorValueChecked(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static unsafe std.forward_iterator_tag* GetForwardIteratorTag(std.forward_iterator_tag* self, std.lc* iterator, std.lb* container)
    {
        return self;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetImageErrorPointerTagAlt(std.lc* iterator, std.lb* container)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe CInlineImagesProcessor.SImageDesc* GetImageDescValue(CInlineImagesProcessor.SImageDesc** _It)
    {
        return GetImageDescValueUnchecked(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    internal static unsafe std.random_access_iterator_tag* GetImageDescRandomAccessTag(std.random_access_iterator_tag* self, CInlineImagesProcessor.SImageDesc** first, CInlineImagesProcessor.SImageDesc** last)
    {
        return self;
    }

    internal static unsafe std._Undefined_move_tag GetImageDescMoveTag(CInlineImagesProcessor.SImageDesc** iterator)
    {
        return default(std._Undefined_move_tag);
    }

    /// <summary>
    /// Destroys the descriptor in place with flags 0; the memory stays with its container.
    /// </summary>
    internal static unsafe void FreeImageDescValue(CInlineImagesProcessor.SImageDesc* _Ptr)
    {
        DestroyImageDescNode(_Ptr, 0u);
    }

    internal static unsafe void FreeImageErrorValue(CInlineImagesProcessor.SImageErrorDesc* _Ptr)
    {
        DestroyImageErrorNode(_Ptr, 0u);
    }

    /// <summary>
    /// Releases the descriptor's data and deletes the node only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyImageDescNode(CInlineImagesProcessor.SImageDesc* node, uint flags)
    {
        ReleaseImageDescData(node);
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return node;
    }

    internal static unsafe void* DestroyImageErrorNode(CInlineImagesProcessor.SImageErrorDesc* node, uint flags)
    {
        ReleaseImageErrorData(node);
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return node;
    }

    /// <summary>
    /// Releases the descriptor's data through ReleaseDw, treating the start of the descriptor as
    /// that object.
    /// </summary>
    internal static unsafe void ReleaseImageErrorData(CInlineImagesProcessor.SImageErrorDesc* self)
    {
        ReleaseDw((ATL.dw*)self);
    }

    internal static unsafe void ConstructImageDesc(std.li* self, CInlineImagesProcessor.SImageDesc* _Ptr, CInlineImagesProcessor.SImageDesc* _Val)
    {
        ConstructImageDescAt(_Ptr, _Val);
    }

    /// <summary>
    /// Pushes the error descriptor onto the container held in the first field, which SetLbContainer
    /// wrote.
    /// </summary>
    internal static unsafe std.lb* AppendImageErrorDesc(std.lb* self, CInlineImagesProcessor.SImageErrorDesc* _Val)
    {
        PushBackImageErrorDesc(*(std.lh**)self, _Val);
        return self;
    }

    internal static unsafe std.lb* IdentityLb(std.lb* self)
    {
        return self;
    }

    internal static unsafe std.lb* IdentityLbAlt(std.lb* self)
    {
        return self;
    }

    internal static unsafe std.lc* AdvanceImageErrorIterator(std.lc* self, long _Off)
    {
        AdvanceLeIterator((std.le*)self, _Off);
        return self;
    }

    internal static unsafe CInlineImagesProcessor.SImageErrorDesc* GetImageErrorValueChecked(std.lc* _It, std._Different_checked_iterator_base_type_tag tag)
    {
        return GetLeIteratorValue(_It);
    }

    internal static unsafe CInlineImagesProcessor.SImageDesc* MoveImageDescs(CInlineImagesProcessor.SImageDesc* _First, CInlineImagesProcessor.SImageDesc* _Last, CInlineImagesProcessor.SImageDesc* _Dest, std.li* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
    {
        return MoveImageDescsInternal(_First, _Last, _Dest, _Al);
    }

    internal static unsafe CInlineImagesProcessor.SImageDesc* GetImageDescValueUnchecked(CInlineImagesProcessor.SImageDesc** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        return *_It;
    }

    internal static unsafe CInlineImagesProcessor.SImageErrorDesc* GetImageErrorPointerValue(CInlineImagesProcessor.SImageErrorDesc** _It)
    {
        return GetImageErrorPointerUnchecked(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    internal static unsafe std.random_access_iterator_tag* GetImageErrorRandomAccessTag(std.random_access_iterator_tag* self, CInlineImagesProcessor.SImageErrorDesc** first, CInlineImagesProcessor.SImageErrorDesc** last)
    {
        return self;
    }

    internal static unsafe std._Undefined_move_tag GetImageErrorMoveTag(CInlineImagesProcessor.SImageErrorDesc** iterator)
    {
        return default(std._Undefined_move_tag);
    }

    internal static unsafe void ConstructImageError(std.lm* self, CInlineImagesProcessor.SImageErrorDesc* _Ptr, CInlineImagesProcessor.SImageErrorDesc* _Val)
    {
        ConstructImageErrorAt(_Ptr, _Val);
    }

    internal static unsafe CInlineImagesProcessor.SImageErrorDesc* MoveImageErrors(CInlineImagesProcessor.SImageErrorDesc* _First, CInlineImagesProcessor.SImageErrorDesc* _Last, CInlineImagesProcessor.SImageErrorDesc* _Dest, std.lm* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
    {
        return MoveImageErrorsInternal(_First, _Last, _Dest, _Al);
    }

    internal static unsafe CInlineImagesProcessor.SImageErrorDesc* GetImageErrorPointerUnchecked(CInlineImagesProcessor.SImageErrorDesc** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        return *_It;
    }

    /// <summary>
    /// Wide counterpart of AssignMultiByteIfDifferent. Nothing happens when self and the source
    /// already share a header. A locked target, or differing first 8-byte header fields, causes a
    /// character copy; otherwise self releases its own header and shares the source's.
    /// </summary>
    internal static unsafe ATL.fc* AssignStringIfDifferent(ATL.fc* self, ATL.fc* strSrc)
    {
        ATL.CStringData* sourceData = GetStringData(strSrc);
        ATL.CStringData* ownData = GetStringData(self);
        if (sourceData != ownData)
        {
            if (IsStringDataLocked(ownData) || *(long*)sourceData != *(long*)ownData)
            {
                SetStringValue(self, GetStringBuffer(strSrc), GetWideLengthOf(strSrc));
            }
            else
            {
                ATL.CStringData* copy = CloneStringData(sourceData);
                ReleaseStringDataRef(ownData);
                AttachStringData(self, copy);
            }
        }
        return self;
    }

    internal static unsafe ATL.dw* AssignDwIfDifferent(ATL.dw* self, ATL.dw* strSrc)
    {
        AssignStringIfDifferent((ATL.fc*)self, (ATL.fc*)strSrc);
        return self;
    }

    /// <summary>
    /// Measures the source with GetMultiByteStringLength, so a null source appends 0 characters.
    /// </summary>
    internal static unsafe void AppendMultiByteString(ATL.ff* self, sbyte* pszSrc)
    {
        AppendMultiByteString(self, pszSrc, GetMultiByteStringLength(pszSrc));
    }

    internal static unsafe ATL.ff* AppendMultiByteStringValue(ATL.ff* self, sbyte* pszSrc)
    {
        AppendMultiByteString(self, pszSrc);
        return self;
    }

    internal static unsafe ATL.cx* AppendCxString(ATL.cx* self, sbyte* pszSrc)
    {
        AppendMultiByteStringValue((ATL.ff*)self, pszSrc);
        return self;
    }

    /// <summary>
    /// Appends a single byte to the string through AppendMultiByteCharInternal and returns self for
    /// chaining.
    /// </summary>
    internal static unsafe ATL.ff* AppendMultiByteChar(ATL.ff* self, sbyte ch)
    {
        AppendMultiByteCharInternal(self, ch);
        return self;
    }

    internal static unsafe ATL.cx* AppendCxChar(ATL.cx* self, sbyte ch)
    {
        AppendMultiByteChar((ATL.ff*)self, ch);
        return self;
    }

    /// <summary>
    /// Returns the length capped at sizeInXChar; for example, "abcdef" with a cap of 4 gives 4. A
    /// null pointer gives 0.
    /// </summary>
    internal static unsafe int GetStringLengthInChars(sbyte* psz, ulong sizeInXChar)
    {
        if (psz == null)
        {
            return 0;
        }
        return (int)strnlen(psz, sizeInXChar);
    }

    /// <summary>
    /// Adds a reference to the new manager before releasing the old one, so reassigning the same
    /// manager never drops its last reference.
    /// </summary>
    internal static unsafe Error.C2LogFileManager* SwapLogFileManager(kc* self, Error.C2LogFileManager** pp, Error.C2LogFileManager* lp)
    {
        if (lp != null)
        {
            AddRefLogFileManager((kj*)lp);
        }
        if (*pp != null)
        {
            ReleaseLogFileManager((kj*)*pp);
        }
        *pp = lp;
        return lp;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualDe(std.de* self, std.de* _Right)
    {
        return !IsEqualDe(self, _Right);
    }

    internal static unsafe ATL.cx* GetMbValue(std.mb* self)
    {
        return GetDeValue((std.de*)self);
    }

    /// <summary>
    /// Moves the iterator one element forward through IncrementDeIterator and returns it.
    /// </summary>
    internal static unsafe std.mb* ResetMb(std.mb* self)
    {
        IncrementDeIterator((std.de*)self);
        return self;
    }

    internal static unsafe sbyte* FindMultiByteSubstringAlt(sbyte* pszBlock, sbyte* pszMatch)
    {
        return (sbyte*)FindMultiByteSubstring((byte*)pszBlock, (byte*)pszMatch);
    }

    internal static unsafe std.mb* ConstructMbIterator(std.mb* self, ATL.cx* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitDeIterator((std.de*)self, _Ptr, _Pvector);
        return self;
    }

    internal static unsafe std.md* IdentityMd(std.md* self)
    {
        return self;
    }

    internal static unsafe std.mb* AdvanceMbIterator(std.mb* self, long _Off)
    {
        AdvanceDeIterator((std.de*)self, _Off);
        return self;
    }

    internal static unsafe ATL.cx* GetCxPointerValue(ATL.cx** _It)
    {
        return GetCxPointerValueUnchecked(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    internal static unsafe std.random_access_iterator_tag* GetCxRandomAccessTag(std.random_access_iterator_tag* self, ATL.cx** first, ATL.cx** last)
    {
        return self;
    }

    internal static unsafe std._Undefined_move_tag GetCxMoveTag(ATL.cx** iterator)
    {
        return default(std._Undefined_move_tag);
    }

    internal static unsafe ATL.cx* GetCxPointerValueUnchecked(ATL.cx** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        return *_It;
    }

    internal static unsafe ATL.cx* MoveCxValues(ATL.cx* _First, ATL.cx* _Last, ATL.cx* _Dest, std.md* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
    {
        return MoveCxValuesInternal(_First, _Last, _Dest, _Al);
    }

    internal static unsafe void ConstructCx(std.md* self, ATL.cx* _Ptr, ATL.cx* _Val)
    {
        ConstructCxAt(_Ptr, _Val);
    }

    /// <summary>
    /// Turns the error code from memmove_s into an exception through ThrowForErrorCode. Both the
    /// capacity and the count are in bytes.
    /// </summary>
    internal static unsafe void MoveMemoryChecked(void* _S1, ulong _S1max, void* _S2, ulong _N)
    {
        ThrowForErrorCode(memmove_s(_S1, _S1max, _S2, _N));
    }

    internal static int IsMultiByteSpace(sbyte ch)
    {
        return _ismbcspace((uint)ch);
    }

    /// <summary>
    /// Makes sure the buffer can hold nNewLength before recording that length.
    /// </summary>
    internal static unsafe void SetMultiByteLengthChecked(ATL.ff* self, int nNewLength)
    {
        PrepareMultiByteBuffer(self, nNewLength);
        SetMultiByteLength(self, nNewLength);
    }

    /// <summary>
    /// Walks the string one character at a time and remembers where the latest run of spaces began.
    /// Any non-space clears that mark, so at the end it points at the trailing run only. For
    /// example, "ab c  " sets the mark at 2, clears it at 'c', sets it again at 4, and ends with
    /// length 4, giving "ab c". A string with no trailing spaces is left unchanged.
    /// </summary>
    internal static unsafe ATL.cx* TrimTrailingSpaces(ATL.cx* self)
    {
        sbyte* current = GetMultiByteData((ATL.ff*)self);
        sbyte* trailingStart = null;
        while (*current != 0)
        {
            if (IsMultiByteSpace(*current) != 0)
            {
                if (trailingStart == null)
                {
                    trailingStart = current;
                }
            }
            else
            {
                trailingStart = null;
            }
            current = NextMultiByteCharPointer(current);
        }
        if (trailingStart != null)
        {
            int length = (int)(trailingStart - GetMultiByteData((ATL.ff*)self));
            SetMultiByteLengthChecked((ATL.ff*)self, length);
        }
        return self;
    }

    /// <summary>
    /// Trims trailing spaces first, then leading spaces, and returns self.
    /// </summary>
    internal static unsafe ATL.cx* TrimCx(ATL.cx* self)
    {
        return TrimLeadingSpaces(TrimTrailingSpaces(self));
    }

    /// <summary>
    /// Fixed limit equal to ulong.MaxValue divided by 8, rounded down: 2305843009213693951.
    /// </summary>
    internal static unsafe ulong GetMdMaxSize(std.md* self)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe ATL.cx* AllocateCxValues(std.md* self, ulong _Count)
    {
        return AllocateCxValuesInternal(_Count, null);
    }

    internal static unsafe std.hc* ConvertHcMd(std.hc* self, std.md* other)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.md* AssignMd(std.md* self, std.md* other)
    {
        return self;
    }

    internal static unsafe void ResetMh(std.mh* self)
    {
        ReleaseMg((std.mg*)self);
    }

    /// <summary>
    /// Releases the value's data and deletes the memory only when bit 0 of flags is set. FreeCx
    /// passes 0, so memory owned by a container is left in place.
    /// </summary>
    internal static unsafe void* DestroyCx(ATL.cx* value, uint flags)
    {
        ReleaseCx(value);
        if ((flags & 1u) != 0u)
        {
            delete(value);
        }
        return value;
    }

    internal static unsafe void FreeCx(ATL.cx* _Ptr)
    {
        DestroyCx(_Ptr, 0u);
    }

    internal static unsafe void ReleaseCxNode(std.md* self, ATL.cx* _Ptr)
    {
        FreeCx(_Ptr);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetCxPointerTag(ATL.cx** first, ATL.cx** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe void FreeCxNodes(std.md* self, ATL.cx* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Releases the header through ReleaseStringDataSafe rather than through ReleaseStringDataRef.
    /// </summary>
    internal static unsafe void ReleaseMultiByteData(ATL.ff* self)
    {
        ReleaseStringDataSafe(GetStringDataMb(self));
    }

    internal static unsafe std.mi* ResetMi(std.mi* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.mj* ResetMj(std.mj* self)
    {
        ResetMi((std.mi*)self);
        return self;
    }

    internal static unsafe sbyte* NextMultiByteCharPointer(sbyte* p)
    {
        return (sbyte*)_mbsinc((byte*)p);
    }

    internal static unsafe int CountLeadingSetMatches(sbyte* pszBlock, sbyte* pszSet)
    {
        return (int)CountLeadingMultiByteMatches((byte*)pszBlock, (byte*)pszSet);
    }

    internal static unsafe int CountLeadingNonSetMatches(sbyte* pszBlock, sbyte* pszSet)
    {
        return (int)CountLeadingMultiByteNonMatches((byte*)pszBlock, (byte*)pszSet);
    }

    internal static unsafe ATL.cx* AssignCxFromManager(ATL.cx* self, ATL.IAtlStringMgr* pStringMgr)
    {
        AssignMultiByteFrom((ATL.ff*)self, pStringMgr);
        return self;
    }

    /// <summary>
    /// Creates the directory with default security. Per CreateDirectoryA, the result is nonzero on
    /// success and 0 on failure, including when the directory already exists.
    /// </summary>
    internal static unsafe int CreateDirectoryPath(sbyte* pszPath)
    {
        return CreateDirectoryA(pszPath, null);
    }

    /// <summary>
    /// _mbstok keeps its position between calls, so passing null as the first argument continues
    /// the string from the previous call.
    /// </summary>
    internal static unsafe sbyte* _tcstok(sbyte* _String, sbyte* _Delimiters)
    {
        return (sbyte*)_mbstok((byte*)_String, (byte*)_Delimiters);
    }

    /// <summary>
    /// Adds a reference to p before storing it. The pointer previously held in self is overwritten
    /// without being released.
    /// </summary>
    internal static unsafe ATL.mp* AssignMpFrom(ATL.mp* self, ATL.jy* p)
    {
        if (p != null)
        {
            AddRefComObject(p);
        }
        *(ATL.jy**)self = p;
        return self;
    }

    /// <summary>
    /// Releases the held object when non-null. The field is not cleared afterwards.
    /// </summary>
    internal static unsafe void ReleaseMp(ATL.mp* self)
    {
        if (*(ATL.jy**)self != null)
        {
            ReleaseComObject(*(ATL.jy**)self);
        }
    }

    internal static unsafe sbyte* GetMqData(ATL.mq* self)
    {
        return *(sbyte**)self;
    }

    /// <summary>
    /// Frees the buffer only when it is not the caller's fixed buffer. nFixedBufferLength is not
    /// read.
    /// </summary>
    internal static unsafe void FreeBufferIfNotFixed(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        if (pBuff != pszFixedBuffer)
        {
            FreeBuffer(pBuff);
        }
    }

    /// <summary>
    /// Values that are 0 or negative when read as int are returned unchanged. Any other value keeps
    /// its low 16 bits and gets the bits 0x70000 and 0x80000000 added. For example, 5 becomes
    /// 0x80070005, which is -2147024891.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint result;
        if ((int)x <= 0)
        {
            result = x;
        }
        else
        {
            result = x & 65535u | 458752u | 2147483648u;
        }
        return (int)result;
    }

    /// <summary>
    /// Converts the thread's last Win32 error and throws it; a last error of 0 still reaches
    /// ThrowAtlException, with code 0.
    /// </summary>
    internal static void ThrowLastWin32Error()
    {
        uint error = GetLastError();
        ThrowAtlException(HRESULT_FROM_WIN32(error));
    }

    /// <summary>
    /// Leaving and entering always report 0, so callers check nothing.
    /// </summary>
    internal static unsafe int LeaveComCriticalSection(ATL.CComCriticalSection* self)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }

    internal static unsafe int EnterComCriticalSection(ATL.CComCriticalSection* self)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }

    /// <summary>
    /// Forwards to EnterComCriticalSection, so the section must sit at the start of the object.
    /// </summary>
    internal static unsafe int EnterSafeDeleteSection(ATL.CComSafeDeleteCriticalSection* self)
    {
        return EnterComCriticalSection((ATL.CComCriticalSection*)self);
    }

    internal static unsafe char* GetBstrData(ATL.CComBSTR* self)
    {
        return *(char**)self;
    }

    internal static unsafe char** GetBstrPointer(ATL.CComBSTR* self)
    {
        return (char**)self;
    }

    /// <summary>
    /// Frees the held string but leaves the pointer in place; ResetBstr is what clears it.
    /// </summary>
    internal static unsafe void FreeBstr(ATL.CComBSTR* self)
    {
        SysFreeString(*(char**)self);
    }

    internal static unsafe ATL.CComBSTR* ResetBstr(ATL.CComBSTR* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe void ResetMixedDefinition(Inconsistent_definition_of_symbol__ATL_MIXED._Please_define_it_the_same_throughout_your_project* self)
    {
    }

    [SpecialName]
    internal static unsafe ATL.ms* AssignMsFrom(ATL.ms* self, ATL.ms* lp)
    {
        AssignNvFrom((ATL.nv*)self, *(void**)lp);
        return self;
    }

    [SpecialName]
    internal static unsafe ATL.mx* AssignMxFrom(ATL.mx* self, ATL.mx* lp)
    {
        AssignMyFromUnknown((ATL.my*)self, *(IUnknown**)lp);
        return self;
    }

    internal static unsafe void ReleaseMy(ATL.my* self)
    {
        ReleaseNx((ATL.nx*)self);
    }

    /// <summary>
    /// Stores a fresh copy of src's string. A non-empty source that yields an empty result means
    /// the allocation failed, and that case throws -2147024882. An empty source correctly yields
    /// empty and does not throw.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CComBSTR* AssignBstrFrom(ATL.CComBSTR* self, ATL.CComBSTR* src)
    {
        *(char**)self = CloneBstr(src);
        if (!IsEmptyBstr(src) && IsEmptyBstr(self))
        {
            ThrowAtlException(-2147024882);
        }
        return self;
    }

    /// <summary>
    /// An empty source gives null. Otherwise the copy is allocated with the source's exact byte
    /// length.
    /// </summary>
    internal static unsafe char* CloneBstr(ATL.CComBSTR* self)
    {
        if (IsEmptyBstr(self))
        {
            return null;
        }
        if (*(char**)self != null)
        {
            return SysAllocStringByteLen((sbyte*)*(char**)self, SysStringByteLen(*(char**)self));
        }
        return SysAllocStringByteLen(null, 0u);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmptyBstr(ATL.CComBSTR* self)
    {
        return *(long*)self == 0L;
    }

    /// <summary>
    /// Sets the destination's leading 16-bit type field to 0 before the copy, so the copy treats
    /// the destination as empty and has nothing to clear first.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CComVariant* AssignVariantFrom(ATL.CComVariant* self, ATL.CComVariant* varSrc)
    {
        *(short*)self = 0;
        CopyVariantInternal(self, (tagVARIANT*)varSrc);
        return self;
    }

    internal static unsafe int CopyVariantValue(ATL.CComVariant* self, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)self, pSrc);
    }

    /// <summary>
    /// Moves ownership: self is cleared, then takes the handle detached from other, which is left
    /// at 0. Any handle self held before is not closed.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CHandle* AssignHandleFrom(ATL.CHandle* self, ATL.CHandle* other)
    {
        *(long*)self = 0L;
        AttachHandle(self, DetachHandle(other));
        return self;
    }

    internal static unsafe void ReleaseHandle(ATL.CHandle* self)
    {
        if (*(long*)self != 0L)
        {
            CloseOwnedHandle(self);
        }
    }

    internal static unsafe void AttachHandle(ATL.CHandle* self, void* handle)
    {
        *(void**)self = handle;
    }

    /// <summary>
    /// Returns the handle and zeroes the field, so the caller now owns the handle and a later
    /// CloseOwnedHandle on self does nothing.
    /// </summary>
    internal static unsafe void* DetachHandle(ATL.CHandle* self)
    {
        void* handle = *(void**)self;
        *(long*)self = 0L;
        return handle;
    }

    /// <summary>
    /// Closes the handle and then zeroes the field, so a second call finds 0 and skips CloseHandle.
    /// </summary>
    internal static unsafe void CloseOwnedHandle(ATL.CHandle* self)
    {
        if (*(long*)self != 0L)
        {
            CloseHandle(*(void**)self);
            *(long*)self = 0L;
        }
    }

    /// <summary>
    /// Frees the string at the start of the entry.
    /// </summary>
    internal static unsafe void ReleaseDispIdString(ATL.CComTypeInfoHolder.stringdispid* self)
    {
        FreeBstr((ATL.CComBSTR*)self);
    }

    [SpecialName]
    internal static unsafe ATL.CFileTimeSpan* AssignFileTimeSpanFrom(ATL.CFileTimeSpan* self, ATL.CFileTimeSpan* span)
    {
        *(long*)self = *(long*)span;
        return self;
    }

    internal static unsafe void ReleaseDnsItem(Net.CDnsResolver.SItem* self)
    {
        ReleaseCx((ATL.cx*)self);
    }

    /// <summary>
    /// Event, mutex and semaphore assignment each reduce to the handle move in AssignHandleFrom.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CEvent* AssignEventFrom(ATL.CEvent* self, ATL.CEvent* other)
    {
        AssignHandleFrom((ATL.CHandle*)self, (ATL.CHandle*)other);
        return self;
    }

    [SpecialName]
    internal static unsafe ATL.CMutex* AssignMutexFrom(ATL.CMutex* self, ATL.CMutex* other)
    {
        AssignHandleFrom((ATL.CHandle*)self, (ATL.CHandle*)other);
        return self;
    }

    [SpecialName]
    internal static unsafe ATL.CSemaphore* AssignSemaphoreFrom(ATL.CSemaphore* self, ATL.CSemaphore* other)
    {
        AssignHandleFrom((ATL.CHandle*)self, (ATL.CHandle*)other);
        return self;
    }

    /// <summary>
    /// Negative HRESULTs mean failure and are raised; zero and positive success codes pass without
    /// action.
    /// </summary>
    internal static void ThrowIfComFailed(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    /// <summary>
    /// Copies the source's data pointer into self, then calls ReleaseBstrT, which for a non-null
    /// pointer calls IncrementBstrDataRef. A null source leaves self null and makes no call.
    /// </summary>
    [SpecialName]
    internal static unsafe _bstr_t* AssignBstrTFrom(_bstr_t* self, _bstr_t* s)
    {
        *(long*)self = *(long*)s;
        ReleaseBstrT(self);
        return self;
    }

    internal static unsafe void ReleaseBstrT(_bstr_t* self)
    {
        if (*(long*)self != 0L)
        {
            IncrementBstrDataRef(*(void**)self);
        }
    }

    [SpecialName]
    internal static unsafe _variant_t* AssignVariantTFrom(_variant_t* self, _variant_t* varSrc)
    {
        VariantInit((tagVARIANT*)self);
        ThrowIfComFailed(VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc));
        return self;
    }

    [SpecialName]
    internal static unsafe CServiceHandle* AssignServiceHandleFrom(CServiceHandle* self, CServiceHandle* other)
    {
        return self;
    }

    /// <summary>
    /// Shares r's count block and adds a reference to it when the block is non-null. Any block self
    /// held before is not released here.
    /// </summary>
    [SpecialName]
    internal static unsafe boost.detail.shared_count* AssignSharedCount(boost.detail.shared_count* self, boost.detail.shared_count* r)
    {
        *(long*)self = *(long*)r;
        if (*(long*)self != 0L)
        {
            AddRefSharedCount(*(void**)self);
        }
        return self;
    }

    /// <summary>
    /// Same sharing as AssignSharedCount, applied to the weak count.
    /// </summary>
    [SpecialName]
    internal static unsafe boost.detail.weak_count* AssignWeakCount(boost.detail.weak_count* self, boost.detail.weak_count* r)
    {
        *(long*)self = *(long*)r;
        if (*(long*)self != 0L)
        {
            AddRefWeakCount(*(void**)self);
        }
        return self;
    }

    internal static unsafe void ThrowBadWeakPointer(boost.bad_weak_ptr* self)
    {
        ThrowStdException((std.exception*)self);
    }

    internal static unsafe ATL.my* AssignMyFromUnknown(ATL.my* self, IUnknown* lp)
    {
        AssignNxFromUnknown((ATL.nx*)self, lp);
        return self;
    }

    [SpecialName]
    internal static unsafe ATL.nf* AssignNfFrom(ATL.nf* self, ATL.nf* lp)
    {
        AssignOwFrom((ATL.ow*)self, *(void**)lp);
        return self;
    }

    internal static unsafe void ReleaseRp(std.rp* self)
    {
        ReleaseSv((std.sv*)self);
    }

    internal static unsafe void ReleaseRu(std.ru* self)
    {
        ReleaseTf((std.tf*)self);
    }

    internal static unsafe void ReleaseRz(std.rz* self)
    {
        ReleaseTq((std.tq*)self);
    }

    [SpecialName]
    internal static unsafe std.rm* AssignRmFrom(std.rm* self, std.rm* other)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.rr* AssignRrFrom(std.rr* self, std.rr* other)
    {
        return self;
    }

    /// <summary>
    /// Deletes the block in one call; the count argument is not read.
    /// </summary>
    internal static unsafe void FreeDnsItems(std.rr* self, Net.CDnsResolver.SItem* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    [SpecialName]
    internal static unsafe std.rw* AssignRwFrom(std.rw* self, std.rw* other)
    {
        return self;
    }

    internal static unsafe void FreeDnsMxItems(std.rw* self, Net.CDnsResolverMX.SItem* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    [SpecialName]
    internal static unsafe std.sh* AssignShFrom(std.sh* self, std.sh* other)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.sa* AssignSaFrom(std.sa* self, std.sa* other)
    {
        return self;
    }

    internal static unsafe void FreeIntBuffer(std.rm* self, int* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Passes a null hint; the block is given back through FreeIntBuffer.
    /// </summary>
    internal static unsafe int* AllocateIntBuffer(std.rm* self, ulong _Count)
    {
        return AllocateIntBufferInternal(_Count, null);
    }

    [SpecialName]
    internal static unsafe std.sw* AssignSwFrom(std.sw* self, std.sw* other)
    {
        return self;
    }

    internal static unsafe Net.CDnsResolver.SItem* AllocateDnsItems(std.rr* self, ulong _Count)
    {
        return AllocateDnsItemsInternal(_Count, null);
    }

    [SpecialName]
    internal static unsafe std.tg* AssignTgFrom(std.tg* self, std.tg* other)
    {
        return self;
    }

    internal static unsafe Net.CDnsResolverMX.SItem* AllocateDnsMxItems(std.rw* self, ulong _Count)
    {
        return AllocateDnsMxItemsInternal(_Count, null);
    }

    [SpecialName]
    internal static unsafe std.fi* AssignFiFrom(std.fi* self, std.fi* other)
    {
        return self;
    }

    internal static unsafe std.ul* ResetUl(std.ul* self)
    {
        ResetUs((std.us*)self);
        return self;
    }

    internal static unsafe std.um* ResetUm(std.um* self)
    {
        ResetUt((std.ut*)self);
        return self;
    }

    internal static unsafe std.un* ResetUn(std.un* self)
    {
        ResetUu((std.uu*)self);
        return self;
    }

    internal static unsafe std.us* ResetUs(std.us* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.ut* ResetUt(std.ut* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.uu* ResetUu(std.uu* self)
    {
        ResetIterator((std._Iterator_base_aux*)self);
        return self;
    }

    /// <summary>
    /// Fixed limit equal to ulong.MaxValue divided by 4, rounded down: 4611686018427387903.
    /// </summary>
    internal static unsafe ulong GetRmMaxSize(std.rm* self)
    {
        return 4611686018427387903ul;
    }

    /// <summary>
    /// Fixed limit equal to ulong.MaxValue divided by 16, rounded down: 1152921504606846975.
    /// </summary>
    internal static unsafe ulong GetRrMaxSize(std.rr* self)
    {
        return 1152921504606846975ul;
    }

    /// <summary>
    /// Fixed limit equal to ulong.MaxValue divided by 24, rounded down: 768614336404564650.
    /// </summary>
    internal static unsafe ulong GetRwMaxSize(std.rw* self)
    {
        return 768614336404564650ul;
    }

    internal static unsafe std.hc* ConvertHcRm(std.hc* self, std.rm* other)
    {
        return self;
    }

    internal static unsafe std.hc* ConvertHcRr(std.hc* self, std.rr* other)
    {
        return self;
    }

    internal static unsafe std.hc* ConvertHcRw(std.hc* self, std.rw* other)
    {
        return self;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetDnsItemPointerTag(Net.CDnsResolver.SItem** first, Net.CDnsResolver.SItem** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetDnsMxItemPointerTag(Net.CDnsResolverMX.SItem** first, Net.CDnsResolverMX.SItem** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Scalar_ptr_iterator_tag GetIntPointerTag(int** first, int** last)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Takes no action for int ranges.
    /// </summary>
    internal static unsafe void MoveIntValues(int* _First, int* _Last, std.rm* _Al, std._Scalar_ptr_iterator_tag tag)
    {
    }

    internal static unsafe void ConstructDnsItem(std.rr* self, Net.CDnsResolver.SItem* _Ptr, Net.CDnsResolver.SItem* _Val)
    {
        ConstructDnsItemAt(_Ptr, _Val);
    }

    internal static unsafe void DestroyDnsItem(std.rr* self, Net.CDnsResolver.SItem* _Ptr)
    {
        FreeDnsItem(_Ptr);
    }

    internal static unsafe void ConstructDnsMxItem(std.rw* self, Net.CDnsResolverMX.SItem* _Ptr, Net.CDnsResolverMX.SItem* _Val)
    {
        ConstructDnsMxItemAt(_Ptr, _Val);
    }

    internal static unsafe void DestroyDnsMxItem(std.rw* self, Net.CDnsResolverMX.SItem* _Ptr)
    {
        FreeDnsMxItem(_Ptr);
    }

    /// <summary>
    /// The tag argument only selects the checked path, which returns the iterator's raw pointer.
    /// </summary>
    internal static unsafe int* GetIntIteratorValue(std.db* _It)
    {
        return GetIntIteratorChecked(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static unsafe std._Scalar_ptr_iterator_tag GetIntPointerTagAlt(std.db* iterator, int** pointer)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    internal static unsafe ATL.cx* GetCxIteratorValue(std.de* _It)
    {
        return GetCxIteratorChecked(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetCxPointerTagAlt(std.de* iterator, ATL.cx** pointer)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe Net.CDnsResolver.SItem* GetDnsItemIteratorValue(std.dg* _It)
    {
        return GetDnsItemIteratorChecked(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetDnsItemPointerTagAlt(std.dg* iterator, Net.CDnsResolver.SItem** pointer)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe Net.CDnsResolverMX.SItem* GetDnsMxIteratorValue(std.di* _It)
    {
        return GetDnsMxIteratorChecked(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetDnsMxPointerTagAlt(std.di* iterator, Net.CDnsResolverMX.SItem** pointer)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Destroys the item in place with flags 0; the memory stays with its container.
    /// </summary>
    internal static unsafe void FreeDnsItem(Net.CDnsResolver.SItem* _Ptr)
    {
        DestroyDnsItemNode(_Ptr, 0u);
    }

    internal static unsafe void FreeDnsMxItem(Net.CDnsResolverMX.SItem* _Ptr)
    {
        DestroyDnsMxItemNode(_Ptr, 0u);
    }

    /// <summary>
    /// Releases the item's data and deletes the memory only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyDnsItemNode(Net.CDnsResolver.SItem* item, uint flags)
    {
        ReleaseDnsItem(item);
        if ((flags & 1u) != 0u)
        {
            delete(item);
        }
        return item;
    }

    /// <summary>
    /// Same flags rule, applied to an MX item and its own release routine.
    /// </summary>
    internal static unsafe void* DestroyDnsMxItemNode(Net.CDnsResolverMX.SItem* item, uint flags)
    {
        ReleaseDnsMxItem(item);
        if ((flags & 1u) != 0u)
        {
            delete(item);
        }
        return item;
    }

    /// <summary>
    /// Returns the raw pointer held by the iterator; the tag argument is not read.
    /// </summary>
    internal static unsafe int* GetIntIteratorChecked(std.db* _It, std._Different_checked_iterator_base_type_tag tag)
    {
        return GetDbIteratorPointer(_It);
    }

    internal static unsafe ATL.cx* GetCxIteratorChecked(std.de* _It, std._Different_checked_iterator_base_type_tag tag)
    {
        return GetDeIteratorPointer(_It);
    }

    internal static unsafe Net.CDnsResolver.SItem* GetDnsItemIteratorChecked(std.dg* _It, std._Different_checked_iterator_base_type_tag tag)
    {
        return GetDgIteratorPointer(_It);
    }

    internal static unsafe Net.CDnsResolverMX.SItem* GetDnsMxIteratorChecked(std.di* _It, std._Different_checked_iterator_base_type_tag tag)
    {
        return GetDiIteratorPointer(_It);
    }
}
