internal partial class Module1
{

/// <summary>
/// Returns the accessor it was given and never reads the allocator, so the result is the same
/// address as self.
/// </summary>
internal static unsafe std.NodeSlotAccessor* ForwardHead(std.NodeSlotAccessor* self, std.NodeAllocator* allocator)
{
    return self;
}

/// <summary>
/// Copies one node pointer from _Val into the slot at _Ptr. When _Ptr is null nothing is read or
/// written, so _Val is not dereferenced in that case.
/// </summary>
internal static unsafe void CopyNodePointer(std.NodeTree._Node** _Ptr, std.NodeTree._Node** _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

/// <summary>
/// Does nothing. The pointer in the slot is left as it was and nothing is freed.
/// </summary>
internal static unsafe void ResetNodePointer(std.NodeTree._Node** _Ptr)
{
    return;
}

/// <summary>
/// Like ForwardHead, returns self unchanged and ignores the allocator.
/// </summary>
internal static unsafe std.NodeDeallocator* ForwardIterator(std.NodeDeallocator* self, std.NodeAllocator* allocator)
{
    return self;
}

/// <summary>
/// Same guarded copy as CopyNodePointer, for a DiscreteValue pointer. Only the pointer is copied,
/// not the value it points at.
/// </summary>
internal static unsafe void CopyDiscreteValuePointer(GuidedMethods.Entities.DiscreteValue** _Ptr, GuidedMethods.Entities.DiscreteValue** _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

/// <summary>
/// No-op. The node is neither destroyed nor freed here.
/// </summary>
internal static unsafe void ReleaseNode2(std.NodeTree._Node* _Ptr)
{
    return;
}

/// <summary>
/// Returns self; the allocator argument is unused.
/// </summary>
internal static unsafe std.NativeFacade* ForwardEkHead(std.NativeFacade* self, std.NodeAllocator* allocator)
{
    return self;
}

/// <summary>
/// VariableDefinition fields are reached by fixed byte offsets from its start: name key at 4, unit
/// handle at 32, label at 60, default at 88 and range at 116. Neighbouring offsets differ by 28
/// bytes, so each of the first four fields can occupy at most 28 bytes. Moving any field means
/// changing these five helpers together.
/// </summary>
internal static unsafe std.ComparableKey* GetVariableNameField(GuidedMethods.Entities.VariableDefinition* definition)
{
    return (std.ComparableKey*)((byte*)definition + 4);
}

internal static unsafe std.NameHandle* GetVariableUnitField(GuidedMethods.Entities.VariableDefinition* definition)
{
    return (std.NameHandle*)((byte*)definition + 32);
}

internal static unsafe std.ComparableKey* GetVariableRangeField(GuidedMethods.Entities.VariableDefinition* definition)
{
    return (std.ComparableKey*)((byte*)definition + 116);
}

internal static unsafe std.ComparableKey* GetVariableDefaultField(GuidedMethods.Entities.VariableDefinition* definition)
{
    return (std.ComparableKey*)((byte*)definition + 88);
}

internal static unsafe std.ComparableKey* GetVariableLabelField(GuidedMethods.Entities.VariableDefinition* definition)
{
    return (std.ComparableKey*)((byte*)definition + 60);
}

/// <summary>
/// Reads nothing from the definition and returns true for every input, including null.
/// </summary>
internal static unsafe bool IsContinuousVariableValid(GuidedMethods.Entities.ContinuousVariableDefinition* definition)
{
    return true;
}

/// <summary>
/// The continuous range is stored as three consecutive 8-byte doubles: minimum at offset 144,
/// maximum at 152 and step at 160. A null definition is not checked, so the read itself fails.
/// </summary>
internal static unsafe double GetContinuousMinimum(GuidedMethods.Entities.ContinuousVariableDefinition* definition)
{
    return *(double*)((byte*)definition + 144);
}

internal static unsafe double GetContinuousMaximum(GuidedMethods.Entities.ContinuousVariableDefinition* definition)
{
    return *(double*)((byte*)definition + 152);
}

internal static unsafe double GetContinuousStep(GuidedMethods.Entities.ContinuousVariableDefinition* definition)
{
    return *(double*)((byte*)definition + 160);
}

/// <summary>
/// Returns the address of the descriptor that starts 4 bytes into the presentation, not a copy of
/// it.
/// </summary>
internal static unsafe std.DescriptorT* GetPresentationField(GuidedMethods.Entities.VariablePresentation* presentation)
{
    return (std.DescriptorT*)((byte*)presentation + 4);
}

/// <summary>
/// Visibility is a 32-bit flag at offset 28. Any nonzero value, not only 1, counts as visible.
/// </summary>
internal static unsafe bool IsPresentationVisible(GuidedMethods.Entities.VariablePresentation* presentation)
{
    return *(int*)((byte*)presentation + 28) != 0;
}

/// <summary>
/// The bounds object starts 8 bytes into a HillTest; GetAccelerationBounds uses the same offset for
/// AccelerationTest.
/// </summary>
internal static unsafe std.ajq* GetHillTestBounds(GuidedMethods.Entities.HillTest* test)
{
    return (std.ajq*)((byte*)test + 8);
}

/// <summary>
/// Allocates a normal GCHandle with no target and stores its raw IntPtr value in the first word of
/// the slot. Call this before SetHandleTarget, GetHandleHillTest or ReadHillTestHandle, which all
/// rebuild the handle from that word. Each handle allocated here must later be released through
/// FreeHandle, or it stays allocated.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe ajr* AllocateHandle(ajr* slot)
{
    void* handleValue = ((System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null)).ToPointer();
    *(void**)slot = handleValue;
    return slot;
}

/// <summary>
/// Frees the handle held in the slot and writes zero back. A second call, or any get or set helper
/// used afterwards, passes zero to GCHandle.FromIntPtr, which throws InvalidOperationException.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeHandle(ajr* slot)
{
    void* handleValue = *(void**)slot;
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handleValue));
    handle.Free();
    *(void**)slot = (void*)System.IntPtr.Zero;
    return;
}

/// <summary>
/// Points the existing handle at the given test and returns the slot for chaining. No new handle is
/// created: a previous target is simply replaced and becomes collectable if nothing else references
/// it.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe ajr* SetHandleTarget(ajr* slot, Ixrano.Scop.HillTest test)
{
    void* handleValue = *(void**)slot;
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handleValue));
    handle.Target = test;
    return slot;
}

/// <summary>
/// Rebuilds the handle from the slot and casts its target. A handle with no target yet yields null;
/// a target of another type throws InvalidCastException.
/// </summary>
internal static unsafe Ixrano.Scop.HillTest GetHandleHillTest(ajr* slot)
{
    void* handleValue = *(void**)slot;
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handleValue));
    return (Ixrano.Scop.HillTest)handle.Target;
}

/// <summary>
/// Same steps as GetHandleHillTest. Neither reader changes the slot.
/// </summary>
internal static unsafe Ixrano.Scop.HillTest ReadHillTestHandle(ajr* slot)
{
    void* handleValue = *(void**)slot;
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handleValue));
    return (Ixrano.Scop.HillTest)handle.Target;
}

/// <summary>
/// Iterators in this file are two 32-bit words: the first identifies the owning container (copied
/// from the container's first word), the second holds the node pointer. Here the node word comes
/// from offset 24 of the list, the same word GetListHead reads as the head.
/// </summary>
internal static unsafe std.ajl.iterator* BeginIterator(std.ajl* list, std.ajl.iterator* result)
{
    *(int*)((byte*)result + 4) = *(int*)((byte*)list + 24);
    *(int*)result = *(int*)list;
    return result;
}

/// <summary>
/// Same handle lookup as GetHandleHillTest, with the target cast to InVariables. A null target
/// returns null.
/// </summary>
internal static unsafe Ixrano.Scop.IO.InVariables GetInVariablesHandle(InVariablesHandleSlot* slot)
{
    void* handleValue = *(void**)slot;
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handleValue));
    return (Ixrano.Scop.IO.InVariables)handle.Target;
}

/// <summary>
/// Advances in place by passing the iterator to hwx, reinterpreted as a const iterator with the
/// same two-word layout, and returns the same pointer.
/// </summary>
internal static unsafe std.ajl.iterator* AdvanceIterator2(std.ajl.iterator* iterator)
{
    hwx((std.ajl.const_iterator*)iterator);
    return iterator;
}

/// <summary>
/// Both iterators must belong to the same non-null container. A zero first word, or first words
/// that differ, sends control to _invalid_parameter_noinfo before the comparison. The result is
/// true when the node words differ.
/// </summary>
internal static unsafe bool ConstIteratorEquals2(std.ajl.const_iterator* iterator, std.ajl.const_iterator* _Right)
{
    uint container = (uint)*(int*)iterator;
    if (container == 0 || (int)container != *(int*)_Right)
    {
        _invalid_parameter_noinfo();
    }
    return *(int*)((byte*)iterator + 4) != *(int*)((byte*)_Right + 4);
}

/// <summary>
/// Reads the owner's first word as a 32-bit address and deletes it. The word is not cleared
/// afterwards, so this must run only once per allocation.
/// </summary>
internal static unsafe void DeleteAjt(std.ajt* owner)
{
    delete((void*)*(int*)owner);
}

/// <summary>
/// Counterpart of AllocateAjzContainer: deletes the proxy whose address that method stored in the
/// owner's first word.
/// </summary>
internal static unsafe void DeleteAjz(std.ajz* owner)
{
    delete((void*)*(int*)owner);
}

internal static unsafe void DeleteAka(std.aka* owner)
{
    delete((void*)*(int*)owner);
}

/// <summary>
/// Releases the proxy written by AllocateAkbContainer.
/// </summary>
internal static unsafe void DeleteAkb(std.akb* owner)
{
    delete((void*)*(int*)owner);
}

internal static unsafe void DeleteAkc(std.akc* owner)
{
    delete((void*)*(int*)owner);
}

internal static unsafe void DeleteAkd(std.akd* owner)
{
    delete((void*)*(int*)owner);
}

internal static unsafe void DeleteAke(std.ake* owner)
{
    delete((void*)*(int*)owner);
}

/// <summary>
/// The node value begins 12 bytes in, after the three link words that GetNodeParentLink2,
/// GetNodeLeftLink2 and GetNodeRightLink2 return at offsets 0, 4 and 8.
/// </summary>
internal static unsafe GuidedMethods.Entities.ISimulation.simulationDataType* GetNodeValueField(std.akc._Node* _Pnode)
{
    return (GuidedMethods.Entities.ISimulation.simulationDataType*)((byte*)_Pnode + 12);
}

/// <summary>
/// The node comes from FindAjlNode and the container word from the list's first word. The result
/// therefore passes the container check only against iterators built from the same list.
/// </summary>
internal static unsafe std.ajl.iterator* CreateIteratorAtKey(std.ajl* list, std.ajl.iterator* result, GuidedMethods.Entities.ISimulation.simulationDataType* _Keyval)
{
    std.akc._Node* node = FindAjlNode(list, _Keyval);
    *(int*)result = 0;
    *(std.akc._Node**)((byte*)result + 4) = node;
    if (list == null)
    {
        _invalid_parameter_noinfo();
    }
    *(int*)result = *(int*)list;
    return result;
}

/// <summary>
/// Offset 24 of the list holds the head node. GetListHead, GetListHeadNext and GetListHeadSentinel
/// return the addresses of the head's words at offsets 0, 4 and 8, the same link positions used for
/// ordinary nodes.
/// </summary>
internal static unsafe std.akc._Node** GetListHead(std.ajl* list)
{
    return (std.akc._Node**)*(byte**)((byte*)list + 24);
}

internal static unsafe std.akc._Node** GetListHeadSentinel(std.ajl* list)
{
    return (std.akc._Node**)(*(byte**)((byte*)list + 24) + 8);
}

internal static unsafe std.akc._Node** GetListHeadNext(std.ajl* list)
{
    return (std.akc._Node**)(*(byte**)((byte*)list + 24) + 4);
}

internal static unsafe void DeleteAkm(std.akm* owner)
{
    delete((void*)*(int*)owner);
}

internal static unsafe std.akf* ReturnAkf(std.akf* allocator)
{
    return allocator;
}

/// <summary>
/// Orders values by the 32-bit integer in their first word only. For keys 2 and 5 it gives true for
/// (2,5) and false for (5,2); equal keys give false both ways, so they count as equivalent. The
/// comparer argument is not read.
/// </summary>
internal static unsafe bool LessThanDiscrete(std.ajp* comparer, GuidedMethods.Entities.ISimulation.simulationDataType* _Left, GuidedMethods.Entities.ISimulation.simulationDataType* _Right)
{
    return *(int*)_Left < *(int*)_Right;
}

/// <summary>
/// Sets the node word first, then zeroes the container word and copies it from the list.
/// _invalid_parameter_noinfo is called when the list pointer is null.
/// </summary>
internal static unsafe std.ajl.iterator* CreateIteratorFromNode(std.ajl.iterator* iterator, std.akc._Node* _Pnode, std.ajl* _Plist)
{
    *(int*)iterator = 0;
    *(std.akc._Node**)((byte*)iterator + 4) = _Pnode;
    if (_Plist == null)
    {
        _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Plist;
    return iterator;
}

/// <summary>
/// Advances through hwx in place. NextConstIterator and AdvanceIteratorCopy use hxt instead.
/// </summary>
internal static unsafe std.ajl.const_iterator* AdvanceConstIterator2(std.ajl.const_iterator* iterator)
{
    hwx(iterator);
    return iterator;
}

/// <summary>
/// Same container checks as ConstIteratorEquals2, but the result is true when both node words are
/// equal.
/// </summary>
internal static unsafe bool ConstIteratorNotEquals2(std.ajl.const_iterator* iterator, std.ajl.const_iterator* _Right)
{
    uint container = (uint)*(int*)iterator;
    if (container == 0 || (int)container != *(int*)_Right)
    {
        _invalid_parameter_noinfo();
    }
    return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
}

internal static unsafe std.akc._Node* GetConstIteratorNode2(std.ajl.const_iterator* iterator)
{
    return *(std.akc._Node**)((byte*)iterator + 4);
}

/// <summary>
/// The pair keeps the 32-bit key in its first word and the ajm object at offset 4. The key is
/// copied directly; the second member is assigned through hup.
/// </summary>
internal static unsafe std.ajs* AssignPair(std.ajs* pair, GuidedMethods.Entities.ISimulation.simulationDataType* _Val1, std.ajm* _Val2)
{
    *(int*)pair = *(int*)_Val1;
    hup((std.ajm*)((byte*)pair + 4), _Val2);
    return pair;
}

/// <summary>
/// akd nodes keep two link words at offsets 0 and 4, followed by a double at offset 8 (see
/// GetNodeDoubleValue).
/// </summary>
internal static unsafe std.akd._Node** GetNodeLinkAt0(std.akd._Node* _Pnode)
{
    return (std.akd._Node**)_Pnode;
}

internal static unsafe std.akd._Node** GetNodeLinkAt4(std.akd._Node* _Pnode)
{
    return (std.akd._Node**)((byte*)_Pnode + 4);
}

/// <summary>
/// Like BeginIterator, but for ajm, whose node word sits at offset 20 of the list instead of 24.
/// </summary>
internal static unsafe std.ajm.ajn* CopyIteratorFromList(std.ajm* list, std.ajm.ajn* result)
{
    *(int*)((byte*)result + 4) = *(int*)((byte*)list + 20);
    *(int*)result = *(int*)list;
    return result;
}

internal static unsafe std.ajz* AllocateAjzContainer(std.ajz* owner, std.aju* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        // constructed is set only when the try body completes, so the raw memory is deleted here
        // only when an exception escapes first.
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

internal static unsafe void DeleteAkn(std.akn* owner)
{
    delete((void*)*(int*)owner);
}

internal static unsafe std.aju* ReturnAllocator(std.aju* allocator)
{
    return allocator;
}

/// <summary>
/// Copies nothing; the left allocator is returned as is.
/// </summary>
internal static unsafe std.aju* AssignAllocator(std.aju* allocator, std.aju* other)
{
    return allocator;
}

/// <summary>
/// Frees the node with delete regardless of count; the allocator is not read.
/// </summary>
internal static unsafe void DeallocateNode(std.ako* allocator, std.akd._Node* _Ptr, uint count)
{
    delete(_Ptr);
}

/// <summary>
/// No-op. No akd node contents are destructed, and DeallocateNode alone releases the memory.
/// </summary>
internal static unsafe void DestroyNode(std.ako* allocator, std.akd._Node* _Ptr)
{
    return;
}

/// <summary>
/// Two single bytes follow the node value: the byte at offset 44 (GetNodeFlagBuffer) and the byte
/// at 45 returned here.
/// </summary>
internal static unsafe sbyte* GetNodeNameBuffer(std.akc._Node* _Pnode)
{
    return (sbyte*)((byte*)_Pnode + 45);
}

internal static unsafe std.akc._Node** GetNodeParentLink2(std.akc._Node* _Pnode)
{
    return (std.akc._Node**)_Pnode;
}

internal static unsafe std.akc._Node** GetNodeLeftLink2(std.akc._Node* _Pnode)
{
    return (std.akc._Node**)((byte*)_Pnode + 4);
}

internal static unsafe std.akc._Node** GetNodeRightLink2(std.akc._Node* _Pnode)
{
    return (std.akc._Node**)((byte*)_Pnode + 8);
}

/// <summary>
/// Returns the stored key/ajm pair at offset 12. CastToSimulationData can view that pair as its key
/// because the key is the pair's first word.
/// </summary>
internal static unsafe std.ajs* GetNodeValueStorage(std.akc._Node* _Pnode)
{
    return (std.ajs*)((byte*)_Pnode + 12);
}

/// <summary>
/// The element count is the 32-bit word at offset 28 of the list, right after the head pointer at
/// 24.
/// </summary>
internal static unsafe uint GetListSize(std.ajl* list)
{
    return (uint)*(int*)((byte*)list + 28);
}

internal static unsafe GuidedMethods.Entities.ISimulation.simulationDataType* CastToSimulationData(std.ajs* _Val)
{
    return (GuidedMethods.Entities.ISimulation.simulationDataType*)_Val;
}

internal static unsafe std.akf* AssignAkf(std.akf* allocator, std.akf* other)
{
    return allocator;
}

/// <summary>
/// Destruction and freeing are separate steps here. ReleaseAkqNode and ReleaseAkcNode run
/// DestroyAkcNode; this method only deletes the memory.
/// </summary>
internal static unsafe void DeallocateAkqNode(std.akq* allocator, std.akc._Node* _Ptr, uint count)
{
    delete(_Ptr);
}

internal static unsafe void ReleaseAkqNode(std.akq* allocator, std.akc._Node* _Ptr)
{
    DestroyAkcNode(_Ptr);
}

internal static unsafe void ResetAkrHead(std.akr* allocator, std.akc._Node** _Ptr)
{
    return;
}

/// <summary>
/// Zeroes both words. An iterator in this state fails the container check in ConstIteratorEquals2
/// and ConstIteratorNotEquals2, which treat a zero first word as invalid.
/// </summary>
internal static unsafe std.ajl.const_iterator* ResetConstIterator3(std.ajl.const_iterator* iterator)
{
    *(int*)iterator = 0;
    *(int*)((byte*)iterator + 4) = 0;
    return iterator;
}

internal static unsafe std.ajl.const_iterator* CreateConstIterator(std.ajl.const_iterator* iterator, std.akc._Node* _Pnode, std.ajl* _Plist)
{
    *(int*)iterator = 0;
    *(std.akc._Node**)((byte*)iterator + 4) = _Pnode;
    if (_Plist == null)
    {
        _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Plist;
    return iterator;
}

/// <summary>
/// Advances through hxt in place and returns the same iterator.
/// </summary>
internal static unsafe std.ajl.const_iterator* NextConstIterator(std.ajl.const_iterator* iterator)
{
    hxt(iterator);
    return iterator;
}

/// <summary>
/// Same proxy pattern as AllocateAjzContainer; DeleteAkb releases the proxy.
/// </summary>
internal static unsafe std.akb* AllocateAkbContainer(std.akb* owner, std.aju* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

/// <summary>
/// Guarded head copy, identical to CopyNodePointer; the allocator is unused.
/// </summary>
internal static unsafe void CopyAksHead(std.aks* allocator, std.akd._Node** _Ptr, std.akd._Node** _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

internal static unsafe void DestroyAksHead(std.aks* allocator, std.akd._Node** _Ptr)
{
    return;
}

/// <summary>
/// ajn and ajo iterators share the two-word layout. CreateAjnIterator and CreateAjoIterator differ
/// only in the iterator type they fill.
/// </summary>
internal static unsafe std.ajm.ajn* CreateAjnIterator(std.ajm.ajn* iterator, std.akd._Node* _Pnode, std.ajm* _Plist)
{
    *(int*)iterator = 0;
    *(std.akd._Node**)((byte*)iterator + 4) = _Pnode;
    if (_Plist == null)
    {
        _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Plist;
    return iterator;
}

internal static unsafe std.akd._Node* GetAjnNode(std.ajm.ajn* iterator)
{
    return *(std.akd._Node**)((byte*)iterator + 4);
}

internal static unsafe std.ajm.ajo* CreateAjoIterator(std.ajm.ajo* iterator, std.akd._Node* _Pnode, std.ajm* _Plist)
{
    *(int*)iterator = 0;
    *(std.akd._Node**)((byte*)iterator + 4) = _Pnode;
    if (_Plist == null)
    {
        _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Plist;
    return iterator;
}

/// <summary>
/// Clears only the first word of the holder.
/// </summary>
internal static unsafe std.akt* ResetAkt(std.akt* holder)
{
    *(int*)holder = 0;
    return holder;
}

internal static unsafe std.aku* ResetAku(std.aku* holder)
{
    *(int*)holder = 0;
    return holder;
}

internal static unsafe std.akv* ResetAkv(std.akv* holder)
{
    *(int*)holder = 0;
    return holder;
}

internal static unsafe std.akw* ResetAkw(std.akw* holder)
{
    *(int*)holder = 0;
    return holder;
}

internal static unsafe sbyte* GetNodeFlagBuffer(std.akc._Node* _Pnode)
{
    return (sbyte*)((byte*)_Pnode + 44);
}

/// <summary>
/// Fixed limits are returned without inspecting the container: 134217727 here and for akf
/// allocators, 536870911 for ajm and aju, and 1073741823 for aky.
/// </summary>
internal static unsafe uint GetMaxListSize(std.ajl* list)
{
    return 134217727u;
}

internal static unsafe std.ajl.iterator* AdvanceIteratorCopy(std.ajl.iterator* iterator)
{
    hxt((std.ajl.const_iterator*)iterator);
    return iterator;
}

/// <summary>
/// Returns the address of the double stored after an akd node's two links.
/// </summary>
internal static unsafe double* GetNodeDoubleValue(std.akd._Node* _Pnode)
{
    return (double*)((byte*)_Pnode + 8);
}

internal static unsafe uint GetMaxVectorSize(std.ajm* list)
{
    return 536870911u;
}

/// <summary>
/// Same proxy pattern; DeleteAkd frees the proxy.
/// </summary>
internal static unsafe std.akd* AllocateAkdContainer(std.akd* owner, std.aju* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

/// <summary>
/// Copies one double only when the destination is non-null; the allocator is unused.
/// </summary>
internal static unsafe void CopyDoubleValue(std.aju* allocator, double* _Ptr, double* _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

/// <summary>
/// Same proxy pattern as AllocateAjzContainer. The comparer argument is accepted but not stored;
/// DeleteAkc frees the proxy.
/// </summary>
internal static unsafe std.akc* AllocateAkcContainer(std.akc* owner, std.ajp* _Parg, std.akf* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

internal static unsafe uint GetMaxAkfSize(std.akf* allocator)
{
    return 134217727u;
}

internal static unsafe void CopyAkrNodeHead(std.akr* allocator, std.akc._Node** _Ptr, std.akc._Node** _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

/// <summary>
/// Same proxy pattern; DeleteAkn frees the proxy.
/// </summary>
internal static unsafe std.akn* AllocateAknContainer(std.akn* owner, std.aju* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

internal static unsafe uint GetMaxAjuSize(std.aju* allocator)
{
    return 536870911u;
}

/// <summary>
/// Copies the key word first, then assigns the ajm member at offset 4 through hup. AssignPair uses
/// the same two steps with a separate key and list.
/// </summary>
internal static unsafe std.ajs* CopyAssignPair(std.ajs* pair, std.ajs* other)
{
    *(int*)pair = *(int*)other;
    hup((std.ajm*)((byte*)pair + 4), (std.ajm*)((byte*)other + 4));
    return pair;
}

/// <summary>
/// Same proxy pattern. _Parg is taken by value and not used; DeleteAke frees the proxy.
/// </summary>
internal static unsafe std.ake* AllocateAkeContainer(std.ake* owner, std.ajp _Parg, std.akf* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

/// <summary>
/// Same proxy pattern; DeleteAkm frees the proxy.
/// </summary>
internal static unsafe std.akm* AllocateAkmContainer(std.akm* owner, std.akf* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

/// <summary>
/// Passes a default input_iterator_tag to hzd. The tag carries no data; its type is the only
/// information it adds.
/// </summary>
internal static unsafe void RangeInsertAjm(std.ajm* list, std.ajm.ajn _First, std.ajm.ajn _Last)
{
    std.input_iterator_tag tag = default(std.input_iterator_tag);
    hzd(list, _First, _Last, tag);
}

internal static unsafe void DestroyAkdNode(std.akd._Node* _Ptr)
{
    return;
}

internal static unsafe void ReleaseAkcNode(std.akc._Node* _Ptr)
{
    DestroyAkcNode(_Ptr);
}

internal static unsafe void DestroyAkcHead(std.akc._Node** _Ptr)
{
    return;
}

/// <summary>
/// Forwards to InsertAjmRangeTagged with a forward_iterator_tag, a different tag type from the one
/// RangeInsertAjm passes.
/// </summary>
internal static unsafe void RangeInsertWhere(std.ajm* list, std.ajm.ajn _Where, std.ajm.ajn _First, std.ajm.ajn _Last)
{
    std.forward_iterator_tag tag = default(std.forward_iterator_tag);
    InsertAjmRangeTagged(list, _Where, _First, _Last, tag);
}

internal static unsafe std.aks* ReturnAksSelf(std.aks* allocator, std.aju* other)
{
    return allocator;
}

internal static unsafe void CopyAkdHead(std.akd._Node** _Ptr, std.akd._Node** _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

internal static unsafe void DestroyAkdHead(std.akd._Node** _Ptr)
{
    return;
}

internal static unsafe std.akr* ReturnAkr(std.akr* allocator, std.akf* other)
{
    return allocator;
}

internal static unsafe std.ako* ReturnAko(std.ako* allocator, std.aju* other)
{
    return allocator;
}

internal static unsafe void CopyDoubleAt(double* _Ptr, double* _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

internal static unsafe std.akq* ReturnAkq(std.akq* allocator, std.akf* other)
{
    return allocator;
}

internal static unsafe void CopyAkcHead(std.akc._Node** _Ptr, std.akc._Node** _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

internal static unsafe std.NativeFacade* ReturnEk(std.NativeFacade* allocator, std.aju* other)
{
    return allocator;
}

internal static unsafe std.NativeFacade* ReturnEkWithAkf(std.NativeFacade* allocator, std.akf* other)
{
    return allocator;
}

/// <summary>
/// Runs DestroyAkcNode first, then deletes the node only when bit 0 of flags is set. For example,
/// flags 1 or 3 free it, while 0 or 2 leave the memory allocated. The original address is returned
/// either way, so it must not be dereferenced after a freeing call.
/// </summary>
internal static unsafe void* ReleaseNodeOptionalFree(std.akc._Node* node, uint flags)
{
    DestroyAkcNode(node);
    if ((flags & 1u) != 0u)
    {
        delete(node);
    }
    return node;
}

/// <summary>
/// Returns the tag pointer unchanged; the iterator is not read.
/// </summary>
internal static unsafe std.bidirectional_iterator_tag* ReturnBidirectionalTag(std.bidirectional_iterator_tag* tag, std.ajm.ajn* iterator)
{
    return tag;
}

/// <summary>
/// Applies the same container check as the other iterator comparisons, then returns true when the
/// node words differ.
/// </summary>
internal static unsafe bool IteratorEquals(std.ajm.ajn* iterator, std.ajm.ajn* _Right)
{
    uint container = (uint)*(int*)iterator;
    if (container == 0 || (int)container != *(int*)_Right)
    {
        _invalid_parameter_noinfo();
    }
    return *(int*)((byte*)iterator + 4) != *(int*)((byte*)_Right + 4);
}

/// <summary>
/// Same container check, but returns true when the node words are equal.
/// </summary>
internal static unsafe bool IteratorNotEqualsFast(std.ajm.ajn* iterator, std.ajm.ajn* _Right)
{
    uint container = (uint)*(int*)iterator;
    if (container == 0 || (int)container != *(int*)_Right)
    {
        _invalid_parameter_noinfo();
    }
    return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
}

/// <summary>
/// The bounds of an AccelerationTest sit at offset 8, as in HillTest.
/// </summary>
internal static unsafe std.ajq* GetAccelerationBounds(GuidedMethods.Entities.AccelerationTest* test)
{
    return (std.ajq*)((byte*)test + 8);
}

/// <summary>
/// Acceleration counterpart of AllocateHandle. The handle stays allocated until
/// FreeAccelerationHandle releases it.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe akx* AllocateAccelerationHandle(akx* slot)
{
    void* handleValue = ((System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null)).ToPointer();
    *(void**)slot = handleValue;
    return slot;
}

/// <summary>
/// Frees and zeroes the slot. Afterwards the slot must be allocated again before
/// SetAccelerationTarget or either reader is used, since FromIntPtr rejects zero.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeAccelerationHandle(akx* slot)
{
    void* handleValue = *(void**)slot;
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handleValue));
    handle.Free();
    *(void**)slot = (void*)System.IntPtr.Zero;
    return;
}

/// <summary>
/// Replaces the target of the existing handle and returns the slot.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe akx* SetAccelerationTarget(akx* slot, Ixrano.Scop.AccelerationTest test)
{
    void* handleValue = *(void**)slot;
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handleValue));
    handle.Target = test;
    return slot;
}

/// <summary>
/// Reads the target and casts it to AccelerationTest. A null target returns null; a target of
/// another type throws InvalidCastException.
/// </summary>
internal static unsafe Ixrano.Scop.AccelerationTest GetAccelerationTest(akx* slot)
{
    void* handleValue = *(void**)slot;
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handleValue));
    return (Ixrano.Scop.AccelerationTest)handle.Target;
}

internal static unsafe Ixrano.Scop.AccelerationTest ReadAccelerationTest(akx* slot)
{
    void* handleValue = *(void**)slot;
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(handleValue));
    return (Ixrano.Scop.AccelerationTest)handle.Target;
}

/// <summary>
/// Hands the exception to kkl, reinterpreted as an eh.BaseException pointer. It returns normally
/// only if kkl does.
/// </summary>
internal static unsafe void ThrowGuidedMethodException(GuidedMethods.Entities.GuidedMethodEnterpriseException* exception)
{
    kkl((eh.BaseException*)exception);
    return;
}

/// <summary>
/// The aky list keeps its node word at offset 20, the same offset as ajm.
/// </summary>
internal static unsafe std.aky.ala* CopyAkyIterator(std.aky* list, std.aky.ala* result)
{
    *(int*)((byte*)result + 4) = *(int*)((byte*)list + 20);
    *(int*)result = *(int*)list;
    return result;
}

/// <summary>
/// A zeroed akz iterator fails AkzEquals and AkzIteratorEquals, which reject a zero container word.
/// </summary>
internal static unsafe std.aky.akz* ResetAkzIterator(std.aky.akz* iterator)
{
    *(int*)iterator = 0;
    *(int*)((byte*)iterator + 4) = 0;
    return iterator;
}

internal static unsafe bool AkzEquals(std.aky.akz* iterator, std.aky.akz* _Right)
{
    uint container = (uint)*(int*)iterator;
    if (container == 0 || (int)container != *(int*)_Right)
    {
        _invalid_parameter_noinfo();
    }
    return *(int*)((byte*)iterator + 4) != *(int*)((byte*)_Right + 4);
}

internal static unsafe void DeleteAlg(std.alg* owner)
{
    delete((void*)*(int*)owner);
}

internal static unsafe std.alh* ResetAlh(std.alh* holder)
{
    *(int*)holder = 0;
    return holder;
}

internal static unsafe void DeleteAli(std.ali* owner)
{
    delete((void*)*(int*)owner);
}

internal static unsafe std.alj* ResetAlj(std.alj* holder)
{
    *(int*)holder = 0;
    return holder;
}

internal static unsafe void DeleteAlk(std.alk* owner)
{
    delete((void*)*(int*)owner);
}

/// <summary>
/// alk nodes have link words at offsets 0 and 4 and a VariableDefinition pointer at 8. The node
/// holds the pointer, not the definition itself.
/// </summary>
internal static unsafe std.alk._Node** GetAlkHead(std.alk._Node* _Pnode)
{
    return (std.alk._Node**)_Pnode;
}

internal static unsafe GuidedMethods.Entities.VariableDefinition** GetAlkValueField(std.alk._Node* _Pnode)
{
    return (GuidedMethods.Entities.VariableDefinition**)((byte*)_Pnode + 8);
}

/// <summary>
/// Same proxy pattern; DeleteAlg deletes the proxy.
/// </summary>
internal static unsafe std.alg* AllocateAlgContainer(std.alg* owner, std.alb* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

internal static unsafe void DeleteAll(std.all* owner)
{
    delete((void*)*(int*)owner);
}

internal static unsafe std.alb* ReturnAlb(std.alb* allocator)
{
    return allocator;
}

internal static unsafe std.alb* AssignAlb(std.alb* allocator, std.alb* other)
{
    return allocator;
}

/// <summary>
/// After the shared container check, returns true when the node words are equal.
/// </summary>
internal static unsafe bool AkzIteratorEquals(std.aky.akz* iterator, std.aky.akz* _Right)
{
    uint container = (uint)*(int*)iterator;
    if (container == 0 || (int)container != *(int*)_Right)
    {
        _invalid_parameter_noinfo();
    }
    return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
}

/// <summary>
/// Fills an ala iterator in the same order as CreateAkzFromNode: node word, then container word
/// taken from the list.
/// </summary>
internal static unsafe std.aky.ala* CreateAlaIterator(std.aky.ala* iterator, std.alk._Node* _Pnode, std.aky* _Plist)
{
    *(int*)iterator = 0;
    *(std.alk._Node**)((byte*)iterator + 4) = _Pnode;
    if (_Plist == null)
    {
        _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Plist;
    return iterator;
}

internal static unsafe std.alk._Node** GetAlkNextLink(std.alk._Node* _Pnode)
{
    return (std.alk._Node**)((byte*)_Pnode + 4);
}

/// <summary>
/// Same proxy pattern; DeleteAli deletes the proxy.
/// </summary>
internal static unsafe std.ali* AllocateAliContainer(std.ali* owner, std.alb* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

/// <summary>
/// Frees only the node memory. DestroyAlmNode does nothing, so no contents are destructed on this
/// path.
/// </summary>
internal static unsafe void DeallocateAlmNode(std.alm* allocator, std.alk._Node* _Ptr, uint count)
{
    delete(_Ptr);
}

internal static unsafe void CopyAlnHead(std.aln* allocator, std.alk._Node** _Ptr, std.alk._Node** _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

internal static unsafe void DestroyAlnHead(std.aln* allocator, std.alk._Node** _Ptr)
{
    return;
}

internal static unsafe std.aky.akz* CreateAkzFromNode(std.aky.akz* iterator, std.alk._Node* _Pnode, std.aky* _Plist)
{
    *(int*)iterator = 0;
    *(std.alk._Node**)((byte*)iterator + 4) = _Pnode;
    if (_Plist == null)
    {
        _invalid_parameter_noinfo();
    }
    *(int*)iterator = *(int*)_Plist;
    return iterator;
}

internal static unsafe std.alk._Node* GetAkzNode(std.aky.akz* iterator)
{
    return *(std.alk._Node**)((byte*)iterator + 4);
}

internal static unsafe uint GetMaxAkySize(std.aky* list)
{
    return 1073741823u;
}

/// <summary>
/// Same proxy pattern; DeleteAlk frees the proxy.
/// </summary>
internal static unsafe std.alk* AllocateAlkContainer(std.alk* owner, std.alb* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}

/// <summary>
/// Guarded copy of a VariableDefinition pointer; the definition it points to is not copied.
/// </summary>
internal static unsafe void CopyAlbVariableHead(std.alb* allocator, GuidedMethods.Entities.VariableDefinition** _Ptr, GuidedMethods.Entities.VariableDefinition** _Val)
{
    if (_Ptr != null)
    {
        *_Ptr = *_Val;
    }
}

internal static unsafe void DestroyAlmNode(std.alm* allocator, std.alk._Node* _Ptr)
{
    return;
}

/// <summary>
/// Same proxy pattern; DeleteAll frees the proxy.
/// </summary>
internal static unsafe std.all* AllocateAllContainer(std.all* owner, std.alb* _Al)
{
    void* memory = @new(4u);
    std._Aux_cont* proxy;
    std._Aux_cont* reclaim = (std._Aux_cont*)memory;
    bool constructed = false;
    try
    {
        if (memory != null)
        {
            *(void**)memory = owner;
            proxy = (std._Aux_cont*)memory;
        }
        else
        {
            proxy = null;
        }
        constructed = true;
    }
    finally
    {
        if (!constructed)
        {
            delete(reclaim, memory);
        }
    }
    *(void**)owner = proxy;
    return owner;
}
}
