/*
 * Raw-offset accessors and teardown helpers over native structures whose pointers are 4 bytes
 * wide, as the int reads of pointer words show. The structures are tree-shaped node maps, checked
 * iterators, auxiliary container proxies, and entity records such as status, function,
 * function-mode, request, timer and event objects. The tree erasers recurse down each right link,
 * loop along left links, and destroy the value at offset 12 before freeing each node. Iterators
 * pair a container proxy word with a node word. The begin helpers fill both words, and the
 * comparison helpers require both sides to share one non-null proxy before comparing nodes. The
 * class keeps no state of its own, so any change to a native layout must be mirrored in these
 * offsets.
 */
using System.Runtime.InteropServices;
using circ = ConditionFrameworkWrapper.Adapter.Circuit;
using ent = uf.ent;

internal unsafe partial class Module1 {
    /// <summary>
    /// Frees every node of the subtree rooted at _Rootnode, destroying each node's value first. A
    /// node whose byte at offset 45 is nonzero ends the walk, so passing that marker node does
    /// nothing. Recursion follows the right link at offset 8 while the loop follows the left link
    /// at offset 0, so stack depth grows with right-hand paths rather than with the total node
    /// count.
    /// </summary>
    internal static void EraseTreeNodes(std.rg* self, std.tg._Node* _Rootnode) {
        // next starts at the root, so the first loop test and the first right-side recursion both
        // act on the root itself.
        std.tg._Node* next; next = _Rootnode;
        if(*(sbyte*)((nint)_Rootnode + 45) == 0) {
            do {
                // The right subtree is released while this node still exists, because its link is
                // read from the node's memory.
                EraseTreeNodes(self, *(std.tg._Node**)((nint)next + 8));
                // The left link is saved now because the node is freed two steps later and its
                // memory can't be read afterwards.
                next = *(std.tg._Node**)next;
                // The value sits right after the three link words, at offset 12, and is destroyed
                // in place before the node's storage is released.
                std.sd* value; value = (std.sd*)((nint)_Rootnode + 12);
                DestroyStdBaseView((std.StdBaseView*)value);
                // delete releases only the node storage; the value's own cleanup happens only
                // through the call above.
                delete(_Rootnode);
                // The loop then tests the saved left child: a marker byte ends it, otherwise that
                // child is handled the same way. Example: root R with left child L whose left link
                // is the marker node. Pass one frees R's right side and then R, pass two frees L,
                // and the loop stops.
                _Rootnode = next;
            } while(*(sbyte*)((nint)next + 45) == 0);
        }
    }

    /// <summary>
    /// Destroys the value at offset 12 without freeing the node, so the caller must still release
    /// the node storage, for example through a Deallocate helper.
    /// </summary>
    internal static void ReleaseNodeValue(std.tt* self, std.tg._Node* _Ptr) {
        std.sd* value; value = (std.sd*)((nint)_Ptr + 12);
        DestroyStdBaseView((std.StdBaseView*)value);
    }

    /// <summary>
    /// Same right-recursive, left-iterative teardown as EraseTreeNodes, for a different node type.
    /// The value at offset 12 is destroyed before each node is freed, and a nonzero byte at offset
    /// 45 stops the walk.
    /// </summary>
    internal static void EraseTreeNodesAlt(std.rh* self, std.th._Node* _Rootnode) {
        std.th._Node* next; next = _Rootnode;
        if(*(sbyte*)((nint)_Rootnode + 45) == 0) {
            do {
                EraseTreeNodesAlt(self, *(std.th._Node**)((nint)next + 8));
                next = *(std.th._Node**)next;
                std.se* value; value = (std.se*)((nint)_Rootnode + 12);
                DestroyStdBaseView((std.StdBaseView*)value);
                delete(_Rootnode);
                _Rootnode = next;
            } while(*(sbyte*)((nint)next + 45) == 0);
        }
    }

    /// <summary>
    /// Value-only release for the same node type: the view at offset 12 is destroyed and the node
    /// remains allocated.
    /// </summary>
    internal static void ReleaseNodeValueAlt(std.tv* self, std.th._Node* _Ptr) {
        std.se* value; value = (std.se*)((nint)_Ptr + 12);
        DestroyStdBaseView((std.StdBaseView*)value);
    }

    /// <summary>
    /// Takes a status object and a request-id container and does nothing with them; no state
    /// changes.
    /// </summary>
    internal static void NoOpReadStatus(ent.ImmoReadLASStatus* self, std.bp* requestIds) {
    }

    /// <summary>
    /// Copy-assigns one status record into another and returns the destination, so calls can be
    /// chained.
    /// </summary>
    internal static ent.ImmoLASStatus* CopyImmoLasStatus(ent.ImmoLASStatus* self, ent.ImmoLASStatus* ImmoLASStatus) {
        // Assigning a record to itself skips every copy and returns it unchanged.
        if(self != ImmoLASStatus) {
            // Eight views are copied at a stride of 28 bytes: 4, 32, 60, up to 200, since 4 + 7 ×
            // 28 = 200.
            AssignStdBaseView((std.StdBaseView*)((nint)self + 4), (std.StdBaseView*)((nint)ImmoLASStatus + 4));
            AssignStdBaseView((std.StdBaseView*)((nint)self + 32), (std.StdBaseView*)((nint)ImmoLASStatus + 32));
            AssignStdBaseView((std.StdBaseView*)((nint)self + 60), (std.StdBaseView*)((nint)ImmoLASStatus + 60));
            AssignStdBaseView((std.StdBaseView*)((nint)self + 88), (std.StdBaseView*)((nint)ImmoLASStatus + 88));
            AssignStdBaseView((std.StdBaseView*)((nint)self + 116), (std.StdBaseView*)((nint)ImmoLASStatus + 116));
            AssignStdBaseView((std.StdBaseView*)((nint)self + 144), (std.StdBaseView*)((nint)ImmoLASStatus + 144));
            AssignStdBaseView((std.StdBaseView*)((nint)self + 172), (std.StdBaseView*)((nint)ImmoLASStatus + 172));
            // The last view spans 200 to 227, which is why the first plain int sits at 228. Both
            // trailing ints are then copied by value.
            AssignStdBaseView((std.StdBaseView*)((nint)self + 200), (std.StdBaseView*)((nint)ImmoLASStatus + 200));
            *(int*)((nint)self + 228) = *(int*)((nint)ImmoLASStatus + 228);
            *(int*)((nint)self + 232) = *(int*)((nint)ImmoLASStatus + 232);
        }
        return self;
    }

    /// <summary>
    /// Returns the address of the view at offset 4, a pointer into the record that is valid only
    /// while the record lives.
    /// </summary>
    internal static std.StdBaseView* GetFirstField(ent.ImmoLASStatus* self) {
        return (std.StdBaseView*)((nint)self + 4);
    }

    /// <summary>
    /// Returns the view at 60; the getters that follow step by 28 up to 200, and none of them
    /// returns the view at 32.
    /// </summary>
    internal static std.StdBaseView* GetSecondField(ent.ImmoLASStatus* self) {
        return (std.StdBaseView*)((nint)self + 60);
    }

    internal static std.StdBaseView* GetThirdField(ent.ImmoLASStatus* self) {
        return (std.StdBaseView*)((nint)self + 88);
    }

    internal static std.StdBaseView* GetFourthField(ent.ImmoLASStatus* self) {
        return (std.StdBaseView*)((nint)self + 116);
    }

    internal static std.StdBaseView* GetFifthField(ent.ImmoLASStatus* self) {
        return (std.StdBaseView*)((nint)self + 144);
    }

    internal static std.StdBaseView* GetSixthField(ent.ImmoLASStatus* self) {
        return (std.StdBaseView*)((nint)self + 172);
    }

    internal static std.StdBaseView* GetSeventhField(ent.ImmoLASStatus* self) {
        return (std.StdBaseView*)((nint)self + 200);
    }

    /// <summary>
    /// Reads the int at offset 232, the second of the two ints copied after the views; the int at
    /// 228 has no getter here.
    /// </summary>
    internal static int GetStatusCode(ent.ImmoLASStatus* self) {
        return *(int*)((nint)self + 232);
    }

    /// <summary>
    /// The category record holds a type-object pointer at offset 116. Each getter below
    /// dereferences it and delegates, passing a null stored there straight through.
    /// </summary>
    internal static std.StdStringView* GetCategoryPrimaryName(ent.UserFunctionCategory* self) {
        return GetCategoryValue(*(ent.UserFunctionCategoryType**)((nint)self + 116));
    }

    /// <summary>
    /// Calls GetCategoryTail, the same call GetCategoryTertiaryName makes, so both return the same
    /// pointer for a given record.
    /// </summary>
    internal static std.StdStringView* GetCategorySecondaryName(ent.UserFunctionCategory* self) {
        return GetCategoryTail(*(ent.UserFunctionCategoryType**)((nint)self + 116));
    }

    /// <summary>
    /// Returns whatever GetCategoryBase yields for the type pointer at offset 116.
    /// </summary>
    internal static std.StdBaseView* GetCategoryIdentifier(ent.UserFunctionCategory* self) {
        return GetCategoryBase(*(ent.UserFunctionCategoryType**)((nint)self + 116));
    }

    internal static std.StdStringView* GetCategoryTertiaryName(ent.UserFunctionCategory* self) {
        return GetCategoryTail(*(ent.UserFunctionCategoryType**)((nint)self + 116));
    }

    /// <summary>
    /// Allocates a 4-byte proxy holding a back pointer to self and, after the try/finally, writes
    /// the proxy's address into self's first word. Iterators carry this proxy word and the equality
    /// helpers compare it. Returns self.
    /// </summary>
    internal static std.gi* ConstructAuxContainer(std.gi* self, std.NativeRecordTz* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        // Both branches set the flag, so the finally block frees the proxy memory only if an
        // exception leaves before the flag is set.
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                // If allocation yields null, the container ends up with a null proxy word.
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    /// <summary>
    /// Dispatches to InsertGfForwardRange, passing a default forward_iterator_tag value to select
    /// that overload; the three iterators are passed by value.
    /// </summary>
    internal static void InsertRangeForward(std.gf* self, std.gf.gg _Where, std.gf.gg _First, std.gf.gg _Last) {
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        InsertGfForwardRange(self, _Where, _First, _Last, tag);
    }

    /// <summary>
    /// Returns the address of the 16-bit word at offset 68, not its value, so callers can read or
    /// change it in place.
    /// </summary>
    internal static ushort* GetFunctionFlagsPointer(ent.UserFunction* self) {
        return (ushort*)((nint)self + 68);
    }

    /// <summary>
    /// Reads the interface pointer stored at offset 8 and returns it as is, with no null check.
    /// </summary>
    internal static uf.IUserFunctionType* GetFunctionType(ent.UserFunction* self) {
        return *(uf.IUserFunctionType**)((nint)self + 8);
    }

    /// <summary>
    /// Stores the category pointer at offset 72 without checking or releasing the previous one.
    /// GetFunctionCategory reads the same slot back under the interface type.
    /// </summary>
    internal static void SetFunctionCategory(ent.UserFunction* self, ent.UserFunctionCategory* ufCategory) {
        *(ent.UserFunctionCategory**)((nint)self + 72) = ufCategory;
    }

    internal static uf.IUserFunctionCategory* GetFunctionCategory(ent.UserFunction* self) {
        return *(uf.IUserFunctionCategory**)((nint)self + 72);
    }

    /// <summary>
    /// Fills a caller-provided iterator and returns the same pointer. Word 0 gets the container's
    /// proxy word, and word 4 gets the word at offset 24, which GetRightmostLink and GetHeaderLink
    /// treat as a node address.
    /// </summary>
    internal static std.ui.iterator* BeginIterator(std.ui* self, std.ui.iterator* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)self + 24);
        *(int*)iterator = *(int*)self;
        return iterator;
    }

    /// <summary>
    /// A checked comparison: both iterators must carry the same non-null proxy word, otherwise
    /// _invalid_parameter_noinfo is called.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreKeysEqual(std.uj.uk* self, std.uj.uk* _Right) {
        // The first word is the container proxy; zero means the iterator is attached to no
        // container.
        uint container; container = (uint)(*(int*)self);
        int valid;
        if(container == 0) {
            valid = 0;
        }
        else {
            valid = 1;
        }
        // The check fires when self is unattached or when the two iterators carry different proxy
        // words.
        if((valid == 0) || ((int)container != *(int*)_Right)) {
            _invalid_parameter_noinfo();
        }
        // Returns true when the words at offset 4 differ. Example: 0x100 and 0x100 give false,
        // while 0x100 and 0x140 give true.
        return *(int*)((nint)self + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Frees the block addressed by the first word, the proxy ConstructVcAuxContainer stores there.
    /// The word itself is not cleared, so it still holds the old address.
    /// </summary>
    internal static void DeleteVcPointer(std.vc* self) {
        delete(*(void**)self);
    }

    internal static void DeleteVdPointer(std.vd* self) {
        delete(*(void**)self);
    }

    internal static void DeleteVePointer(std.ve* self) {
        delete(*(void**)self);
    }

    /// <summary>
    /// Same proxy setup as ConstructAuxContainer: a 4-byte block pointing back to self is stored in
    /// self's first word, which is null if allocation yields null.
    /// </summary>
    internal static std.vc* ConstructVcAuxContainer(std.vc* self, std.NativeRecordUu* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    /// <summary>
    /// The count argument is ignored; a single delete frees the node.
    /// </summary>
    internal static void DeallocateNode(std.vi* self, std.vf._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Link layout for this node type is left at 0, parent at 4 and right at 8. These helpers
    /// return slot addresses so callers can rewire links.
    /// </summary>
    internal static std.vg._Node** GetLeftLink(std.vg._Node* _Pnode) {
        return (std.vg._Node**)_Pnode;
    }

    internal static std.vg._Node** GetParentLink(std.vg._Node* _Pnode) {
        return (std.vg._Node**)((nint)_Pnode + 4);
    }

    internal static std.vg._Node** GetRightLink(std.vg._Node* _Pnode) {
        return (std.vg._Node**)((nint)_Pnode + 8);
    }

    internal static void DeallocateVgNode(std.vj* self, std.vg._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns the address of the byte at offset 45, the byte the tree erasers test to stop.
    /// </summary>
    internal static sbyte* GetIsNilFlag(std.vh._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 45);
    }

    internal static std.vh._Node** GetLeftLinkAlt(std.vh._Node* _Pnode) {
        return (std.vh._Node**)_Pnode;
    }

    internal static std.vh._Node** GetParentLinkAlt(std.vh._Node* _Pnode) {
        return (std.vh._Node**)((nint)_Pnode + 4);
    }

    internal static std.vh._Node** GetRightLinkAlt(std.vh._Node* _Pnode) {
        return (std.vh._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Reads the head-node address stored at offset 24 of the container and returns the address of
    /// its slot at offset 4, the parent slot per the accessors above. Example: a head at 0x2000
    /// yields 0x2004.
    /// </summary>
    internal static std.vh._Node** GetHeadLinkPointer(std.up* self) {
        return (std.vh._Node**)(*(int*)((nint)self + 24) + 4);
    }

    internal static void DeallocateVhNode(std.vk* self, std.vh._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// For this node type the two flag bytes follow the 12-byte link area and the 4-byte value at
    /// 12: one at 16 and this one at 17.
    /// </summary>
    internal static sbyte* GetColorFlag(std.vg._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 17);
    }

    /// <summary>
    /// Head address from offset 24 plus 8, the head node's right slot; GetHeaderLink uses plus 4
    /// instead.
    /// </summary>
    internal static std.vg._Node** GetRightmostLink(std.ui* self) {
        return (std.vg._Node**)(*(int*)((nint)self + 24) + 8);
    }

    internal static std.vg._Node** GetHeaderLink(std.ui* self) {
        return (std.vg._Node**)(*(int*)((nint)self + 24) + 4);
    }

    /// <summary>
    /// Same container check as AreKeysEqual, but returns true only when the node words match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreConstIteratorsEqual2(std.ui.const_iterator* self, std.ui.const_iterator* _Right) {
        uint container; container = (uint)(*(int*)self);
        int valid;
        if(container == 0) {
            valid = 0;
        }
        else {
            valid = 1;
        }
        if((valid == 0) || ((int)container != *(int*)_Right)) {
            _invalid_parameter_noinfo();
        }
        // Example: node words 0x300 and 0x300 give true, while 0x300 and 0x310 give false.
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Returns the byte at 44, just before the byte at 45 that the erasers test.
    /// </summary>
    internal static sbyte* GetNilFlagAlt(std.vh._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 44);
    }

    /// <summary>
    /// Same structure as EraseTreeNodes: right-side recursion, left-side loop, the value at 12
    /// destroyed before freeing, and byte 45 as the stop marker.
    /// </summary>
    internal static void EraseUtNodes(std.up* self, std.vh._Node* _Rootnode) {
        std.vh._Node* next; next = _Rootnode;
        if(*(sbyte*)((nint)_Rootnode + 45) == 0) {
            do {
                EraseUtNodes(self, *(std.vh._Node**)((nint)next + 8));
                next = *(std.vh._Node**)next;
                std.ut* value; value = (std.ut*)((nint)_Rootnode + 12);
                DestroyStdBaseView((std.StdBaseView*)value);
                delete(_Rootnode);
                _Rootnode = next;
            } while(*(sbyte*)((nint)next + 45) == 0);
        }
    }

    /// <summary>
    /// Returns the byte at 16; EraseVgTree tests the neighbouring byte at 17.
    /// </summary>
    internal static sbyte* GetIsNilFlagVg(std.vg._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 16);
    }

    /// <summary>
    /// Frees the subtree without destroying any value, since nodes of this type hold a plain
    /// pointer at 12 (see GetCircuitSlot). A nonzero byte at 17 ends the walk.
    /// </summary>
    internal static void EraseVgTree(std.ui* self, std.vg._Node* _Rootnode) {
        std.vg._Node* next; next = _Rootnode;
        if(*(sbyte*)((nint)_Rootnode + 17) == 0) {
            do {
                EraseVgTree(self, *(std.vg._Node**)((nint)next + 8));
                next = *(std.vg._Node**)next;
                delete(_Rootnode);
                _Rootnode = next;
            } while(*(sbyte*)((nint)next + 17) == 0);
        }
    }

    /// <summary>
    /// Passes the iterator to gfn and returns the same pointer, so any update happens in place.
    /// </summary>
    internal static std.ui.const_iterator* IncrementConstIterator(std.ui.const_iterator* self) {
        gfn(self);
        return self;
    }

    /// <summary>
    /// Returns the node word at offset 4 without checking the proxy word.
    /// </summary>
    internal static std.vg._Node* GetConstIteratorNode(std.ui.const_iterator* self) {
        return *(std.vg._Node**)((nint)self + 4);
    }

    internal static void ReleaseVhNodeValue(std.vk* self, std.vh._Node* _Ptr) {
        std.ut* value; value = (std.ut*)((nint)_Ptr + 12);
        DestroyStdBaseView((std.StdBaseView*)value);
    }

    /// <summary>
    /// Destroys the view at the given address in place; its storage is not freed.
    /// </summary>
    internal static void ReleaseUtValue(std.ut* self) {
        DestroyStdBaseView((std.StdBaseView*)self);
    }

    /// <summary>
    /// Dispatches to InsertUjForwardRange with a default forward_iterator_tag, passing the three
    /// iterators by value.
    /// </summary>
    internal static void InsertUjRange(std.uj* self, std.uj.uk _Where, std.uj.uk _First, std.uj.uk _Last) {
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        InsertUjForwardRange(self, _Where, _First, _Last, tag);
    }

    /// <summary>
    /// Nodes of this type hold a circuit interface pointer at offset 12. The slot's address is
    /// returned so callers can compare or replace it.
    /// </summary>
    internal static circ.ICircuit** GetCircuitSlot(std.vg._Node* _Pnode) {
        return (circ.ICircuit**)((nint)_Pnode + 12);
    }

    /// <summary>
    /// Returns its argument unchanged, so the key used for ordering is the value slot itself.
    /// </summary>
    internal static circ.ICircuit** IdentityCircuitSlot(circ.ICircuit** _Val) {
        return _Val;
    }

    /// <summary>
    /// Orders slots by the address they hold, compared as unsigned 32-bit numbers. Example:
    /// 0x80000010 against 0x00000020 gives false, whereas a signed comparison would call the first
    /// smaller, so high addresses sort after low ones.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCircuitSlotLess(std.uq* self, circ.ICircuit** _Left, circ.ICircuit** _Right) {
        return (uint)(*(int*)_Left) < (uint)(*(int*)_Right);
    }

    /// <summary>
    /// Passes the iterator to ggf and returns the same pointer.
    /// </summary>
    internal static std.ui.const_iterator* AdvanceConstIterator(std.ui.const_iterator* self) {
        ggf(self);
        return self;
    }

    /// <summary>
    /// Null input is ignored. Otherwise ggs runs on the request while its memory is still valid,
    /// and only then is the request freed.
    /// </summary>
    internal static void DisposeFunctionModeRequest(ent.FunctionModeRequest* self) {
        if(self != null) {
            ggs(self);
            delete(self);
        }
    }

    /// <summary>
    /// Returns the address of a view inside the request; this one, the one at 148 and the buffer at
    /// 120 all share the request's lifetime.
    /// </summary>
    internal static std.StdBaseView* GetRequestFirstBuffer(ent.FunctionModeRequest* self) {
        return (std.StdBaseView*)((nint)self + 36);
    }

    internal static std.StdBaseView* GetRequestSecondBuffer(ent.FunctionModeRequest* self) {
        return (std.StdBaseView*)((nint)self + 148);
    }

    /// <summary>
    /// Reads the exception pointer at offset 176; it is zero after ClearRequestException.
    /// </summary>
    internal static eh.IBaseException* GetRequestException(ent.FunctionModeRequest* self) {
        return *(eh.IBaseException**)((nint)self + 176);
    }

    internal static std.ig* GetRequestStringBuffer(ent.FunctionModeRequest* self) {
        return (std.ig*)((nint)self + 120);
    }

    /// <summary>
    /// Overwrites the exception pointer with zero. The object it referenced is not released here,
    /// so whoever still holds it must deal with it.
    /// </summary>
    internal static void ClearRequestException(ent.FunctionModeRequest* self) {
        *(int*)((nint)self + 176) = 0;
    }

    /// <summary>
    /// Same layout as BeginIterator: the proxy word goes into word 0 and the word at offset 24 into
    /// word 4.
    /// </summary>
    internal static std.vp.iterator* BeginVpIterator(std.vp* self, std.vp.iterator* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)self + 24);
        *(int*)iterator = *(int*)self;
        return iterator;
    }

    /// <summary>
    /// Passes the iterator to ghy and returns the same pointer.
    /// </summary>
    internal static std.vp.const_iterator* IncrementVpConstIterator(std.vp.const_iterator* self) {
        ghy(self);
        return self;
    }

    /// <summary>
    /// Destroys the view in place without freeing its storage.
    /// </summary>
    internal static void ReleaseVrValue(std.vr* self) {
        DestroyStdBaseView((std.StdBaseView*)self);
    }

    /// <summary>
    /// Frees the block addressed by the first word; the word keeps its old value.
    /// </summary>
    internal static void DeleteVsPointer(std.vs* self) {
        delete(*(void**)self);
    }

    /// <summary>
    /// The node value, a view, starts at offset 12, right after the three links.
    /// </summary>
    internal static std.StdBaseView* GetVtNodeValue(std.vt._Node* _Pnode) {
        return (std.StdBaseView*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// Same teardown as the other erasers: each node's view at 12 is destroyed before delete, and
    /// byte 45 stops the walk.
    /// </summary>
    internal static void EraseVtTree(std.vp* self, std.vt._Node* _Rootnode) {
        std.vt._Node* next; next = _Rootnode;
        if(*(sbyte*)((nint)_Rootnode + 45) == 0) {
            do {
                EraseVtTree(self, *(std.vt._Node**)((nint)next + 8));
                next = *(std.vt._Node**)next;
                std.vr* value; value = (std.vr*)((nint)_Rootnode + 12);
                DestroyStdBaseView((std.StdBaseView*)value);
                delete(_Rootnode);
                _Rootnode = next;
            } while(*(sbyte*)((nint)next + 45) == 0);
        }
    }

    /// <summary>
    /// Head address from offset 24: plus 8 gives its right slot, and GetVpHeaderLink's plus 4 gives
    /// its parent slot.
    /// </summary>
    internal static std.vt._Node** GetVpRightmostLink(std.vp* self) {
        return (std.vt._Node**)(*(int*)((nint)self + 24) + 8);
    }

    internal static std.vt._Node** GetVpHeaderLink(std.vp* self) {
        return (std.vt._Node**)(*(int*)((nint)self + 24) + 4);
    }

    /// <summary>
    /// Both iterators must share a non-null proxy word, else _invalid_parameter_noinfo is called.
    /// The result is true when the node words at offset 4 are equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreVpConstIteratorsEqual(std.vp.const_iterator* self, std.vp.const_iterator* _Right) {
        uint container; container = (uint)(*(int*)self);
        int valid;
        if(container == 0) {
            valid = 0;
        }
        else {
            valid = 1;
        }
        if((valid == 0) || ((int)container != *(int*)_Right)) {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Reads the node word at offset 4 without any container check.
    /// </summary>
    internal static std.vt._Node* GetVpConstIteratorNode(std.vp.const_iterator* self) {
        return *(std.vt._Node**)((nint)self + 4);
    }

    /// <summary>
    /// Byte 45 is the one EraseVtTree checks; GetVtNilFlagAlt returns the byte at 44.
    /// </summary>
    internal static sbyte* GetVtIsNilFlag(std.vt._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 45);
    }

    /// <summary>
    /// Link slots follow the same left 0, parent 4, right 8 layout as the other node types.
    /// </summary>
    internal static std.vt._Node** GetVtLeftLink(std.vt._Node* _Pnode) {
        return (std.vt._Node**)_Pnode;
    }

    internal static std.vt._Node** GetVtParentLink(std.vt._Node* _Pnode) {
        return (std.vt._Node**)((nint)_Pnode + 4);
    }

    internal static std.vt._Node** GetVtRightLink(std.vt._Node* _Pnode) {
        return (std.vt._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Returns the same address under another type; nothing is copied.
    /// </summary>
    internal static std.StdBaseView* GetVrAddress(std.vr* _Val) {
        return (std.StdBaseView*)_Val;
    }

    /// <summary>
    /// The count argument is ignored; one delete frees the node.
    /// </summary>
    internal static void DeallocateVtNode(std.vv* self, std.vt._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Destroys the view at 12 but leaves the node allocated for a later deallocation.
    /// </summary>
    internal static void ReleaseVtNodeValue(std.vv* self, std.vt._Node* _Ptr) {
        std.vr* value; value = (std.vr*)((nint)_Ptr + 12);
        DestroyStdBaseView((std.StdBaseView*)value);
    }

    /// <summary>
    /// Passes the iterator to giq and returns it; IncrementVpConstIterator uses ghy instead.
    /// </summary>
    internal static std.vp.const_iterator* IncrementVpConstIteratorAlt(std.vp.const_iterator* self) {
        giq(self);
        return self;
    }

    internal static sbyte* GetVtNilFlagAlt(std.vt._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 44);
    }

    /// <summary>
    /// In-place destruction of the value type that EraseKiTree destroys in each node.
    /// </summary>
    internal static void ReleaseIxValue(std.ix* self) {
        DestroyStdBaseView((std.StdBaseView*)self);
    }

    /// <summary>
    /// In-place destruction of the value type that EraseKhTree destroys in each node.
    /// </summary>
    internal static void ReleaseJbValue(std.jb* self) {
        DestroyStdBaseView((std.StdBaseView*)self);
    }

    /// <summary>
    /// Calls gji, then rebuilds the handler at offset 132 only when at least one of the words at 96
    /// and 128 is nonzero. If both are zero, the stored handler stays untouched.
    /// </summary>
    internal static void RefreshFunctionModeHandler(ent.FunctionMode* self) {
        gji(self);
        if(*(int*)((nint)self + 96) != 0 || *(int*)((nint)self + 128) != 0) {
            ent.FunctionModeHandler* pFunctionModeHandler;
            // An existing handler is passed to hjr before the slot is overwritten; the slot is
            // replaced afterwards in every case.
            ent.FunctionModeHandler* existingHandler; existingHandler = *(ent.FunctionModeHandler**)((nint)self + 132);
            if(existingHandler != null) {
                hjr(existingHandler);
            }
            // 80 bytes are allocated and the handler is constructed with self. The finally block
            // frees that memory only if construction throws before the flag is set.
            ent.FunctionModeHandler* memory; memory = (ent.FunctionModeHandler*)@new(80u);
            bool constructed; constructed = false;
            try {
                if(memory != null) {
                    pFunctionModeHandler = ConstructFunctionModeHandler(memory, self);
                    constructed = true;
                }
                else {
                    // When allocation yields null, that null is stored at 132 and passed on to
                    // hjt.
                    pFunctionModeHandler = null;
                    constructed = true;
                }
            }
            finally {
                if(!constructed) {
                    delete(memory);
                }
            }
            *(ent.FunctionModeHandler**)((nint)self + 132) = pFunctionModeHandler;
            // hjt runs only after the slot is updated, so it sees the new pointer already stored
            // in self.
            hjt(pFunctionModeHandler);
        }
    }

    /// <summary>
    /// Returns the address of a member embedded at offset 68; GetFunctionModeSettings does the same
    /// at 100, and no pointer is followed.
    /// </summary>
    internal static std.io* GetFunctionModeNameBuffer(ent.FunctionMode* self) {
        return (std.io*)((nint)self + 68);
    }

    internal static std.im* GetFunctionModeSettings(ent.FunctionMode* self) {
        return (std.im*)((nint)self + 100);
    }

    /// <summary>
    /// A null argument leaves the previous value at offset 136 in place, so this call can't clear
    /// the slot.
    /// </summary>
    internal static void SetServerContentCollection(ent.FunctionMode* self, ent.ServerContentCollection* serverContentCollection) {
        if(serverContentCollection != null) {
            *(ent.ServerContentCollection**)((nint)self + 136) = serverContentCollection;
        }
    }

    /// <summary>
    /// This and the next three helpers free the block addressed by the first word and leave the
    /// word unchanged.
    /// </summary>
    internal static void DeleteVzPointer(std.vz* self) {
        delete(*(void**)self);
    }

    internal static void DeleteWaPointer(std.wa* self) {
        delete(*(void**)self);
    }

    internal static void DeleteWgPointer(std.wg* self) {
        delete(*(void**)self);
    }

    internal static void DeleteWmPointer(std.wm* self) {
        delete(*(void**)self);
    }

    /// <summary>
    /// Same teardown pattern: the value at 12 is destroyed with DestroyStdBaseView before its node
    /// is freed, stopping on byte 45.
    /// </summary>
    internal static void EraseKhTree(std.iv* self, std.kh._Node* _Rootnode) {
        std.kh._Node* next; next = _Rootnode;
        if(*(sbyte*)((nint)_Rootnode + 45) == 0) {
            do {
                EraseKhTree(self, *(std.kh._Node**)((nint)next + 8));
                next = *(std.kh._Node**)next;
                std.jb* value; value = (std.jb*)((nint)_Rootnode + 12);
                DestroyStdBaseView((std.StdBaseView*)value);
                delete(_Rootnode);
                _Rootnode = next;
            } while(*(sbyte*)((nint)next + 45) == 0);
        }
    }

    /// <summary>
    /// Head address from offset 24 plus 4, its parent slot. Example: a head at 0x3000 gives 0x3004.
    /// </summary>
    internal static std.kh._Node** GetIvHeaderLink(std.iv* self) {
        return (std.kh._Node**)(*(int*)((nint)self + 24) + 4);
    }

    /// <summary>
    /// Teardown for the other tree, with the same order and the same stop byte as EraseKhTree.
    /// </summary>
    internal static void EraseKiTree(std.iw* self, std.ki._Node* _Rootnode) {
        std.ki._Node* next; next = _Rootnode;
        if(*(sbyte*)((nint)_Rootnode + 45) == 0) {
            do {
                EraseKiTree(self, *(std.ki._Node**)((nint)next + 8));
                next = *(std.ki._Node**)next;
                std.ix* value; value = (std.ix*)((nint)_Rootnode + 12);
                DestroyStdBaseView((std.StdBaseView*)value);
                delete(_Rootnode);
                _Rootnode = next;
            } while(*(sbyte*)((nint)next + 45) == 0);
        }
    }

    internal static std.ki._Node** GetIwHeaderLink(std.iw* self) {
        return (std.ki._Node**)(*(int*)((nint)self + 24) + 4);
    }

    /// <summary>
    /// Proxy setup as in ConstructAuxContainer: a back-pointing 4-byte block is stored in self's
    /// first word.
    /// </summary>
    internal static std.wg* ConstructWgAuxContainer(std.wg* self, std.NativeRecordWb* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    /// <summary>
    /// The count argument is ignored; one delete frees the node.
    /// </summary>
    internal static void DeallocateKjNode(std.wn* self, std.kj._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static std.wm* ConstructWmAuxContainer(std.wm* self, std.NativeRecordWh* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    internal static void DeallocateKkNode(std.wo* self, std.kk._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns the byte at 44, one before the stop byte at 45 that EraseKhTree tests.
    /// </summary>
    internal static sbyte* GetKhNilFlag(std.kh._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 44);
    }

    internal static void DeallocateKhNode(std.wp* self, std.kh._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Destroys the value at 12 and keeps the node, which a Deallocate call must still free.
    /// </summary>
    internal static void ReleaseKhNodeValue(std.wp* self, std.kh._Node* _Ptr) {
        std.jb* value; value = (std.jb*)((nint)_Ptr + 12);
        DestroyStdBaseView((std.StdBaseView*)value);
    }

    internal static sbyte* GetKiNilFlag(std.ki._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 44);
    }

    internal static void DeallocateKiNode(std.wq* self, std.ki._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Destroys the value at 12 in place, leaving the node for DeallocateKiNode.
    /// </summary>
    internal static void ReleaseKiNodeValue(std.wq* self, std.ki._Node* _Ptr) {
        std.ix* value; value = (std.ix*)((nint)_Ptr + 12);
        DestroyStdBaseView((std.StdBaseView*)value);
    }

    /// <summary>
    /// Passes the payload at offset 8 to hys; the words at 0 and 4 are not changed.
    /// </summary>
    internal static void ResetOptionalValue(ent.Optional* self) {
        hys((std.StdStringView*)((nint)self + 8));
    }

    /// <summary>
    /// Plain reads of the layout: flag word at 0, count word at 4, payload address at 8.
    /// </summary>
    internal static int GetOptionalFlag(ent.Optional* self) {
        return *(int*)self;
    }

    internal static int GetOptionalCount(ent.Optional* self) {
        return *(int*)((nint)self + 4);
    }

    internal static std.StdStringView* GetOptionalPayload(ent.Optional* self) {
        return (std.StdStringView*)((nint)self + 8);
    }

    /// <summary>
    /// The type record's members sit at 4 and then at 88 to 228 in steps of 28, since 88 + 5 × 28 =
    /// 228. Each getter returns an address, not a copy.
    /// </summary>
    internal static std.StdBaseView* GetMscTypeName(ent.MscType* self) {
        return (std.StdBaseView*)((nint)self + 4);
    }

    internal static std.wx* GetMscTypeSection88(ent.MscType* self) {
        return (std.wx*)((nint)self + 88);
    }

    internal static std.my* GetMscTypeSection116(ent.MscType* self) {
        return (std.my*)((nint)self + 116);
    }

    internal static std.na* GetMscTypeSection144(ent.MscType* self) {
        return (std.na*)((nint)self + 144);
    }

    internal static std.nc* GetMscTypeSection172(ent.MscType* self) {
        return (std.nc*)((nint)self + 172);
    }

    internal static std.ne* GetMscTypeSection200(ent.MscType* self) {
        return (std.ne*)((nint)self + 200);
    }

    internal static std.ng* GetMscTypeSection228(ent.MscType* self) {
        return (std.ng*)((nint)self + 228);
    }

    /// <summary>
    /// Only the word at offset 24 is checked; zero counts as empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsWxEmpty(std.wx* self) {
        return *(int*)((nint)self + 24) == 0;
    }

    /// <summary>
    /// This and the next five helpers free the block in the first word without clearing it.
    /// </summary>
    internal static void DeleteXkPointer(std.xk* self) {
        delete(*(void**)self);
    }

    internal static void DeleteXqPointer(std.xq* self) {
        delete(*(void**)self);
    }

    internal static void DeleteXwPointer(std.xw* self) {
        delete(*(void**)self);
    }

    internal static void DeleteYcPointer(std.yc* self) {
        delete(*(void**)self);
    }

    internal static void DeleteYiPointer(std.yi* self) {
        delete(*(void**)self);
    }

    internal static void DeleteYoPointer(std.yo* self) {
        delete(*(void**)self);
    }

    /// <summary>
    /// Proxy setup as in ConstructAuxContainer; this and the next five construct helpers differ
    /// only in the container and allocator types.
    /// </summary>
    internal static std.xk* ConstructXkAuxContainer(std.xk* self, std.NativeRecordXf* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    internal static std.xq* ConstructXqAuxContainer(std.xq* self, std.NativeRecordXl* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    internal static std.xw* ConstructXwAuxContainer(std.xw* self, std.NativeRecordXr* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    internal static std.yc* ConstructYcAuxContainer(std.yc* self, std.NativeRecordXx* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    internal static std.yi* ConstructYiAuxContainer(std.yi* self, std.NativeRecordYd* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    internal static std.yo* ConstructYoAuxContainer(std.yo* self, std.NativeRecordYj* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    /// <summary>
    /// For each of these node types the count argument is ignored and a single delete frees the
    /// node.
    /// </summary>
    internal static void DeallocateYpNode(std.yq* self, std.yp._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static void DeallocateOeNode(std.yr* self, std.oe._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static void DeallocateOfNode(std.ys* self, std.of._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static void DeallocateOgNode(std.yt* self, std.og._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static void DeallocateOhNode(std.yu* self, std.oh._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static void DeallocateOiNode(std.yv* self, std.oi._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Same as ResetOptionalValue: the payload at 8 goes to hys, and the flag and count stay as
    /// they were.
    /// </summary>
    internal static void ResetAlternativeValue(ent.Alternative* self) {
        hys((std.StdStringView*)((nint)self + 8));
    }

    internal static int GetAlternativeFlag(ent.Alternative* self) {
        return *(int*)self;
    }

    internal static int GetAlternativeCount(ent.Alternative* self) {
        return *(int*)((nint)self + 4);
    }

    internal static std.StdStringView* GetAlternativePayload(ent.Alternative* self) {
        return (std.StdStringView*)((nint)self + 8);
    }

    /// <summary>
    /// Returns the same address under the base type, so the base part starts at offset 0.
    /// </summary>
    internal static std.mw* GetAlternativeGroupBase(ent.AlternativeGroup* self) {
        return (std.mw*)self;
    }

    internal static void DeleteZcPointer(std.zc* self) {
        delete(*(void**)self);
    }

    /// <summary>
    /// Proxy setup as in ConstructAuxContainer, writing the back-pointing block into self's first
    /// word.
    /// </summary>
    internal static std.zc* ConstructZcAuxContainer(std.zc* self, std.NativeRecordYx* _Al) {
        void* memory; memory = @new(4u);
        std._Aux_cont* proxy;
        std._Aux_cont* proxyMemory; proxyMemory = (std._Aux_cont*)memory;
        bool constructed; constructed = false;
        try {
            if(memory != null) {
                *(void**)memory = self;
                proxy = (std._Aux_cont*)memory;
                constructed = true;
            }
            else {
                proxy = null;
                constructed = true;
            }
        }
        finally {
            if(!constructed) {
                delete(proxyMemory, memory);
            }
        }
        *(std._Aux_cont**)self = proxy;
        return self;
    }

    /// <summary>
    /// The count argument is ignored; one delete frees the node.
    /// </summary>
    internal static void DeallocateOdNode(std.zd* self, std.od._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Timer members are read at fixed offsets: strings at 28, 92 and 120, a view at 64, and two
    /// ints at 56 and 60 returned by value.
    /// </summary>
    internal static std.StdStringView* GetTimerStartTime(ent.Timer* self) {
        return (std.StdStringView*)((nint)self + 28);
    }

    internal static int GetTimerInterval(ent.Timer* self) {
        return *(int*)((nint)self + 56);
    }

    internal static int GetTimerRepeatCount(ent.Timer* self) {
        return *(int*)((nint)self + 60);
    }

    internal static std.StdBaseView* GetTimerName(ent.Timer* self) {
        return (std.StdBaseView*)((nint)self + 64);
    }

    internal static std.StdStringView* GetTimerSchedule(ent.Timer* self) {
        return (std.StdStringView*)((nint)self + 92);
    }

    internal static std.StdStringView* GetTimerDeadline(ent.Timer* self) {
        return (std.StdStringView*)((nint)self + 120);
    }

    /// <summary>
    /// The int at offset 28 is cast to the variant enum with no range check, so any stored number
    /// comes back, whether or not it matches a named member.
    /// </summary>
    internal static ent.Event.EventVariant GetEventVariant(ent.Event* self) {
        return (ent.Event.EventVariant)(*(int*)((nint)self + 28));
    }

    /// <summary>
    /// Payload members follow from offset 32 at a stride of 28: 32, 60, 88, 116 and 144.
    /// </summary>
    internal static std.StdBaseView* GetEventPayloadA(ent.Event* self) {
        return (std.StdBaseView*)((nint)self + 32);
    }

    /// <summary>
    /// The member at 60 has the same type as the request-id container that NoOpReadStatus accepts,
    /// unlike the views around it.
    /// </summary>
    internal static std.bp* GetEventPayloadB(ent.Event* self) {
        return (std.bp*)((nint)self + 60);
    }

    internal static std.StdBaseView* GetEventPayloadC(ent.Event* self) {
        return (std.StdBaseView*)((nint)self + 88);
    }

    internal static std.StdBaseView* GetEventPayloadD(ent.Event* self) {
        return (std.StdBaseView*)((nint)self + 116);
    }

    internal static std.StdBaseView* GetEventPayloadE(ent.Event* self) {
        return (std.StdBaseView*)((nint)self + 144);
    }
}
