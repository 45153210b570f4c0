/*
 * Bridges managed code and the MeasurementNative library. It declares imports from
 * MeasurementNative and kernel32, reads and writes fields of native objects at fixed byte offsets,
 * walks and frees native tree nodes, and runs module startup and shutdown bookkeeping. Most
 * accessors take a raw pointer to a native object and return either a value read at an offset or
 * the address of an embedded member, so the result is valid only while that object lives.
 * InitializeLanguageSupport raises uu, and DomainUnload or CleanupLanguageSupport lowers it,
 * calling ajr when it reaches zero. Lock helpers share the object returned by ake and count
 * references in lockRefCount, while GCHandle helpers keep a failure message in the first word of a
 * b.LanguageSupport so ane can report the stage that failed.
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
	/// FixedAddressValueType keeps each of these statics at one address for the life of the domain,
	/// so native code holding a pointer to one stays valid. domainUnloaded starts at 0;
	/// DomainUnload swaps it to 1 atomically so its cleanup runs at most once until
	/// ResetDomainUnloaded sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainUnloaded;

	/// <summary>
	/// ResetPerAppDomainState writes State.mq here, the same value the other three state fields are
	/// reset to.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State perAppDomainState;

	/// <summary>
	/// ResetIsDefaultDomain clears this to false.
	/// </summary>
	[FixedAddressValueType]
	internal static bool isDefaultDomain;

	[FixedAddressValueType]
	internal static b.Progress.State nativeState;

	/// <summary>
	/// DomainUnload does nothing while this is 0, so unload cleanup is skipped for a domain that
	/// never set it; ResetDomainInitialized returns it to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainInitialized;

	[FixedAddressValueType]
	internal static b.Progress.State vtablesState;

	[FixedAddressValueType]
	internal static b.Progress.State perProcessState;

	/// <summary>
	/// _initatexit_app_domain fills this and the begin and end pointers below together: a 128-byte
	/// block from Marshal.AllocHGlobal is encoded with _encode_pointer and stored in both begin and
	/// end, so they start equal, and this size is set to 32.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Zero means no handle: GetLockHandle returns null then and otherwise rebuilds a GCHandle from
	/// this address. AddLockRef zeroes it before passing a new object to akd.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* lockHandle;

	/// <summary>
	/// Counts AddLockRef calls not yet matched by ReleaseLockRef. AddLockRef restarts it at 0 when
	/// no lock exists and then adds 1; ReleaseLockRef calls akf when it falls back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Imports using CallingConvention.ThisCall pass their first argument as the native object the
	/// function runs on, so p0 must point to a live object of the declared type. SetLastError=true
	/// makes the runtime save the thread's last Win32 error after each call, readable through
	/// Marshal.GetLastWin32Error.
	/// </summary>
	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* ako(std.k* p0, sbyte* p1);

	/// <summary>
	/// ako has three overloads that differ in the second argument (sbyte*, std.k*, or none). C#
	/// picks one by the static types at the call, so adding or removing a cast changes which native
	/// entry point runs.
	/// </summary>
	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* ako(std.k* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void akp(std.k* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* akq(std.k* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* @new(uint p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __CxxDetectRethrow(void* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void* p0);

	/// <summary>
	/// Declared without DllImport, unlike the MeasurementNative imports, so no library name or
	/// SetLastError setting applies. SetExceptionLocation passes its exception, file name and line
	/// number through this.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void akr(eh.BaseException* p0, sbyte* p1, int p2);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void aks(void* p0);

	/// <summary>
	/// akt is overloaded on its second argument: GenericDataType*, double, std.l*, std.k*, sbyte*,
	/// int, bool, or none. An int literal selects the int version and true or false selects the
	/// bool one, so changing the type of a caller's argument silently switches the native entry
	/// point.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* akt(ctl.GenericDataType* p0, ctl.GenericDataType* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void aku(ctl.GenericDataType* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int akv(ctl.GenericDataType* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double akw(ctl.GenericDataType* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* akx(ctl.GenericDataType* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType.Type aky(ctl.GenericDataType* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.exception* akz(std.exception* p0, std.exception* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ala(std.exception* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* ako(std.k* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* alb(std.k* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void alc(std.l* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.l* ald(std.l* p0, std.l* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* ale(ctl.GenericDataType* p0, std.k* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.l* alf(std.k* p0, std.l* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern eh.BaseException* alg(eh.BaseException* p0, eh.IBaseException* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern eh.BaseException* alg(eh.BaseException* p0, std.k* p1, eh.IBaseException* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern eh.BaseException* alg(eh.BaseException* p0, std.k* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern eh.BaseException* alg(eh.BaseException* p0);

	/// <summary>
	/// Each DestroyException overload below casts its exception to eh.BaseException* and makes this
	/// one call, so every such exception type shares this single call.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void alh(eh.BaseException* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint ali(std.k* p0);

	/// <summary>
	/// Win32 parameter order: code page, flags, source bytes, source length, destination buffer,
	/// destination length in chars. With a null destination and a length of 0 the call only reports
	/// how many chars are needed, which GetWideCharCount relies on.
	/// </summary>
	[DllImport("kernel32", SetLastError=true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double alj(ctl.GenericDataType* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* alk(uint p0);

	/// <summary>
	/// Each iterator comparison below calls this when its two iterators fail the owner check.
	/// </summary>
	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _invalid_parameter_noinfo();

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern char* all(std.l* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint alm(std.l* p0);

	/// <summary>
	/// MarshalAs(UnmanagedType.U1) reads the native result as a single byte, with any nonzero value
	/// meaning true, instead of the default four-byte BOOL.
	/// </summary>
	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool aln(int* p0, int* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool alo(std.ios_base* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int alp(std.ios_base* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int alq(std.ios_base* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int alq(std.ios_base* p0, int p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void alr(std.bl* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* als(std.k* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* als(std.k* p0, sbyte* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.l* alt(std.l* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void alu(std.o* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.n* alv(std.o* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* alw(std.p* p0, double p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* alx(std.p* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.bl* aly(std.bl* p0, int p1, int p2);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* alz(std.bl* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int ama(std.n* p0, sbyte p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void amb(std.n* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte amc(std.o* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void amd(std.n* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.p* ame(std.o* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void amf(std.p* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.l* amg(ctl.GenericDataType* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public static extern bool amh();

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* ami(std.k* p0, sbyte* p1, std.k* p2);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.exception* akz(std.exception* p0);

	/// <summary>
	/// ConvertUnit calls the std.k* overload on its two unit ids and skips conversion when it
	/// returns true.
	/// </summary>
	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool amj(std.k* p0, sbyte* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool amj(std.k* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.l* alt(std.l* p0, std.l* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* amk(std.k* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* amk(std.k* p0, sbyte* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* aml(std.k* p0, uint p1, uint p2);

	[DllImport("kernel32", SetLastError=true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* LocalFree(void* p0);

	/// <summary>
	/// Takes a null-terminated ANSI library name and returns a module handle, or null on failure,
	/// leaving the cause for GetLastError.
	/// </summary>
	[DllImport("kernel32", SetLastError=true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern HINSTANCE__* LoadLibraryA(sbyte* p0);

	[DllImport("kernel32", SetLastError=true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetLastError();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* akt(ctl.GenericDataType* p0, double p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.l* alf(std.l* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ComponentRegistry* amm();

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void amn(ComponentRegistry* p0, std.k* p1, HINSTANCE__* p2);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern HINSTANCE__* amo(ComponentRegistry* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool amp(ComponentRegistry* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool amq(ComponentRegistry* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool amr(ComponentRegistry* p0, std.k* p1);

	/// <summary>
	/// Parameters follow the Win32 order: flags, source, message id, language id, output buffer,
	/// buffer size, and argument list, typed here as sbyte**.
	/// </summary>
	[DllImport("kernel32", SetLastError=true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint FormatMessageA(uint p0, void* p1, uint p2, uint p3, sbyte* p4, uint p5, sbyte** p6);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern LoadFailedException* ams(LoadFailedException* p0, std.k* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* ami(std.k* p0, std.k* p1, sbyte* p2);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.k* ami(std.k* p0, std.k* p1, std.k* p2);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool amt(std.k* p0, sbyte* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool amu(std.l* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern rfw.PLC* amv(rfw.PLC* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern rfw.IPLCBuilder* amw();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern rfw.CreateResMgrFailedException* amx(rfw.CreateResMgrFailedException* p0, std.k* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void amy(eh.BaseException* p0, eh.IBaseException* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bool amz(std.k* p0, std.k* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool ana(ctl.GenericDataType* p0, ctl.GenericDataType* p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.l* alt(std.l* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* akt(ctl.GenericDataType* p0, std.l* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* akt(ctl.GenericDataType* p0, std.k* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* akt(ctl.GenericDataType* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* akt(ctl.GenericDataType* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* akt(ctl.GenericDataType* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* akt(ctl.GenericDataType* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* anb(ctl.GenericDataType* p0, double p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ctl.GenericDataType* anb(ctl.GenericDataType* p0, ctl.GenericDataType* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void anc(eh.BaseException* p0, std.k* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _getFiberPtrId();

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void __security_init_cookie();

	[DllImport("kernel32", SetLastError=true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// InitializeLanguageSupport passes ane the message currently held in the LanguageSupport
	/// handle, together with the caught exception or with null when the throw was not an Exception.
	/// </summary>
	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ane(string p0, System.Exception p1);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ane(string p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void anf();

	/// <summary>
	/// CleanupLanguageSupport hands ang the original failure and the exception raised during
	/// cleanup, or null in place of the second when cleanup threw something that is not an
	/// Exception.
	/// </summary>
	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ang(System.Exception p0, System.Exception p1);

	/// <summary>
	/// InitializeUninitializer passes DomainUnload wrapped in an EventHandler.
	/// </summary>
	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void anh(EventHandler p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// _initatexit_m and _initatexit_app_domain store the value returned here, not the raw address
	/// from AllocHGlobal.
	/// </summary>
	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encode_pointer(void* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _decode_pointer(void* p0);

	[DllImport("MeasurementNative", SetLastError=true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* _encoded_null();

	internal unsafe static void DestroyMeasurementMgr(mmt.usr.MeasurementMgr* m)
	{
	}

	/// <summary>
	/// The cast to eh.BaseException* is a plain pointer reinterpretation with no address
	/// adjustment, so it assumes the BaseException part of m starts at m's own address. The other
	/// DestroyException overloads make the same assumption.
	/// </summary>
	internal unsafe static void DestroyException(mmt.usr.MeasurementUserException* m)
	{
		Module1.alh((eh.BaseException*)m);
	}

	/// <summary>
	/// Returns the number of chars the _count bytes at _str convert to, plus one for a terminator.
	/// The range check comes first because _count is passed to the Win32 call as int, and a larger
	/// value would wrap to a negative number. Example: five bytes that convert to five chars return
	/// 6.
	/// </summary>
	internal unsafe static uint GetWideCharCount(sbyte* _str, uint _count)
	{
		if (_count > 2147483647u)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		uint converted = (uint)Module1.MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
		// A zero result counts as a failure only when there was input. For _count 0 there is no
		// error, and the method returns 1, room for the terminator alone.
		if (converted == 0u && _count > 0u)
		{
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		return converted + 1u;
	}

	/// <summary>
	/// Converts _count bytes from _src into _dest, which holds _size chars, and writes a 16-bit
	/// zero right after the converted text. Both lengths must fit in int because they are passed to
	/// MultiByteToWideChar as int. A buffer sized by GetWideCharCount for the same input leaves
	/// exactly one slot for that zero.
	/// </summary>
	internal unsafe static void ConvertToWideChar(char* _dest, uint _size, sbyte* _src, uint _count)
	{
		if (_size <= 2147483647u && _count <= 2147483647u)
		{
			uint converted = (uint)Module1.MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
			// Success needs room for the terminator, with converted below _size, and a nonzero
			// result; only a one-char buffer may take a zero result, which leaves an empty string.
			// Example: with _size 6 and 5 chars converted, the zero goes at byte offset 10, char
			// index 5. If all 6 slots were filled, the method throws instead.
			if (converted < _size && (converted != 0u || _size == 1u))
			{
				*(short*)((ulong)(converted * 2u) + (ulong)((long)(IntPtr)_dest)) = 0;
				return;
			}
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
	}

	/// <summary>
	/// Frees the block whose address InitContainerProxy stored in the first word of m. That word is
	/// left as it was, so calling this twice on the same m hands the same block to delete again.
	/// </summary>
	internal unsafe static void FreeProxy(std.az* m)
	{
		Module1.delete(*(void**)m);
	}

	/// <summary>
	/// Each iterator holds an owner word at offset 0 and a 32-bit position at offset 4. A zero
	/// owner on m, or owners that differ, leads to a call to _invalid_parameter_noinfo; if that
	/// call returns, the positions are still compared. Example: owners both 0x1000 with positions 5
	/// and 7 return true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEqual(std.ba.bb* m, std.ba.bb* _Right)
	{
		uint owner = *(uint*)m;
		int hasOwner;
		if (owner != 0u)
		{
			hasOwner = 1;
		}
		else
		{
			hasOwner = 0;
		}
		// The second test compares _Right's owner with m's nonzero owner, so an unowned _Right
		// paired with an owned m is caught there.
		if ((byte)hasOwner == 0 || owner != *(uint*)_Right)
		{
			Module1._invalid_parameter_noinfo();
		}
		return *(int*)((ulong)((long)m + 4L)) != *(int*)((ulong)((long)_Right + 4L));
	}

	/// <summary>
	/// Same owner check and offset-4 comparison as the std.ba.bb overload.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEqual(std.bd.be* m, std.bd.be* _Right)
	{
		uint owner = *(uint*)m;
		int hasOwner;
		if (owner != 0u)
		{
			hasOwner = 1;
		}
		else
		{
			hasOwner = 0;
		}
		if ((byte)hasOwner == 0 || owner != *(uint*)_Right)
		{
			Module1._invalid_parameter_noinfo();
		}
		return *(int*)((ulong)((long)m + 4L)) != *(int*)((ulong)((long)_Right + 4L));
	}

	internal unsafe static mmt.MeasurementFactory* getMeasurementFactory()
	{
		return Module1.wt();
	}

	/// <summary>
	/// Returns the shared instance from GetMeasurementMgrInstance whatever m is. The cast to
	/// mmt.IBSMeasurement* does not adjust the address, so that interface view must begin at the
	/// start of the object.
	/// </summary>
	internal unsafe static mmt.IBSMeasurement* GetBSMeasurement(mmt.MeasurementFactory* m)
	{
		return (mmt.IBSMeasurement*)Module1.GetMeasurementMgrInstance();
	}

	/// <summary>
	/// Also returns the same pointer whatever m is; the value from vu is reinterpreted as
	/// mmt.IUSMeasurement* without any address adjustment.
	/// </summary>
	internal unsafe static mmt.IUSMeasurement* GetUSMeasurement(mmt.MeasurementFactory* m)
	{
		return (mmt.IUSMeasurement*)Module1.vu();
	}

	internal unsafe static void delete(void* m, void* t)
	{
	}

	/// <summary>
	/// Returns the address of the id embedded at byte offset 4, so the result stays valid only as
	/// long as m.
	/// </summary>
	internal unsafe static std.k* GetPhysicalQuantityId(mmt.ent.PhysicalQuantity* m)
	{
		return (std.k*)((ulong)((long)m + 4L));
	}

	/// <summary>
	/// When amj returns true for the two unit ids, value comes back unchanged and neither xn nor xo
	/// runs. Otherwise value passes through xn with fromUnit, and that result through xo with
	/// toUnit, always in that order.
	/// </summary>
	internal unsafe static double ConvertUnit(mmt.ent.PhysicalQuantity* m, double value, std.k* fromUnit, std.k* toUnit)
	{
		if (Module1.amj(fromUnit, toUnit))
		{
			return value;
		}
		double value2 = Module1.xn(m, value, fromUnit);
		return Module1.xo(m, value2, toUnit);
	}

	/// <summary>
	/// Undoes ApplyFactorAndOffset in reverse order: subtract the offset, then divide by the
	/// factor. Example: with factor 1.8 and offset 32, 212 becomes 100. A factor of 0 yields an
	/// infinity or NaN under IEEE double rules rather than an exception.
	/// </summary>
	internal unsafe static double RemoveFactorAndOffset(mmt.ent.PhysicalQuantity* m, double value, double factor, double offset)
	{
		return (value - offset) / factor;
	}

	/// <summary>
	/// Multiplies before adding the offset. Example: 100 with factor 1.8 and offset 32 gives 212,
	/// which RemoveFactorAndOffset turns back into 100.
	/// </summary>
	internal unsafe static double ApplyFactorAndOffset(mmt.ent.PhysicalQuantity* m, double value, double factor, double offset)
	{
		return value * factor + offset;
	}

	/// <summary>
	/// Reads the Unit pointer stored at byte offset 32 of the quantity, which must be non-null, and
	/// returns that unit's id address through GetUnitId, at the unit's offset 8.
	/// </summary>
	internal unsafe static std.k* GetDefaultUnitId(mmt.ent.PhysicalQuantity* m)
	{
		return Module1.GetUnitId(*(mmt.ent.Unit**)((ulong)((long)m + 32L)));
	}

	/// <summary>
	/// Same owner check and offset-4 comparison as the std.ba.bb overload.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEqual(std.bm.bn* m, std.bm.bn* _Right)
	{
		uint owner = *(uint*)m;
		int hasOwner;
		if (owner != 0u)
		{
			hasOwner = 1;
		}
		else
		{
			hasOwner = 0;
		}
		if ((byte)hasOwner == 0 || owner != *(uint*)_Right)
		{
			Module1._invalid_parameter_noinfo();
		}
		return *(int*)((ulong)((long)m + 4L)) != *(int*)((ulong)((long)_Right + 4L));
	}

	internal unsafe static void FreeProxy(std.bp* m)
	{
		Module1.delete(*(void**)m);
	}

	internal unsafe static std.bp* InitContainerProxy(std.bp* m, std.bo* _Al)
	{
		void* memory = Module1.@new(4u);
		std._Aux_cont* container;
		std._Aux_cont* auxBlock = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(void**)memory = m;
				container = (std._Aux_cont*)memory;
				constructed = true;
			}
			else
			{
				container = null;
				constructed = true;
			}
		}
		finally
		{
			// constructed is set on both branches, so this delete runs only if an exception escapes
			// before constructed is assigned.
			if (!constructed)
			{
				Module1.delete(auxBlock, memory);
			}
		}
		*(void**)m = container;
		return m;
	}

	/// <summary>
	/// Frees only _Ptr, one node per call, through delete, whatever count holds.
	/// </summary>
	internal unsafe static void DeallocateNode(std.bq* m, std.bf._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// These accessors rely on a fixed Measurement layout: quantity pointer at offset 4, variable
	/// pointer at 8, unit id at 16, name at 44 and status at 72. The name, unit id and status
	/// getters return addresses inside m, while the two pointer getters return the stored pointer
	/// values.
	/// </summary>
	internal unsafe static std.k* GetMeasurementName(mmt.ent.Measurement* m)
	{
		return (std.k*)((ulong)((long)m + 44L));
	}

	internal unsafe static mmt.IVariable* GetMeasurementVariable(mmt.ent.Measurement* m)
	{
		return *(mmt.IVariable**)((ulong)((long)m + 8L));
	}

	internal unsafe static std.k* GetMeasurementUnitId(mmt.ent.Measurement* m)
	{
		return (std.k*)((ulong)((long)m + 16L));
	}

	internal unsafe static mmt.ent.PhysicalQuantity* GetMeasurementPhysicalQuantity(mmt.ent.Measurement* m)
	{
		return *(mmt.ent.PhysicalQuantity**)((ulong)((long)m + 4L));
	}

	internal unsafe static std.k* GetMeasurementPhysicalQuantityId(mmt.ent.Measurement* m)
	{
		return Module1.GetPhysicalQuantityId(*(mmt.ent.PhysicalQuantity**)((ulong)((long)m + 4L)));
	}

	/// <summary>
	/// Follows the quantity pointer at offset 4 and returns the address 36 bytes into that
	/// quantity; GetUnitName uses the same offset inside a Unit.
	/// </summary>
	internal unsafe static std.l* GetMeasurementPhysicalQuantityName(mmt.ent.Measurement* m)
	{
		return (std.l*)((long)(*(void**)((ulong)((long)m + 4L))) + 36L);
	}

	/// <summary>
	/// Looks up the name through xr, passing the measurement's quantity pointer and the address of
	/// its own unit id at offset 16.
	/// </summary>
	internal unsafe static std.l* GetMeasurementUnitName(mmt.ent.Measurement* m)
	{
		return Module1.xr(*(mmt.ent.PhysicalQuantity**)((ulong)((long)m + 4L)), (std.k*)((ulong)((long)m + 16L)));
	}

	/// <summary>
	/// Passes alb the status slot at offset 72, the same address GetMeasurementStatus returns, with
	/// status as the second argument. alb is a ThisCall import, so the slot is its object argument.
	/// </summary>
	internal unsafe static void SetMeasurementStatus(mmt.ent.Measurement* m, std.k* status)
	{
		Module1.alb((std.k*)((ulong)((long)m + 72L)), status);
	}

	internal unsafe static std.k* GetMeasurementStatus(mmt.ent.Measurement* m)
	{
		return (std.k*)((ulong)((long)m + 72L));
	}

	internal unsafe static void FreeProxy(std.co* m)
	{
		Module1.delete(*(void**)m);
	}

	internal unsafe static void FreeProxy(std.cq* m)
	{
		Module1.delete(*(void**)m);
	}

	internal unsafe static std.co* InitContainerProxy(std.co* m, std.cn* _Al)
	{
		void* memory = Module1.@new(4u);
		std._Aux_cont* container;
		std._Aux_cont* auxBlock = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(void**)memory = m;
				container = (std._Aux_cont*)memory;
				constructed = true;
			}
			else
			{
				container = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(auxBlock, memory);
			}
		}
		*(void**)m = container;
		return m;
	}

	internal unsafe static void DeallocateNode(std.cs* m, std.cr._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// Same linking again, for the std.cq proxy.
	/// </summary>
	internal unsafe static std.cq* InitContainerProxy(std.cq* m, std.cp* _Al)
	{
		void* memory = Module1.@new(4u);
		std._Aux_cont* container;
		std._Aux_cont* auxBlock = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(void**)memory = m;
				container = (std._Aux_cont*)memory;
				constructed = true;
			}
			else
			{
				container = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete(auxBlock, memory);
			}
		}
		*(void**)m = container;
		return m;
	}

	internal unsafe static void DeallocateNode(std.ct* m, std.bc._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// The three iterators are structs passed by value, so aaq works on copies and the caller's
	/// iterators stay as they were. A defaulted forward_iterator_tag is passed as the last
	/// argument.
	/// </summary>
	internal unsafe static void InsertRange(std.ba* m, std.ba.bb _Where, std.ba.bb _First, std.ba.bb _Last)
	{
		std.forward_iterator_tag forward_iterator_tag = default(std.forward_iterator_tag);
		Module1.aaq(m, _Where, _First, _Last, forward_iterator_tag);
	}

	/// <summary>
	/// Unit layout read by these getters: id at offset 8, name at 36, factor as a double at 64 and
	/// offset as a double at 72. The id and name getters return addresses inside m, while the
	/// factor and offset getters return copies of the doubles.
	/// </summary>
	internal unsafe static std.k* GetUnitId(mmt.ent.Unit* m)
	{
		return (std.k*)((ulong)((long)m + 8L));
	}

	internal unsafe static std.l* GetUnitName(mmt.ent.Unit* m)
	{
		return (std.l*)((ulong)((long)m + 36L));
	}

	internal unsafe static double GetUnitFactor(mmt.ent.Unit* m)
	{
		return *(double*)((ulong)((long)m + 64L));
	}

	internal unsafe static double GetUnitOffset(mmt.ent.Unit* m)
	{
		return *(double*)((ulong)((long)m + 72L));
	}

	/// <summary>
	/// Hands the value's address to akp as std.k*; EraseSubtree and DestroyNodeValue do the same
	/// with the value at node offset 12.
	/// </summary>
	internal unsafe static void DestroyValue(std.dg* m)
	{
		Module1.akp((std.k*)m);
	}

	/// <summary>
	/// Same owner check as IteratorNotEqual, but returns true when the offset-4 positions match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEqual(std.db.const_iterator* m, std.db.const_iterator* _Right)
	{
		uint owner = *(uint*)m;
		int hasOwner;
		if (owner != 0u)
		{
			hasOwner = 1;
		}
		else
		{
			hasOwner = 0;
		}
		if ((byte)hasOwner == 0 || owner != *(uint*)_Right)
		{
			Module1._invalid_parameter_noinfo();
		}
		return *(int*)((ulong)((long)m + 4L)) == *(int*)((ulong)((long)_Right + 4L));
	}

	/// <summary>
	/// Same owner check and offset-4 comparison as the std.ba.bb overload.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEqual(std.db.const_iterator* m, std.db.const_iterator* _Right)
	{
		uint owner = *(uint*)m;
		int hasOwner;
		if (owner != 0u)
		{
			hasOwner = 1;
		}
		else
		{
			hasOwner = 0;
		}
		if ((byte)hasOwner == 0 || owner != *(uint*)_Right)
		{
			Module1._invalid_parameter_noinfo();
		}
		return *(int*)((ulong)((long)m + 4L)) != *(int*)((ulong)((long)_Right + 4L));
	}

	internal unsafe static void FreeProxy(std.di* m)
	{
		Module1.delete(*(void**)m);
	}

	/// <summary>
	/// Node layout used by these helpers: left child pointer at offset 0, parent at 4, right child
	/// at 8, value at 12, a color byte at 44 and a nil byte at 45. Each helper returns the field's
	/// address, so callers can read or write it in place.
	/// </summary>
	internal unsafe static sbyte* NodeIsNil(std.dj._Node* _Pnode)
	{
		return (sbyte*)((ulong)((long)_Pnode + 45L));
	}

	internal unsafe static std.dj._Node** NodeLeft(std.dj._Node* _Pnode)
	{
		return (std.dj._Node**)_Pnode;
	}

	internal unsafe static std.dj._Node** NodeRight(std.dj._Node* _Pnode)
	{
		return (std.dj._Node**)((ulong)((long)_Pnode + 8L));
	}

	/// <summary>
	/// Reads a 32-bit value at the tree's offset 24 as a node address and returns that node's
	/// offset-4 slot, the one NodeParent names; TreeEnd and TreeRightmost start from the same
	/// stored node.
	/// </summary>
	internal unsafe static std.dj._Node** TreeRoot(std.db* m)
	{
		return (std.dj._Node**)((long)(*(int*)((ulong)((long)m + 24L))) + 4L);
	}

	/// <summary>
	/// The result comes straight from amz applied to the two keys.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool KeyLess(std.dd* m, std.k* _Left, std.k* _Right)
	{
		return Module1.amz(_Left, _Right);
	}

	internal unsafe static sbyte* NodeColor(std.dj._Node* _Pnode)
	{
		return (sbyte*)((ulong)((long)_Pnode + 44L));
	}

	internal unsafe static std.dj._Node** NodeParent(std.dj._Node* _Pnode)
	{
		return (std.dj._Node**)((ulong)((long)_Pnode + 4L));
	}

	internal unsafe static void DeallocateNode(std.dk* m, std.dj._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	/// <summary>
	/// Frees every node under _Rootnode and stops at nodes whose nil byte at offset 45 is nonzero,
	/// which are left in place. It recurses into right children and loops down left children, so
	/// recursion depth grows only with right links. Example: root R with leaf children L and X
	/// returns from erasing X, frees R, moves to L, frees L, then stops at nil.
	/// </summary>
	internal unsafe static void EraseSubtree(std.db* m, std.dj._Node* _Rootnode)
	{
		std.dj._Node* next = _Rootnode;
		if (*(sbyte*)((ulong)((long)_Rootnode + 45L)) == 0)
		{
			do
			{
				Module1.EraseSubtree(m, *(std.dj._Node**)((ulong)((long)next + 8L)));
				// The left child is read before the node is freed, because the node's memory is
				// gone after delete.
				next = *(std.dj._Node**)next;
				std.dg* value = (std.dg*)((ulong)((long)_Rootnode + 12L));
				// Each node's value at offset 12 goes through akp before the node itself is
				// deleted, since the value lives inside the node's memory.
				Module1.akp((std.k*)value);
				Module1.delete((void*)_Rootnode);
				_Rootnode = next;
			}
			while (*(sbyte*)((ulong)((long)next + 45L)) == 0);
		}
	}

	/// <summary>
	/// Runs akp on the value at offset 12 but keeps the node's memory; DeallocateNode frees that,
	/// and the value must be handled first because it sits inside the node.
	/// </summary>
	internal unsafe static void DestroyNodeValue(std.dk* m, std.dj._Node* _Ptr)
	{
		std.dg* value = (std.dg*)((ulong)((long)_Ptr + 12L));
		Module1.akp((std.k*)value);
	}

	/// <summary>
	/// Swaps the two bytes through a temporary; when both pointers name the same byte, nothing is
	/// written.
	/// </summary>
	internal unsafe static void SwapChars(sbyte* _Left, sbyte* _Right)
	{
		if (_Left != _Right)
		{
			sbyte b = *_Left;
			*_Left = *_Right;
			*_Right = b;
		}
	}

	internal unsafe static mmt.ent.MeasurementMgr* GetMeasurementMgrInstance()
	{
		if (Module1.pm == null)
		{
			mmt.ent.MeasurementMgr* allocated = (mmt.ent.MeasurementMgr*)Module1.@new(48u);
			bool constructed = false;
			mmt.ent.MeasurementMgr* instance;
			try
			{
				if (allocated != null)
				{
					instance = Module1.adm(allocated);
					constructed = true;
				}
				else
				{
					instance = null;
					constructed = true;
				}
			}
			finally
			{
				// constructed is set on both branches, so the raw memory is freed only if the
				// constructor adm throws.
				if (!constructed)
				{
					Module1.delete((void*)allocated);
				}
			}
			Module1.pm = instance;
		}
		return (mmt.ent.MeasurementMgr*)Module1.pm;
	}

	internal unsafe static void DestroyMeasurementMgr(mmt.ent.MeasurementMgr* m)
	{
	}

	/// <summary>
	/// Finds the quantity through adt with physQuantId, then returns the id address of the Unit
	/// stored at that quantity's offset 32.
	/// </summary>
	internal unsafe static std.k* GetDefaultUnitId(mmt.ent.MeasurementMgr* m, std.k* physQuantId)
	{
		return Module1.GetDefaultUnitId(Module1.adt(m, physQuantId));
	}

	/// <summary>
	/// Runs adt once and uses its result twice, first to get the default unit id and then, together
	/// with that id, as input to xr.
	/// </summary>
	internal unsafe static std.l* GetDefaultUnitName(mmt.ent.MeasurementMgr* m, std.k* physQuantId)
	{
		mmt.ent.PhysicalQuantity* quantity = Module1.adt(m, physQuantId);
		std.k* unitId = Module1.GetDefaultUnitId(quantity);
		return Module1.xr(quantity, unitId);
	}

	internal unsafe static std.l* GetUnitName(mmt.ent.MeasurementMgr* m, std.k* physQuantId, std.k* unitId)
	{
		return Module1.xr(Module1.adt(m, physQuantId), unitId);
	}

	/// <summary>
	/// Fills _Result in place: offset 4 gets the node address stored at the tree's offset 24, and
	/// offset 0 gets the tree's first word. This matches the owner-and-position layout the iterator
	/// comparisons read.
	/// </summary>
	internal unsafe static std.dr.iterator* TreeEnd(std.dr* m, std.dr.iterator* _Result)
	{
		*(void**)((ulong)((long)_Result + 4L)) = *(void**)((ulong)((long)m + 24L));
		*(void**)_Result = *(void**)m;
		return _Result;
	}

	/// <summary>
	/// Same owner check and offset-4 comparison as the std.ba.bb overload.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEqual(std.dr.const_iterator* m, std.dr.const_iterator* _Right)
	{
		uint owner = *(uint*)m;
		int hasOwner;
		if (owner != 0u)
		{
			hasOwner = 1;
		}
		else
		{
			hasOwner = 0;
		}
		if ((byte)hasOwner == 0 || owner != *(uint*)_Right)
		{
			Module1._invalid_parameter_noinfo();
		}
		return *(int*)((ulong)((long)m + 4L)) != *(int*)((ulong)((long)_Right + 4L));
	}

	internal unsafe static void DestroyValue(std.dt* m)
	{
		Module1.akp((std.k*)m);
	}

	/// <summary>
	/// Frees the block named by m's first word, typed here as std.dw._Node** but passed to delete
	/// like the other FreeProxy overloads.
	/// </summary>
	internal unsafe static void FreeProxy(std.du* m)
	{
		Module1.delete(*(std.dw._Node***)m);
	}

	/// <summary>
	/// Returns the address of the value at offset 12, the same spot DestroyNodeValue passes to akp.
	/// </summary>
	internal unsafe static std.k* NodeValue(std.dw._Node* _Pnode)
	{
		return (std.k*)((ulong)((long)_Pnode + 12L));
	}

	/// <summary>
	/// Same walk as the std.db overload: it recurses on right children, loops on left children,
	/// runs akp on each value at offset 12 and stops at nil nodes.
	/// </summary>
	internal unsafe static void EraseSubtree(std.dr* m, std.dw._Node* _Rootnode)
	{
		std.dw._Node* next = _Rootnode;
		if (*(sbyte*)((ulong)((long)_Rootnode + 45L)) == 0)
		{
			do
			{
				Module1.EraseSubtree(m, *(std.dw._Node**)((ulong)((long)next + 8L)));
				next = *(std.dw._Node**)next;
				std.dt* value = (std.dt*)((ulong)((long)_Rootnode + 12L));
				Module1.akp((std.k*)value);
				Module1.delete((void*)_Rootnode);
				_Rootnode = next;
			}
			while (*(sbyte*)((ulong)((long)next + 45L)) == 0);
		}
	}

	/// <summary>
	/// Returns the offset-8 slot, the one NodeRight names, of the node whose address is stored at
	/// the tree's offset 24; TreeRoot reads the offset-4 slot of that same node.
	/// </summary>
	internal unsafe static std.dw._Node** TreeRightmost(std.dr* m)
	{
		return (std.dw._Node**)((long)(*(int*)((ulong)((long)m + 24L))) + 8L);
	}

	internal unsafe static std.dw._Node** TreeRoot(std.dr* m)
	{
		return (std.dw._Node**)((long)(*(int*)((ulong)((long)m + 24L))) + 4L);
	}

	/// <summary>
	/// Returns true when the offset-4 positions match, after the same owner check as the other
	/// comparisons.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEqual(std.dr.const_iterator* m, std.dr.const_iterator* _Right)
	{
		uint owner = *(uint*)m;
		int hasOwner;
		if (owner != 0u)
		{
			hasOwner = 1;
		}
		else
		{
			hasOwner = 0;
		}
		if ((byte)hasOwner == 0 || owner != *(uint*)_Right)
		{
			Module1._invalid_parameter_noinfo();
		}
		return *(int*)((ulong)((long)m + 4L)) == *(int*)((ulong)((long)_Right + 4L));
	}

	/// <summary>
	/// Reads the node pointer at the iterator's offset 4, the same position word the iterator
	/// comparisons test.
	/// </summary>
	internal unsafe static std.dw._Node* IteratorNode(std.dr.const_iterator* m)
	{
		return *(std.dw._Node**)((ulong)((long)m + 4L));
	}

	internal unsafe static sbyte* NodeIsNil(std.dw._Node* _Pnode)
	{
		return (sbyte*)((ulong)((long)_Pnode + 45L));
	}

	internal unsafe static std.dw._Node** NodeLeft(std.dw._Node* _Pnode)
	{
		return (std.dw._Node**)_Pnode;
	}

	internal unsafe static std.dw._Node** NodeParent(std.dw._Node* _Pnode)
	{
		return (std.dw._Node**)((ulong)((long)_Pnode + 4L));
	}

	internal unsafe static std.dw._Node** NodeRight(std.dw._Node* _Pnode)
	{
		return (std.dw._Node**)((ulong)((long)_Pnode + 8L));
	}

	/// <summary>
	/// The key sits at offset 0 of the value, so the value's own address is returned as std.k*.
	/// </summary>
	internal unsafe static std.k* GetKey(std.dt* _Val)
	{
		return (std.k*)_Val;
	}

	internal unsafe static void DeallocateNode(std.dy* m, std.dw._Node* _Ptr, uint count)
	{
		Module1.delete(_Ptr);
	}

	internal unsafe static void DestroyNodeValue(std.dy* m, std.dw._Node* _Ptr)
	{
		std.dt* value = (std.dt*)((ulong)((long)_Ptr + 12L));
		Module1.akp((std.k*)value);
	}

	/// <summary>
	/// Moves the iterator in place through afe and returns the same pointer; IteratorIncrement does
	/// the same through afd.
	/// </summary>
	internal unsafe static std.dr.const_iterator* IteratorDecrement(std.dr.const_iterator* m)
	{
		Module1.afe(m);
		return m;
	}

	internal unsafe static std.dr.const_iterator* IteratorIncrement(std.dr.const_iterator* m)
	{
		Module1.afd(m);
		return m;
	}

	internal unsafe static sbyte* NodeColor(std.dw._Node* _Pnode)
	{
		return (sbyte*)((ulong)((long)_Pnode + 44L));
	}

	internal unsafe static void DestroyException(mmt.ent.FailedToConvertUnitException* m)
	{
		Module1.alh((eh.BaseException*)m);
	}

	internal unsafe static void DestroyException(mmt.ent.UnsupportedUnitException* m)
	{
		Module1.alh((eh.BaseException*)m);
	}

	internal unsafe static void DestroyException(mmt.ent.UnsupportedPhysicalQuantityException* m)
	{
		Module1.alh((eh.BaseException*)m);
	}

	/// <summary>
	/// The pointer at DiscreteVariable offset 136 is returned here as mmt.IDiscreteValue* and used
	/// by the methods below as mmt.ent.DiscreteValue*. Both are plain casts, so both views must
	/// start at the same address.
	/// </summary>
	internal unsafe static mmt.IDiscreteValue* GetCurrentDiscreteValue(mmt.ent.DiscreteVariable* m)
	{
		return *(mmt.IDiscreteValue**)((ulong)((long)m + 136L));
	}

	internal unsafe static ctl.GenericDataType* GetDiscreteVariableValue(mmt.ent.DiscreteVariable* m)
	{
		return Module1.GetDiscreteValueData(*(mmt.ent.DiscreteValue**)((ulong)((long)m + 136L)));
	}

	internal unsafe static void SetDiscreteVariableValue(mmt.ent.DiscreteVariable* m, ctl.GenericDataType* gdt)
	{
		Module1.aih(*(mmt.ent.DiscreteValue**)((ulong)((long)m + 136L)), gdt);
	}

	/// <summary>
	/// Passes gdt to aia on the current value object first, and only after that returns does afx
	/// run on the variable.
	/// </summary>
	internal unsafe static void UpdateDiscreteVariableValue(mmt.ent.DiscreteVariable* m, ctl.GenericDataType* gdt)
	{
		Module1.aia(*(mmt.ent.DiscreteValue**)((ulong)((long)m + 136L)), gdt);
		Module1.afx(m);
	}

	/// <summary>
	/// Returns the address of the std.ba member embedded at offset 140, right after the pointer at
	/// 136.
	/// </summary>
	internal unsafe static std.ba* GetDiscreteVariableValues(mmt.ent.DiscreteVariable* m)
	{
		return (std.ba*)((ulong)((long)m + 140L));
	}

	internal unsafe static void ResetDiscreteVariableValue(mmt.ent.DiscreteVariable* m)
	{
		Module1.aii(*(mmt.ent.DiscreteValue**)((ulong)((long)m + 136L)));
	}

	internal unsafe static void DestroyException(mmt.ent.UnsupportedTypeException* m)
	{
		Module1.alh((eh.BaseException*)m);
	}

	internal unsafe static void DestroyException(mmt.ent.CreateMeasurementFailedException* m)
	{
		Module1.alh((eh.BaseException*)m);
	}

	/// <summary>
	/// ContinuousVariable keeps seven GenericDataType members in place, 96 bytes apart: value at
	/// 136, minimum 232, maximum 328, lower limit 424, upper limit 520, resolution 616 and default
	/// 712. Each getter returns the member's address, so writes through it change the variable.
	/// </summary>
	internal unsafe static ctl.GenericDataType* GetContinuousValue(mmt.ent.ContinuousVariable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 136L));
	}

	internal unsafe static ctl.GenericDataType* GetContinuousDefault(mmt.ent.ContinuousVariable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 712L));
	}

	internal unsafe static ctl.GenericDataType* GetContinuousMinimum(mmt.ent.ContinuousVariable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 232L));
	}

	internal unsafe static ctl.GenericDataType* GetContinuousMaximum(mmt.ent.ContinuousVariable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 328L));
	}

	internal unsafe static ctl.GenericDataType* GetContinuousLowerLimit(mmt.ent.ContinuousVariable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 424L));
	}

	internal unsafe static ctl.GenericDataType* GetContinuousUpperLimit(mmt.ent.ContinuousVariable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 520L));
	}

	internal unsafe static ctl.GenericDataType* GetContinuousResolution(mmt.ent.ContinuousVariable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 616L));
	}

	internal unsafe static void SetExceptionLocation(mmt.ent.MeasurementEnterpriseException* m, sbyte* fileName, int lineNumber)
	{
		// The location is recorded on this object's own BaseException part.
		Module1.akr((eh.BaseException*)m, fileName, lineNumber);
	}

	internal unsafe static void DestroyException(mmt.res.MeasurementResourceException* m)
	{
		Module1.alh((eh.BaseException*)m);
	}

	internal unsafe static void DestroyException(mmt.ent.CreatePhysicalQuantityFailedException* m)
	{
		Module1.alh((eh.BaseException*)m);
	}

	internal unsafe static void DestroyException(mmt.ent.CreateEntMgrFailedException* m)
	{
		Module1.alh((eh.BaseException*)m);
	}

	/// <summary>
	/// DiscreteValue layout: id at 8, name presentation at 104, image at 132 and data at 160. The
	/// getters return those addresses, and the setters pass the same addresses to ald or alb as the
	/// object argument.
	/// </summary>
	internal unsafe static ctl.GenericDataType* GetDiscreteValueId(mmt.ent.DiscreteValue* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 8L));
	}

	internal unsafe static std.l* GetNamePresentation(mmt.ent.DiscreteValue* m)
	{
		return (std.l*)((ulong)((long)m + 104L));
	}

	internal unsafe static std.k* GetImage(mmt.ent.DiscreteValue* m)
	{
		return (std.k*)((ulong)((long)m + 132L));
	}

	internal unsafe static void SetNamePresentation(mmt.ent.DiscreteValue* m, std.l* namePresentation)
	{
		Module1.ald((std.l*)((ulong)((long)m + 104L)), namePresentation);
	}

	internal unsafe static void SetImage(mmt.ent.DiscreteValue* m, std.k* image)
	{
		Module1.alb((std.k*)((ulong)((long)m + 132L)), image);
	}

	internal unsafe static ctl.GenericDataType* GetDiscreteValueData(mmt.ent.DiscreteValue* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 160L));
	}

	internal unsafe static ctl.GenericDataType* GetVariableValue(mmt.ent.Variable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 8L));
	}

	internal unsafe static ctl.GenericDataType* GetVariableMinimum(mmt.ent.Variable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 8L));
	}

	internal unsafe static ctl.GenericDataType* GetVariableMaximum(mmt.ent.Variable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 8L));
	}

	internal unsafe static ctl.GenericDataType* GetVariableDefault(mmt.ent.Variable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 8L));
	}

	internal unsafe static ctl.GenericDataType* GetVariableResolution(mmt.ent.Variable* m)
	{
		return (ctl.GenericDataType*)((ulong)((long)m + 8L));
	}

	internal unsafe static mmt.IDiscreteValue* GetVariableDiscreteValue(mmt.ent.Variable* m)
	{
		return null;
	}

	internal unsafe static std.ba* GetVariableValues(mmt.ent.Variable* m)
	{
		return (std.ba*)((ulong)((long)m + 104L));
	}

	/// <summary>
	/// Returns true when __native_dllmain_reason holds uint.MaxValue, or when
	/// __native_vcclrit_reason holds anything other than uint.MaxValue. Otherwise the result is
	/// true only when the dllmain reason is neither 1 nor 0. Example: reason 2 with the vcclrit
	/// reason at uint.MaxValue gives true, and reason 1 gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSafeForManagedCode()
	{
		int inDllMain;
		if (Module1.__native_dllmain_reason == 4294967295u)
		{
			inDllMain = 0;
		}
		else
		{
			inDllMain = 1;
		}
		if ((byte)inDllMain == 0)
		{
			return true;
		}
		int inVcclrit;
		if (Module1.__native_vcclrit_reason == 4294967295u)
		{
			inVcclrit = 0;
		}
		else
		{
			inVcclrit = 1;
		}
		if ((byte)inVcclrit != 0)
		{
			return true;
		}
		int safe;
		if ((byte)((Module1.__native_dllmain_reason == 1u) ? 1 : 0) == 0 && (byte)((Module1.__native_dllmain_reason == 0u) ? 1 : 0) == 0)
		{
			safe = 1;
		}
		else
		{
			safe = 0;
		}
		return (byte)safe != 0;
	}

	/// <summary>
	/// Returns 0 in every case and does not read cookie.
	/// </summary>
	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(2147483647);
		return 0;
	}

	/// <summary>
	/// NativeExitCallback clears both done-flags, which lets this report true again afterwards.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NeedsInitialization()
	{
		int needed;
		// Initialization is needed when either of two conditions holds and its matching done-flag
		// (InitializedPerProcess or InitializedNative) is still clear. The second condition also
		// requires the native startup state to be uninitialized, which keeps a half-started native
		// runtime from being started twice.
		if ((Module1.HasPerProcess() && !Module1.InitializedPerProcess) || (Module1.HasNative() && !Module1.InitializedNative && (ulong)Module1.__native_startup_state == 0uL))
		{
			needed = 1;
		}
		else
		{
			needed = 0;
		}
		return (byte)needed != 0;
	}

	/// <summary>
	/// Each Reset method writes one field back to its starting value of 0, false or State.mq; none
	/// of them touch the lock or exit-list fields.
	/// </summary>
	internal static void ResetDomainInitialized()
	{
		Module1.domainInitialized = 0;
	}

	internal static void ResetDomainUnloaded()
	{
		Module1.domainUnloaded = 0;
	}

	internal static void ResetIsDefaultDomain()
	{
		Module1.isDefaultDomain = false;
	}

	internal static void ResetVtablesState()
	{
		Module1.vtablesState = b.Progress.State.mq;
	}

	internal static void ResetNativeState()
	{
		Module1.nativeState = b.Progress.State.mq;
	}

	internal static void ResetPerProcessState()
	{
		Module1.perProcessState = b.Progress.State.mq;
	}

	internal static void ResetPerAppDomainState()
	{
		Module1.perAppDomainState = b.Progress.State.mq;
	}

	/// <summary>
	/// Stores this stage's failure message in m's handle before calling aja, so any catch that
	/// reads GetGCHandleTarget after aja fails reports this message.
	/// </summary>
	internal unsafe static void InitializeDefaultAppDomain(b.LanguageSupport* m)
	{
		Module1.SetGCHandleTarget((ei*)m, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.aja();
	}

	/// <summary>
	/// Records its own failure message in m's handle, then passes DomainUnload to anh.
	/// DomainUnload's checks on domainInitialized and domainUnloaded keep it from running its
	/// cleanup twice.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void InitializeUninitializer(b.LanguageSupport* m)
	{
		Module1.SetGCHandleTarget((ei*)m, "The C++ module failed to load during registration for the unload events.\n");
		Module1.anh(new EventHandler(Module1.DomainUnload));
	}

	internal static void CallAppExit()
	{
		Module1._app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback, then clears InitializedPerProcess. _cexit runs only when ux is set,
	/// after which the startup state goes back to __uninitialized and ux is cleared.
	/// InitializedNative is cleared either way, and the method always returns 0.
	/// </summary>
	internal unsafe static int NativeExitCallback(void* cookie)
	{
		Module1._exit_callback();
		Module1.InitializedPerProcess = false;
		if (Module1.ux)
		{
			Module1._cexit();
			Module1.__native_startup_state = __enative_startup_state.__uninitialized;
			Module1.ux = false;
		}
		Module1.InitializedNative = false;
		return 0;
	}

	/// <summary>
	/// Runs only when domainInitialized is nonzero and this call is the one that swaps
	/// domainUnloaded from 0 to 1, so repeated unload notifications clean up once. It lowers uu,
	/// which InitializeLanguageSupport raised, captures whether that reached 0, runs
	/// _app_exit_callback, and calls ajr only in that zero case.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		if (Module1.domainInitialized != 0 && Interlocked.Exchange(ref Module1.domainUnloaded, 1) == 0)
		{
			bool wasLast = Interlocked.Decrement(ref Module1.uu) == 0;
			Module1._app_exit_callback();
			if (wasLast)
			{
				Module1.ajr();
			}
		}
	}

	/// <summary>
	/// Undoes the increment made by InitializeLanguageSupport and runs CallAppExit, then calls ajr
	/// when uu reached 0. Any failure is passed to ang along with the original innerException; the
	/// untyped catch handles throws that are not Exception objects and passes null instead.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void CleanupLanguageSupport(b.LanguageSupport* m, Exception innerException)
	{
		try
		{
			bool wasLast = Interlocked.Decrement(ref Module1.uu) == 0;
			Module1.CallAppExit();
			if (wasLast)
			{
				Module1.ajr();
			}
		}
		catch (Exception ex)
		{
			Module1.ang(innerException, ex);
		}
		catch
		{
			Module1.ang(innerException, null);
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void InitializeLanguageSupport(b.LanguageSupport* m)
	{
		bool counted = false;
		// The empty try with the increment in the finally makes the counter update and the assignment of counted
		// happen together. If an asynchronous abort landed between them, cleanup would
		// either be skipped or decrement a count that was never raised.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// The generic message goes in first, so a failure before any later stage writes its
			// own message still has text to report.
			Module1.SetGCHandleTarget((ei*)m, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref Module1.uu);
				counted = true;
			}
			// This is the actual initialization. Anything it throws reaches the handlers below,
			// which undo the counter only when counted shows it was raised.
			Module1.ajo(m);
		}
		catch (Exception innerException)
		{
			// Cleanup runs only if the increment happened. ane then reports whatever message m's
			// handle holds at that moment, which a later stage may have replaced.
			if (counted)
			{
				Module1.CleanupLanguageSupport(m, innerException);
			}
			Module1.ane(Module1.GetGCHandleTarget((ei*)m), innerException);
		}
		catch
		{
			if (counted)
			{
				Module1.CleanupLanguageSupport(m, null);
			}
			Module1.ane(Module1.GetGCHandleTarget((ei*)m), null);
		}
	}

	/// <summary>
	/// Allocates the GCHandle that every other LanguageSupport method reads from m's first word, so
	/// it must run before them; DestroyLanguageSupport frees it.
	/// </summary>
	internal unsafe static b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* m)
	{
		Module1.AllocateGCHandle((ei*)m);
		return m;
	}

	internal unsafe static void DestroyLanguageSupport(b.LanguageSupport* m)
	{
		Module1.FreeGCHandle((ei*)m);
	}

	/// <summary>
	/// GCHandle.Alloc(null) creates a normal handle with no target. Its IntPtr form is stored in
	/// the first word of _Pm for SetGCHandleTarget to fill later, and each handle has to be
	/// released through FreeGCHandle.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ei* AllocateGCHandle(ei* _Pm)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(void**)_Pm = intPtr.ToPointer();
		return _Pm;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. After this, Set or Get on the same object fails,
	/// because a zero IntPtr does not convert back to a valid GCHandle.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeGCHandle(ei* _Pm)
	{
		IntPtr intPtr = new IntPtr((void*)(*(void**)_Pm));
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Free();
		*(void**)_Pm = (void*)IntPtr.Zero.ToPointer();
	}

	/// <summary>
	/// Replaces the target on the existing handle rather than allocating a new one, so repeated
	/// calls keep one handle and only the last string is kept.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ei* SetGCHandleTarget(ei* _Pm, string obj)
	{
		IntPtr intPtr = new IntPtr((void*)(*(void**)_Pm));
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Target = obj;
		return _Pm;
	}

	/// <summary>
	/// The cast to string holds because SetGCHandleTarget stores only strings; before any Set it
	/// returns null.
	/// </summary>
	internal unsafe static string GetGCHandleTarget(ei* _Pm)
	{
		IntPtr intPtr = new IntPtr((void*)(*(void**)_Pm));
		GCHandle gchandle = (GCHandle)intPtr;
		return (string)gchandle.Target;
	}

	/// <summary>
	/// Rebuilds a GCHandle from lockHandle when that is nonzero and returns it boxed as a
	/// ValueType; returns null when lockHandle is zero.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType GetLockHandle()
	{
		if (Module1.lockHandle != (void*)IntPtr.Zero.ToPointer())
		{
			IntPtr value = new IntPtr(Module1.lockHandle);
			return (ValueType)GCHandle.FromIntPtr(value);
		}
		return null;
	}

	/// <summary>
	/// True exactly when ake returns a non-null object; EnterLock, ExitLock and EnsureLock all
	/// decide through this.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool HasLock()
	{
		int hasLock;
		if (Module1.ake() == null)
		{
			hasLock = 0;
		}
		else
		{
			hasLock = 1;
		}
		return (byte)hasLock != 0;
	}

	/// <summary>
	/// When no lock exists, it makes a new object, zeroes lockHandle, passes the object to akd and
	/// restarts the count at 0; on both paths it then adds one. Example: the first call leaves
	/// lockRefCount at 1, and if HasLock is true by then a second call leaves 2 without creating
	/// another object.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void AddLockRef()
	{
		if (!Module1.HasLock())
		{
			object obj = new object();
			Module1.lockHandle = (void*)IntPtr.Zero.ToPointer();
			Module1.akd(obj);
			Module1.lockRefCount = 0;
		}
		Module1.lockRefCount++;
	}

	/// <summary>
	/// Enters the monitor of the object from ake and returns true, or returns false at once when
	/// there is no lock. ExitLock should follow only a true result.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnterLock()
	{
		bool result = false;
		if (Module1.HasLock())
		{
			Monitor.Enter(Module1.ake());
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool ExitLock()
	{
		bool result = false;
		if (Module1.HasLock())
		{
			Monitor.Exit(Module1.ake());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a reference, creating the lock if needed, and reports whether a lock now exists; the
	/// reference is counted even when the result is false.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureLock()
	{
		Module1.AddLockRef();
		return Module1.HasLock();
	}

	/// <summary>
	/// Lowers lockRefCount and calls akf exactly when it reaches 0. Each call should match an
	/// earlier AddLockRef or EnsureLock, since an extra call takes the count below 0 and akf is
	/// then not reached.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ReleaseLockRef()
	{
		Module1.lockRefCount--;
		if (Module1.lockRefCount == 0)
		{
			Module1.akf();
		}
	}

	/// <summary>
	/// Returns 1 only when EnsureLock reports a lock; it then takes 128 bytes from
	/// Marshal.AllocHGlobal, stores the encoded address in both ve and vf, and sets vd to 32.
	/// Otherwise it returns 0 and leaves those three as they were. AllocHGlobal throws
	/// OutOfMemoryException on failure rather than returning zero.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool expected = true;
		int result = 0;
		if (Module1.EnsureLock() == expected)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			Module1.ve = (delegate*<void>*)Module1._encode_pointer(intPtr.ToPointer());
			Module1.vf = Module1.ve;
			Module1.vd = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Sets up the app-domain exit fields the same way, but returns 1 whether or not EnsureLock
	/// found a lock, leaving the fields unchanged in the second case.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool expected = true;
		if (Module1.EnsureLock() == expected)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1._encode_pointer(intPtr.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Returns the handle of the module that defines b.ThisModule; ResolveMethodToken resolves its
	/// tokens against this module.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return (typeof(b.ThisModule)).Module.ModuleHandle;
	}

	/// <summary>
	/// The numeric value of methodToken is taken as a metadata token: cast to int, resolved in this
	/// module, and turned into the method's native entry address with GetFunctionPointer. A value
	/// that is not a method token of this module makes ResolveMethodHandle throw.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodToken(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
