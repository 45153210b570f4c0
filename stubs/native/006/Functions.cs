// Stands for the C++ half of part 006 Circuit (not in the commit): declarations of the lost native
// functions the decompiled Module1 calls (circuit entity and model calls, STL members and the
// compiler-named helpers). The native library is absent: a call ends in DllNotFoundException.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [DllImport(NativeLibrary, EntryPoint = "AllocateParts")]
    internal static extern Circuit2.CircuitEntities.Part** AllocateParts(void* a1, uint a2);

    [DllImport(NativeLibrary, EntryPoint = "AssignListLink")]
    internal static extern void* AssignListLink(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ClearIdHashSetBase")]
    internal static extern void* ClearIdHashSetBase(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ClearIntegerMapBase")]
    internal static extern void* ClearIntegerMapBase(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ClearIntegerSetBase")]
    internal static extern void* ClearIntegerSetBase(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ConstructCircuitDescModel")]
    internal static extern Circuit2.User2.CircuitDescModel* ConstructCircuitDescModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ConstructSdp3String")]
    internal static extern void* ConstructSdp3String(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "CopyConstructConnectionInfo")]
    internal static extern void* CopyConstructConnectionInfo(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "CopyConstructListCr")]
    internal static extern void* CopyConstructListCr(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "CopyConstructListLink")]
    internal static extern void* CopyConstructListLink(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "CopyConstructString")]
    internal static extern void* CopyConstructString(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "CopyConstructTreeCs")]
    internal static extern void* CopyConstructTreeCs(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "DecrementTreeFxConstIteratorCore")]
    internal static extern void* DecrementTreeFxConstIteratorCore(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DestroyBaseException")]
    internal static extern void* DestroyBaseException(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DestroyListLink")]
    internal static extern void* DestroyListLink(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DestroyProxyCy")]
    internal static extern void* DestroyProxyCy(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DestroyString")]
    internal static extern void* DestroyString(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "DestroyTreeValue")]
    internal static extern void* DestroyTreeValue(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "EraseIdHashSetBase")]
    internal static extern void* EraseIdHashSetBase(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetCharacters")]
    internal static extern char* GetCharacters(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetConnectorNo")]
    internal static extern void* GetConnectorNo(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetEndInternalToEcuFlag")]
    internal static extern void* GetEndInternalToEcuFlag(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetEndPartId")]
    internal static extern void* GetEndPartId(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetFunctionId")]
    internal static extern void* GetFunctionId(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetStringData")]
    internal static extern sbyte* GetStringData(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetStringLength")]
    internal static extern uint GetStringLength(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetWideStringData")]
    internal static extern char* GetWideStringData(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetWideStringLength")]
    internal static extern uint GetWideStringLength(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "IncrementTreeCaConstIterator")]
    internal static extern void* IncrementTreeCaConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "IncrementTreeFxConstIterator")]
    internal static extern void* IncrementTreeFxConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "InsertBlockRangeForward")]
    internal static extern void* InsertBlockRangeForward(void* a1, Standard.NativeBlock.ListIterator a2, Standard.NativeBlock.ListIterator a3, Standard.NativeBlock.ListIterator a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "InsertDequeRangeCore")]
    internal static extern void* InsertDequeRangeCore(void* a1, Standard.Deque.DequeIterator a2, Standard.Deque.DequeIterator a3, Standard.Deque.DequeIterator a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "InsertIdHashSetBase")]
    internal static extern void* InsertIdHashSetBase(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "InsertIntegerMapBase")]
    internal static extern void* InsertIntegerMapBase(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "InsertIntegerSetBase")]
    internal static extern void* InsertIntegerSetBase(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "InsertListRangeCore")]
    internal static extern void* InsertListRangeCore(void* a1, Standard.ListCo.ListIterator a2, Standard.ListCo.ListIterator a3, Standard.ListCo.ListIterator a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "InsertMapRangeForward")]
    internal static extern void* InsertMapRangeForward(void* a1, Standard.MapGl.MapIterator a2, Standard.MapGl.MapIterator a3, Standard.MapGl.MapIterator a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "InsertMapSetRangeCore")]
    internal static extern void* InsertMapSetRangeCore(void* a1, Standard.SetCl.SetConstIterator a2, Standard.SetCl.SetConstIterator a3, Standard.SetCl.SetConstIterator a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "InsertSequenceRangeCore")]
    internal static extern void* InsertSequenceRangeCore(void* a1, Standard.NativeLink.SequenceIterator a2, Standard.NativeLink.SequenceIterator a3, Standard.NativeLink.SequenceIterator a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "InsertSetRangeCore")]
    internal static extern void* InsertSetRangeCore(void* a1, Standard.SetCi.SetIterator a2, Standard.SetCi.SetIterator a3, Standard.SetCi.SetIterator a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "InsertSetRangeForward")]
    internal static extern void* InsertSetRangeForward(void* a1, Standard.IdSet.SetIterator a2, Standard.IdSet.SetIterator a3, Standard.IdSet.SetIterator a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "IsStringLess")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsStringLess(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ReportLengthError")]
    internal static extern void* ReportLengthError();

    [DllImport(NativeLibrary, EntryPoint = "StepMapConstIterator")]
    internal static extern void* StepMapConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "StepMapIterator")]
    internal static extern void* StepMapIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "StepTreeConstIterator")]
    internal static extern void* StepTreeConstIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "StepTreeIterator")]
    internal static extern void* StepTreeIterator(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "TidyList")]
    internal static extern void* TidyList(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "TidyMap")]
    internal static extern void* TidyMap(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "TidyMapSet")]
    internal static extern void* TidyMapSet(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "TidySequence")]
    internal static extern void* TidySequence(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "TidySet")]
    internal static extern void* TidySet(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "cnz")]
    internal static extern UserFramework2.IBCUserService* cnz();

    [DllImport(NativeLibrary, EntryPoint = "coa")]
    internal static extern UserFramework2.IBCUserService* coa(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "cpw")]
    internal static extern void* CopyConstructNativeLink(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "dos")]
    internal static extern int* GetPointX(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "dpz")]
    internal static extern Circuit2.User2.CircuitDiagramViewerModel* ConstructCircuitDiagramViewerModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "drk")]
    internal static extern void* InsertRangeWithTagCore(void* a1, Standard.nr.ns a2, Standard.nr.ns a3, Standard.nr.ns a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "dta")]
    internal static extern void* AssignRangeWithTagCore(void* a1, Standard.io.ip a2, Standard.io.ip a3, Standard.io.ip a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "dvf")]
    internal static extern void* dvf(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "dyc")]
    internal static extern void* AppendWirePoint(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "dyr")]
    internal static extern void* ReportWireLengthError();

    [DllImport(NativeLibrary, EntryPoint = "dyt")]
    internal static extern Circuit2.User2.Extent* AllocateWirePoints(void* a1, uint a2);

    [DllImport(NativeLibrary, EntryPoint = "dzs")]
    internal static extern void* dzs(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "dzu")]
    internal static extern void* dzu(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "dzz")]
    internal static extern void* CopyConstructWire(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ech")]
    internal static extern void* ech(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ecx")]
    internal static extern void* DecrementQuConstIteratorCore(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ecy")]
    internal static extern void* IncrementQuConstIteratorCore(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "eem")]
    internal static extern void* DestroyLinePoint(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "eez")]
    internal static extern void* CopyConstructLinePoint(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "egb")]
    internal static extern void* AssignRangeForwardCore(void* a1, Standard.qv.qw a2, Standard.qv.qw a3, Standard.qv.qw a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "emj")]
    internal static extern Circuit2.User2.PinListDiagramViewerModel* ConstructPinListDiagramViewerModel(void* a1, void* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "enl")]
    internal static extern Circuit2.CircuitFactory* GetCircuitFactoryInstance();

    [DllImport(NativeLibrary, EntryPoint = "eqb")]
    internal static extern void* DestroyStringBuffer(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "esc")]
    internal static extern void* esc(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "esg")]
    internal static extern void* MapIteratorAdvancePrevCore(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "esh")]
    internal static extern void* MapIteratorAdvanceNextCore(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "esq")]
    internal static extern void* MoveVectorRangeCore(void* a1, Standard.NativeVector.NativeVectorIterator a2, Standard.NativeVector.NativeVectorIterator a3, Standard.NativeVector.NativeVectorIterator a4, Standard.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "eto")]
    internal static extern Circuit2.CircuitEntities.CircuitMgr* ConstructCircuitMgr(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "etx")]
    internal static extern void* etx(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ety")]
    internal static extern void* ety(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "eua")]
    internal static extern void* eua(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "eub")]
    internal static extern void* eub(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "eug")]
    internal static extern void* FindComponentByName(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ext")]
    internal static extern void* InsertHashEntryCore(void* a1, void* a2, void* a3);

    [DllImport(NativeLibrary, EntryPoint = "fqr")]
    internal static extern void* AssignRangeBeginCore(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "fqs")]
    internal static extern void* AssignRangeCheckedCore(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "fvc")]
    internal static extern void* DestroyValueHolder(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gfh")]
    internal static extern void* DestroyListId(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gfi")]
    internal static extern char* GetListIdCharacters(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ggh")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ggh(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ggi")]
    internal static extern void* DestroyEhBaseException(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ggj")]
    internal static extern void* AssignListId(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "ghw")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ghw(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "gia")]
    internal static extern void* CopyConstructGenericData(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "giu")]
    internal static extern void* SwapListId(void* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "gma")]
    internal static extern int* GetPointY(void* a1);
}
