// Stands for the C++ half of part 033 Product2 (not in the commit): the CRT and native helper calls
// that the decompiled Product2.ent Module1 makes, handed on to the global Module1 declarations.
using System.Runtime.InteropServices;

namespace Product2.ent
{
    internal static unsafe partial class Module1
    {
        /// <summary>
        /// Each member here only forwards to the global Module1 stub of the same name and
        /// signature, so it behaves as described there, not as the native C++ routines would.
        /// </summary>
        internal static void* @new(uint size) { return global::Module1.@new(size); }

        internal static void delete(void* p) { global::Module1.delete(p); }

        internal static void delete(int p) { global::Module1.delete(p); }

        internal static void delete(void* p, void* block) { global::Module1.delete(p, block); }

        /// <summary>
        /// The global stub throws ArgumentException here, which managed callers can catch. The CRT
        /// routine instead invokes the invalid parameter handler, which by default ends the
        /// process.
        /// </summary>
        internal static void _invalid_parameter_noinfo() { global::Module1._invalid_parameter_noinfo(); }

        internal static sbyte* GetAnsiBegin(Std.NativeDiagnosticCode* a1) { return global::Module1.GetAnsiBegin(a1); }

        internal static void DestroyAnsiString(Std.NativeDiagnosticCode* a1) { global::Module1.DestroyAnsiString(a1); }

        internal static void pgs(void* a1) { global::Module1.pgs(a1); }

        internal static void DestroyBaseException(void* a1) { global::Module1.DestroyBaseException(a1); }

        internal static void AssignWideString(Std.NativeString* a1, Std.NativeString* a2) { global::Module1.AssignWideString(a1, a2); }

        internal static void AppendWideString(Std.NativeString* a1, Std.NativeString* a2) { global::Module1.AppendWideString(a1, a2); }

        [DllImport("Product2.Native.dll", EntryPoint = "pqt")]
        internal static extern void AppendWideString(Std.NativeString* a1, char* a2);

        internal static void oyp(ConsistencyCheckRequest* a1) { global::Module1.oyp(a1); }

        internal static void ozo(CheckAnswerServerRequest* a1) { global::Module1.ozo(a1); }

        internal static void par(EraseProdSpecRequest* a1) { global::Module1.par(a1); }

        internal static void osz(ProductResultInterpreter* a1, int a2, ICS_Product* a3) { global::Module1.osz(a1, a2, a3); }
    }
}
