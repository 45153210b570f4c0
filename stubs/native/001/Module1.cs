// Stands for the C++ half of part 001 Access (the native access library access::usr/ent and the
// C++/CLI runtime start-up code, not in the commit): the native globals the decompiled Module1 reads
// and declarations of the lost native functions it calls. The native library is absent: a call to a
// declared function ends in DllNotFoundException. The runtime's sync object is kept here.
using System;
using System.Runtime.InteropServices;

internal enum __enative_startup_state
{
    __uninitialized
}

internal unsafe partial class Module1
{
    /// <summary>The lazily made native user access manager (a native global).</summary>
    internal static access.usr.AccessMgr* userAccessManager;

    /// <summary>The lazily made native remote access manager (a native global).</summary>
    internal static access.ent.AccessMgr* remoteAccessManager;

    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static int InitializationCount;
    internal static bool VtablesInitialized;
    internal static bool NativeInitialized;
    internal static bool NativeStartupDone;
    internal static IntPtr ExitListBegin;
    internal static IntPtr ExitListEnd;
    internal static uint ExitListSize;

    private static object syncObject;

    internal static object GetSyncObject()
    {
        return syncObject;
    }

    internal static void SetSyncObject(object obj)
    {
        syncObject = obj;
    }

    internal static void ReleaseSyncObject()
    {
        syncObject = null;
    }

    [DllImport("Access")]
    internal static extern access.usr.AccessMgr* ConstructUserAccessManager(access.usr.AccessMgr* m);

    [DllImport("Access")]
    internal static extern access.ent.AccessMgr* ConstructRemoteAccessManager(access.ent.AccessMgr* m);

    [DllImport("Access")]
    internal static extern access.AccessFactory* GetAccessFactoryInstance();

    [DllImport("Access")]
    internal static extern access.ent.RemoteConnectionHandler* GetRemoteConnectionHandler();

    [DllImport("Access")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ConnectRemoteHandler(access.ent.RemoteConnectionHandler* m, std.CharString* url, std.CharString* port, std.CharString* proxyAdress, std.CharString* proxyPort);

    [DllImport("Access")]
    internal static extern access.ent.RemoteTunnel* OpenRemoteTunnel(access.ent.AccessMgr* m, std.CharString* resourceId, std.CharString* remotePort, std.CharString* localIpAddress, std.CharString* localPort);

    /// <summary>The id of certificate <paramref name="index"/> in a certificate list.</summary>
    [DllImport("Access")]
    internal static extern std.CharString* GetCertificateAt(std.CertificateVector* certList, uint index);

    [DllImport("Access")]
    internal static extern void AddNameValue(wa.soft.NameValueList* m, sbyte* name, sbyte* value);

    [DllImport("Access")]
    internal static extern void DestroyAuthResponse(wa.acapi.AuthenticationResponse* m);

    [DllImport("Access")]
    internal static extern void DestroyNameValueList(wa.soft.NameValueStore* m);

    [DllImport("Access")]
    internal static extern void DestroyResourceValue(std.ResourceTreeValue* m);

    [DllImport("Access")]
    internal static extern void InitializeModule(CrtImplementation.LanguageSupport* m);

    [DllImport("Access")]
    internal static extern void InitializeDefaultDomain();

    [DllImport("Access")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsDefaultDomainReady();

    [DllImport("Access")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsPerAppDomainReady();

    [DllImport("Access")]
    internal static extern void FinishDomainUnload();

    [DllImport("Access")]
    internal static extern void _app_exit_callback();

    [DllImport("Access")]
    internal static extern void _exit_callback();
}
