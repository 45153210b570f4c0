// Stands for the native user function models of part 049's C++ half (not in the commit):
// declarations of the model calls the managed model wrappers hand on to. The native library is
// absent: a call ends in DllNotFoundException.
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    [DllImport(NativeLibrary, EntryPoint = "FunctionAdjustModel_SelectProduct")]
    internal static extern void SelectFunctionAdjustProduct(uf.usr.FunctionAdjustModel* model, void* product);

    [DllImport(NativeLibrary, EntryPoint = "FunctionAdjustModel_SelectUserFunction")]
    internal static extern void SelectFunctionAdjustUserFunction(uf.usr.FunctionAdjustModel* model, uf.IUserFunction* userFunction);

    [DllImport(NativeLibrary, EntryPoint = "FunctionAdjustModel_SelectCategory")]
    internal static extern void SelectFunctionAdjustCategory(uf.usr.FunctionAdjustModel* model, uf.IUserFunctionCategory* category);

    [DllImport(NativeLibrary, EntryPoint = "FunctionalDiagramModel_ShowScenarios")]
    internal static extern void ShowScenarios(uf.usr.FunctionalDiagramModel* model, void* useCase);

    [DllImport(NativeLibrary, EntryPoint = "FunctionalDiagramModel_Print", CharSet = CharSet.Unicode)]
    internal static extern void PrintFunctionalDiagram(uf.usr.FunctionalDiagramModel* model, int width, int height, string scenario, string useCase);

    [DllImport(NativeLibrary, EntryPoint = "MscModel_Show", CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ShowMscScenario(uf.usr.MscModel* model, string scenario);

    [DllImport(NativeLibrary, EntryPoint = "UserFunction_GetPurpose")]
    internal static extern std.StdStringView* GetUserFunctionPurpose(uf.IUserFunction* userFunction);

    [DllImport(NativeLibrary, EntryPoint = "UserFunction_GetExplanation")]
    internal static extern std.StdStringView* GetUserFunctionExplanation(uf.IUserFunction* userFunction);

    [DllImport(NativeLibrary, EntryPoint = "UserFunctionCategory_GetPurpose")]
    internal static extern std.StdStringView* GetUserFunctionCategoryPurpose(uf.IUserFunctionCategory* category);
}
