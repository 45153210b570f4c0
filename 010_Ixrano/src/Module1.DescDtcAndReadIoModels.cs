/*
 * Provides the native-side helpers behind several ECU user models. The first group works directly
 * on red-black-tree nodes by byte offset: the left, parent and right links sit at offsets 0, 4 and
 * 8, the value starts at 12, and single flag bytes sit further in. Next come iterator comparisons,
 * which first check that both iterators belong to the same container, and deallocators that
 * release raw node or buffer memory. Factory methods allocate a fixed-size native model for a
 * presenter and free that memory if the model's constructor throws. Bridge methods turn a native
 * object's _THandle back into a GCHandle and forward the call to the managed wrapper it targets.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.VisualC;

#pragma warning disable 0219
internal unsafe partial class Module1 {
  /// <summary>
  /// Returns the address of the byte at offset 69 of an ix node. EraseTreeSubtree reads this same
  /// byte and stops at the first node where it is nonzero. The null test yields _Ptr on both
  /// branches, so the result is always _Pnode plus 69.
  /// </summary>
  internal static unsafe global::System.SByte* GetNodeIsNilFlagPtr(global::std.ix._Node* _Pnode) {
    sbyte* _Ptr;
    return (_Ptr = (SByte*)((byte*)(_Pnode) + 69)) != null ? _Ptr : null;
  }

  /// <summary>
  /// The left link is at offset 0, so the node address itself is reinterpreted as the link slot.
  /// With the parent link at 4 and the right link at 8, each link takes 4 bytes.
  /// </summary>
  internal static unsafe global::std.ix._Node** GetLeftLink(global::std.ix._Node* _Pnode) {
    global::std.ix._Node** _Ptr;
    return (_Ptr = (global::std.ix._Node**)_Pnode) != null ? _Ptr : null;
  }

  /// <summary>
  /// The right link is at offset 8. EraseTreeSubtree recurses through this link before it moves on
  /// to the left one.
  /// </summary>
  internal static unsafe global::std.ix._Node** GetRightLink(global::std.ix._Node* _Pnode) {
    global::std.ix._Node** _Ptr;
    return (_Ptr = (global::std.ix._Node**)((byte*)(_Pnode) + 8)) != null ? _Ptr : null;
  }

  /// <summary>
  /// Reads the slot at offset 4 of the head node, which GetParentNodePtr also uses for ix nodes.
  /// The head's parent link therefore holds the root pointer.
  /// </summary>
  internal static unsafe global::std.ix._Node** GetRootLink(global::std.hq* self) {
    global::std.ix._Node** _Ptr;
    return (_Ptr = (global::std.ix._Node**)((byte*)(self->head) + 4)) != null ? _Ptr : null;
  }

  /// <summary>
  /// Compares two hq const iterators by node pointer. A null owning container, or iterators from
  /// two different containers, reach _invalid_parameter_noinfo before the pointers are compared.
  /// MarshalAs U1 returns the bool as one byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreTreeIteratorsEqual(global::std.hq.const_iterator* self, global::std.hq.const_iterator* _Right) {
    if (self->_Mycont == null || self->_Mycont != _Right->_Mycont)
      _invalid_parameter_noinfo();

    return self->_Ptr == _Right->_Ptr;
  }

  /// <summary>
  /// Runs the same container check as AreTreeIteratorsEqual, here on hp iterators.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreTreeIteratorsEqualHp(global::std.hp.const_iterator* self, global::std.hp.const_iterator* _Right) {
    if (self->_Mycont == null || self->_Mycont != _Right->_Mycont)
      _invalid_parameter_noinfo();

    return self->_Ptr == _Right->_Ptr;
  }

  /// <summary>
  /// Releases only the node's memory, and ignores the allocator and the count argument. The value
  /// stored inside the node is not destroyed here, so a value that owns resources must be cleared
  /// first, as ClearNodeContents does for ix nodes.
  /// </summary>
  internal static unsafe void DeallocateNode(
    global::std.iy* self,
    global::std.iu._Node* _Ptr,
    uint __unnamed001) {
    delete((void*)_Ptr);
    return;
  }

  /// <summary>
  /// Returns the byte at offset 68 of an iv node. This is the same offset GetNodeColorPtr uses for
  /// ix nodes.
  /// </summary>
  internal static unsafe global::System.SByte* GetNodeColorPtrIv(global::std.iv._Node* _Pnode) {
    sbyte* _Ptr;
    return (_Ptr = (SByte*)((byte*)(_Pnode) + 68)) != null ? _Ptr : null;
  }

  /// <summary>
  /// Returns the parent link of an iv node, at offset 4, matching the ix layout.
  /// </summary>
  internal static unsafe global::std.iv._Node** GetParentLink(global::std.iv._Node* _Pnode) {
    global::std.iv._Node** _Ptr;
    return (_Ptr = (global::std.iv._Node**)((byte*)(_Pnode) + 4)) != null ? _Ptr : null;
  }

  /// <summary>
  /// Frees raw iv node memory. Same as DeallocateNode, with the allocator and count unused.
  /// </summary>
  internal static unsafe void DeallocateNodeIv(
    global::std.iz* self,
    global::std.iv._Node* _Ptr,
    uint __unnamed001) {
    delete((void*)_Ptr);
    return;
  }

  internal static unsafe void DeallocateNodeIw(
    global::std.ja* self,
    global::std.iw._Node* _Ptr,
    uint __unnamed001) {
    delete((void*)_Ptr);
    return;
  }

  /// <summary>
  /// Returns the byte at offset 68 of an ix node, just before the flag byte at 69 that
  /// GetNodeIsNilFlagPtr returns.
  /// </summary>
  internal static unsafe global::System.SByte* GetNodeColorPtr(global::std.ix._Node* _Pnode) {
    sbyte* _Ptr;
    return (_Ptr = (SByte*)((byte*)(_Pnode) + 68)) != null ? _Ptr : null;
  }

  /// <summary>
  /// Returns the parent link of an ix node. GetRootLink reads the head node's slot at this same
  /// offset to find the root.
  /// </summary>
  internal static unsafe global::std.ix._Node** GetParentNodePtr(global::std.ix._Node* _Pnode) {
    global::std.ix._Node** _Ptr;
    return (_Ptr = (global::std.ix._Node**)((byte*)(_Pnode) + 4)) != null ? _Ptr : null;
  }

  internal static unsafe void DeallocateNodeJb(
    global::std.jb* self,
    global::std.ix._Node* _Ptr,
    uint __unnamed001) {
    delete((void*)_Ptr);
    return;
  }

  /// <summary>
  /// Copy-constructs *_Val into the caller-supplied storage _Ptr, treating both as hq and passing
  /// them to gri. A null _Ptr skips construction and still counts as success. If gri throws, the
  /// finally block frees _Ptr with the two-argument delete, so the caller must not free that
  /// storage again.
  /// </summary>
  internal static unsafe void ConstructTreeNode(
    global::std.NativeCopier* self,
    global::std.hs* _Ptr,
    global::std.hs* _Val) {
    global::std.hs* _Scoped_ptr;
    void* _Scoped_rawptr;
    _Scoped_rawptr = _Ptr;
    _Scoped_ptr = _Ptr;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        Module1.gri((global::std.hq*)_Ptr, (global::std.hq*)_Val);
      }
      _Constructed = true;
    }

    finally {
      // _Constructed is false only when gri threw. The storage is then freed, and the exception
      // continues to the caller.
      if (_Constructed == false) {
        delete((void*)_Scoped_ptr, _Scoped_rawptr);
      }

    }
  }

  /// <summary>
  /// Follows the same construct-or-free pattern as ConstructTreeNode, for hr storage passed to grh
  /// as hp.
  /// </summary>
  internal static unsafe void ConstructTreeNodeHr(
    global::std.NativeReplacer* self,
    global::std.hr* _Ptr,
    global::std.hr* _Val) {
    global::std.hr* _Scoped_ptr;
    void* _Scoped_rawptr;
    _Scoped_rawptr = _Ptr;
    _Scoped_ptr = _Ptr;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        Module1.grh((global::std.hp*)_Ptr, (global::std.hp*)_Val);
      }
      _Constructed = true;
    }

    finally {
      if (_Constructed == false) {
        delete((void*)_Scoped_ptr, _Scoped_rawptr);
      }

    }
  }

  /// <summary>
  /// Destroys the subtree rooted at _Rootnode. Each pass recurses into the right child, saves the
  /// left link, calls gny on the value at offset 12, frees the node, and then continues with the
  /// left child. Recursion depth therefore follows right links, while left chains are handled by
  /// the loop. The walk ends at a node whose byte at 69 is nonzero, and that node is left
  /// untouched.
  /// </summary>
  internal static unsafe void EraseTreeSubtree(
    global::std.hq* self,
    global::std.ix._Node* _Rootnode) {
    while (*(sbyte*)((byte*)(_Rootnode) + 69) == 0) {
      EraseTreeSubtree(self, *Module1.GetRightLink(_Rootnode));

      // The left link must be read before delete frees the node, because the loop continues from
      // it afterwards.
      global::std.ix._Node* _Nextnode = *Module1.GetLeftLink(_Rootnode);

      // gny runs on the value before the node's memory is released. Reversing these two steps
      // would hand gny freed memory.
      gny((global::std.hu*)((byte*)(_Rootnode) + 12));
      delete((void*)_Rootnode);

      _Rootnode = _Nextnode;
    }

    return;
  }

  /// <summary>
  /// Calls gny on the value at offset 12 but keeps the node allocated. DeallocateNodeJb frees the
  /// memory itself.
  /// </summary>
  internal static unsafe void ClearNodeContents(
    global::std.jb* self,
    global::std.ix._Node* _Ptr) {
    gny((global::std.hu*)((byte*)(_Ptr) + 12));
    return;
  }

  /// <summary>
  /// Passes the insert position and the source iterators unchanged to the forward-iterator path.
  /// </summary>
  internal static unsafe void InsertRange(
    global::std.hj* self,
    global::std.hj.hk _Where,
    global::std.hj.hk _First,
    global::std.hj.hk _Last) {
    // The tag is an empty marker, and it routes the call to the forward-iterator overload of InsertHjRangeForward.
    global::std.forward_iterator_tag _Cat = default(global::std.forward_iterator_tag);
    InsertHjRangeForward(
        self, 
        _Where, 
        _First, 
        _Last, 
        _Cat);
    return;
  }

  /// <summary>
  /// Uses the same tag dispatch as InsertRange, for NativeRecord iterators, and passes everything
  /// on to InsertRecordRangeForward.
  /// </summary>
  internal static unsafe void InsertRangeHm(
    global::std.NativeRecord* self,
    global::std.NativeRecord.hn _Where,
    global::std.NativeRecord.hn _First,
    global::std.NativeRecord.hn _Last) {
    global::std.forward_iterator_tag _Cat = default(global::std.forward_iterator_tag);
    InsertRecordRangeForward(
        self, 
        _Where, 
        _First, 
        _Last, 
        _Cat);
    return;
  }

  /// <summary>
  /// Tests hj iterators for inequality. Iterators from different containers, or with no container,
  /// hit _invalid_parameter_noinfo first.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEquals(global::std.hj.hk* self, global::std.hj.hk* _Right) {
    if (self->_Mycont == null || self->_Mycont != _Right->_Mycont)
      _invalid_parameter_noinfo();

    return self->_Ptr != _Right->_Ptr;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqualsHn(global::std.NativeRecord.hn* self, global::std.NativeRecord.hn* _Right) {
    if (self->_Mycont == null || self->_Mycont != _Right->_Mycont)
      _invalid_parameter_noinfo();

    return self->_Ptr != _Right->_Ptr;
  }

  /// <summary>
  /// Builds the native model that acts as this presenter's receiver. The presenter is passed as
  /// IPresenter* and the managed wrapper is passed unchanged. The constructor's return value is
  /// given back as an IReceiver*.
  /// </summary>
  internal static unsafe global::ufw.IReceiver* CreateEcuDescReceiver(
    global::ecu.usr.ECUDescPresenter* self,
    global::Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper) {
    // The 68-byte request has to match the size ConstructEcuDescModel initializes as ECUDescModel. A smaller request
    // would let ConstructEcuDescModel write past the block.
    global::ecu.usr.ECUDescModel* _Ptr = (global::ecu.usr.ECUDescModel*)@new(68);
    global::ecu.usr.ECUDescModel* _Result = null;
    // _Constructed stays false only if ConstructEcuDescModel throws, and then the raw block is freed. A null _Ptr
    // skips construction and returns a null receiver.
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        _Result = Module1.ConstructEcuDescModel(
            _Ptr, 
            ((global::ufw.IPresenter*)self), 
            modelWrapper);
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete((void*)_Ptr);
      }

    }

    return (global::ufw.IReceiver*)_Result;
  }

  /// <summary>
  /// Returns a new ECUDescModelWrapper on every call. Nothing is cached, so two calls give two
  /// distinct instances.
  /// </summary>
  internal static unsafe global::Ixrano.Sdp.UserFramework.IModelWrapper CreateEcuDescModelWrapper(
    global::ecu.usr.ECUDescPresenter* self) {
    return new global::Ixrano.Sdp.ECU.User.ECUDescModelWrapper();
  }

  /// <summary>
  /// Follows the same allocate, construct or free, return shape as CreateEcuDescReceiver, for an
  /// ECUFamilyDescModel.
  /// </summary>
  internal static unsafe global::ufw.IReceiver* CreateEcuFamilyDescReceiver(
    global::ecu.usr.ECUFamilyDescPresenter* self,
    global::Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper) {
    // The 56-byte request has to match the size ConstructEcuFamilyDescModel initializes.
    global::ecu.usr.ECUFamilyDescModel* _Ptr = (global::ecu.usr.ECUFamilyDescModel*)@new(56);
    global::ecu.usr.ECUFamilyDescModel* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        _Result = Module1.ConstructEcuFamilyDescModel(
            _Ptr, 
            ((global::ufw.IPresenter*)self), 
            modelWrapper);
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete((void*)_Ptr);
      }

    }

    return (global::ufw.IReceiver*)_Result;
  }

  /// <summary>
  /// Returns a fresh ECUFamilyDescModelWrapper on each call.
  /// </summary>
  internal static unsafe global::Ixrano.Sdp.UserFramework.IModelWrapper CreateEcuFamilyDescModelWrapper(
    global::ecu.usr.ECUFamilyDescPresenter* self) {
    return new global::Ixrano.Sdp.ECU.User.ECUFamilyDescModelWrapper();
  }

  /// <summary>
  /// Follows the same pattern as CreateEcuDescReceiver, for a ServerDescModel.
  /// </summary>
  internal static unsafe global::ufw.IReceiver* CreateServerDescReceiver(
    global::ecu.usr.ServerDescPresenter* self,
    global::Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper) {
    // The 48-byte request has to match the size ConstructServerDescModel initializes.
    global::ecu.usr.ServerDescModel* _Ptr = (global::ecu.usr.ServerDescModel*)@new(48);
    global::ecu.usr.ServerDescModel* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        _Result = Module1.ConstructServerDescModel(
            _Ptr, 
            ((global::ufw.IPresenter*)self), 
            modelWrapper);
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete((void*)_Ptr);
      }

    }

    return (global::ufw.IReceiver*)_Result;
  }

  /// <summary>
  /// Returns a fresh ServerDescModelWrapper on each call.
  /// </summary>
  internal static unsafe global::Ixrano.Sdp.UserFramework.IModelWrapper CreateServerDescModelWrapper(
    global::ecu.usr.ServerDescPresenter* self) {
    return new global::Ixrano.Sdp.ECU.User.ServerDescModelWrapper();
  }

  /// <summary>
  /// Advances the iterator in place through TreeConstIteratorInc and returns the same pointer. The
  /// result aliases the argument, which lets calls be chained.
  /// </summary>
  internal static unsafe global::std.TreeBase.const_iterator* IncrementConstIterator(
    global::std.TreeBase.const_iterator* self) {
    TreeConstIteratorInc(
        self);
    return self;
  }

  /// <summary>
  /// The value of a ji node starts at offset 12, right after the three 4-byte links at 0, 4 and 8.
  /// </summary>
  internal static unsafe global::std.MemoryBlock* GetNodeValuePtr(global::std.ji._Node* _Pnode) {
    global::std.MemoryBlock* _Ptr;
    return (_Ptr = (global::std.MemoryBlock*)((byte*)(_Pnode) + 12)) != null ? _Ptr : null;
  }

  /// <summary>
  /// Compares TreeBase const iterators by node pointer, after the same-container check.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreConstIteratorsEqual(global::std.TreeBase.const_iterator* self, global::std.TreeBase.const_iterator* _Right) {
    if (self->_Mycont == null || self->_Mycont != _Right->_Mycont)
      _invalid_parameter_noinfo();

    return self->_Ptr == _Right->_Ptr;
  }

  /// <summary>
  /// Returns the node pointer without the container check that the comparison methods perform.
  /// </summary>
  internal static unsafe global::std.ji._Node* GetIteratorNode(global::std.TreeBase.const_iterator* self) {
    return self->_Ptr;
  }

  /// <summary>
  /// ji nodes keep their flag byte at offset 45, while ix nodes keep theirs at 69. The two node
  /// kinds therefore need separate accessors.
  /// </summary>
  internal static unsafe global::System.SByte* GetNodeFlagPtr(global::std.ji._Node* _Pnode) {
    sbyte* _Ptr;
    return (_Ptr = (SByte*)((byte*)(_Pnode) + 45)) != null ? _Ptr : null;
  }

  internal static unsafe global::std.ji._Node** GetLeftChildLink(global::std.ji._Node* _Pnode) {
    global::std.ji._Node** _Ptr;
    return (_Ptr = (global::std.ji._Node**)_Pnode) != null ? _Ptr : null;
  }

  internal static unsafe global::std.ji._Node** GetParentNodeLink(global::std.ji._Node* _Pnode) {
    global::std.ji._Node** _Ptr;
    return (_Ptr = (global::std.ji._Node**)((byte*)(_Pnode) + 4)) != null ? _Ptr : null;
  }

  internal static unsafe global::std.ji._Node** GetRightChildLink(global::std.ji._Node* _Pnode) {
    global::std.ji._Node** _Ptr;
    return (_Ptr = (global::std.ji._Node**)((byte*)(_Pnode) + 8)) != null ? _Ptr : null;
  }

  /// <summary>
  /// Reinterprets the pointer with no offset added. This only works because the MemoryBlock starts
  /// at offset 0 of TreeValueBox.
  /// </summary>
  internal static unsafe global::std.MemoryBlock* ConvertToStringPtr(global::std.TreeValueBox* _Val) {
    global::std.MemoryBlock* _Ptr;
    return (_Ptr = (global::std.MemoryBlock*)_Val) != null ? _Ptr : null;
  }

  /// <summary>
  /// Finds the root of a ji tree through the head node's slot at offset 4, the same scheme
  /// GetRootLink uses.
  /// </summary>
  internal static unsafe global::std.ji._Node** GetRootLinkJg(global::std.TreeBase* self) {
    global::std.ji._Node** _Ptr;
    return (_Ptr = (global::std.ji._Node**)((byte*)(self->head) + 4)) != null ? _Ptr : null;
  }

  /// <summary>
  /// Turns _THandle back into a GCHandle and calls Initialized on its target. serviceName and
  /// uiName are not passed on. A target of another type throws InvalidCastException, and a zeroed
  /// _THandle makes the GCHandle conversion throw InvalidOperationException.
  /// </summary>
  internal static unsafe void NotifySearchDtcInitialized(
    global::ecu.usr.ECUSearchDTCModel* self,
    global::std.MemoryBlock* serviceName,
    global::std.MemoryBlock* uiName) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    ((global::Ixrano.Sdp.ECU.User.ECUSearchDTCModelWrapper)th.Target).Initialized();
    return;
  }

  /// <summary>
  /// Follows the same factory shape as CreateEcuDescReceiver, for ECUSearchDTCModel.
  /// </summary>
  internal static unsafe global::ufw.IReceiver* CreateSearchDtcReceiver(
    global::ecu.usr.ECUSearchDTCPresenter* self,
    global::Ixrano.Sdp.UserFramework.IModelWrapper wrapper) {
    // The 48-byte request has to match the size ConstructEcuSearchDtcModel initializes.
    global::ecu.usr.ECUSearchDTCModel* _Ptr = (global::ecu.usr.ECUSearchDTCModel*)@new(48);
    global::ecu.usr.ECUSearchDTCModel* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        // The "as" cast passes null when the wrapper is not an ECUSearchDTCModelWrapper, so a
        // mismatched wrapper reaches ConstructEcuSearchDtcModel as null instead of throwing here.
        _Result = Module1.ConstructEcuSearchDtcModel(
            _Ptr, 
            ((global::ufw.IPresenter*)self), 
            wrapper as global::Ixrano.Sdp.ECU.User.ECUSearchDTCModelWrapper);
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete((void*)_Ptr);
      }

    }

    return (global::ufw.IReceiver*)_Result;
  }

  /// <summary>
  /// Returns a fresh ECUSearchDTCModelWrapper. The matching receiver factory accepts it through its
  /// "as" cast.
  /// </summary>
  internal static unsafe global::Ixrano.Sdp.UserFramework.IModelWrapper CreateSearchDtcModelWrapper(
    global::ecu.usr.ECUSearchDTCPresenter* self) {
    return new global::Ixrano.Sdp.ECU.User.ECUSearchDTCModelWrapper();
  }

  /// <summary>
  /// Frees the GCHandle held in _THandle and then zeroes the field, so the managed target is no
  /// longer kept alive through this object. After this, any bridge call on the same object fails
  /// when it converts the zero value.
  /// </summary>
  internal static unsafe void FreeParseDtcHandle(ParseDTC* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    th.Free();
    self->_THandle = 0;
    return;
  }

  /// <summary>
  /// Tests hc.jl iterators for inequality, with the same container precondition as the other
  /// comparisons.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqualsJl(global::std.hc.jl* self, global::std.hc.jl* _Right) {
    if (self->_Mycont == null || self->_Mycont != _Right->_Mycont)
      _invalid_parameter_noinfo();

    return self->_Ptr != _Right->_Ptr;
  }

  /// <summary>
  /// Frees the 4-byte block that ConstructAuxContainerJx stored in _Myptr. _Myptr keeps its old
  /// value afterwards.
  /// </summary>
  internal static unsafe void DeleteJxBuffer(global::std.jx* self) {
    delete((void*)self->_Myptr);
    return;
  }

  internal static unsafe global::std.jx* ConstructAuxContainerJx(global::std.jx* self, global::std.NativeCopyableOne* _Al) {
    void* _Ptr = @new(4);
    global::std._Aux_cont* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        *(global::std.jx**)_Ptr = self;
        _Result = (global::std._Aux_cont*)_Ptr;
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete(_Ptr, _Ptr);
      }

    }

    self->_Myptr = _Result;
    return self;
  }

  /// <summary>
  /// Frees a jy node's memory. The ka allocator and the count are not used.
  /// </summary>
  internal static unsafe void gut(
    global::std.ka* self,
    global::std.jy._Node* _Ptr,
    uint __unnamed001) {
    delete((void*)_Ptr);
    return;
  }

  /// <summary>
  /// Uses the same bridge as NotifySearchDtcInitialized, calling Initialized on an
  /// ElDTCModelWrapper. The two name strings are dropped.
  /// </summary>
  internal static unsafe void NotifyElDtcInitialized(
    global::ecu.usr.ElDTCModel* self,
    global::std.MemoryBlock* serviceName,
    global::std.MemoryBlock* uiName) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    ((global::Ixrano.Sdp.ECU.User.ElDTCModelWrapper)th.Target).Initialized();
    return;
  }

  /// <summary>
  /// Destroys kd as a string by reinterpreting it as MemoryBlock, which requires the MemoryBlock to
  /// start at offset 0 of kd.
  /// </summary>
  internal static unsafe void DestroyStringKd(global::std.kd* self) {
    Module1.DestructString(
        ((global::std.MemoryBlock*)self));
    return;
  }

  /// <summary>
  /// Creates the model's DTCSetAlterator lazily, only while _StatusServer is null. The ECU
  /// collection is then passed to AlterDtcSetForEcu. Once _StatusServer is set, later calls return
  /// without doing anything, so only the first collection ever reaches an alterator.
  /// </summary>
  internal static unsafe void SetEcuCollection(
    global::ecu.usr.ElDTCModel* self,
    global::std.ee* ECUs) {
    if (self->_StatusServer == null) {
      // The 112-byte request has to match the size ConstructDtcSetAlterator initializes as DTCSetAlterator.
      global::ecu.ent.DTCSetAlterator* _Ptr = (global::ecu.ent.DTCSetAlterator*)@new(112);
      global::ecu.ent.DTCSetAlterator* _Pret = null;
      bool _Constructed = false;
      try {
        if (_Ptr != null) {
          // The model address plus 44 is reinterpreted, not converted by a checked cast, as the
          // listener. The IServerRequestListener part must therefore sit at exactly that offset.
          global::ecu.usr.ElDTCModel* _Ptr0 = (global::ecu.usr.ElDTCModel*)((byte*)self + 44);
          _Pret = Module1.ConstructDtcSetAlterator(
              _Ptr, 
              (global::ecu.ent.IServerRequestListener*)_Ptr0);
        }

        _Constructed = true;
      }

      finally {
        if (!_Constructed) {
          delete((void*)_Ptr);
        }

      }
      // When @new returned null, _Pret is null, so _StatusServer stays null and a later call
      // attempts the creation again.
      self->_StatusServer = _Pret;

      // The ee collection is reinterpreted as ecu.ent.ECU* for this call.
      Module1.AlterDtcSetForEcu(
          _Pret, 
          (global::ecu.ent.ECU*)ECUs);
    }

    return;
  }

  /// <summary>
  /// Performs the same lazy creation as SetEcuCollection, but passes the collection to
  /// AlterDtcSetWithStep as an IECU*.
  /// </summary>
  internal static unsafe void SetEcuCollection2(
    global::ecu.usr.ElDTCModel* self,
    global::std.ee* ECUs) {
    if (self->_StatusServer == null) {
      global::ecu.ent.DTCSetAlterator* _Ptr = (global::ecu.ent.DTCSetAlterator*)@new(112);
      global::ecu.ent.DTCSetAlterator* _Pret = null;
      bool _Constructed = false;
      try {
        if (_Ptr != null) {
          global::ecu.usr.ElDTCModel* _Ptr0 = (global::ecu.usr.ElDTCModel*)((byte*)self + 44);
          _Pret = Module1.ConstructDtcSetAlterator(
              _Ptr, 
              (global::ecu.ent.IServerRequestListener*)_Ptr0);
        }

        _Constructed = true;
      }

      finally {
        if (!_Constructed) {
          delete((void*)_Ptr);
        }

      }
      self->_StatusServer = _Pret;

      Module1.AlterDtcSetWithStep(
          _Pret, 
          (global::ecu.IECU*)ECUs);
    }

    return;
  }

  /// <summary>
  /// Performs the same lazy creation, passing a single ECU to AlterDtcSetWithStep.
  /// </summary>
  internal static unsafe void SetEcu(
    global::ecu.usr.ElDTCModel* self,
    global::ecu.IECU* ecu) {
    if (self->_StatusServer == null) {
      global::ecu.ent.DTCSetAlterator* _Ptr = (global::ecu.ent.DTCSetAlterator*)@new(112);
      global::ecu.ent.DTCSetAlterator* _Pret = null;
      bool _Constructed = false;
      try {
        if (_Ptr != null) {
          global::ecu.usr.ElDTCModel* _Ptr0 = (global::ecu.usr.ElDTCModel*)((byte*)self + 44);
          _Pret = Module1.ConstructDtcSetAlterator(
              _Ptr, 
              (global::ecu.ent.IServerRequestListener*)_Ptr0);
        }

        _Constructed = true;
      }

      finally {
        if (!_Constructed) {
          delete((void*)_Ptr);
        }

      }
      self->_StatusServer = _Pret;

      Module1.AlterDtcSetWithStep(
          _Pret, 
          ecu);
    }

    return;
  }

  /// <summary>
  /// Performs the same lazy creation, passing the server reinterpreted as IECU* to
  /// AlterDtcSetWithoutStep.
  /// </summary>
  internal static unsafe void SetServer2(
    global::ecu.usr.ElDTCModel* self,
    global::ecu.IServer* server) {
    if (self->_StatusServer == null) {
      global::ecu.ent.DTCSetAlterator* _Ptr = (global::ecu.ent.DTCSetAlterator*)@new(112);
      global::ecu.ent.DTCSetAlterator* _Pret = null;
      bool _Constructed = false;
      try {
        if (_Ptr != null) {
          global::ecu.usr.ElDTCModel* _Ptr0 = (global::ecu.usr.ElDTCModel*)((byte*)self + 44);
          _Pret = Module1.ConstructDtcSetAlterator(
              _Ptr, 
              (global::ecu.ent.IServerRequestListener*)_Ptr0);
        }

        _Constructed = true;
      }

      finally {
        if (!_Constructed) {
          delete((void*)_Ptr);
        }

      }
      self->_StatusServer = _Pret;

      Module1.AlterDtcSetWithoutStep(
          _Pret, 
          (global::ecu.IECU*)server);
    }

    return;
  }

  /// <summary>
  /// Performs the same lazy creation, passing the ECU to AlterDtcSetWithoutStep.
  /// </summary>
  internal static unsafe void SetEcu2(
    global::ecu.usr.ElDTCModel* self,
    global::ecu.IECU* ecu) {
    if (self->_StatusServer == null) {
      global::ecu.ent.DTCSetAlterator* _Ptr = (global::ecu.ent.DTCSetAlterator*)@new(112);
      global::ecu.ent.DTCSetAlterator* _Pret = null;
      bool _Constructed = false;
      try {
        if (_Ptr != null) {
          global::ecu.usr.ElDTCModel* _Ptr0 = (global::ecu.usr.ElDTCModel*)((byte*)self + 44);
          _Pret = Module1.ConstructDtcSetAlterator(
              _Ptr, 
              (global::ecu.ent.IServerRequestListener*)_Ptr0);
        }

        _Constructed = true;
      }

      finally {
        if (!_Constructed) {
          delete((void*)_Ptr);
        }

      }
      self->_StatusServer = _Pret;

      Module1.AlterDtcSetWithoutStep(
          _Pret, 
          ecu);
    }

    return;
  }

  /// <summary>
  /// All six setters share the one _StatusServer field. Whichever runs first picks both the target
  /// and the step or no-step variant, and every later setter call on this model does nothing.
  /// </summary>
  internal static unsafe void SetServer(
    global::ecu.usr.ElDTCModel* self,
    global::ecu.IServer* server) {
    if (self->_StatusServer == null) {
      global::ecu.ent.DTCSetAlterator* _Ptr = (global::ecu.ent.DTCSetAlterator*)@new(112);
      global::ecu.ent.DTCSetAlterator* _Pret = null;
      bool _Constructed = false;
      try {
        if (_Ptr != null) {
          global::ecu.usr.ElDTCModel* _Ptr0 = (global::ecu.usr.ElDTCModel*)((byte*)self + 44);
          _Pret = Module1.ConstructDtcSetAlterator(
              _Ptr, 
              (global::ecu.ent.IServerRequestListener*)_Ptr0);
        }

        _Constructed = true;
      }

      finally {
        if (!_Constructed) {
          delete((void*)_Ptr);
        }

      }
      self->_StatusServer = _Pret;

      Module1.AlterDtcSetWithStep(
          _Pret, 
          (global::ecu.IECU*)server);
    }

    return;
  }

  /// <summary>
  /// Frees the root's GCHandle and zeroes _THandle. GetElDtcModelWrapper cannot be used after this
  /// call.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void ReleaseElDtcModelWrapperRoot(ElDtcModelWrapperRoot* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    th.Free();
    self->_THandle = 0;
    return;
  }

  /// <summary>
  /// Returns the wrapper without freeing the handle. The handle stays owned by the root until
  /// ReleaseElDtcModelWrapperRoot runs.
  /// </summary>
  internal static unsafe global::Ixrano.Sdp.ECU.User.ElDTCModelWrapper GetElDtcModelWrapper(ElDtcModelWrapperRoot* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    return (global::Ixrano.Sdp.ECU.User.ElDTCModelWrapper)th.Target;
  }

  /// <summary>
  /// Follows the same factory shape as CreateSearchDtcReceiver, for a 64-byte ElDTCModel. A wrapper
  /// of another type reaches the constructor as null.
  /// </summary>
  internal static unsafe global::ufw.IReceiver* CreateElDtcReceiver(
    global::ecu.usr.ElViewDTCPresenter* self,
    global::Ixrano.Sdp.UserFramework.IModelWrapper wrapper) {
    // The 64-byte request has to match the size ConstructElDtcModel initializes.
    global::ecu.usr.ElDTCModel* _Ptr = (global::ecu.usr.ElDTCModel*)@new(64);
    global::ecu.usr.ElDTCModel* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        _Result = Module1.ConstructElDtcModel(
            _Ptr, 
            ((global::ufw.IPresenter*)self), 
            wrapper as global::Ixrano.Sdp.ECU.User.ElDTCModelWrapper);
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete((void*)_Ptr);
      }

    }

    return (global::ufw.IReceiver*)_Result;
  }

  /// <summary>
  /// Returns a fresh ElDTCModelWrapper on each call.
  /// </summary>
  internal static unsafe global::Ixrano.Sdp.UserFramework.IModelWrapper CreateElDtcModelWrapper(
    global::ecu.usr.ElViewDTCPresenter* self) {
    return new global::Ixrano.Sdp.ECU.User.ElDTCModelWrapper();
  }

  /// <summary>
  /// Forwards the condition result and the native exception pointer, both unchanged, to the managed
  /// ConditionListener.
  /// </summary>
  internal static unsafe void NotifyConditionChanged(
    global::Ixrano.Sdp.ECU.User.Native.ConditionListener* self,
    [MarshalAs(UnmanagedType.U1)] bool changedState,
    global::eh.IBaseException* e) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    ((global::Ixrano.Sdp.ECU.User.ConditionListener)th.Target).ConditionChanged(
        changedState, 
        e);
    return;
  }

  /// <summary>
  /// The managed Update always receives null here, because no record is passed through this bridge.
  /// </summary>
  internal static unsafe void NotifyIoRecordUpdated(global::Ixrano.Sdp.ECU.User.Native.IORecordListener* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    ((global::Ixrano.Sdp.ECU.User.IORecordListener)th.Target).Update(null);
    return;
  }

  /// <summary>
  /// Passes the native request bag and exception container pointers straight to the managed
  /// listener. Nothing is copied or converted.
  /// </summary>
  internal static unsafe void NotifyServerRequestPerformed(
    global::Ixrano.Sdp.ECU.User.Native.ServerRequestListener* self,
    global::std.BagBase* requests,
    global::std.hc* exceptions) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    ((global::Ixrano.Sdp.ECU.User.ServerRequestListener)th.Target).RequestPerformed(
        requests, 
        exceptions);
    return;
  }

  /// <summary>
  /// Uses the same forwarding as NotifyServerRequestPerformed, aimed at the managed
  /// StepRequestHandler.
  /// </summary>
  internal static unsafe void NotifyStepRequestPerformed(
    global::Ixrano.Sdp.ECU.User.Native.StepRequestHandler* self,
    global::std.BagBase* requests,
    global::std.hc* exceptions) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    ((global::Ixrano.Sdp.ECU.User.StepRequestHandler)th.Target).RequestPerformed(
        requests, 
        exceptions);
    return;
  }

  /// <summary>
  /// Returns whatever GetStepRequests yields for the native _StepRequestResult, with no managed
  /// step involved.
  /// </summary>
  internal static unsafe global::std.kq* GetStepRequestResults(
    global::Ixrano.Sdp.ECU.User.Native.StepRequestHandler* self) {
    return Module1.GetStepRequests(
        self->_StepRequestResult);
  }

  /// <summary>
  /// Frees the GCHandle and zeroes _THandle, following the pattern used by the other release
  /// methods.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void ReleaseGcHandleKt(kt* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    th.Free();
    self->_THandle = 0;
    return;
  }

  /// <summary>
  /// Frees the helper block held in _Myptr, leaving the field set. Each of the three methods that
  /// follow does the same for its own container type.
  /// </summary>
  internal static unsafe void DeleteKzBuffer(global::std.kz* self) {
    delete((void*)self->_Myptr);
    return;
  }

  internal static unsafe void DeleteLjBuffer(global::std.lj* self) {
    delete((void*)self->_Myptr);
    return;
  }

  internal static unsafe void DeleteLpBuffer(global::std.lp* self) {
    delete((void*)self->_Myptr);
    return;
  }

  /// <summary>
  /// Works as ConstructAuxContainerJx does: a 4-byte back-pointer block is stored in _Myptr. The
  /// allocator argument is unused.
  /// </summary>
  internal static unsafe global::std.kz* ConstructAuxContainerKz(global::std.kz* self, global::std.NativeCopyableTwo* _Al) {
    void* _Ptr = @new(4);
    global::std._Aux_cont* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        *(global::std.kz**)_Ptr = self;
        _Result = (global::std._Aux_cont*)_Ptr;
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete(_Ptr, _Ptr);
      }

    }

    self->_Myptr = _Result;
    return self;
  }

  /// <summary>
  /// Calls gza on the bag while _Alval is still allocated, then frees _Alval and sets it to null so
  /// the field no longer refers to the freed block.
  /// </summary>
  internal static unsafe void ResetRequestsBuffer(global::std.BagBase* self) {
    Module1.gza(
        self);
    delete((void*)self->_Alval);
    self->_Alval = null;
    return;
  }

  /// <summary>
  /// Stores a 4-byte back-pointer block in _Myptr. A null allocation leaves _Myptr null.
  /// </summary>
  internal static unsafe global::std.lj* ConstructAuxContainerLj(global::std.lj* self, global::std.NativeCopyableThree* _Al) {
    void* _Ptr = @new(4);
    global::std._Aux_cont* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        *(global::std.lj**)_Ptr = self;
        _Result = (global::std._Aux_cont*)_Ptr;
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete(_Ptr, _Ptr);
      }

    }

    self->_Myptr = _Result;
    return self;
  }

  /// <summary>
  /// Stores a 4-byte back-pointer block in _Myptr, in the same way as the other
  /// ConstructAuxContainer methods.
  /// </summary>
  internal static unsafe global::std.lp* ConstructAuxContainerLp(global::std.lp* self, global::std.NativeCopyableFour* _Al) {
    void* _Ptr = @new(4);
    global::std._Aux_cont* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        *(global::std.lp**)_Ptr = self;
        _Result = (global::std._Aux_cont*)_Ptr;
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete(_Ptr, _Ptr);
      }

    }

    self->_Myptr = _Result;
    return self;
  }

  /// <summary>
  /// Frees raw node memory without destroying the value. The allocator and count are ignored, and
  /// the next two methods do the same for their node types.
  /// </summary>
  internal static unsafe void DeallocateLsNode(
    global::std.ls* self,
    global::std.jz._Node* _Ptr,
    uint __unnamed001) {
    delete((void*)_Ptr);
    return;
  }

  internal static unsafe void DeallocateLtNode(
    global::std.lt* self,
    global::std.di._Node* _Ptr,
    uint __unnamed001) {
    delete((void*)_Ptr);
    return;
  }

  internal static unsafe void DeallocateLuNode(
    global::std.lu* self,
    global::std.lq._Node* _Ptr,
    uint __unnamed001) {
    delete((void*)_Ptr);
    return;
  }

  /// <summary>
  /// Copy-constructs the string *_Val into the caller's storage _Ptr through ConstructStringCopy.
  /// The allocator self is unused, and a null _Ptr skips the copy.
  /// </summary>
  internal static unsafe void AssignStringPair(
    global::std.NativeCopyableThree* self,
    global::std.MemoryBlock* _Ptr,
    global::std.MemoryBlock* _Val) {
    global::std.MemoryBlock* _Scoped_ptr;
    void* _Scoped_rawptr;
    _Scoped_rawptr = _Ptr;
    _Scoped_ptr = _Ptr;
    // _Ptr is freed only when the copy in ConstructStringCopy throws. On success the string belongs to the caller.
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        Module1.ConstructStringCopy(_Ptr, _Val);
      }
      _Constructed = true;
    }

    finally {
      if (_Constructed == false) {
        delete((void*)_Scoped_ptr, _Scoped_rawptr);
      }

    }
  }

  /// <summary>
  /// Tests NativeBuffer.lx iterators for inequality, after the same-container check.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqualsLx(
    global::std.NativeBuffer.lx* self,
    global::std.NativeBuffer.lx* _Right) {
    if (self->_Mycont == null || self->_Mycont != _Right->_Mycont)
      _invalid_parameter_noinfo();

    return self->_Ptr != _Right->_Ptr;
  }

  /// <summary>
  /// Frees the helper block that ConstructAuxContainerLz stored.
  /// </summary>
  internal static unsafe void DeleteLzBuffer(global::std.lz* self) {
    delete((void*)self->_Myptr);
    return;
  }

  /// <summary>
  /// Frees an ma node's raw memory. The mb allocator and the count are unused.
  /// </summary>
  internal static unsafe void DeallocateMbNode(
    global::std.mb* self,
    global::std.ma._Node* _Ptr,
    uint __unnamed001) {
    delete((void*)_Ptr);
    return;
  }

  /// <summary>
  /// This ReadIOModel callback is empty. Disposal changes no state here.
  /// </summary>
  internal static unsafe void OnReadIoModelDisposed(ecu.usr.ReadIOModel* self) {
    return;
  }

  /// <summary>
  /// Recovers the ReadIOModelWrapper from _THandle and starts its reading. A wrapper of another
  /// type throws InvalidCastException.
  /// </summary>
  internal static unsafe void StartReadingIo(ecu.usr.ReadIOModel* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    ((global::Ixrano.Sdp.ECU.User.ReadIOModelWrapper)th.Target).StartReading();
    return;
  }

  /// <summary>
  /// Uses the same handle lookup as StartReadingIo and calls StopReading on the wrapper.
  /// </summary>
  internal static unsafe void StopReadingIo(ecu.usr.ReadIOModel* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    ((global::Ixrano.Sdp.ECU.User.ReadIOModelWrapper)th.Target).StopReading();
    return;
  }

  /// <summary>
  /// Empty: activation causes no native or managed work.
  /// </summary>
  internal static unsafe void OnReadIoModelActivated(ecu.usr.ReadIOModel* self) {
    return;
  }

  internal static unsafe void OnReadIoModelDeactivated(ecu.usr.ReadIOModel* self) {
    return;
  }

  /// <summary>
  /// Always reports false, whatever the wrapper's Activatables or HasActivations hold.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool HasPendingIoRecords(ecu.usr.ReadIOModel* self) {
    return false;
  }

  internal static unsafe void OnReadIoModelStopped(ecu.usr.ReadIOModel* self) {
    return;
  }

  /// <summary>
  /// Clears Activatables and then sets HasActivations to false. Both lookups convert the same
  /// _THandle, so both steps act on one wrapper instance.
  /// </summary>
  internal static unsafe void ClearReadIoActivations(ecu.usr.ReadIOModel* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    ((global::Ixrano.Sdp.ECU.User.ReadIOModelWrapper)th.Target).Activatables.Clear();
    global::System.IntPtr ptr0 = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th0 = (global::System.Runtime.InteropServices.GCHandle)ptr0;
    ((global::Ixrano.Sdp.ECU.User.ReadIOModelWrapper)th0.Target).HasActivations = false;
    return;
  }

  internal static unsafe void OnReadIoModelRefreshed(ecu.usr.ReadIOModel* self) {
    return;
  }

  /// <summary>
  /// Empty: both the condition result and the error pointer are ignored.
  /// </summary>
  internal static unsafe void OnReadIoConditionChanged(
    ecu.usr.ReadIOModel* self,
    [MarshalAs(UnmanagedType.U1)] bool newConditionResult,
    global::eh.IBaseException* err) {
    return;
  }

  /// <summary>
  /// Frees the handle and zeroes _THandle, following the same release pattern as above.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void ReleaseGcHandleMc(mc* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    th.Free();
    self->_THandle = 0;
    return;
  }

  /// <summary>
  /// Stores a 4-byte back-pointer block in _Myptr. The allocator argument is unused.
  /// </summary>
  internal static unsafe global::std.lz* ConstructAuxContainerLz(global::std.lz* self, global::std.NativeAllocator* _Al) {
    void* _Ptr = @new(4);
    global::std._Aux_cont* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        *(global::std.lz**)_Ptr = self;
        _Result = (global::std._Aux_cont*)_Ptr;
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete(_Ptr, _Ptr);
      }

    }

    self->_Myptr = _Result;
    return self;
  }

  /// <summary>
  /// Dispatches NativeBuffer insertion to InsertBufferRangeForward with a forward-iterator tag.
  /// </summary>
  internal static unsafe void InsertRangeLw(
    global::std.NativeBuffer* self,
    global::std.NativeBuffer.lx _Where,
    global::std.NativeBuffer.lx _First,
    global::std.NativeBuffer.lx _Last) {
    global::std.forward_iterator_tag _Cat = default(global::std.forward_iterator_tag);
    InsertBufferRangeForward(
        self, 
        _Where, 
        _First, 
        _Last, 
        _Cat);
    return;
  }

  /// <summary>
  /// Builds a 52-byte ReadIOModel as the receiver. Unlike the DTC factories, it passes the wrapper
  /// through without an "as" cast.
  /// </summary>
  internal static unsafe global::ufw.IReceiver* CreateReadIoReceiver(
    global::ecu.usr.ReadIOPresenter* self,
    global::Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper) {
    // The 52-byte request has to match the size ConstructReadIoModel initializes.
    global::ecu.usr.ReadIOModel* _Ptr = (global::ecu.usr.ReadIOModel*)@new(52);
    global::ecu.usr.ReadIOModel* _Result = null;
    bool _Constructed = false;
    try {
      if (_Ptr != null) {
        _Result = Module1.ConstructReadIoModel(
            _Ptr, 
            ((global::ufw.IPresenter*)self), 
            modelWrapper);
      }

      _Constructed = true;
    }

    finally {
      if (!_Constructed) {
        delete((void*)_Ptr);
      }

    }

    return (global::ufw.IReceiver*)_Result;
  }

  /// <summary>
  /// Returns a fresh ReadIOModelWrapper on each call.
  /// </summary>
  internal static unsafe global::Ixrano.Sdp.UserFramework.IModelWrapper CreateReadIoModelWrapper(
    global::ecu.usr.ReadIOPresenter* self) {
    return new global::Ixrano.Sdp.ECU.User.ReadIOModelWrapper();
  }

  /// <summary>
  /// Frees the root's GCHandle and zeroes _THandle, so the wrapper it referenced is no longer held
  /// alive by this root.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void ReleaseEcuSpecDescModelWrapperRoot(EcuSpecDescModelWrapperRoot* self) {
    global::System.IntPtr ptr = new global::System.IntPtr(self->_THandle);
    global::System.Runtime.InteropServices.GCHandle th = (global::System.Runtime.InteropServices.GCHandle)ptr;
    th.Free();
    self->_THandle = 0;
    return;
  }
}

#pragma warning restore 0219
