// Stands for the C++ half of part 023 GuidedMethod (not in the commit): declarations of the lost
// native functions the decompiled Module1 calls (guided method engine, user framework, request
// broker, std containers and the compiler-named helpers), typed from their call sites. The native
// library is absent: a call ends in DllNotFoundException.
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{

    [DllImport(GuidedMethodNative, EntryPoint = "AssignEcuList")]
    internal static extern void* AssignEcuList(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "ComparableKeyData")]
    internal static extern char* ComparableKeyData(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "ComparableKeyLength")]
    internal static extern uint ComparableKeyLength(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "ConstructEntityGuidedMethodManager")]
    internal static extern GuidedMethods.Entities.GuidedMethodMgr* ConstructEntityGuidedMethodManager(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "ConstructGuidedMethodMgr")]
    internal static extern GuidedMethods.UserGuidedMethods.GuidedMethodMgr* ConstructGuidedMethodMgr(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "ConstructGuidedMethodModel")]
    internal static extern GuidedMethods.usr.GuidedMethodModel* ConstructGuidedMethodModel(void* a1, void* a2, Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper a3);

    [DllImport(GuidedMethodNative, EntryPoint = "ConstructGuidedMethodType")]
    internal static extern GuidedMethods.Entities.GuidedMethodType* ConstructGuidedMethodType(void* a1, void* a2, void* a3, void* a4, int a5);

    [DllImport(GuidedMethodNative, EntryPoint = "ConvertCharsToString")]
    internal static extern string ConvertCharsToString(void* a1, uint a2);

    [DllImport(GuidedMethodNative, EntryPoint = "CreateGuidedMethodFactory")]
    internal static extern GuidedMethods.GuidedMethodFactory* CreateGuidedMethodFactory();

    [DllImport(GuidedMethodNative, EntryPoint = "CreateStringFromNarrow")]
    internal static extern string CreateStringFromNarrow(sbyte* a1, uint a2);

    [DllImport(GuidedMethodNative, EntryPoint = "DecrementConstIterator")]
    internal static extern void* DecrementConstIterator(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "DestroyComparableKey")]
    internal static extern void* DestroyComparableKey(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "FindMapNode")]
    internal static extern std.NativeMapBase._Node* FindMapNode(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "GetAdjustablePropertyValue")]
    internal static extern std.DescriptorT* GetAdjustablePropertyValue(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "GetStringLength")]
    internal static extern uint GetStringLength(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "GetStringPointer")]
    internal static extern sbyte* GetStringPointer(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "GetWideStringLength")]
    internal static extern uint GetWideStringLength(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "GetWideStringPointer")]
    internal static extern char* GetWideStringPointer(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "IncrementSbConstIterator")]
    internal static extern void* IncrementSbConstIterator(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "InsertFcRangeTagged")]
    internal static extern void* InsertFcRangeTagged(void* a1, std.DynamicServiceList.Iterator a2, std.DynamicServiceList.Iterator a3, std.DynamicServiceList.Iterator a4, std.forward_iterator_tag a5);

    [DllImport(GuidedMethodNative, EntryPoint = "InsertRangeWithTag")]
    internal static extern void* InsertRangeWithTag(void* a1, std.RangeList.RangeIterator a2, std.RangeList.RangeIterator a3, std.RangeList.RangeIterator a4, std.forward_iterator_tag a5);

    [DllImport(GuidedMethodNative, EntryPoint = "IsRecordMgrEmpty")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsRecordMgrEmpty(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "NativeLibrary")]
    internal static extern void* NativeLibrary();

    [DllImport(GuidedMethodNative, EntryPoint = "doRec")]
    internal static extern void* doRec(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "dzs")]
    internal static extern void* IncrementVectorConstIterator(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "eib")]
    internal static extern void* ClearJnContainerNodes(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "eik")]
    internal static extern void* ClearNativeRecordNodes(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "ekl")]
    internal static extern void* ThrowKuStorageTooLong();

    [DllImport(GuidedMethodNative, EntryPoint = "eko")]
    internal static extern std.kg** AllocateKgPointers(void* a1, uint a2);

    [DllImport(GuidedMethodNative, EntryPoint = "emk")]
    internal static extern void* emk(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "ems")]
    internal static extern void* ems(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "emx")]
    internal static extern void* AdvanceValueConstIterator(void* a1, int a2);

    [DllImport(GuidedMethodNative, EntryPoint = "fqd")]
    internal static extern void* fqd(void* a1, std.NativeEcuList.NativeEcuListIterator a2, std.NativeEcuList.NativeEcuListIterator a3, std.input_iterator_tag a4);

    [DllImport(GuidedMethodNative, EntryPoint = "fqg")]
    internal static extern void* InsertNativeEcuListRangeTagged(void* a1, std.NativeEcuList.NativeEcuListIterator a2, std.NativeEcuList.NativeEcuListIterator a3, std.NativeEcuList.NativeEcuListIterator a4, std.forward_iterator_tag a5);

    [DllImport(GuidedMethodNative, EntryPoint = "fsb")]
    internal static extern void* AssignSbTree(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "ftc")]
    internal static extern void* IncrementYrConstIterator(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "fud")]
    internal static extern std.zm._Node* FindYrNode(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "fur")]
    internal static extern std.si._Node* FindSbNode(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "fve")]
    internal static extern void* fve(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "fvm")]
    internal static extern void* fvm(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "fwx")]
    internal static extern void* InsertNativeBlock28RangeTagged(void* a1, std.NativeBlock28.dy a2, std.NativeBlock28.dy a3, std.NativeBlock28.dy a4, std.forward_iterator_tag a5);

    [DllImport(GuidedMethodNative, EntryPoint = "gpo")]
    internal static extern void* gpo(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "hkj")]
    internal static extern void* hkj(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "hkx")]
    internal static extern void* ThrowRecordValuesTooLong();

    [DllImport(GuidedMethodNative, EntryPoint = "hla")]
    internal static extern GuidedMethods.Entities.IORecordValue* AllocateRecordValues(void* a1, uint a2);

    [DllImport(GuidedMethodNative, EntryPoint = "hup")]
    internal static extern void* hup(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "hwp")]
    internal static extern std.akc._Node* FindAjlNode(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "hwx")]
    internal static extern void* hwx(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "hxt")]
    internal static extern void* hxt(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "hzb")]
    internal static extern void* DestroyAkcNode(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "hzd")]
    internal static extern void* hzd(void* a1, std.ajm.ajn a2, std.ajm.ajn a3, std.input_iterator_tag a4);

    [DllImport(GuidedMethodNative, EntryPoint = "hze")]
    internal static extern void* InsertAjmRangeTagged(void* a1, std.ajm.ajn a2, std.ajm.ajn a3, std.ajm.ajn a4, std.forward_iterator_tag a5);

    [DllImport(GuidedMethodNative, EntryPoint = "ims")]
    internal static extern void* DestroySparePartAdapt(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "jfe")]
    internal static extern void* DestroyArmNodePayload(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "jyn")]
    internal static extern void* DestroyVectorElementRange(void* a1, void* a2, void* a3);

    [DllImport(GuidedMethodNative, EntryPoint = "jyq")]
    internal static extern void* ThrowVectorElementsTooLong();

    [DllImport(GuidedMethodNative, EntryPoint = "jyv")]
    internal static extern std.VectorElement* AllocateVectorElementBlock(void* a1, uint a2);

    [DllImport(GuidedMethodNative, EntryPoint = "jzz")]
    internal static extern void* AdvanceVectorConstIterator(void* a1, int a2);

    [DllImport(GuidedMethodNative, EntryPoint = "kdb")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool HasPerProcess();

    [DllImport(GuidedMethodNative, EntryPoint = "kdc")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool HasNative();

    [DllImport(GuidedMethodNative, EntryPoint = "kfd")]
    internal static extern void* kfd(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "kfe")]
    internal static extern void* ReleaseComparableKey(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "kff")]
    internal static extern char* ComparableKeyCString(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "kfn")]
    internal static extern void* kfn(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "kie")]
    internal static extern void* CopyConstructGenericData(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "kif")]
    internal static extern void* DestroyGenericData(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "kij")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsComparableKeyLess(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "kkj")]
    internal static extern void* AssignGenericData(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "kkl")]
    internal static extern void* kkl(void* a1);

    [DllImport(GuidedMethodNative, EntryPoint = "kkv")]
    internal static extern void* kkv(void* a1, void* a2);

    [DllImport(GuidedMethodNative, EntryPoint = "stopRec")]
    internal static extern void* stopRec(void* a1);

}
