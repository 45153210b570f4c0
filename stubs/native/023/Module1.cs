// Stands for the C++ half of part 023 GuidedMethod (not in the commit): the CRT and kernel32 calls
// the decompiled Module1 makes, its native globals, the native parser helpers GuideInformation
// uses, and the native guided method model calls GuidedMethodModelWrapper hands on to. The native
// library is absent: a call to a declared function ends in DllNotFoundException. The CRT heap
// calls work on the process heap.
using System;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    private const string GuidedMethodNative = "GuidedMethod.Native.dll";

    /// <summary>The lazily made native user guided method manager (a native global).</summary>
    private static GuidedMethods.UserGuidedMethods.GuidedMethodMgr* guidedMethodMgrInstance;

    /// <summary>The lazily made native entity guided method manager (a native global).</summary>
    private static GuidedMethods.Entities.GuidedMethodMgr* entityGuidedMethodManager;

    /// <summary>C++/CLI startup state: no DllMain or vcclrit reason recorded yet.</summary>
    private static uint __native_dllmain_reason = uint.MaxValue;
    private static uint __native_vcclrit_reason = uint.MaxValue;
    private static int __native_startup_state;
    private static bool InitializedPerProcess;
    private static bool Entered;
    private static bool InitializedNative;

    /// <summary>Read-progress state of the native progress indicator.</summary>
    private static int RetryCount;
    private static int ErrorCount;
    private static bool IsInitialized;
    private static c.Progress.State CurrentState;
    private static c.Progress.State PreviousState;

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

    /// <summary>operator delete of a pointer the 32-bit layout keeps as an int.</summary>
    internal static void delete(int p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>msclr marshal_as of a wide buffer with its length.</summary>
    internal static string ToManagedString(char* text, uint length)
    {
        return new string(text, 0, (int)length);
    }

    internal static void memmove_s(void* dest, uint destSize, void* src, uint count)
    {
        Buffer.MemoryCopy(src, dest, destSize, count);
    }

    internal static void _invalid_parameter_noinfo()
    {
        throw new ArgumentException();
    }

    [DllImport("kernel32.dll")]
    internal static extern int MultiByteToWideChar(uint codePage, uint flags, sbyte* str, int count, char* dest, int size);

    [DllImport("kernel32.dll")]
    internal static extern uint FormatMessageA(uint flags, void* source, uint messageId, uint languageId, sbyte* buffer, uint size, sbyte** arguments);

    /// <summary>The texts a native step holds.</summary>
    internal enum StepText
    {
        ID,
        NamePresentation,
        Purpose,
        Explanation,
        Procedure,
        Picture,
        DynamicPicture,
        DiagramType
    }

    [DllImport(GuidedMethodNative, EntryPoint = "StepContent_GetText")]
    [return: MarshalAs(UnmanagedType.BStr)]
    internal static extern string StepContent_GetText(GuidedMethods.Entities.StepContent* step, StepText text);

    /// <summary>Abortable 1, finishable 2, has next step 4, has previous step 8, automatic 16.</summary>
    [DllImport(GuidedMethodNative, EntryPoint = "StepContent_GetFlags")]
    internal static extern int StepContent_GetFlags(GuidedMethods.Entities.StepContent* step);

    [DllImport(GuidedMethodNative, EntryPoint = "StepContent_GetVariable")]
    internal static extern cf.IVariable* StepContent_GetVariable(GuidedMethods.Entities.StepContent* step, std.ComparableKey* type, std.ComparableKey* name);

    [DllImport(GuidedMethodNative, EntryPoint = "GuidedMethodModel_GetCurrentStep")]
    internal static extern GuidedMethods.Entities.StepContent* GuidedMethodModel_GetCurrentStep(GuidedMethods.usr.GuidedMethodModel* model);

    [DllImport(GuidedMethodNative, EntryPoint = "GuidedMethodModel_Next")]
    internal static extern void GuidedMethodModel_Next(GuidedMethods.usr.GuidedMethodModel* model);

    [DllImport(GuidedMethodNative, EntryPoint = "GuidedMethodModel_Previous")]
    internal static extern void GuidedMethodModel_Previous(GuidedMethods.usr.GuidedMethodModel* model);

    [DllImport(GuidedMethodNative, EntryPoint = "GuidedMethodModel_Cancel")]
    internal static extern void GuidedMethodModel_Cancel(GuidedMethods.usr.GuidedMethodModel* model);

    [DllImport(GuidedMethodNative, EntryPoint = "GuidedMethodModel_Exit")]
    internal static extern void GuidedMethodModel_Exit(GuidedMethods.usr.GuidedMethodModel* model);

    [DllImport(GuidedMethodNative, EntryPoint = "IORecordMgr_GetLastValue")]
    internal static extern double GetLastRecordedValue(Entities.IORecordMgr* recordMgr, int index);
}

namespace c.Progress
{
    internal enum State
    {
        Red,
        Yellow,
        Green
    }
}

/// <summary>
/// The native guided method parser and string helpers GuideInformation reads through.
/// </summary>
internal static unsafe class NativeModule
{
    private const string GuidedMethodNative = "GuidedMethod.Native.dll";

    [DllImport(GuidedMethodNative)] internal static extern std.ComparableKey* ParserGM_getName(GmFramework.GuidedMethod* guide);
    [DllImport(GuidedMethodNative)] internal static extern std.NameHandle* ParserGM_getNamePresentation(GmFramework.GuidedMethod* guide);
    [DllImport(GuidedMethodNative)] internal static extern std.NameHandle* ParserGM_getPurpose(GmFramework.GuidedMethod* guide);
    [DllImport(GuidedMethodNative)] internal static extern std.NameHandle* ParserGM_getExplanation(GmFramework.GuidedMethod* guide);
    [DllImport(GuidedMethodNative)] internal static extern std.NameHandle* ParserGM_getProcedure(GmFramework.GuidedMethod* guide);
    [DllImport(GuidedMethodNative)] internal static extern int ParserGM_getStepCount(GmFramework.GuidedMethod* guide);
    [DllImport(GuidedMethodNative)] internal static extern char* ComparableKeyChars(std.ComparableKey* key);
    [DllImport(GuidedMethodNative)] internal static extern uint ComparableKeyLength(std.ComparableKey* key);
    [DllImport(GuidedMethodNative)] internal static extern uint WStringSize(std.NameHandle* text);
    [DllImport(GuidedMethodNative)] internal static extern char* WStringData(std.NameHandle* text);

    internal static string UnicodeToString(char* chars, uint length)
    {
        return new string(chars, 0, (int)length);
    }
}
