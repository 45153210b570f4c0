/*
 * Lazily creates one native user access manager and one remote access manager, and forwards
 * connection, tunnel and certificate requests through them. Most helpers read or write fields of
 * native objects at fixed byte offsets, and those offsets assume 4-byte pointers. Native models
 * reach their managed wrappers and WPF windows through GCHandles stored inside the native objects.
 * Container helpers walk and free tree nodes, fill, move and swap 56-byte entries holding two
 * strings, and convert narrow text to wide. The rest runs module startup and shutdown: a GCHandle
 * holds the message for the current load phase, InitializationCount counts loads, domain unload
 * runs the exit callbacks at most once per guard reset, and a counted sync object backs the module
 * and app-domain exit lists.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections;
using System.Configuration.Assemblies;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Runtime.ConstrainedExecution;
using System.Windows;
using System.Windows.Controls;

internal unsafe partial class Module1{
  /// <summary>
  /// Every static here carries FixedAddressValueType, so each field keeps one address for the life
  /// of the app domain and a pointer taken to it stays valid.
  /// </summary>
  [FixedAddressValueType]
  internal static NativeBlockHandle NativeBlockHandle;
  [FixedAddressValueType]
  internal static NativeListHead NativeListHead;
  [FixedAddressValueType]
  internal static NativeListHead NativeListTail;
  [FixedAddressValueType]
  internal static NativeStateBlock NativeStateBlock;
  /// <summary>
  /// Holds 0 or 1. OnDomainUnload swaps in 1 with Interlocked.Exchange and acts only when the old
  /// value was 0, so the exit callbacks run once until ResetStartFlag sets this back to 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int ExitCallbackGuard;
  /// <summary>
  /// Set back to Start by ResetUnloadProgress, not by ResetLoadProgress, so match each reset to the
  /// field it actually writes.
  /// </summary>
  [FixedAddressValueType]
  internal static CrtImplementation.Progress.State LoadProgress;
  /// <summary>
  /// Cleared by ResetUnloadFlag.
  /// </summary>
  [FixedAddressValueType]
  internal static bool UnloadHandlerRegistered;
  [FixedAddressValueType]
  internal static CrtImplementation.Progress.State RegisterProgress;
  /// <summary>
  /// While this is 0, OnDomainUnload does nothing at all, even when the guard is still clear.
  /// ResetExitCounter writes it back to 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int ExitHandlerRegistered;
  /// <summary>
  /// Set back to Start by ResetLoadProgress.
  /// </summary>
  [FixedAddressValueType]
  internal static CrtImplementation.Progress.State UnloadProgress;
  [FixedAddressValueType]
  internal static CrtImplementation.Progress.State ExitProgress;
  /// <summary>
  /// Capacity of the app-domain exit list, counted in entries. _initatexit_app_domain sets it to 32
  /// for a 128-byte block, which is 4 bytes per entry.
  /// </summary>
  [FixedAddressValueType]
  internal static uint __exit_list_size_app_domain;
  /// <summary>
  /// Start and current end of the app-domain exit list, both stored in encoded form.
  /// _initatexit_app_domain makes them equal, which marks the list as empty, and a user must pass
  /// them through _decode_pointer before dereferencing.
  /// </summary>
  [FixedAddressValueType]
  internal static IntPtr __onexitbegin_app_domain;
  [FixedAddressValueType]
  internal static IntPtr __onexitend_app_domain;
  /// <summary>
  /// Raw value of a GCHandle to the sync object, with zero meaning none. GetModuleHandleValue
  /// rebuilds a GCHandle from it only when it is nonzero, and EnsureSyncObject zeroes it before
  /// installing a new object.
  /// </summary>
  [FixedAddressValueType]
  internal static IntPtr SyncObjectHandle;
  /// <summary>
  /// Nesting count for the sync object. EnsureSyncObject increments it on every call, and
  /// DecrementSyncDepth releases the object when the count returns to 0, so each ensure needs
  /// exactly one matching decrement.
  /// </summary>
  [FixedAddressValueType]
  internal static int SyncDepth;

  /// <summary>
  /// Imports from Access that use ThisCall receive the native object as their first pointer
  /// argument, in the C++ this position. The string helpers work on std.CharString values that live
  /// inside native memory the caller owns, and strings built in place are later released through
  /// DestroyString, as the release helpers below do.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* ConstructString(std.CharString* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* ConstructString(std.CharString* p0, sbyte* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* ConstructString(std.CharString* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void DestroyString(std.CharString* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern sbyte* GetCString(std.CharString* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* ReplaceString(std.CharString* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* EraseString(std.CharString* p0, uint p1 , uint p2);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* ReplaceString(std.CharString* p0, sbyte* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void* @new(uint p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void* LocalFree(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int __CxxQueryExceptionSize();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int __CxxDetectRethrow(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

  /// <summary>
  /// Takes an ANSI path as sbyte*, so a managed string must first be turned into a null-terminated
  /// narrow buffer.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern HINSTANCE__* LoadLibraryA(sbyte* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void delete(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int _purecall();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern uint GetLastError();

  /// <summary>
  /// Unlike most imports here, this declaration has no DllImport attribute, so no library name is
  /// attached to it at this point.
  /// </summary>
  [SuppressUnmanagedCodeSecurity , MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  public static extern eh.BaseException* ConstructBaseException(eh.BaseException* p0, std.CharString* p1, eh.IBaseException* p2);

  [SuppressUnmanagedCodeSecurity , MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  public static extern void SetExceptionLocation(eh.BaseException* p0, sbyte* p1 , int p2);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void FreeMemory(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern ComponentRegistry* GetComponentRegistry();

  /// <summary>
  /// The registry pointer from GetComponentRegistry goes first as the this argument. Components are
  /// keyed by a native string and map to a module handle.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void RegisterComponent(ComponentRegistry* p0, std.CharString* p1, HINSTANCE__* p2);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern HINSTANCE__* FindComponent(ComponentRegistry* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool IsComponentRegistered(ComponentRegistry* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool IsRegistryEmpty(ComponentRegistry* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool UnregisterComponent(ComponentRegistry* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern uint FormatMessageA(uint p0, void* p1, uint p2, uint p3, sbyte* p4, uint p5, sbyte** p6);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern LoadFailedException* ConstructLoadFailedException(LoadFailedException* p0, std.CharString* p1);

  /// <summary>
  /// The counted-pointer helpers below call this import to raise the reference count stored 4 bytes
  /// into an object. Because the increment is atomic, threads sharing that object do not lose
  /// updates.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int InterlockedDecrement(int* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int InterlockedIncrement(int* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.exception* ConstructException(std.exception* p0, std.exception* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void DestroyException(std.exception* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool StringEquals(std.CharString* p0, sbyte* p1);

  [SuppressUnmanagedCodeSecurity , MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  public static extern eh.BaseException* ConstructBaseException(eh.BaseException* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity , MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  public static extern void DestroyBaseException(eh.BaseException* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void _invalid_parameter_noinfo();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* AssignString(std.CharString* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern sbyte* StringCharAt(std.CharString* p0, uint p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void ReserveString(std.CharString* p0, uint p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

  [SuppressUnmanagedCodeSecurity , MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  public static extern void* AllocateMemory(uint p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern uint GetStringLength(std.CharString* p0);

  /// <summary>
  /// ComputeWideLength and ConvertToWideChars call this import twice per conversion. The first call
  /// passes a null buffer and size 0 to learn the length, and the second call fills a buffer of
  /// that length.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void DestroyStringStream(std.StringStream* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.OutStream* WriteNumber(std.OutStream* p0, ushort p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.InStream* ReadNumber(std.InStream* p0, ushort* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.StringStream* ConstructStringStream(std.StringStream* p0, int p1, int p2);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("wa_acapi", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void wa_acapi_uninit();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("wa_acapi", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int wa_acapi_init();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool StringLessThan(std.CharString* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* ConcatStrings(std.CharString* p0, std.CharString* p1, sbyte* p2);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* ConcatStrings(std.CharString* p0, sbyte* p1, std.CharString* p2);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* ConcatStrings(std.CharString* p0, std.CharString* p1, std.CharString* p2);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.InStream* ReadString(std.InStream* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.exception* ConstructException(std.exception* p0, sbyte** p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.exception* ConstructException(std.exception* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.OutStream* WriteString(std.OutStream* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool StringNotEquals(std.CharString* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* AssignString(std.CharString* p0, sbyte* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* AppendString(std.CharString* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* AppendString(std.CharString* p0, sbyte* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void ClearString(std.CharString* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern uint GetStringSize(std.CharString* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool IsStringEmpty(std.CharString* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* AssignSubstring(std.CharString* p0, std.CharString* p1, uint p2 , uint p3);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.OutStream* WriteNumber(std.OutStream* p0, int p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern long _time64(long* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("wa_acapi", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void wa_acapi_setAlertListener(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("wa_acapi", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void wa_acapi_setClientCertListener(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int atoi(sbyte* p0);

  /// <summary>
  /// The port is a ushort, so a value parsed with atoi has to fit between 0 and 65535 before it is
  /// narrowed.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("wa_acapi", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void wa_acapi_setAccessPoint(sbyte* p0, ushort p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("wa_acapi", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void wa_acapi_setAuthListener(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("wa_acapi", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void wa_acapi_setProxy(sbyte* p0, ushort p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool StringEquals(std.CharString* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool StringNotEquals(std.CharString* p0, sbyte* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("wa_acapi", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void wa_acapi_setConnectListener(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern uint GetCStringLength(sbyte* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool CompareValues(int* p0, int* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool IsStreamGood(std.ios_base* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int GetStreamFlags(std.ios_base* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int StreamWidth(std.ios_base* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int StreamWidth(std.ios_base* p0, int p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void SetStreamState(std.IosState* p0, int p1 , [MarshalAs(UnmanagedType.U1)] bool p2);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.StreamBuffer* GetStreamBuffer(std.IosState* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.OutStream* WriteInteger(std.OutStream* p0, int p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.OutStream* FlushStream(std.OutStream* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.CharString* GetStreamString(std.StringStream* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int PutChar(std.StreamBuffer* p0, sbyte p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void BeginBufferWrite(std.StreamBuffer* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern sbyte GetFillChar(std.IosState* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void EndBufferWrite(std.StreamBuffer* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern std.OutStream* GetTiedStream(std.IosState* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void EndStreamWrite(std.OutStream* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int PutChars(std.StreamBuffer* p0, sbyte* p1 , int p2);

  /// <summary>
  /// Takes an int followed by two host and port pairs, with the ports as ushort. It returns an
  /// opaque native pointer.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("wa_acapi", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void* wa_acapi_createStaticTunnel(int p0, sbyte* p1 , ushort p2, sbyte* p3 , ushort p4);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool IsUncaughtException();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.ThisCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void SwapStrings(std.CharString* p0, std.CharString* p1);

  [SuppressUnmanagedCodeSecurity , MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  public static extern void* _getFiberPtrId();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void _amsg_exit(int p0);

  [SuppressUnmanagedCodeSecurity , MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  public static extern void __security_init_cookie();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void Sleep(uint p0);

  /// <summary>
  /// StartNativeLibrary calls this with the message of the phase that failed and with the caught
  /// exception.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void ThrowModuleLoadException(string p0, Exception p1);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void ThrowModuleLoadException(string p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void RaiseModuleLoadError();

  /// <summary>
  /// HandleUnloadFailure calls this when its rollback throws, passing both the original load
  /// exception and the new one.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void ThrowUnloadException(Exception p0, Exception p1);

  /// <summary>
  /// RegisterUnloadHandler passes OnDomainUnload through here.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void RegisterDomainUnload(EventHandler p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void _cexit();

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void terminate();

  /// <summary>
  /// Exit-list pointers are stored after passing through _encode_pointer. They must go through
  /// _decode_pointer before any read or write through them.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void* _encode_pointer(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void* _decode_pointer(void* p0);

  [SuppressUnmanagedCodeSecurity]
  [DllImport("Access", CallingConvention = CallingConvention.Cdecl, SetLastError = true) , MethodImpl(MethodImplOptions.Unmanaged)]
  public static extern void* _encoded_null();

  internal static void DisposeUserAccessManager(access.usr.AccessMgr* m){
  }

  /// <summary>
  /// Returns the single cached user access manager and creates it on first use. It allocates 16
  /// native bytes and constructs the manager in place. The result is stored in userAccessManager
  /// and returned unchanged on every later call.
  /// </summary>
  internal static access.usr.AccessMgr* GetUserAccessManager(){
    if ((access.usr.AccessMgr*)(void*)0 == userAccessManager)
    {
      access.usr.AccessMgr* userMemory = (access.usr.AccessMgr*)@new(16U);
      // The flag becomes true only after both branches finish. If ConstructUserAccessManager
      // throws, the flag is still false when the finally block runs.
      bool constructed = false;
      access.usr.AccessMgr* result;
      try {
        // When @new returns null, the result is null and nothing is constructed. Because the cache
        // then stays null, the next call tries the allocation again.
        if ((access.usr.AccessMgr*)(void*)0 == userMemory)
        {
          result = (access.usr.AccessMgr*)(void*)0;
          constructed = true;
        }
        else
        {
          result = ConstructUserAccessManager(userMemory);
          constructed = true;
        }
      } finally {
        // Only an exception during construction reaches this branch. The raw block then goes back
        // to delete so it does not leak, and the exception keeps propagating.
        if (!constructed)
        {
          delete((void*)userMemory);
        }
      }
      // Stores the result even when it is null, so a failed allocation is not cached as a success.
      userAccessManager = result;
    }
    return userAccessManager;
  }

  /// <summary>
  /// The m argument is not used. The call goes through the remote manager, creating it lazily, then
  /// ConnectRemoteAccess, then ConnectRemoteHandler on the remote connection handler.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool StartConnection(access.usr.AccessMgr* m, std.CharString* url, std.CharString* port, std.CharString* proxyAdress, std.CharString* proxyPort){
    // The result of the connect call is reported to the caller.
    return ConnectRemoteAccess(GetRemoteAccessManager(), url, port, proxyAdress, proxyPort);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryOpenTunnel(access.usr.AccessMgr* m, std.CharString* resourceId, std.CharString* remotePort, std.CharString* localIpAddress, std.CharString* localPort){
    // Reports success when OpenRemoteTunnel on the lazily created remote manager returns a
    // non-null pointer. The tunnel pointer itself is dropped here.
    return null != (void*)OpenRemoteTunnel(GetRemoteAccessManager(), resourceId, remotePort, localIpAddress, localPort);
  }

  internal static void ReleaseConnectionHandler(access.usr.AccessMgr* m, std.CharString* resourceId){
    // Reads the connection handler model pointer stored at byte offset 8 of the manager and passes
    // it to ReleaseConnectionModel. The resourceId argument does not take part.
    ReleaseConnectionModel(*(access.usr.ConnectionHandlerModel**)((sbyte*)m + 8));
  }

  internal static ufw.IBCUserService* GetUserService(access.usr.AccessMgr* m){
    // The user service pointer lives at byte offset 12 of the user access manager. It is read on
    // every call, so a change to that field is seen right away.
    return *(ufw.IBCUserService**)((sbyte*)m + 12);
  }

  /// <summary>
  /// Copies the pointer held in other into m and increments the count stored 4 bytes into the
  /// target. For example, a target whose count is 1 ends up at 2. A null source is copied as null
  /// and no count is touched.
  /// </summary>
  [SpecialName]
  internal static CountedPointer* CopyCountedPointer(CountedPointer* m, CountedPointer* other){
    sbyte* target = *(sbyte**)other;
    *(sbyte**)m = target;
    if ((sbyte*)0 != target)
    {
      // The count sits at offset 4 of the shared object. The increment is interlocked because
      // copies can be made on several threads.
      InterlockedIncrement((int*)(target + 4));
    }
    return m;
  }

  internal static void NotifyReceiver(ufw.IReceiver* m, std.CharString* serviceName, std.CharString* uiName){}

  /// <summary>
  /// Asks the managed wrapper to pick a certificate from certList and returns that certificate's
  /// Index, or -1 if none is chosen. The element count stored at byte offset 24 of the vector is
  /// checked first, so an empty list returns -1 without calling into managed code.
  /// </summary>
  internal static int GetCertificateIndex(access.usr.ConnectionHandlerModel* m, std.CertificateVector* certList){
    if (0U < *(uint*)((sbyte*)certList + 24))
    {
      Ixrano.Sdp.Access.User.Certificate certificate;
      // Byte offset 16 of the connection handler model holds a GCHandle to its managed
      // ConnectionHandlerWrapper. GCHandle is a struct around a single IntPtr, so reinterpreting
      // the stored pointer gives back the handle.
      IntPtr intPtr = *(IntPtr*)((sbyte*)m + 16);
      GCHandle gchandle = *(GCHandle*)&intPtr;
      // The cast throws InvalidCastException if the handle's target is not a
      // ConnectionHandlerWrapper.
      certificate = ((Ixrano.Sdp.Access.User.ConnectionHandlerWrapper) gchandle.Target).GetCertificate(certList);
      if (null != (object)certificate)
      {
        // Index is narrowed to int. A null certificate falls through to -1, so callers treat -1 as
        // no selection.
        return (int)certificate.Index;
      }
      return -1;
    }
    return -1;
  }

  /// <summary>
  /// Forwards the question to the managed wrapper reached through the GCHandle at offset 16, and
  /// returns its answer as a one-byte bool.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsPasswordAboutToExpire(access.usr.ConnectionHandlerModel* m){
    IntPtr intPtr = *(IntPtr*)((sbyte*)m + 16);
    GCHandle gchandle = *(GCHandle*)&intPtr;
    return ((Ixrano.Sdp.Access.User.ConnectionHandlerWrapper) gchandle.Target).HandlePasswordAboutToExpire();
  }

  /// <summary>
  /// Passes the native error code unchanged to the managed wrapper through the same offset-16
  /// GCHandle used by the other model callbacks.
  /// </summary>
  internal static void ReportConnectionError(access.usr.ConnectionHandlerModel* m, access.IBSAccess.ConnectionError errorCode){
    IntPtr intPtr = *(IntPtr*)((sbyte*)m + 16);
    GCHandle gchandle = *(GCHandle*)&intPtr;
    ((Ixrano.Sdp.Access.User.ConnectionHandlerWrapper) gchandle.Target).HandleError(errorCode);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsConnectionFlagSet(access.usr.ConnectionHandlerModel* m){
    // Reads one byte at offset 48 of the model. Any nonzero value counts as set.
    return 0 != *(sbyte*)((sbyte*)m + 48);
  }

  internal static void ReleaseConnectionModel(access.usr.ConnectionHandlerModel* m){}

  /// <summary>
  /// Frees the GCHandle stored in the first word and then writes 0 there. After that, a second free
  /// or a later Target lookup sees an empty slot instead of a stale handle.
  /// </summary>
  [DebuggerStepThrough]
  internal static void FreeGcHandleRef(GcHandleRef* m){
    IntPtr intPtr = *(IntPtr*)m;
    GCHandle gchandle = *(GCHandle*)&intPtr;
    gchandle.Free();
    *(uint*)m = 0U;
  }

  /// <summary>
  /// The presenter keeps string objects inline at byte offsets 12, 40 and 68, which are 28 bytes
  /// apart. Each accessor returns an address inside the presenter rather than a copy, so the result
  /// is valid only while the presenter lives.
  /// </summary>
  internal static std.CharString* GetPresenterBuffer68(ufw.Presenter* m){
    return (std.CharString*)((sbyte*)m + 68);
  }

  internal static std.CharString* GetPresenterBuffer40(ufw.Presenter* m){
    return (std.CharString*)((sbyte*)m + 40);
  }

  internal static std.CharString* GetPresenterBuffer12(ufw.Presenter* m){
    return (std.CharString*)((sbyte*)m + 12);
  }

  internal static Ixrano.Sdp.UserFramework.IModelWrapper CreateConnectionHandlerWrapper(access.usr.ConnectionHandlerPresenter* m){
    // Each call creates a fresh wrapper. The presenter argument is not read, and nothing is
    // cached.
    return new Ixrano.Sdp.Access.User.ConnectionHandlerWrapper();
  }

  /// <summary>
  /// Returns the number of wide characters needed for _count narrow bytes, plus 1 for the
  /// terminator. For example, 5 ASCII bytes need 5 characters, so the method returns 6. A count of
  /// 0 skips the failure check and returns 1.
  /// </summary>
  internal static uint ComputeWideLength(sbyte* _str, uint _count){
    // MultiByteToWideChar takes an int length. A count above int.MaxValue would become negative
    // after the cast, so it is rejected before the call.
    if (_count > 2147483647U)
    {
      throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
    }
    // Code page 3 is CP_THREAD_ACP, the current thread's ANSI code page. A null output buffer with
    // size 0 asks only for the required length.
    uint _size = (uint)MultiByteToWideChar(3U, 0U, _str, (int)_count, (char*)null, 0);
    // A result of 0 for non-empty input means the bytes could not be converted. Empty input
    // legitimately yields 0 and is allowed through.
    if (0U == _size && 0U != _count)
    {
      throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
    }
    return _size + 1U;
  }

  /// <summary>
  /// Converts _count narrow bytes into _dest, which holds _size wide characters, and always leaves
  /// a terminator inside the buffer. Size and count must both fit in int, otherwise the method
  /// throws ArgumentOutOfRangeException.
  /// </summary>
  internal static void ConvertToWideChars(char* _dest, uint _size, sbyte* _src, uint _count){
    if (_size <= 2147483647U && _count <= 2147483647U)
    {
      // Uses the same thread ANSI code page as ComputeWideLength, so a buffer sized by that method
      // matches what is written here.
      uint converted = (uint)MultiByteToWideChar(3U, 0U, _src, (int)_count, _dest, (int)_size);
      // The terminator needs one free slot after the converted text. For example, with size 6 and
      // 5 converted characters, the 0 goes into _dest[5]. When converted reaches _size there is no
      // room left, and the method throws.
      if (converted < _size)
      {
        // A size of 1 holds only the terminator, so a conversion that produces 0 characters into
        // it is treated as an empty string, not as an error.
        if (0U == converted && 1U != _size)
        {
          throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        _dest[converted] = '\0';
      }
      else
      {
        throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
      }
    }
    else
    {
      throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
    }
  }

  /// <summary>
  /// The block pointer is stored in the first word of the object and is returned to the native
  /// allocator.
  /// </summary>
  internal static void FreeNativeBlock(std.NativeBlock* m){
    delete(*(void**)m);
  }

  /// <summary>
  /// The cast passes the exception to the base destructor, which works only while the base object
  /// sits at offset 0.
  /// </summary>
  internal static void ReleaseAccessException(access.AccessException* m){
    DestroyBaseException((eh.BaseException*)m);
  }

  internal static ufw.IBCUserService* GetUserServiceFromFactory(access.AccessFactory* m){
    // The factory argument is not read. This goes through GetUserAccessManager, so the first call
    // may allocate the user manager and a null manager leads to a read at a null base.
    return GetUserService(GetUserAccessManager());
  }

  internal static access.AccessFactory* getAccessFactory(){
    // getAccessFactory and getIUSFactory return the same instance, typed through two different
    // interfaces.
    return GetAccessFactoryInstance();
  }

  internal static ufw.IUSFactory* getIUSFactory(){
    return (ufw.IUSFactory*)GetAccessFactoryInstance();
  }

  /// <summary>
  /// The two-argument delete has an empty body. The placement-construction failure paths that call
  /// it therefore free nothing themselves.
  /// </summary>
  internal static void delete(void* m, void* p){}

  internal static void DisposeRemoteAccessManager(access.ent.AccessMgr* m){}

  /// <summary>
  /// Same lazy pattern as GetUserAccessManager, but it allocates 44 bytes and caches the result in
  /// remoteAccessManager. A failed allocation also leaves the cache null, so it is retried on the
  /// next call.
  /// </summary>
  internal static access.ent.AccessMgr* GetRemoteAccessManager(){
    if ((access.ent.AccessMgr*)(void*)0 == remoteAccessManager)
    {
      access.ent.AccessMgr* userMemory = (access.ent.AccessMgr*)@new(44U);
      bool constructed = false;
      access.ent.AccessMgr* result;
      try {
        if ((access.ent.AccessMgr*)(void*)0 == userMemory)
        {
          result = (access.ent.AccessMgr*)(void*)0;
          constructed = true;
        }
        else
        {
          result = ConstructRemoteAccessManager(userMemory);
          constructed = true;
        }
      } finally {
        if (!constructed)
        {
          delete((void*)userMemory);
        }
      }
      remoteAccessManager = result;
    }
    return remoteAccessManager;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ConnectRemoteAccess(access.ent.AccessMgr* m, std.CharString* url, std.CharString* port, std.CharString* proxyAdress, std.CharString* proxyPort){
    // The manager argument is ignored. The connect request goes to the remote connection handler
    // with all four strings unchanged.
    return ConnectRemoteHandler(GetRemoteConnectionHandler(), url, port, proxyAdress, proxyPort);
  }

  internal static void ReleaseStringDn(std.KeyString* m){
    DestroyString((std.CharString*)m);
  }

  internal static void ReleaseStringDp(std.ValueString* m){
    DestroyString((std.CharString*)m);
  }

  /// <summary>
  /// Reads the string at offset 244 of the remote connection handler through GetRemoteBuffer244.
  /// The accessor below reads the one at offset 216.
  /// </summary>
  internal static std.CharString* GetRemoteTunnelName(access.ent.AccessMgr* m){
    return GetRemoteBuffer244(GetRemoteConnectionHandler());
  }

  internal static void SetRemoteConnectionListener(access.ent.AccessMgr* m, access.ent.IRemoteConnectionListener* listener){
    // Stores the listener through SetRemoteListener into offset 32 of the connection handler.
    SetRemoteListener(GetRemoteConnectionHandler(), listener);
  }

  internal static std.CharString* GetRemoteResourceAddress(access.ent.AccessMgr* m){
    return GetRemoteBuffer216(GetRemoteConnectionHandler());
  }

  internal static access.IBSAccess.ConnectionError GetRemoteConnectionError(access.ent.AccessMgr* m){
    // The connection state is held as an int at offset 40 of the handler and is returned as a
    // ConnectionError value.
    return GetRemoteConnectionState(GetRemoteConnectionHandler());
  }

  internal static void FreeHeapBlock(std.HeapBlock* m){
    delete(*(void**)m);
  }

  /// <summary>
  /// Tree node layout for this map: three links at offsets 0, 4 and 8, the value string from offset
  /// 12, and two flag bytes at 44 and 45. DestroyNodeTree stops when it reaches a node whose byte
  /// at 45 is nonzero.
  /// </summary>
  internal static sbyte* GetNodeFlagA(std.StringMapTypes._Node* _Pnode){
    return (sbyte*)((sbyte*)_Pnode + 44);
  }

  internal static sbyte* GetNodeFlagB(std.StringMapTypes._Node* _Pnode){
    return (sbyte*)((sbyte*)_Pnode + 45);
  }

  internal static std.StringMapTypes._Node** GetNodeLeftLink(std.StringMapTypes._Node* _Pnode){
    return (std.StringMapTypes._Node**)(void*)_Pnode;
  }

  internal static std.StringMapTypes._Node** GetNodeRightLink(std.StringMapTypes._Node* _Pnode){
    return (std.StringMapTypes._Node**)(void*)((sbyte*)_Pnode + 4);
  }

  internal static std.StringMapTypes._Node** GetNodeParentLink(std.StringMapTypes._Node* _Pnode){
    return (std.StringMapTypes._Node**)(void*)((sbyte*)_Pnode + 8);
  }

  /// <summary>
  /// The map keeps a pointer to its head node at offset 24. This returns the address of the link
  /// stored 4 bytes into that head node.
  /// </summary>
  internal static std.StringMapTypes._Node** GetHeadNodeLink(std.StringMap* m){
    return (std.StringMapTypes._Node**)(*(sbyte**)((sbyte*)m + 24) + 4);
  }

  internal static void FreeNodeBlock(std.StringMapAllocator* m, std.StringMapTypes._Node* _Ptr, uint _Count){
    delete((void*)_Ptr);
  }

  internal static void DestroyNodeValue(std.StringMapAllocator* m, std.StringMapTypes._Node* _Ptr){
    // Destroys only the value string at offset 12. The node memory itself is returned separately
    // through FreeNodeBlock.
    DestroyString((std.CharString*)((sbyte*)_Ptr + 12));
  }

  /// <summary>
  /// Two iterators are comparable only if they share the same non-null container in their first
  /// word, otherwise the method reports an invalid parameter. Equality is then decided by the node
  /// pointers at offset 4.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool AreIteratorsEqual(std.StringMap.const_iterator* m, std.StringMap.const_iterator* _Right){
    sbyte* container = *(sbyte**)m;
    if ((sbyte*)0 == container || container != *(sbyte**)_Right)
      _invalid_parameter_noinfo();
    return *(sbyte**)((sbyte*)m + 4) == *(sbyte**)((sbyte*)_Right + 4);
  }

  /// <summary>
  /// Frees the subtree rooted at _Rootnode. For each node it first recurses into the link at offset
  /// 8, then saves the link at offset 0, destroys the value string and frees the node. Recursion
  /// depth therefore follows the offset-8 chain, while the offset-0 chain is walked in a loop.
  /// </summary>
  internal static void DestroyNodeTree(std.StringMap* m, std.StringMapTypes._Node* _Rootnode){
    std.StringMapTypes._Node* pNode = _Rootnode;
    // A root whose byte at offset 45 is nonzero is a marker node, so calling this on an empty tree
    // frees nothing.
    if (0 == *(sbyte*)((sbyte*)_Rootnode + 45))
    {
      do
      {
        DestroyNodeTree(m, *(std.StringMapTypes._Node**)((sbyte*)_Rootnode + 8));
        // The next node is read before delete, because reading it after the node is freed would
        // touch released memory.
        pNode = *(std.StringMapTypes._Node**)_Rootnode;
        DestroyString((std.CharString*)((sbyte*)_Rootnode + 12));
        delete((void*)_Rootnode);
        _Rootnode = pNode;
      }
      while(0 == *(sbyte*)((sbyte*)pNode + 45));
    }
  }

  /// <summary>
  /// Equal pointers are skipped, so swapping a byte with itself leaves it as it was.
  /// </summary>
  internal static void SwapChars(sbyte* _Left, sbyte* _Right){
    if (_Left != _Right)
    {
      sbyte temp = *_Left;
      *_Left = *_Right;
      *_Right = temp;
    }
  }

  /// <summary>
  /// Clears the length and capacity fields at offsets 12 and 16, frees the character buffer at
  /// offset 8 if one exists, and nulls that pointer. This leaves the object empty and safe to reset
  /// a second time.
  /// </summary>
  internal static void ResetStringBuffer(wa.soft.String* m){
    *(uint*)((sbyte*)m + 12) = 0U;
    *(uint*)((sbyte*)m + 16) = 0U;
    sbyte* _Ptr = *(sbyte**)((sbyte*)m + 8);
    if ((sbyte*)0 != _Ptr)
    {
      FreeMemory((void*)_Ptr);
    }
    *(uint*)((sbyte*)m + 8) = 0U;
  }

  /// <summary>
  /// Always returns CERTIFICATE. The instance is not read.
  /// </summary>
  internal static wa.acapi.AuthenticationMethodType GetAuthenticationMethodType(wa.acapi.CertificateAuthenticationMethod* m){
    return wa.acapi.AuthenticationMethodType.CERTIFICATE;
  }

  internal static void ClearNameValueList(wa.soft.NameValueList* m){
    DestroyNameValueList((wa.soft.NameValueStore*)m);
  }

  internal static void AddSpecificAuthParam(wa.acapi.SpecificAuthResponse* m, sbyte* name, sbyte* value){
    // The name-value list pointer sits at offset 12 of the response. Both strings are passed on as
    // raw native pointers.
    AddNameValue(*(wa.soft.NameValueList**)((sbyte*)m + 12), name, value);
  }

  internal static void ReleaseSpecificAuthResponse(wa.acapi.SpecificAuthResponse* m){
    DestroyAuthResponse((wa.acapi.AuthenticationResponse*)m);
  }

  internal static long GetCurrentTime64(long* _Time){
    return _time64(_Time);
  }

  internal static void ReleaseRemoteConnectionHandler(access.ent.RemoteConnectionHandler* m){}

  /// <summary>
  /// A plain pointer store at offset 32. The reference count of the listener is not changed.
  /// </summary>
  internal static void SetRemoteListener(access.ent.RemoteConnectionHandler* m, access.ent.IRemoteConnectionListener* listener){
    *(access.ent.IRemoteConnectionListener**)((sbyte*)m + 32) = listener;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool CreateStaticTunnel(access.ent.RemoteConnectionHandler* m, sbyte* LocalIP, ushort LocalPort, sbyte* ResourceIP, ushort ResourcePort){
    return true;
  }

  internal static std.CharString* GetRemoteBuffer216(access.ent.RemoteConnectionHandler* m){
    return (std.CharString*)((sbyte*)m + 216);
  }

  internal static std.CharString* GetRemoteBuffer244(access.ent.RemoteConnectionHandler* m){
    return (std.CharString*)((sbyte*)m + 244);
  }

  internal static access.IBSAccess.ConnectionError GetRemoteConnectionState(access.ent.RemoteConnectionHandler* m){
    // The int at offset 40 is reinterpreted as the ConnectionError enum without checking its
    // range.
    return (access.IBSAccess.ConnectionError)(*(int*)((sbyte*)m + 40));
  }

  internal static int GetRemoteHandleId(access.ent.RemoteConnectionHandler* m){
    // Reads an int stored at offset 300 of the handler.
    return *(int*)((sbyte*)m + 300);
  }

  /// <summary>
  /// Same reset steps as ResetStringBuffer, applied to the same field offsets of a different type.
  /// </summary>
  internal static void ResetStringObject(wa.soft.StringData* m){
    *(uint*)((sbyte*)m + 12) = 0U;
    *(uint*)((sbyte*)m + 16) = 0U;
    sbyte* _Ptr = *(sbyte**)((sbyte*)m + 8);
    if ((sbyte*)0 != _Ptr)
    {
      FreeMemory((void*)_Ptr);
    }
    *(uint*)((sbyte*)m + 8) = 0U;
  }

  /// <summary>
  /// Like CopyCountedPointer, but the source is a raw object. Assigning a non-null object adds one
  /// to its count at offset 4, and any object m held before is overwritten without a decrement.
  /// </summary>
  internal static CountedPointer* AssignCountedString(CountedPointer* m, wa.soft.String* obj){
    *(wa.soft.String**)m = obj;
    if ((wa.soft.String*)null != obj)
    {
      InterlockedIncrement((int*)((sbyte*)obj + 4));
    }
    return m;
  }

  internal static wa.acapi.IAuthenticationMethod* GetAuthMethodPointer(AuthMethodPointer* m){
    return *(wa.acapi.IAuthenticationMethod**)m;
  }

  /// <summary>
  /// Same counted assignment for an authentication response, with its count also at offset 4.
  /// </summary>
  internal static CountedAuthResponse* AssignAuthResponse(CountedAuthResponse* m, wa.acapi.AuthenticationResponse* obj){
    *(wa.acapi.AuthenticationResponse**)m = obj;
    if ((wa.acapi.AuthenticationResponse*)null != obj)
    {
      InterlockedIncrement((int*)((sbyte*)obj + 4));
    }
    return m;
  }

  internal static wa.soft.MethodArray* GetChallengeList(ChallengeListHandle* m){
    return *(wa.soft.MethodArray**)m;
  }

  internal static AuthMethodPointer* GetListEntryAt(wa.soft.MethodArray* m, uint index){
    // The element array pointer is at offset 8 of the method array, and entries are 4 bytes apart.
    // For example, index 3 resolves to base + 12. The index is not checked against the element
    // count.
    return (AuthMethodPointer*)(*(sbyte**)((sbyte*)m + 8) + index * 4U);
  }

  internal static wa.acapi.AuthenticationChallenge* GetAuthChallenge(AuthChallengeHandle* m){
    return *(wa.acapi.AuthenticationChallenge**)m;
  }

  /// <summary>
  /// Same counted assignment for a specific authentication response, again with its count at offset
  /// 4.
  /// </summary>
  internal static CountedSpecificAuth* AssignSpecificAuthResponse(CountedSpecificAuth* m, wa.acapi.SpecificAuthResponse* obj){
    *(wa.acapi.SpecificAuthResponse**)m = obj;
    if ((wa.acapi.SpecificAuthResponse*)null != obj)
    {
      InterlockedIncrement((int*)((sbyte*)obj + 4));
    }
    return m;
  }

  internal static void FreeStringEr(std.OwnedString* m){
    delete(*(void**)m);
  }

  internal static void DeallocateNode(std.ResourceListAllocator* m, std.ResourceList._Node* _Ptr, uint _Count){
    delete((void*)_Ptr);
  }

  /// <summary>
  /// Constructs a copy of _Val in place at _Ptr, and does nothing when _Ptr is null. If
  /// ConstructString throws, the finally block calls the two-argument delete, which has an empty
  /// body here, so the caller still owns the memory.
  /// </summary>
  internal static void ConstructStringValue(NativeHandle* m, std.CharString* _Ptr, std.CharString* _Val){
    bool constructed = false;
    try {
      if ((std.CharString*)null != _Ptr)
      {
        ConstructString(_Ptr, _Val);
      }
      constructed = true;
    } finally {
      if (!constructed)
      {
        delete((void*)_Ptr, (void*)_Ptr);
      }
    }
  }

  /// <summary>
  /// Copies a specific-response reference into a general response slot and increments the shared
  /// count at offset 4 of the target. A null source stays null.
  /// </summary>
  internal static CountedAuthResponse* CopySpecificAuthRef(CountedAuthResponse* m, CountedSpecificAuth* other){
    sbyte* target = *(sbyte**)other;
    *(sbyte**)m = target;
    if ((sbyte*)0 != target)
    {
      InterlockedIncrement((int*)(target + 4));
    }
    return m;
  }

  internal static std.CharString* GetTunnelNameBuffer(access.ent.RemoteTunnel* m){
    // Returns the string at offset 36 of the tunnel object.
    return (std.CharString*)((sbyte*)m + 36);
  }

  internal static void SetTunnelName(access.ent.RemoteTunnel* m, std.CharString* name){
    // Assigns a copy of name into the string at offset 8.
    AssignString((std.CharString*)((sbyte*)m + 8), name);
  }

  /// <summary>
  /// Writes the string at offset 36, the same one GetTunnelNameBuffer returns. The string at offset
  /// 8 is written by SetTunnelName.
  /// </summary>
  internal static void SetTunnelPassword(access.ent.RemoteTunnel* m, std.CharString* password){
    AssignString((std.CharString*)((sbyte*)m + 36), password);
  }

  internal static std.CharString* GetTunnelBuffer64(access.ent.RemoteTunnel* m){
    // Returns the string at offset 64 of the tunnel object.
    return (std.CharString*)((sbyte*)m + 64);
  }

  internal static void FreeStringFn(std.NameTreeValue* m){
    DestroyString((std.CharString*)m);
  }

  /// <summary>
  /// Same free-and-zero sequence as FreeGcHandleRef.
  /// </summary>
  [DebuggerStepThrough]
  internal static void FreeGcHandleFt(GcHandleRefFt* m){
    IntPtr intPtr = *(IntPtr*)m;
    GCHandle gchandle = *(GCHandle*)&intPtr;
    gchandle.Free();
    *(uint*)m = 0U;
  }

  /// <summary>
  /// Like AreIteratorsEqual, it rejects iterators with a null or different container before
  /// comparing node pointers.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool AreFfIteratorsEqual(std.NameTree.const_iterator* m, std.NameTree.const_iterator* _Right){
    sbyte* container = *(sbyte**)m;
    if ((sbyte*)0 == container || container != *(sbyte**)_Right)
      _invalid_parameter_noinfo();
    return *(sbyte**)((sbyte*)m + 4) == *(sbyte**)((sbyte*)_Right + 4);
  }

  /// <summary>
  /// Uses the same container check and returns the inverse of the node-pointer comparison.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool AreFfIteratorsNotEqual(std.NameTree.const_iterator* m, std.NameTree.const_iterator* _Right){
    sbyte* container = *(sbyte**)m;
    if ((sbyte*)0 == container || container != *(sbyte**)_Right)
      _invalid_parameter_noinfo();
    return *(sbyte**)((sbyte*)m + 4) != *(sbyte**)((sbyte*)_Right + 4);
  }

  /// <summary>
  /// Uses the same container check and node-pointer comparison for the resource tree.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool AreFkIteratorsEqual(std.ResourceTree.const_iterator* m, std.ResourceTree.const_iterator* _Right){
    sbyte* container = *(sbyte**)m;
    if ((sbyte*)0 == container || container != *(sbyte**)_Right)
      _invalid_parameter_noinfo();
    return *(sbyte**)((sbyte*)m + 4) == *(sbyte**)((sbyte*)_Right + 4);
  }

  internal static void FreeFyBlock(std.IteratorProxy* m){
    delete(*(void**)m);
  }

  internal static void FreeFzBlock(std.ConstIteratorProxy* m){
    delete(*(void**)m);
  }

  internal static void FreeGbBlock(std.TreeProxy* m){
    delete(*(void**)m);
  }

  /// <summary>
  /// Resource tree nodes keep their flag bytes at 128 and 129, after a larger value that starts at
  /// offset 12. DestroyGcNodeTree stops at a node whose byte at 129 is nonzero.
  /// </summary>
  internal static sbyte* GetGcNodeFlagA(std.ResourceTreeTypes._Node* _Pnode){
    return (sbyte*)((sbyte*)_Pnode + 129);
  }

  /// <summary>
  /// Resource tree node links sit at offsets 0, 4 and 8, the same as in the map.
  /// </summary>
  internal static std.ResourceTreeTypes._Node** GetGcNodeLeftLink(std.ResourceTreeTypes._Node* _Pnode){
    return (std.ResourceTreeTypes._Node**)(void*)_Pnode;
  }

  internal static std.ResourceTreeTypes._Node** GetGcNodeRightLink(std.ResourceTreeTypes._Node* _Pnode){
    return (std.ResourceTreeTypes._Node**)(void*)((sbyte*)_Pnode + 8);
  }

  /// <summary>
  /// Reads the head-node pointer at offset 24 of the tree and returns the address 4 bytes into that
  /// head node.
  /// </summary>
  internal static std.ResourceTreeTypes._Node** GetFkHeadLink(std.ResourceTree* m){
    return (std.ResourceTreeTypes._Node**)(*(sbyte**)((sbyte*)m + 24) + 4);
  }

  /// <summary>
  /// Name tree nodes keep their flag bytes at 48 and 49. DestroyGdNodeTree uses the byte at 49 as
  /// its stop marker.
  /// </summary>
  internal static sbyte* GetGdNodeFlagA(std.NameTreeTypes._Node* _Pnode){
    return (sbyte*)((sbyte*)_Pnode + 48);
  }

  internal static sbyte* GetGdNodeFlagB(std.NameTreeTypes._Node* _Pnode){
    return (sbyte*)((sbyte*)_Pnode + 49);
  }

  internal static std.NameTreeTypes._Node** GetGdNodeLeftLink(std.NameTreeTypes._Node* _Pnode){
    return (std.NameTreeTypes._Node**)(void*)_Pnode;
  }

  internal static std.NameTreeTypes._Node** GetGdNodeRightLink(std.NameTreeTypes._Node* _Pnode){
    return (std.NameTreeTypes._Node**)(void*)((sbyte*)_Pnode + 4);
  }

  internal static std.NameTreeTypes._Node** GetGdNodeParentLink(std.NameTreeTypes._Node* _Pnode){
    return (std.NameTreeTypes._Node**)(void*)((sbyte*)_Pnode + 8);
  }

  /// <summary>
  /// Same head-link lookup as GetHeadNodeLink, applied to the name tree.
  /// </summary>
  internal static std.NameTreeTypes._Node** GetFfHeadLink(std.NameTree* m){
    return (std.NameTreeTypes._Node**)(*(sbyte**)((sbyte*)m + 24) + 4);
  }

  internal static void DeallocateGdNode(std.NameTreeAllocator* m, std.NameTreeTypes._Node* _Ptr, uint _Count){
    delete((void*)_Ptr);
  }

  internal static void DestroyGdNodeValue(std.NameTreeAllocator* m, std.NameTreeTypes._Node* _Ptr){
    DestroyString((std.CharString*)((sbyte*)_Ptr + 12));
  }

  /// <summary>
  /// Allocates a 4-byte proxy that stores a pointer back to m, and stores the proxy in m's first
  /// word. If the allocation fails, m gets null instead, so callers must accept a null proxy.
  /// </summary>
  internal static std.TreeProxy* ConstructGbAllocator(std.TreeProxy* m, NativeCursor* _Al){
    void* userMemory = @new(4U);
    std._Aux_cont* value;
    bool constructed = false;
    try {
      if ((void*)null == userMemory)
      {
        value = (std._Aux_cont*)null;
        constructed = true;
      }
      else
      {
        *(std.TreeProxy**)userMemory = m;
        value = (std._Aux_cont*)userMemory;
        constructed = true;
      }
    } finally {
      if (!constructed)
      {
        // Reached only if an exception leaves constructed false. The two-argument delete has an
        // empty body here.
        delete(userMemory, userMemory);
      }
    }
    *(std._Aux_cont**)m = value;
    return m;
  }

  internal static sbyte* GetGcNodeFlagB(std.ResourceTreeTypes._Node* _Pnode){
    return (sbyte*)((sbyte*)_Pnode + 128);
  }

  internal static std.ResourceTreeTypes._Node** GetGcNodeRightOffset(std.ResourceTreeTypes._Node* _Pnode){
    return (std.ResourceTreeTypes._Node**)(void*)((sbyte*)_Pnode + 4);
  }

  internal static void DeallocateGcNode(std.ResourceTreeAllocator* m, std.ResourceTreeTypes._Node* _Ptr, uint _Count){
    delete((void*)_Ptr);
  }

  internal static void DeallocateGeNode(std.AuxTreeAllocator* m, std.AuxTreeTypes._Node* _Ptr, uint _Count){
    delete((void*)_Ptr);
  }

  /// <summary>
  /// Same traversal as DestroyNodeTree. It recurses into the offset-8 link, loops along the
  /// offset-0 link, and stops at a node whose byte at 129 is nonzero.
  /// </summary>
  internal static void DestroyGcNodeTree(std.ResourceTree* m, std.ResourceTreeTypes._Node* _Rootnode){
    std.ResourceTreeTypes._Node* pNode = _Rootnode;
    if (0 == *(sbyte*)((sbyte*)_Rootnode + 129))
    {
      do
      {
        DestroyGcNodeTree(m, *(std.ResourceTreeTypes._Node**)((sbyte*)_Rootnode + 8));
        pNode = *(std.ResourceTreeTypes._Node**)_Rootnode;
        // Each node's value is destroyed through DestroyResourceValue before the node memory is
        // freed.
        DestroyResourceValue((std.ResourceTreeValue*)((sbyte*)_Rootnode + 12));
        delete((void*)_Rootnode);
        _Rootnode = pNode;
      }
      while(0 == *(sbyte*)((sbyte*)pNode + 129));
    }
  }

  internal static void DestroyGhNodeValue(std.ResourceTreeAllocator* m, std.ResourceTreeTypes._Node* _Ptr){
    DestroyResourceValue((std.ResourceTreeValue*)((sbyte*)_Ptr + 12));
  }

  /// <summary>
  /// Same traversal for the name tree. The stop byte is at 49, and the string value at offset 12 is
  /// released before each node is freed.
  /// </summary>
  internal static void DestroyGdNodeTree(std.NameTree* m, std.NameTreeTypes._Node* _Rootnode){
    std.NameTreeTypes._Node* pNode = _Rootnode;
    if (0 == *(sbyte*)((sbyte*)_Rootnode + 49))
    {
      do
      {
        DestroyGdNodeTree(m, *(std.NameTreeTypes._Node**)((sbyte*)_Rootnode + 8));
        pNode = *(std.NameTreeTypes._Node**)_Rootnode;
        DestroyString((std.CharString*)((sbyte*)_Rootnode + 12));
        delete((void*)_Rootnode);
        _Rootnode = pNode;
      }
      while(0 == *(sbyte*)((sbyte*)pNode + 49));
    }
  }

  internal static void OnReceiverAttached(ufw.Receiver* m){}

  internal static void OnReceiverDetached(ufw.Receiver* m){}

  internal static std.CharString* GetReceiverNameBuffer(ufw.Receiver* m){
    // The receiver's name string is inline at offset 8, and the presenter pointer is at offset 36.
    return (std.CharString*)((sbyte*)m + 8);
  }

  internal static ufw.IPresenter* GetReceiverPresenter(ufw.Receiver* m){
    return *(ufw.IPresenter**)((sbyte*)m + 36);
  }

  /// <summary>
  /// The presenter links to its receiver at offset 4 and to its service at offset 8. Both are plain
  /// pointer fields with no counting.
  /// </summary>
  internal static void SetPresenterReceiver(ufw.Presenter* m, ufw.IReceiver* r){
    *(ufw.IReceiver**)((sbyte*)m + 4) = r;
  }

  internal static ufw.IReceiver* GetPresenterReceiver(ufw.Presenter* m){
    return *(ufw.IReceiver**)((sbyte*)m + 4);
  }

  internal static ufw.IService* GetPresenterService(ufw.Presenter* m){
    return *(ufw.IService**)((sbyte*)m + 8);
  }

  /// <summary>
  /// Same free-and-zero sequence as FreeGcHandleRef.
  /// </summary>
  [DebuggerStepThrough]
  internal static void FreeGcHandleFu(GcHandleRefFu* m){
    IntPtr intPtr = *(IntPtr*)m;
    GCHandle gchandle = *(GCHandle*)&intPtr;
    gchandle.Free();
    *(uint*)m = 0U;
  }

  /// <summary>
  /// The service holds strings inline at offsets 4 and 32. Its user service, presenter, receiver
  /// and model handle are at offsets 184, 88, 92 and 96.
  /// </summary>
  internal static std.CharString* GetServiceBuffer32(ufw.Service* m){
    return (std.CharString*)((sbyte*)m + 32);
  }

  internal static std.CharString* GetServiceBuffer4(ufw.Service* m){
    return (std.CharString*)((sbyte*)m + 4);
  }

  internal static ufw.IBCUserService* GetServiceUserService(ufw.Service* m){
    return *(ufw.IBCUserService**)((sbyte*)m + 184);
  }

  internal static void ReleaseWorkspaceName(ufw.WorkspaceNameIs* m){
    DestroyString((std.CharString*)m);
  }

  internal static ufw.IPresenter* GetServicePresenter(ufw.Service* m){
    return *(ufw.IPresenter**)((sbyte*)m + 88);
  }

  internal static ufw.IReceiver* GetServiceReceiver(ufw.Service* m){
    return *(ufw.IReceiver**)((sbyte*)m + 92);
  }

  internal static Ixrano.Sdp.UserFramework.IModelWrapper GetServiceModel(ufw.Service* m){
    // Offset 96 holds a GCHandle whose target is the managed model. The cast throws
    // InvalidCastException if the target does not implement IModelWrapper.
    IntPtr intPtr = *(IntPtr*)((sbyte*)m + 96);
    GCHandle gchandle = *(GCHandle*)&intPtr;
    return (Ixrano.Sdp.UserFramework.IModelWrapper)gchandle.Target;
  }

  internal static void FreeGzBlock(std.VectorProxy* m){
    delete(*(void**)m);
  }

  internal static void FreeHbBlock(std.StringBufferProxy* m){
    delete(*(void**)m);
  }

  /// <summary>
  /// Same proxy pattern as ConstructGbAllocator: a 4-byte back-pointer block, or null if the
  /// allocation fails.
  /// </summary>
  internal static std.VectorProxy* ConstructGzAllocator(std.VectorProxy* m, NativeVector* _Al){
    void* userMemory = @new(4U);
    std._Aux_cont* value;
    bool constructed = false;
    try {
      if ((void*)null == userMemory)
      {
        value = (std._Aux_cont*)null;
        constructed = true;
      }
      else
      {
        *(std.VectorProxy**)userMemory = m;
        value = (std._Aux_cont*)userMemory;
        constructed = true;
      }
    } finally {
      if (!constructed)
      {
        delete(userMemory, userMemory);
      }
    }
    *(std._Aux_cont**)m = value;
    return m;
  }

  internal static void DeallocateHcNode(std.VectorNodeAllocator* m, std.VectorNodeTypes._Node* _Ptr, uint _Count){
    delete((void*)_Ptr);
  }

  /// <summary>
  /// Same proxy pattern again, for the string buffer.
  /// </summary>
  internal static std.StringBufferProxy* ConstructHbAllocator(std.StringBufferProxy* m, NativeStringBuffer* _Al){
    void* userMemory = @new(4U);
    std._Aux_cont* value;
    bool constructed = false;
    try {
      if ((void*)null == userMemory)
      {
        value = (std._Aux_cont*)null;
        constructed = true;
      }
      else
      {
        *(std.StringBufferProxy**)userMemory = m;
        value = (std._Aux_cont*)userMemory;
        constructed = true;
      }
    } finally {
      if (!constructed)
      {
        delete(userMemory, userMemory);
      }
    }
    *(std._Aux_cont**)m = value;
    return m;
  }

  internal static void DeallocateGgNode(std.BufferNodeAllocator* m, std.BufferNodeTypes._Node* _Ptr, uint _Count){
    delete((void*)_Ptr);
  }

  internal static void ReleaseImplementException(ufw.ImplementInSubModelClassException* m){
    DestroyBaseException((eh.BaseException*)m);
  }

  internal static ufw.IWorkspace* GetWorkspaceParent(ufw.Workspace* m){
    // The workspace keeps its parent pointer at offset 92 and inline strings at offsets 32 and 60.
    return *(ufw.IWorkspace**)((sbyte*)m + 92);
  }

  internal static std.CharString* GetWorkspaceBuffer60(ufw.Workspace* m){
    return (std.CharString*)((sbyte*)m + 60);
  }

  internal static std.CharString* GetWorkspaceBuffer32(ufw.Workspace* m){
    return (std.CharString*)((sbyte*)m + 32);
  }

  /// <summary>
  /// Shows the WPF window held through the GCHandle at offset 88 as a modal dialog. It returns true
  /// only when the dialog closes with DialogResult true. A target that is not a Window returns
  /// false without showing anything.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ShowWorkspaceDialog(ufw.Workspace* m){
    IntPtr intPtr = *(IntPtr*)((sbyte*)m + 88);
    GCHandle gchandle = *(GCHandle*)&intPtr;
    Window window = gchandle.Target as Window;
    if (null != (object)window)
    {
      // An owner is assigned only when none exists yet. The main window becomes the owner if it is
      // visible; otherwise the dialog is made Topmost so it is not hidden behind other windows.
      if (null == window.Owner)
      {
        Application current = Application.Current;
        if (current.MainWindow.IsVisible)
        {
          window.Owner = current.MainWindow;
        }
        else
        {
          window.Topmost = true;
        }
      }
      // ShowDialog blocks until the window closes. DialogResult is read afterwards, and it stays
      // null if the window closed without a result being set.
      window.ShowDialog();
      bool? dialogResult = window.DialogResult;
      if (dialogResult != null)
      {
        bool? confirmed = window.DialogResult;
        return confirmed != null && confirmed == true;
      }
      return false;
    }
    return false;
  }

  /// <summary>
  /// Searches the logical tree under current, depth first and parent before children, for a
  /// ContentControl whose string Content carries a BC= entry matching name. It returns the first
  /// match it finds, or null.
  /// </summary>
  internal static ContentControl FindContentControlByBcName(ufw.Workspace* m, std.CharString* name, object current){
    bool on = true;
    ContentControl contentControl = current as ContentControl;
    if ((object)contentControl != null && contentControl.Content != null)
    {
      string text = contentControl.Content as string;
      // Only string content containing BC= is considered. Controls with any other content go
      // straight on to the child search.
      if (text != (string)null && text.Contains("BC=") == on)
      {
        // The split uses both ; and = and drops empty pieces. For example, X=a;BC=b becomes X, a,
        // BC, b, and the fourth piece, b, is compared with name. Any other number of pieces, such
        // as a third key=value pair, does not match.
        string[] parts = text.Split(new char[]
        {
          ';',
          '='
        }, StringSplitOptions.RemoveEmptyEntries);
        if (4 == parts.Length)
        {
          string bcName = parts[3];
          // The native name is converted to a managed string for each candidate. The comparison is
          // ordinal and case-sensitive.
          string wantedName = new string(GetCString(name));
          if (bcName == wantedName)
          {
            return contentControl;
          }
        }
      }
    }
    DependencyObject dependencyObject = current as DependencyObject;
    if ((object)dependencyObject != null)
    {
      // Logical children can be any object. Non-DependencyObject children, such as plain strings,
      // are still visited, but they end that branch of the recursion.
      IEnumerator enumerator = LogicalTreeHelper.GetChildren(dependencyObject).GetEnumerator();
      try
      {
        while (enumerator.MoveNext())
        {
          object current2 = enumerator.Current;
          ContentControl contentControl2 = FindContentControlByBcName(m, name, current2);
          if ((object)contentControl2 != null)
          {
            return contentControl2;
          }
        }
      }
      finally
      {
        // The enumerator is disposed if it implements IDisposable, on both the match and no-match
        // paths.
        IDisposable disposable = enumerator as IDisposable;
        if (disposable != null)
        {
          disposable.Dispose();
        }
      }
    }
    return (ContentControl)null;
  }

  /// <summary>
  /// Uses the same depth-first search, but matches on the control's Name with an ordinal
  /// comparison. Controls whose Name is null are passed over.
  /// </summary>
  internal static ContentControl FindContentControlByName(ufw.Workspace* m, std.CharString* name, object current){
    ContentControl contentControl = current as ContentControl;
    if ((object)contentControl != null && contentControl.Name != (string)null)
    {
      string a = new string(GetCString(name));
      if (contentControl.Name == a)
      {
        return contentControl;
      }
    }
    DependencyObject dependencyObject = current as DependencyObject;
    if ((object)dependencyObject != null)
    {
      IEnumerator enumerator = LogicalTreeHelper.GetChildren(dependencyObject).GetEnumerator();
      try
      {
        while (enumerator.MoveNext())
        {
          object current2 = enumerator.Current;
          ContentControl contentControl2 = FindContentControlByName(m, name, current2);
          if ((object)contentControl2 != null)
          {
            return contentControl2;
          }
        }
      }
      finally
      {
        IDisposable disposable = enumerator as IDisposable;
        if (disposable != null)
        {
          disposable.Dispose();
        }
      }
    }
    return (ContentControl)null;
  }

  /// <summary>
  /// Matches the control whose Content is exactly element. Because == on object compares
  /// references, an equal but separate object does not match.
  /// </summary>
  internal static ContentControl FindContentControlByContent(ufw.Workspace* m, object element, object current){
    ContentControl contentControl = current as ContentControl;
    if ((object)contentControl != null && contentControl.Content != null && contentControl.Content == element)
    {
      return contentControl;
    }
    DependencyObject dependencyObject = current as DependencyObject;
    if ((object)dependencyObject != null)
    {
      IEnumerator enumerator = LogicalTreeHelper.GetChildren(dependencyObject).GetEnumerator();
      try
      {
        while (enumerator.MoveNext())
        {
          object current2 = enumerator.Current;
          ContentControl contentControl2 = FindContentControlByContent(m, element, current2);
          if ((object)contentControl2 != null)
          {
            return contentControl2;
          }
        }
      }
      finally
      {
        IDisposable disposable = enumerator as IDisposable;
        if (disposable != null)
        {
          disposable.Dispose();
        }
      }
    }
    return (ContentControl)null;
  }

  /// <summary>
  /// Same free-and-zero sequence as FreeGcHandleRef.
  /// </summary>
  [DebuggerStepThrough]
  internal static void FreeGcHandleFs(GcHandleRefFs* m){
    IntPtr intPtr = *(IntPtr*)m;
    GCHandle gchandle = *(GCHandle*)&intPtr;
    gchandle.Free();
    *(uint*)m = 0U;
  }

  /// <summary>
  /// Same free-and-zero sequence as FreeGcHandleRef.
  /// </summary>
  [DebuggerStepThrough]
  internal static void FreeGcHandleHq(GcHandleRefHq* m){
    IntPtr intPtr = *(IntPtr*)m;
    GCHandle gchandle = *(GCHandle*)&intPtr;
    gchandle.Free();
    *(uint*)m = 0U;
  }

  /// <summary>
  /// Builds an iterator in p that pairs the vector's container word with its first element pointer
  /// at offset 12. If the first pointer lies beyond the last pointer at offset 16, the method
  /// reports an invalid parameter.
  /// </summary>
  internal static std.EntryIterator* ComputeRangeForward(std.EntryVector* m, std.EntryIterator* p){
    sbyte* first = *(sbyte**)((sbyte*)m + 12);
    *(sbyte**)p = (sbyte*)0;
    if (!(first <= *(sbyte**)((sbyte*)m + 16)))
    {
      _invalid_parameter_noinfo();
    }
    *(sbyte**)p = *(sbyte**)m;
    *(sbyte**)((sbyte*)p + 4) = first;
    return p;
  }

  /// <summary>
  /// Builds the matching end iterator from the last pointer at offset 16, after the same
  /// first-not-after-last check.
  /// </summary>
  internal static std.EntryIterator* ComputeRangeBackward(std.EntryVector* m, std.EntryIterator* p){
    sbyte* last = *(sbyte**)((sbyte*)m + 16);
    *(sbyte**)p = (sbyte*)0;
    if (!(*(sbyte**)((sbyte*)m + 12) <= last))
    {
      _invalid_parameter_noinfo();
    }
    *(sbyte**)p = *(sbyte**)m;
    *(sbyte**)((sbyte*)p + 4) = last;
    return p;
  }

  internal static void FreeHsBlock(std.MappingProxy* m){
    delete(*(void**)m);
  }

  internal static void FreeHuBlock(std.EntryProxy* m){
    delete(*(void**)m);
  }

  /// <summary>
  /// Same proxy pattern as ConstructGbAllocator, for the mapping.
  /// </summary>
  internal static std.MappingProxy* ConstructHsAllocator(std.MappingProxy* m, NativeMapping* _Al){
    void* userMemory = @new(4U);
    std._Aux_cont* value;
    bool constructed = false;
    try {
      if ((void*)null == userMemory)
      {
        value = (std._Aux_cont*)null;
        constructed = true;
      }
      else
      {
        *(std.MappingProxy**)userMemory = m;
        value = (std._Aux_cont*)userMemory;
        constructed = true;
      }
    } finally {
      if (!constructed)
      {
        delete(userMemory, userMemory);
      }
    }
    *(std._Aux_cont**)m = value;
    return m;
  }

  internal static void DeallocateHvNode(std.MappingNodeAllocator* m, std.MappingNodeTypes._Node* _Ptr, uint _Count){
    delete((void*)_Ptr);
  }

  internal static void DeallocateHpRange(NativeIterator* m, std.Entry* _Ptr, uint _Count){
    delete((void*)_Ptr);
  }

  /// <summary>
  /// Assigns both strings of _Val to every entry in the range from _First up to, but not including,
  /// _Last. Entries are 56 bytes with strings at offsets 0 and 28, so a 3-entry range spans 168
  /// bytes. An empty range is left as it is.
  /// </summary>
  internal static void CopyRangeElements(std.Entry* _First, std.Entry* _Last, std.Entry* _Val){
    std.Entry* key = _First;
    if (_First != _Last)
    {
      std.CharString* second = (std.CharString*)((sbyte*)_Val + 28);
      do
      {
        AssignString((std.CharString*)key, (std.CharString*)_Val);
        AssignString((std.CharString*)((sbyte*)key + 28), second);
        key = (std.Entry*)((sbyte*)key + 56);
      }
      while (key != _Last);
    }
  }

  /// <summary>
  /// Moves the range from _First up to _Last so that it ends at _Dest, working from the back so
  /// that overlapping ranges shifted to higher addresses stay correct. It returns the new start.
  /// The move swaps strings rather than copying them, so source entries end up holding the former
  /// destination values.
  /// </summary>
  internal static std.Entry* MoveRangeBackward(std.Entry* _First, std.Entry* _Last, std.Entry* _Dest, std.random_access_iterator_tag iteratorCategory, std._Swap_move_tag _Move_cat, std._Range_checked_iterator_tag rangeChecked){
    // The new start is _Dest minus the range length rounded to whole entries. For example, _First
    // 1000, _Last 1112 and _Dest 1168 give 1168 - 112 = 1056.
    std.Entry* result = (std.Entry*)((sbyte*)_Dest - ((sbyte*)_Last - (sbyte*)_First) / 56 * 56);
    sbyte* current = (sbyte*)_Last;
    if (_First != _Last)
    {
      // The distance from source to destination is the same for every entry. In the example above
      // it is 56, so each entry trades places with the entry one slot higher.
      long offset = (sbyte*)_Dest - (sbyte*)_Last;
      do
      {
        current -= 56;
        sbyte* target = current + offset;
        // An entry whose destination is itself, which happens when the distance is 0, is skipped,
        // because swapping a string with itself is unnecessary.
        if (target != current)
        {
          SwapStrings((std.CharString*)target, (std.CharString*)current);
          sbyte* second = current + 28;
          SwapStrings((std.CharString*)(second + offset), (std.CharString*)second);
        }
      }
      while (current != (sbyte*)_First);
    }
    return result;
  }

  /// <summary>
  /// Swaps both strings of the two entries. Equal pointers are skipped.
  /// </summary>
  internal static void SwapElements(std.Entry* _Left, std.Entry* _Right){
    if (_Left != _Right)
    {
      SwapStrings((std.CharString*)_Left, (std.CharString*)_Right);
      SwapStrings((std.CharString*)((sbyte*)_Left + 28), (std.CharString*)((sbyte*)_Right + 28));
    }
  }

  /// <summary>
  /// Returns true if the DLL-entry reason is uint.MaxValue, or if the other reason is anything but
  /// uint.MaxValue, or if the DLL-entry reason is neither 0 nor 1. Otherwise it returns false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNativeShutdownPending(){
    if (__native_dllmain_reason == 4294967295U)
    {
      return true;
    }
    if (__native_vcclrit_reason != 4294967295U)
    {
      return true;
    }
    return __native_dllmain_reason != 1U && __native_dllmain_reason != 0U;
  }

  /// <summary>
  /// Has the same void* in, int out shape as FinishNativeShutdown. It always returns 0, and the
  /// cookie is not read.
  /// </summary>
  internal static int KeepAliveCookie(void* cookie){
    GC.KeepAlive(int.MaxValue);
    return 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNativeStartupPending(){
    // Pending means the default domain is ready but the vtables are not set up, or the per-domain
    // setup is ready while native init has not run and the startup state is still uninitialized.
    return IsDefaultDomainReady() && !VtablesInitialized || IsPerAppDomainReady() && !NativeInitialized && __enative_startup_state.__uninitialized == __native_startup_state;
  }

  internal static void ResetExitCounter(){
    ExitHandlerRegistered = 0;
  }

  internal static void ResetStartFlag(){
    ExitCallbackGuard = 0;
  }

  internal static void ResetUnloadFlag(){
    UnloadHandlerRegistered = false;
  }

  internal static void ResetLoadProgress(){
    UnloadProgress = CrtImplementation.Progress.State.Start;
  }

  internal static void ResetRegisterProgress(){
    RegisterProgress = CrtImplementation.Progress.State.Start;
  }

  internal static void ResetExitProgress(){
    ExitProgress = CrtImplementation.Progress.State.Start;
  }

  internal static void ResetUnloadProgress(){
    LoadProgress = CrtImplementation.Progress.State.Start;
  }

  /// <summary>
  /// Sets the failure message before starting default-domain initialization, so an exception from
  /// that step is reported with this text.
  /// </summary>
  internal static void ReportAppDomainInitFailure(CrtImplementation.LanguageSupport* m){
    SetNativeHandleMessage((NativeHandleRef*)m, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    InitializeDefaultDomain();
  }

  /// <summary>
  /// Sets the phase message and then registers OnDomainUnload. A failure to register is therefore
  /// reported as an unload-registration failure.
  /// </summary>
  [DebuggerStepThrough]
  internal static void RegisterUnloadHandler(CrtImplementation.LanguageSupport* m){
    SetNativeHandleMessage((NativeHandleRef*)m, "The C++ module failed to load during registration for the unload events.\n");
    RegisterDomainUnload(new EventHandler(OnDomainUnload));
  }

  internal static void InvokeAppExitCallback(){
    _app_exit_callback();
  }

  /// <summary>
  /// Runs the exit callbacks first, then clears the vtable flag. The CRT is shut down and the
  /// startup state reset only if native startup actually completed. NativeInitialized is cleared
  /// last. It always returns 0.
  /// </summary>
  internal static int FinishNativeShutdown(void* cookie){
    _exit_callback();
    VtablesInitialized = false;
    if (NativeStartupDone)
    {
      _cexit();
      __native_startup_state = __enative_startup_state.__uninitialized;
      NativeStartupDone = false;
    }
    NativeInitialized = false;
    return 0;
  }

  /// <summary>
  /// Marked as a constrained execution region method so it can run during domain unload. It acts
  /// only if exit handling was registered and this is the first call since the guard was last
  /// cleared.
  /// </summary>
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [PrePrepareMethod]
  internal static void OnDomainUnload(object source, EventArgs arguments){
    if (0 != ExitHandlerRegistered && 0 == Interlocked.Exchange(ref ExitCallbackGuard, 1))
    {
      // The count is decremented before the app exit callbacks run, but only the call that takes
      // it to 0 finishes the domain unload. With two loads, the first unload goes from 2 to 1 and
      // skips FinishDomainUnload.
      bool lastReference = 0 == Interlocked.Decrement(ref InitializationCount);
      _app_exit_callback();
      if (lastReference)
      {
        FinishDomainUnload();
      }
    }
  }

  /// <summary>
  /// Rolls back one load after an initialization failure. It uses the same decrement, callback and
  /// final-unload sequence as OnDomainUnload, but bypasses the guard and the registration check.
  /// </summary>
  [DebuggerStepThrough]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static void HandleUnloadFailure(CrtImplementation.LanguageSupport* m, Exception innerException){
    try {
      bool lastReference = 0 == Interlocked.Decrement(ref InitializationCount);
      InvokeAppExitCallback();
      if (lastReference)
      {
        FinishDomainUnload();
      }
    } catch(Exception ex) {
      // An error during rollback is raised together with the original failure, so neither
      // exception is lost. A non-Exception throw is passed on as null.
      ThrowUnloadException(innerException, ex);
    } catch {
      ThrowUnloadException(innerException, null);
    }
  }

  /// <summary>
  /// Loads the module. It sets the generic failure message, counts the load, and then runs
  /// InitializeModule. Later phases overwrite the message, so the message read on failure names the
  /// last phase that started.
  /// </summary>
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [DebuggerStepThrough]
  internal static void StartNativeLibrary(CrtImplementation.LanguageSupport* m){
    bool countIncremented = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try {
      SetNativeHandleMessage((NativeHandleRef*)m, "The C++ module failed to load.\n");
      // The increment sits in a finally block after an empty try. A finally in a prepared
      // constrained region is not interrupted by a thread abort, so countIncremented always
      // reflects whether the count actually changed.
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
      }
      finally
      {
        Interlocked.Increment(ref InitializationCount);
        countIncremented = true;
      }
      InitializeModule(m);
    } catch(Exception ex) {
      // The count is rolled back only if it was raised. An exception thrown before the increment
      // goes straight to the module load exception.
      if (countIncremented)
      {
        HandleUnloadFailure(m, ex);
      }
      // Throws using the message currently stored in the handle, not a fixed text. This tells the
      // caller which phase failed.
      ThrowModuleLoadException(GetNativeHandleMessage((NativeHandleRef*)m), ex);
    } catch {
      if (countIncremented)
      {
        HandleUnloadFailure(m, null);
      }
      ThrowModuleLoadException(GetNativeHandleMessage((NativeHandleRef*)m), (Exception)null);
    }
  }

  /// <summary>
  /// Allocates the message handle that the load phases write into. It must come before
  /// StartNativeLibrary, and DetachLanguageSupport frees it again.
  /// </summary>
  internal static CrtImplementation.LanguageSupport* AttachLanguageSupport(CrtImplementation.LanguageSupport* m){
    AllocateNativeHandle((NativeHandleRef*)m);
    return m;
  }

  internal static void DetachLanguageSupport(CrtImplementation.LanguageSupport* m){
    FreeNativeHandle((NativeHandleRef*)m);
  }

  /// <summary>
  /// Allocates a normal GCHandle with no target and stores its value in the first 4 bytes of m.
  /// SetNativeHandleMessage and GetNativeHandleMessage later reach it through that word.
  /// </summary>
  [DebuggerStepThrough]
  internal static NativeHandleRef* AllocateNativeHandle(NativeHandleRef* m){
    IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
    *(uint*)m = (uint)intPtr.ToPointer();
    return m;
  }

  /// <summary>
  /// Frees the handle and zeros the word, so a later lookup sees no handle instead of a freed one.
  /// </summary>
  [DebuggerStepThrough]
  internal static void FreeNativeHandle(NativeHandleRef* m){
    IntPtr intPtr = *(IntPtr*)m;
    GCHandle gchandle = *(GCHandle*)&intPtr;
    gchandle.Free();
    *(uint*)m = 0U;
  }

  [DebuggerStepThrough]
  internal static NativeHandleRef* SetNativeHandleMessage(NativeHandleRef* m, string t){
    IntPtr intPtr = *(IntPtr*)m;
    GCHandle gchandle = *(GCHandle*)&intPtr;
    // Replacing Target keeps the same handle value. The word stored in m never has to change
    // between phases.
    gchandle.Target = t;
    return m;
  }

  internal static string GetNativeHandleMessage(NativeHandleRef* m){
    IntPtr intPtr = *(IntPtr*)m;
    GCHandle gchandle = *(GCHandle*)&intPtr;
    // Throws InvalidCastException if the target is set to anything other than a string. If no
    // message was set, it returns null.
    return (string)gchandle.Target;
  }

  /// <summary>
  /// Returns the GCHandle boxed as a ValueType, or null while no handle value is stored.
  /// </summary>
  [DebuggerStepThrough]
  internal static ValueType GetModuleHandleValue(){
    if (IntPtr.Zero != SyncObjectHandle)
    {
      IntPtr intPtr = SyncObjectHandle;
      return GCHandle.FromIntPtr(intPtr);
    }
    return null;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  [DebuggerStepThrough]
  internal static bool HasSyncObject(){
    return null != GetSyncObject();
  }

  /// <summary>
  /// Creates the sync object when none exists and resets the depth to 0. It then increments the
  /// depth on every call, so the first ensure leaves the depth at 1.
  /// </summary>
  [DebuggerStepThrough]
  internal static void EnsureSyncObject(){
    if (!HasSyncObject())
    {
      object syncObject = new object();
      SyncObjectHandle = IntPtr.Zero;
      SetSyncObject(syncObject);
      SyncDepth = 0;
    }
    SyncDepth++;
  }

  /// <summary>
  /// Enters the monitor of the sync object, or returns false without locking when none exists. A
  /// true result must be paired with ExitSyncLock.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  [DebuggerStepThrough]
  internal static bool TryEnterSyncLock(){
    bool result = false;
    if (HasSyncObject())
    {
      Monitor.Enter(GetSyncObject());
      result = true;
    }
    return result;
  }

  /// <summary>
  /// Exits the monitor only if a sync object exists. Its result mirrors TryEnterSyncLock.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  [DebuggerStepThrough]
  internal static bool ExitSyncLock(){
    bool result = false;
    if (HasSyncObject())
    {
      Monitor.Exit(GetSyncObject());
      result = true;
    }
    return result;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  [DebuggerStepThrough]
  internal static bool EnsureAndCheckSync(){
    EnsureSyncObject();
    return HasSyncObject();
  }

  /// <summary>
  /// Releases the sync object when the last ensure is matched. For example, after two ensures the
  /// depth goes 2, 1, 0, and only the second decrement releases the object.
  /// </summary>
  [DebuggerStepThrough]
  internal static void DecrementSyncDepth(){
    SyncDepth--;
    if (0 == SyncDepth)
    {
      ReleaseSyncObject();
    }
  }

  /// <summary>
  /// Sets up the module exit list and returns 1. If no sync object can be ensured, it returns 0 and
  /// leaves the list untouched.
  /// </summary>
  [DebuggerStepThrough]
  internal static int _initatexit_m(){
    int result = 0;
    if (EnsureAndCheckSync())
    {
      // 128 bytes give 32 entries of 4 bytes. The beginning is stored encoded and the end is set
      // equal to it, which marks the list as empty.
      IntPtr intPtr = Marshal.AllocHGlobal(128);
      ExitListBegin = (IntPtr)_encode_pointer((void*)intPtr);
      ExitListEnd = ExitListBegin;
      ExitListSize = 32U;
      result = 1;
    }
    return result;
  }

  /// <summary>
  /// Same setup for the app-domain exit list. It returns 1 even when no sync object exists, in
  /// which case the list fields are left as they were.
  /// </summary>
  [DebuggerStepThrough]
  internal static int _initatexit_app_domain(){
    if (EnsureAndCheckSync() == true)
    {
      IntPtr intPtr = Marshal.AllocHGlobal(128);
      __onexitbegin_app_domain = (IntPtr)_encode_pointer((void*)intPtr);
      __onexitend_app_domain = __onexitbegin_app_domain;
      __exit_list_size_app_domain = 32U;
    }
    return 1;
  }

  [DebuggerStepThrough]
  internal static ModuleHandle GetThisModuleHandle(){
    // The module is found through the ThisModule type, so tokens resolved against it refer to this
    // assembly's metadata.
    return typeof(CrtImplementation.ThisModule).Module.ModuleHandle;
  }

  /// <summary>
  /// Treats the incoming value as a metadata method token, resolves it to a RuntimeMethodHandle in
  /// this module, and returns that method's native entry point as a function pointer. A token that
  /// does not name a method in this module makes ResolveMethodHandle throw.
  /// </summary>
  [DebuggerStepThrough]
  internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken){
    ModuleHandle moduleHandle = GetThisModuleHandle();
    RuntimeMethodHandle handle = moduleHandle.ResolveMethodHandle((int)methodToken);
    IntPtr functionPointer = handle.GetFunctionPointer();
    return (delegate*<void*>)functionPointer.ToPointer();
  }
}
