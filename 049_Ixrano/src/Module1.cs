/*
 * Low-level helpers that read and write native container and node memory at fixed byte offsets, in
 * a layout where pointers and positions take 4 bytes. Vector-like containers keep begin, end and
 * capacity-end pointers at offsets 12, 16 and 20. The Allocate...Storage methods set these
 * pointers, the iterator builders read them, and the Free and Destroy methods release the block
 * and null all three. An iterator is an owner word at offset 0 and a position word at offset 4.
 * The Init...Container methods put the address of a 4-byte block, which holds the container's own
 * address, in the container's first word; iterator builders copy that word in as owner, and each
 * comparison method checks owners before positions. Other helpers reach tree-node links by offset,
 * free subtrees or single blocks, and build receiver models that are freed if construction throws.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using std;

internal partial class Module1
{
    /// <summary>
    /// Allocates a 4-byte block, stores the container's address in it, then writes the block's
    /// address into the container's first word and returns the container. If the allocation comes
    /// back null, that first word becomes null. The allocator argument plays no part in the result.
    /// </summary>
    internal unsafe static std.ju* InitJuContainer(std.ju* e, std.jp* _Al)
    {
        void* p = @new(4u);
        std._Aux_cont* r;
        std._Aux_cont* s = (std._Aux_cont*)p;
        bool t = false;
        try
        {
            if (p != null)
            {
                *(nint*)p = (nint)e;
                r = (std._Aux_cont*)p;
            }
            else
            {
                r = null;
            }

            t = true;
        }
        finally
        {
            // t becomes true right after the address is stored, so the block is freed here only
            // when a step in the try throws first; a null block sets t as well and is never passed
            // to delete.
            if (!t)
            {
                delete(s, p);
            }
        }

        *(nint*)e = (nint)r;
        return e;
    }

    /// <summary>
    /// Same setup as InitJuContainer, for the ka container.
    /// </summary>
    internal unsafe static std.ka* InitKaContainer(std.ka* e, std.jv* _Al)
    {
        void* p = @new(4u);
        std._Aux_cont* r;
        std._Aux_cont* s = (std._Aux_cont*)p;
        bool t = false;
        try
        {
            if (p != null)
            {
                *(nint*)p = (nint)e;
                r = (std._Aux_cont*)p;
            }
            else
            {
                r = null;
            }

            t = true;
        }
        finally
        {
            if (!t)
            {
                delete(s, p);
            }
        }

        *(nint*)e = (nint)r;
        return e;
    }

    /// <summary>
    /// Each iterator holds its owner word at offset 0 and its position at offset 4; only iterators
    /// of the same non-zero owner can be compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IwConstIteratorEquals(std.iw.const_iterator* e, std.iw.const_iterator* _Right)
    {
        uint owner = *(uint*)e;
        // A zero owner, or owners that differ, goes to _invalid_parameter_noinfo, and the
        // positions are compared afterwards all the same.
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        // Equality comes from the positions alone: two iterators of owner 0x500 that both point at
        // 0x1010 compare equal.
        return *(int*)((nint)e + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Same owner check and position comparison as IwConstIteratorEquals.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IvConstIteratorEquals(std.iv.const_iterator* e, std.iv.const_iterator* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Frees one node with delete; the count argument does not change what is freed.
    /// </summary>
    internal unsafe static void ReleaseKcNode(
        std.kl* e,
        std.kc._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    internal unsafe static void ReleaseKdNode(
        std.km* e,
        std.kd._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    /// <summary>
    /// In kh nodes the left link is at offset 0, the parent at 4, the right at 8 and the nil flag
    /// at 45.
    /// </summary>
    internal unsafe static sbyte* GetKhNodeIsNilFlag(std.kh._Node* _Pnode) => (sbyte*)((nint)_Pnode + 45);

    internal unsafe static std.kh._Node** GetKhNodeLeftLink(std.kh._Node* _Pnode) => (std.kh._Node**)_Pnode;

    internal unsafe static std.kh._Node** GetKhNodeParentLink(std.kh._Node* _Pnode) => (std.kh._Node**)((nint)_Pnode + 4);

    internal unsafe static std.kh._Node** GetKhNodeRightLink(std.kh._Node* _Pnode) => (std.kh._Node**)((nint)_Pnode + 8);

    /// <summary>
    /// ki nodes share the kh layout: links at 0, 4 and 8 and the nil flag at 45.
    /// </summary>
    internal unsafe static sbyte* GetKiNodeIsNilFlag(std.ki._Node* _Pnode) => (sbyte*)((nint)_Pnode + 45);

    internal unsafe static std.ki._Node** GetKiNodeLeftLink(std.ki._Node* _Pnode) => (std.ki._Node**)_Pnode;

    internal unsafe static std.ki._Node** GetKiNodeParentLink(std.ki._Node* _Pnode) => (std.ki._Node**)((nint)_Pnode + 4);

    internal unsafe static std.ki._Node** GetKiNodeRightLink(std.ki._Node* _Pnode) => (std.ki._Node**)((nint)_Pnode + 8);

    internal unsafe static void ReleaseKeNode(
        std.kn* e,
        std.ke._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    internal unsafe static void ReleaseKfNode(
        std.ko* e,
        std.kf._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Passes a default forward_iterator_tag, which picks the forward-iterator overload for
    /// inserting [_First, _Last) before _Where.
    /// </summary>
    internal unsafe static void InsertIgRange(
        std.ig* e,
        std.ig.ih _Where,
        std.ig.ih _First,
        std.ig.ih _Last
    )
    {
        std.forward_iterator_tag _Category = default(std.forward_iterator_tag);
        InsertIgForwardRange(e, _Where, _First, _Last, _Category);
    }

    /// <summary>
    /// Same dispatch as InsertIgRange, for HandlerState with its ik iterators.
    /// </summary>
    internal unsafe static void InsertIjRange(
        HandlerState* e,
        HandlerState.ik _Where,
        HandlerState.ik _First,
        HandlerState.ik _Last
    )
    {
        std.forward_iterator_tag _Category = default(std.forward_iterator_tag);
        InsertIjForwardRange(e, _Where, _First, _Last, _Category);
    }

    /// <summary>
    /// Allocates 164 bytes and constructs the model in place. If construction throws, constructed is
    /// still false and the raw block is freed without running a destructor. A null allocation yields
    /// a null receiver.
    /// </summary>
    internal unsafe static ufw.IReceiver* CreateFunctionAdjustReceiver(
        uf.usr.FunctionAdjustPresenter* e,
        Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
    {
        uf.usr.FunctionAdjustModel* memory = (uf.usr.FunctionAdjustModel*)@new(164u);
        bool constructed = false;
        uf.usr.FunctionAdjustModel* result;
        try
        {
            if (memory != null)
            {
                // The presenter is passed in as an IPresenter; if this call throws, constructed
                // stays false and the finally block frees the raw memory.
                uf.usr.FunctionAdjustModel* model = ConstructFunctionAdjustModel(memory, (ufw.IPresenter*)e, modelWrapper);
                constructed = true;
                result = model;
            }
            else
            {
                result = null;
                // A null allocation counts as done, so the finally block never calls delete on
                // null.
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(memory);
            }
        }

        return (ufw.IReceiver*)result;
    }

    /// <summary>
    /// Builds a new managed wrapper on each call.
    /// </summary>
    internal unsafe static Ixrano.Sdp.UserFramework.IModelWrapper CreateFunctionAdjustModelWrapper(
        uf.usr.FunctionAdjustPresenter* e)
    {
        return new Ixrano.Sdp.UserFunction.User.FunctionAdjustModelWrapper();
    }
    /// <summary>
    /// Always calls eid, then calls eie only when the int at offset 68 is positive; at 0 or below,
    /// only eid runs.
    /// </summary>
    internal unsafe static void ClearImmoLas2Model(uf.usr.ImmoLAS2Model* e)
    {
        eid(e);
        if (*(int*)((nint)e + 68) > 0)
        {
            eie(e);
        }
    }
    /// <summary>
    /// Treats the ld element as a StdBaseView and runs that type's destroyer on it.
    /// </summary>
    internal unsafe static void DestroyLdElement(std.ld* e)
    {
        DestroyStdBaseView((StdBaseView*)e);
    }

    /// <summary>
    /// Reads the 32-bit word at e as the IntPtr form of a GCHandle, frees that handle, then zeroes
    /// the word.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeGcHandle(lk* e)
    {
        IntPtr intPtr = new IntPtr(*(int*)e);
        // Converting a zero IntPtr to GCHandle throws InvalidOperationException, so the word must
        // hold a live handle when this runs.
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Free();
        *(int*)e = 0;
    }

    /// <summary>
    /// Same owner check as the const-iterator comparisons, but returns true when the positions
    /// differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool LmIteratorNotEquals(StepTable.lm* e, StepTable.lm* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }
    /// <summary>
    /// Frees the buffer whose pointer sits in the first word; the word itself is left as it was.
    /// </summary>
    internal unsafe static void ReleaseLuBuffer(std.lu* e)
    {
        delete(*(void**)e);
    }
    internal unsafe static void ReleaseLvBuffer(std.lv* e)
    {
        delete(*(void**)e);
    }
    internal unsafe static void ReleaseLwBuffer(std.lw* e)
    {
        delete(*(void**)e);
    }
    internal unsafe static void ReleaseMcBuffer(std.mc* e)
    {
        delete(*(void**)e);
    }

    /// <summary>
    /// Delegates the comparison of the two views to ian; the container argument is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EqualElements(std.gp* e, StdBaseView* _Left, StdBaseView* _Right)
    {
        return ian(_Left, _Right);
    }
    /// <summary>
    /// Calls eld first, then frees the pointer at offset 20 and clears it, so that slot never holds
    /// a freed address afterwards.
    /// </summary>
    internal unsafe static void ClearKuContainer(std.ku* e)
    {
        eld(e);
        delete(*(void**)((nint)e + 20));
        *(nint*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// Same setup as InitJuContainer, for the lu container.
    /// </summary>
    internal unsafe static std.lu* InitLuContainer(std.lu* e, std.lp* _Al)
    {
        void* p = @new(4u);
        std._Aux_cont* r;
        std._Aux_cont* s = (std._Aux_cont*)p;
        bool t = false;
        try
        {
            if (p != null)
            {
                *(nint*)p = (nint)e;
                r = (std._Aux_cont*)p;
            }
            else
            {
                r = null;
            }

            t = true;
        }
        finally
        {
            if (!t)
            {
                delete(s, p);
            }
        }

        *(nint*)e = (nint)r;
        return e;
    }
    /// <summary>
    /// In these nodes the colour byte is at offset 68 and the nil flag at 69, after a 64-byte
    /// region that starts at offset 4 and includes the parent and right links.
    /// </summary>
    internal unsafe static sbyte* GetMeNodeIsNilFlag(std.me._Node* _Pnode) => (sbyte*)((nint)_Pnode + 69);

    /// <summary>
    /// me nodes keep the left link at offset 0 and the right link at offset 8, as the kh and ki
    /// nodes do.
    /// </summary>
    internal unsafe static std.me._Node** GetMeNodeLeftLink(std.me._Node* _Pnode) => (std.me._Node**)_Pnode;

    internal unsafe static std.me._Node** GetMeNodeRightLink(std.me._Node* _Pnode) => (std.me._Node**)((nint)_Pnode + 8);

    /// <summary>
    /// The head node pointer lives at offset 24; offset 4 of the head is its parent link, the root.
    /// </summary>
    internal unsafe static std.me._Node** GetLaHeadNode(std.la* e) => (std.me._Node**)(*(nint*)((nint)e + 24) + 4);

    /// <summary>
    /// Owner check, then a position comparison, as in IwConstIteratorEquals.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool LaConstIteratorEquals(std.la.const_iterator* e, std.la.const_iterator* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// mf nodes use the me layout: nil flag at 69, left link at 0, right link at 8.
    /// </summary>
    internal unsafe static sbyte* GetMfNodeIsNilFlag(std.mf._Node* _Pnode) => (sbyte*)((nint)_Pnode + 69);

    internal unsafe static std.mf._Node** GetMfNodeLeftLink(std.mf._Node* _Pnode) => (std.mf._Node**)_Pnode;

    internal unsafe static std.mf._Node** GetMfNodeRightLink(std.mf._Node* _Pnode) => (std.mf._Node**)((nint)_Pnode + 8);

    /// <summary>
    /// Reads the head node pointer at offset 24 and returns the address of its offset-4 slot, as
    /// GetLaHeadNode does.
    /// </summary>
    internal unsafe static std.mf._Node** GetLbHeadNode(std.lb* e) => (std.mf._Node**)(*(nint*)((nint)e + 24) + 4);

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool LbConstIteratorEquals(std.lb.const_iterator* e, std.lb.const_iterator* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) == *(int*)((nint)_Right + 4);
    }
    /// <summary>
    /// Same order as ClearKuContainer: call elv, then free the offset-20 pointer and null it.
    /// </summary>
    internal unsafe static void ClearKxContainer(std.kx* e)
    {
        elv(e);
        delete(*(void**)((nint)e + 20));
        *(nint*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// Same setup as InitJuContainer, for the mc container.
    /// </summary>
    internal unsafe static std.mc* InitMcContainer(std.mc* e, std.lx* _Al)
    {
        void* p = @new(4u);
        std._Aux_cont* r;
        std._Aux_cont* s = (std._Aux_cont*)p;
        bool t = false;
        try
        {
            if (p != null)
            {
                *(nint*)p = (nint)e;
                r = (std._Aux_cont*)p;
            }
            else
            {
                r = null;
            }

            t = true;
        }
        finally
        {
            if (!t)
            {
                delete(s, p);
            }
        }

        *(nint*)e = (nint)r;
        return e;
    }

    internal unsafe static void ReleaseMdNode(
        std.mi* e,
        std.md._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    /// <summary>
    /// The colour byte sits at offset 68, one byte before the nil flag.
    /// </summary>
    internal unsafe static sbyte* GetMeNodeColorFlag(std.me._Node* _Pnode) => (sbyte*)((nint)_Pnode + 68);

    internal unsafe static std.me._Node** GetMeNodeParentLink(std.me._Node* _Pnode) => (std.me._Node**)((nint)_Pnode + 4);

    internal unsafe static void ReleaseMeNode(
        std.mj* e,
        std.me._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Colour byte at 68 and parent link at offset 4, as in me nodes.
    /// </summary>
    internal unsafe static sbyte* GetMfNodeColorFlag(std.mf._Node* _Pnode) => (sbyte*)((nint)_Pnode + 68);

    internal unsafe static std.mf._Node** GetMfNodeParentLink(std.mf._Node* _Pnode) => (std.mf._Node**)((nint)_Pnode + 4);

    internal unsafe static void ReleaseMfNode(
        std.mk* e,
        std.mf._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    internal unsafe static void ReleaseMgNode(
        std.ml* e,
        std.mg._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Copy-constructs one la value in place at _Ptr from _Val. A null _Ptr returns at once with
    /// nothing built.
    /// </summary>
    internal unsafe static void UninitCopyLcRange(
        std.lp* e,
        std.lc* _Ptr,
        std.lc* _Val
    )
    {
        void* memory = _Ptr;
        std.lc* element = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }

            // If this copy throws, constructed stays false; the finally block then passes the
            // storage to delete and the exception continues up.
            CopyConstructLa((std.la*)_Ptr, (std.la*)_Val);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(element, memory);
            }
        }
    }

    /// <summary>
    /// Same in-place copy pattern as UninitCopyLcRange, using CopyConstructLb.
    /// </summary>
    internal unsafe static void UninitCopyLgRange(
        std.lx* e,
        std.lg* _Ptr,
        std.lg* _Val
    )
    {
        void* memory = _Ptr;
        std.lg* element = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }

            CopyConstructLb((std.lb*)_Ptr, (std.lb*)_Val);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(element, memory);
            }
        }
    }

    /// <summary>
    /// Frees a subtree whose nodes hold their left link at offset 0, parent at 4, right at 8 and the
    /// nil flag at 69. It recurses into each right child and walks the left chain in a loop, so
    /// recursion depth follows only right links. Nothing happens when the root passed in is the nil
    /// head.
    /// </summary>
    internal unsafe static void DestroyLbTree(std.lb* e, std.mf._Node* _Rootnode)
    {
        std.mf._Node* next = _Rootnode;
        // When the incoming root is the nil head, the whole loop is skipped.
        if (*(sbyte*)((nint)_Rootnode + 69) == 0)
        {
            do
            {
                // The right subtree is freed first by recursion, so only right links add depth.
                DestroyLbTree(e, *(std.mf._Node**)((nint)next + 8));
                // The left child is saved before this node is freed, because its link is read from
                // the node's own memory.
                next = *(std.mf._Node**)next;
                // The node's payload starts at offset 12, after the three links, and is destroyed
                // before the node's memory goes.
                DestroyLj((std.lj*)((nint)_Rootnode + 12));
                delete(_Rootnode);
                _Rootnode = next;
            } while (*(sbyte*)((nint)next + 69) == 0);
        }
    }

    /// <summary>
    /// Destroys only the payload at offset 12 of the node; the node's memory is not freed here.
    /// </summary>
    internal unsafe static void DestroyMkHead(std.mk* e, std.mf._Node* _Ptr)
    {
        DestroyLj((std.lj*)((nint)_Ptr + 12));
    }

    /// <summary>
    /// Forward-tag dispatch, as in InsertIgRange.
    /// </summary>
    internal unsafe static void InsertKuRange(
        std.ku* e,
        std.ku.kv _Where,
        std.ku.kv _First,
        std.ku.kv _Last
    )
    {
        std.forward_iterator_tag _Category = default(std.forward_iterator_tag);
        InsertKuForwardRange(e, _Where, _First, _Last, _Category);
    }

    internal unsafe static void InsertKxRange(
        std.kx* e,
        std.kx.ky _Where,
        std.kx.ky _First,
        std.kx.ky _Last
    )
    {
        std.forward_iterator_tag _Category = default(std.forward_iterator_tag);
        InsertKxForwardRange(e, _Where, _First, _Last, _Category);
    }

    /// <summary>
    /// Owner check, then returns true when the position words differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool KvIteratorNotEquals(std.ku.kv* e, std.ku.kv* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool KyIteratorNotEquals(std.kx.ky* e, std.kx.ky* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Same pattern as the function-adjust receiver, with a 56-byte model built by
    /// ConstructFunctionalDiagramModel.
    /// </summary>
    internal unsafe static ufw.IReceiver* CreateFunctionalDiagramReceiver(
        uf.usr.FunctionalDiagramPresenter* e,
        Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
    {
        uf.usr.FunctionalDiagramModel* memory = (uf.usr.FunctionalDiagramModel*)@new(56u);
        bool constructed = false;
        uf.usr.FunctionalDiagramModel* result;
        try
        {
            if (memory != null)
            {
                // The presenter is passed in as an IPresenter; if this call throws, the finally
                // block frees the 56 bytes.
                uf.usr.FunctionalDiagramModel* model = ConstructFunctionalDiagramModel(memory, (ufw.IPresenter*)e, modelWrapper);
                constructed = true;
                result = model;
            }
            else
            {
                result = null;
                // A null allocation counts as done, so delete is not called on null.
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(memory);
            }
        }

        return (ufw.IReceiver*)result;
    }

    /// <summary>
    /// Builds a new managed wrapper on each call.
    /// </summary>
    internal unsafe static Ixrano.Sdp.UserFramework.IModelWrapper CreateFunctionalDiagramModelWrapper(uf.usr.FunctionalDiagramPresenter* e)
    {
        return new Ixrano.Sdp.UserFunction.User.FunctionalDiagramModelWrapper();
    }

    /// <summary>
    /// Returns a pointer to the element at _Pos in a vector of 28-byte elements, with begin at
    /// offset 12 and end at offset 16.
    /// </summary>
    internal unsafe static StdBaseView* GetBxElementAt(TextVector* e, uint _Pos)
    {
        // The element count is (end - begin) / 28: begin 1000 and end 1084 give 3, so a _Pos of 3
        // or more is reported.
        if (_Pos >= (uint)((*(int*)((nint)e + 16) - *(int*)((nint)e + 12)) / 28))
        {
            _invalid_parameter_noinfo();
        }

        // The address is begin + _Pos * 28: _Pos 2 with begin 1000 gives 1056.
        return (StdBaseView*)((int)(_Pos * 28u) + *(nint*)((nint)e + 12));
    }

    /// <summary>
    /// Builds an owner/position pair in p: the handle's first word becomes the owner and its word
    /// at offset 20 becomes the position.
    /// </summary>
    internal unsafe static Handle.bu* CopyBpTo(Handle* e, Handle.bu* p)
    {
        *(int*)((nint)p + 4) = *(int*)((nint)e + 20);
        *(int*)p = *(int*)e;
        return p;
    }

    /// <summary>
    /// Zeroes both words; an iterator with owner 0 fails the owner check if it is compared.
    /// </summary>
    internal unsafe static Handle.bu* ResetBu(Handle.bu* e)
    {
        *(int*)e = 0;
        *(int*)((nint)e + 4) = 0;
        return e;
    }

    /// <summary>
    /// Owner check, then returns true when the positions differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BuIteratorNotEquals(Handle.bu* e, Handle.bu* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool MqIteratorNotEquals(std.mp.mq* e, std.mp.mq* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Zeroes the owner and position words, as ResetBu does.
    /// </summary>
    internal unsafe static std.my.mz* ResetMz(std.my.mz* e)
    {
        *(int*)e = 0;
        *(int*)((nint)e + 4) = 0;
        return e;
    }

    /// <summary>
    /// Owner check, then returns true when the positions differ; the next four comparisons work the
    /// same way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool MzIteratorNotEquals(std.my.mz* e, std.my.mz* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NbIteratorNotEquals(std.na.nb* e, std.na.nb* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NhIteratorNotEquals(std.ng.nh* e, std.ng.nh* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NdIteratorNotEquals(std.nc.nd* e, std.nc.nd* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool MxIteratorNotEquals(std.mw.mx* e, std.mw.mx* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NfIteratorNotEquals(std.ne.nf* e, std.ne.nf* _Right)
    {
        uint owner = *(uint*)e;
        if (owner == 0 || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Frees the buffer pointer held in the first word without clearing it.
    /// </summary>
    internal unsafe static void ReleaseNlBuffer(std.nl* e)
    {
        delete(*(void**)e);
    }

    internal unsafe static void ReleaseNpBuffer(std.np* e)
    {
        delete(*(void**)e);
    }

    internal unsafe static void ReleaseNyBuffer(std.ny* e)
    {
        delete(*(void**)e);
    }

    internal unsafe static void ReleaseNzBuffer(std.nz* e)
    {
        delete(*(void**)e);
    }

    internal unsafe static void ReleaseOaBuffer(std.oa* e)
    {
        delete(*(void**)e);
    }
    /// <summary>
    /// Builds the begin iterator in p: the owner is the vector's first word and the position is the
    /// begin pointer at offset 12.
    /// </summary>
    internal unsafe static std.mn* GetMscBeginIterator(MscInstanceVector* e, std.mn* p)
    {
        uf.usr.MscInstance** first = *(uf.usr.MscInstance***)((nint)e + 12);
        *(nint*)p = 0;
        // Begin above end (offset 16) is reported; p's owner was zeroed beforehand and is set only
        // after this check.
        if (first > *(uf.usr.MscInstance***)((nint)e + 16))
        {
            _invalid_parameter_noinfo();
        }

        *(nint*)p = *(nint*)e;
        *(nint*)((nint)p + 4) = (nint)first;
        return p;
    }

    /// <summary>
    /// Builds the end iterator in the same way, using the end pointer at offset 16 as its position.
    /// </summary>
    internal unsafe static std.mn* GetMscEndIterator(MscInstanceVector* e, std.mn* p)
    {
        uf.usr.MscInstance** last = *(uf.usr.MscInstance***)((nint)e + 16);
        *(nint*)p = 0;
        if (*(uf.usr.MscInstance***)((nint)e + 12) > last)
        {
            _invalid_parameter_noinfo();
        }

        *(nint*)p = *(nint*)e;
        *(nint*)((nint)p + 4) = (nint)last;
        return p;
    }

    /// <summary>
    /// Sets up storage for _Capacity 4-byte pointers. It returns false for zero capacity and true
    /// once the block is in place.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AllocateMscStorage(MscInstanceVector* e, uint _Capacity)
    {
        *(nint*)((nint)e + 12) = 0;
        *(nint*)((nint)e + 16) = 0;
        *(nint*)((nint)e + 20) = 0;
        // With zero capacity, all three pointers have already been nulled, so the vector is left
        // empty with no block.
        if (_Capacity == 0)
        {
            return false;
        }

        // A capacity above the fixed limit goes to the throw helper before anything is allocated.
        if (1073741823u < _Capacity)
        {
            ThrowMscInstanceVectorTooLong();
        }

        // The allocator sits at offset 8. Begin and end both start at the block, so the vector is
        // empty; capacity-end is block + capacity * 4, so capacity 10 at block 0x1000 gives
        // 0x1028.
        uf.usr.MscInstance** block = AllocateMscInstanceBlock((std.ni*)((nint)e + 8), _Capacity);
        *(nint*)((nint)e + 12) = (nint)block;
        *(nint*)((nint)e + 16) = (nint)block;
        *(nint*)((nint)e + 20) = (int)_Capacity * 4 + (nint)block;
        return true;
    }

    /// <summary>
    /// Frees the pointer block, if there is one, and nulls begin, end and capacity-end; the
    /// pointed-to objects are not touched.
    /// </summary>
    internal unsafe static void FreeMscStorage(MscInstanceVector* e)
    {
        void* block = *(void**)((nint)e + 12);
        if (block != null)
        {
            delete(block);
        }

        *(nint*)((nint)e + 12) = 0;
        *(nint*)((nint)e + 16) = 0;
        *(nint*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// Begin iterator for the IMscBase vector, built as in GetMscBeginIterator.
    /// </summary>
    internal unsafe static std.mo* GetMscBaseBeginIterator(MscBaseVector* e, std.mo* p)
    {
        uf.usr.IMscBase** first = *(uf.usr.IMscBase***)((nint)e + 12);
        *(nint*)p = 0;
        if (first > *(uf.usr.IMscBase***)((nint)e + 16))
        {
            _invalid_parameter_noinfo();
        }

        *(nint*)p = *(nint*)e;
        *(nint*)((nint)p + 4) = (nint)first;
        return p;
    }

    /// <summary>
    /// End iterator for the IMscBase vector, built as in GetMscEndIterator.
    /// </summary>
    internal unsafe static std.mo* GetMscBaseEndIterator(MscBaseVector* e, std.mo* p)
    {
        uf.usr.IMscBase** last = *(uf.usr.IMscBase***)((nint)e + 16);
        *(nint*)p = 0;
        if (*(uf.usr.IMscBase***)((nint)e + 12) > last)
        {
            _invalid_parameter_noinfo();
        }

        *(nint*)p = *(nint*)e;
        *(nint*)((nint)p + 4) = (nint)last;
        return p;
    }

    /// <summary>
    /// Same steps as AllocateMscStorage, using AllocateMscBaseBlock from the allocator at offset 8.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AllocateMscBaseStorage(MscBaseVector* e, uint _Capacity)
    {
        *(nint*)((nint)e + 12) = 0;
        *(nint*)((nint)e + 16) = 0;
        *(nint*)((nint)e + 20) = 0;
        if (_Capacity == 0)
        {
            return false;
        }

        if (1073741823u < _Capacity)
        {
            ThrowMscBaseVectorTooLong();
        }

        uf.usr.IMscBase** block = AllocateMscBaseBlock((std.nm*)((nint)e + 8), _Capacity);
        *(nint*)((nint)e + 12) = (nint)block;
        *(nint*)((nint)e + 16) = (nint)block;
        *(nint*)((nint)e + 20) = (int)_Capacity * 4 + (nint)block;
        return true;
    }

    /// <summary>
    /// Frees the block and nulls the three pointers, as FreeMscStorage does.
    /// </summary>
    internal unsafe static void FreeMscBaseStorage(MscBaseVector* e)
    {
        void* block = *(void**)((nint)e + 12);
        if (block != null)
        {
            delete(block);
        }

        *(nint*)((nint)e + 12) = 0;
        *(nint*)((nint)e + 16) = 0;
        *(nint*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// Sets up storage for 28-byte StdBaseView elements, with the same zero-capacity and limit
    /// handling as AllocateMscStorage.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AllocateBxStorage(TextVector* e, uint _Capacity)
    {
        *(nint*)((nint)e + 12) = 0;
        *(nint*)((nint)e + 16) = 0;
        *(nint*)((nint)e + 20) = 0;
        if (_Capacity == 0)
        {
            return false;
        }

        if (153391689u < _Capacity)
        {
            ThrowTextVectorTooLong();
        }

        // Capacity-end is block + capacity * 28: capacity 3 at block 0x2000 gives 0x2054.
        StdBaseView* block = AllocateTextBlock((std.nq*)((nint)e + 8), _Capacity);
        *(nint*)((nint)e + 12) = (nint)block;
        *(nint*)((nint)e + 16) = (nint)block;
        *(nint*)((nint)e + 20) = (int)_Capacity * 28 + (nint)block;
        return true;
    }

    /// <summary>
    /// Destroys each 28-byte element from begin to end, frees the block, then nulls all three
    /// pointers. With no block, it only nulls them.
    /// </summary>
    internal unsafe static void DestroyBxElements(TextVector* e)
    {
        uint first = *(uint*)((nint)e + 12);
        if (first != 0)
        {
            StdBaseView* last = *(StdBaseView**)((nint)e + 16);
            StdBaseView* element = (StdBaseView*)first;
            // An empty vector, where begin equals end, skips the destroy loop but still has its
            // block freed.
            if (element != last)
            {
                do
                {
                    DestroyStdBaseView(element);
                    element = (StdBaseView*)((nint)element + 28);
                } while (element != last);
            }

            delete(*(void**)((nint)e + 12));
        }

        *(nint*)((nint)e + 12) = 0;
        *(nint*)((nint)e + 16) = 0;
        *(nint*)((nint)e + 20) = 0;
    }

    internal unsafe static std.nz* InitNzContainer(std.nz* e, std.nq* _Al)
    {
        void* p = @new(4u);
        std._Aux_cont* r;
        std._Aux_cont* s = (std._Aux_cont*)p;
        bool t = false;
        try
        {
            if (p != null)
            {
                *(nint*)p = (nint)e;
                r = (std._Aux_cont*)p;
            }
            else
            {
                r = null;
            }

            t = true;
        }
        finally
        {
            if (!t)
            {
                delete(s, p);
            }
        }

        *(nint*)e = (nint)r;
        return e;
    }

    internal unsafe static void ReleaseNiBlock(
        std.ni* e,
        uf.usr.MscInstance** _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    internal unsafe static void ReleaseNmBlock(
        std.nm* e,
        uf.usr.IMscBase** _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Destroys each 28-byte element in [_First, _Last) without freeing any storage; an empty range
    /// does nothing.
    /// </summary>
    internal unsafe static void DestroyBxRange(TextVector* e, StdBaseView* _First, StdBaseView* _Last)
    {
        StdBaseView* element = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyStdBaseView(element);
                element = (StdBaseView*)((nint)element + 28);
            } while (element != _Last);
        }
    }

    internal unsafe static void ReleaseNqBlock(
        std.nq* e,
        StdBaseView* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    internal unsafe static void ReleaseBzNode(
        std.oj* e,
        std.bz._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    internal unsafe static void ReleaseObNode(
        std.ok* e,
        std.ob._Node* _Ptr,
        uint count
    )
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Copy-constructs one StdBaseView at _Ptr from _Val. A null _Ptr does nothing, and if the copy
    /// throws, the storage is passed to delete.
    /// </summary>
    internal unsafe static void ConstructNqElement(std.nq* e, StdBaseView* _Ptr, StdBaseView* _Val)
    {
        void* memory = _Ptr;
        StdBaseView* element = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }

            CopyConstructStdBaseView(_Ptr, _Val);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(element, memory);
            }
        }
    }

    /// <summary>
    /// Walks [_First, _Last) from the back and calls iap with each matching destination slot and
    /// its source element. It returns the first slot of the destination range, which ends at _Dest.
    /// </summary>
    internal unsafe static StdBaseView* MoveRangeBackward(StdBaseView* _First, StdBaseView* _Last, StdBaseView* _Dest)
    {
        // The destination start is _Dest minus the byte length of the range: first 100, last 184
        // and dest 300 give 3 elements and 216.
        StdBaseView* movedFirst = (StdBaseView*)((nint)_Dest - ((nint)_Last - (nint)_First) / 28 * 28);
        StdBaseView* source = _Last;
        if (_First != _Last)
        {
            // offset is _Dest - _Last, so offset + source is the matching destination; with the
            // numbers above, sources 156, 128 and 100 map to 272, 244 and 216.
            StdBaseView* offset = (StdBaseView*)((nint)_Dest - (nint)_Last);
            do
            {
                // Going from the back means that when the destination overlaps the source at
                // higher addresses, each source element is reached before its slot becomes a
                // destination.
                source = (StdBaseView*)((nint)source - 28);
                iap((StdBaseView*)((nint)offset + (nint)source), source);
            } while (source != _First);
        }

        return movedFirst;
    }

    internal unsafe static void DisposeMultiSequenceItem(uf.usr.MultiSequenceItem* e)
    {
    }

    internal unsafe static void DisposeAlternativeGroup(uf.usr.AlternativeGroup* e)
    {
    }

    internal unsafe static void ReleaseOuBuffer(std.ou* e)
    {
        delete(*(void**)e);
    }

    /// <summary>
    /// Stores the pointer held in *_Val into each of _Count 4-byte slots starting at _Ptr. It
    /// returns the slot just past the last one, and a count of 0 returns _Ptr.
    /// </summary>
    internal unsafe static uf.usr.AlternativeGroup.Alternative** FillAlternatives(
        AlternativeVectorAllocator* e,
        uf.usr.AlternativeGroup.Alternative** _Ptr,
        uint _Count,
        uf.usr.AlternativeGroup.Alternative** _Val
    )
    {
        uf.usr.AlternativeGroup.Alternative** slot = _Ptr;
        uint remaining = _Count;
        if (_Count > 0u)
        {
            do
            {
                *(nint*)slot = *(nint*)_Val;
                remaining--;
                slot = (uf.usr.AlternativeGroup.Alternative**)((nint)slot + 4);
            } while (remaining > 0);
        }

        // The end address is _Ptr + _Count * 4: count 3 at 0x2000 gives 0x200C.
        return (uf.usr.AlternativeGroup.Alternative**)((int)(_Count * 4u) + (nint)_Ptr);
    }
}
