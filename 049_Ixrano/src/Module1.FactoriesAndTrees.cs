/*
 * Gives raw access to native objects by reading and writing at fixed byte offsets. It covers the
 * fields of guided-method, status and manager records, a manager singleton built on first use,
 * helpers that copy and compare iterators, and accessors and teardown routines for several binary
 * search trees. Each node type with link accessors keeps its left link at offset 0, its parent
 * link at 4 and its right link at 8, with a colour byte and an end-marker byte further in. Each of
 * these containers reaches its head node through a pointer at offset 24. The Free*Tree routines
 * repeat those offsets inline, so a layout change must reach every accessor and walker for that
 * node type.
 */
#pragma warning disable 436
using std;
using uf;
using uf.ent;
using ufw;

internal unsafe partial class Module1
{
    internal static unsafe uf.UserFunctionFactory* getUserFunctionFactory()
    {
        // Returns the shared factory instance unchanged. getIUSFactory returns the same address
        // cast to the ufw interface, so both results refer to one object.
        return GetUserFunctionFactoryInstance();
    }
    internal static unsafe ufw.IUSFactory* getIUSFactory()
    {
        // Only the pointer type changes and no offset is added, so callers rely on the IUSFactory
        // view starting at the factory's own address.
        return (ufw.IUSFactory*)GetUserFunctionFactoryInstance();
    }
    internal static unsafe uf.ent.GuidedMethodType* ReadMethodType(uf.ent.GuidedMethod* e)
    {
        // Reads the method-type pointer stored at offset 4 of the guided method. GetServerContent
        // follows the same field.
        return *(uf.ent.GuidedMethodType**)((byte*)e + 4);
    }
    internal static unsafe std.bp* MethodIdsAddress(uf.ent.GuidedMethod* e)
    {
        // Returns the address of the field at offset 8 rather than its contents, so callers work
        // on the id collection inside the method record.
        return (std.bp*)((byte*)e + 8);
    }
    internal static unsafe uf.ent.ServerContentCollection* GetServerContent(uf.ent.GuidedMethod* e)
    {
        // Equivalent to GetServerContentStore(ReadMethodType(e)). It takes two hops: the pointer
        // at offset 4 of the method, then the embedded field at offset 4 of that type.
        return GetServerContentStore(*(uf.ent.GuidedMethodType**)((byte*)e + 4));
    }
    /// <summary>
    /// Builds a two-word value in p. The word at offset 20 of e goes into p's second word, and e's
    /// first word goes into p's first word. p is returned so the call can be used as an expression.
    /// </summary>
    internal static unsafe std.de.dg* CopyDeToDg(std.de* e, std.de.dg* p)
    {
        *(int*)((byte*)p + 4) = *(int*)((byte*)e + 20);
        *(int*)p = *(int*)e;
        return p;
    }
    internal static unsafe void ResetReadStatus(uf.ent.ImmoReadStatus* e, std.bp* requestIds)
    {
    }
    internal static unsafe uf.ent.ImmoStatus* AssignImmoStatus(uf.ent.ImmoStatus* e, uf.ent.ImmoStatus* ImmoStatus)
    {
        // This skips assigning a status to itself, so AssignStdBaseView is never handed the same
        // slot as both source and target.
        if (e != ImmoStatus)
        {
            // The six StdBaseView slots start at offsets 4, 32, 60, 88, 116 and 144, so
            // consecutive slots are 28 bytes apart. These offsets match GetStatusSlot1 to
            // GetStatusSlot6 and must change together with them.
            AssignStdBaseView((StdBaseView*)((byte*)e + 4), (StdBaseView*)((byte*)ImmoStatus + 4));
            AssignStdBaseView((StdBaseView*)((byte*)e + 32), (StdBaseView*)((byte*)ImmoStatus + 32));
            AssignStdBaseView((StdBaseView*)((byte*)e + 60), (StdBaseView*)((byte*)ImmoStatus + 60));
            AssignStdBaseView((StdBaseView*)((byte*)e + 88), (StdBaseView*)((byte*)ImmoStatus + 88));
            AssignStdBaseView((StdBaseView*)((byte*)e + 116), (StdBaseView*)((byte*)ImmoStatus + 116));
            AssignStdBaseView((StdBaseView*)((byte*)e + 144), (StdBaseView*)((byte*)ImmoStatus + 144));
            *((byte*)e + 172) = *((byte*)ImmoStatus + 172);
        }
        // Returning e lets the call be chained like an assignment operator.
        return e;
    }
    internal static unsafe StdBaseView* GetStatusSlot1(uf.ent.ImmoStatus* e)
    {
        // The slot getters return addresses inside the status record, not copies, so writes
        // through them change the record itself.
        return (StdBaseView*)((byte*)e + 4);
    }
    internal static unsafe StdBaseView* GetStatusSlot2(uf.ent.ImmoStatus* e)
    {
        return (StdBaseView*)((byte*)e + 32);
    }
    internal static unsafe StdBaseView* GetStatusSlot3(uf.ent.ImmoStatus* e)
    {
        return (StdBaseView*)((byte*)e + 60);
    }
    internal static unsafe StdBaseView* GetStatusSlot4(uf.ent.ImmoStatus* e)
    {
        return (StdBaseView*)((byte*)e + 88);
    }
    internal static unsafe StdBaseView* GetStatusSlot5(uf.ent.ImmoStatus* e)
    {
        return (StdBaseView*)((byte*)e + 116);
    }
    internal static unsafe StdBaseView* GetStatusSlot6(uf.ent.ImmoStatus* e)
    {
        return (StdBaseView*)((byte*)e + 144);
    }
    internal static unsafe byte GetImmoFlag(uf.ent.ImmoStatus* e)
    {
        // Returns the raw byte at offset 172; callers decide what its values mean.
        return *((byte*)e + 172);
    }
    internal static unsafe uf.ent.ServerContentCollection* GetServerContentStore(uf.ent.GuidedMethodType* e)
    {
        // Unlike GetFunctionMode and the condition getters, this returns an address inside the
        // type rather than a pointer read from it.
        return (uf.ent.ServerContentCollection*)((byte*)e + 4);
    }
    internal static unsafe uf.ent.FunctionMode* GetFunctionMode(uf.ent.GuidedMethodType* e)
    {
        // Offsets 48, 52, 56 and 60 each hold a pointer. These four getters read and return that
        // pointer as stored, so a null stored there comes back as null.
        return *(uf.ent.FunctionMode**)((byte*)e + 48);
    }
    internal static unsafe cf.ICondition* GetStartCondition(uf.ent.GuidedMethodType* e)
    {
        return *(cf.ICondition**)((byte*)e + 52);
    }
    internal static unsafe cf.ICondition* GetStopCondition(uf.ent.GuidedMethodType* e)
    {
        return *(cf.ICondition**)((byte*)e + 56);
    }
    internal static unsafe gm.IGuidedMethodType* GetMethodTypeInterface(uf.ent.GuidedMethodType* e)
    {
        return *(gm.IGuidedMethodType**)((byte*)e + 60);
    }
    internal static unsafe std.qy.qz* CopyQyToQz(std.qy* e, std.qy.qz* p)
    {
        *(int*)((byte*)p + 4) = *(int*)((byte*)e + 20);
        *(int*)p = *(int*)e;
        return p;
    }
    internal static unsafe bool QzEquals(std.qy.qz* e, std.qy.qz* _Right)
    {
        var t = *(int*)e;
        // Both values must carry the same non-zero first word. A zero or mismatched first word
        // calls _invalid_parameter_noinfo before the second words are compared.
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)e + 4) != *(int*)((byte*)_Right + 4);
    }
    internal static unsafe uf.ent.UserFunctionMgr* GetInstance()
    {
        // On the first call this allocates 364 bytes and constructs the manager in them. Later
        // calls skip this block and return the stored pointer.
        if (entityUserFunctionMgrInstance == null)
        {
            var e = (uf.ent.UserFunctionMgr*)@new(364u);
            bool t = false;
            uf.ent.UserFunctionMgr* p;
            try
            {
                // A null allocation skips construction, so entityUserFunctionMgrInstance stays null
                // and the next call tries again.
                p = e != null ? ConstructEntityUserFunctionMgr(e) : null;
                t = true;
            }
            finally
            {
                // If ConstructEntityUserFunctionMgr throws, the raw block is deleted here.
                // entityUserFunctionMgrInstance is never set to a half-built manager, so a later call
                // starts over.
                if (!t)
                {
                    delete(e);
                }
            }
            // The field is assigned only after the try block has completed, so an exception during
            // construction leaves it unchanged.
            entityUserFunctionMgrInstance = p;
        }
        return entityUserFunctionMgrInstance;
    }
    internal static unsafe void ReleaseManager(uf.ent.UserFunctionMgr* e)
    {
    }
    internal static unsafe void ResetRsValue(std.rs* e)
    {
        // Destroys the value in place through its StdBaseView view. The memory that holds it is
        // not released here.
        DestroyStdBaseView((StdBaseView*)e);
    }
    internal static unsafe void ResetRtValue(std.rt* e)
    {
        DestroyStdBaseView((StdBaseView*)e);
    }
    internal static unsafe void AttachEcuList(uf.ent.UserFunctionMgr* e, std.iq* ecuList)
    {
        // Passes the manager's list field at offset 248 and the caller's list to fny.
        // DetachEcuList makes the same call with the two arguments in the opposite order.
        fny((std.iq*)((byte*)e + 248), ecuList);
    }
    internal static unsafe void DetachEcuList(uf.ent.UserFunctionMgr* e, std.iq* ecuList)
    {
        fny(ecuList, (std.iq*)((byte*)e + 248));
    }
    internal static unsafe bool GetHasImmo(uf.ent.UserFunctionMgr* e)
    {
        // The two flags sit in adjacent bytes, 332 for Immo and 333 for LAS. Any non-zero byte
        // reads as true.
        return *((byte*)e + 332) != 0;
    }
    internal static unsafe void SetHasImmo(uf.ent.UserFunctionMgr* e, bool hasImmo)
    {
        *(bool*)((byte*)e + 332) = hasImmo;
    }
    internal static unsafe bool GetHasLas(uf.ent.UserFunctionMgr* e)
    {
        return *((byte*)e + 333) != 0;
    }
    internal static unsafe void SetHasLas(uf.ent.UserFunctionMgr* e, bool hasLAS)
    {
        *(bool*)((byte*)e + 333) = hasLAS;
    }
    /// <summary>
    /// The same pattern serves the rd, re, rf, rg and rh helpers. The container's word at offset 24
    /// becomes the iterator's node word at offset 4, and the container's first word becomes the
    /// iterator's first word. The result refers to the node that the RootLink and SentinelLink
    /// accessors reach through that same word.
    /// </summary>
    internal static unsafe std.rd.iterator* CopyRdIterator(std.rd* e, std.rd.iterator* p)
    {
        *(int*)((byte*)p + 4) = *(int*)((byte*)e + 24);
        *(int*)p = *(int*)e;
        return p;
    }
    internal static unsafe std.re.iterator* CopyReIterator(std.re* e, std.re.iterator* p)
    {
        *(int*)((byte*)p + 4) = *(int*)((byte*)e + 24);
        *(int*)p = *(int*)e;
        return p;
    }
    internal static unsafe std.rf.iterator* CopyRfIterator(std.rf* e, std.rf.iterator* p)
    {
        *(int*)((byte*)p + 4) = *(int*)((byte*)e + 24);
        *(int*)p = *(int*)e;
        return p;
    }
    internal static unsafe std.rg.iterator* CopyRgIterator(std.rg* e, std.rg.iterator* p)
    {
        *(int*)((byte*)p + 4) = *(int*)((byte*)e + 24);
        *(int*)p = *(int*)e;
        return p;
    }
    internal static unsafe std.rh.iterator* CopyRhIterator(std.rh* e, std.rh.iterator* p)
    {
        *(int*)((byte*)p + 4) = *(int*)((byte*)e + 24);
        *(int*)p = *(int*)e;
        return p;
    }
    internal static unsafe bool RkEquals(std.rj.rk* e, std.rj.rk* _Right)
    {
        // Same precondition as QzEquals: equal, non-zero first words, otherwise
        // _invalid_parameter_noinfo is called before the comparison.
        var t = *(int*)e;
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)e + 4) != *(int*)((byte*)_Right + 4);
    }
    internal static unsafe bool ReConstIteratorEquals(std.re.const_iterator* e, std.re.const_iterator* _Right)
    {
        var t = *(int*)e;
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // After the check, returns true only when both iterators hold the same node word.
        return *(int*)((byte*)e + 4) == *(int*)((byte*)_Right + 4);
    }
    internal static unsafe bool RgConstIteratorEquals(std.rg.const_iterator* e, std.rg.const_iterator* _Right)
    {
        var t = *(int*)e;
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)e + 4) != *(int*)((byte*)_Right + 4);
    }
    internal static unsafe bool RhConstIteratorEquals(std.rh.const_iterator* e, std.rh.const_iterator* _Right)
    {
        var t = *(int*)e;
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)e + 4) == *(int*)((byte*)_Right + 4);
    }
    internal static unsafe void FreeEa(std.ea* e)
    {
        // Deletes the block whose pointer is stored in e's first word. The object e itself stays
        // allocated.
        delete(*(void**)e);
    }
    internal static unsafe void FreeEb(std.eb* e)
    {
        delete(*(void**)e);
    }
    internal static unsafe void FreeSf(std.sf* e)
    {
        delete(*(void**)e);
    }
    internal static unsafe void FreeSg(std.sg* e)
    {
        delete(*(void**)e);
    }
    internal static unsafe void FreeSh(std.sh* e)
    {
        delete(*(void**)e);
    }
    /// <summary>
    /// Unlike the neighbouring Free helpers, this passes the object itself to DestroyStdBaseView and
    /// does not delete a pointer it holds.
    /// </summary>
    internal static unsafe void FreeSd(std.sd* e)
    {
        DestroyStdBaseView((StdBaseView*)e);
    }
    internal static unsafe void FreeSi(std.si* e)
    {
        delete(*(void**)e);
    }
    internal static unsafe void FreeSe(std.se* e)
    {
        // Like FreeSd, this destroys e in place instead of deleting a pointer it holds.
        DestroyStdBaseView((StdBaseView*)e);
    }
    internal static unsafe void FreeSj(std.sj* e)
    {
        delete(*(void**)e);
    }
    internal static unsafe void FreeSp(std.sp* e)
    {
        delete(*(void**)e);
    }
    internal static unsafe void FreeSv(std.sv* e)
    {
        delete(*(void**)e);
    }
    internal static unsafe void FreeTb(std.tb* e)
    {
        delete(*(void**)e);
    }
    internal static unsafe void FreeTc(std.tc* e)
    {
        delete(*(void**)e);
    }
    internal static unsafe sbyte* GetElNodeIsNilAddr(std.el._Node* _Pnode)
    {
        // el nodes keep their end-marker byte at offset 15 and their colour byte at 14. This
        // differs from the other node types, whose markers sit at 20 and 21 or at 44 and 45.
        return (sbyte*)((byte*)_Pnode + 15);
    }
    internal static unsafe std.el._Node** ElNodeLeftLink(std.el._Node* _Pnode)
    {
        return (std.el._Node**)_Pnode;
    }
    internal static unsafe std.el._Node** ElNodeRightLink(std.el._Node* _Pnode)
    {
        return (std.el._Node**)((byte*)_Pnode + 8);
    }
    internal static unsafe std.el._Node** DhSentinelLink(std.dh* e)
    {
        // Follows the container's pointer at offset 24 to its head node. It returns the address of
        // that node's slot at offset 4, which is the parent-link position in the node layout.
        return (std.el._Node**)(*(byte**)((byte*)e + 24) + 4);
    }
    internal static unsafe bool LessUShort(std.dj* e, ushort* _Left, ushort* _Right)
    {
        // Both keys are widened to uint before comparing, which gives plain numeric order. For
        // keys 3 and 65535 the result is true, and for equal keys it is false.
        return (uint)(*_Left) < (uint)(*_Right);
    }
    internal static unsafe bool DhConstIteratorEquals(std.dh.const_iterator* e, std.dh.const_iterator* _Right)
    {
        var t = *(int*)e;
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // Returns true only when both iterators refer to the same node.
        return *(int*)((byte*)e + 4) == *(int*)((byte*)_Right + 4);
    }
    internal static unsafe ushort* EmNodeValueAddr(std.em._Node* _Pnode)
    {
        // em, td and te nodes store a ushort value at offset 12, followed by the colour byte at 20
        // and the end-marker byte at 21.
        return (ushort*)((byte*)_Pnode + 12);
    }
    internal static unsafe std.dd.iterator* CopyDdIterator(std.dd* e, std.dd.iterator* p)
    {
        *(int*)((byte*)p + 4) = *(int*)((byte*)e + 24);
        *(int*)p = *(int*)e;
        return p;
    }
    internal static unsafe ushort* TdNodeValueAddr(std.td._Node* _Pnode)
    {
        return (ushort*)((byte*)_Pnode + 12);
    }
    internal static unsafe ushort* TeNodeValueAddr(std.te._Node* _Pnode)
    {
        return (ushort*)((byte*)_Pnode + 12);
    }
    internal static unsafe sbyte* TfNodeIsNilAddr(std.tf._Node* _Pnode)
    {
        // tf, tg and th nodes hold a StdBaseView value from offset 12. Their colour byte is at 44
        // and their end-marker byte at 45.
        return (sbyte*)((byte*)_Pnode + 45);
    }
    internal static unsafe StdBaseView* TfNodeValueAddr(std.tf._Node* _Pnode)
    {
        return (StdBaseView*)((byte*)_Pnode + 12);
    }
    internal static unsafe std.tf._Node** TfNodeLeftLink(std.tf._Node* _Pnode)
    {
        return (std.tf._Node**)_Pnode;
    }
    internal static unsafe std.tf._Node** TfNodeRightLink(std.tf._Node* _Pnode)
    {
        return (std.tf._Node**)((byte*)_Pnode + 8);
    }
    internal static unsafe std.tf._Node** RfSentinelLink(std.rf* e)
    {
        return (std.tf._Node**)(*(byte**)((byte*)e + 24) + 4);
    }
    internal static unsafe StdBaseView* RtAsValue(std.rt* _Val)
    {
        // The pointer is reinterpreted without an offset, so an rt value is treated as beginning
        // with its StdBaseView.
        return (StdBaseView*)_Val;
    }
    internal static unsafe StdBaseView* TgNodeValueAddr(std.tg._Node* _Pnode)
    {
        return (StdBaseView*)((byte*)_Pnode + 12);
    }
    internal static unsafe bool CompareUValues(std.rm* e, StdBaseView* _Left, StdBaseView* _Right)
    {
        // The comparison result comes from ian, with both values passed as StdBaseView pointers.
        return ian(_Left, _Right);
    }
    internal static unsafe StdBaseView* ThNodeValueAddr(std.th._Node* _Pnode)
    {
        return (StdBaseView*)((byte*)_Pnode + 12);
    }
    internal static unsafe std.sp* InitSpAuxCont(std.sp* e, NativeRecordSk* _Al)
    {
        // Allocates a 4-byte block and stores a pointer back to e in it. The block's address is
        // then written into e's first word.
        void* p = @new(4u);
        std._Aux_cont* r;
        bool t = false;
        try
        {
            if (p != null)
            {
                *(std.sp**)p = e;
                r = (std._Aux_cont*)p;
            }
            else
            {
                // If the allocation returns null, e's first word is set to null rather than left
                // as it was.
                r = null;
            }
            t = true;
        }
        finally
        {
            // t stays false only if something between the allocation and the flag throws. In that
            // case the block is deleted before the exception propagates.
            if (!t)
            {
                delete(p, p);
            }
        }
        *(std._Aux_cont**)e = r;
        return e;
    }
    internal static unsafe void FreeMhNode(std.tk* e, std.mh._Node* _Ptr, uint count)
    {
        // The node is freed with delete and its value is not destroyed first. ResetTrNodeValue
        // does the reverse for tf nodes.
        delete(_Ptr);
    }
    internal static unsafe std.sv* InitSvAuxCont(std.sv* e, NativeRecordSq* _Al)
    {
        // Same back-pointer setup as InitSpAuxCont: a 4-byte block pointing at e, with its address
        // stored in e's first word or null if allocation failed.
        void* p = @new(4u);
        std._Aux_cont* r;
        bool t = false;
        try
        {
            if (p != null)
            {
                *(std.sv**)p = e;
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
                delete(p, p);
            }
        }
        *(std._Aux_cont**)e = r;
        return e;
    }
    internal static unsafe void FreeTiNode(std.tl* e, std.ti._Node* _Ptr, uint count)
    {
        // Frees the node memory only, like the other Free*Node helpers.
        delete(_Ptr);
    }
    internal static unsafe std.tb* InitTbAuxCont(std.tb* e, NativeRecordSw* _Al)
    {
        // Same back-pointer setup as InitSpAuxCont, here for a tb container.
        void* p = @new(4u);
        std._Aux_cont* r;
        bool t = false;
        try
        {
            if (p != null)
            {
                *(std.tb**)p = e;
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
                delete(p, p);
            }
        }
        *(std._Aux_cont**)e = r;
        return e;
    }
    internal static unsafe std.rd.const_iterator* StepRdConstIterator(std.rd.const_iterator* e)
    {
        // Steps e through fue and returns the same pointer, so the caller's iterator changes in
        // place.
        fue(e);
        return e;
    }
    internal static unsafe bool RdConstIteratorEquals(std.rd.const_iterator* e, std.rd.const_iterator* _Right)
    {
        var t = *(int*)e;
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)e + 4) == *(int*)((byte*)_Right + 4);
    }
    internal static unsafe std.td._Node* RdConstIteratorNode(std.rd.const_iterator* e)
    {
        // Reads the node word at offset 4, the same word the equality helpers compare.
        return *(std.td._Node**)((byte*)e + 4);
    }
    internal static unsafe std.te._Node* ReConstIteratorNode(std.re.const_iterator* e)
    {
        return *(std.te._Node**)((byte*)e + 4);
    }
    internal static unsafe bool RgConstIteratorSame(std.rg.const_iterator* e, std.rg.const_iterator* _Right)
    {
        var t = *(int*)e;
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)e + 4) == *(int*)((byte*)_Right + 4);
    }
    internal static unsafe std.tg._Node* RgConstIteratorNode(std.rg.const_iterator* e)
    {
        return *(std.tg._Node**)((byte*)e + 4);
    }
    internal static unsafe bool RfConstIteratorEquals(std.rf.const_iterator* e, std.rf.const_iterator* _Right)
    {
        var t = *(int*)e;
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)e + 4) == *(int*)((byte*)_Right + 4);
    }
    internal static unsafe std.tf._Node* RfConstIteratorNode(std.rf.const_iterator* e)
    {
        return *(std.tf._Node**)((byte*)e + 4);
    }
    internal static unsafe std.th._Node* RhConstIteratorNode(std.rh.const_iterator* e)
    {
        return *(std.th._Node**)((byte*)e + 4);
    }
    internal static unsafe bool DdConstIteratorEquals(std.dd.const_iterator* e, std.dd.const_iterator* _Right)
    {
        var t = *(int*)e;
        if (t == 0 || t != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)e + 4) == *(int*)((byte*)_Right + 4);
    }
    internal static unsafe std.em._Node* DdConstIteratorNode(std.dd.const_iterator* e)
    {
        // Returns the node pointer stored in the iterator's second word. With a layout accessor
        // such as EmNodeValueAddr this reaches the stored key.
        return *(std.em._Node**)((byte*)e + 4);
    }
    internal static unsafe sbyte* ElNodeColorAddr(std.el._Node* _Pnode)
    {
        // Returns the address of the colour byte so callers can both read and write it.
        return (sbyte*)((byte*)_Pnode + 14);
    }
    internal static unsafe std.el._Node** ElNodeParentLink(std.el._Node* _Pnode)
    {
        return (std.el._Node**)((byte*)_Pnode + 4);
    }
    internal static unsafe void FreeElNode(std.et* e, std.el._Node* _Ptr, uint count)
    {
        // Deletes one el node without touching its neighbours; the caller unlinks it first.
        delete(_Ptr);
    }
    internal static unsafe sbyte* EmNodeIsNilAddr(std.em._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }
    internal static unsafe std.em._Node** EmNodeLeftLink(std.em._Node* _Pnode)
    {
        return (std.em._Node**)_Pnode;
    }
    internal static unsafe std.em._Node** EmNodeParentLink(std.em._Node* _Pnode)
    {
        return (std.em._Node**)((byte*)_Pnode + 4);
    }
    internal static unsafe std.em._Node** EmNodeRightLink(std.em._Node* _Pnode)
    {
        return (std.em._Node**)((byte*)_Pnode + 8);
    }
    internal static unsafe std.em._Node** DdRootLink(std.dd* e)
    {
        // Makes the same head-node hop as the sentinel accessors, but returns the slot at offset 8
        // of the head node. That is the right-link position in the node layout.
        return (std.em._Node**)(*(byte**)((byte*)e + 24) + 8);
    }
    internal static unsafe ushort* EoAsValue(std.eo* _Val)
    {
        // The ushort key starts at the value's own address, so no offset is added.
        return (ushort*)_Val;
    }
    internal static unsafe void FreeEmNode(std.ev* e, std.em._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    internal static unsafe sbyte* TdNodeIsNilAddr(std.td._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }
    internal static unsafe std.td._Node** TdNodeLeftLink(std.td._Node* _Pnode)
    {
        return (std.td._Node**)_Pnode;
    }
    internal static unsafe std.td._Node** TdNodeParentLink(std.td._Node* _Pnode)
    {
        return (std.td._Node**)((byte*)_Pnode + 4);
    }
    internal static unsafe std.td._Node** TdNodeRightLink(std.td._Node* _Pnode)
    {
        return (std.td._Node**)((byte*)_Pnode + 8);
    }
    internal static unsafe std.td._Node** RdRootLink(std.rd* e)
    {
        return (std.td._Node**)(*(byte**)((byte*)e + 24) + 8);
    }
    internal static unsafe ushort* SbAsValue(std.sb* _Val)
    {
        return (ushort*)_Val;
    }
    internal static unsafe void FreeTdNode(std.to* e, std.td._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    internal static unsafe sbyte* TeNodeIsNilAddr(std.te._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }
    internal static unsafe std.te._Node** TeNodeLeftLink(std.te._Node* _Pnode)
    {
        return (std.te._Node**)_Pnode;
    }
    internal static unsafe std.te._Node** TeNodeParentLink(std.te._Node* _Pnode)
    {
        return (std.te._Node**)((byte*)_Pnode + 4);
    }
    internal static unsafe std.te._Node** TeNodeRightLink(std.te._Node* _Pnode)
    {
        return (std.te._Node**)((byte*)_Pnode + 8);
    }
    internal static unsafe std.te._Node** ReRootLink(std.re* e)
    {
        return (std.te._Node**)(*(byte**)((byte*)e + 24) + 8);
    }
    internal static unsafe ushort* ScAsValue(std.sc* _Val)
    {
        return (ushort*)_Val;
    }
    internal static unsafe void FreeTeNode(std.tq* e, std.te._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    internal static unsafe sbyte* TfNodeColorAddr(std.tf._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 44);
    }
    internal static unsafe std.tf._Node** TfNodeParentLink(std.tf._Node* _Pnode)
    {
        return (std.tf._Node**)((byte*)_Pnode + 4);
    }
    internal static unsafe std.tf._Node** RfRootLink(std.rf* e)
    {
        return (std.tf._Node**)(*(byte**)((byte*)e + 24) + 8);
    }
    internal static unsafe void FreeTfNode(std.tr* e, std.tf._Node* _Ptr, uint count)
    {
        // The tf value at offset 12 is not destroyed here. Call ResetTrNodeValue first if the
        // value owns resources.
        delete(_Ptr);
    }
    internal static unsafe sbyte* TgNodeIsNilAddr(std.tg._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 45);
    }
    internal static unsafe std.tg._Node** TgNodeLeftLink(std.tg._Node* _Pnode)
    {
        return (std.tg._Node**)_Pnode;
    }
    internal static unsafe std.tg._Node** TgNodeParentLink(std.tg._Node* _Pnode)
    {
        return (std.tg._Node**)((byte*)_Pnode + 4);
    }
    internal static unsafe std.tg._Node** TgNodeRightLink(std.tg._Node* _Pnode)
    {
        return (std.tg._Node**)((byte*)_Pnode + 8);
    }
    internal static unsafe std.tg._Node** RgRootLink(std.rg* e)
    {
        return (std.tg._Node**)(*(byte**)((byte*)e + 24) + 8);
    }
    internal static unsafe StdBaseView* SdAsValue(std.sd* _Val)
    {
        return (StdBaseView*)_Val;
    }
    internal static unsafe void FreeTgNode(std.tt* e, std.tg._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    internal static unsafe sbyte* ThNodeIsNilAddr(std.th._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 45);
    }
    internal static unsafe std.th._Node** ThNodeLeftLink(std.th._Node* _Pnode)
    {
        return (std.th._Node**)_Pnode;
    }
    internal static unsafe std.th._Node** ThNodeParentLink(std.th._Node* _Pnode)
    {
        return (std.th._Node**)((byte*)_Pnode + 4);
    }
    internal static unsafe std.th._Node** ThNodeRightLink(std.th._Node* _Pnode)
    {
        return (std.th._Node**)((byte*)_Pnode + 8);
    }
    internal static unsafe std.th._Node** RhRootLink(std.rh* e)
    {
        return (std.th._Node**)(*(byte**)((byte*)e + 24) + 8);
    }
    internal static unsafe StdBaseView* SeAsValue(std.se* _Val)
    {
        return (StdBaseView*)_Val;
    }
    internal static unsafe void FreeThNode(std.tv* e, std.th._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    internal static unsafe void FreeTjNode(std.tw* e, std.tj._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    internal static unsafe std.rd.const_iterator* AdvanceRdConstIterator(std.rd.const_iterator* e)
    {
        // The Advance and Retreat wrappers move the iterator in place and return the same pointer,
        // so calls can be chained.
        IncrementRdConstIterator(e);
        return e;
    }
    internal static unsafe std.re.const_iterator* AdvanceReConstIterator(std.re.const_iterator* e)
    {
        IncrementReConstIterator(e);
        return e;
    }
    internal static unsafe std.re.const_iterator* RetreatReConstIterator(std.re.const_iterator* e)
    {
        DecrementReConstIterator(e);
        return e;
    }
    internal static unsafe std.rg.const_iterator* AdvanceRgConstIterator(std.rg.const_iterator* e)
    {
        IncrementRgConstIterator(e);
        return e;
    }
    internal static unsafe std.rg.const_iterator* RetreatRgConstIterator(std.rg.const_iterator* e)
    {
        DecrementRgConstIterator(e);
        return e;
    }
    internal static unsafe std.rf.const_iterator* RetreatRfConstIterator(std.rf.const_iterator* e)
    {
        DecrementRfConstIterator(e);
        return e;
    }
    internal static unsafe std.rf.const_iterator* AdvanceRfConstIterator(std.rf.const_iterator* e)
    {
        IncrementRfConstIterator(e);
        return e;
    }
    internal static unsafe std.rh.const_iterator* AdvanceRhConstIterator(std.rh.const_iterator* e)
    {
        IncrementRhConstIterator(e);
        return e;
    }
    internal static unsafe std.rh.const_iterator* RetreatRhConstIterator(std.rh.const_iterator* e)
    {
        DecrementRhConstIterator(e);
        return e;
    }
    internal static unsafe std.dd.const_iterator* AdvanceDdConstIterator(std.dd.const_iterator* e)
    {
        IncrementDdConstIterator(e);
        return e;
    }
    internal static unsafe std.dd.const_iterator* RetreatDdConstIterator(std.dd.const_iterator* e)
    {
        DecrementDdConstIterator(e);
        return e;
    }
    internal static unsafe sbyte* EmNodeColorAddr(std.em._Node* _Pnode)
    {
        // em, td and te nodes share the colour offset 20; tf, tg and th nodes use 44.
        return (sbyte*)((byte*)_Pnode + 20);
    }
    internal static unsafe std.em._Node** DdSentinelLink(std.dd* e)
    {
        return (std.em._Node**)(*(byte**)((byte*)e + 24) + 4);
    }
    internal static unsafe sbyte* TdNodeColorAddr(std.td._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 20);
    }
    internal static unsafe std.td._Node** RdSentinelLink(std.rd* e)
    {
        return (std.td._Node**)(*(byte**)((byte*)e + 24) + 4);
    }
    internal static unsafe sbyte* TeNodeColorAddr(std.te._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 20);
    }
    internal static unsafe std.te._Node** ReSentinelLink(std.re* e)
    {
        return (std.te._Node**)(*(byte**)((byte*)e + 24) + 4);
    }
    internal static unsafe sbyte* TgNodeColorAddr(std.tg._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 44);
    }
    internal static unsafe std.tg._Node** RgSentinelLink(std.rg* e)
    {
        return (std.tg._Node**)(*(byte**)((byte*)e + 24) + 4);
    }
    internal static unsafe sbyte* ThNodeColorAddr(std.th._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 44);
    }
    internal static unsafe std.th._Node** RhSentinelLink(std.rh* e)
    {
        return (std.th._Node**)(*(byte**)((byte*)e + 24) + 4);
    }
    internal static unsafe void FreeDhTree(std.dh* e, std.el._Node* _Rootnode)
    {
        var p = _Rootnode;
        // A node whose end-marker byte is non-zero is treated as empty. Passing the head node
        // therefore frees nothing, and the head node itself is never deleted by this walk.
        if (*((sbyte*)_Rootnode + 15) == 0)
        {
            // Each pass frees the right subtree by recursion, then steps to the left child and
            // deletes the current node. Recursion depth thus follows right links, while left
            // chains are handled by the loop.
            do
            {
                // Example: root A with left child B and right child C. The first pass frees C's
                // subtree, sets p to B and deletes A. The second pass frees B's right subtree and
                // deletes B. The loop stops when B's left link reaches a node whose end-marker is
                // set.
                FreeDhTree(e, *(std.el._Node**)((byte*)p + 8));
                p = *(std.el._Node**)p;
                // The left link must be read into p before this delete, because the node's memory
                // is gone afterwards.
                delete(_Rootnode);
                _Rootnode = p;
            }
            while (*((sbyte*)p + 15) == 0);
        }
    }
    internal static unsafe void FreeDdTree(std.dd* e, std.em._Node* _Rootnode)
    {
        var p = _Rootnode;
        if (*((sbyte*)_Rootnode + 21) == 0)
        {
            do
            {
                // Same walk as FreeDhTree, with the end-marker byte at offset 21 for em nodes.
                FreeDdTree(e, *(std.em._Node**)((byte*)p + 8));
                p = *(std.em._Node**)p;
                delete(_Rootnode);
                _Rootnode = p;
            }
            while (*((sbyte*)p + 21) == 0);
        }
    }
    internal static unsafe void FreeRdTree(std.rd* e, std.td._Node* _Rootnode)
    {
        var p = _Rootnode;
        if (*((sbyte*)_Rootnode + 21) == 0)
        {
            do
            {
                // Same walk for td nodes, whose end-marker is at offset 21.
                FreeRdTree(e, *(std.td._Node**)((byte*)p + 8));
                p = *(std.td._Node**)p;
                delete(_Rootnode);
                _Rootnode = p;
            }
            while (*((sbyte*)p + 21) == 0);
        }
    }
    internal static unsafe void FreeReTree(std.re* e, std.te._Node* _Rootnode)
    {
        var p = _Rootnode;
        if (*((sbyte*)_Rootnode + 21) == 0)
        {
            do
            {
                // Same walk for te nodes, whose end-marker is at offset 21.
                FreeReTree(e, *(std.te._Node**)((byte*)p + 8));
                p = *(std.te._Node**)p;
                delete(_Rootnode);
                _Rootnode = p;
            }
            while (*((sbyte*)p + 21) == 0);
        }
    }
    /// <summary>
    /// This is the same walk for tf nodes, whose end-marker byte is at offset 45. Each node's value
    /// at offset 12 goes through DestroyStdBaseView before the node's memory is deleted.
    /// </summary>
    internal static unsafe void FreeRfTree(std.rf* e, std.tf._Node* _Rootnode)
    {
        var p = _Rootnode;
        if (*((sbyte*)_Rootnode + 45) == 0)
        {
            do
            {
                FreeRfTree(e, *(std.tf._Node**)((byte*)p + 8));
                p = *(std.tf._Node**)p;
                // The left link is saved into p before the value is destroyed and the node
                // deleted, so the walk can continue after the memory is gone.
                var r = (std.rt*)((byte*)_Rootnode + 12);
                DestroyStdBaseView((StdBaseView*)r);
                delete(_Rootnode);
                _Rootnode = p;
            }
            while (*((sbyte*)p + 45) == 0);
        }
    }
    internal static unsafe void ResetTrNodeValue(std.tr* e, std.tf._Node* _Ptr)
    {
        // Destroys only the value at offset 12. The node's memory stays allocated until FreeTfNode
        // deletes it.
        var p = (std.rt*)((byte*)_Ptr + 12);
        DestroyStdBaseView((StdBaseView*)p);
    }
}
