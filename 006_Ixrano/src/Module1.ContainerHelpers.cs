/*
 * Low-level helpers that work on native container memory directly through fixed byte offsets,
 * reading and writing pointers as 4-byte ints. Iterators are pairs of two words: an
 * owning-container pointer at offset 0 and a position pointer at offset 4. Each comparison helper
 * requires both sides to carry the same non-zero container before it compares positions.
 * Vector-like records keep first, last and end pointers at offsets 12, 16 and 20, and the
 * allocation, count, indexing and clearing helpers read and reset these three words together. Tree
 * helpers expose node link slots and flag bytes at fixed offsets, and the GCHandle helpers connect
 * native slots to managed objects.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns true when the two iterators sit at different positions. Both must carry the same
    /// non-zero container pointer in their first word, otherwise the CRT invalid-parameter handler
    /// is called. Only then are the position words at offset 4 compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreIteratorsNotEqual(Standard.NativeBlock.ListIterator* self, Standard.NativeBlock.ListIterator* _Right)
    {
        int container = *(int*)self;
        if (container == 0 || container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Zeroes both the container word and the position word, giving an iterator tied to no
    /// container. Passing such an iterator to any comparison helper here takes the
    /// invalid-parameter path, because its container is 0.
    /// </summary>
    internal static unsafe Standard.IteratorHandle* ResetIteratorHandle(Standard.IteratorHandle* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Applies the same rule as AreIteratorsNotEqual to IteratorHandle: the container words must
    /// match and be non-zero, and then the position words at offset 4 decide the result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreHandlesNotEqual(Standard.IteratorHandle* self, Standard.IteratorHandle* _Right)
    {
        int container = *(int*)self;
        if (container == 0 || container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Counts 28-byte elements as (last - first) / 28, with first at offset 12 and last at offset
    /// 16. An 84-byte span gives 3. A cleared vector has both pointers at 0 and yields 0.
    /// </summary>
    internal static unsafe uint GetElementCount(Standard.ElementVector* self)
    {
        return (uint)((*(int*)((nint)self + 16) - *(int*)((nint)self + 12)) / 28);
    }

    /// <summary>
    /// Returns the address of element _Pos, computed as first + _Pos * 28, so _Pos 2 lands 56 bytes
    /// past first. The index is checked against the same count that GetElementCount derives, and
    /// any index equal to or beyond that count goes to the invalid-parameter handler.
    /// </summary>
    internal static unsafe Standard.ListLink* GetElementAt(Standard.ElementVector* self, uint _Pos)
    {
        if (_Pos >= (uint)((*(int*)((nint)self + 16) - *(int*)((nint)self + 12)) / 28))
        {
            _invalid_parameter_noinfo();
        }
        return (Standard.ListLink*)(nint)((int)(_Pos * 28u) + *(int*)((nint)self + 12));
    }

    /// <summary>
    /// Frees the block whose address is stored in the first word. The stored address is not cleared
    /// afterwards.
    /// </summary>
    internal static unsafe void ReleaseElementPointerStore(Standard.ElementPointerStore* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Follows the same scheme as ReleaseElementPointerStore: frees the block named by the first
    /// word, and the word keeps its value.
    /// </summary>
    internal static unsafe void ReleaseElementPointerHandle(Standard.ElementPointerHandle* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseElementPointerSlot(Standard.ElementPointerSlot* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Builds a begin iterator: the container comes from the list's own first word, and the
    /// position is the first-element pointer at offset 12. The container word is zeroed before the
    /// check that first does not exceed last (offset 16), so the result has no container set while
    /// that check runs.
    /// </summary>
    internal static unsafe Standard.IteratorHandle* BeginIteratorFor(Standard.NativePartList* self, Standard.IteratorHandle* result)
    {
        Circuit2.CircuitEntities.Part** first = (Circuit2.CircuitEntities.Part**)(nint)(*(int*)((nint)self + 12));
        *(int*)result = 0;
        if ((nuint)first > (uint)(*(int*)((nint)self + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)self;
        *(int*)((nint)result + 4) = (int)first;
        return result;
    }

    /// <summary>
    /// Mirrors BeginIteratorFor, using the last pointer at offset 16 as the position after checking
    /// that first is not past it. Begin and end iterators from one list share a container word, so
    /// the comparison helpers accept them as a pair.
    /// </summary>
    internal static unsafe Standard.IteratorHandle* EndIteratorFor(Standard.NativePartList* self, Standard.IteratorHandle* result)
    {
        Circuit2.CircuitEntities.Part** last = (Circuit2.CircuitEntities.Part**)(nint)(*(int*)((nint)self + 16));
        *(int*)result = 0;
        if ((uint)(*(int*)((nint)self + 12)) > (nuint)last)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)self;
        *(int*)((nint)result + 4) = (int)last;
        return result;
    }

    /// <summary>
    /// Sets up empty storage for _Capacity part pointers of 4 bytes each. All three pointers are
    /// cleared first, so a zero capacity returns false and leaves a valid empty list. After
    /// allocation, first and last both point at the buffer and end sits at buffer + _Capacity * 4;
    /// a capacity of 10 puts end 40 bytes past the start.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateNodeList(Standard.NativePartList* self, uint _Capacity)
    {
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        // 1073741823 is the largest count whose byte size at 4 bytes per pointer still fits in 32
        // bits (4294967292). Larger requests go to ReportLengthError.
        if (1073741823u < _Capacity)
        {
            ReportLengthError();
        }
        // The allocator used here is the one embedded at offset 8 of the list record.
        Circuit2.CircuitEntities.Part** storage = AllocateParts((Standard.NodeAllocator*)((nint)self + 8), _Capacity);
        *(int*)((nint)self + 12) = (int)storage;
        *(int*)((nint)self + 16) = (int)storage;
        *(int*)((nint)self + 20) = (int)((nint)storage + (int)_Capacity * 4);
        return true;
    }

    /// <summary>
    /// Frees the pointer buffer if there is one, then zeroes first, last and end. Calling it again,
    /// or on a list that was never allocated, only rewrites zeros.
    /// </summary>
    internal static unsafe void ReleaseNodeList(Standard.NativePartList* self)
    {
        int storage = *(int*)((nint)self + 12);
        if (storage != 0)
        {
            delete((void*)storage);
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
    }

    internal static unsafe Standard.ElementPointerHandle* AllocateElementPointerHandle(Standard.ElementPointerHandle* self, Standard.ElementPointerAllocator* _Al)
    {
        void* memory = @new(4u);
        Standard._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)self;
                container = (Standard._Aux_cont*)memory;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)self = (int)container;
        return self;
    }

    /// <summary>
    /// Uses the same two-way linking scheme as AllocateElementPointerHandle, applied to a HandleGo
    /// slot.
    /// </summary>
    internal static unsafe Standard.HandleGo* AllocateAuxiliaryHandle(Standard.HandleGo* self, Standard.AuxiliaryAllocator* _Al)
    {
        void* memory = @new(4u);
        Standard._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)self;
                container = (Standard._Aux_cont*)memory;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)self = (int)container;
        return self;
    }

    /// <summary>
    /// Destroys every 28-byte element between first (offset 12) and last (offset 16) with
    /// DestroyListLink, then frees the buffer and zeroes all three pointers. When first is 0,
    /// nothing is destroyed or freed; only the zeroing runs.
    /// </summary>
    internal static unsafe void ClearElementVector(Standard.ElementVector* self)
    {
        int first = *(int*)((nint)self + 12);
        if (first != 0)
        {
            Standard.ListLink* last = (Standard.ListLink*)(nint)(*(int*)((nint)self + 16));
            Standard.ListLink* link = (Standard.ListLink*)(nint)first;
            while (link != last)
            {
                DestroyListLink(link);
                link = (Standard.ListLink*)((nint)link + 28);
            }
            delete((void*)(*(int*)((nint)self + 12)));
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Ignores the allocator and count and frees the whole block with a single delete. The other
    /// Destroy and Deallocate node helpers below do the same.
    /// </summary>
    internal static unsafe void DeallocateParts(Standard.NodeAllocator* self, Circuit2.CircuitEntities.Part** _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void DestroyPartNode(Standard.PartNodeAllocator* self, Standard.PartNodeList._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Destroys the elements in [_First, _Last) in 28-byte steps without freeing their memory.
    /// _Last must be reachable from _First in whole 28-byte steps, or the loop never meets it.
    /// </summary>
    internal static unsafe void DestroyElementRange(Standard.ElementVector* self, Standard.ListLink* _First, Standard.ListLink* _Last)
    {
        for (Standard.ListLink* link = _First; link != _Last; link = (Standard.ListLink*)((nint)link + 28))
        {
            DestroyListLink(link);
        }
    }

    internal static unsafe void DeallocateListLink(Standard.ListAllocator* self, Standard.ListLink* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Passes a default forward_iterator_tag so that the forward-iterator form of the range insert
    /// is the one called. InsertMapRange and InsertSetRange select their forward forms the same
    /// way.
    /// </summary>
    internal static unsafe void InsertBlockRange(Standard.NativeBlock* self, Standard.NativeBlock.ListIterator _Where, Standard.NativeBlock.ListIterator _First, Standard.NativeBlock.ListIterator _Last)
    {
        Standard.forward_iterator_tag tag = default(Standard.forward_iterator_tag);
        InsertBlockRangeForward(self, _Where, _First, _Last, tag);
    }

    internal static unsafe void InsertMapRange(Standard.MapGl* self, Standard.MapGl.MapIterator _Where, Standard.MapGl.MapIterator _First, Standard.MapGl.MapIterator _Last)
    {
        Standard.forward_iterator_tag tag = default(Standard.forward_iterator_tag);
        InsertMapRangeForward(self, _Where, _First, _Last, tag);
    }

    /// <summary>
    /// Copies the 28-byte elements of [_First, _Last) so that the last one lands just before _Dest.
    /// The copy walks from the end toward the start, which keeps overlapping moves correct when the
    /// destination lies after the source. Returns the new first position, which is _Dest minus the
    /// byte span; three elements (84 bytes) return _Dest - 84.
    /// </summary>
    internal static unsafe Standard.ListLink* MoveElementsBackward(Standard.ListLink* _First, Standard.ListLink* _Last, Standard.ListLink* _Dest)
    {
        Standard.ListLink* destinationFirst = (Standard.ListLink*)((nint)_Dest - ((nint)_Last - (nint)_First) / 28 * 28);
        Standard.ListLink* source = _Last;
        // For an empty range nothing is copied, and the computed start equals _Dest.
        if (_First != _Last)
        {
            // offset is the fixed distance from each source element to its target, so every step
            // writes to source + offset.
            nint offset = (nint)_Dest - (nint)_Last;
            do
            {
                source = (Standard.ListLink*)((nint)source - 28);
                AssignListLink((Standard.ListLink*)(offset + (nint)source), source);
            } while (source != _First);
        }
        return destinationFirst;
    }

    /// <summary>
    /// Copy-constructs *_Val into the storage at _Ptr when _Ptr is non-null. If the copy throws,
    /// constructed stays false and the finally block deletes _Ptr before the exception propagates.
    /// </summary>
    internal static unsafe void ConstructElementAt(Standard.ListAllocator* self, Standard.ListLink* _Ptr, Standard.ListLink* _Val)
    {
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructListLink(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Returns a new wrapper on every call; the presenter pointer is not read.
    /// </summary>
    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateComponentsModelWrapper(Circuit2.User2.ComponentsPresenter* self)
    {
        return new Ixrano.Sdp.Circuit.User.ComponentsModelWrapper();
    }

    /// <summary>
    /// Frees the GCHandle whose IntPtr is stored in the slot's first word, then zeroes the word so
    /// the slot no longer names the freed handle. FreeDiagramHandle, FreeHandle and both registry
    /// variants follow the same two steps.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeCircuitDiagramHandle(CircuitDiagramHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// The equality counterpart of the iterator comparisons: it runs the same container check, then
    /// returns true when the position words match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreStreamIteratorsEqual(Standard.StreamList.StreamIterator* self, Standard.StreamList.StreamIterator* _Right)
    {
        int container = *(int*)self;
        if (container == 0 || container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4);
    }

    internal static unsafe void ReleaseStreamStore(Standard.StreamStore* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void DestroyStreamNode(Standard.StreamNodeAllocator* self, Standard.StreamNodeList._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Returns the address 4 bytes into the extent, which is the same word that GetPointValueY
    /// exposes.
    /// </summary>
    internal static unsafe int* GetSecondaryPointerOffset(Circuit2.User2.Extent* self)
    {
        return (int*)((nint)self + 4);
    }

    /// <summary>
    /// Builds a managed string from the characters that GetCharacters returns for the id.
    /// </summary>
    internal static unsafe string ConvertToString(Standard.ListId* s)
    {
        return new string(GetCharacters(s));
    }

    /// <summary>
    /// Returns the address of the buffer embedded 4 bytes into the strategy object; nothing is
    /// copied.
    /// </summary>
    internal static unsafe Standard.PlaceStrategyBuffer* GetDiagramPlaceStrategyBuffer(Circuit2.User2.CircuitDiagramPlaceStrategy* self)
    {
        return (Standard.PlaceStrategyBuffer*)((nint)self + 4);
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeDiagramHandle(DiagramHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Retargets the existing GCHandle to the given diagram without allocating a new handle, so
    /// every holder of this slot sees the new object. Returns self for chaining.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe DiagramHandle* SetDiagramTarget(DiagramHandle* self, Ixrano.Sdp.Circuit.User.CircuitDiagram target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Target = target;
        return self;
    }

    /// <summary>
    /// Reads the handle's target and casts it to a diagram. A target of another type makes the cast
    /// throw InvalidCastException, and a null target returns null.
    /// </summary>
    internal static unsafe Ixrano.Sdp.Circuit.User.CircuitDiagram GetDiagramTarget(DiagramHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        return (Ixrano.Sdp.Circuit.User.CircuitDiagram)handle.Target;
    }

    /// <summary>
    /// Performs the same lookup as GetDiagramTarget.
    /// </summary>
    internal static unsafe Ixrano.Sdp.Circuit.User.CircuitDiagram GetDiagramTargetFromHandle(DiagramHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        return (Ixrano.Sdp.Circuit.User.CircuitDiagram)handle.Target;
    }

    /// <summary>
    /// Builds a begin iterator whose position is the word at offset 20 of the set and whose
    /// container is the set's first word. The overload that follows fills a mutable iterator the
    /// same way.
    /// </summary>
    internal static unsafe Standard.IdSet.SetConstIterator* BeginIdSet(Standard.IdSet* self, Standard.IdSet.SetConstIterator* result)
    {
        *(int*)((nint)result + 4) = *(int*)((nint)self + 20);
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe Standard.IdSet.SetIterator* BeginIdSet(Standard.IdSet* self, Standard.IdSet.SetIterator* result)
    {
        *(int*)((nint)result + 4) = *(int*)((nint)self + 20);
        *(int*)result = *(int*)self;
        return result;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(ColumnVectorHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Casts the handle's target, so a target of any other type throws InvalidCastException.
    /// </summary>
    internal static unsafe cliext.ColumnVector GetHandleTarget(ColumnVectorHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        return (cliext.ColumnVector)handle.Target;
    }

    /// <summary>
    /// Delegates clearing to the base implementation through a pointer cast, which relies on the
    /// base sitting at offset 0 of the set. Returns self so calls can be chained.
    /// </summary>
    internal static unsafe Standard.IdHashSet* ClearSetStorage(Standard.IdHashSet* self)
    {
        ClearIdHashSetBase((Standard.IdHashSetBase*)self);
        return self;
    }

    /// <summary>
    /// The set counts as empty when the count word at offset 28 is 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSetEmpty(Standard.IdHashSet* self)
    {
        return *(int*)((nint)self + 28) == 0;
    }

    internal static unsafe void InsertSetValue(Standard.IdHashSet* self, Standard.ListId* _Val)
    {
        InsertIdHashSetBase((Standard.IdHashSetBase*)self, _Val);
    }

    internal static unsafe void EraseSetStorage(Standard.IdHashSet* self)
    {
        EraseIdHashSetBase((Standard.IdHashSetBase*)self);
    }

    /// <summary>
    /// Reinterprets the map as its base and clears it there, returning the same pointer.
    /// </summary>
    internal static unsafe Standard.IntegerMap* ClearMapStorage(Standard.IntegerMap* self)
    {
        ClearIntegerMapBase((Standard.IntegerMapBase*)self);
        return self;
    }

    internal static unsafe void InsertMapValue(Standard.IntegerMap* self, int* _Val)
    {
        InsertIntegerMapBase((Standard.IntegerMapBase*)self, _Val);
    }

    /// <summary>
    /// When the count at offset 28 is non-zero, advances the offset word at 24 by one and
    /// decrements the count. The offset wraps to 0 once it reaches four times the word at offset
    /// 20; with 2 stored there, an offset of 7 becomes 8 and wraps to 0. A zero count leaves every
    /// word untouched.
    /// </summary>
    internal static unsafe void DecrementMapSize(Standard.IntegerMap* self)
    {
        uint size = (uint)(*(int*)((nint)self + 28));
        if (size != 0u)
        {
            *(int*)((nint)self + 24) = *(int*)((nint)self + 24) + 1;
            uint offset = (uint)(*(int*)((nint)self + 24));
            // The comparison is unsigned, so the wrap limit is treated as a non-negative 32-bit
            // value.
            if ((uint)(*(int*)((nint)self + 20) << 2) <= offset)
            {
                *(int*)((nint)self + 24) = 0;
            }
            uint remaining = size - 1u;
            *(int*)((nint)self + 28) = (int)remaining;
            // Once the last entry is gone, the offset is reset to 0 whatever its previous value.
            if (remaining == 0u)
            {
                *(int*)((nint)self + 24) = 0;
            }
        }
    }

    internal static unsafe Standard.IntegerSet* ClearIntegerSetStorage(Standard.IntegerSet* self)
    {
        ClearIntegerSetBase((Standard.IntegerSetBase*)self);
        return self;
    }

    internal static unsafe void InsertIntegerSetValue(Standard.IntegerSet* self, uint* _Val)
    {
        InsertIntegerSetBase((Standard.IntegerSetBase*)self, _Val);
    }

    /// <summary>
    /// Applies the same advance, wrap and reset logic as DecrementMapSize to the integer set's
    /// words at offsets 20, 24 and 28.
    /// </summary>
    internal static unsafe void DecrementIntegerSetSize(Standard.IntegerSet* self)
    {
        uint size = (uint)(*(int*)((nint)self + 28));
        if (size != 0u)
        {
            *(int*)((nint)self + 24) = *(int*)((nint)self + 24) + 1;
            uint offset = (uint)(*(int*)((nint)self + 24));
            if ((uint)(*(int*)((nint)self + 20) << 2) <= offset)
            {
                *(int*)((nint)self + 24) = 0;
            }
            uint remaining = size - 1u;
            *(int*)((nint)self + 28) = (int)remaining;
            if (remaining == 0u)
            {
                *(int*)((nint)self + 24) = 0;
            }
        }
    }

    /// <summary>
    /// The iterator's position is the word at offset 24 of the map, and its container is the map's
    /// first word.
    /// </summary>
    internal static unsafe Standard.IdMap.iterator* CreateMapIterator(Standard.IdMap* self, Standard.IdMap.iterator* result)
    {
        *(int*)((nint)result + 4) = *(int*)((nint)self + 24);
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Fills the iterator from offset 24 and the container word. The overload that follows differs
    /// only in iterator type.
    /// </summary>
    internal static unsafe Standard.IdTree.iterator* BeginIdTree(Standard.IdTree* self, Standard.IdTree.iterator* result)
    {
        *(int*)((nint)result + 4) = *(int*)((nint)self + 24);
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe Standard.IdTree.const_iterator* BeginIdTree(Standard.IdTree* self, Standard.IdTree.const_iterator* result)
    {
        *(int*)((nint)result + 4) = *(int*)((nint)self + 24);
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Zeroes the container and position words, detaching the iterator from any tree.
    /// </summary>
    internal static unsafe Standard.IdTree.const_iterator* ResetTreeIterator(Standard.IdTree.const_iterator* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Uses the same container-match rule as the other comparisons, returning true for different
    /// positions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreTreeConstIteratorsNotEqual(Standard.IdTree.const_iterator* self, Standard.IdTree.const_iterator* _Right)
    {
        int container = *(int*)self;
        if (container == 0 || container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreTreeConstIteratorsEqual(Standard.IdTree.const_iterator* self, Standard.IdTree.const_iterator* _Right)
    {
        int container = *(int*)self;
        if (container == 0 || container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Compares map const iterators for equality after the shared container check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreMapConstIteratorsEqual(Standard.IdMap.const_iterator* self, Standard.IdMap.const_iterator* _Right)
    {
        int container = *(int*)self;
        if (container == 0 || container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Zeroes both words of a set iterator, detaching it from any set.
    /// </summary>
    internal static unsafe Standard.IdSet.SetIterator* ResetSetIterator(Standard.IdSet.SetIterator* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSetIteratorsNotEqual(Standard.IdSet.SetIterator* self, Standard.IdSet.SetIterator* _Right)
    {
        int container = *(int*)self;
        if (container == 0 || container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Each of the LinkedStorage release helpers below frees the block named by its first word and
    /// leaves that word unchanged.
    /// </summary>
    internal static unsafe void ReleaseLinkedStorageA(Standard.LinkedStorageA* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseLinkedStorageB(Standard.LinkedStorageB* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseLinkedStorageC(Standard.LinkedStorageC* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseLinkedStorageD(Standard.LinkedStorageD* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseLinkedStorageE(Standard.LinkedStorageE* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseLinkedStorageF(Standard.LinkedStorageF* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseLinkedStorageG(Standard.LinkedStorageG* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Uses the same two-way link as AllocateElementPointerHandle: the new 4-byte block points back
    /// at self, and self's first word points at the block.
    /// </summary>
    internal static unsafe Standard.LinkedStorageA* AllocateStorageHandle(Standard.LinkedStorageA* self, Standard.StorageAllocator* _Al)
    {
        void* memory = @new(4u);
        Standard._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)self;
                container = (Standard._Aux_cont*)memory;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)self = (int)container;
        return self;
    }

    internal static unsafe void DestroyTreeNode(Standard.TreeNodeAllocator* self, Standard.TreeNodeList._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Uses the same linking scheme for a tree storage slot; the allocator argument is not read.
    /// </summary>
    internal static unsafe Standard.LinkedStorageB* AllocateTreeHandle(Standard.LinkedStorageB* self, Standard.TreeAllocator* _Al)
    {
        void* memory = @new(4u);
        Standard._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)self;
                container = (Standard._Aux_cont*)memory;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)self = (int)container;
        return self;
    }

    internal static unsafe void DestroyListNode(Standard.ListNodeAllocator* self, Standard.ListNodeList._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void ReleaseListStorage(Standard.ListStorage* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// The value inside a map node starts 12 bytes in, after the link words at offsets 0, 4 and 8.
    /// </summary>
    internal static unsafe Standard.ListId* GetNodeValue(Standard.MapNodeTree._Node* _Pnode)
    {
        return (Standard.ListId*)((nint)_Pnode + 12);
    }

    internal static unsafe Standard.ListId* GetTreeNodeValue(Standard.IdNodeTree._Node* _Pnode)
    {
        return (Standard.ListId*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// Advances in place through StepTreeConstIterator and returns the same iterator so calls can
    /// be chained.
    /// </summary>
    internal static unsafe Standard.IdTree.const_iterator* AdvanceTreeConstIterator(Standard.IdTree.const_iterator* self)
    {
        StepTreeConstIterator(self);
        return self;
    }

    /// <summary>
    /// Returns the position word as a node pointer, with no container check.
    /// </summary>
    internal static unsafe Standard.IdNodeTree._Node* GetTreeConstIteratorNode(Standard.IdTree.const_iterator* self)
    {
        return (Standard.IdNodeTree._Node*)(nint)(*(int*)((nint)self + 4));
    }

    internal static unsafe Standard.MapNodeTree._Node* GetMapConstIteratorNode(Standard.IdMap.const_iterator* self)
    {
        return (Standard.MapNodeTree._Node*)(nint)(*(int*)((nint)self + 4));
    }

    /// <summary>
    /// The link sits at the start of the node, so the node address doubles as the address of that
    /// slot.
    /// </summary>
    internal static unsafe Standard.LinkNodeList._Node** GetNodeLinkSlot(Standard.LinkNodeList._Node* _Pnode)
    {
        return (Standard.LinkNodeList._Node**)_Pnode;
    }

    internal static unsafe void DestroyIntegerNode(Standard.IntegerAllocator* self, int* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Points at byte 69 of a map node. GetMapNodeFlagPointer points at byte 68 of the same node
    /// type, so the two helpers return adjacent bytes.
    /// </summary>
    internal static unsafe sbyte* GetNodeFlagPointer(Standard.MapNodeTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 69);
    }

    /// <summary>
    /// The link slots are at offsets 0, 4 and 8. This helper and the next two return their
    /// addresses so callers can rewrite links in place.
    /// </summary>
    internal static unsafe Standard.MapNodeTree._Node** GetNodeLeftSlot(Standard.MapNodeTree._Node* _Pnode)
    {
        return (Standard.MapNodeTree._Node**)_Pnode;
    }

    internal static unsafe Standard.MapNodeTree._Node** GetNodeRightSlot(Standard.MapNodeTree._Node* _Pnode)
    {
        return (Standard.MapNodeTree._Node**)((nint)_Pnode + 4);
    }

    internal static unsafe Standard.MapNodeTree._Node** GetNodeParentSlot(Standard.MapNodeTree._Node* _Pnode)
    {
        return (Standard.MapNodeTree._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Reads the head-node pointer at offset 24 of the map and returns the address of the word 8
    /// bytes into that head node. GetMapTailLink returns offset 4 of the same node instead.
    /// </summary>
    internal static unsafe Standard.MapNodeTree._Node** GetMapHeadLink(Standard.IdMap* self)
    {
        return (Standard.MapNodeTree._Node**)(nint)(*(int*)((nint)self + 24) + 8);
    }

    /// <summary>
    /// The value sits at the start of MapValue, so the pointer is reinterpreted without moving it.
    /// </summary>
    internal static unsafe Standard.ListId* CastToValue(Standard.MapValue* _Val)
    {
        return (Standard.ListId*)_Val;
    }

    internal static unsafe void DestroyMapNode(Standard.MapNodeAllocator* self, Standard.MapNodeTree._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Tree nodes keep a byte at offset 69, which DestroySubtree tests, and another at offset 68,
    /// which GetTreeNodeColorPointer returns.
    /// </summary>
    internal static unsafe sbyte* GetTreeNodeFlagPointer(Standard.IdNodeTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 69);
    }

    internal static unsafe Standard.IdNodeTree._Node** GetTreeNodeLeftSlot(Standard.IdNodeTree._Node* _Pnode)
    {
        return (Standard.IdNodeTree._Node**)_Pnode;
    }

    internal static unsafe Standard.IdNodeTree._Node** GetTreeNodeRightSlot(Standard.IdNodeTree._Node* _Pnode)
    {
        return (Standard.IdNodeTree._Node**)((nint)_Pnode + 4);
    }

    internal static unsafe Standard.IdNodeTree._Node** GetTreeNodeParentSlot(Standard.IdNodeTree._Node* _Pnode)
    {
        return (Standard.IdNodeTree._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Returns the address 8 bytes into the tree's head node, found through the pointer at offset
    /// 24.
    /// </summary>
    internal static unsafe Standard.IdNodeTree._Node** GetTreeHeadLink(Standard.IdTree* self)
    {
        return (Standard.IdNodeTree._Node**)(nint)(*(int*)((nint)self + 24) + 8);
    }

    internal static unsafe Standard.ListId* CastToTreeValue(Standard.TreeValue* _Val)
    {
        return (Standard.ListId*)_Val;
    }

    internal static unsafe void DestroyTreeStorageNode(Standard.TreeStorageAllocator* self, Standard.IdNodeTree._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Takes a const iterator but steps it with StepTreeIterator, and returns it for chaining.
    /// </summary>
    internal static unsafe Standard.IdTree.const_iterator* AdvanceTreeIterator(Standard.IdTree.const_iterator* self)
    {
        StepTreeIterator(self);
        return self;
    }

    /// <summary>
    /// Steps the map iterator in place and returns it; AdvanceMapIterator does the same through
    /// StepMapIterator.
    /// </summary>
    internal static unsafe Standard.IdMap.const_iterator* AdvanceMapConstIterator(Standard.IdMap.const_iterator* self)
    {
        StepMapConstIterator(self);
        return self;
    }

    internal static unsafe Standard.IdMap.const_iterator* AdvanceMapIterator(Standard.IdMap.const_iterator* self)
    {
        StepMapIterator(self);
        return self;
    }

    internal static unsafe sbyte* GetMapNodeFlagPointer(Standard.MapNodeTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 68);
    }

    internal static unsafe Standard.MapNodeTree._Node** GetMapTailLink(Standard.IdMap* self)
    {
        return (Standard.MapNodeTree._Node**)(nint)(*(int*)((nint)self + 24) + 4);
    }

    internal static unsafe sbyte* GetTreeNodeColorPointer(Standard.IdNodeTree._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 68);
    }

    internal static unsafe Standard.IdNodeTree._Node** GetTreeTailLink(Standard.IdTree* self)
    {
        return (Standard.IdNodeTree._Node**)(nint)(*(int*)((nint)self + 24) + 4);
    }

    /// <summary>
    /// Uses the same copy-then-clean-up scheme as ConstructElementAt, for a ConnectionInfo.
    /// </summary>
    internal static unsafe void ConstructConnectionInfo(Standard.ConnectionAllocator* self, Circuit2.User2.ConnectionInfo* _Ptr, Circuit2.User2.ConnectionInfo* _Val)
    {
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructConnectionInfo(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void DestroyConnectionNode(Standard.ConnectionNodeAllocator* self, Standard.ConnectionNodeList._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Destroys the nodes below _Rootnode. The loop runs while byte 69 of the current node is 0 and
    /// stops at the first node where that byte is nonzero. For each node it first recurses into the
    /// node at offset 8, then destroys the value at offset 12 and frees the node. The walk then
    /// continues with the node at offset 0, so one direction is followed by recursion and the other
    /// by the loop.
    /// </summary>
    internal static unsafe void DestroySubtree(Standard.IdTree* self, Standard.IdNodeTree._Node* _Rootnode)
    {
        Standard.IdNodeTree._Node* node = _Rootnode;
        while (*(sbyte*)((nint)node + 69) == 0)
        {
            DestroySubtree(self, (Standard.IdNodeTree._Node*)(nint)(*(int*)((nint)node + 8)));
            // The next node is read before the node is freed, because the node's words cannot be
            // read after delete.
            Standard.IdNodeTree._Node* next = (Standard.IdNodeTree._Node*)(nint)(*(int*)node);
            DestroyTreeValue((Standard.TreeValue*)((nint)node + 12));
            delete((void*)node);
            node = next;
        }
    }

    /// <summary>
    /// Destroys only the value at offset 12; the node memory itself is left allocated.
    /// </summary>
    internal static unsafe void EraseSubtreeStorage(Standard.TreeStorageAllocator* self, Standard.IdNodeTree._Node* _Ptr)
    {
        DestroyTreeValue((Standard.TreeValue*)((nint)_Ptr + 12));
    }

    /// <summary>
    /// Skips the swap when both arguments name the same slot.
    /// </summary>
    internal static unsafe void SwapConnectionEnds(Circuit2.CircuitEntities.ConnectionEnd** _Left, Circuit2.CircuitEntities.ConnectionEnd** _Right)
    {
        if (_Left != _Right)
        {
            Circuit2.CircuitEntities.ConnectionEnd* held = *_Left;
            *_Left = *_Right;
            *_Right = held;
        }
    }

    internal static unsafe void InsertSetRange(Standard.IdSet* self, Standard.IdSet.SetIterator _Where, Standard.IdSet.SetIterator _First, Standard.IdSet.SetIterator _Last)
    {
        Standard.forward_iterator_tag tag = default(Standard.forward_iterator_tag);
        InsertSetRangeForward(self, _Where, _First, _Last, tag);
    }

    /// <summary>
    /// Copies the pointer range [_First, _Last) to _Dest with memmove_s, which tolerates overlap,
    /// and returns the address just past the copied block. A 12-byte span gives a count of 3 and
    /// returns _Dest + 12. An empty range copies nothing and returns _Dest. The copy size is also
    /// passed as the destination size.
    /// </summary>
    internal static unsafe Standard.ListId** MoveAlignedPointersBackward(Standard.ListId** _First, Standard.ListId** _Last, Standard.ListId** _Dest, Standard.IdPointerAllocator* _Al)
    {
        uint count = (uint)(int)(((nint)_Last - (nint)_First) >> 2);
        int byteCount = (int)count * 4;
        nint end = byteCount + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (Standard.ListId**)end;
    }

    /// <summary>
    /// Performs the same memmove_s copy for int pointers: the count comes from the byte span
    /// shifted right by 2, and the result is _Dest plus that span.
    /// </summary>
    internal static unsafe int** MoveIntegerPointersBackward(int** _First, int** _Last, int** _Dest, Standard.IntegerPointerAllocator* _Al)
    {
        uint count = (uint)(int)(((nint)_Last - (nint)_First) >> 2);
        int byteCount = (int)count * 4;
        nint end = byteCount + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (int**)end;
    }

    /// <summary>
    /// Performs the same copy for unsigned pointers; an empty range returns _Dest unchanged.
    /// </summary>
    internal static unsafe uint** MoveUnsignedPointersBackward(uint** _First, uint** _Last, uint** _Dest, Standard.UnsignedPointerAllocator* _Al)
    {
        uint count = (uint)(int)(((nint)_Last - (nint)_First) >> 2);
        int byteCount = (int)count * 4;
        nint end = byteCount + (nint)_Dest;
        if (count > 0u)
        {
            memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (uint**)end;
    }

    /// <summary>
    /// X is the word at offset 0 of the extent, and Y is the word at offset 4.
    /// </summary>
    internal static unsafe int* GetPointValueX(Circuit2.User2.Extent* self)
    {
        return (int*)self;
    }

    internal static unsafe int* GetPointValueY(Circuit2.User2.Extent* self)
    {
        return (int*)((nint)self + 4);
    }

    /// <summary>
    /// Orders strings with String.CompareTo, which follows the current culture's comparison rules.
    /// A null _Left throws NullReferenceException.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLessThan(string _Left, string _Right)
    {
        return _Left.CompareTo(_Right) < 0;
    }

    /// <summary>
    /// The managed list's GCHandle is stored at offset 32 of the controller rather than at its
    /// start.
    /// </summary>
    internal static unsafe cliext.PlaceTargetList GetPlaceControllerTarget(Circuit2.User2.PlaceController* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)self + 32)));
        return (cliext.PlaceTargetList)handle.Target;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeRegistryHandle(RegistryHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeRegistryHandleB(SecondaryRegistryHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Casts the handle's target to RegistryList, so a target of another type throws.
    /// </summary>
    internal static unsafe cliext.RegistryList GetRegistryTarget(SecondaryRegistryHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
        return (cliext.RegistryList)handle.Target;
    }

    /// <summary>
    /// Shares the container-match rule: mismatched or null containers go to the invalid-parameter
    /// handler before positions are compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreFlagIteratorsNotEqual(Standard.FlagList.FlagIterator* self, Standard.FlagList.FlagIterator* _Right)
    {
        int container = *(int*)self;
        if (container == 0 || container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreNamespaceIteratorsNotEqual(Standard.NamespaceList.NamespaceIterator* self, Standard.NamespaceList.NamespaceIterator* _Right)
    {
        int container = *(int*)self;
        if (container == 0 || container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) != *(int*)((nint)_Right + 4);
    }

    internal static unsafe void ReleaseStorageNy(Standard.ConnectionStorage* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseStorageOe(Standard.AuxiliaryStorage* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Uses the same two-way link between the slot and a new 4-byte block as the other Allocate
    /// helpers.
    /// </summary>
    internal static unsafe Standard.ConnectionStorage* AllocateStorageNy(Standard.ConnectionStorage* self, Standard.ConnectionAllocator* _Al)
    {
        void* memory = @new(4u);
        Standard._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)self;
                container = (Standard._Aux_cont*)memory;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)self = (int)container;
        return self;
    }

    internal static unsafe Standard.AuxiliaryStorage* AllocateStorageOe(Standard.AuxiliaryStorage* self, Standard.AuxiliaryStorageAllocator* _Al)
    {
        void* memory = @new(4u);
        Standard._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)self;
                container = (Standard._Aux_cont*)memory;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)self = (int)container;
        return self;
    }

    internal static unsafe void DestroyStorageNode(Standard.StorageNodeAllocator* self, Standard.StorageNodeList._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Copies *x and *y into offsets 0 and 4 and sets the byte at offset 8 to 1, then returns self.
    /// </summary>
    internal static unsafe Circuit2.User2.Extent* SetPointValue(Circuit2.User2.Extent* self, int* x, int* y)
    {
        *(int*)self = *x;
        *(int*)((nint)self + 4) = *y;
        *(sbyte*)((nint)self + 8) = 1;
        return self;
    }
}
