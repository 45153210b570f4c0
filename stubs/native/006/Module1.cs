// Stands for the C++ half of part 006 Circuit (not in the commit): the CRT calls the decompiled
// Module1 makes, the kernel32 conversion it calls, and declarations of the native circuit calls the
// managed model wrappers and CircuitComponent hand on to. The native library is absent: a call to a
// declared function ends in DllNotFoundException. The CRT heap calls work on the process heap.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    private const string NativeLibrary = "Circuit.Native.dll";

    /// <summary>The lazily made native circuit entity manager (a native global).</summary>
    internal static Circuit2.CircuitEntities.CircuitMgr* circuitManager;

    /// <summary>The direction flag SetCfcFromDirection sets (a native global).</summary>
    internal static bool cfc;

    /// <summary>The form of AppendWirePoint that takes a point by its 32-bit address.</summary>
    [DllImport(NativeLibrary, EntryPoint = "dyc")]
    internal static extern void* AppendWirePoint(void* a1, int a2);

    /// <summary>operator new.</summary>
    internal static void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    /// <summary>operator delete.</summary>
    internal static void delete(void* pointer)
    {
        Marshal.FreeHGlobal((IntPtr)pointer);
    }

    internal static void memmove_s(void* destination, uint destinationSize, void* source, uint count)
    {
        Buffer.MemoryCopy(source, destination, destinationSize, count);
    }

    internal static void _invalid_parameter_noinfo()
    {
        throw new ArgumentException();
    }

    [DllImport("kernel32.dll")]
    internal static extern int MultiByteToWideChar(uint codePage, uint flags, sbyte* multiByte, int multiByteCount, char* wideChar, int wideCharCount);

    [DllImport(NativeLibrary, EntryPoint = "ConnectionEnd_GetPartId")]
    internal static extern Standard.ListLink* GetEndPartId(Circuit2.CircuitEntities.ConnectionEnd* end);

    [DllImport(NativeLibrary, EntryPoint = "ConnectionEnd_GetInternalToEcu")]
    internal static extern Standard.ListLink* GetEndInternalToEcuFlag(Circuit2.CircuitEntities.ConnectionEnd* end);

    [DllImport(NativeLibrary, EntryPoint = "EndOrders_GetConnectorNo")]
    internal static extern int GetConnectorNo(Standard.ListId* endOrders);

    [DllImport(NativeLibrary, EntryPoint = "EndOrders_GetFunctionId")]
    internal static extern int GetFunctionId(Standard.ListId* endOrders);

    [DllImport(NativeLibrary, EntryPoint = "Circuit_GetName")]
    internal static extern Standard.ListId* GetCircuitName(Circuit2.CircuitEntities.Circuit* circuit);

    [DllImport(NativeLibrary, EntryPoint = "Circuit_GetPurpose")]
    internal static extern Standard.ListId* GetCircuitPurpose(Circuit2.CircuitEntities.Circuit* circuit);

    [DllImport(NativeLibrary, EntryPoint = "Circuit_GetFunctionDescription")]
    internal static extern Standard.ListId* GetCircuitFunctionDescription(Circuit2.CircuitEntities.Circuit* circuit);

    [DllImport(NativeLibrary, EntryPoint = "Circuit_GetSpecification")]
    internal static extern Standard.ListId* GetCircuitSpecification(Circuit2.CircuitEntities.Circuit* circuit);

    [DllImport(NativeLibrary, EntryPoint = "Circuit_GetIOCount")]
    internal static extern int GetCircuitIOCount(Circuit2.CircuitEntities.Circuit* circuit);

    [DllImport(NativeLibrary, EntryPoint = "Circuit_GetIOName")]
    internal static extern Standard.ListId* GetCircuitIOName(Circuit2.CircuitEntities.Circuit* circuit, int index);

    [DllImport(NativeLibrary, EntryPoint = "Circuit_GetIODescription")]
    internal static extern Standard.ListId* GetCircuitIODescription(Circuit2.CircuitEntities.Circuit* circuit, int index);

    /// <summary>The handle of the placed diagram the circuit diagram viewer model holds.</summary>
    [DllImport(NativeLibrary, EntryPoint = "CircuitDiagramViewerModel_GetDiagram")]
    internal static extern DiagramHandle* GetViewerDiagram(Circuit2.User2.CircuitDiagramViewerModel* model);

    [DllImport(NativeLibrary, EntryPoint = "CircuitDescModel_Print")]
    internal static extern void PrintCircuitDescription(Circuit2.User2.CircuitDescModel* model);
}
