/*
 * Connects managed model wrappers to native containers held as raw memory, and reads their fields
 * through fixed byte offsets with 4-byte words for pointers. Receiver creation allocates a native
 * model and hands ownership to the caller only once construction returns. The handle helpers keep
 * managed wrappers reachable from native structs through a GCHandle stored in the struct's first
 * word, and the matching Free method releases it. Iterators are compared first by their first
 * word, which must be nonzero and the same on both sides, and then by the node pointer at offset
 * 4. Tree teardown destroys each node's value at offset 12 before deleting the node, and it stops
 * at nodes whose flag byte is set.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;

internal static partial class Module1
{
    /// <summary>
    /// Allocates a 112-byte native model and builds it through ConstructGuidedProgramRebuildModel. If ConstructGuidedProgramRebuildModel throws, constructed stays false
    /// and the finally block frees the raw allocation, so a failed construction does not leak it.
    /// </summary>
    internal static unsafe UserFramework2.IReceiver* CreateGuidedProgramRebuildReceiver(Product2.usr.GuidedProgramRebuildPresenter* presenter, IModelWrapper modelWrapper)
    {
        // @new runs before the try, so if it throws nothing was allocated and the finally block
        // never runs; only a throw from ConstructGuidedProgramRebuildModel reaches the delete.
        var allocated = (Product2.usr.GuidedProgramRebuildModel*)@new(112u);
        bool constructed = false;
        Product2.usr.GuidedProgramRebuildModel* result;
        try
        {
            if (allocated != null)
            {
                // Reaching this assignment means construction finished, so ownership of allocated passes
                // to the returned model and the finally block must not delete it.
                result = ConstructGuidedProgramRebuildModel(allocated, ((UserFramework2.IPresenter*)presenter), modelWrapper);
                constructed = true;
            }
            else
            {
                // When the allocation comes back null, constructed is still set so the finally block
                // skips delete, and the caller receives a null receiver.
                result = null;
                constructed = true;
            }
        }
        finally
        {
            // constructed is false only when ConstructGuidedProgramRebuildModel threw before returning, which is the one path where the
            // partially built memory is still owned here.
            if (!constructed)
            {
                delete(allocated);
            }
        }

        return (UserFramework2.IReceiver*)result;
    }

    /// <summary>
    /// Returns a new wrapper instance on each call, so receivers built for different presenters
    /// never share a wrapper obtained through this method.
    /// </summary>
    internal static unsafe IModelWrapper CreateGuidedProgramModelWrapper(Product2.usr.GuidedProgramRebuildPresenter* presenter)
    {
        return new GuidedProgramRebuildModelWrapper();
    }

    internal static unsafe void HandleOperationalDataRequests(Product2.usr.OperationalDataModel* model, Std.bp* requests, Std.dk* edeList, Std.dr* pdeList)
    {
    }

    /// <summary>
    /// The handle's first 4-byte word holds a GCHandle value. Freeing it and then writing 0 there
    /// means a later Free or Get on the same handle reads zero, and converting a zero IntPtr to
    /// GCHandle throws InvalidOperationException instead of reaching a released slot.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeOperationalDataHandle(OperationalDataHandle* handle)
    {
        // The word is read as a signed int and widened into an IntPtr, so the stored handle value
        // must fit in 32 bits for the round trip to give back the same GCHandle.
        IntPtr intPtr = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Reads the same word as FreeOperationalDataHandle but leaves it in place, so the handle stays
    /// usable. If the target is not an IOperationalData the cast throws InvalidCastException.
    /// </summary>
    internal static unsafe IOperationalData GetOperationalData(OperationalDataHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (IOperationalData)gCHandle.Target;
    }

    /// <summary>
    /// Releases the wrapper handle stored in the model handle's first word and zeroes that word, so
    /// it must run once per allocation; a second call reads 0 and throws when the zero is converted
    /// to a GCHandle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeOperationalDataModelHandle(OperationalDataModelHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// The cast to OperationalDataModelWrapper throws InvalidCastException if the handle refers to
    /// an object of another type; the handle word itself is not changed.
    /// </summary>
    internal static unsafe OperationalDataModelWrapper GetOperationalDataModelWrapper(OperationalDataModelHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (OperationalDataModelWrapper)gCHandle.Target;
    }

    internal static unsafe IModelWrapper CreateOperationalDataModelWrapper(Product2.usr.OperationalDataPresenter* presenter)
    {
        return new OperationalDataModelWrapper();
    }

    internal static unsafe void HandleSpaDiagnosticFailure(Product2.usr.SPAModel* model, Std.bp* requests, Diagnostics2.IDiagnosticCommandException* exception)
    {
    }

    /// <summary>
    /// Free runs before the word is zeroed, so if Free throws, the word keeps its old value and is
    /// not cleared.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeSpaModelHandle(SpaModelHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Looks the wrapper up through the GCHandle in the first word without freeing it; the wrapper
    /// stays reachable through this handle only until FreeSpaModelHandle runs.
    /// </summary>
    internal static unsafe SPAModelWrapper GetSpaModelWrapper(SpaModelHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (SPAModelWrapper)gCHandle.Target;
    }

    /// <summary>
    /// Forwards a range insert to InsertForwardRange. The default forward_iterator_tag selects the multi-pass
    /// overload, which may walk First..Last more than once.
    /// </summary>
    internal static unsafe void AssignRange(Std.NativeRecord* self, Std.NativeRecord.fa _Where, Std.NativeRecord.fa _First, Std.NativeRecord.fa _Last)
    {
        Std.forward_iterator_tag _Category = default(Std.forward_iterator_tag);
        InsertForwardRange(self, _Where, _First, _Last, _Category);
    }

    internal static unsafe IModelWrapper CreateSpaModelWrapper(Product2.usr.SPAPresenter* presenter)
    {
        return new SPAModelWrapper();
    }

    /// <summary>
    /// The result is true when the node pointers at offset 4 differ and false when they match.
    /// Before that, both iterators must have the same nonzero first word, otherwise
    /// _invalid_parameter_noinfo is called.
    /// </summary>
    internal static unsafe bool IsEqualOeIterator(Std.od.oe* self, Std.od.oe* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        // Example: iterators with first words 0x500 and 0x500 and node words 0x600 and 0x640 pass
        // the check and return true; node words 0x600 and 0x600 return false.
        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    /// <summary>
    /// Same first-word check and inequality result as IsEqualOeIterator, for another iterator
    /// layout with the first word and node word at the same offsets.
    /// </summary>
    internal static unsafe bool IsEqualObIterator(Std.oa.ob* self, Std.oa.ob* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe void ResetFunctionalNavigator(Product2.usr.FunctionalNavigatorModel* model)
    {
        jso(model);
        jse(model);
    }

    /// <summary>
    /// Builds an iterator from the container's first word and the node pointer at container offset
    /// 24, which is the same node GetHeadLinkOj and GetRootLinkOj read from; the IsEqual methods
    /// then compare it through its offset 0 and offset 4 words.
    /// </summary>
    internal static unsafe Std.oj.iterator* CreateBeginIteratorOj(Std.oj* self, Std.oj.iterator* iterator)
    {
        *(int*)((IntPtr)iterator + 4) = *(int*)((IntPtr)self + 24);
        *(int*)iterator = *(int*)self;
        return iterator;
    }

    internal static unsafe Std.ol.iterator* CreateBeginIteratorOl(Std.ol* self, Std.ol.iterator* iterator)
    {
        *(int*)((IntPtr)iterator + 4) = *(int*)((IntPtr)self + 24);
        *(int*)iterator = *(int*)self;
        return iterator;
    }

    internal static unsafe Std.om.iterator* CreateBeginIteratorOm(Std.om* self, Std.om.iterator* iterator)
    {
        *(int*)((IntPtr)iterator + 4) = *(int*)((IntPtr)self + 24);
        *(int*)iterator = *(int*)self;
        return iterator;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeFunctionalNavigatorHandle(FunctionalNavigatorHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)handle = 0;
    }

    internal static unsafe FunctionalNavigatorModelWrapper GetFunctionalNavigatorWrapper(FunctionalNavigatorHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (FunctionalNavigatorModelWrapper)gCHandle.Target;
    }

    /// <summary>
    /// Clears the two 4-byte words at offsets 0 and 4 and returns the same pointer, so a caller can
    /// zero a pair in place and pass it straight on.
    /// </summary>
    internal static unsafe Std.bp.bq* ZeroPairFields(Std.bp.bq* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Also returns true when the node words at offset 4 differ, after the shared first-word check.
    /// </summary>
    internal static unsafe bool IsEqualOpIterator(Std.oo.op* self, Std.oo.op* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe bool IsEqualPeIterator(Std.pd.pe* self, Std.pd.pe* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    /// <summary>
    /// The const iterator uses the same layout: the first word is checked for nonzero and equal,
    /// and the node word at offset 4 is compared for inequality.
    /// </summary>
    internal static unsafe bool IsEqualConstOjIterator(Std.oj.const_iterator* self, Std.oj.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe bool IsEqualConstOlIterator(Std.ol.const_iterator* self, Std.ol.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe bool IsEqualConstOmIterator(Std.om.const_iterator* self, Std.om.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    /// <summary>
    /// Deletes the block whose address is held in the first word and leaves that word unchanged, so
    /// callers must release once and not read through it again.
    /// </summary>
    internal static unsafe void ReleasePjStorage(Std.pj* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Runs DestroyAnsiString on the value stored at the start of the object, treated as a NativeDiagnosticCode.
    /// Its memory is not freed here.
    /// </summary>
    internal static unsafe void DestroyFirstValue(Std.pf* self)
    {
        DestroyAnsiString((Std.NativeDiagnosticCode*)self);
    }

    internal static unsafe void ReleasePkStorage(Std.pk* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// The pg value starts at the object's own address, matching how DestroyTreeOl and
    /// DestroyNodeValueQv take a pg at node offset 12 and pass it to DestroyAnsiString.
    /// </summary>
    internal static unsafe void DestroySecondValue(Std.pg* self)
    {
        DestroyAnsiString((Std.NativeDiagnosticCode*)self);
    }

    internal static unsafe void ReleasePlStorage(Std.pl* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void DestroyThirdValue(Std.ph* self)
    {
        DestroyAnsiString((Std.NativeDiagnosticCode*)self);
    }

    internal static unsafe void ReleasePmStorage(Std.pm* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleasePsStorage(Std.ps* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleasePyStorage(Std.py* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseQeStorage(Std.qe* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseQfStorage(Std.qf* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe void ReleaseQgStorage(Std.qg* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Node values start at offset 12, after the 4-byte link words at offsets 0, 4 and 8; for a
    /// node at 0x2000 the value pointer is 0x200C.
    /// </summary>
    internal static unsafe Std.NativeDiagnosticCode* GetNodeValueQi(Std.qi._Node* _Pnode)
    {
        return (Std.NativeDiagnosticCode*)((IntPtr)_Pnode + 12);
    }

    internal static unsafe Std.NativeDiagnosticCode* GetNodeValueQj(Std.qj._Node* _Pnode)
    {
        return (Std.NativeDiagnosticCode*)((IntPtr)_Pnode + 12);
    }

    /// <summary>
    /// Frees a whole subtree starting at _Rootnode. For each node it recurses into the node linked
    /// at offset 8, then follows the link at offset 0 in a loop, so recursion deepens only along
    /// offset 8 links. A node whose flag byte at offset 45 is nonzero ends the walk and is never
    /// freed here.
    /// </summary>
    internal static unsafe void DestroyTreeOl(Std.ol* self, Std.qj._Node* _Rootnode)
    {
        Std.qj._Node* next = _Rootnode;
        // If the starting node's flag byte is already set, the call does nothing.
        if (*(sbyte*)((IntPtr)_Rootnode + 45) == 0)
        {
            do
            {
                DestroyTreeOl(self, (Std.qj._Node*)(*(int*)((long)next + 8L)));
                // The offset 0 link must be read before delete, because the node's memory is gone
                // once delete(_Rootnode) returns.
                next = (Std.qj._Node*)(*(int*)next);
                Std.pg* val = (Std.pg*)((IntPtr)_Rootnode + 12);
                // The value is destroyed while the node is still allocated; swapping these two
                // calls would run DestroyAnsiString on freed memory.
                DestroyAnsiString((Std.NativeDiagnosticCode*)val);
                delete(_Rootnode);
                // Example: when A links through offset 0 to B, and B to a node E whose flag is
                // set, the loop frees A's offset 8 subtree, then A, then B's subtree, then B, and
                // stops at E without touching it.
                _Rootnode = next;
            } while (*(sbyte*)((IntPtr)next + 45) == 0);
        }
    }

    /// <summary>
    /// Reads the node pointer at container offset 24 and returns the address of that node's offset
    /// 8 word, a slot the caller can read or overwrite. If offset 24 holds 0x3000 the result is
    /// 0x3008, while GetHeadLinkOl returns 0x3004 from the same node.
    /// </summary>
    internal static unsafe Std.qj._Node** GetRootLinkOl(Std.ol* self)
    {
        return (Std.qj._Node**)(*(int*)((IntPtr)self + 24) + 8);
    }

    internal static unsafe Std.qj._Node** GetHeadLinkOl(Std.ol* self)
    {
        return (Std.qj._Node**)(*(int*)((IntPtr)self + 24) + 4);
    }

    internal static unsafe Std.NativeDiagnosticCode* GetNodeValueQk(Std.qk._Node* _Pnode)
    {
        return (Std.NativeDiagnosticCode*)((IntPtr)_Pnode + 12);
    }

    internal static unsafe Std.ps* AllocateAuxOwnerPs(Std.ps* self, Std.NativeValueOne* _Al)
    {
        void* memory = @new(4u);
        Std._Aux_cont* pvAux;
        Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)self;
                pvAux = (Std._Aux_cont*)memory;
                constructed = true;
            }
            else
            {
                pvAux = null;
                constructed = true;
            }
        }
        finally
        {
            // Both branches set constructed, so delete runs only if the write above throws; the
            // block address is stored into self only after the try/finally completes.
            if (!constructed)
            {
                delete(auxBlock, memory);
            }
        }

        *(int*)self = (int)pvAux;
        return self;
    }

    /// <summary>
    /// Frees only the node's memory and does not destroy its value. Callers that own a value must
    /// first run the matching DestroyNodeValue method, which is the order DestroyTreeOl follows
    /// inline.
    /// </summary>
    internal static unsafe void DeallocateNodeQn(Std.qn* self, Std.ql._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Same back-linked 4-byte block setup as AllocateAuxOwnerPs, with the address stored in self's
    /// first word.
    /// </summary>
    internal static unsafe Std.py* AllocateAuxOwnerPy(Std.py* self, Std.NativeValueTwo* _Al)
    {
        void* memory = @new(4u);
        Std._Aux_cont* pvAux;
        Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)self;
                pvAux = (Std._Aux_cont*)memory;
                constructed = true;
            }
            else
            {
                pvAux = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(auxBlock, memory);
            }
        }

        *(int*)self = (int)pvAux;
        return self;
    }

    internal static unsafe void DeallocateNodeOg(Std.qo* self, Std.og._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe Std.qe* AllocateAuxOwnerQe(Std.qe* self, Std.NativeValueThree* _Al)
    {
        void* memory = @new(4u);
        Std._Aux_cont* pvAux;
        Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)self;
                pvAux = (Std._Aux_cont*)memory;
                constructed = true;
            }
            else
            {
                pvAux = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(auxBlock, memory);
            }
        }

        *(int*)self = (int)pvAux;
        return self;
    }

    /// <summary>
    /// Unlike IsEqualOeIterator and the other comparers without Fast in their names, this returns
    /// true when the node words at offset 4 are equal; the first-word check is the same.
    /// </summary>
    internal static unsafe bool IsEqualOjIteratorFast(Std.oj.const_iterator* self, Std.oj.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) == *(int*)((IntPtr)_Right + 4);
    }

    /// <summary>
    /// Returns the node pointer held at offset 4 of the iterator, the same word the IsEqual methods
    /// compare.
    /// </summary>
    internal static unsafe Std.qi._Node* GetNodeOjIterator(Std.oj.const_iterator* self)
    {
        return (Std.qi._Node*)(*(int*)((IntPtr)self + 4));
    }

    internal static unsafe bool IsEqualConstOlFast(Std.ol.const_iterator* self, Std.ol.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) == *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe Std.qj._Node* GetNodeOlConstIterator(Std.ol.const_iterator* self)
    {
        return (Std.qj._Node*)(*(int*)((IntPtr)self + 4));
    }

    internal static unsafe bool IsEqualConstOmFast(Std.om.const_iterator* self, Std.om.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) == *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe Std.qk._Node* GetNodeOmConstIterator(Std.om.const_iterator* self)
    {
        return (Std.qk._Node*)(*(int*)((IntPtr)self + 4));
    }

    /// <summary>
    /// The flag byte sits at offset 41 in this node layout, and DestroyTreeDg stops at a node whose
    /// byte here is nonzero; GetNodeFlagDgAlt reads the byte just before it at offset 40.
    /// </summary>
    internal static unsafe sbyte* GetNodeFlagDg(Std.dg._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 41);
    }

    /// <summary>
    /// Reinterprets the node as a pointer to its own first word, the offset 0 link that
    /// DestroyTreeDg follows in its loop.
    /// </summary>
    internal static unsafe Std.dg._Node** CastToDgNode(Std.dg._Node* _Pnode)
    {
        return (Std.dg._Node**)_Pnode;
    }

    internal static unsafe Std.dg._Node** GetDgNodeRightLink(Std.dg._Node* _Pnode)
    {
        return (Std.dg._Node**)((IntPtr)_Pnode + 8);
    }

    internal static unsafe Std.dg._Node** GetHeadLinkBs(Std.bs* self)
    {
        return (Std.dg._Node**)(*(int*)((IntPtr)self + 24) + 4);
    }

    internal static unsafe bool IsEqualBsConstFast(Std.bs.const_iterator* self, Std.bs.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) == *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe Std.qh._Node** CastToQhNode(Std.qh._Node* _Pnode)
    {
        return (Std.qh._Node**)_Pnode;
    }

    internal static unsafe Std.qh._Node** GetQhNodeLeftLink(Std.qh._Node* _Pnode)
    {
        return (Std.qh._Node**)((IntPtr)_Pnode + 4);
    }

    internal static unsafe Std.qh._Node** GetQhNodeRightLink(Std.qh._Node* _Pnode)
    {
        return (Std.qh._Node**)((IntPtr)_Pnode + 8);
    }

    internal static unsafe Std.os.iterator* CreateBeginIteratorOs(Std.os* self, Std.os.iterator* iterator)
    {
        *(int*)((IntPtr)iterator + 4) = *(int*)((IntPtr)self + 24);
        *(int*)iterator = *(int*)self;
        return iterator;
    }

    internal static unsafe void DeallocateNodeQh(Std.qr* self, Std.qh._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns the same offset 45 byte that DestroyTreeQi tests; the node value from offset 12 runs
    /// 32 bytes up to offset 44, where GetNodeFlagQiAlt points.
    /// </summary>
    internal static unsafe sbyte* GetNodeFlagQi(Std.qi._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 45);
    }

    internal static unsafe Std.qi._Node** CastToQiNode(Std.qi._Node* _Pnode)
    {
        return (Std.qi._Node**)_Pnode;
    }

    internal static unsafe Std.qi._Node** GetQiNodeLeftLink(Std.qi._Node* _Pnode)
    {
        return (Std.qi._Node**)((IntPtr)_Pnode + 4);
    }

    internal static unsafe Std.qi._Node** GetQiNodeRightLink(Std.qi._Node* _Pnode)
    {
        return (Std.qi._Node**)((IntPtr)_Pnode + 8);
    }

    /// <summary>
    /// Reads the node pointer at container offset 24 and returns the address of that node's offset
    /// 8 word, the same base GetHeadLinkOj uses with offset 4.
    /// </summary>
    internal static unsafe Std.qi._Node** GetRootLinkOj(Std.oj* self)
    {
        return (Std.qi._Node**)(*(int*)((IntPtr)self + 24) + 8);
    }

    internal static unsafe Std.NativeDiagnosticCode* CastToNativeValuePf(Std.pf* _Val)
    {
        return (Std.NativeDiagnosticCode*)_Val;
    }

    internal static unsafe void DeallocateNodeQi(Std.qt* self, Std.qi._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe sbyte* GetNodeFlagQj(Std.qj._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 45);
    }

    internal static unsafe Std.qj._Node** CastToQjNode(Std.qj._Node* _Pnode)
    {
        return (Std.qj._Node**)_Pnode;
    }

    internal static unsafe Std.qj._Node** GetQjNodeLeftLink(Std.qj._Node* _Pnode)
    {
        return (Std.qj._Node**)((IntPtr)_Pnode + 4);
    }

    internal static unsafe Std.qj._Node** GetQjNodeRightLink(Std.qj._Node* _Pnode)
    {
        return (Std.qj._Node**)((IntPtr)_Pnode + 8);
    }

    internal static unsafe Std.NativeDiagnosticCode* CastToNativeValuePg(Std.pg* _Val)
    {
        return (Std.NativeDiagnosticCode*)_Val;
    }

    internal static unsafe void DeallocateNodeQj(Std.qv* self, Std.qj._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Destroys only the value at offset 12 and keeps the node allocated; calling DeallocateNodeQj
    /// afterwards, in that order, fully releases one node.
    /// </summary>
    internal static unsafe void DestroyNodeValueQv(Std.qv* self, Std.qj._Node* _Ptr)
    {
        Std.pg* val = (Std.pg*)((IntPtr)_Ptr + 12);
        DestroyAnsiString((Std.NativeDiagnosticCode*)val);
    }

    internal static unsafe sbyte* GetNodeFlagQk(Std.qk._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 45);
    }

    internal static unsafe Std.qk._Node** CastToQkNode(Std.qk._Node* _Pnode)
    {
        return (Std.qk._Node**)_Pnode;
    }

    internal static unsafe Std.qk._Node** GetQkNodeLeftLink(Std.qk._Node* _Pnode)
    {
        return (Std.qk._Node**)((IntPtr)_Pnode + 4);
    }

    internal static unsafe Std.qk._Node** GetQkNodeRightLink(Std.qk._Node* _Pnode)
    {
        return (Std.qk._Node**)((IntPtr)_Pnode + 8);
    }

    internal static unsafe Std.qk._Node** GetRootLinkOm(Std.om* self)
    {
        return (Std.qk._Node**)(*(int*)((IntPtr)self + 24) + 8);
    }

    internal static unsafe Std.NativeDiagnosticCode* CastToNativeValuePh(Std.ph* _Val)
    {
        return (Std.NativeDiagnosticCode*)_Val;
    }

    internal static unsafe void DeallocateNodeQk(Std.qx* self, Std.qk._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateNodeOh(Std.qy* self, Std.oh._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateNodeQm(Std.qz* self, Std.qm._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Hands the iterator to jzj and returns the same pointer, so the caller's iterator is changed
    /// in place and not copied.
    /// </summary>
    internal static unsafe Std.oj.const_iterator* AdvanceOjIterator(Std.oj.const_iterator* self)
    {
        jzj(self);
        return self;
    }

    /// <summary>
    /// Calls jzi, not jzj, on the same iterator type, so this method and AdvanceOjIterator are not
    /// interchangeable.
    /// </summary>
    internal static unsafe Std.oj.const_iterator* AdvanceOjConstIterator(Std.oj.const_iterator* self)
    {
        jzi(self);
        return self;
    }

    internal static unsafe Std.ol.const_iterator* AdvanceOlConstIterator(Std.ol.const_iterator* self)
    {
        jzl(self);
        return self;
    }

    internal static unsafe Std.ol.const_iterator* AdvanceOlIterator(Std.ol.const_iterator* self)
    {
        jzk(self);
        return self;
    }

    internal static unsafe Std.om.const_iterator* AdvanceOmConstIterator(Std.om.const_iterator* self)
    {
        jzn(self);
        return self;
    }

    internal static unsafe Std.om.const_iterator* AdvanceOmIterator(Std.om.const_iterator* self)
    {
        jzm(self);
        return self;
    }

    /// <summary>
    /// Offset 40 is one byte before the offset 41 flag that DestroyTreeDg tests.
    /// </summary>
    internal static unsafe sbyte* GetNodeFlagDgAlt(Std.dg._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 40);
    }

    internal static unsafe Std.dg._Node** GetDgNodeLeftLink(Std.dg._Node* _Pnode)
    {
        return (Std.dg._Node**)((IntPtr)_Pnode + 4);
    }

    internal static unsafe void DeallocateNodeDg(Std.ra* self, Std.dg._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// This node layout keeps its flag bytes at offsets 68 and 69, further out than the 44 and 45
    /// used by the qi, qj and qk layouts.
    /// </summary>
    internal static unsafe sbyte* GetNodeFlagQhAlt(Std.qh._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 69);
    }

    internal static unsafe Std.qh._Node** GetRootLinkOs(Std.os* self)
    {
        return (Std.qh._Node**)(*(int*)((IntPtr)self + 24) + 8);
    }

    internal static unsafe Std.qh._Node** GetHeadLinkOs(Std.os* self)
    {
        return (Std.qh._Node**)(*(int*)((IntPtr)self + 24) + 4);
    }

    internal static unsafe sbyte* GetNodeFlagQiAlt(Std.qi._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 44);
    }

    internal static unsafe Std.qi._Node** GetHeadLinkOj(Std.oj* self)
    {
        return (Std.qi._Node**)(*(int*)((IntPtr)self + 24) + 4);
    }

    internal static unsafe sbyte* GetNodeFlagQjAlt(Std.qj._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 44);
    }

    internal static unsafe sbyte* GetNodeFlagQkAlt(Std.qk._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 44);
    }

    internal static unsafe Std.qk._Node** GetHeadLinkOm(Std.om* self)
    {
        return (Std.qk._Node**)(*(int*)((IntPtr)self + 24) + 4);
    }

    internal static unsafe sbyte* GetNodeFlagQp(Std.qp._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 45);
    }

    internal static unsafe Std.qp._Node** CastToQpNode(Std.qp._Node* _Pnode)
    {
        return (Std.qp._Node**)_Pnode;
    }

    internal static unsafe Std.qp._Node** GetQpNodeRightLink(Std.qp._Node* _Pnode)
    {
        return (Std.qp._Node**)((IntPtr)_Pnode + 8);
    }

    internal static unsafe Std.qp._Node** GetHeadLinkOy(Std.oy* self)
    {
        return (Std.qp._Node**)(*(int*)((IntPtr)self + 24) + 4);
    }

    internal static unsafe bool IsEqualBsConstIterator(Std.bs.const_iterator* self, Std.bs.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe bool IsEqualOsConstFast(Std.os.const_iterator* self, Std.os.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) == *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe bool IsEqualOsConstIterator(Std.os.const_iterator* self, Std.os.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    internal static unsafe sbyte* GetNodeFlagQhAlt2(Std.qh._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)_Pnode + 68);
    }

    /// <summary>
    /// Same teardown as DestroyTreeOl for this node layout: it recurses through the offset 8 link,
    /// loops along the offset 0 link, destroys the pf value at offset 12 and then deletes the node,
    /// and stops at a node whose offset 45 byte is nonzero.
    /// </summary>
    internal static unsafe void DestroyTreeQi(Std.oj* self, Std.qi._Node* _Rootnode)
    {
        Std.qi._Node* next = _Rootnode;
        if (*(sbyte*)((IntPtr)_Rootnode + 45) == 0)
        {
            do
            {
                DestroyTreeQi(self, (Std.qi._Node*)(*(int*)((long)next + 8L)));
                next = (Std.qi._Node*)(*(int*)next);
                Std.pf* val = (Std.pf*)((IntPtr)_Rootnode + 12);
                DestroyAnsiString((Std.NativeDiagnosticCode*)val);
                delete(_Rootnode);
                _Rootnode = next;
            } while (*(sbyte*)((IntPtr)next + 45) == 0);
        }
    }

    /// <summary>
    /// Leaves the node allocated, so DeallocateNodeQi must free the memory afterwards.
    /// </summary>
    internal static unsafe void DestroyNodeValueQt(Std.qt* self, Std.qi._Node* _Ptr)
    {
        Std.pf* val = (Std.pf*)((IntPtr)_Ptr + 12);
        DestroyAnsiString((Std.NativeDiagnosticCode*)val);
    }

    /// <summary>
    /// Follows the same order as DestroyTreeQi with a ph value at offset 12: it reads the next
    /// link, then destroys the value, then deletes the node.
    /// </summary>
    internal static unsafe void DestroyTreeQk(Std.om* self, Std.qk._Node* _Rootnode)
    {
        Std.qk._Node* next = _Rootnode;
        if (*(sbyte*)((IntPtr)_Rootnode + 45) == 0)
        {
            do
            {
                DestroyTreeQk(self, (Std.qk._Node*)(*(int*)((long)next + 8L)));
                next = (Std.qk._Node*)(*(int*)next);
                Std.ph* val = (Std.ph*)((IntPtr)_Rootnode + 12);
                DestroyAnsiString((Std.NativeDiagnosticCode*)val);
                delete(_Rootnode);
                _Rootnode = next;
            } while (*(sbyte*)((IntPtr)next + 45) == 0);
        }
    }

    internal static unsafe void DestroyNodeValueQx(Std.qx* self, Std.qk._Node* _Ptr)
    {
        Std.ph* val = (Std.ph*)((IntPtr)_Ptr + 12);
        DestroyAnsiString((Std.NativeDiagnosticCode*)val);
    }

    internal static unsafe Std.qp._Node** GetQpLeftLink(Std.qp._Node* _Pnode)
    {
        return (Std.qp._Node**)((IntPtr)_Pnode + 4);
    }

    /// <summary>
    /// The stop flag is at offset 41 here instead of 45, but the order is unchanged: the offset 0
    /// link is read before the value at offset 12 is destroyed and the node deleted.
    /// </summary>
    internal static unsafe void DestroyTreeDg(Std.bs* self, Std.dg._Node* _Rootnode)
    {
        Std.dg._Node* next = _Rootnode;
        if (*(sbyte*)((IntPtr)_Rootnode + 41) == 0)
        {
            do
            {
                DestroyTreeDg(self, (Std.dg._Node*)(*(int*)((long)next + 8L)));
                next = (Std.dg._Node*)(*(int*)next);
                DestroyAnsiString((Std.NativeDiagnosticCode*)((IntPtr)_Rootnode + 12));
                delete(_Rootnode);
                _Rootnode = next;
            } while (*(sbyte*)((IntPtr)next + 41) == 0);
        }
    }

    internal static unsafe void DestroyNodeValueRa(Std.ra* self, Std.dg._Node* _Ptr)
    {
        DestroyAnsiString((Std.NativeDiagnosticCode*)((IntPtr)_Ptr + 12));
    }

    /// <summary>
    /// Passes the iterator to kav and returns the same pointer.
    /// </summary>
    internal static unsafe Std.os.const_iterator* AdvanceOsConstIterator(Std.os.const_iterator* self)
    {
        kav(self);
        return self;
    }

    internal static unsafe Std.qh._Node* GetNodeOsIteratorLink(Std.os.const_iterator* self)
    {
        return (Std.qh._Node*)(*(int*)((IntPtr)self + 4));
    }

    /// <summary>
    /// The default forward_iterator_tag selects InsertForwardRange's multi-pass range insert.
    /// </summary>
    internal static unsafe void AssignRangeOo(Std.oo* self, Std.oo.op _Where, Std.oo.op _First, Std.oo.op _Last)
    {
        Std.forward_iterator_tag _Category = default(Std.forward_iterator_tag);
        InsertForwardRange(self, _Where, _First, _Last, _Category);
    }

    /// <summary>
    /// Passes the three iterators by value into InsertForwardRange with a default
    /// forward_iterator_tag, the same dispatch as AssignRangeOo.
    /// </summary>
    internal static unsafe void AssignRangeOa(Std.oa* self, Std.oa.ob _Where, Std.oa.ob _First, Std.oa.ob _Last)
    {
        Std.forward_iterator_tag _Category = default(Std.forward_iterator_tag);
        InsertForwardRange(self, _Where, _First, _Last, _Category);
    }

    internal static unsafe void AssignRangeOd(Std.od* self, Std.od.oe _Where, Std.od.oe _First, Std.od.oe _Last)
    {
        Std.forward_iterator_tag _Category = default(Std.forward_iterator_tag);
        InsertForwardRange(self, _Where, _First, _Last, _Category);
    }

    /// <summary>
    /// Returns a new wrapper on each call, which a native handle can later refer to through a
    /// GCHandle read by GetFunctionalNavigatorWrapper.
    /// </summary>
    internal static unsafe IModelWrapper CreateFunctionalNavigatorModelWrapper(Product2.usr.FunctionalNavigatorPresenter* presenter)
    {
        return new FunctionalNavigatorModelWrapper();
    }

    /// <summary>
    /// Like CreateBeginIteratorOj, the iterator gets the container's first word at offset 0 and the
    /// node pointer from container offset 24 at offset 4.
    /// </summary>
    internal static unsafe Std.rh.iterator* CreateBeginIteratorRh(Std.rh* self, Std.rh.iterator* iterator)
    {
        *(int*)((IntPtr)iterator + 4) = *(int*)((IntPtr)self + 24);
        *(int*)iterator = *(int*)self;
        return iterator;
    }

    /// <summary>
    /// Returns true when the node words at offset 4 differ, after the shared nonzero and equal
    /// first-word check.
    /// </summary>
    internal static unsafe bool IsEqualRhConstIterator(Std.rh.const_iterator* self, Std.rh.const_iterator* _Right)
    {
        uint owner = (uint)(*(int*)self);
        if (owner == 0 || owner != (uint)(*(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    /// <summary>
    /// The address in self's first word is deleted and left in place, so this must be called once
    /// per block.
    /// </summary>
    internal static unsafe void ReleaseRjStorage(Std.rj* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Calls kck on the iterator and returns the same pointer, so the change is made in place.
    /// </summary>
    internal static unsafe Std.rh.const_iterator* AdvanceRhConstIterator(Std.rh.const_iterator* self)
    {
        kck(self);
        return self;
    }
}
