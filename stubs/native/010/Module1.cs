// Stands for the C++ half of part 010 ECU (not in the commit): the CRT calls the decompiled
// Module1 makes and the kernel32 calls it imports. The CRT heap calls work on the process heap.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    private const string NativeLibrary = "ECU.Native.dll";

    /// <summary>The lazily made native ECU factory (a native global).</summary>
    private static ecu.ECUFactory* cbd;

    /// <summary>The lazily made native ECU entity manager (a native global).</summary>
    private static ecu.ent.ECUMgr* cic;

    /// <summary>The lazily made native ECU user manager (a native global).</summary>
    private static ecu.usr.ECUMgr* akr;

    /// <summary>operator new.</summary>
    internal static void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    /// <summary>operator delete.</summary>
    internal static void delete(void* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>operator delete on a pointer kept as a 32-bit word.</summary>
    internal static void delete(int p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>marshal_as of a narrow std::string's data and size.</summary>
    internal static string ToManagedString(sbyte* data, uint size)
    {
        return new string(data, 0, (int)size);
    }

    [DllImport(NativeLibrary, EntryPoint = "GuidedMethodType_GetName")]
    internal static extern std.MemoryBlock* GetName(ecu.ent.GuidedMethodType* type);

    [DllImport("kernel32.dll")]
    internal static extern int MultiByteToWideChar(uint codePage, uint flags, sbyte* source, int sourceLength, char* target, int targetLength);

    [DllImport("kernel32.dll")]
    internal static extern void LeaveCriticalSection(int criticalSection);
}
