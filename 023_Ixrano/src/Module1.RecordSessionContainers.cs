/*
 * Gives raw, offset-based access to native containers laid out with 32-bit pointers: it builds
 * iterators, counts and indexes elements with bounds checks, exposes tree-node link and flag
 * fields, releases owned buffers, and manages the GCHandle that links a native record listener to
 * its managed session handler. In the array-backed storages, offset 12 holds the first-element
 * pointer, offset 16 the one-past-last pointer and, for the Ku storage, offset 20 the end of
 * capacity. Iterators built here are two words: word 0 copies the container's first word as an
 * owner tag, and word 4 holds the position. The comparison helpers check owner tags before
 * comparing positions, and failed checks are reported through _invalid_parameter_noinfo.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
  /// <summary>
  /// The list node's payload, a single IAction pointer, starts 8 bytes in, after the two link words
  /// at offsets 0 and 4.
  /// </summary>
  internal static unsafe GmFramework.IAction** GetNodeValueSlot(std.ListStorage._Node* _Pnode)
  {
    return (GmFramework.IAction**) ((byte*) _Pnode + 8);
  }

  /// <summary>
  /// The position goes into word 4 and the owner tag into word 0, copied from the list head's first
  /// word. Unlike the vector variant, nothing is zeroed or null-checked first, so _Plist must be
  /// valid.
  /// </summary>
  internal static unsafe std.ListHead.ListIterator* MakeListIterator(std.ListHead.ListIterator* iterator, std.ListStorage._Node* _Pnode, std.ListHead* _Plist)
  {
    *(int*) ((byte*) iterator + 4) = (int) _Pnode;
    *(int*) iterator = *(int*) _Plist;
    return iterator;
  }

  internal static unsafe std.ListHead.ListConstIterator* MakeListConstIterator(std.ListHead.ListConstIterator* iterator, std.ListStorage._Node* _Pnode, std.ListHead* _Plist)
  {
    *(int*) ((byte*) iterator + 4) = (int) _Pnode;
    *(int*) iterator = *(int*) _Plist;
    return iterator;
  }

  /// <summary>
  /// The iterator's position is the node pointer stored at offset 24 of the vector storage, and its
  /// owner tag is the storage's first word.
  /// </summary>
  internal static unsafe std.VectorStorage.const_iterator* MakeVectorIterator(std.VectorStorage* vector, std.VectorStorage.const_iterator* result)
  {
    *(int*) ((byte*) result + 4) = *(int*) ((byte*) vector + 24);
    *(int*) result = *(int*) vector;
    return result;
  }

  /// <summary>
  /// The element count lives at offset 28, the same word GetVectorSize returns, so a zero count
  /// means empty.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsVectorEmpty(std.VectorStorage* vector)
  {
    return *(int*) ((byte*) vector + 28) == 0;
  }

  /// <summary>
  /// The iterator is advanced in place, and the same pointer is returned so the call can be chained
  /// into a comparison.
  /// </summary>
  internal static unsafe std.VectorStorage.const_iterator* NextVectorIterator(std.VectorStorage.const_iterator* iterator)
  {
    Module1.IncrementVectorConstIterator(iterator);
    return iterator;
  }

  /// <summary>
  /// The owner tag of the left iterator must be non-zero and must match the right one before
  /// positions are compared. Iterators from different containers, or one that was never bound, are
  /// reported as invalid parameters.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsVectorIteratorNotEqual(std.VectorStorage.const_iterator* iterator, std.VectorStorage.const_iterator* _Right)
  {
    if (*(int*) iterator == 0 || *(int*) iterator != *(int*) _Right)
      Module1._invalid_parameter_noinfo();
    return *(int*) ((byte*) iterator + 4) != *(int*) ((byte*) _Right + 4);
  }

  internal static unsafe uint GetVectorSize(std.VectorStorage* vector)
  {
    return (uint) *(int*) ((byte*) vector + 28);
  }

  /// <summary>
  /// The word at offset 24 is reinterpreted as a pointer to node pointers. It is the same word
  /// MakeVectorIterator uses as a position.
  /// </summary>
  internal static unsafe std.im._Node** GetVectorData(std.VectorStorage* vector)
  {
    return (std.im._Node**) *(int*) ((byte*) vector + 24);
  }

  /// <summary>
  /// The owner word is cleared before the null check and is only written from _Plist after that
  /// check. If _Plist is null, the owner tag stays 0 at the moment the fault is reported.
  /// </summary>
  internal static unsafe std.VectorStorage.const_iterator* MakeVectorConstIterator(std.VectorStorage.const_iterator* iterator, std.im._Node* _Pnode, std.VectorStorage* _Plist)
  {
    *(int*) iterator = 0;
    *(int*) ((byte*) iterator + 4) = (int) _Pnode;
    if (_Plist == null)
      Module1._invalid_parameter_noinfo();
    *(int*) iterator = *(int*) _Plist;
    return iterator;
  }

  /// <summary>
  /// Uses the same owner-tag validation as IsVectorIteratorNotEqual and then returns the opposite
  /// test, position equality.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsVectorIteratorEqual(std.VectorStorage.const_iterator* iterator, std.VectorStorage.const_iterator* _Right)
  {
    if (*(int*) iterator == 0 || *(int*) iterator != *(int*) _Right)
      Module1._invalid_parameter_noinfo();
    return *(int*) ((byte*) iterator + 4) == *(int*) ((byte*) _Right + 4);
  }

  /// <summary>
  /// Only the first 32-bit word is cleared, and the pointer is returned so the call can be used
  /// inline.
  /// </summary>
  internal static unsafe std.IoState* ClearIoState(std.IoState* state)
  {
    *(int*) state = 0;
    return state;
  }

  internal static unsafe std.IpState* ClearIpState(std.IpState* state)
  {
    *(int*) state = 0;
    return state;
  }

  /// <summary>
  /// im nodes keep their three links at offsets 0, 4 and 8, the storage at 12, and a one-byte flag
  /// at offset 45.
  /// </summary>
  internal static unsafe sbyte* GetNodeNilFlag(std.im._Node* _Pnode)
  {
    return (sbyte*) ((byte*) _Pnode + 45);
  }

  internal static unsafe std.im._Node** GetNodeLeftLink(std.im._Node* _Pnode)
  {
    return (std.im._Node**) _Pnode;
  }

  internal static unsafe std.im._Node** GetNodeParentLink(std.im._Node* _Pnode)
  {
    return (std.im._Node**) ((byte*) _Pnode + 4);
  }

  internal static unsafe std.im._Node** GetNodeRightLink(std.im._Node* _Pnode)
  {
    return (std.im._Node**) ((byte*) _Pnode + 8);
  }

  internal static unsafe std.VectorNodeStorage* GetNodeStorage(std.im._Node* _Pnode)
  {
    return (std.VectorNodeStorage*) ((byte*) _Pnode + 12);
  }

  /// <summary>
  /// The listener's word at offset 4 holds a GCHandle value. It is turned back into a handle, its
  /// Target is cast to the managed session handler, and OnIORecordUpdated is invoked on it. The
  /// handle must still be allocated, or Target cannot be read.
  /// </summary>
  internal static unsafe void NotifyIORecordUpdated(Ixrano.Sdp.GuidedMethod.User.IORecordListener* listener)
  {
    ((Ixrano.Sdp.GuidedMethod.User.IORecordSessionHandler) ((GCHandle) new IntPtr(*(int*) ((byte*) listener + 4))).Target).OnIORecordUpdated();
  }

  /// <summary>
  /// The native interface pointer held in *service is wrapped as an IntPtr and passed to the ECU
  /// factory's Marshal, which returns the managed IIOService.
  /// </summary>
  internal static unsafe Ixrano.Sdp.ECU.IIOService ResolveIOService2(ecu.IIOService** service)
  {
    return new Ixrano.Sdp.Factory<Ixrano.Sdp.ECU.IECUFactory>().op_MemberSelection().Marshal<Ixrano.Sdp.ECU.IIOService>(new IntPtr(*(int*) service));
  }

  /// <summary>
  /// The GCHandle stored inside the listener is freed and zeroed first, because that word lives in
  /// the listener's own memory, which may be deleted next. The listener is deleted only when bit 0
  /// of flags is set. For example, flags 1 frees both, while flags 0 frees only the handle.
  /// </summary>
  internal static unsafe void* ReleaseListenerAndFree(Ixrano.Sdp.GuidedMethod.User.IORecordListener* listener, uint flags)
  {
    he* handle = (he*) ((byte*) listener + 4);
    ((GCHandle) new IntPtr(*(int*) handle)).Free();
    *(int*) handle = 0;
    if (((int) flags & 1) != 0)
      Module1.delete(listener);
    return listener;
  }

  /// <summary>
  /// Same handle release as ReleaseListenerAndFree, but the listener memory is never deleted here.
  /// </summary>
  internal static unsafe void ReleaseListenerHandle(Ixrano.Sdp.GuidedMethod.User.IORecordListener* listener)
  {
    he* handle = (he*) ((byte*) listener + 4);
    ((GCHandle) new IntPtr(*(int*) handle)).Free();
    *(int*) handle = 0;
  }

  /// <summary>
  /// A normal GCHandle keeps the handler reachable while native code holds only the 32-bit handle
  /// value written into *handle. That value must be released later with FreeSessionHandle or one of
  /// the listener release helpers, or the handler is never collected.
  /// </summary>
  internal static unsafe he* AllocateSessionHandle(he* handle, Ixrano.Sdp.GuidedMethod.User.IORecordSessionHandler handler)
  {
    *(int*) handle = (int) ((IntPtr) GCHandle.Alloc(handler)).ToPointer();
    return handle;
  }

  /// <summary>
  /// The stored word is zeroed after Free so a later read sees 0 instead of a handle that has
  /// already been released.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void FreeSessionHandle(he* handle)
  {
    ((GCHandle) new IntPtr(*(int*) handle)).Free();
    *(int*) handle = 0;
  }

  /// <summary>
  /// The begin position is the first-element pointer at offset 12, and it is checked to be no
  /// greater than the last pointer at offset 16 before the iterator is filled.
  /// </summary>
  internal static unsafe std.RecordIterator* MakeRecordListBegin(std.RecordList* list, std.RecordIterator* result)
  {
    GuidedMethods.Entities.IORecord** iorecordPtr = (GuidedMethods.Entities.IORecord**) *(int*) ((byte*) list + 12);
    *(int*) result = 0;
    if ((uint) iorecordPtr > (uint) *(int*) ((byte*) list + 16))
      Module1._invalid_parameter_noinfo();
    *(int*) result = *(int*) list;
    *(int*) ((byte*) result + 4) = (int) iorecordPtr;
    return result;
  }

  /// <summary>
  /// The end position is the one-past-last pointer at offset 16, with the same first &lt;= last
  /// check as the begin iterator.
  /// </summary>
  internal static unsafe std.RecordIterator* MakeRecordListEnd(std.RecordList* list, std.RecordIterator* result)
  {
    GuidedMethods.Entities.IORecord** iorecordPtr = (GuidedMethods.Entities.IORecord**) *(int*) ((byte*) list + 16);
    *(int*) result = 0;
    if ((uint) *(int*) ((byte*) list + 12) > (uint) iorecordPtr)
      Module1._invalid_parameter_noinfo();
    *(int*) result = *(int*) list;
    *(int*) ((byte*) result + 4) = (int) iorecordPtr;
    return result;
  }

  /// <summary>
  /// Elements are 4-byte pointers, so the byte span is shifted right by 2. For example, first
  /// 0x1000 and last 0x1010 give 16 bytes, which is 4 records.
  /// </summary>
  internal static unsafe uint GetRecordListCount(std.RecordList* list)
  {
    return (uint) (*(int*) ((byte*) list + 16) - *(int*) ((byte*) list + 12) >> 2);
  }

  /// <summary>
  /// _Pos is checked against the count computed the same way as GetRecordListCount. The slot
  /// address is first + _Pos*4, so _Pos 3 with first 0x1000 gives 0x100C.
  /// </summary>
  internal static unsafe GuidedMethods.Entities.IORecord** GetRecordListItem(std.RecordList* list, uint _Pos)
  {
    if (_Pos >= (uint) (*(int*) ((byte*) list + 16) - *(int*) ((byte*) list + 12) >> 2))
      Module1._invalid_parameter_noinfo();
    return (GuidedMethods.Entities.IORecord**) ((int) (_Pos * 4U) + *(int*) ((byte*) list + 12));
  }

  /// <summary>
  /// The byte span is masked with -16 to whole 16-byte elements. A span of 0 gives 0, so the buffer
  /// is empty, while 16 gives 16, so it is not empty.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsBufferEmpty(std.BufferStorage* buffer)
  {
    return (*(int*) ((byte*) buffer + 16) - *(int*) ((byte*) buffer + 12) & -16) == 0;
  }

  /// <summary>
  /// Elements are 16-byte _SYSTEMTIME values, so the count is span &gt;&gt; 4 and the address is
  /// first + _Pos*16. For example, _Pos 2 is 32 bytes past the first element.
  /// </summary>
  internal static unsafe _SYSTEMTIME* GetBufferItem(std.BufferStorage* buffer, uint _Pos)
  {
    if (_Pos >= (uint) (*(int*) ((byte*) buffer + 16) - *(int*) ((byte*) buffer + 12) >> 4))
      Module1._invalid_parameter_noinfo();
    return (_SYSTEMTIME*) ((int) (_Pos * 16U) + *(int*) ((byte*) buffer + 12));
  }

  /// <summary>
  /// Record values are 104 bytes each, so the span is divided rather than shifted. For example, a
  /// span of 208 bytes holds 2 values.
  /// </summary>
  internal static unsafe uint GetRecordValueCount(std.RecordValueStorage* values)
  {
    return (uint) ((*(int*) ((byte*) values + 16) - *(int*) ((byte*) values + 12)) / 104);
  }

  /// <summary>
  /// The bound check and address both use the 104-byte stride. For example, _Pos 1 lies at first +
  /// 104, and _Pos 2 in a 208-byte span is rejected.
  /// </summary>
  internal static unsafe GuidedMethods.Entities.IORecordValue* GetRecordValueItem(std.RecordValueStorage* values, uint _Pos)
  {
    if (_Pos >= (uint) ((*(int*) ((byte*) values + 16) - *(int*) ((byte*) values + 12)) / 104))
      Module1._invalid_parameter_noinfo();
    return (GuidedMethods.Entities.IORecordValue*) ((int) (_Pos * 104U) + *(int*) ((byte*) values + 12));
  }

  /// <summary>
  /// Both the owner tag and the position are cleared. The comparison helpers treat an owner tag of
  /// 0 as invalid, so a reset iterator must be rebound before it is compared.
  /// </summary>
  internal static unsafe std.RecordIterator* ResetIterator(std.RecordIterator* iterator)
  {
    *(int*) iterator = 0;
    *(int*) ((byte*) iterator + 4) = 0;
    return iterator;
  }

  /// <summary>
  /// Validates the owner tags, then compares the record-slot positions in word 4.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsRecordIteratorNotEqual(std.RecordIterator* iterator, std.RecordIterator* _Right)
  {
    if (*(int*) iterator == 0 || *(int*) iterator != *(int*) _Right)
      Module1._invalid_parameter_noinfo();
    return *(int*) ((byte*) iterator + 4) != *(int*) ((byte*) _Right + 4);
  }

  /// <summary>
  /// The position is the pointer stored at offset 20 of the container.
  /// </summary>
  internal static unsafe std.JtContainer.JtIterator* MakeJtBeginIterator(std.JtContainer* container, std.JtContainer.JtIterator* result)
  {
    *(int*) ((byte*) result + 4) = *(int*) ((byte*) container + 20);
    *(int*) result = *(int*) container;
    return result;
  }

  internal static unsafe std.JtContainer.JtIterator* ResetJtIterator(std.JtContainer.JtIterator* iterator)
  {
    *(int*) iterator = 0;
    *(int*) ((byte*) iterator + 4) = 0;
    return iterator;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsJtIteratorNotEqual(std.JtContainer.JtIterator* iterator, std.JtContainer.JtIterator* _Right)
  {
    if (*(int*) iterator == 0 || *(int*) iterator != *(int*) _Right)
      Module1._invalid_parameter_noinfo();
    return *(int*) ((byte*) iterator + 4) != *(int*) ((byte*) _Right + 4);
  }

  /// <summary>
  /// Counts 4-byte pointer slots between offsets 12 and 16, using the same shift as
  /// GetRecordListCount.
  /// </summary>
  internal static unsafe uint GetKuCount(std.KuStorage* storage)
  {
    return (uint) (*(int*) ((byte*) storage + 16) - *(int*) ((byte*) storage + 12) >> 2);
  }

  /// <summary>
  /// _Pos must be below the current element count, not the capacity. The slot is at first + _Pos*4.
  /// </summary>
  internal static unsafe std.kg** GetKuItemAt(std.KuStorage* storage, uint _Pos)
  {
    if (_Pos >= (uint) (*(int*) ((byte*) storage + 16) - *(int*) ((byte*) storage + 12) >> 2))
      Module1._invalid_parameter_noinfo();
    return (std.kg**) ((int) (_Pos * 4U) + *(int*) ((byte*) storage + 12));
  }

  /// <summary>
  /// Each Free*Buffer helper deletes the pointer held in the first word of its argument. The word
  /// itself is not cleared, so it must not be freed twice.
  /// </summary>
  internal static unsafe void FreeLaBuffer(std.la* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeLgBuffer(std.lg* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeLiBuffer(std.li* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeLjBuffer(std.lj* buffer) => Module1.delete((void*) *(int*) buffer);

  /// <summary>
  /// The Clear*Handle helpers zero only the first word and return the same pointer.
  /// </summary>
  internal static unsafe std.lk* ClearLkHandle(std.lk* handle)
  {
    *(int*) handle = 0;
    return handle;
  }

  internal static unsafe void FreeLqBuffer(std.lq* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe std.lr* ClearLrHandle(std.lr* handle)
  {
    *(int*) handle = 0;
    return handle;
  }

  internal static unsafe void FreeLvBuffer(std.lv* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeLwBuffer(std.lw* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeLxBuffer(std.lx* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeLyBuffer(std.ly* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeLzBuffer(std.lz* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe std.ma* ClearMaHandle(std.ma* handle)
  {
    *(int*) handle = 0;
    return handle;
  }

  internal static unsafe void FreeMbBuffer(std.mb* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe std.mc* ClearMcHandle(std.mc* handle)
  {
    *(int*) handle = 0;
    return handle;
  }

  internal static unsafe void FreeMdBuffer(std.md* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeMeBuffer(std.me* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeMfBuffer(std.mf* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeMgBuffer(std.mg* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeMhBuffer(std.mh* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeMiBuffer(std.mi* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe void FreeMjBuffer(std.mj* buffer) => Module1.delete((void*) *(int*) buffer);

  /// <summary>
  /// Despite the name, the position placed in word 4 is the pointer at offset 16, the one-past-last
  /// of the 16-byte elements. The check requires first &lt;= last.
  /// </summary>
  internal static unsafe std.mk* MakeMkBeginIterator(std.BufferStorage* buffer, std.mk* result)
  {
    _SYSTEMTIME* systemtimePtr = (_SYSTEMTIME*) *(int*) ((byte*) buffer + 16);
    *(int*) result = 0;
    if ((uint) *(int*) ((byte*) buffer + 12) > (uint) systemtimePtr)
      Module1._invalid_parameter_noinfo();
    *(int*) result = *(int*) buffer;
    *(int*) ((byte*) result + 4) = (int) systemtimePtr;
    return result;
  }

  /// <summary>
  /// Counts 16-byte elements. For example, a span of 48 bytes gives 3.
  /// </summary>
  internal static unsafe uint GetKjCount(std.BufferStorage* buffer)
  {
    return (uint) (*(int*) ((byte*) buffer + 16) - *(int*) ((byte*) buffer + 12) >> 4);
  }

  /// <summary>
  /// Builds an end iterator over the 104-byte record values, using the one-past-last pointer at
  /// offset 16 after checking first &lt;= last.
  /// </summary>
  internal static unsafe std.ValueRangeBase* MakeMlEndIterator(std.RecordValueStorage* values, std.ValueRangeBase* result)
  {
    GuidedMethods.Entities.IORecordValue* ioRecordValue = (GuidedMethods.Entities.IORecordValue*) *(int*) ((byte*) values + 16);
    *(int*) result = 0;
    if ((uint) *(int*) ((byte*) values + 12) > (uint) ioRecordValue)
      Module1._invalid_parameter_noinfo();
    *(int*) result = *(int*) values;
    *(int*) ((byte*) result + 4) = (int) ioRecordValue;
    return result;
  }

  internal static unsafe std.JnContainer.jp* MakeJpBeginIterator(std.JnContainer* container, std.JnContainer.jp* result)
  {
    *(int*) ((byte*) result + 4) = *(int*) ((byte*) container + 20);
    *(int*) result = *(int*) container;
    return result;
  }

  internal static unsafe std.JnContainer.jo* MakeJoBeginIterator(std.JnContainer* container, std.JnContainer.jo* result)
  {
    *(int*) ((byte*) result + 4) = *(int*) ((byte*) container + 20);
    *(int*) result = *(int*) container;
    return result;
  }

  /// <summary>
  /// Clears the container's nodes first, then deletes the pointer at offset 20 and zeroes it. The
  /// node clearing runs while that pointer is still valid, and the zeroing keeps a second clear
  /// from deleting it again.
  /// </summary>
  internal static unsafe void ClearJnContainer(std.JnContainer* container)
  {
    Module1.ClearJnContainerNodes(container);
    Module1.delete((void*) *(int*) ((byte*) container + 20));
    *(int*) ((byte*) container + 20) = 0;
  }

  internal static unsafe std.la* AllocateLaHandle(std.la* handle, std.NativeHandle* _Al)
  {
    void* memory = Module1.@new(4U);
    std._Aux_cont* _Paux;
    std._Aux_cont* _Paux1 = (std._Aux_cont*) memory;
    bool _ThrowingCtor = false;
    try
    {
      if (memory != null)
      {
        *(int*) _Paux1 = (int) handle;
        _Paux = (std._Aux_cont*) memory;
        _ThrowingCtor = true;
      }
      else
      {
        _Paux = (std._Aux_cont*) null;
        _ThrowingCtor = true;
      }
    }
    finally
    {
      if (!_ThrowingCtor)
        Module1.delete(_Paux1, memory);
    }
    *(int*) handle = (int) _Paux;
    return handle;
  }

  internal static unsafe void FreeMmBuffer(std.mm* buffer) => Module1.delete((void*) *(int*) buffer);

  /// <summary>
  /// Returns its argument unchanged. AssignKvHandle likewise returns the target and ignores other.
  /// </summary>
  internal static unsafe std.NativeHandle* ToKvHandle(std.NativeHandle* handle) => handle;

  [SpecialName]
  internal static unsafe std.NativeHandle* AssignKvHandle(std.NativeHandle* handle, std.NativeHandle* other) => handle;

  internal static unsafe std.NativeRecord.js* MakeJsBeginIterator(std.NativeRecord* record, std.NativeRecord.js* result)
  {
    *(int*) ((byte*) result + 4) = *(int*) ((byte*) record + 20);
    *(int*) result = *(int*) record;
    return result;
  }

  internal static unsafe std.NativeRecord.jr* MakeJrBeginIterator(std.NativeRecord* record, std.NativeRecord.jr* result)
  {
    *(int*) ((byte*) result + 4) = *(int*) ((byte*) record + 20);
    *(int*) result = *(int*) record;
    return result;
  }

  /// <summary>
  /// Follows the same order as ClearJnContainer: nodes are cleared before the pointer at offset 20
  /// is deleted and zeroed.
  /// </summary>
  internal static unsafe void ClearJqContainer(std.NativeRecord* record)
  {
    Module1.ClearNativeRecordNodes(record);
    Module1.delete((void*) *(int*) ((byte*) record + 20));
    *(int*) ((byte*) record + 20) = 0;
  }

  /// <summary>
  /// Uses the same back-pointer allocation as AllocateLaHandle, with the allocator argument left
  /// unused.
  /// </summary>
  internal static unsafe std.lg* AllocateLgHandle(std.lg* handle, std.NativeBuffer* _Al)
  {
    void* memory = Module1.@new(4U);
    std._Aux_cont* _Paux;
    std._Aux_cont* _Paux1 = (std._Aux_cont*) memory;
    bool _ThrowingCtor = false;
    try
    {
      if (memory != null)
      {
        *(int*) _Paux1 = (int) handle;
        _Paux = (std._Aux_cont*) memory;
        _ThrowingCtor = true;
      }
      else
      {
        _Paux = (std._Aux_cont*) null;
        _ThrowingCtor = true;
      }
    }
    finally
    {
      if (!_ThrowingCtor)
        Module1.delete(_Paux1, memory);
    }
    *(int*) handle = (int) _Paux;
    return handle;
  }

  internal static unsafe void FreeMnBuffer(std.mn* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe std.NativeBuffer* ToLbHandle(std.NativeBuffer* buffer) => buffer;

  [SpecialName]
  internal static unsafe std.NativeBuffer* AssignLbHandle(std.NativeBuffer* buffer, std.NativeBuffer* other) => buffer;

  /// <summary>
  /// mf nodes hold their links at 0, 4 and 8, the key value at 12, and flag bytes at offsets 68 and
  /// 69.
  /// </summary>
  internal static unsafe sbyte* GetNodeFlagPtrMf(std.mf._Node* _Pnode)
  {
    return (sbyte*) ((byte*) _Pnode + 69);
  }

  internal static unsafe std.ComparableKey* GetNodeValueMf(std.mf._Node* _Pnode)
  {
    return (std.ComparableKey*) ((byte*) _Pnode + 12);
  }

  internal static unsafe std.mf._Node** GetNodeLeftLinkMf(std.mf._Node* _Pnode)
  {
    return (std.mf._Node**) _Pnode;
  }

  internal static unsafe std.mf._Node** GetNodeRightLinkMf(std.mf._Node* _Pnode)
  {
    return (std.mf._Node**) ((byte*) _Pnode + 8);
  }

  /// <summary>
  /// Reads the node pointer stored at offset 24 of the container and returns the address of that
  /// node's word at offset 4.
  /// </summary>
  internal static unsafe std.mf._Node** GetJxEndSlot(std.JxContainer* container)
  {
    return (std.mf._Node**) (*(int*) ((byte*) container + 24) + 4);
  }

  internal static unsafe std.ComparableKey* CastToAdValue(std.kc* _Val)
  {
    return (std.ComparableKey*) _Val;
  }

  internal static unsafe void FreeMvBuffer(std.mv* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe std.NativeMarker* ReturnMoHandle(std.NativeMarker* marker) => marker;

  /// <summary>
  /// The tag argument is ignored, and the ordering comes entirely from IsComparableKeyLess.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareAdKeys(std.AllocatorTag* tag, std.ComparableKey* _Left, std.ComparableKey* _Right) => Module1.IsComparableKeyLess(_Left, _Right);

  /// <summary>
  /// Binds the node as the position, null-checks the container, then copies its first word as the
  /// owner tag. This is the same sequence as MakeVectorConstIterator.
  /// </summary>
  internal static unsafe std.JxContainer.iterator* MakeJxIterator(std.JxContainer.iterator* iterator, std.mf._Node* _Pnode, std.JxContainer* _Plist)
  {
    *(int*) iterator = 0;
    *(int*) ((byte*) iterator + 4) = (int) _Pnode;
    if (_Plist == null)
      Module1._invalid_parameter_noinfo();
    *(int*) iterator = *(int*) _Plist;
    return iterator;
  }

  /// <summary>
  /// The iterator memory is passed to emk as a const_iterator and the same pointer is returned, so
  /// the two views must share the two-word layout.
  /// </summary>
  internal static unsafe std.JxContainer.iterator* ConvertJxIterator(std.JxContainer.iterator* iterator)
  {
    Module1.emk((std.JxContainer.const_iterator*) iterator);
    return iterator;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsJxIteratorEqual(std.JxContainer.const_iterator* iterator, std.JxContainer.const_iterator* _Right)
  {
    if (*(int*) iterator == 0 || *(int*) iterator != *(int*) _Right)
      Module1._invalid_parameter_noinfo();
    return *(int*) ((byte*) iterator + 4) == *(int*) ((byte*) _Right + 4);
  }

  /// <summary>
  /// Returns the raw node pointer in word 4 without any owner check.
  /// </summary>
  internal static unsafe std.mf._Node* GetJxIteratorNode(std.JxContainer.const_iterator* iterator)
  {
    return (std.mf._Node*) *(int*) ((byte*) iterator + 4);
  }

  /// <summary>
  /// mg nodes mirror mf nodes: links at 0 and 8, key at 12, flag byte at 69.
  /// </summary>
  internal static unsafe sbyte* GetNodeFlagPtrMg(std.mg._Node* _Pnode)
  {
    return (sbyte*) ((byte*) _Pnode + 69);
  }

  internal static unsafe std.ComparableKey* GetNodeValueMg(std.mg._Node* _Pnode)
  {
    return (std.ComparableKey*) ((byte*) _Pnode + 12);
  }

  internal static unsafe std.mg._Node** GetNodeLeftLinkMg(std.mg._Node* _Pnode)
  {
    return (std.mg._Node**) _Pnode;
  }

  internal static unsafe std.mg._Node** GetNodeRightLinkMg(std.mg._Node* _Pnode)
  {
    return (std.mg._Node**) ((byte*) _Pnode + 8);
  }

  /// <summary>
  /// Returns the address of the word at offset 4 inside the node pointed to from offset 24 of the
  /// container, as GetJxEndSlot does.
  /// </summary>
  internal static unsafe std.mg._Node** GetJyEndSlot(std.JyContainer* container)
  {
    return (std.mg._Node**) (*(int*) ((byte*) container + 24) + 4);
  }

  internal static unsafe std.ComparableKey* CastToKfAd(std.kf* _Val)
  {
    return (std.ComparableKey*) _Val;
  }

  internal static unsafe void FreeNdBuffer(std.nd* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe std.NativeWrapper* ReturnMwHandle(std.NativeWrapper* wrapper) => wrapper;

  internal static unsafe std.JyContainer.iterator* MakeJyIterator(std.JyContainer.iterator* iterator, std.mg._Node* _Pnode, std.JyContainer* _Plist)
  {
    *(int*) iterator = 0;
    *(int*) ((byte*) iterator + 4) = (int) _Pnode;
    if (_Plist == null)
      Module1._invalid_parameter_noinfo();
    *(int*) iterator = *(int*) _Plist;
    return iterator;
  }

  internal static unsafe std.JyContainer.iterator* ConvertJyIterator(std.JyContainer.iterator* iterator)
  {
    Module1.ems((std.JyContainer.const_iterator*) iterator);
    return iterator;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsJyIteratorEqual(std.JyContainer.const_iterator* iterator, std.JyContainer.const_iterator* _Right)
  {
    if (*(int*) iterator == 0 || *(int*) iterator != *(int*) _Right)
      Module1._invalid_parameter_noinfo();
    return *(int*) ((byte*) iterator + 4) == *(int*) ((byte*) _Right + 4);
  }

  internal static unsafe std.mg._Node* GetJyIteratorNode(std.JyContainer.const_iterator* iterator)
  {
    return (std.mg._Node*) *(int*) ((byte*) iterator + 4);
  }

  /// <summary>
  /// Before binding, the container must be non-null and _Ptr must lie in [first, last]. With first
  /// 0x1000 and last 0x1010, _Ptr 0x1010 is accepted as the end position, while 0x1014 is reported.
  /// </summary>
  internal static unsafe std.RecordIterator* MakeIteratorAt(std.RecordIterator* iterator, GuidedMethods.Entities.IORecord** _Ptr, std._Container_base_aux* _Pvector)
  {
    *(int*) iterator = 0;
    if (_Pvector == (std._Container_base_aux*) null || (uint) *(int*) ((byte*) _Pvector + 12) > (uint) _Ptr || (uint) _Ptr > (uint) *(int*) ((byte*) _Pvector + 16))
      Module1._invalid_parameter_noinfo();
    *(int*) iterator = *(int*) _Pvector;
    *(int*) ((byte*) iterator + 4) = (int) _Ptr;
    return iterator;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsKiIteratorEqual(std.RecordIterator* iterator, std.RecordIterator* _Right)
  {
    if (*(int*) iterator == 0 || *(int*) iterator != *(int*) _Right)
      Module1._invalid_parameter_noinfo();
    return *(int*) ((byte*) iterator + 4) == *(int*) ((byte*) _Right + 4);
  }

  /// <summary>
  /// mh nodes have a link word at offset 0 and an IDiscreteValue pointer at offset 8.
  /// </summary>
  internal static unsafe std.mh._Node** GetMhRootLink(std.mh._Node* _Pnode)
  {
    return (std.mh._Node**) _Pnode;
  }

  internal static unsafe Ecu2.IDiscreteValue** GetMhValueSlot(std.mh._Node* _Pnode)
  {
    return (Ecu2.IDiscreteValue**) ((byte*) _Pnode + 8);
  }

  internal static unsafe std.lq* AllocateLqHandle(std.lq* handle, std.NativeCursor* _Al)
  {
    void* memory = Module1.@new(4U);
    std._Aux_cont* _Paux;
    std._Aux_cont* _Paux1 = (std._Aux_cont*) memory;
    bool _ThrowingCtor = false;
    try
    {
      if (memory != null)
      {
        *(int*) _Paux1 = (int) handle;
        _Paux = (std._Aux_cont*) memory;
        _ThrowingCtor = true;
      }
      else
      {
        _Paux = (std._Aux_cont*) null;
        _ThrowingCtor = true;
      }
    }
    finally
    {
      if (!_ThrowingCtor)
        Module1.delete(_Paux1, memory);
    }
    *(int*) handle = (int) _Paux;
    return handle;
  }

  internal static unsafe void FreeNeBuffer(std.ne* buffer) => Module1.delete((void*) *(int*) buffer);

  [SpecialName]
  internal static unsafe std.NativeCursor* AssignLlHandle(std.NativeCursor* cursor, std.NativeCursor* other) => cursor;

  /// <summary>
  /// Same bind-then-check order as MakeJxIterator, applied to mh nodes.
  /// </summary>
  internal static unsafe std.JtContainer.JtIterator* MakeJtIteratorAt(std.JtContainer.JtIterator* iterator, std.mh._Node* _Pnode, std.JtContainer* _Plist)
  {
    *(int*) iterator = 0;
    *(int*) ((byte*) iterator + 4) = (int) _Pnode;
    if (_Plist == null)
      Module1._invalid_parameter_noinfo();
    *(int*) iterator = *(int*) _Plist;
    return iterator;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsJuIteratorEqual(std.JtContainer.JtIterator* iterator, std.JtContainer.JtIterator* _Right)
  {
    if (*(int*) iterator == 0 || *(int*) iterator != *(int*) _Right)
      Module1._invalid_parameter_noinfo();
    return *(int*) ((byte*) iterator + 4) == *(int*) ((byte*) _Right + 4);
  }

  /// <summary>
  /// A null first pointer means nothing was allocated, so 0 is returned before the subtraction.
  /// Otherwise capacity is (end-of-capacity - first) &gt;&gt; 2. For example, first 0x2000 and end
  /// 0x200C give 3.
  /// </summary>
  internal static unsafe uint GetKuCapacity(std.KuStorage* storage)
  {
    uint first = (uint) *(int*) ((byte*) storage + 12);
    return first == 0U ? 0U : (uint) (*(int*) ((byte*) storage + 20) - (int) first >> 2);
  }

  /// <summary>
  /// The begin iterator uses the first pointer at offset 12 after checking that it does not exceed
  /// last.
  /// </summary>
  internal static unsafe std.nf* MakeNfBeginIterator(std.KuStorage* storage, std.nf* result)
  {
    std.kg** first = (std.kg**) *(int*) ((byte*) storage + 12);
    *(int*) result = 0;
    if ((uint) first > (uint) *(int*) ((byte*) storage + 16))
      Module1._invalid_parameter_noinfo();
    *(int*) result = *(int*) storage;
    *(int*) ((byte*) result + 4) = (int) first;
    return result;
  }

  /// <summary>
  /// The end iterator uses the last pointer at offset 16, with the same first &lt;= last check.
  /// </summary>
  internal static unsafe std.nf* MakeNfEndIterator(std.KuStorage* storage, std.nf* result)
  {
    std.kg** last = (std.kg**) *(int*) ((byte*) storage + 16);
    *(int*) result = 0;
    if ((uint) *(int*) ((byte*) storage + 12) > (uint) last)
      Module1._invalid_parameter_noinfo();
    *(int*) result = *(int*) storage;
    *(int*) ((byte*) result + 4) = (int) last;
    return result;
  }

  /// <summary>
  /// All three pointers are cleared before any check, so the storage reads as empty even when it
  /// returns false. A capacity of 0 allocates nothing. The limit 1073741823 is the largest count
  /// whose byte size, count*4, fits in 32 bits. On success first and last both equal the new buffer
  /// and end = buffer + capacity*4; for capacity 3 at 0x2000 that is 0x200C.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AllocateKuStorage(std.KuStorage* storage, uint _Capacity)
  {
    *(int*) ((byte*) storage + 12) = 0;
    *(int*) ((byte*) storage + 16) = 0;
    *(int*) ((byte*) storage + 20) = 0;
    if (_Capacity == 0U)
      return false;
    if (1073741823U < _Capacity)
      Module1.ThrowKuStorageTooLong();
    // The allocator object sits at offset 8 of the storage.
    std.kg** buffer = Module1.AllocateKgPointers((std.NativeSequence*) ((byte*) storage + 8), _Capacity);
    *(int*) ((byte*) storage + 12) = (int) buffer;
    *(int*) ((byte*) storage + 16) = (int) buffer;
    *(int*) ((byte*) storage + 20) = (int) (_Capacity * 4U + (int) buffer);
    return true;
  }

  /// <summary>
  /// Deletes only when a buffer exists, then clears all three pointers so that capacity and count
  /// both read as 0 afterwards.
  /// </summary>
  internal static unsafe void FreeKuStorage(std.KuStorage* storage)
  {
    uint first = (uint) *(int*) ((byte*) storage + 12);
    if (first != 0U)
      Module1.delete((void*) first);
    *(int*) ((byte*) storage + 12) = 0;
    *(int*) ((byte*) storage + 16) = 0;
    *(int*) ((byte*) storage + 20) = 0;
  }

  /// <summary>
  /// Copies the pointer held in *_Val into _Count consecutive slots, re-reading *_Val on each pass,
  /// and returns the slot just past the last one written. With _Count 0 nothing is written and _Ptr
  /// itself is returned.
  /// </summary>
  internal static unsafe std.kg** FillKgRange(std.KuStorage* storage, std.kg** _Ptr, uint _Count, std.kg** _Val)
  {
    std.kg** slot = _Ptr;
    uint remaining = _Count;
    if (0U < _Count)
    {
      do
      {
        *(int*) slot = *(int*) _Val;
        --remaining;
        slot = (std.kg**) ((byte*) slot + 4);
      }
      while (remaining > 0U);
    }
    return (std.kg**) (_Count * 4U + (int) _Ptr);
  }

  internal static unsafe std.lv* AllocateLvHandle(std.lv* handle, std.NativeSequence* _Al)
  {
    void* memory = Module1.@new(4U);
    std._Aux_cont* _Paux;
    std._Aux_cont* _Paux1 = (std._Aux_cont*) memory;
    bool _ThrowingCtor = false;
    try
    {
      if (memory != null)
      {
        *(int*) _Paux1 = (int) handle;
        _Paux = (std._Aux_cont*) memory;
        _ThrowingCtor = true;
      }
      else
      {
        _Paux = (std._Aux_cont*) null;
        _ThrowingCtor = true;
      }
    }
    finally
    {
      if (!_ThrowingCtor)
        Module1.delete(_Paux1, memory);
    }
    *(int*) handle = (int) _Paux;
    return handle;
  }

  internal static unsafe void FreeNgBuffer(std.ng* buffer) => Module1.delete((void*) *(int*) buffer);

  internal static unsafe std.NativeSequence* ToLsHandle(std.NativeSequence* sequence) => sequence;

  [SpecialName]
  internal static unsafe std.NativeSequence* AssignLsHandle(std.NativeSequence* sequence, std.NativeSequence* other) => sequence;

  /// <summary>
  /// The sentry's byte at offset 4 decides the result, and any non-zero value counts as OK.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsSentryOk(std.ba.sentry* sentry) => *((byte*) sentry + 4) != 0;

  /// <summary>
  /// md nodes keep link words at offsets 0 and 4.
  /// </summary>
  internal static unsafe std.md._Node** GetMdRootLink(std.md._Node* _Pnode)
  {
    return (std.md._Node**) _Pnode;
  }

  internal static unsafe std.md._Node** GetMdHeadLink(std.md._Node* _Pnode)
  {
    return (std.md._Node**) ((byte*) _Pnode + 4);
  }

  internal static unsafe std.lw* AllocateLwHandle(std.lw* handle, std.NativeHandle* _Al)
  {
    void* memory = Module1.@new(4U);
    std._Aux_cont* _Paux;
    std._Aux_cont* _Paux1 = (std._Aux_cont*) memory;
    bool _ThrowingCtor = false;
    try
    {
      if (memory != null)
      {
        *(int*) _Paux1 = (int) handle;
        _Paux = (std._Aux_cont*) memory;
        _ThrowingCtor = true;
      }
      else
      {
        _Paux = (std._Aux_cont*) null;
        _ThrowingCtor = true;
      }
    }
    finally
    {
      if (!_ThrowingCtor)
        Module1.delete(_Paux1, memory);
    }
    *(int*) handle = (int) _Paux;
    return handle;
  }

  /// <summary>
  /// Deletes the node directly, and the allocator and count arguments are not used.
  /// </summary>
  internal static unsafe void FreeNhNode(std.nh* allocator, std.md._Node* _Ptr, uint count) => Module1.delete(_Ptr);

  /// <summary>
  /// Writes *_Val into *_Ptr only when _Ptr is non-null. A null destination is silently skipped.
  /// </summary>
  internal static unsafe void AssignNiPointer(std.ni* allocator, std.md._Node** _Ptr, std.md._Node** _Val)
  {
    if (_Ptr != null)
      *(int*) _Ptr = *(int*) _Val;
  }

  internal static unsafe void NoOpNi(std.ni* allocator, std.md._Node** _Ptr)
  {
  }

  internal static unsafe std.me._Node** GetMeRootLink(std.me._Node* _Pnode)
  {
    return (std.me._Node**) _Pnode;
  }

  internal static unsafe std.me._Node** GetMeHeadLink(std.me._Node* _Pnode)
  {
    return (std.me._Node**) ((byte*) _Pnode + 4);
  }

  internal static unsafe std.lx* AllocateLxHandle(std.lx* handle, std.NativeBuffer* _Al)
  {
    void* memory = Module1.@new(4U);
    std._Aux_cont* _Paux;
    std._Aux_cont* _Paux1 = (std._Aux_cont*) memory;
    bool _ThrowingCtor = false;
    try
    {
      if (memory != null)
      {
        *(int*) _Paux1 = (int) handle;
        _Paux = (std._Aux_cont*) memory;
        _ThrowingCtor = true;
      }
      else
      {
        _Paux = (std._Aux_cont*) null;
        _ThrowingCtor = true;
      }
    }
    finally
    {
      if (!_ThrowingCtor)
        Module1.delete(_Paux1, memory);
    }
    *(int*) handle = (int) _Paux;
    return handle;
  }

  /// <summary>
  /// Same as FreeNhNode, but for me nodes.
  /// </summary>
  internal static unsafe void FreeNjNode(std.nj* allocator, std.me._Node* _Ptr, uint count) => Module1.delete(_Ptr);

  /// <summary>
  /// Copies the node pointer only when the destination is non-null, as AssignNiPointer does.
  /// </summary>
  internal static unsafe void AssignNkPointer(std.nk* allocator, std.me._Node** _Ptr, std.me._Node** _Val)
  {
    if (_Ptr != null)
      *(int*) _Ptr = *(int*) _Val;
  }

  internal static unsafe void NoOpNk(std.nk* allocator, std.me._Node** _Ptr)
  {
  }

  /// <summary>
  /// Reads the flag byte one position before the one GetNodeFlagPtrMf returns, at offset 68 instead
  /// of 69.
  /// </summary>
  internal static unsafe sbyte* GetNodeFlagPtrMf68(std.mf._Node* _Pnode)
  {
    return (sbyte*) ((byte*) _Pnode + 68);
  }

  internal static unsafe std.mf._Node** GetMfHeadLink(std.mf._Node* _Pnode)
  {
    return (std.mf._Node**) ((byte*) _Pnode + 4);
  }

  /// <summary>
  /// The same offset-12 field as GetNodeValueMf, typed as kc instead of a comparable key.
  /// </summary>
  internal static unsafe std.kc* GetNodeValueKc(std.mf._Node* _Pnode)
  {
    return (std.kc*) ((byte*) _Pnode + 12);
  }
}
