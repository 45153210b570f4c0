/*
 * Static unsafe helpers that connect managed wrapper objects to native model, manager and
 * container objects through raw pointers and fixed byte offsets. Model factories allocate native
 * memory, construct the model and free the memory only when the constructor throws. Managed
 * wrappers are reached from native memory through GCHandle values kept in 4-byte slots. The lookup
 * helpers read a slot, and the FreeHandle overloads free the handle and zero the slot, so a lookup
 * has to come before the free. The remaining helpers read and compare iterators and tree nodes by
 * offset, and two factory and manager singletons are created lazily and cached in the static
 * fields cbd and cic.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.UserFramework;

internal partial class Module1 {
  internal static unsafe ECUSpecDescModelWrapper GetEcuSpecDescModelWrapper(EcuSpecDescModelWrapperRoot* handlePtr) {
    // The root's first 4-byte word holds a GCHandle value. It is widened to a native int and
    // converted back to a GCHandle, whose Target is the managed wrapper.
    nint handleValue = new IntPtr(*(int*) handlePtr);
    GCHandle gcHandle = (GCHandle) handleValue;

    // The cast throws InvalidCastException if the handle targets some other type, and it yields
    // null if Target is null.
    return (ECUSpecDescModelWrapper) gcHandle.Target;
  }

  /// <summary>
  /// Allocates the 108-byte native model and runs its constructor. If the constructor throws, constructed
  /// is still false, so the finally block frees the raw memory and the exception moves on. If
  /// allocation returns null, null is returned without constructing.
  /// </summary>
  internal static unsafe ufw.IReceiver* CreateEcuSpecDescModel(
    ecu.usr.ECUSpecDescPresenter* presenter,
    IModelWrapper modelWrapper)
  {
    ecu.usr.ECUSpecDescModel* memory = (ecu.usr.ECUSpecDescModel*) @new(108U);
    bool constructed = false;
    ecu.usr.ECUSpecDescModel* model;
    try
    {
      if ((IntPtr) memory != IntPtr.Zero)
      {
        model = ConstructEcuSpecDescModel(memory, (ufw.IPresenter*) presenter, modelWrapper);
        constructed = true;
      }
      else
      {
        model = (ecu.usr.ECUSpecDescModel*) 0;
        constructed = true;
      }
    }
    finally
    {
      // constructed becomes true on both branches, so memory is freed here only when ConstructEcuSpecDescModel throws. Once
      // construction succeeds, the caller owns the object.
      if (!constructed)
        delete((void*) memory);
    }
    // A null allocation gives a null receiver here, so callers must check the result before using
    // it.
    return (ufw.IReceiver*) model;
  }

  internal static unsafe IModelWrapper CreateEcuSpecDescModelWrapper(ecu.usr.ECUSpecDescPresenter* presenter)
  {
    // Returns a new wrapper on every call. Nothing in this method links it to the presenter or to
    // a native model.
    return new ECUSpecDescModelWrapper();
  }

  /// <summary>
  /// Iterators here are two words: a container word, then a node word. Both must share one non-zero
  /// container, otherwise the CRT invalid-parameter handler runs; after that only the node words
  /// are compared. Example: {C, N1} against {C, N2} gives true, {C, N1} against {C, N1} gives
  /// false, and {0, N1} reaches the handler. U1 marshals the bool as a single byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(std.mp.mq* piter1, std.mp.mq* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    // Because of short-circuit evaluation, piter2 is read only when piter1 has a non-zero
    // container word.
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) != *(int*) ((IntPtr) piter2 + 4);
  }

  /// <summary>
  /// Counterpart of ConstructContainerProxy, which stores the proxy's address in the container's
  /// first word. Only the proxy is deleted, and the container's word still holds the old address.
  /// </summary>
  internal static unsafe void FreeProxy(std.mt* container)
  {
    delete(*(int*) container);
  }

  /// <summary>
  /// Releases the node's storage only and destructs nothing inside it. The allocator and count
  /// arguments are not read.
  /// </summary>
  internal static unsafe void DeallocateNode(
    std.mv* allocator,
    std.mu._Node* _Ptr,
    uint _Unnamed_1)
  {
    delete((void*) _Ptr);
  }

  internal static unsafe void OnServerTestModelInitialized(
    ecu.usr.ServerTestModel* model,
    std.MemoryBlock* serviceName,
    std.MemoryBlock* uiName)
  {
    // The model keeps its wrapper's GCHandle value at byte offset 48. Reading that handle is the
    // only way this callback reaches the managed side, and serviceName and uiName are not passed
    // on.
    nint handleValue = new IntPtr(*(int*) ((IntPtr) model + 48));
    GCHandle gcHandle = (GCHandle) handleValue;

    ((ServerTestModelWrapper) gcHandle.Target).Initialized();
  }

  internal static unsafe void HandleServerTestGuidedMethod(
    ecu.usr.ServerTestModel* model,
    ecu.ent.GuidedMethod* gm)
  {
    // Only the guided method's type reaches geo; the model pointer is not read.
    geo(GetGuidedMethodType(gm));
  }

  /// <summary>
  /// Frees the handle kept in the first word, then zeroes the word. Once the word is zero,
  /// converting it back to a GCHandle fails, so any Target lookup through this slot has to happen
  /// before this call.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void FreeHandle(mw* instancePtr)
  {
    nint handleValue = new IntPtr(*(int*) instancePtr);
    GCHandle gcHandle = (GCHandle) handleValue;

    gcHandle.Free();
    *(int*) instancePtr = 0;
  }

  /// <summary>
  /// Links the container and a new 4-byte proxy in both directions. The proxy's only word is set to
  /// the container's address, and the container's first word is set to the proxy's address. If
  /// allocation returns null, the container's first word becomes 0.
  /// </summary>
  internal static unsafe std.mt* ConstructContainerProxy(std.mt* container, std.NativeGuard* _Al)
  {
    void* p = @new(4U);
    std._Aux_cont* _Right;
    std._Aux_cont* _Left = (std._Aux_cont*) p;
    bool constructed = false;
    try
    {
      if ((IntPtr) p != IntPtr.Zero)
      {
        *(int*) p = (int) container;
        _Right = (std._Aux_cont*) p;
        constructed = true;
      }
      else
      {
        _Right = (std._Aux_cont*) 0;
        constructed = true;
      }
    }
    finally
    {
      // constructed is set on both branches, so this delete runs only if an exception escapes the try
      // block.
      if (!constructed)
        delete((void*) _Left, p);
    }
    *(int*) container = (int) _Right;
    return container;
  }

  /// <summary>
  /// Tags the range as forward iterators so InsertMpRangeForward can walk it more than once, for example to count
  /// elements before inserting them.
  /// </summary>
  internal static unsafe void InsertRange(
    std.mp* container,
    std.mp.mq _Where,
    std.mp.mq _First,
    std.mp.mq _Last)
  {
    InsertMpRangeForward(container, _Where, _First, _Last, new std.forward_iterator_tag());
  }

  /// <summary>
  /// Same ownership pattern as CreateEcuSpecDescModel, with a 52-byte model. The constructor's
  /// memory is freed only if ConstructServerTestModel throws.
  /// </summary>
  internal static unsafe ufw.IReceiver* CreateServerTestModel(
    ecu.usr.ServerTestPresenter* presenter,
    IModelWrapper modelWrapper)
  {
    ecu.usr.ServerTestModel* memory = (ecu.usr.ServerTestModel*) @new(52U);
    bool constructed = false;
    ecu.usr.ServerTestModel* model;
    try
    {
      if ((IntPtr) memory != IntPtr.Zero)
      {
        model = ConstructServerTestModel(memory, (ufw.IPresenter*) presenter, modelWrapper);
        constructed = true;
      }
      else
      {
        model = (ecu.usr.ServerTestModel*) 0;
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        delete((void*) memory);
    }
    // As with the other model factories, a failed allocation returns a null receiver instead of
    // throwing.
    return (ufw.IReceiver*) model;
  }

  internal static unsafe IModelWrapper CreateServerTestModelWrapper(ecu.usr.ServerTestPresenter* presenter)
  {
    return new ServerTestModelWrapper();
  }

  internal static unsafe void OnAdjustEcuModelInitialized(
    ecu.usr.AdjustECUModel* model,
    std.MemoryBlock* serviceName,
    std.MemoryBlock* uiName)
  {
    // This model type keeps its wrapper's GCHandle at byte offset 72, a different offset from the
    // server-test model, so each callback hard-codes the layout of its own model.
    nint handleValue = new IntPtr(*(int*) ((IntPtr) model + 72));
    GCHandle gcHandle = (GCHandle) handleValue;

    ((AdjustECUModelWrapper) gcHandle.Target).Initialized();
  }

  internal static unsafe std.mp* GetAdjustEcuItems(ecu.usr.AdjustECUModel* model)
  {
    // Returns an address inside the model rather than a copy. The item container starts at byte
    // offset 44 and stays valid only as long as the model does.
    return (std.mp*) ((IntPtr) model + 44);
  }

  [DebuggerStepThrough]
  internal static unsafe void FreeHandle(ne* instancePtr)
  {
    nint handleValue = new IntPtr(*(int*) instancePtr);
    GCHandle gcHandle = (GCHandle) handleValue;

    gcHandle.Free();
    *(int*) instancePtr = 0;
  }

  /// <summary>
  /// Allocates an 80-byte model. Memory is freed only if ConstructAdjustEcuModel throws, and a null allocation returns
  /// null.
  /// </summary>
  internal static unsafe ufw.IReceiver* CreateAdjustEcuModel(ecu.usr.AdjustECUPresenter* presenter, IModelWrapper modelWrapper)
  {
    ecu.usr.AdjustECUModel* model = (ecu.usr.AdjustECUModel*) @new(80U);
    bool constructed = false;
    ecu.usr.AdjustECUModel* adjustEcuModelPtr;
    try
    {
      if ((IntPtr) model != IntPtr.Zero)
      {
        adjustEcuModelPtr = ConstructAdjustEcuModel(model, (ufw.IPresenter*) presenter, modelWrapper);
        constructed = true;
      }
      else
      {
        adjustEcuModelPtr = (ecu.usr.AdjustECUModel*) 0;
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        delete((void*) model);
    }
    // A null allocation falls through to the cast and returns a null receiver.
    return (ufw.IReceiver*) adjustEcuModelPtr;
  }

  internal static unsafe IModelWrapper CreateAdjustEcuModelWrapper(ecu.usr.AdjustECUPresenter* presenter)
  {
    return new AdjustECUModelWrapper();
  }

  /// <summary>
  /// Allocates a 44-byte model. Memory is freed only if ConstructFingerPrintModel throws.
  /// </summary>
  internal static unsafe ufw.IReceiver* CreateFingerPrintModel(ecu.usr.FingerPrintPresenter* presenter, IModelWrapper modelWrapper)
  {
    ecu.usr.FingerPrintModel* model = (ecu.usr.FingerPrintModel*) @new(44U);
    bool constructed = false;
    ecu.usr.FingerPrintModel* fingerPrintModelPtr;
    try
    {
      if ((IntPtr) model != IntPtr.Zero)
      {
        fingerPrintModelPtr = ConstructFingerPrintModel(model, (ufw.IPresenter*) presenter, modelWrapper);
        constructed = true;
      }
      else
      {
        fingerPrintModelPtr = (ecu.usr.FingerPrintModel*) 0;
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        delete((void*) model);
    }
    return (ufw.IReceiver*) fingerPrintModelPtr;
  }

  internal static unsafe IModelWrapper CreateFingerPrintModelWrapper(ecu.usr.FingerPrintPresenter* presenter)
  {
    return new FingerPrintModelWrapper();
  }

  /// <summary>
  /// Same container check and node comparison as the other IteratorNotEqual overloads, applied to
  /// this iterator type.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(std.NativeBlock.ng* piter1, std.NativeBlock.ng* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) != *(int*) ((IntPtr) piter2 + 4);
  }

  /// <summary>
  /// Frees the proxy whose address the container holds in its first word.
  /// </summary>
  internal static unsafe void FreeProxy(std.ni* container)
  {
    delete(*(int*) container);
  }

  internal static unsafe void DeallocateNode(
    std.nl* allocator,
    std.nj._Node* _Ptr,
    uint _Unnamed_1)
  {
    delete((void*) _Ptr);
  }

  /// <summary>
  /// Fills dstIterator from the container: word 1 gets the node pointer at offset 20 and word 0
  /// gets the container's first word. The result therefore belongs to that container and passes the
  /// container check in the comparison helpers. dstIterator is returned so the call can be used
  /// inline.
  /// </summary>
  internal static unsafe std.nh.nm* GetHeadIterator(
    std.nh* srcIterator,
    std.nh.nm* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 20);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  /// <summary>
  /// Returns true when the two iterators point at different nodes of the same non-null container.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(std.nh.nm* piter1, std.nh.nm* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) != *(int*) ((IntPtr) piter2 + 4);
  }

  /// <summary>
  /// Call GetMutex on this root before this method, because this method sets the word GetMutex
  /// reads to 0.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void FreeHandle(MutexRoot* instancePtr)
  {
    nint handleValue = new IntPtr(*(int*) instancePtr);
    GCHandle gcHandle = (GCHandle) handleValue;

    gcHandle.Free();
    *(int*) instancePtr = 0;
  }

  /// <summary>
  /// Inverse of IteratorNotEqual, with the same check: for {C, N1} and {C, N1} it returns true.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorEqual(
    std.nq.const_iterator* piter1,
    std.nq.const_iterator* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) == *(int*) ((IntPtr) piter2 + 4);
  }

  /// <summary>
  /// These node accessors use the layout left child at offset 0, parent at 4, right at 8, and a nil
  /// flag byte at 45. They return the slot's address, so callers can write through it as well as
  /// read it.
  /// </summary>
  internal static unsafe std.nt._Node** NodeLeft(std.nt._Node* _Pnode)
  {
    return (std.nt._Node**) _Pnode;
  }

  internal static unsafe sbyte* NodeIsNil(std.nt._Node* _Pnode)
  {
    // A non-zero byte here marks the sentinel rather than a real node. EraseSubtree uses the same
    // byte at 45 to stop its walk.
    return (sbyte*) ((IntPtr) _Pnode + 45);
  }

  internal static unsafe std.nt._Node** NodeParent(std.nt._Node* _Pnode)
  {
    return (std.nt._Node**) ((IntPtr) _Pnode + 4);
  }

  internal static unsafe std.nt._Node** NodeRight(std.nt._Node* _Pnode)
  {
    return (std.nt._Node**) ((IntPtr) _Pnode + 8);
  }

  /// <summary>
  /// Every Visit overload in this group has an empty body, so none of these service types causes
  /// any action on the visitor.
  /// </summary>
  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.AbortType* stype)
  {
  }

  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.CalibrationType* stype)
  {
  }
  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.ClearType* stype)
  {
  }
  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.ReadModeType* stype)
  {
  }
  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.ReadResultType* stype)
  {
  }
  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.ResultInfoType* stype)
  {
  }
  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.SpecificServiceType* stype)
  {
  }
  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.TestType* stype)
  {
  }
  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.WriteModeType* stype)
  {
  }
  internal static unsafe void Visit(ecu.ent.SpecificServiceTypeVisitor* visitor, ecu.ent.ReadProgressType* stype)
  {
  }

  /// <summary>
  /// Same construction as the other GetHeadIterator overloads: the node word comes from offset 20
  /// of the container, and the container word comes from its first word.
  /// </summary>
  internal static unsafe std.OrderedBase.OrderedKey* GetHeadIterator(
    std.OrderedBase* srcIterator,
    std.OrderedBase.OrderedKey* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 20);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(std.OrderedBase.OrderedKey* piter1, std.OrderedBase.OrderedKey* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) != *(int*) ((IntPtr) piter2 + 4);
  }

  internal static unsafe void SetHexMode(
    ecu.usr.ReadStatusDTCModel* rsdtcmPtr,
    [MarshalAs(UnmanagedType.U1)] bool value)
  {
  }

  /// <summary>
  /// Call GetReadStatusDtcModelWrapper on this root before this method. It reads the first word
  /// that this method sets to 0.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void FreeHandle(ReadStatusDtcModelWrapperRoot* instancePtr)
  {
    nint handleValue = new IntPtr(*(int*) instancePtr);
    GCHandle gcHandle = (GCHandle) handleValue;

    gcHandle.Free();
    *(int*) instancePtr = 0;
  }

  internal static unsafe ReadStatusDTCModelWrapper GetReadStatusDtcModelWrapper(ReadStatusDtcModelWrapperRoot* handlePtr)
  {
    nint handleValue = new IntPtr(*(int*) handlePtr);
    GCHandle gcHandle = (GCHandle) handleValue;

    return (ReadStatusDTCModelWrapper) gcHandle.Target;
  }

  /// <summary>
  /// The value begins at offset 12, right after the left, parent and right link words.
  /// </summary>
  internal static unsafe std.ArrayBuffer* NodeValue(std.gg._Node* _Pnode)
  {
    return (std.ArrayBuffer*) ((IntPtr) _Pnode + 12);
  }

  /// <summary>
  /// The predicate object is not read. The ordering comes entirely from IsWideStringLess on the two
  /// keys, so the tree sorts its keys as wide strings.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareLess(std.fu* _Pred, std.ArrayBuffer* _Left, std.ArrayBuffer* _Right)
  {
    return IsWideStringLess(_Left, _Right);
  }

  internal static unsafe std.ArrayBuffer* ExtractKey(std.fx* _Val)
  {
    // The key sits at the start of the value, so the key is the same address reinterpreted, not a
    // copy.
    return (std.ArrayBuffer*) _Val;
  }

  internal static unsafe ufw.IReceiver* CreateReadStatusDtcModel(
    ecu.usr.ReadStatusDTCPresenter* presenter,
    IModelWrapper wrapper)
  {
    // Allocates a 172-byte model. Memory is freed only if ConstructReadStatusDtcModel throws.
    ecu.usr.ReadStatusDTCModel* model = (ecu.usr.ReadStatusDTCModel*) @new(172U);
    bool constructed = false;
    ecu.usr.ReadStatusDTCModel* readStatusDtcModelPtr;
    try
    {
      if ((IntPtr) model != IntPtr.Zero)
      {
        readStatusDtcModelPtr = ConstructReadStatusDtcModel(model, (ufw.IPresenter*) presenter, wrapper);
        constructed = true;
      }
      else
      {
        readStatusDtcModelPtr = (ecu.usr.ReadStatusDTCModel*) 0;
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        delete((void*) model);
    }
    // A null allocation returns a null receiver, as in the other model factories.
    return (ufw.IReceiver*) readStatusDtcModelPtr;
  }

  internal static unsafe IModelWrapper CreateReadStatusDtcModelWrapper(ecu.usr.ReadStatusDTCPresenter* presenter)
  {
    return new ReadStatusDTCModelWrapper();
  }

  internal static unsafe void OnSearchCompleteCodeModelInitialized(
    ecu.usr.SearchCompleteCodeModel* model,
    std.MemoryBlock* serviceName,
    std.MemoryBlock* uiName)
  {
    // This model keeps its wrapper's GCHandle at byte offset 44.
    nint handleValue = new IntPtr(*(int*) ((IntPtr) model + 44));
    GCHandle gcHandle = (GCHandle) handleValue;

    ((Ixrano.Sdp.ECU.User.SearchCompleteCodeModelWrapper) gcHandle.Target).Initialized();
  }

  internal static unsafe ufw.IReceiver* CreateSearchCompleteCodeModel(
    ecu.usr.SearchCompleteCodePresenter* presenter,
    IModelWrapper modelWrapper)
  {
    // Allocates a 48-byte model. Memory is freed only if ConstructSearchCompleteCodeModel throws.
    ecu.usr.SearchCompleteCodeModel* model = (ecu.usr.SearchCompleteCodeModel*) @new(48U);
    bool constructed = false;
    ecu.usr.SearchCompleteCodeModel* codeModelPtr;
    try
    {
      if ((IntPtr) model != IntPtr.Zero)
      {
        codeModelPtr = ConstructSearchCompleteCodeModel(model, (ufw.IPresenter*) presenter, modelWrapper);
        constructed = true;
      }
      else
      {
        codeModelPtr = (ecu.usr.SearchCompleteCodeModel*) 0;
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        delete((void*) model);
    }
    return (ufw.IReceiver*) codeModelPtr;
  }

  internal static unsafe IModelWrapper CreateSearchCompleteCodeModelWrapper(ecu.usr.SearchCompleteCodePresenter* presenter)
  {
    return new Ixrano.Sdp.ECU.User.SearchCompleteCodeModelWrapper();
  }

  /// <summary>
  /// Same linking as the other ConstructContainerProxy: the proxy stores the container's address,
  /// the container's first word receives the proxy's address, and it receives 0 if allocation
  /// returned null.
  /// </summary>
  internal static unsafe std.df* ConstructContainerProxy(std.df* container, std.om* _Al)
  {
    void* p = @new(4U);
    std._Aux_cont* _Right;
    std._Aux_cont* _Left = (std._Aux_cont*) p;
    bool constructed = false;
    try
    {
      if ((IntPtr) p != IntPtr.Zero)
      {
        *(int*) p = (int) container;
        _Right = (std._Aux_cont*) p;
        constructed = true;
      }
      else
      {
        _Right = (std._Aux_cont*) 0;
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        delete((void*) _Left, p);
    }
    *(int*) container = (int) _Right;
    return container;
  }

  internal static unsafe void InsertRange(std.ct* container, std.ct.cu _Where, std.ct.cu _First, std.ct.cu _Last)
  {
    // Passes a forward-iterator tag so that InsertCtRangeForward is the overload chosen.
    InsertCtRangeForward(container, _Where, _First, _Last, new std.forward_iterator_tag());
  }

  /// <summary>
  /// Creates the factory on the first call and caches it in cbd, and later calls return the cached
  /// pointer. If allocation returns null, cbd stays null, and the next call tries the allocation
  /// again.
  /// </summary>
  internal static unsafe ecu.ECUFactory* GetEcuFactoryInstance()
  {
    if ((IntPtr) cbd == IntPtr.Zero)
    {
      ecu.ECUFactory* memory = (ecu.ECUFactory*) @new(4U);
      bool constructed = false;
      ecu.ECUFactory* factory;
      try
      {
        if ((IntPtr) memory != IntPtr.Zero)
        {
          factory = ConstructEcuFactory(memory);
          constructed = true;
        }
        else
        {
          factory = (ecu.ECUFactory*) 0;
          constructed = true;
        }
      }
      finally
      {
        // constructed is set on both branches, so memory is freed here only if ConstructEcuFactory throws.
        if (!constructed)
          delete((void*) memory);
      }
      // The factory is stored only after construction has succeeded. If the constructor throws,
      // cbd keeps its null value.
      cbd = factory;
    }
    return cbd;
  }

  internal static unsafe ecu.IBSECU* GetBsEcu(ecu.ECUFactory* factory)
  {
    // The factory argument is not read. The result is the ECUMgr singleton reinterpreted as an
    // IBSECU, with no pointer adjustment.
    return (ecu.IBSECU*) GetEcuMgrInstance();
  }

  internal static unsafe ecu.IUSECU* GetUsEcu(ecu.ECUFactory* factory)
  {
    // Goes through GetEcuManager, not GetEcuMgrInstance, and the factory argument is not read.
    return (ecu.IUSECU*) GetEcuManager();
  }

  internal static unsafe ufw.IBCUserService* GetBcUserService(ecu.ECUFactory* factory)
  {
    return GetUserService(GetEcuManager());
  }

  internal static unsafe ecu.ECUFactory* getECUFactory()
  {
    // getECUFactory and getIUSFactory return the same cached singleton. getIUSFactory only
    // reinterprets the pointer as an IUSFactory.
    return GetEcuFactoryInstance();
  }

  internal static unsafe ufw.IUSFactory* getIUSFactory()
  {
    return (ufw.IUSFactory*) GetEcuFactoryInstance();
  }

  internal static unsafe void DestroyString(std.pa* value)
  {
    // Destructs the string in place as a MemoryBlock. The storage that holds the string is not
    // freed.
    DestructString((std.MemoryBlock*) value);
  }

  internal static unsafe void DestroyString(std.pb* value)
  {
    DestructString((std.MemoryBlock*) value);
  }

  internal static unsafe Mutex GetMutex(MutexRoot* handlePtr)
  {
    // The Mutex is reached through a GCHandle kept in the root's first word. If
    // FreeHandle(MutexRoot*) has already run, that word is 0 and the conversion fails.
    nint handleValue = new IntPtr(*(int*) handlePtr);
    GCHandle gcHandle = (GCHandle) handleValue;

    return (Mutex) gcHandle.Target;
  }

  internal static unsafe std.ow.oy* GetHeadIterator(std.ow* srcIterator, std.ow.oy* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 20);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(std.ow.ox* piter1, std.ow.ox* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) != *(int*) ((IntPtr) piter2 + 4);
  }

  internal static unsafe void FreeProxy(std.pd* container)
  {
    delete(*(int*) container);
  }

  /// <summary>
  /// Zeroes both words, so the iterator has no container. Comparing it with IteratorNotEqual would
  /// reach the invalid-parameter handler, because the container word is 0.
  /// </summary>
  internal static unsafe std.ow.ox* InitIterator(std.ow.ox* iterator)
  {
    *(int*) iterator = 0;
    *(int*) ((IntPtr) iterator + 4) = 0;
    return iterator;
  }

  internal static unsafe sbyte* NodeIsNil(std.pe._Node* _Pnode)
  {
    // pe nodes use the same layout as nt nodes: nil flag at 45, colour at 44, and a string value
    // at 12.
    return (sbyte*) ((IntPtr) _Pnode + 45);
  }

  internal static unsafe std.pe._Node** NodeLeft(std.pe._Node* _Pnode)
  {
    return (std.pe._Node**) _Pnode;
  }

  internal static unsafe std.pe._Node** NodeRight(std.pe._Node* _Pnode)
  {
    return (std.pe._Node**) ((IntPtr) _Pnode + 8);
  }

  /// <summary>
  /// Frees a subtree without rebalancing. The right child is handled by recursion and the left
  /// spine by the loop. Example: for R with left child L and nil right children, the call recurses
  /// on R's right child, which is nil and returns at once. It then moves to L, destructs R's
  /// string, deletes R, recurses on L's right child, moves to L's nil left child, deletes L and
  /// stops.
  /// </summary>
  internal static unsafe void EraseSubtree(std.ov* tree, std.pe._Node* _Rootnode)
  {
    std.pe._Node* _Node = _Rootnode;
    // A nil root means the subtree is empty, so nothing is freed.
    if ((sbyte) *(byte*) ((IntPtr) _Rootnode + 45) != 0)
      return;
    do
    {
      EraseSubtree(tree, (std.pe._Node*) *(int*) ((IntPtr) _Node + 8));
      // The left link is read before the current node is deleted. After the delete, that memory
      // can no longer be read.
      _Node = (std.pe._Node*) *(int*) _Node;
      std.pb* _Bx = (std.pb*) ((IntPtr) _Rootnode + 12);
      // The string at offset 12 is destructed before the node is deleted, because delete releases
      // only the raw storage.
      DestructString((std.MemoryBlock*) _Bx);
      delete((void*) _Rootnode);
      _Rootnode = _Node;
    }
    while ((sbyte) *(byte*) ((IntPtr) _Node + 45) == 0);
  }

  internal static unsafe std.pe._Node** GetRoot(std.ov* tree)
  {
    // The head node's pointer sits at offset 24 of the tree. The root is kept in the head's parent
    // slot, at offset 4 of the head.
    return (std.pe._Node**) (*(int*) ((IntPtr) tree + 24) + 4);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorEqual(std.ov.const_iterator* piter1, std.ov.const_iterator* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) == *(int*) ((IntPtr) piter2 + 4);
  }

  internal static unsafe sbyte* NodeColor(std.pe._Node* _Pnode)
  {
    return (sbyte*) ((IntPtr) _Pnode + 44);
  }

  internal static unsafe std.pe._Node** NodeParent(std.pe._Node* _Pnode)
  {
    return (std.pe._Node**) ((IntPtr) _Pnode + 4);
  }

  internal static unsafe void DeallocateNode(std.ph* allocator, std.pe._Node* _Ptr, uint _Unnamed_1)
  {
    delete((void*) _Ptr);
  }

  /// <summary>
  /// Destructs only the string value at offset 12 and leaves the node allocated.
  /// DeallocateNode(std.ph*) then frees the storage, so both calls are needed to release a node
  /// fully.
  /// </summary>
  internal static unsafe void DestroyNodeValue(std.ph* allocator, std.pe._Node* _Ptr)
  {
    std.pb* _Bx = (std.pb*) ((IntPtr) _Ptr + 12);
    DestructString((std.MemoryBlock*) _Bx);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(std.ov.const_iterator* piter1, std.ov.const_iterator* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) != *(int*) ((IntPtr) piter2 + 4);
  }

  internal static unsafe gm.IGuidedMethodType* GetInnerType(
    ecu.ent.GuidedMethodType* instancePtr)
  {
    // The wrapped guided-method type pointer is kept at offset 4 of the instance.
    return (gm.IGuidedMethodType*) *(int*) ((IntPtr) instancePtr + 4);
  }

  internal static unsafe std.ow.ox* GetHeadIterator(
    std.ow* srcIterator,
    std.ow.ox* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 20);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  internal static unsafe void FreeProxy(std.pl* container)
  {
    delete(*(int*) container);
  }

  internal static unsafe std.MemoryBlock* NodeValue(std.pm._Node* _Pnode)
  {
    // pm nodes also keep their value at offset 12, but their colour and nil bytes sit further in,
    // at 68 and 69, because the value is larger.
    return (std.MemoryBlock*) ((IntPtr) _Pnode + 12);
  }

  /// <summary>
  /// For this tree type the node pointer comes from offset 24 instead of 20.
  /// </summary>
  internal static unsafe std.pi.iterator* GetHeadIterator(std.pi* srcIterator, std.pi.iterator* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 24);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorEqual(std.pi.const_iterator* piter1, std.pi.const_iterator* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) == *(int*) ((IntPtr) piter2 + 4);
  }

  internal static unsafe std.pm._Node* GetIteratorNode(std.pi.const_iterator* instancePtr)
  {
    // Returns the iterator's node word, which is its second word. The container word is not
    // checked.
    return (std.pm._Node*) *(int*) ((IntPtr) instancePtr + 4);
  }

  internal static unsafe sbyte* NodeIsNil(std.pm._Node* _Pnode)
  {
    return (sbyte*) ((IntPtr) _Pnode + 69);
  }

  internal static unsafe std.pm._Node** NodeLeft(std.pm._Node* _Pnode)
  {
    return (std.pm._Node**) _Pnode;
  }

  internal static unsafe std.pm._Node** NodeParent(std.pm._Node* _Pnode)
  {
    return (std.pm._Node**) ((IntPtr) _Pnode + 4);
  }

  internal static unsafe std.pm._Node** NodeRight(std.pm._Node* _Pnode)
  {
    return (std.pm._Node**) ((IntPtr) _Pnode + 8);
  }

  internal static unsafe std.pm._Node** GetRightmost(std.pi* tree)
  {
    // Reads the head node from offset 24 and returns its right slot, at offset 8 of the head.
    return (std.pm._Node**) (*(int*) ((IntPtr) tree + 24) + 8);
  }

  internal static unsafe std.MemoryBlock* ExtractKey(std.pk* _Val)
  {
    return (std.MemoryBlock*) _Val;
  }

  internal static unsafe void DeallocateNode(
    std.po* allocator,
    std.pm._Node* _Ptr,
    uint _Unnamed_1)
  {
    delete((void*) _Ptr);
  }

  /// <summary>
  /// Moves the iterator in place through IteratorInc and returns the same pointer, so it behaves
  /// like a prefix increment and calls can be chained.
  /// </summary>
  internal static unsafe std.pi.const_iterator* IncrementIterator(
    std.pi.const_iterator* instancePtr)
  {
    IteratorInc(instancePtr);
    return instancePtr;
  }

  internal static unsafe std.pi.const_iterator* DecrementIterator(
    std.pi.const_iterator* instancePtr)
  {
    // Like IncrementIterator, this moves the iterator in place and returns the same iterator.
    IteratorDec(instancePtr);
    return instancePtr;
  }

  internal static unsafe sbyte* NodeColor(std.pm._Node* _Pnode)
  {
    return (sbyte*) ((IntPtr) _Pnode + 68);
  }

  internal static unsafe std.pm._Node** GetRoot(std.pi* tree)
  {
    return (std.pm._Node**) (*(int*) ((IntPtr) tree + 24) + 4);
  }

  internal static unsafe void ReleaseFacet(std.locale.facet* facet)
  {
    lyq(facet);
  }

  internal static unsafe void ReleaseScopedLock(lh.ScopedLock* instancePtr)
  {
    // The lock's first word holds the critical-section address. Win32 requires that the calling
    // thread already owns that critical section.
    LeaveCriticalSection(*(int*) instancePtr);
  }

  internal static unsafe ecu.ent.ECUMgr.GuidedMethods* ConstructGuidedMethods(
    ecu.ent.ECUMgr.GuidedMethods* guidedMethods,
    std.cs* innerGMMap)
  {
    // Both pointers are reinterpreted as std.cl* before the call. The method returns its first
    // argument, like the other construct helpers in this file.
    geq((std.cl*) guidedMethods, (std.cl*) innerGMMap);
    return guidedMethods;
  }

  /// <summary>
  /// Same lazy pattern as GetEcuFactoryInstance, but for a 292-byte ECUMgr cached in cic. The
  /// manager is assigned only after ConstructEcuMgr returns, and the memory is freed if it throws.
  /// </summary>
  internal static unsafe ecu.ent.ECUMgr* GetEcuMgrInstance()
  {
    if ((IntPtr) cic == IntPtr.Zero)
    {
      ecu.ent.ECUMgr* memory = (ecu.ent.ECUMgr*) @new(292U);
      bool constructed = false;
      ecu.ent.ECUMgr* manager;
      try
      {
        if ((IntPtr) memory != IntPtr.Zero)
        {
          manager = ConstructEcuMgr(memory);
          constructed = true;
        }
        else
        {
          manager = (ecu.ent.ECUMgr*) 0;
          constructed = true;
        }
      }
      finally
      {
        if (!constructed)
          delete((void*) memory);
      }
      cic = manager;
    }
    return cic;
  }

  internal static unsafe void ClearEcuMgr(ecu.ent.ECUMgr* mgr)
  {
  }

  internal static unsafe void DestroyString(std.qi* value)
  {
    DestructString((std.MemoryBlock*) value);
  }

  internal static unsafe void DestroyString(std.HashValueBox* value)
  {
    DestructString((std.MemoryBlock*) value);
  }

  internal static unsafe void DestroyString(std.TreeValueBox* value)
  {
    DestructString((std.MemoryBlock*) value);
  }

  internal static unsafe std.cs* CopyGuidedMethodMap(std.cs* srcMap, std.cs* destMap)
  {
    hvk((std.cl*) srcMap, (std.cl*) destMap);
    // The return value is srcMap, not destMap, so a caller that needs the destination must keep
    // its own pointer to it.
    return srcMap;
  }

  internal static unsafe void DestroyEcuMgr(ecu.ent.ECUMgr* mgr)
  {
    DestructEcuMgr(mgr);
  }

  /// <summary>
  /// Allocates a 64-byte reader. Memory is freed only if ConstructIoReader throws.
  /// </summary>
  internal static unsafe ecu.IIOReader* CreateIoReader(
    ecu.ent.ECUMgr* mgr,
    ecu.IIOService* ioService,
    ecu.IServer* server)
  {
    ecu.ent.IOReader* memory = (ecu.ent.IOReader*) @new(64U);
    bool constructed = false;
    ecu.ent.IOReader* reader;
    try
    {
      if ((IntPtr) memory != IntPtr.Zero)
      {
        reader = ConstructIoReader(memory, ioService, server);
        constructed = true;
      }
      else
      {
        reader = (ecu.ent.IOReader*) 0;
        constructed = true;
      }
    }
    finally
    {
      if (!constructed)
        delete((void*) memory);
    }
    // The interface is returned as the object's address plus 4 bytes. A null reader is checked
    // first so that it stays null instead of becoming address 4.
    return (ecu.IIOReader*) ((IntPtr) reader != IntPtr.Zero ? (IntPtr) reader + 4 : IntPtr.Zero);
  }

  /// <summary>
  /// This GetHeadIterator overload and the next four read the node word from offset 24 of their
  /// containers.
  /// </summary>
  internal static unsafe std.TreeBase.iterator* GetHeadIterator(std.TreeBase* srcIterator, std.TreeBase.iterator* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 24);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  internal static unsafe std.MapTree.iterator* GetHeadIterator(std.MapTree* srcIterator, std.MapTree.iterator* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 24);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  internal static unsafe std.SetTree.iterator* GetHeadIterator(std.SetTree* srcIterator, std.SetTree.iterator* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 24);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  internal static unsafe std.SetBase.iterator* GetHeadIterator(std.SetBase* srcIterator, std.SetBase.iterator* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 24);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  internal static unsafe std.MapBase.iterator* GetHeadIterator(std.MapBase* srcIterator, std.MapBase.iterator* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 24);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }

  /// <summary>
  /// Returns true only when both iterators belong to the same non-null container and share a node.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorEqual(std.MapTree.const_iterator* piter1, std.MapTree.const_iterator* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) == *(int*) ((IntPtr) piter2 + 4);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorEqual(std.SetTree.const_iterator* piter1, std.SetTree.const_iterator* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) == *(int*) ((IntPtr) piter2 + 4);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorEqual(std.HashTree.const_iterator* piter1, std.HashTree.const_iterator* piter2)
  {
    uint container = (uint) *(int*) piter1;
    int condition = container != 0U ? 1 : 0;
    if (condition == 0 || (uint) *(int*) piter2 != container)
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) piter1 + 4) == *(int*) ((IntPtr) piter2 + 4);
  }

  /// <summary>
  /// This tree type reads its node word from offset 20, like the nh, OrderedBase and ow overloads.
  /// </summary>
  internal static unsafe std.qk.qm* GetHeadIterator(std.qk* srcIterator, std.qk.qm* dstIterator)
  {
    *(int*) ((IntPtr) dstIterator + 4) = *(int*) ((IntPtr) srcIterator + 20);
    *(int*) dstIterator = *(int*) srcIterator;
    return dstIterator;
  }
}
