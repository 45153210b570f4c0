internal partial class Module1
{
    /// <summary>
    /// Returns how many UTF-16 units the first _count bytes of _str convert to, plus one for a
    /// terminator. It calls MultiByteToWideChar with a null output buffer and size 0, so the API
    /// only measures. Example: 5 bytes that map to 5 wide chars give 6.
    /// </summary>
    internal static unsafe uint GetWideLength(sbyte* _str, uint _count)
    {
        // The count is later cast to int for the API, so a value above int.MaxValue is rejected
        // here instead of turning negative.
        if (_count > 2147483647u) { throw new global::System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX."); }
        uint h = (uint)Module1.MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
        // A zero result counts as failure only when there was input. For _count 0 the API reports
        // 0 and the method returns 1, room for the terminator alone.
        if (h == 0u && _count != 0u) { throw new global::System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings."); }
        // An explicit length is passed rather than -1, so the API's count includes no terminator;
        // the extra unit is added here.
        return h + 1u;
    }
    /// <summary>
    /// Converts _count bytes of _src into _dest, which holds _size wide chars, and writes a null
    /// after the last converted char. GetWideLength(sbyte*, uint) returns a size that fits the text
    /// plus that terminator, so its result can be passed as _size.
    /// </summary>
    internal static unsafe void ConvertToWide(char* _dest, uint _size, sbyte* _src, uint _count)
    {
        // Both sizes are cast to int for the API, so each must fit. If either is too large,
        // control falls through to the out-of-range exception at the end.
        if (_size <= 2147483647u)
        {
            if (_count <= 2147483647u)
            {
                uint h = (uint)Module1.MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
                // The terminator goes at index h, written h*2 bytes past _dest, so h must be
                // strictly less than _size. If the converted text fills the whole buffer there is
                // no room for it and the method throws. Example: _size 6 with 5 converted chars
                // puts the null at _dest[5].
                if (h < _size)
                {
                    // A count of 0 is accepted only when _size is 1, a buffer with room for the
                    // terminator alone. With a larger buffer, 0 means the conversion failed.
                    if (h != 0u || _size == 1u)
                    {
                        *(short*)((int)((h * 2u)) + (int)_dest) = 0;
                        return;
                    }
                }

                // Reached when the API filled the buffer completely, or returned 0 for a buffer
                // larger than one char.
                throw new global::System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
            }
        }

        throw new global::System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
    }
    /// <summary>
    /// Builds a managed string from the byte range between the addresses GetAnsiBegin and
    /// GetAnsiEnd report for the native string. The native object is only read.
    /// </summary>
    internal static unsafe string ReadAnsiString(Std.NativeDiagnosticCode* _from_obj)
    {
        return AnsiRangeToString(Module1.GetAnsiBegin(_from_obj), Module1.GetAnsiEnd(_from_obj));
    }
    /// <summary>
    /// Frees the block whose address is stored in the first word of _p. The word keeps the freed
    /// address afterwards, so the same _p must not be released a second time.
    /// </summary>
    internal static unsafe void FreeHeapBlock(Std.ad* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    /// <summary>
    /// Reads the length and the character pointer from the native wide string and copies exactly
    /// that many chars. Embedded null chars are therefore kept, unlike in ReadWideStringAll.
    /// </summary>
    internal static unsafe string ReadWideString(Std.NativeString* _from_obj)
    {
        var u = Module1.GetWideLength(_from_obj);
        var d = Module1.GetWideChars(_from_obj);
        // The length is checked before the cast to int that the String constructor needs; a larger
        // length would otherwise become negative.
        if (u > 2147483647u) { throw new global::System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX."); }
        return new global::System.String(d, 0, (int)u);
    }
    internal static unsafe void DisposeProductManager(Product2.usr.ProductMgr* _saved)
    {
        return;
    }
    /// <summary>
    /// The user-service interface pointer sits in the word at offset 4 of the product manager and
    /// is returned exactly as stored.
    /// </summary>
    internal static unsafe UserFramework2.IBCUserService* GetUserService(Product2.usr.ProductMgr* _saved)
    {
        return *(UserFramework2.IBCUserService**)((int)_saved + 4);
    }
    /// <summary>
    /// Turns the word stored at _p back into a GCHandle and frees it, so the managed object it kept
    /// alive can be collected, then zeroes the word. Converting IntPtr.Zero to a GCHandle throws
    /// InvalidOperationException, so a second call on the same slot throws instead of freeing
    /// again.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseGcHandleDb(db* _p)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)_p);
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        h.Free();
        *(int*)_p = 0;
    }
    internal static unsafe void delete(void* _P, void* _P_user)
    {
        return;
    }
    /// <summary>
    /// Fills the caller-supplied iterator and returns it. Its first word gets the first word of the
    /// Std.dv object and its second word gets the word at offset 24. The equality helpers verify
    /// the first word and compare the second.
    /// </summary>
    internal static unsafe Std.dv.iterator* MakeIterator(Std.dv* _from_obj, Std.dv.iterator* _from_return_val)
    {
        *(int*)((int)_from_return_val + 4) = *(int*)((int)_from_obj + 24);
        *(int*)_from_return_val = *(int*)_from_obj;
        return _from_return_val;
    }
    /// <summary>
    /// Destroys the value in place by treating the Std.dy storage as a native string. The memory
    /// holding it is not freed here.
    /// </summary>
    internal static unsafe void DestroyValue(Std.dy* _p)
    {
        Module1.DestroyAnsiString((Std.NativeDiagnosticCode*)_p);
        return;
    }
    /// <summary>
    /// Same as FreeHeapBlock, for Std.dz: frees the block named by the first word and leaves that
    /// word unchanged.
    /// </summary>
    internal static unsafe void ReleaseDz(Std.dz* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    /// <summary>
    /// Returns the address of the value 12 bytes into the node, after the link words at offsets 0,
    /// 4 and 8. The value is not copied.
    /// </summary>
    internal static unsafe Std.NativeDiagnosticCode* GetNodeValue(Std.ea._Node* _Pnode)
    {
        return (Std.NativeDiagnosticCode*)((int)_Pnode + 12);
    }
    /// <summary>
    /// The result comes straight from pps. The U1 marshalling attribute makes the bool cross native
    /// boundaries as a single byte.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CompareValues(Std.dw* _p, Std.NativeDiagnosticCode* _Left, Std.NativeDiagnosticCode* _Right)
    {
        return Module1.pps(_Left, _Right);
    }
    /// <summary>
    /// Compares two const iterators by their second words after checking their first words. The
    /// left iterator's first word must be non-zero and equal to the right's first word, otherwise
    /// _invalid_parameter_noinfo is called. Example: two iterators made by MakeIterator from the
    /// same object share a first word and are equal when their second words match.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(Std.dv.const_iterator* _from_obj, Std.dv.const_iterator* _Right)
    {
        var _Ptr = (uint)*(int*)_from_obj;
        int _STL_VERIFY_CONDITION_5;
        // The flag is 0 for a null first word and 1 otherwise. The invalid-parameter call is
        // skipped only when the flag is 1 and both first words match.
        if (((int)(_Ptr) == 0))
        {
            _STL_VERIFY_CONDITION_5 = 0;
        }
        else
        {
            _STL_VERIFY_CONDITION_5 = 1;
        }

        if (((byte)(_STL_VERIFY_CONDITION_5)) == 0 || (int)(_Ptr) != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        // If the handler returns, the comparison still goes ahead on the node words at offset 4.
        return *(int*)((int)_from_obj + 4) == *(int*)((int)_Right + 4);
    }
    /// <summary>
    /// Reads the node pointer from the iterator's second word, the same word IteratorEquals
    /// compares.
    /// </summary>
    internal static unsafe Std.ea._Node* GetIteratorNode(Std.dv.const_iterator* _Unchecked)
    {
        return *(Std.ea._Node**)((int)_Unchecked + 4);
    }
    /// <summary>
    /// Node layout used by the Std.ea._Node helpers: left link at 0, parent at 4, right at 8, value
    /// from 12, a flag byte at 44 and, at 45, the byte DestroyTree tests to stop. This returns a
    /// pointer to the byte at 45 so callers can read or set it.
    /// </summary>
    internal static unsafe sbyte* GetNodeIsNil(Std.ea._Node* _Pnode)
    {
        return (sbyte*)((int)_Pnode + 45);
    }
    /// <summary>
    /// The left link is the node's first word, so the node's own address is the slot.
    /// </summary>
    internal static unsafe Std.ea._Node** GetNodeLeftSlot(Std.ea._Node* _Pnode)
    {
        return (Std.ea._Node**)_Pnode;
    }
    internal static unsafe Std.ea._Node** GetNodeParentSlot(Std.ea._Node* _Pnode)
    {
        return (Std.ea._Node**)((int)_Pnode + 4);
    }
    internal static unsafe Std.ea._Node** GetNodeRightSlot(Std.ea._Node* _Pnode)
    {
        return (Std.ea._Node**)((int)_Pnode + 8);
    }
    /// <summary>
    /// Follows the word at offset 24 of the object, the same word MakeIterator stores as an
    /// iterator's second word. Returns the address of that node's right link at offset 8.
    /// </summary>
    internal static unsafe Std.ea._Node** GetHeadRightSlot(Std.dv* _Unchecked)
    {
        return (Std.ea._Node**)(*(int*)((int)_Unchecked + 24) + 8);
    }
    /// <summary>
    /// Only reinterprets the storage; nothing is converted or copied.
    /// </summary>
    internal static unsafe Std.NativeDiagnosticCode* AsValue(Std.dy* _Val)
    {
        return (Std.NativeDiagnosticCode*)_Val;
    }
    /// <summary>
    /// Frees only the node's memory. Destroy any value inside first, for example with
    /// DestroyNodeValue, because it cannot be reached once the block is deleted.
    /// </summary>
    internal static unsafe void DeallocateNode(Std.ec* _p, Std.ea._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    /// <summary>
    /// Pre-increment style: advances the iterator in place through IncrementConstIterator and
    /// returns the same pointer, so calls can be chained.
    /// </summary>
    internal static unsafe Std.dv.const_iterator* IncrementIterator(Std.dv.const_iterator* _from_obj)
    {
        Module1.IncrementConstIterator(_from_obj);
        return _from_obj;
    }
    /// <summary>
    /// Decrement form of IncrementIterator, using DecrementConstIterator and returning the same
    /// pointer.
    /// </summary>
    internal static unsafe Std.dv.const_iterator* DecrementIterator(Std.dv.const_iterator* _from_obj)
    {
        Module1.DecrementConstIterator(_from_obj);
        return _from_obj;
    }
    /// <summary>
    /// Points at the byte at offset 44, next to the stop byte at 45.
    /// </summary>
    internal static unsafe sbyte* GetNodeFlagPtr(Std.ea._Node* _Pnode)
    {
        return (sbyte*)((int)_Pnode + 44);
    }
    /// <summary>
    /// Like GetHeadRightSlot, but returns the slot at offset 4 of the node found through the word
    /// at offset 24.
    /// </summary>
    internal static unsafe Std.ea._Node** GetHeadLeftSlot(Std.dv* _Unchecked)
    {
        return (Std.ea._Node**)(*(int*)((int)_Unchecked + 24) + 4);
    }
    /// <summary>
    /// Frees a subtree starting at _Rootnode. Right branches are handled by a recursive call and
    /// left branches by the loop, so recursion depth grows only with right turns. Each node's value
    /// is destroyed before its memory is freed. A node whose byte at offset 45 is non-zero ends the
    /// walk and is itself left untouched.
    /// </summary>
    internal static unsafe void DestroyTree(Std.dv* _p, Std.ea._Node* _Rootnode)
    {
        Std.ea._Node* _pNext = _Rootnode;
        // Starting on such a node does nothing. This is also how the recursive call on an empty
        // right branch returns.
        if (((int)(*(sbyte*)((int)_Rootnode + 45))) == 0)
        {
            do
            {
                // The right subtree is cleared first, while this node is still allocated and its
                // right link at offset 8 can still be read.
                Module1.DestroyTree(_p, (Std.ea._Node*)*(int*)((int)_pNext + 8));
                // The left link is saved before the delete below, because the node's memory cannot
                // be read once freed. Example: for root A with left child B and right child C, C's
                // subtree goes first, then A is freed and the loop continues at B.
                _pNext = (Std.ea._Node*)*(int*)_pNext;
                Std.dy* _pTrav = (Std.dy*)((int)_Rootnode + 12);
                // The value at offset 12 is released before the node block that holds it.
                Module1.DestroyAnsiString((Std.NativeDiagnosticCode*)_pTrav);
                Module1.delete((void*)_Rootnode);
                _Rootnode = _pNext;
            }
            while (((int)(*(sbyte*)((int)_pNext + 45))) == 0);
        }

        return;
    }
    /// <summary>
    /// Destroys the value at offset 12 of the node without freeing the node. To remove a node
    /// completely, call this first and DeallocateNode after it.
    /// </summary>
    internal static unsafe void DestroyNodeValue(Std.ec* _p, Std.ea._Node* _Ptr)
    {
        Std.dy* _pTrav = (Std.dy*)((int)_Ptr + 12);
        Module1.DestroyAnsiString((Std.NativeDiagnosticCode*)_pTrav);
        return;
    }
    /// <summary>
    /// Exchanges two bytes through a temporary. When both pointers address the same byte, nothing
    /// is written.
    /// </summary>
    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        if (((int)(_Left) != (int)_Right))
        {
            sbyte _Tmp = *_Left;
            *_Left = *_Right;
            *_Right = _Tmp;
        }

        return;
    }
    internal static unsafe void InitializeReceiver(UserFramework2.IReceiver* _p, Std.NativeDiagnosticCode* serviceName, Std.NativeDiagnosticCode* uiName)
    {
        return;
    }
    /// <summary>
    /// The presenter keeps three native strings at offsets 12, 40 and 68. These getters return
    /// their addresses, so writes through the result change the presenter's own string and the
    /// presenter keeps ownership.
    /// </summary>
    internal static unsafe Std.NativeDiagnosticCode* GetTitle(UserFramework2.Presenter.PresenterBase* _p)
    {
        return (Std.NativeDiagnosticCode*)((int)_p + 68);
    }
    internal static unsafe Std.NativeDiagnosticCode* GetDescription(UserFramework2.Presenter.PresenterBase* _p)
    {
        return (Std.NativeDiagnosticCode*)((int)_p + 40);
    }
    internal static unsafe Std.NativeDiagnosticCode* GetIdentifier(UserFramework2.Presenter.PresenterBase* _p)
    {
        return (Std.NativeDiagnosticCode*)((int)_p + 12);
    }
    /// <summary>
    /// Creates the model that serves as this presenter's receiver. It allocates 48 bytes, runs
    /// ConstructSopsUtilityModel on them and returns the result as IReceiver*. The pointer cast
    /// leaves the address unchanged.
    /// </summary>
    internal static unsafe UserFramework2.IReceiver* CreateSopsUtilityReceiver(Product2.usr.SopsUtilityPresenter* _p, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
    {
        Product2.usr.SopsUtilityModel* _Resptr_1 = (Product2.usr.SopsUtilityModel*)@new(48u);
        bool _Resptr_1_ok = false;
        Product2.usr.SopsUtilityModel* _ret = null;
        try
        {
            // If the allocator returns null, construction is skipped and null is returned.
            if (((int)(_Resptr_1) != 0))
            {
                _ret = Module1.ConstructSopsUtilityModel(_Resptr_1, (UserFramework2.IPresenter*)_p, modelWrapper);
            }

            // The flag becomes true only after construction returns. The finally block therefore
            // frees the raw memory exactly when the constructor threw, and the exception then
            // propagates.
            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Resptr_1);
            }

        }

        return (UserFramework2.IReceiver*)_ret;
    }
    /// <summary>
    /// Each call creates a new managed wrapper; nothing is cached here.
    /// </summary>
    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateSopsModelWrapper(Product2.usr.SopsUtilityPresenter* _p)
    {
        return new Ixrano.Sdp.Product.User.SopsUtilityModelWrapper();
    }
    /// <summary>
    /// Passes two values to luy: the word stored at offset 48 of the model, and the address 4 bytes
    /// into the model as an rb.IRequestBrokerListener pointer.
    /// </summary>
    internal static unsafe void AttachBrokerListener(Product2.usr.ViewEmissionDTCModel* _this)
    {
        Product2.usr.ViewEmissionDTCModel* _tmp_0_;
        if (((int)(_this) != 0))
        {
            // The listener parameter gets this adjusted address rather than _this itself. A null
            // _this gives a null listener.
            _tmp_0_ = (Product2.usr.ViewEmissionDTCModel*)((int)_this + 4);
        }
        else
        {
            _tmp_0_ = null;
        }

        Module1.luy(*(int*)((int)_this + 48), (rb.IRequestBrokerListener*)_tmp_0_);
        return;
    }
    /// <summary>
    /// Same shape as MakeIterator, for Std.bp. The iterator's first word is the object's first word
    /// and its second word is the word at offset 20.
    /// </summary>
    internal static unsafe Std.bp.bq* BeginRange(Std.bp* _from_obj, Std.bp.bq* _from_return_val)
    {
        *(int*)((int)_from_return_val + 4) = *(int*)((int)_from_obj + 20);
        *(int*)_from_return_val = *(int*)_from_obj;
        return _from_return_val;
    }
    /// <summary>
    /// Inequality form of the iterator check for Std.bp.bq. It runs the same first-word
    /// verification, then returns true when the second words differ.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEquals(Std.bp.bq* _from_obj, Std.bp.bq* _Right)
    {
        var _Ptr = (uint)*(int*)_from_obj;
        int _STL_VERIFY_CONDITION_5;
        if (((int)(_Ptr) == 0))
        {
            _STL_VERIFY_CONDITION_5 = 0;
        }
        else
        {
            _STL_VERIFY_CONDITION_5 = 1;
        }

        if (((byte)(_STL_VERIFY_CONDITION_5)) == 0 || (int)(_Ptr) != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((int)_from_obj + 4) != *(int*)((int)_Right + 4);
    }
    /// <summary>
    /// Same handle release as ReleaseGcHandleDb, for an ej slot: frees the handle in the first
    /// word, then zeroes that word.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseGcHandleEj(ej* _p)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)_p);
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        h.Free();
        *(int*)_p = 0;
    }
    /// <summary>
    /// Returns true when two Std.ef.eg iterators hold different second words, after the usual check
    /// that their first words are non-zero and equal.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorsDiffer(Std.ef.eg* _from_obj, Std.ef.eg* _Right)
    {
        var _Ptr = (uint)*(int*)_from_obj;
        int _STL_VERIFY_CONDITION_5;
        if (((int)(_Ptr) == 0))
        {
            _STL_VERIFY_CONDITION_5 = 0;
        }
        else
        {
            _STL_VERIFY_CONDITION_5 = 1;
        }

        if (((byte)(_STL_VERIFY_CONDITION_5)) == 0 || (int)(_Ptr) != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((int)_from_obj + 4) != *(int*)((int)_Right + 4);
    }
    internal static unsafe void ReleaseNodeBlock(Std.ep* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    /// <summary>
    /// Equality form for Std.bp.bq. Once verification passes, it gives the opposite result to
    /// IteratorNotEquals for the same pair.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals2(Std.bp.bq* _from_obj, Std.bp.bq* _Right)
    {
        var _Ptr = (uint)*(int*)_from_obj;
        int _STL_VERIFY_CONDITION_5;
        if (((int)(_Ptr) == 0))
        {
            _STL_VERIFY_CONDITION_5 = 0;
        }
        else
        {
            _STL_VERIFY_CONDITION_5 = 1;
        }

        if (((byte)(_STL_VERIFY_CONDITION_5)) == 0 || (int)(_Ptr) != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((int)_from_obj + 4) == *(int*)((int)_Right + 4);
    }
    /// <summary>
    /// Allocates a 4-byte block, stores the address of _p in it and writes the block's address into
    /// the first word of _p, so the object and the block point at each other. Returns _p.
    /// </summary>
    internal static unsafe Std.ep* CreateAuxContainer(Std.ep* _p, Std.NativeTrivialOne* _Al)
    {
        Std.ep* _pNewSeq = _p;
        void* _Resptr_1 = @new(4u);
        Std._Aux_cont* _Storage1 = (Std._Aux_cont*)_Resptr_1;
        bool _Resptr_1_ok = false;
        Std._Aux_cont* _tmp_1_ = null;
        try
        {
            // A null allocation leaves _tmp_1_ null, and null is then written into the first word
            // of _p.
            if (((int)(_Resptr_1) != 0))
            {
                *(void**)_Resptr_1 = _p;
                _tmp_1_ = (Std._Aux_cont*)_Resptr_1;
            }

            // As in the receiver factories, the flag records that the body finished. The cleanup
            // call in the finally block runs only if the store threw.
            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Storage1, _Resptr_1);
            }

        }

        *(Std._Aux_cont**)_pNewSeq = _tmp_1_;
        return _pNewSeq;
    }
    internal static unsafe void DeallocateEqNode(Std.er* _p, Std.eq._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    /// <summary>
    /// Same create-and-construct pattern as CreateSopsUtilityReceiver, with 80 bytes and
    /// ConstructViewEmissionDTCModel. A null allocation returns null.
    /// </summary>
    internal static unsafe UserFramework2.IReceiver* CreateViewEmissionDtcReceiver(Product2.usr.ViewEmissionDTCPresenter* _p, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
    {
        Product2.usr.ViewEmissionDTCModel* _Resptr_1 = (Product2.usr.ViewEmissionDTCModel*)@new(80u);
        bool _Resptr_1_ok = false;
        Product2.usr.ViewEmissionDTCModel* _ret = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                _ret = Module1.ConstructViewEmissionDTCModel(_Resptr_1, (UserFramework2.IPresenter*)_p, modelWrapper);
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Resptr_1);
            }

        }

        return (UserFramework2.IReceiver*)_ret;
    }
    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateViewEmissionDtcModelWrapper(Product2.usr.ViewEmissionDTCPresenter* _p)
    {
        return new Ixrano.Sdp.Product.User.ViewEmissionDTCModelWrapper();
    }
    /// <summary>
    /// Uses the char* String constructor, which stops at the first null char. Any text after an
    /// embedded null is not included, unlike in ReadWideString.
    /// </summary>
    internal static unsafe string ReadWideStringAll(Std.NativeString* s)
    {
        var d = Module1.GetWideChars(s);
        return new global::System.String(d);
    }
    /// <summary>
    /// Returns true when the two iterators' second words differ, after the same first-word
    /// verification as the other iterator helpers.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CompareBuIterators(Std.NativeValueBlock.bu* _from_obj, Std.NativeValueBlock.bu* _Right)
    {
        var _Ptr = (uint)*(int*)_from_obj;
        int _STL_VERIFY_CONDITION_5;
        if (((int)(_Ptr) == 0))
        {
            _STL_VERIFY_CONDITION_5 = 0;
        }
        else
        {
            _STL_VERIFY_CONDITION_5 = 1;
        }

        if (((byte)(_STL_VERIFY_CONDITION_5)) == 0 || (int)(_Ptr) != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((int)_from_obj + 4) != *(int*)((int)_Right + 4);
    }
    internal static unsafe void ReleaseEw(Std.ew* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    /// <summary>
    /// Runs ice first, while the block at offset 20 is still allocated. It then frees that block
    /// and zeroes the word, so a later clear finds 0 instead of a freed address.
    /// </summary>
    internal static unsafe void ClearContainer(Std.NativeValueBlock* _p)
    {
        Module1.ice(_p);
        Module1.delete((void*)*(int*)((int)_p + 20));
        *(int*)((int)_p + 20) = 0;
        return;
    }
    internal static unsafe void DeallocateDhNode(Std.ex* _p, Std.dh._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    /// <summary>
    /// Initialization consists of one call to idn with the model and serviceName.
    /// </summary>
    internal static unsafe void InitializeProductCreationModel(Product2.usr.ProductCreationModel* _this, Std.NativeDiagnosticCode* serviceName, Std.NativeDiagnosticCode* uiName)
    {
        Module1.idn(_this, serviceName);
        return;
    }
    /// <summary>
    /// The model keeps a GCHandle to its managed wrapper in the word at offset 96. The handle is
    /// resolved and the wrapper is told to close its dialog, passing true. The handle is not freed,
    /// so the wrapper stays reachable. If the target is not a CreateProductModelWrapper, the cast
    /// throws InvalidCastException.
    /// </summary>
    internal static unsafe void CloseProductDialog(Product2.usr.ProductCreationModel* _this)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)((int)_this + 96));
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        ((Ixrano.Sdp.Product.User.CreateProductModelWrapper)h.Target).CloseDialog(true);
        return;
    }
    /// <summary>
    /// Recomputes the byte at offset 100. It becomes 1 when any of four check pairs has its first
    /// check enabled and its second disabled: Ecp without Eco, Ebq without Ebr, Eba without Ebb,
    /// Ead without Eac. Only when no pair trips does ids run.
    /// </summary>
    internal static unsafe void UpdateEditableState(Product2.usr.ProductCreationModel* _this)
    {
        *(sbyte*)((int)_this + 100) = 0;
        // Each pair can only set the byte, never clear it, so the order of the four tests does not
        // change the outcome. Every first check runs even after an earlier pair has set the byte.
        if (Module1.IsEcpEnabled())
        {
            if (false == Module1.IsEcoEnabled())
            {
                *(sbyte*)((int)_this + 100) = 1;
            }

        }

        if (Module1.IsEbqEnabled())
        {
            if (false == Module1.IsEbrEnabled())
            {
                *(sbyte*)((int)_this + 100) = 1;
            }

        }

        if (Module1.IsEbaEnabled())
        {
            if (false == Module1.IsEbbEnabled())
            {
                *(sbyte*)((int)_this + 100) = 1;
            }

        }

        if (Module1.IsEadEnabled())
        {
            if (false == Module1.IsEacEnabled())
            {
                *(sbyte*)((int)_this + 100) = 1;
            }

        }

        // Example: Ecp enabled and Eco disabled set the byte to 1, and ids is skipped. If every
        // enabled first check has its partner enabled, the byte stays 0 and ids is called.
        if (((int)(*(byte*)((int)_this + 100))) != 1)
        {
            *(sbyte*)((int)_this + 100) = 0;
            Module1.ids(_this);
        }

        return;
    }
    /// <summary>
    /// Frees the GCHandle kept in the first word of the ft slot and zeroes that word. After this,
    /// GetCreateProductWrapper on the same slot throws.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseGcHandleFt(ft* _p)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)_p);
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        h.Free();
        *(int*)_p = 0;
    }
    /// <summary>
    /// Resolves the GCHandle in the first word of the ft slot to its CreateProductModelWrapper
    /// target without freeing it. A zeroed slot makes the conversion throw
    /// InvalidOperationException.
    /// </summary>
    internal static unsafe Ixrano.Sdp.Product.User.CreateProductModelWrapper GetCreateProductWrapper(ft* _this)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)_this);
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        return (Ixrano.Sdp.Product.User.CreateProductModelWrapper)(h.Target);
    }
    /// <summary>
    /// Performs the same lookup as GetCreateProductWrapper, under the same rules for zeroed slots
    /// and target type.
    /// </summary>
    internal static unsafe Ixrano.Sdp.Product.User.CreateProductModelWrapper GetCreateProductWrapperFromHandle(ft* _p)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)_p);
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        return (Ixrano.Sdp.Product.User.CreateProductModelWrapper)(h.Target);
    }
    /// <summary>
    /// Returns true when two Std.NativeRecord.fa iterators hold different second words, after the
    /// first-word verification.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorsDiffer2(Std.NativeRecord.fa* _from_obj, Std.NativeRecord.fa* _Right)
    {
        var _Ptr = (uint)*(int*)_from_obj;
        int _STL_VERIFY_CONDITION_5;
        if (((int)(_Ptr) == 0))
        {
            _STL_VERIFY_CONDITION_5 = 0;
        }
        else
        {
            _STL_VERIFY_CONDITION_5 = 1;
        }

        if (((byte)(_STL_VERIFY_CONDITION_5)) == 0 || (int)(_Ptr) != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((int)_from_obj + 4) != *(int*)((int)_Right + 4);
    }
    internal static unsafe void ReleaseGe(Std.ge* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    internal static unsafe void ReleaseGq(Std.gq* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    internal static unsafe void ReleaseGr(Std.gr* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    /// <summary>
    /// Same clear sequence as ClearContainer, for Std.bp: ifg runs first, then the block at offset
    /// 20 is freed and its word zeroed.
    /// </summary>
    internal static unsafe void ClearBpContainer(Std.bp* _p)
    {
        Module1.ifg(_p);
        Module1.delete((void*)*(int*)((int)_p + 20));
        *(int*)((int)_p + 20) = 0;
        return;
    }
    /// <summary>
    /// Same back-pointer setup as CreateAuxContainer, for Std.ge. A 4-byte block holding the
    /// address of _p is written into the first word of _p.
    /// </summary>
    internal static unsafe Std.ge* CreateGeAuxContainer(Std.ge* _p, Std.NativeTrivialTwo* _Al)
    {
        Std.ge* _pNewSeq = _p;
        void* _Resptr_1 = @new(4u);
        Std._Aux_cont* _Storage1 = (Std._Aux_cont*)_Resptr_1;
        bool _Resptr_1_ok = false;
        Std._Aux_cont* _tmp_1_ = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                *(void**)_Resptr_1 = _p;
                _tmp_1_ = (Std._Aux_cont*)_Resptr_1;
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Storage1, _Resptr_1);
            }

        }

        *(Std._Aux_cont**)_pNewSeq = _tmp_1_;
        return _pNewSeq;
    }
    /// <summary>
    /// Back-pointer setup for Std.ew, identical in steps to CreateAuxContainer.
    /// </summary>
    internal static unsafe Std.ew* CreateEwAuxContainer(Std.ew* _p, Std.NativeTrivialThree* _Al)
    {
        Std.ew* _pNewSeq = _p;
        void* _Resptr_1 = @new(4u);
        Std._Aux_cont* _Storage1 = (Std._Aux_cont*)_Resptr_1;
        bool _Resptr_1_ok = false;
        Std._Aux_cont* _tmp_1_ = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                *(void**)_Resptr_1 = _p;
                _tmp_1_ = (Std._Aux_cont*)_Resptr_1;
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Storage1, _Resptr_1);
            }

        }

        *(Std._Aux_cont**)_pNewSeq = _tmp_1_;
        return _pNewSeq;
    }
    /// <summary>
    /// Back-pointer setup for Std.gq, identical in steps to CreateAuxContainer.
    /// </summary>
    internal static unsafe Std.gq* CreateGqAuxContainer(Std.gq* _p, Std.NativeTrivialFour* _Al)
    {
        Std.gq* _pNewSeq = _p;
        void* _Resptr_1 = @new(4u);
        Std._Aux_cont* _Storage1 = (Std._Aux_cont*)_Resptr_1;
        bool _Resptr_1_ok = false;
        Std._Aux_cont* _tmp_1_ = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                *(void**)_Resptr_1 = _p;
                _tmp_1_ = (Std._Aux_cont*)_Resptr_1;
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Storage1, _Resptr_1);
            }

        }

        *(Std._Aux_cont**)_pNewSeq = _tmp_1_;
        return _pNewSeq;
    }
    internal static unsafe void DeallocateGsNode(Std.gu* _p, Std.gs._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    internal static unsafe void DeallocateDfNode(Std.gw* _p, Std.df._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    internal static unsafe void DeallocateGtNode(Std.gx* _p, Std.gt._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    /// <summary>
    /// Copy-constructs a native string from _Val into memory the caller already owns at _Ptr;
    /// nothing is allocated here. A null _Ptr skips construction without error.
    /// </summary>
    internal static unsafe void ConstructStringInPlace(Std.NativeTrivialTwo* _this, Std.NativeDiagnosticCode* _Ptr, Std.NativeDiagnosticCode* _Val)
    {
        Std.NativeDiagnosticCode* _newvec;
        void* _Resptr_1 = (void*)_Ptr;
        _newvec = _Ptr;
        bool _Resptr_1_ok = false;
        // If CopyConstructAnsiString throws, the finally block runs the two-argument delete on the
        // same address before the exception propagates.
        try
        {
            if (((int)(_Ptr) != 0))
            {
                Module1.CopyConstructAnsiString(_Ptr, _Val);
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_newvec, _Resptr_1);
            }

        }

        return;
    }
    /// <summary>
    /// Wide-string form of ConstructStringInPlace. It copies _Val into caller-owned memory at _Ptr
    /// with CopyConstructWideString, under the same null and exception rules.
    /// </summary>
    internal static unsafe void ConstructWideStringInPlace(Std.NativeTrivialThree* _this, Std.NativeString* _Ptr, Std.NativeString* _Val)
    {
        Std.NativeString* _newvec;
        void* _Resptr_1 = (void*)_Ptr;
        _newvec = _Ptr;
        bool _Resptr_1_ok = false;
        try
        {
            if (((int)(_Ptr) != 0))
            {
                Module1.CopyConstructWideString(_Ptr, _Val);
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_newvec, _Resptr_1);
            }

        }

        return;
    }
    /// <summary>
    /// Tag dispatch: a default forward_iterator_tag value selects the forward-iterator form of
    /// InsertForwardRange. The tag carries no data, and the three iterators are passed by value.
    /// </summary>
    internal static unsafe void InsertRangeAt(Std.NativeValueBlock* _p, Std.NativeValueBlock.bu _Where, Std.NativeValueBlock.bu _First, Std.NativeValueBlock.bu _Last)
    {
        Std.forward_iterator_tag _Iter_cat = default(Std.forward_iterator_tag);
        Module1.InsertForwardRange(_p, _Where, _First, _Last, _Iter_cat);
    }
    /// <summary>
    /// Same create-and-construct pattern with 104 bytes and ConstructProductCreationModel. The raw
    /// block is freed only if the constructor throws.
    /// </summary>
    internal static unsafe UserFramework2.IReceiver* CreateProductCreationReceiver(Product2.usr.ProductCreationPresenter* _p, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
    {
        Product2.usr.ProductCreationModel* _Resptr_1 = (Product2.usr.ProductCreationModel*)@new(104u);
        bool _Resptr_1_ok = false;
        Product2.usr.ProductCreationModel* _ret = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                _ret = Module1.ConstructProductCreationModel(_Resptr_1, (UserFramework2.IPresenter*)_p, modelWrapper);
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Resptr_1);
            }

        }

        return (UserFramework2.IReceiver*)_ret;
    }
    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateProductCreationModelWrapper(Product2.usr.ProductCreationPresenter* _p)
    {
        return new Ixrano.Sdp.Product.User.CreateProductModelWrapper();
    }
    internal static unsafe void InitializeGenericDlgModel(Product2.usr.GenericDlgModel* _p)
    {
        return;
    }
    internal static unsafe void DisposeGenericDlgModel(Product2.usr.GenericDlgModel* _p)
    {
        return;
    }
    /// <summary>
    /// The managed wrapper's GCHandle sits at offset 72 of the model. The step pointer is passed
    /// through unchanged to OpenDialog, and the handle stays allocated.
    /// </summary>
    internal static unsafe void OpenGenericDialog(Product2.usr.GenericDlgModel* _this, gmf.Step* step)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)((int)_this + 72));
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        ((Ixrano.Sdp.Product.User.GenericDlgModelWrapper)h.Target).OpenDialog(step);
        return;
    }
    /// <summary>
    /// Same create-and-construct pattern with 76 bytes and ConstructGenericDlgModel.
    /// </summary>
    internal static unsafe UserFramework2.IReceiver* CreateGenericDlgReceiver(Product2.usr.GenericDlgPresenter* _p, Ixrano.Sdp.UserFramework.IModelWrapper wrapper)
    {
        Product2.usr.GenericDlgModel* _Resptr_1 = (Product2.usr.GenericDlgModel*)@new(76u);
        bool _Resptr_1_ok = false;
        Product2.usr.GenericDlgModel* _ret = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                _ret = Module1.ConstructGenericDlgModel(_Resptr_1, (UserFramework2.IPresenter*)_p, wrapper);
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Resptr_1);
            }

        }

        return (UserFramework2.IReceiver*)_ret;
    }
    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateGenericDlgModelWrapper(Product2.usr.GenericDlgPresenter* _p)
    {
        return new Ixrano.Sdp.Product.User.GenericDlgModelWrapper();
    }
    /// <summary>
    /// Frees the GCHandle in the first word of the hj slot and zeroes that word; a second call
    /// throws.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseGcHandleHj(hj* _p)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)_p);
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        h.Free();
        *(int*)_p = 0;
    }
    /// <summary>
    /// Same create-and-construct pattern with 108 bytes and ConstructNavigationPathModel.
    /// </summary>
    internal static unsafe UserFramework2.IReceiver* CreateNavigationPathReceiver(Product2.usr.NavigationPathPresenter* _p, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
    {
        Product2.usr.NavigationPathModel* _Resptr_1 = (Product2.usr.NavigationPathModel*)@new(108u);
        bool _Resptr_1_ok = false;
        Product2.usr.NavigationPathModel* _ret = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                _ret = Module1.ConstructNavigationPathModel(_Resptr_1, (UserFramework2.IPresenter*)_p, modelWrapper);
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Resptr_1);
            }

        }

        return (UserFramework2.IReceiver*)_ret;
    }
    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateNavigationPathModelWrapper(Product2.usr.NavigationPathPresenter* _p)
    {
        return new Ixrano.Sdp.Product.User.NavigationPathModelWrapper();
    }
    /// <summary>
    /// Frees the GCHandle in the first word of the hm slot and zeroes that word.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseGcHandleHm(hm* _p)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)_p);
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        h.Free();
        *(int*)_p = 0;
    }
    /// <summary>
    /// Same pattern as CreateNavigationPathReceiver, also 108 bytes, but constructing a
    /// SpecificationNavigationPathModel.
    /// </summary>
    internal static unsafe UserFramework2.IReceiver* CreateSpecNavigationPathReceiver(Product2.usr.SpecificationNavigationPathPresenter* _p, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
    {
        Product2.usr.SpecificationNavigationPathModel* _Resptr_1 = (Product2.usr.SpecificationNavigationPathModel*)@new(108u);
        bool _Resptr_1_ok = false;
        Product2.usr.SpecificationNavigationPathModel* _ret = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                _ret = Module1.ConstructSpecificationNavigationPathModel(_Resptr_1, (UserFramework2.IPresenter*)_p, modelWrapper);
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Resptr_1);
            }

        }

        return (UserFramework2.IReceiver*)_ret;
    }
    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateSpecNavigationPathModelWrapper(Product2.usr.SpecificationNavigationPathPresenter* _p)
    {
        return new Ixrano.Sdp.Product.User.SpecificationNavigationPathModelWrapper();
    }
    /// <summary>
    /// The model's SDP3String at offset 56 is updated in place through AssignSdp3String rather than
    /// being replaced by a pointer.
    /// </summary>
    internal static unsafe void AssignNavigationPath(Product2.usr.VehicleIdentificationModel* _this, UserFramework2.SDP3String* navPath)
    {
        Module1.AssignSdp3String((UserFramework2.SDP3String*)((int)_this + 56), navPath);
        return;
    }
    /// <summary>
    /// Frees the GCHandle in the first word of the ih slot and zeroes that word.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseGcHandleIh(ih* _p)
    {
        global::System.IntPtr i = new global::System.IntPtr(*(int*)_p);
        global::System.Runtime.InteropServices.GCHandle h = (global::System.Runtime.InteropServices.GCHandle)(i);
        h.Free();
        *(int*)_p = 0;
    }
    internal static unsafe void ReleaseIr(Std.ir* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    internal static unsafe void ReleaseIz(Std.iz* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    internal static unsafe void ReleaseJa(Std.ja* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    internal static unsafe void ReleaseJb(Std.jb* _p)
    {
        Module1.delete((void*)*(int*)_p);
        return;
    }
    /// <summary>
    /// Same clear sequence as ClearContainer, with ikr run first on the Std.hr object.
    /// </summary>
    internal static unsafe void ClearHrContainer(Std.hr* _p)
    {
        Module1.ikr(_p);
        Module1.delete((void*)*(int*)((int)_p + 20));
        *(int*)((int)_p + 20) = 0;
        return;
    }
    /// <summary>
    /// Back-pointer setup for Std.ir, identical in steps to CreateAuxContainer.
    /// </summary>
    internal static unsafe Std.ir* CreateIrAuxContainer(Std.ir* _p, Std.ik* _Al)
    {
        Std.ir* _pNewSeq = _p;
        void* _Resptr_1 = @new(4u);
        Std._Aux_cont* _Storage1 = (Std._Aux_cont*)_Resptr_1;
        bool _Resptr_1_ok = false;
        Std._Aux_cont* _tmp_1_ = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                *(void**)_Resptr_1 = _p;
                _tmp_1_ = (Std._Aux_cont*)_Resptr_1;
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Storage1, _Resptr_1);
            }

        }

        *(Std._Aux_cont**)_pNewSeq = _tmp_1_;
        return _pNewSeq;
    }
    /// <summary>
    /// Same clear sequence as ClearContainer, with iku run first on the Std.hu object.
    /// </summary>
    internal static unsafe void ClearHuContainer(Std.hu* _p)
    {
        Module1.iku(_p);
        Module1.delete((void*)*(int*)((int)_p + 20));
        *(int*)((int)_p + 20) = 0;
        return;
    }
    /// <summary>
    /// Back-pointer setup for Std.iz, identical in steps to CreateAuxContainer.
    /// </summary>
    internal static unsafe Std.iz* CreateIzAuxContainer(Std.iz* _p, Std.iu* _Al)
    {
        Std.iz* _pNewSeq = _p;
        void* _Resptr_1 = @new(4u);
        Std._Aux_cont* _Storage1 = (Std._Aux_cont*)_Resptr_1;
        bool _Resptr_1_ok = false;
        Std._Aux_cont* _tmp_1_ = null;
        try
        {
            if (((int)(_Resptr_1) != 0))
            {
                *(void**)_Resptr_1 = _p;
                _tmp_1_ = (Std._Aux_cont*)_Resptr_1;
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_Storage1, _Resptr_1);
            }

        }

        *(Std._Aux_cont**)_pNewSeq = _tmp_1_;
        return _pNewSeq;
    }
    /// <summary>
    /// Std.je._Node layout: left link at 0, parent at 4, right at 8, flag byte at 68 and stop byte
    /// at 69. This is wider than the Std.ea._Node layout, whose bytes sit at 44 and 45.
    /// </summary>
    internal static unsafe sbyte* GetJeNodeIsNil(Std.je._Node* _pNode)
    {
        return (sbyte*)((int)_pNode + 69);
    }
    internal static unsafe Std.je._Node** GetJeNodeLeftSlot(Std.je._Node* _pNode)
    {
        return (Std.je._Node**)_pNode;
    }
    internal static unsafe Std.je._Node** GetJeNodeRightSlot(Std.je._Node* _pNode)
    {
        return (Std.je._Node**)((int)_pNode + 8);
    }
    /// <summary>
    /// Follows the word at offset 24 of the Std.hx object, then returns the address of the slot at
    /// offset 4 of that node.
    /// </summary>
    internal static unsafe Std.je._Node** GetHxSentinelSlot(Std.hx* _Unchecked)
    {
        return (Std.je._Node**)(*(int*)((int)_Unchecked + 24) + 4);
    }
    /// <summary>
    /// Equality check for Std.hx iterators: verifies the first words, then compares the node words
    /// at offset 4.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HxIteratorEquals(Std.hx.const_iterator* _from_obj, Std.hx.const_iterator* _Right)
    {
        var _Ptr = (uint)*(int*)_from_obj;
        int _STL_VERIFY_CONDITION_5;
        if (((int)(_Ptr) == 0))
        {
            _STL_VERIFY_CONDITION_5 = 0;
        }
        else
        {
            _STL_VERIFY_CONDITION_5 = 1;
        }

        if (((byte)(_STL_VERIFY_CONDITION_5)) == 0 || (int)(_Ptr) != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((int)_from_obj + 4) == *(int*)((int)_Right + 4);
    }
    /// <summary>
    /// Std.jf._Node uses the same offsets as Std.je._Node, with the stop byte at 69.
    /// </summary>
    internal static unsafe sbyte* GetJfNodeIsNil(Std.jf._Node* _pNode)
    {
        return (sbyte*)((int)_pNode + 69);
    }
    internal static unsafe Std.jf._Node** GetJfNodeLeftSlot(Std.jf._Node* _pNode)
    {
        return (Std.jf._Node**)_pNode;
    }
    internal static unsafe Std.jf._Node** GetJfNodeRightSlot(Std.jf._Node* _pNode)
    {
        return (Std.jf._Node**)((int)_pNode + 8);
    }
    /// <summary>
    /// Follows the word at offset 24 of the Std.hy object, then returns the slot at offset 4 of
    /// that node.
    /// </summary>
    internal static unsafe Std.jf._Node** GetHySentinelSlot(Std.hy* _Unchecked)
    {
        return (Std.jf._Node**)(*(int*)((int)_Unchecked + 24) + 4);
    }
    /// <summary>
    /// Equality check for Std.hy iterators, with the same verification and second-word comparison
    /// as HxIteratorEquals.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HyIteratorEquals(Std.hy.const_iterator* _from_obj, Std.hy.const_iterator* _Right)
    {
        var _Ptr = (uint)*(int*)_from_obj;
        int _STL_VERIFY_CONDITION_5;
        if (((int)(_Ptr) == 0))
        {
            _STL_VERIFY_CONDITION_5 = 0;
        }
        else
        {
            _STL_VERIFY_CONDITION_5 = 1;
        }

        if (((byte)(_STL_VERIFY_CONDITION_5)) == 0 || (int)(_Ptr) != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((int)_from_obj + 4) == *(int*)((int)_Right + 4);
    }
    internal static unsafe void DeallocateJcNode(Std.jg* _p, Std.jc._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    internal static unsafe void DeallocateJdNode(Std.jh* _p, Std.jd._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    internal static unsafe sbyte* GetJeNodeFlagPtr(Std.je._Node* _pNode)
    {
        return (sbyte*)((int)_pNode + 68);
    }
    internal static unsafe Std.je._Node** GetJeNodeParentSlot(Std.je._Node* _pNode)
    {
        return (Std.je._Node**)((int)_pNode + 4);
    }
    internal static unsafe void DeallocateJeNode(Std.ji* _p, Std.je._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    internal static unsafe sbyte* GetJfNodeFlagPtr(Std.jf._Node* _pNode)
    {
        return (sbyte*)((int)_pNode + 68);
    }
    internal static unsafe Std.jf._Node** GetJfNodeParentSlot(Std.jf._Node* _pNode)
    {
        return (Std.jf._Node**)((int)_pNode + 4);
    }
    internal static unsafe void DeallocateJfNode(Std.jj* _p, Std.jf._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
        return;
    }
    /// <summary>
    /// Constructs a Std.ic value in place at _Ptr from _Val through iml, which receives both
    /// addresses as Std.hy pointers. A null _Ptr skips construction, and a throw triggers the same
    /// cleanup call as in ConstructStringInPlace.
    /// </summary>
    internal static unsafe void ConstructIcInPlace(Std.ik* _this, Std.ic* _Ptr, Std.ic* _Val)
    {
        Std.ic* _newvec;
        void* _Resptr_1 = (void*)_Ptr;
        _newvec = _Ptr;
        bool _Resptr_1_ok = false;
        try
        {
            if (((int)(_Ptr) != 0))
            {
                Module1.iml((Std.hy*)_Ptr, (Std.hy*)_Val);
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_newvec, _Resptr_1);
            }

        }

        return;
    }
    /// <summary>
    /// Constructs a Std.hz value in place at _Ptr from _Val through imk, with both addresses passed
    /// as Std.hx pointers. The null and exception rules are the same as ConstructIcInPlace.
    /// </summary>
    internal static unsafe void ConstructHzInPlace(Std.iu* _this, Std.hz* _Ptr, Std.hz* _Val)
    {
        Std.hz* _newvec;
        void* _Resptr_1 = (void*)_Ptr;
        _newvec = _Ptr;
        bool _Resptr_1_ok = false;
        try
        {
            if (((int)(_Ptr) != 0))
            {
                Module1.imk((Std.hx*)_Ptr, (Std.hx*)_Val);
            }

            _Resptr_1_ok = true;
        }
        finally
        {
            if (!_Resptr_1_ok)
            {
                Module1.delete((void*)_newvec, _Resptr_1);
            }

        }

        return;
    }
    /// <summary>
    /// Same walk as DestroyTree, for Std.jf._Node: recurse into the right link, loop down the left
    /// link, and stop at nodes whose byte at offset 69 is non-zero. Each node's value at offset 12
    /// is released with ijf before the node is freed.
    /// </summary>
    internal static unsafe void DestroyJfTree(Std.hy* _p, Std.jf._Node* _Rootnode)
    {
        Std.jf._Node* _pNext = _Rootnode;
        if (((int)(*(sbyte*)((int)_Rootnode + 69))) == 0)
        {
            do
            {
                Module1.DestroyJfTree(_p, (Std.jf._Node*)*(int*)((int)_pNext + 8));
                // The left link is read before the delete below frees the node's memory.
                _pNext = (Std.jf._Node*)*(int*)_pNext;
                Std.ig* _pTrav = (Std.ig*)((int)_Rootnode + 12);
                Module1.ijf(_pTrav);
                Module1.delete((void*)_Rootnode);
                _Rootnode = _pNext;
            }
            while (((int)(*(sbyte*)((int)_pNext + 69))) == 0);
        }

        return;
    }
}
