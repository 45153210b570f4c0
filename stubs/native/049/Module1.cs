// Stands for the C++ half of part 049 UserFunction (not in the commit): the CRT calls the
// decompiled Module1 makes, and declarations of the lost native functions (user function models,
// presenters, guided method calls, std containers and the compiler-named helpers). The native
// library is absent: a call to a declared function ends in DllNotFoundException. The CRT heap
// calls work on the process heap.
using System;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    private const string NativeLibrary = "UserFunction.Native.dll";

    /// <summary>The lazily made native user function manager (a native global).</summary>
    private static uf.usr.UserFunctionMgr* userFunctionMgrInstance;

    /// <summary>The lazily made native user function entity manager (a native global).</summary>
    private static uf.ent.UserFunctionMgr* entityUserFunctionMgrInstance;

    /// <summary>operator new.</summary>
    internal static void* @new(uint size)
    {
        // Takes the block from the process heap through AllocHGlobal, which throws
        // OutOfMemoryException when it fails, where C++ operator new throws std::bad_alloc.
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    /// <summary>operator delete.</summary>
    internal static void delete(void* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>Sized/placement form of operator delete: frees the block.</summary>
    internal static void delete(void* p, void* block)
    {
        // Frees block and ignores p, unlike the standard C++ placement operator delete, which
        // frees nothing.
        Marshal.FreeHGlobal((IntPtr)block);
    }

    internal static void memmove_s(void* dest, uint destSize, void* src, uint count)
    {
        // Returns nothing and throws ArgumentOutOfRangeException when count exceeds destSize,
        // where the CRT memmove_s reports that case through its invalid parameter handler and an
        // error code; like memmove_s, Buffer.MemoryCopy copies overlapping ranges correctly.
        Buffer.MemoryCopy(src, dest, destSize, count);
    }

    internal static void _invalid_parameter_noinfo()
    {
        // Throws ArgumentException, where the CRT function calls the invalid parameter handler,
        // whose default ends the process.
        throw new ArgumentException();
    }

    [DllImport(NativeLibrary, EntryPoint = "AllocateMscInstanceVector")]
    internal static extern bool AllocateMscInstanceVector(void* a1, uint a2);

    [DllImport(NativeLibrary, EntryPoint = "AllocateTextVector")]
    internal static extern bool AllocateTextVector(void* a1, uint a2);

    [DllImport(NativeLibrary, EntryPoint = "AssignSdp3StringFrom")]
    internal static extern void* AssignSdp3StringFrom(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "AssignStdString")]
    internal static extern void* AssignStdString(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "BeginFunctionAdjustUpdate")]
    internal static extern void* BeginFunctionAdjustUpdate(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "CStr")]
    internal static extern char* CStr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ClearImmoModelData")]
    internal static extern void* ClearImmoModelData(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ClearMscInstanceVector")]
    internal static extern void* ClearMscInstanceVector(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ClearTextVector")]
    internal static extern void* ClearTextVector(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ConstructCategoryDescModel")]
    internal static extern void* ConstructCategoryDescModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ConstructDescModel")]
    internal static extern void* ConstructDescModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ConstructDtcModel")]
    internal static extern uf.usr.ufDTCModel* ConstructDtcModel(void* a1, void* a2, Ixrano.Sdp.UserFunction.User.ufDTCModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ConstructFunctionTestModel")]
    internal static extern void* ConstructFunctionTestModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ConstructImmoLasPresenter")]
    internal static extern void* ConstructImmoLasPresenter(void* a1, void* a2, void* a3, void* a4);

    [DllImport(NativeLibrary, EntryPoint = "ConstructImmoModel")]
    internal static extern void* ConstructImmoModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ConstructMscModel")]
    internal static extern uf.usr.MscModel* ConstructMscModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ConstructUserFunctionMgr")]
    internal static extern uf.usr.UserFunctionMgr* ConstructUserFunctionMgr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DestroyMapValueHolder")]
    internal static extern void* DestroyMapValueHolder(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DestroyStdString")]
    internal static extern void* DestroyStdString(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "EndFunctionAdjustUpdate")]
    internal static extern void* EndFunctionAdjustUpdate(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "FindMscInstance")]
    internal static extern uf.usr.MscInstance* FindMscInstance(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "GetCategoryBase")]
    internal static extern std.StdBaseView* GetCategoryBase(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetCategoryTail")]
    internal static extern std.StdStringView* GetCategoryTail(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetCategoryValue")]
    internal static extern std.StdStringView* GetCategoryValue(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetGuidedMethodName")]
    internal static extern std.StdStringView* GetGuidedMethodName(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetGuidedMethodServiceName")]
    internal static extern std.StdBaseView* GetGuidedMethodServiceName(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "RaiseBaseException")]
    internal static extern void* RaiseBaseException(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "RequestImmoModelData")]
    internal static extern void* RequestImmoModelData(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "RunGuidedMethod")]
    internal static extern void* RunGuidedMethod(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "UninitializedCopyTextRange")]
    internal static extern std.StdBaseView* UninitializedCopyTextRange(void* a1, void* a2, void* a3, void* a4);

    [DllImport(NativeLibrary, EntryPoint = "UpdateFunctionAdjustments")]
    internal static extern void* UpdateFunctionAdjustments(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "WideCStr")]
    internal static extern char* WideCStr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "eax")]
    internal static extern uf.usr.FunctionAdjustModel* ConstructFunctionAdjustModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "efb")]
    internal static extern void* InsertIgForwardRange(void* a1, std.ig.ih a2, std.ig.ih a3, std.ig.ih a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "efc")]
    internal static extern void* InsertIjForwardRange(void* a1, HandlerState.ik a2, HandlerState.ik a3, HandlerState.ik a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "eid")]
    internal static extern void* eid(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "eie")]
    internal static extern void* eie(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ejd")]
    internal static extern uf.usr.FunctionalDiagramModel* ConstructFunctionalDiagramModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ejo")]
    internal static extern void* DestroyLj(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "eld")]
    internal static extern void* eld(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "elv")]
    internal static extern void* elv(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "emz")]
    internal static extern void* CopyConstructLa(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ena")]
    internal static extern void* CopyConstructLb(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "end")]
    internal static extern void* InsertKuForwardRange(void* a1, std.ku.kv a2, std.ku.kv a3, std.ku.kv a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "ene")]
    internal static extern void* InsertKxForwardRange(void* a1, std.kx.ky a2, std.kx.ky a3, std.kx.ky a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "eqk")]
    internal static extern void* ThrowMscInstanceVectorTooLong();

    [DllImport(NativeLibrary, EntryPoint = "eqm")]
    internal static extern uf.usr.MscInstance** AllocateMscInstanceBlock(void* a1, uint a2);

    [DllImport(NativeLibrary, EntryPoint = "eqn")]
    internal static extern void* ThrowMscBaseVectorTooLong();

    [DllImport(NativeLibrary, EntryPoint = "eqp")]
    internal static extern uf.usr.IMscBase** AllocateMscBaseBlock(void* a1, uint a2);

    [DllImport(NativeLibrary, EntryPoint = "eqs")]
    internal static extern void* ThrowTextVectorTooLong();

    [DllImport(NativeLibrary, EntryPoint = "equ")]
    internal static extern std.StdBaseView* AllocateTextBlock(void* a1, uint a2);

    [DllImport(NativeLibrary, EntryPoint = "fes")]
    internal static extern uf.UserFunctionFactory* GetUserFunctionFactoryInstance();

    [DllImport(NativeLibrary, EntryPoint = "fll")]
    internal static extern uf.ent.UserFunctionMgr* ConstructEntityUserFunctionMgr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fny")]
    internal static extern void* fny(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "fue")]
    internal static extern void* fue(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fvv")]
    internal static extern void* IncrementRdConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fvx")]
    internal static extern void* DecrementReConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fvy")]
    internal static extern void* IncrementReConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fvz")]
    internal static extern void* DecrementRgConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fwa")]
    internal static extern void* IncrementRgConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fwb")]
    internal static extern void* IncrementRfConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fwc")]
    internal static extern void* DecrementRfConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fwd")]
    internal static extern void* DecrementRhConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fwe")]
    internal static extern void* IncrementRhConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fwf")]
    internal static extern void* DecrementDdConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "fwg")]
    internal static extern void* IncrementDdConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gbl")]
    internal static extern void* InsertGfForwardRange(void* a1, std.gf.gg a2, std.gf.gg a3, std.gf.gg a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "gfn")]
    internal static extern void* gfn(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gfu")]
    internal static extern void* InsertUjForwardRange(void* a1, std.uj.uk a2, std.uj.uk a3, std.uj.uk a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "ggf")]
    internal static extern void* ggf(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ggs")]
    internal static extern void* ggs(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ghy")]
    internal static extern void* ghy(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "giq")]
    internal static extern void* giq(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gji")]
    internal static extern void* gji(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "hjo")]
    internal static extern uf.ent.FunctionModeHandler* ConstructFunctionModeHandler(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "hjr")]
    internal static extern void* hjr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "hjt")]
    internal static extern void* hjt(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "hyf")]
    internal static extern void* CopyConstructStdBaseView(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "hyg")]
    internal static extern void* DestroyStdBaseView(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "hyq")]
    internal static extern void* AssignStdBaseView(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "hys")]
    internal static extern void* hys(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ian")]
    internal static extern bool ian(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "iap")]
    internal static extern void* iap(void* a1, void* a2);
}
