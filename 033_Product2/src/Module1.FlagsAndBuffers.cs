/*
 * Gives fixed-offset access to fields of native objects: each helper adds a constant byte offset
 * to an object pointer and either returns that address (the Buffer, Section and node link helpers)
 * or reads or writes a 4-byte or 1-byte value stored there. SnapshotContentControl keeps a row of
 * one-byte flags and an int counter at offset 20, and the queries for flags four through thirteen
 * report a flag only while that counter is at least 1. Allocate and Delete pairs manage a 4-byte
 * block whose address sits in the container's first word and which holds the container's address.
 * The iterator comparisons share one scheme: the first word is an owner that must be nonzero and
 * match, and then the second words are compared. Pointers travel through int fields, so every
 * layout here assumes 4-byte pointers.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
  /// <summary>
  /// Returns the address 44 bytes into the node as an sbyte pointer without reading it; what is
  /// stored there is up to the caller.
  /// </summary>
  internal static unsafe sbyte* NodeValuePointer(Std.zp._Node* _Pnode)
  {
    return (sbyte*) ((IntPtr) (void*) _Pnode + 44);
  }

  /// <summary>
  /// The default forward_iterator_tag only picks the overload of InsertForwardRange that takes a range of forward
  /// iterators. The tag carries no data.
  /// </summary>
  internal static unsafe void InsertRangeAt(Std.zd* e, Std.zd.ze _Where, Std.zd.ze _First, Std.zd.ze _Last)
  {
    Std.forward_iterator_tag p;
    Module1.InsertForwardRange(e, _Where, _First, _Last, p);
  }

  /// <summary>
  /// A null _Ptr skips construction but still counts as constructed, so nothing is freed in that
  /// case. If CopyConstructGenericDataType throws, the target memory is released in the finally block.
  /// </summary>
  internal static unsafe void ConstructElementAt(Std.zj* e, ctl.GenericDataType* _Ptr, ctl.GenericDataType* _Val)
  {
    ctl.GenericDataType* genericDataTypePtr1 = _Ptr;
    bool constructed = false;
    try
    {
      if (_Ptr != null)
      {
        Module1.CopyConstructGenericDataType(_Ptr, _Val);
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        delete((void*) genericDataTypePtr1, (void*) _Ptr);
      }
    }
  }

  /// <summary>
  /// Returns the address 12 bytes into the request, where a diagnostic code object is embedded;
  /// nothing is dereferenced, so the result stays usable as long as the request does.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* ResponseBufferPointer(Product2.ent.ReadConfirmedEmissionDTCRequest* e)
  {
    return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 12);
  }

  /// <summary>
  /// Reads the 4-byte value at offset 8 and turns it into an exception interface pointer; a stored
  /// zero yields null, which is what ClearErrorPointer writes.
  /// </summary>
  internal static unsafe eh.IBaseException* GetErrorPointer(Product2.ent.ReadConfirmedEmissionDTCRequest* e)
  {
    return (eh.IBaseException*) *(int*) ((IntPtr) (void*) e + 8);
  }

  /// <summary>
  /// Zeros the slot GetErrorPointer reads; the exception object it pointed to is not released here.
  /// </summary>
  internal static unsafe void ClearErrorPointer(Product2.ent.ReadConfirmedEmissionDTCRequest* e)
  {
    *(int*) ((IntPtr) (void*) e + 8) = 0;
  }

  /// <summary>
  /// Unlike the Buffer helpers, dereferences offset 8 and returns the stored 4-byte value as a
  /// pointer rather than the field's own address.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* GetEmissionDtcStatus(Product2.ent.EmissionDTC* e) {return (Std.NativeDiagnosticCode*)*(int*) ((IntPtr) e + 8); }

  /// <summary>
  /// Clears the twelve flag bytes at offsets 4 to 15; the counter at offset 20 and the byte at
  /// offset 16 used by SetFlagSixteen and IsFlagSixteenSet are left unchanged.
  /// </summary>
  internal static unsafe void ResetFlags(Product2.ent.SnapshotContentControl* e)
  {
    *(sbyte*) ((IntPtr) (void*) e + 4) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 5) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 6) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 7) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 8) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 9) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 10) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 11) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 12) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 13) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 14) = (sbyte) 0;
    *(sbyte*) ((IntPtr) (void*) e + 15) = (sbyte) 0;
  }

  /// <summary>
  /// Returns the counter at offset 20 that gates IsFlagFourSet through IsFlagThirteenSet.
  /// </summary>
  internal static unsafe int GetActiveCount(Product2.ent.SnapshotContentControl* e) {
      return *(int*) ((IntPtr) e + 20); }

  /// <summary>
  /// No upper bound is checked; at int.MaxValue the addition wraps under the default unchecked
  /// context.
  /// </summary>
  internal static unsafe void IncrementActiveCount(Product2.ent.SnapshotContentControl* e) { *(int*) ((IntPtr) e + 20) = *(int*) ((IntPtr) e + 20) + 1; }

  /// <summary>
  /// No lower bound either: from 0 the counter becomes -1, and every gated flag query then returns
  /// false until enough increments bring it back to 1.
  /// </summary>
  internal static unsafe void DecrementActiveCount(Product2.ent.SnapshotContentControl* e)
  {
    *(int*) ((IntPtr) (void*) e + 20) = *(int*) ((IntPtr) (void*) e + 20) + -1;
  }

  /// <summary>
  /// A flag counts only while the counter at offset 20 is at least 1: with a counter of 0 and byte
  /// 4 equal to 1 the result is false, with a counter of 2 it is true. Any nonzero byte counts as
  /// set, not just the 1 that SetFlagFour writes, since a negative sbyte cast to uint is also above
  /// zero.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagFourSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 4) > 0U;
  }

  /// <summary>
  /// Same counter gate as IsFlagFourSet, applied to the byte at offset 5.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagFiveSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 5) > 0U;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagSixSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 6) > 0U;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagSevenSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 7) > 0U;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagEightSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 8) > 0U;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagNineSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 9) > 0U;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagTenSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 10) > 0U;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagElevenSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 11) > 0U;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagTwelveSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 12) > 0U;
  }

  /// <summary>
  /// Offsets 4 through 13 match the flag numbers one to one, so this query reads byte 13 under the
  /// same counter gate.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagThirteenSet(Product2.ent.SnapshotContentControl* e)
  {
    return *(int*) ((IntPtr) (void*) e + 20) >= 1 && (uint) *(sbyte*) ((IntPtr) (void*) e + 13) > 0U;
  }

  /// <summary>
  /// Reads byte 14 without consulting the counter, so this flag reports its stored value even while
  /// GetActiveCount returns 0 or less.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagFourteenSet(Product2.ent.SnapshotContentControl* e)
  {
      return (uint) *(sbyte*) ((IntPtr) e + 14) > 0U; }

  /// <summary>
  /// Byte 16 lies outside the range ResetFlags clears and, like bytes 14 and 15, is read without
  /// the counter gate.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagSixteenSet(Product2.ent.SnapshotContentControl* e)
  {
      return (uint) *(sbyte*) ((IntPtr) e + 16) > 0U; }

  /// <summary>
  /// Reads byte 15, between the bytes read by IsFlagFourteenSet and IsFlagSixteenSet, also without
  /// the counter gate.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsFlagFifteenSet(Product2.ent.SnapshotContentControl* e)
  {
      return (uint) *(sbyte*) ((IntPtr) e + 15) > 0U; }

  /// <summary>
  /// Writes exactly 1 or 0 into byte 4 whatever the counter is; IsFlagFourSet only reports the
  /// value while the counter is at least 1.
  /// </summary>
  internal static unsafe void SetFlagFour(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 4) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagFive(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 5) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagSix(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 6) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagSeven(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 7) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagEight(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 8) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagNine(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 9) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagTen(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 10) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagEleven(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 11) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagTwelve(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 12) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagThirteen(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 13) = @set ? (byte) 1 : (byte) 0;
  }

  internal static unsafe void SetFlagFourteen(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 14) = @set ? (byte) 1 : (byte) 0;
  }

  /// <summary>
  /// Byte 16 written here is not cleared by ResetFlags, so a value set through this method survives
  /// a reset.
  /// </summary>
  internal static unsafe void SetFlagSixteen(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 16) = @set ? (byte) 1 : (byte) 0;
  }

  /// <summary>
  /// Byte 15 written here is among those ResetFlags clears.
  /// </summary>
  internal static unsafe void SetFlagFifteen(Product2.ent.SnapshotContentControl* e, [MarshalAs(UnmanagedType.U1)] bool @set)
  {
    *(byte*) ((IntPtr) (void*) e + 15) = @set ? (byte) 1 : (byte) 0;
  }

  /// <summary>
  /// Returns the address of the diagnostic code object embedded 32 bytes into the Persistence
  /// object.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* PersistenceFirstBuffer(Product2.ent.Persistence* e)
  {
    return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 32);
  }

  /// <summary>
  /// The second embedded diagnostic code starts at offset 60, 28 bytes after the first, so the
  /// object at offset 32 takes at most 28 bytes.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* PersistenceSecondBuffer(Product2.ent.Persistence* e)
  {
    return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 60);
  }

  /// <summary>
  /// Returns at once while ead is true. Otherwise stores the listener in the slot at offset 4, then
  /// passes the address 108 bytes before e to lxw, so e must point 108 bytes into the object lxw
  /// receives; the store happens before the call.
  /// </summary>
  internal static unsafe void SetStepActionListener(Product2.ent.OperationalDataReader* e, gmf.IStepActionListener* listener)
  {
    if (Module1.ead)
      return;
    *(int*) ((IntPtr) (void*) e + 4) = (int) listener;
    lxw((Product2.ent.OperationalDataReader*) ((IntPtr) (void*) e - 108));
  }

  /// <summary>
  /// Writes offset 172 and calls lxw on e itself, with no adjustment and no ead check. If
  /// SetStepActionListener is given A+108, it writes A+112 and calls lxw(A), the same pointer this
  /// method passes when given A.
  /// </summary>
  internal static unsafe void SetProductRequestListener(Product2.ent.OperationalDataReader* e, Product2.ent.IProductRequestListener* listener)
  {
    *(int*) ((IntPtr) (void*) e + 172) = (int) listener;
    lxw(e);
  }

  /// <summary>
  /// Returns the address 8 bytes into the reader without reading it.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* OperationalDataBuffer(Product2.ent.OperationalDataReader* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) e + 8); }

  /// <summary>
  /// Reads the static ead that makes SetStepActionListener return before storing anything.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsEadEnabled() { return Module1.ead; }

  /// <summary>
  /// Reads the static eac that SetEacEnabled writes.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsEacEnabled() { return Module1.eac; }

  internal static void SetEacEnabled([MarshalAs(UnmanagedType.U1)] bool value) { Module1.eac = value; }

  /// <summary>
  /// Frees the block whose address AllocateAadStorage stored in e's first word; the word itself
  /// keeps the old address.
  /// </summary>
  internal static unsafe void DeleteAadStorage(Std.aad* e) { delete(*(int*) e); }

  /// <summary>
  /// Allocates a 4-byte block, writes e's address into it, then stores the block's address in e's
  /// first word and returns e. If the allocation yields null, e's first word becomes 0 and
  /// DeleteAadStorage later passes 0 to delete. _Al is not used.
  /// </summary>
  internal static unsafe Std.aad* AllocateAadStorage(Std.aad* e, Std.zy* _Al)
  {
    void* p2 = @new(4U);
    Std._Aux_cont* cAuxContPtr;
    Std._Aux_cont* allocatedPtr = (Std._Aux_cont*) p2;
    bool constructed = false;
    // If anything in the try throws, the finally frees the new block and the exception skips the
    // store into e, so e's first word keeps its previous value.
    try
    {
      if (p2 != null)
      {
        *(int*) p2 = (int) e;
        cAuxContPtr = (Std._Aux_cont*) p2;
      }
      else
      {
        cAuxContPtr = (Std._Aux_cont*) 0;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
        delete((void*) allocatedPtr, p2);
    }
    *(int*) e = (int) cAuxContPtr;
    return e;
  }

  /// <summary>
  /// Frees the single node; the unnamed uint argument is ignored.
  /// </summary>
  internal static unsafe void DeleteNodeBlock(Std.aae* e, Std.gv._Node* _Ptr, uint __unnamed001) { delete(_Ptr); }

  /// <summary>
  /// Returns the address 12 bytes into the reader.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* StoredDtcBuffer(Product2.ent.AllStoredDTCsReader* e)
  {
    return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 12);
  }

  /// <summary>
  /// Reads the static eba; no setter for it appears among these helpers.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsEbaEnabled() { return Module1.eba; }

  /// <summary>
  /// Reads the static ebb that SetEbbEnabled writes.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsEbbEnabled() { return Module1.ebb; }

  internal static void SetEbbEnabled([MarshalAs(UnmanagedType.U1)] bool value) { Module1.ebb = value; }

  /// <summary>
  /// Returns the address 12 bytes into the creator.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* UserFunctionBuffer(Product2.ent.UserFunctionCreator* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) e + 12); }

  /// <summary>
  /// Reads the static ebq; IsEbrEnabled and SetEbrEnabled below share the static ebr.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsEbqEnabled() { return Module1.ebq; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsEbrEnabled() { return Module1.ebr; }

  internal static void SetEbrEnabled([MarshalAs(UnmanagedType.U1)] bool value) { Module1.ebr = value; }

  /// <summary>
  /// Returns the address 12 bytes into the individualizer.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* CircuitBuffer(Product2.ent.CircuitIndividualizer* e) { return (Std.NativeDiagnosticCode*) ((IntPtr) e + 12); }

  /// <summary>
  /// Reads the static ecp; IsEcoEnabled and SetEcoEnabled share the static eco.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsEcpEnabled() { return Module1.ecp; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsEcoEnabled() { return Module1.eco; }

  internal static void SetEcoEnabled([MarshalAs(UnmanagedType.U1)] bool value) { Module1.eco = value; }

  /// <summary>
  /// Reads the 4-byte value at offset 4 of the step content as a Persistence pointer, to which
  /// PersistenceFirstBuffer and PersistenceSecondBuffer can then be applied.
  /// </summary>
  internal static unsafe Product2.ent.Persistence* GetStepPersistence(
    Product2.ent.StepContent* e)
  {
    return (Product2.ent.Persistence*) *(int*) ((IntPtr) (void*) e + 4);
  }

  /// <summary>
  /// The exception is passed to DestroyBaseException as its BaseException base without pointer adjustment, which
  /// relies on that base sitting at offset 0.
  /// </summary>
  internal static unsafe void ReportProductCreationFailure(Product2.ent.ProductCreationException* e) {
      DestroyBaseException((eh.BaseException*) e); }

  /// <summary>
  /// Returns the address 176 bytes in, past the five string sections.
  /// </summary>
  internal static unsafe Std.jx* ChassiSpecificationData(Product2.ent.ChassiSpecification* e) {
      return (Std.jx*) ((IntPtr) e + 176); }

  /// <summary>
  /// The five NativeString sections sit at offsets 4, 32, 60, 88 and 116, 28 bytes apart; 116 + 28
  /// = 144, so the last ends before the data at 176.
  /// </summary>
  internal static unsafe Std.NativeString* ChassiFirstSection(Product2.ent.ChassiSpecification* e) {
      return (Std.NativeString*) ((IntPtr) e + 4); }

  internal static unsafe Std.NativeString* ChassiSecondSection(Product2.ent.ChassiSpecification* e) {
      return (Std.NativeString*) ((IntPtr) e + 32); }

  internal static unsafe Std.NativeString* ChassiThirdSection(Product2.ent.ChassiSpecification* e) {
      return (Std.NativeString*) ((IntPtr) e + 60); }

  internal static unsafe Std.NativeString* ChassiFourthSection(Product2.ent.ChassiSpecification* e) {
      return (Std.NativeString*) ((IntPtr) e + 88); }

  internal static unsafe Std.NativeString* ChassiFifthSection(Product2.ent.ChassiSpecification* e) {
      return (Std.NativeString*) ((IntPtr) e + 116); }

  /// <summary>
  /// The first word of each iterator is its owner, which must be nonzero and identical in both, or
  /// _invalid_parameter_noinfo is called. The second words are then compared and true is returned
  /// when they differ, so two iterators at the same position give false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreIteratorsEqualChecked(
    Std.aai.const_iterator* e,
    Std.aai.const_iterator* _Right)
  {
    uint owner = *(uint*) e;
    byte hasOwner;
    if (owner > 0U)
      hasOwner = (byte) 1;
    else
      hasOwner = (byte) 0;
    // If the handler returns, the comparison still goes ahead with the second words.
    if (hasOwner == (byte) 0 || !((int) owner == *(int*) _Right))
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) (void*) e + 4) != *(int*) ((IntPtr) (void*) _Right + 4);
  }

  /// <summary>
  /// Frees the block stored in e's first word.
  /// </summary>
  internal static unsafe void DeleteAanStorage(Std.aan* e) {
      delete(*(int*) e); }

  /// <summary>
  /// Returns the address of byte 17, the marker DestroyTreeNodes tests: a nonzero value there stops
  /// the walk.
  /// </summary>
  internal static unsafe sbyte* NodeFlagPointer(Std.aao._Node* _Pnode) {
      return (sbyte*)((IntPtr) (void*) _Pnode + 17); }

  /// <summary>
  /// Treats the node as an array of node pointers, so element 0 is the link at offset 0 that
  /// DestroyTreeNodes follows in its loop.
  /// </summary>
  internal static unsafe Std.aao._Node** NodeAsPointerArray(Std.aao._Node* _Pnode) { return (Std.aao._Node**) (void*) _Pnode; }

  /// <summary>
  /// Offset 8 holds the link DestroyTreeNodes descends into by recursion.
  /// </summary>
  internal static unsafe Std.aao._Node** NodeRightLinkPointer(Std.aao._Node* _Pnode) {
      return (Std.aao._Node**) ((IntPtr) (void*) _Pnode + 8); }

  /// <summary>
  /// Frees every node reachable from _Rootnode through the links at offsets 0 and 8, stopping at
  /// nodes whose byte 17 is nonzero, which are never freed. Offset-8 links are followed by
  /// recursion and offset-0 links by the loop, so the depth grows only with chains of offset-8
  /// links. Example: root R with offset-8 child C and offset-0 child L, whose own links reach
  /// marked nodes, frees C, then R, then L.
  /// </summary>
  internal static unsafe void DestroyTreeNodes(Std.aai* e, Std.aao._Node* _Rootnode)
  {
    Std.aao._Node* nodePtr1 = _Rootnode;
    if (*(sbyte*) ((IntPtr) (void*) _Rootnode + 17) != 0)
      return;
    do
    {
      Module1.DestroyTreeNodes(e, *(Std.aao._Node**) ((IntPtr) (void*) nodePtr1 + 8));
      // The next link is read from the current node before that node is freed, since its memory
      // cannot be read after delete.
      nodePtr1 = *(Std.aao._Node**) nodePtr1;
      delete(_Rootnode);
      _Rootnode = nodePtr1;
    }
    while (*(sbyte*) ((IntPtr) (void*) nodePtr1 + 17) == 0);
  }

  /// <summary>
  /// Reads the pointer stored at offset 24 of the container and returns the address 4 bytes into
  /// that node, the same slot NodeLeftLinkPointer returns for a node.
  /// </summary>
  internal static unsafe Std.aao._Node** TreeHeadLinkPointer(Std.aai* e) {
      return (Std.aao._Node**)(*(int*) ((IntPtr) e + 24) + 4); }

  /// <summary>
  /// Uses the same owner check as AreIteratorsEqualChecked but returns true when the second words
  /// match.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreTreeIteratorsEqual(
    Std.aai.const_iterator* e,
    Std.aai.const_iterator* _Right)
  {
    uint owner = *(uint*) e;
    byte hasOwner;
    if (owner > 0U)
      hasOwner = (byte) 1;
    else
      hasOwner = (byte) 0;
    if (hasOwner == (byte) 0 || !((int) owner == *(int*) _Right))
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) (void*) e + 4) == *(int*) ((IntPtr) (void*) _Right + 4);
  }

  /// <summary>
  /// Offset 16 is the byte just before the byte 17 marker.
  /// </summary>
  internal static unsafe sbyte* NodeValueOffsetPointer(Std.aao._Node* _Pnode) {
      return (sbyte*)((IntPtr) (void*) _Pnode + 16); }

  /// <summary>
  /// Offset 4 is the slot TreeHeadLinkPointer reaches from the container's stored node.
  /// </summary>
  internal static unsafe Std.aao._Node** NodeLeftLinkPointer(Std.aao._Node* _Pnode) {
      return (Std.aao._Node**) ((IntPtr) (void*) _Pnode + 4); }

  /// <summary>
  /// Frees the node; the unnamed uint argument is ignored.
  /// </summary>
  internal static unsafe void DeleteTreeNode(Std.aaq* e, Std.aao._Node* _Ptr, uint __unnamed001) { delete(_Ptr); }

  /// <summary>
  /// Allocates a 68-byte request and constructs it through ConstructTimeDelayRequest with 1000. If the allocation returns
  /// null, a null request is still passed to mfb. If ConstructTimeDelayRequest throws, the raw block is freed and mfb is
  /// not called.
  /// </summary>
  internal static unsafe void CreateTimeDelayRequest(Product2.ent.VehicleStatusRequestHandler* e)
  {
    Product2.ent.TimeDelayRequest* allocated = (Product2.ent.TimeDelayRequest*) @new(68U);
    Product2.ent.TimeDelayRequest* delayRequestPtr;
    bool constructed = false;
    try
    {
      if (allocated != null)
        delayRequestPtr = ConstructTimeDelayRequest(allocated, 1000);
      else
        delayRequestPtr = (Product2.ent.TimeDelayRequest*) 0;
      constructed = true;
    }
    finally
    {
      if (!constructed)
        delete((void*) allocated);
    }
    // The handler is passed to mfb as a ProductRequestHandler without pointer adjustment, which
    // relies on that base sitting at offset 0.
    mfb((Product2.ent.ProductRequestHandler*) e, (rb.IRequest*) delayRequestPtr);
  }

  /// <summary>
  /// Returns the address 8 bytes in; with the second buffer at 36 the two are 28 bytes apart, the
  /// same as in InitializeLocalRebuildRequest.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* VehicleStatusFirstBuffer(Product2.ent.VehicleStatusRequest* e)
  {
    return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 8);
  }

  internal static unsafe Std.NativeDiagnosticCode* VehicleStatusSecondBuffer(Product2.ent.VehicleStatusRequest* e)
  {
    return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 36);
  }

  /// <summary>
  /// The error slot at offset 64 holds an exception pointer; ClearVehicleStatusError zeros it
  /// without releasing the object.
  /// </summary>
  internal static unsafe eh.IBaseException* GetVehicleStatusError(Product2.ent.VehicleStatusRequest* e) {
      return (eh.IBaseException*)*(int*) ((IntPtr) e + 64); }

  internal static unsafe void ClearVehicleStatusError(Product2.ent.VehicleStatusRequest* e) { *(int*) ((IntPtr) (void*) e + 64) = 0; }

  /// <summary>
  /// Reads the pointer stored at offset 68, just after the error slot.
  /// </summary>
  internal static unsafe mmt.IMeasurement* GetVehicleMeasurement(
    Product2.ent.VehicleStatusRequest* e)
  {
    return (mmt.IMeasurement*) *(int*) ((IntPtr) (void*) e + 68);
  }

  /// <summary>
  /// The handler keeps the broker pointer at 68, the rule set pointer at 72, an embedded buffer at
  /// 76 and the product pointer at 104, so the buffer takes at most 28 bytes.
  /// </summary>
  internal static unsafe rb.IRequestBroker* GetRequestBroker(
    Product2.ent.ProductRequestHandler* e)
  {
    return (rb.IRequestBroker*) *(int*) ((IntPtr) (void*) e + 68);
  }

  internal static unsafe rb.IRuleSet* GetRuleSet(Product2.ent.ProductRequestHandler* e) {
      return (rb.IRuleSet*)*(int*) ((IntPtr) (void*) e + 72); }

  internal static unsafe Std.kz* ProductRequestBuffer(Product2.ent.ProductRequestHandler* e) {
      return (Std.kz*) ((IntPtr) (void*) e + 76); }

  internal static unsafe Product2.ent.Product* GetHandledProduct(Product2.ent.ProductRequestHandler* e) {
      return (Product2.ent.Product*) *(int*) ((IntPtr) (void*) e + 104); }

  /// <summary>
  /// Frees the block stored in e's first word by AllocateAayStorage.
  /// </summary>
  internal static unsafe void DeleteAayStorage(Std.aay* e) { delete(*(int*) e); }

  /// <summary>
  /// Frees the block stored in e's first word by AllocateAbeStorage.
  /// </summary>
  internal static unsafe void DeleteAbeStorage(Std.abe* e) { delete(*(int*) e); }

  /// <summary>
  /// Same scheme as AllocateAadStorage: a 4-byte block holding e's address is stored in e's first
  /// word, or 0 if allocation yields null; _Al is not used.
  /// </summary>
  internal static unsafe Std.aay* AllocateAayStorage(Std.aay* e, Std.aat* _Al)
  {
    void* p2 = @new(4U);
    Std._Aux_cont* cAuxContPtr;
    Std._Aux_cont* allocatedPtr = (Std._Aux_cont*) p2;
    bool constructed = false;
    try
    {
      if (p2 != null)
      {
        *(int*) p2 = (int) e;
        cAuxContPtr = (Std._Aux_cont*) p2;
      }
      else
      {
        cAuxContPtr = (Std._Aux_cont*) 0;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
        delete((void*) allocatedPtr, p2);
    }
    *(int*) e = (int) cAuxContPtr;
    return e;
  }

  /// <summary>
  /// Same scheme again for abe, paired with DeleteAbeStorage.
  /// </summary>
  internal static unsafe Std.abe* AllocateAbeStorage(Std.abe* e, Std.aaz* _Al)
  {
    void* p2 = @new(4U);
    Std._Aux_cont* cAuxContPtr;
    Std._Aux_cont* allocatedPtr = (Std._Aux_cont*) p2;
    bool constructed = false;
    try
    {
      if (p2 != null)
      {
        *(int*) p2 = (int) e;
        cAuxContPtr = (Std._Aux_cont*) p2;
      }
      else
      {
        cAuxContPtr = (Std._Aux_cont*) 0;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
        delete((void*) allocatedPtr, p2);
    }
    *(int*) e = (int) cAuxContPtr;
    return e;
  }

  /// <summary>
  /// Frees the node; the unnamed uint argument is ignored.
  /// </summary>
  internal static unsafe void DeleteAbfNode(Std.abg* e, Std.abf._Node* _Ptr, uint __unnamed001)
  {
    delete(_Ptr);
  }

  internal static unsafe void DeleteMuNode(Std.abh* e, Std.mu._Node* _Ptr, uint __unnamed001)
  {
    delete(_Ptr);
  }

  /// <summary>
  /// Returns the address 8 bytes in; the second buffer follows at 36.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* RebuildFirstBuffer(Product2.ent.InitializeLocalRebuildRequest* e)
  {
    return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 8);
  }

  internal static unsafe Std.NativeDiagnosticCode* RebuildSecondBuffer(Product2.ent.InitializeLocalRebuildRequest* e)
  {
    return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 36);
  }

  /// <summary>
  /// Reads the exception pointer at offset 64; ClearRebuildError zeros that slot without releasing
  /// the object.
  /// </summary>
  internal static unsafe eh.IBaseException* GetRebuildError(Product2.ent.InitializeLocalRebuildRequest* e) {
      return (eh.IBaseException*)*(int*) ((IntPtr) (void*) e + 64); }

  internal static unsafe void ClearRebuildError(Product2.ent.InitializeLocalRebuildRequest* e)
  {
    *(int*) ((IntPtr) (void*) e + 64) = 0;
  }

  /// <summary>
  /// Returns LocalProductRebuild without reading e, so the result is the same for any pointer
  /// passed, null included.
  /// </summary>
  internal static unsafe Product2.ent.ProductRebuild.RebuildType GetRebuildType(Product2.ent.LocalProductRebuild* e)
  {
    return Product2.ent.ProductRebuild.RebuildType.LocalProductRebuild;
  }

  /// <summary>
  /// Offset 60 holds a diagnostic code buffer, while the string sections keep the
  /// ChassiSpecification spacing at 4, 32, 88 and 116.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* RebuildBuffer(Product2.ent.ProductRebuild* e)
  {
    return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 60);
  }

  internal static unsafe Std.NativeString* RebuildSectionFive(Product2.ent.ProductRebuild* e)
  {
    return (Std.NativeString*) ((IntPtr) (void*) e + 88);
  }

  internal static unsafe Std.NativeString* RebuildSectionSix(Product2.ent.ProductRebuild* e)
  {
    return (Std.NativeString*) ((IntPtr) (void*) e + 116);
  }

  internal static unsafe Std.NativeString* RebuildSectionOne(Product2.ent.ProductRebuild* e)
  {
    return (Std.NativeString*) ((IntPtr) (void*) e + 4);
  }

  internal static unsafe Std.NativeString* RebuildSectionTwo(Product2.ent.ProductRebuild* e)
  {
    return (Std.NativeString*) ((IntPtr) (void*) e + 32);
  }

  /// <summary>
  /// Reads the int at offset 112; GetSubmitterStatus reads the same offset on
  /// OperationalDataSubmitter.
  /// </summary>
  internal static unsafe int GetIxranoConnectionStatus(Product2.ent.ConnectToIxrano* e)
  {
    return *(int*) ((IntPtr) (void*) e + 112);
  }

  /// <summary>
  /// Returns the address 8 bytes in; SnapshotSecondBuffer returns the one at 172.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* SnapshotFirstBuffer(Product2.ent.ProductSnapshotHandler* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 8); }

  internal static unsafe Std.NativeDiagnosticCode* SnapshotSecondBuffer(Product2.ent.ProductSnapshotHandler* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 172); }

  internal static unsafe int GetSubmitterStatus(Product2.ent.OperationalDataSubmitter* e)
  {
    return *(int*) ((IntPtr) (void*) e + 112);
  }

  /// <summary>
  /// Stores the listener at offset 116 and then calls mjm on e unadjusted; there is no static flag
  /// check.
  /// </summary>
  internal static unsafe void SetSpecificationsRequestListener(
    Product2.ent.ProductSpecificationsReader* e,
    Product2.ent.IProductRequestListener* listener)
  {
    *(int*) ((IntPtr) (void*) e + 116) = (int) listener;
    Module1.mjm(e);
  }

  /// <summary>
  /// Follows SetStepActionListener without the ead check: stores at offset 4, then calls mjm on the
  /// address 108 bytes before e.
  /// </summary>
  internal static unsafe void SetSpecificationsStepListener(
    Product2.ent.ProductSpecificationsReader* e,
    gmf.IStepActionListener* listener)
  {
    *(int*) ((IntPtr) (void*) e + 4) = (int) listener;
    Module1.mjm((Product2.ent.ProductSpecificationsReader*) ((IntPtr) (void*) e - 108));
  }

  /// <summary>
  /// Returns the address 12 bytes into the reader.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* SpecificationsBuffer(Product2.ent.ProductSpecificationsReader* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 12); }

  internal static unsafe Std.NativeDiagnosticCode* AllIosBuffer(Product2.ent.AllIOsReader* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) e + 8); }

  /// <summary>
  /// Same owner check as the other comparisons; returns true when the second words match.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreAbqIteratorsEqual(
    Std.abq.const_iterator* e,
    Std.abq.const_iterator* _Right)
  {
    uint owner = *(uint*) e;
    byte hasOwner;
    if (owner > 0U)
      hasOwner = (byte) 1;
    else
      hasOwner = (byte) 0;
    if (hasOwner == (byte) 0 || !((int) owner == *(int*) _Right))
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) (void*) e + 4) == *(int*) ((IntPtr) (void*) _Right + 4);
  }

  /// <summary>
  /// Treats the node as an array of node pointers whose element 0 is the link at offset 0.
  /// </summary>
  internal static unsafe Std.abs._Node** NodeAsChildArray(Std.abs._Node* _Pnode) { return (Std.abs._Node**) (void*) _Pnode; }

  /// <summary>
  /// Returns the address of byte 45 of the node without reading it.
  /// </summary>
  internal static unsafe sbyte* NodeColorPointer(Std.abs._Node* _Pnode) {
      return (sbyte*)((IntPtr) (void*) _Pnode + 45); }

  internal static unsafe Std.abs._Node** NodeParentLink(Std.abs._Node* _Pnode) {
      return (Std.abs._Node**) ((IntPtr) (void*) _Pnode + 4); }

  internal static unsafe Std.abs._Node** NodeRightChildLink(Std.abs._Node* _Pnode) {
      return (Std.abs._Node**) ((IntPtr) (void*) _Pnode + 8); }

  /// <summary>
  /// Returns the address 16 bytes into the reader.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* ConfigurationBuffer(Product2.ent.ConfigurationReader* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 16); }

  internal static unsafe Std.NativeDiagnosticCode* ReadModeBuffer(Product2.ent.AllReadModeReader* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 8); }

  internal static unsafe Std.NativeDiagnosticCode* FreezeFramesBuffer(Product2.ent.AllFreezeFramesReader* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 8); }

  /// <summary>
  /// After the same owner check, returns true when the second words differ.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreAbuIteratorsEqual(
    Std.abu.abv* e,
    Std.abu.abv* _Right)
  {
    uint owner = *(uint*) e;
    byte hasOwner;
    if (owner > 0U)
      hasOwner = (byte) 1;
    else
      hasOwner = (byte) 0;
    if (hasOwner == (byte) 0 || !((int) owner == *(int*) _Right))
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) (void*) e + 4) != *(int*) ((IntPtr) (void*) _Right + 4);
  }

  internal static unsafe void DeleteAccStorage(Std.acc* e) { delete(*(int*) e); }

  /// <summary>
  /// Same scheme as AllocateAadStorage for acc, paired with DeleteAccStorage; _Al is not used.
  /// </summary>
  internal static unsafe Std.acc* AllocateAccStorage(Std.acc* e, Std.abx* _Al)
  {
    void* p2 = @new(4U);
    Std._Aux_cont* cAuxContPtr;
    Std._Aux_cont* allocatedPtr = (Std._Aux_cont*) p2;
    bool constructed = false;
    try
    {
      if (p2 != null)
      {
        *(int*) p2 = (int) e;
        cAuxContPtr = (Std._Aux_cont*) p2;
      }
      else
      {
        cAuxContPtr = (Std._Aux_cont*) 0;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
        delete((void*) allocatedPtr, p2);
    }
    *(int*) e = (int) cAuxContPtr;
    return e;
  }

  /// <summary>
  /// Frees the node; the unnamed uint argument is ignored.
  /// </summary>
  internal static unsafe void DeleteAcdNode(Std.ace* e, Std.acd._Node* _Ptr, uint __unnamed001) { delete(_Ptr); }

  /// <summary>
  /// As with InsertRangeAt, the tag value only selects the forward iterator overload of InsertForwardRange.
  /// </summary>
  internal static unsafe void InsertAbuRange(
    Std.abu* e,
    Std.abu.abv _Where,
    Std.abu.abv _First,
    Std.abu.abv _Last)
  {
    Std.forward_iterator_tag p;
    Module1.InsertForwardRange(e, _Where, _First, _Last, p);
  }

  internal static unsafe void InitializeEcuSystem(Product2.ent.ECUSystem* e)
  {
  }

  /// <summary>
  /// Reads the interface pointer at offset 116; the status int follows at 120, a diagnostic code
  /// buffer at 124 and a tm buffer at 180.
  /// </summary>
  internal static unsafe Diagnostics2.IECU* GetEcuInterface(Product2.ent.ECUSystem* e) {
      return (Diagnostics2.IECU*) *(int*) ((IntPtr) e + 116); }

  internal static unsafe Std.tm* EcuTimingBuffer(Product2.ent.ECUSystem* e) {
      return (Std.tm*) ((IntPtr) (void*) e + 180); }

  internal static unsafe Std.NativeDiagnosticCode* EcuStatusBuffer(Product2.ent.ECUSystem* e) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) e + 124); }

  /// <summary>
  /// Casts the int at offset 120 to the enum without a range check, so a stored value outside the
  /// declared members comes back unchanged.
  /// </summary>
  internal static unsafe Product2.ent.ECUSystem.ConfigCreateStatus GetConfigCreateStatus(Product2.ent.ECUSystem* e) { return (Product2.ent.ECUSystem.ConfigCreateStatus) (*(int*) ((IntPtr) e + 120)); }

  internal static unsafe void ProcessEcuRequests(Product2.ent.ECUSystem* e, Std.bp* requests)
  {
  }

  /// <summary>
  /// Fills the caller's p and returns it: the owner word is copied from e's first word and the
  /// position from offset 24. Only iterators carrying the same first word pass the owner check in
  /// the comparisons.
  /// </summary>
  internal static unsafe Std.aco.const_iterator* GetAcoBeginIterator(
    Std.aco* e,
    Std.aco.const_iterator* p)
  {
    *(int*) ((IntPtr) (void*) p + 4) = *(int*) ((IntPtr) (void*) e + 24);
    *(int*) p = *(int*) e;
    return p;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreAclIteratorsEqual(Std.acl.acm* e, Std.acl.acm* _Right)
  {
    // After the owner check, returns true when the second words differ.
    uint owner = *(uint*) e;
    byte hasOwner;
    if (owner > 0U)
      hasOwner = (byte) 1;
    else
      hasOwner = (byte) 0;
    if (hasOwner == (byte) 0 || !((int) owner == *(int*) _Right))
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) (void*) e + 4) != *(int*) ((IntPtr) (void*) _Right + 4);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreAcoIteratorsEqual(
    Std.aco.const_iterator* e,
    Std.aco.const_iterator* _Right)
  {
    // After the owner check, returns true when the second words differ.
    uint owner = *(uint*) e;
    byte hasOwner;
    if (owner > 0U)
      hasOwner = (byte) 1;
    else
      hasOwner = (byte) 0;
    if (hasOwner == (byte) 0 || !((int) owner == *(int*) _Right))
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) (void*) e + 4) != *(int*) ((IntPtr) (void*) _Right + 4);
  }

  /// <summary>
  /// Same as GetAcoBeginIterator except the position comes from offset 20.
  /// </summary>
  internal static unsafe Std.acf.ach* GetAcfBeginIterator(Std.acf* e, Std.acf.ach* p)
  {
    *(int*) ((IntPtr) (void*) p + 4) = *(int*) ((IntPtr) (void*) e + 20);
    *(int*) p = *(int*) e;
    return p;
  }

  /// <summary>
  /// Reads the int at offset 24 as unsigned; a stored -1 becomes 4294967295.
  /// </summary>
  internal static unsafe uint GetAcfSize(Std.acf* e)
  {
      return (uint) *(int*) ((IntPtr) (void*) e + 24); }

  /// <summary>
  /// Zeros both words, leaving an owner of 0, which the owner checks treat as no owner.
  /// </summary>
  internal static unsafe Std.acf.ach* ResetAchIterator(Std.acf.ach* e)
  {
    *(int*) e = 0;
    *(int*) ((IntPtr) (void*) e + 4) = 0;
    return e;
  }

  /// <summary>
  /// After the owner check, returns true when the second words differ.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreAcgIteratorsEqual(Std.acf.acg* e, Std.acf.acg* _Right)
  {
    uint owner = *(uint*) e;
    byte hasOwner;
    if (owner > 0U)
      hasOwner = (byte) 1;
    else
      hasOwner = (byte) 0;
    if (hasOwner == (byte) 0 || !((int) owner == *(int*) _Right))
      _invalid_parameter_noinfo();
    return *(int*) ((IntPtr) (void*) e + 4) != *(int*) ((IntPtr) (void*) _Right + 4);
  }

  /// <summary>
  /// Frees the block whose address is stored in e's first word.
  /// </summary>
  internal static unsafe void DeleteActStorage(Std.act* e) {
      delete(*(int*) e); }

  internal static unsafe void DeleteAczStorage(Std.acz* e) {
      delete(*(int*) e); }

  internal static unsafe void DeleteAdgStorage(Std.adg* e) {
      delete(*(int*) e); }

  internal static unsafe void DeleteAdmStorage(Std.adm* e) {
      delete(*(int*) e); }

  /// <summary>
  /// Returns the address 12 bytes into the node without reading it.
  /// </summary>
  internal static unsafe Std.NativeDiagnosticCode* NodeDataBuffer(Std.sy._Node* _Pnode) {
      return (Std.NativeDiagnosticCode*) ((IntPtr) (void*) _Pnode + 12); }
}
