// Stands for the C++ half of part 023 GuidedMethod (not in the commit): the native guided method
// entities' calls that a step's managed handlers read their content through - the servers a step
// entity uses with their IO services and specific services, the step's user inputs, its guide,
// the read progress definition's service, the sorted read result's service and the record
// session's record manager. Declarations only: the native library is absent, so a call ends in
// DllNotFoundException.
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    [DllImport(GuidedMethodNative, EntryPoint = "StepContent_GetServerContent")]
    internal static extern GuidedMethods.Entities.ServerContentCollection* StepContent_GetServerContent(GuidedMethods.Entities.StepContent* step);

    [DllImport(GuidedMethodNative, EntryPoint = "StepPicture_GetServerContent")]
    internal static extern GuidedMethods.Entities.ServerContentCollection* StepPicture_GetServerContent(GuidedMethods.Entities.StepPicture* picture);

    [DllImport(GuidedMethodNative, EntryPoint = "DynamicPicture_GetServerContent")]
    internal static extern GuidedMethods.Entities.ServerContentCollection* DynamicPicture_GetServerContent(GuidedMethods.Entities.DynamicPicture* picture);

    [DllImport(GuidedMethodNative, EntryPoint = "ServerContent_GetServerCount")]
    internal static extern int ServerContent_GetServerCount(GuidedMethods.Entities.ServerContentCollection* content);

    [DllImport(GuidedMethodNative, EntryPoint = "ServerContent_GetServer")]
    internal static extern Ecu2.IServer** ServerContent_GetServer(GuidedMethods.Entities.ServerContentCollection* content, int server);

    [DllImport(GuidedMethodNative, EntryPoint = "ServerContent_GetIOServiceCount")]
    internal static extern int ServerContent_GetIOServiceCount(GuidedMethods.Entities.ServerContentCollection* content, int server);

    [DllImport(GuidedMethodNative, EntryPoint = "ServerContent_GetIOService")]
    internal static extern ecu.IIOService** ServerContent_GetIOService(GuidedMethods.Entities.ServerContentCollection* content, int server, int index);

    [DllImport(GuidedMethodNative, EntryPoint = "ServerContent_GetSpecificServiceCount")]
    internal static extern int ServerContent_GetSpecificServiceCount(GuidedMethods.Entities.ServerContentCollection* content, int server);

    [DllImport(GuidedMethodNative, EntryPoint = "ServerContent_GetSpecificService")]
    internal static extern Ecu2.ISpecificService** ServerContent_GetSpecificService(GuidedMethods.Entities.ServerContentCollection* content, int server, int index);

    /// <summary>The dynamic picture's placed IOs (DynamicServiceRef).</summary>
    [DllImport(GuidedMethodNative, EntryPoint = "DynamicPicture_GetServiceRefCount")]
    internal static extern int DynamicPicture_GetServiceRefCount(GuidedMethods.Entities.DynamicPicture* picture);

    [DllImport(GuidedMethodNative, EntryPoint = "DynamicPicture_GetServiceRef")]
    internal static extern GuidedMethods.Entities.DynamicServiceRef* DynamicPicture_GetServiceRef(GuidedMethods.Entities.DynamicPicture* picture, int index);

    [DllImport(GuidedMethodNative, EntryPoint = "StepContent_GetGuidedMethod")]
    internal static extern GmFramework.GuidedMethod* StepContent_GetGuidedMethod(GuidedMethods.Entities.StepContent* step);

    [DllImport(GuidedMethodNative, EntryPoint = "StepContent_GetUserInputCount")]
    internal static extern int StepContent_GetUserInputCount(GuidedMethods.Entities.StepContent* step);

    [DllImport(GuidedMethodNative, EntryPoint = "StepContent_GetUserInput")]
    internal static extern GuidedMethods.Entities.UserInput* StepContent_GetUserInput(GuidedMethods.Entities.StepContent* step, int index);

    /// <summary>The texts and numbers a native user input holds.</summary>
    internal enum UserInputField
    {
        NamePresentation,
        StoredVariableReference,
        ServiceReference,
        VariableReference,
        VariableDefinitionsReference,
        VariableIndexNameReference,
        InputType,
        ImageName,
        UnitNamePresentation,
        InputSize,
        InputBase,
        InputIndexReference
    }

    [DllImport(GuidedMethodNative, EntryPoint = "UserInput_GetText")]
    [return: MarshalAs(UnmanagedType.BStr)]
    internal static extern string UserInput_GetText(GuidedMethods.Entities.UserInput* input, UserInputField field);

    [DllImport(GuidedMethodNative, EntryPoint = "UserInput_GetNumber")]
    internal static extern int UserInput_GetNumber(GuidedMethods.Entities.UserInput* input, UserInputField field);

    /// <summary>The server and the specific service a read progress definition reads.</summary>
    [DllImport(GuidedMethodNative, EntryPoint = "ReadProgress_GetServer")]
    internal static extern Ecu2.IServer** ReadProgress_GetServer(GuidedMethods.Entities.ReadProgressDefinition* progress);

    [DllImport(GuidedMethodNative, EntryPoint = "ReadProgress_GetService")]
    internal static extern Ecu2.ISpecificService** ReadProgress_GetService(GuidedMethods.Entities.ReadProgressDefinition* progress);

    [DllImport(GuidedMethodNative, EntryPoint = "SortedReadResult_GetService")]
    internal static extern Ecu2.ISpecificService** SortedReadResult_GetService(GuidedMethods.Entities.SortedReadResult* result);

    [DllImport(GuidedMethodNative, EntryPoint = "RecordSession_GetRecordMgr")]
    internal static extern Entities.IORecordMgr* RecordSession_GetRecordMgr(GuidedMethods.Entities.RecordSession* session);

    [DllImport(GuidedMethodNative, EntryPoint = "IORecordMgr_GetRecords")]
    internal static extern std.RecordList* IORecordMgr_GetRecords(Entities.IORecordMgr* recordMgr);

    /// <summary>
    /// Constructs the native listener (vtable, then the GCHandle slot of the managed handler at
    /// offset 4) in memory and registers it, with the functor called when recording stops, at
    /// the record manager.
    /// </summary>
    [DllImport(GuidedMethodNative, EntryPoint = "ConstructIORecordListener")]
    internal static extern Ixrano.Sdp.GuidedMethod.User.IORecordListener* ConstructIORecordListener(void* memory, Entities.IORecordMgr* recordMgr, Framework.IFunctor* stopped);
}
