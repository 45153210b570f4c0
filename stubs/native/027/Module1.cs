// Stands for the C++ half of part 027, the Measurement business component's native manager (mmt, and
// the C++/CLI runtime start-up code; not in the commit): the native globals the decompiled Module1
// reads and declarations of the lost native functions it calls. The native library is absent: a
// call to a declared function ends in DllNotFoundException. The runtime's lock object is kept here.
using System.Runtime.InteropServices;

internal enum __enative_startup_state
{
    __uninitialized
}

internal unsafe partial class Module1
{
    /// <summary>The lazily made native measurement manager (a native global).</summary>
    internal static mmt.ent.MeasurementMgr* pm;

    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static int uu;
    internal static bool InitializedPerProcess;
    internal static bool InitializedNative;
    internal static bool ux;
    internal static delegate*<void>* ve;
    internal static delegate*<void>* vf;
    internal static uint vd;

    private static object lockObject;

    internal static object ake()
    {
        return lockObject;
    }

    internal static void akd(object obj)
    {
        lockObject = obj;
    }

    internal static void akf()
    {
        lockObject = null;
    }

    [DllImport("MeasurementNative")]
    internal static extern mmt.ent.MeasurementMgr* adm(mmt.ent.MeasurementMgr* m);

    [DllImport("MeasurementNative")]
    internal static extern mmt.MeasurementFactory* wt();

    [DllImport("MeasurementNative")]
    internal static extern mmt.usr.MeasurementMgr* vu();

    [DllImport("MeasurementNative")]
    internal static extern mmt.ent.PhysicalQuantity* adt(mmt.ent.MeasurementMgr* m, std.k* physQuantId);

    [DllImport("MeasurementNative")]
    internal static extern std.l* xr(mmt.ent.PhysicalQuantity* m, std.k* unitId);

    [DllImport("MeasurementNative")]
    internal static extern double xn(mmt.ent.PhysicalQuantity* m, double value, std.k* fromUnit);

    [DllImport("MeasurementNative")]
    internal static extern double xo(mmt.ent.PhysicalQuantity* m, double value, std.k* toUnit);

    [DllImport("MeasurementNative")]
    internal static extern void aih(mmt.ent.DiscreteValue* m, ctl.GenericDataType* gdt);

    [DllImport("MeasurementNative")]
    internal static extern void aia(mmt.ent.DiscreteValue* m, ctl.GenericDataType* gdt);

    [DllImport("MeasurementNative")]
    internal static extern void aii(mmt.ent.DiscreteValue* m);

    [DllImport("MeasurementNative")]
    internal static extern void afx(mmt.ent.DiscreteVariable* m);

    [DllImport("MeasurementNative")]
    internal static extern void afd(std.dr.const_iterator* m);

    [DllImport("MeasurementNative")]
    internal static extern void afe(std.dr.const_iterator* m);

    [DllImport("MeasurementNative")]
    internal static extern void aaq(std.ba* m, std.ba.bb _Where, std.ba.bb _First, std.ba.bb _Last, std.forward_iterator_tag tag);

    [DllImport("MeasurementNative")]
    internal static extern void ajo(b.LanguageSupport* m);

    [DllImport("MeasurementNative")]
    internal static extern void aja();

    [DllImport("MeasurementNative", EntryPoint = "aix")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool HasPerProcess();

    [DllImport("MeasurementNative", EntryPoint = "aiy")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool HasNative();

    [DllImport("MeasurementNative")]
    internal static extern void ajr();

    [DllImport("MeasurementNative")]
    internal static extern void _app_exit_callback();

    [DllImport("MeasurementNative")]
    internal static extern void _exit_callback();
}
