// Stands for the C++ half of part 010 ECU (not in the commit): declarations of the native
// functions the decompiled Module1 and the managed wrappers call (ecu::ent engine, ecu::usr
// models, STL helpers and compiler-named helpers). The native library is absent: a call ends
// in DllNotFoundException.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [DllImport(NativeLibrary, EntryPoint = "AddStepRequest")]
    internal static extern void AddStepRequest(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "CreateIoMeasurement")]
    internal static extern mmt.IMeasurement* CreateIoMeasurement(string a1, string a2, string a3, int a4);

    [DllImport(NativeLibrary, EntryPoint = "DeleteConditionListener")]
    internal static extern void DeleteConditionListener(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DeleteIORecordListener")]
    internal static extern void DeleteIORecordListener(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DeleteNativeStepRequestHandler")]
    internal static extern void DeleteNativeStepRequestHandler(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DeleteServerRequestListener")]
    internal static extern void DeleteServerRequestListener(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "EraseElDtcs")]
    internal static extern void EraseElDtcs(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "FindIOService")]
    internal static extern ecu.IIOService* FindIOService(void* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "FindSpecificService")]
    internal static extern ecu.ISpecificService* FindSpecificService(void* a1, string a2, string a3);

    [DllImport(NativeLibrary, EntryPoint = "GetActivationForbiddenCondition")]
    internal static extern ScConditionFramework.ICondition* GetActivationForbiddenCondition(ScConditionFramework.ISubscriptionHandler* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetAllDtcNames")]
    internal static extern string[] GetAllDtcNames(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetCalibrations")]
    internal static extern System.IntPtr[] GetCalibrations(ecu.IServer* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetChars")]
    internal static extern char* GetChars(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetCompleteCodeEcus")]
    internal static extern System.Collections.Generic.KeyValuePair<string, string>[] GetCompleteCodeEcus(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetData")]
    internal static extern sbyte* GetData(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetDtcIONames")]
    internal static extern string[] GetDtcIONames(ecu.IDtc* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetDtcNavigations")]
    internal static extern System.IntPtr[] GetDtcNavigations(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "GetDtcNumber")]
    internal static extern double GetDtcNumber(ecu.IDtc* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "GetDtcText")]
    internal static extern string GetDtcText(ecu.IDtc* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "GetDtcTime")]
    internal static extern long GetDtcTime(ecu.IDtc* a1, bool a2);

    [DllImport(NativeLibrary, EntryPoint = "GetEcuFamilyText")]
    internal static extern string GetEcuFamilyText(void* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "GetEcuList")]
    internal static extern System.Collections.Generic.KeyValuePair<string, string>[] GetEcuList(ecu.ent.ECUListRequestHandler* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetEcuServer")]
    internal static extern void* GetEcuServer(void* a1, int a2);

    [DllImport(NativeLibrary, EntryPoint = "GetEcuText")]
    internal static extern string GetEcuText(void* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "GetElDtcs")]
    internal static extern System.IntPtr[] GetElDtcs(void* a1, int a2);

    [DllImport(NativeLibrary, EntryPoint = "GetExceptionText")]
    internal static extern string GetExceptionText(eh.IBaseException* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetExplanation")]
    internal static extern std.ArrayBuffer* GetExplanation(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetIOServiceNumber")]
    internal static extern double GetIOServiceNumber(ecu.IIOService* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "GetIOServiceText")]
    internal static extern string GetIOServiceText(ecu.IIOService* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "GetLength")]
    internal static extern uint GetLength(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetNumberOfServers")]
    internal static extern int GetNumberOfServers(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetProcedure")]
    internal static extern std.ArrayBuffer* GetProcedure(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetPurpose")]
    internal static extern std.ArrayBuffer* GetPurpose(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetReadStatusDtcNames")]
    internal static extern string[] GetReadStatusDtcNames(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetReference")]
    internal static extern std.ArrayBuffer* GetReference(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetRequestNames")]
    internal static extern string[] GetRequestNames(std.BagBase* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetServerTests")]
    internal static extern System.Collections.Generic.KeyValuePair<string, System.IntPtr>[] GetServerTests(ecu.IServer* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetServerText")]
    internal static extern string GetServerText(void* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "GetSize")]
    internal static extern uint GetSize(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetSpecificServiceText")]
    internal static extern string GetSpecificServiceText(ecu.ISpecificService* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "GetStatusDtcResult")]
    internal static extern void GetStatusDtcResult(ecu.usr.ReadStatusDTCModel* a1, bool a2);

    [DllImport(NativeLibrary, EntryPoint = "GetStepHandler")]
    internal static extern ecu.ent.StepRequestHandler* GetStepHandler(Ixrano.Sdp.ECU.User.Native.StepRequestHandler* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetStepRequest")]
    internal static extern System.IntPtr GetStepRequest(void* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "GetStepRequestPointers")]
    internal static extern System.IntPtr[] GetStepRequestPointers(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetStepRequestResult")]
    internal static extern string GetStepRequestResult(ecu.ent.StepRequestHandler* a1, string a2, int a3);

    [DllImport(NativeLibrary, EntryPoint = "GetSubscriptionHandler")]
    internal static extern ScConditionFramework.ISubscriptionHandler* GetSubscriptionHandler();

    /// <summary>
    /// The U1 attribute makes the marshaler read the native return as a single byte, zero meaning
    /// false; without it a bool return would be read as a four-byte Win32 BOOL. The same holds for
    /// the later declarations that carry U1.
    /// </summary>
    [DllImport(NativeLibrary, EntryPoint = "HasReadStatusDtcs")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool HasReadStatusDtcs(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "InvokeStepRequests")]
    internal static extern void InvokeStepRequests(Ixrano.Sdp.ECU.User.Native.StepRequestHandler* a1, int a2);

    [DllImport(NativeLibrary, EntryPoint = "IsSpaAllowed")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsSpaAllowed(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "NewConditionListener")]
    internal static extern Ixrano.Sdp.ECU.User.Native.ConditionListener* NewConditionListener(void* a1, void* a2, int a3);

    [DllImport(NativeLibrary, EntryPoint = "NewIORecordListener")]
    internal static extern Ixrano.Sdp.ECU.User.Native.IORecordListener* NewIORecordListener(void* a1, int a2);

    [DllImport(NativeLibrary, EntryPoint = "NewNativeStepRequestHandler")]
    internal static extern Ixrano.Sdp.ECU.User.Native.StepRequestHandler* NewNativeStepRequestHandler(void* a1, int a2);

    [DllImport(NativeLibrary, EntryPoint = "NewServerRequestListener")]
    internal static extern Ixrano.Sdp.ECU.User.Native.ServerRequestListener* NewServerRequestListener(int a1);

    [DllImport(NativeLibrary, EntryPoint = "NewStepRequestHandler")]
    internal static extern ecu.ent.StepRequestHandler* NewStepRequestHandler(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "PrintEcuDescription")]
    internal static extern void PrintEcuDescription(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "PrintEcuSpecificationDescription")]
    internal static extern void PrintEcuSpecificationDescription(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "PrintElDtcs")]
    internal static extern void PrintElDtcs(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ReadElDtcs")]
    internal static extern void ReadElDtcs(void* a1, int a2);

    [DllImport(NativeLibrary, EntryPoint = "ReadFreezeFrame")]
    internal static extern System.Collections.Generic.Dictionary<string, System.IntPtr> ReadFreezeFrame(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ReleaseCondition")]
    internal static extern void ReleaseCondition(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "RequestEcuList")]
    internal static extern void RequestEcuList(ecu.ent.ECUListRequestHandler* a1);

    [DllImport(NativeLibrary, EntryPoint = "RequestOnce")]
    internal static extern void RequestOnce(ecu.ent.StepRequestHandler* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "RequestStartPeriodicReading")]
    internal static extern void RequestStartPeriodicReading(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "RequestStopPeriodicReading")]
    internal static extern void RequestStopPeriodicReading(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "SearchDtcArticleNumberChanged")]
    internal static extern void SearchDtcArticleNumberChanged(void* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "SearchDtcDialogClosed")]
    internal static extern void SearchDtcDialogClosed(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "SearchVehicleDtcArticleNumberChanged")]
    internal static extern void SearchVehicleDtcArticleNumberChanged(void* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "SearchVehicleDtcDialogClosed")]
    internal static extern void SearchVehicleDtcDialogClosed(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "SetSpecificServiceText")]
    internal static extern void SetSpecificServiceText(ecu.ISpecificService* a1, string a2, string a3);

    [DllImport(NativeLibrary, EntryPoint = "ShowReadStatusDtc")]
    internal static extern void ShowReadStatusDtc(void* a1, string a2);

    [DllImport(NativeLibrary, EntryPoint = "ShowSearchVehicleDtc")]
    internal static extern void ShowSearchVehicleDtc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "Start")]
    internal static extern void Start(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "StartSpaGuide")]
    internal static extern void StartSpaGuide(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "StopStepRequests")]
    internal static extern void StopStepRequests(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "_invalid_parameter_noinfo")]
    internal static extern void* _invalid_parameter_noinfo();

    /// <summary>
    /// The native lookup uses the EntryPoint string, not the C# method name, so this declaration
    /// and the later renamed ones bind to the short export name; renaming the C# method leaves the
    /// binding unchanged.
    /// </summary>
    [DllImport(NativeLibrary, EntryPoint = "ged")]
    internal static extern string MarshalStringChars(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "gef")]
    internal static extern ecu.usr.ECUMgr* ConstructUserEcuMgr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "geo")]
    internal static extern void* geo(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "geq")]
    internal static extern void* geq(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "gfq")]
    internal static extern void* gfq(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gge")]
    internal static extern void* ConstIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ggj")]
    internal static extern ecu.usr.MenuSearchDTCModel* ConstructMenuSearchDtcModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "gig")]
    internal static extern void* InsertSetRangeForward(void* a1, ProxyPair a2, ProxyPair a3, ProxyPair a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "gil")]
    internal static extern ecu.usr.ECUSearchDTCVehicleModel* ConstructEcuSearchDtcVehicleModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "gkq")]
    internal static extern void* ListConstIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "glg")]
    internal static extern ecu.usr.FaultCodeModel* ConstructFaultCodeModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "gmg")]
    internal static extern void* InsertGpRangeForward(void* a1, std.gp.gq a2, std.gp.gq a3, std.gp.gq a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "gno")]
    internal static extern ecu.usr.ECUDescModel* ConstructEcuDescModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "gny")]
    internal static extern void* gny(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gpo")]
    internal static extern void* gpo(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gpy")]
    internal static extern void* gpy(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "grh")]
    internal static extern void* grh(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "gri")]
    internal static extern void* gri(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "grl")]
    internal static extern void* InsertHjRangeForward(void* a1, std.hj.hk a2, std.hj.hk a3, std.hj.hk a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "grm")]
    internal static extern void* InsertRecordRangeForward(void* a1, std.NativeRecord.hn a2, std.NativeRecord.hn a3, std.NativeRecord.hn a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "gsn")]
    internal static extern ecu.usr.ECUFamilyDescModel* ConstructEcuFamilyDescModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "gsx")]
    internal static extern ecu.usr.ServerDescModel* ConstructServerDescModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "gtm")]
    internal static extern void* TreeConstIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gtw")]
    internal static extern ecu.usr.ECUSearchDTCModel* ConstructEcuSearchDtcModel(void* a1, void* a2, Ixrano.Sdp.ECU.User.ECUSearchDTCModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "gwu")]
    internal static extern ecu.usr.ElDTCModel* ConstructElDtcModel(void* a1, void* a2, Ixrano.Sdp.ECU.User.ElDTCModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "gza")]
    internal static extern void* gza(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gzr")]
    internal static extern ecu.usr.ReadIOModel* ConstructReadIoModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "hak")]
    internal static extern void* InsertBufferRangeForward(void* a1, std.NativeBuffer.lx a2, std.NativeBuffer.lx a3, std.NativeBuffer.lx a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "hdi")]
    internal static extern ecu.usr.ECUSpecDescModel* ConstructEcuSpecDescModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "hen")]
    internal static extern ecu.usr.ServerTestModel* ConstructServerTestModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "hfc")]
    internal static extern void* InsertMpRangeForward(void* a1, std.mp.mq a2, std.mp.mq a3, std.mp.mq a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "hfr")]
    internal static extern ecu.usr.AdjustECUModel* ConstructAdjustEcuModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "hgg")]
    internal static extern ecu.usr.FingerPrintModel* ConstructFingerPrintModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "hkm")]
    internal static extern ecu.usr.ReadStatusDTCModel* ConstructReadStatusDtcModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "hlk")]
    internal static extern ecu.usr.SearchCompleteCodeModel* ConstructSearchCompleteCodeModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "hmc")]
    internal static extern void* InsertCtRangeForward(void* a1, std.ct.cu a2, std.ct.cu a3, std.ct.cu a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "hmf")]
    internal static extern ecu.ECUFactory* ConstructEcuFactory(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "hrz")]
    internal static extern void* IteratorDec(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "hsa")]
    internal static extern void* IteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "hsv")]
    internal static extern ecu.ent.ECUMgr* ConstructEcuMgr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "huj")]
    internal static extern void* DestructEcuMgr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "hvk")]
    internal static extern void* hvk(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "icj")]
    internal static extern void* MapTreeIteratorDec(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ick")]
    internal static extern void* MapTreeIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "icl")]
    internal static extern void* SetTreeIteratorDec(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "icm")]
    internal static extern void* SetTreeIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ico")]
    internal static extern void* TreeIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "icp")]
    internal static extern void* SetBaseIteratorDec(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "icq")]
    internal static extern void* SetBaseIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ict")]
    internal static extern void* ListIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "icu")]
    internal static extern void* QueueIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "idr")]
    internal static extern void* InsertVectorRangeForward(void* a1, std.VectorBase.VectorIterator a2, std.VectorBase.VectorIterator a3, std.VectorBase.VectorIterator a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "iju")]
    internal static extern void* SequenceIteratorDec(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ijv")]
    internal static extern void* SequenceIteratorInc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ikg")]
    internal static extern void* InsertBagRangeForward(void* a1, std.BagBase.BagKey a2, std.BagBase.BagKey a3, std.BagBase.BagKey a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "ikh")]
    internal static extern void* InsertSetStoreRangeForward(void* a1, std.SetStore.SetStoreKey a2, std.SetStore.SetStoreKey a3, std.SetStore.SetStoreKey a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "ikq")]
    internal static extern void* InsertOrderedRangeForward(void* a1, std.OrderedBase.OrderedKey a2, std.OrderedBase.OrderedKey a3, std.OrderedBase.OrderedKey a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "inm")]
    internal static extern std.ArrayBuffer* inm(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ino")]
    internal static extern std.MemoryBlock* ino(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "inr")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool inr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ins")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ins(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "iqg")]
    internal static extern ecu.IDtc.Status iqg(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "iqh")]
    internal static extern ecu.IDtc.Status iqh(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "irc")]
    internal static extern void* irc(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "iry")]
    internal static extern void* iry(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "irz")]
    internal static extern void* irz(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "its")]
    internal static extern void* its(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ixk")]
    internal static extern ecu.ent.DTCSetAlterator* ConstructDtcSetAlterator(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ixq")]
    internal static extern void* ixq(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ixr")]
    internal static extern void* ixr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ixs")]
    internal static extern void* ixs(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ixt")]
    internal static extern void* ixt(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ixu")]
    internal static extern void* ixu(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "izd")]
    internal static extern void* izd(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "izn")]
    internal static extern void* izn(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "jau")]
    internal static extern void* InsertNhRangeForward(void* a1, std.nh.nm a2, std.nh.nm a3, std.nh.nm a4, std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "jso")]
    internal static extern ecu.ent.IOReader* ConstructIoReader(void* a1, void* a2, void* a3);

    [DllImport(NativeLibrary, EntryPoint = "kjz")]
    internal static extern void* AssignNativeBlock(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "lry")]
    internal static extern void* ConstructSdp3StringCopy(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "lyq")]
    internal static extern void* lyq(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "lzd")]
    internal static extern void* ConstructStringCopy(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "lze")]
    internal static extern void* DestructString(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "lzf")]
    internal static extern void* GetStringChars(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "lzi")]
    internal static extern void* lzi(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "lzm")]
    internal static extern void* GetStringLength(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "lzn")]
    internal static extern char* GetWideStringChars(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "mae")]
    internal static extern void* DestructWideString(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "mag")]
    internal static extern uint GetWideStringLength(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "mah")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool AreStringsEqual(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "mam")]
    internal static extern void* AssignWideString(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "may")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsWideStringLess(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "maz")]
    internal static extern void* AssignString(void* a1, void* a2);

}
