/*
 * These helpers work on native memory through fixed byte offsets. They copy and fill arrays of
 * 4-byte pointers, keep a store of 104-byte value slots through start, end and capacity pointers
 * at offsets 12, 16 and 20, and read fields of record, progress, sorted-result, service-ref,
 * user-input and discrete-value structures. Pointer ranges are copied with memmove_s, with byte
 * counts taken from pointer differences; value slots are copied one at a time through
 * AssignGenericData, on the payload 8 bytes into each slot. Value and list iterators are two
 * words: an owner word at offset 0 and a position pointer at offset 4. Managed lists and
 * dictionaries sit behind GCHandles whose values are kept as ints, allocated empty first, then
 * given a target, and later freed and zeroed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns the pointer that the iterator slot holds. The tag argument is not read.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecord** UnwrapIoRecordIterator(GuidedMethods.Entities.IORecord*** _It, std._Unchanged_checked_iterator_base_type_tag checkedTag)
    {
        return *_It;
    }

    /// <summary>
    /// Copies the pointer range so that it ends just below _Dest, and returns the start of that
    /// block. For 5 pointers the block is the 20 bytes below _Dest. Because memmove_s allows
    /// overlap, the range can shift upward inside the same array.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecord** MoveBackwardIoRecords(GuidedMethods.Entities.IORecord** _First, GuidedMethods.Entities.IORecord** _Last, GuidedMethods.Entities.IORecord** _Dest, std.random_access_iterator_tag category, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        // Pointer slots are 4 bytes wide, so the byte span is shifted down to an element count and
        // scaled back up; for 5 pointers the span is 20 bytes, the count 5, and byteCount 20. The count
        // and scaling truncate any stray remainder below 4 bytes.
        int byteCount = ((int)((long)_Last - (long)_First) >> 2) * 4;
        // destStart is computed before the count check, so an empty range returns _Dest unchanged.
        byte* destStart = (byte*)_Dest - byteCount;
        // A count of zero or below skips memmove_s.
        if (((int)((long)_Last - (long)_First) >> 2) > 0)
        {
            // The destination size given to memmove_s equals the copy size, so exactly the moved
            // range is written.
            memmove_s(destStart, (uint)byteCount, _First, (uint)byteCount);
        }
        return (GuidedMethods.Entities.IORecord**)destStart;
    }

    /// <summary>
    /// Returns the stored _SYSTEMTIME pointer. The tag argument is not read.
    /// </summary>
    internal static unsafe _SYSTEMTIME* UnwrapSystemTimeIterator(_SYSTEMTIME** _It, std._Unchanged_checked_iterator_base_type_tag checkedTag)
    {
        return *_It;
    }

    /// <summary>
    /// Copies forward and returns the slot just past the last written one, which is where a
    /// following write would land.
    /// </summary>
    internal static unsafe Ecu2.IIOReader** MoveIoReaders(Ecu2.IIOReader** _First, Ecu2.IIOReader** _Last, Ecu2.IIOReader** _Dest, std.random_access_iterator_tag category, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        // Byte count of the pointer range; 3 reader pointers span 12 bytes, so byteCount is 12 and the
        // result points 12 bytes past _Dest.
        int byteCount = ((int)((long)_Last - (long)_First) >> 2) * 4;
        // destEnd is computed whatever the count is, so an empty range returns _Dest itself.
        byte* destEnd = byteCount + (byte*)_Dest;
        if (((int)((long)_Last - (long)_First) >> 2) > 0)
        {
            // memmove_s copies correctly even when the source and destination ranges overlap.
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return (Ecu2.IIOReader**)destEnd;
    }

    /// <summary>
    /// Works like MoveIoReaders for IORecord pointers. Two records give 8 bytes, and the result is
    /// _Dest plus 8 bytes.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecord** MoveIoRecords(GuidedMethods.Entities.IORecord** _First, GuidedMethods.Entities.IORecord** _Last, GuidedMethods.Entities.IORecord** _Dest, std.random_access_iterator_tag category, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        // Element count shifted from the byte span, then scaled back to bytes for memmove_s.
        int byteCount = ((int)((long)_Last - (long)_First) >> 2) * 4;
        byte* destEnd = byteCount + (byte*)_Dest;
        if (((int)((long)_Last - (long)_First) >> 2) > 0)
        {
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return (GuidedMethods.Entities.IORecord**)destEnd;
    }

    /// <summary>
    /// Does nothing with the _SYSTEMTIME; no field is reset and no memory is released.
    /// </summary>
    internal static unsafe void DiscardSystemTime(_SYSTEMTIME* _Ptr)
    {
    }

    /// <summary>
    /// Reads the position pointer from the iterator's second word. The owner word at offset 0 is
    /// not checked, and the tag is not read.
    /// </summary>
    internal static unsafe Ecu2.IIOReader** GetIoReaderSlotAt(std.IoReaderIteratorBase* _It, std._Different_checked_iterator_base_type_tag checkedTag)
    {
        return *(Ecu2.IIOReader***)((byte*)_It + 4);
    }

    /// <summary>
    /// Same read as GetIoReaderSlotAt, for measurement iterators.
    /// </summary>
    internal static unsafe mmt.IMeasurement** GetMeasurementSlotAt(std.MeasurementIteratorBase* _It, std._Different_checked_iterator_base_type_tag checkedTag)
    {
        return *(mmt.IMeasurement***)((byte*)_It + 4);
    }

    /// <summary>
    /// Returns result untouched. The iterator is not read and nothing is written into result.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* IdentityIoReaderIteratorTag(std.random_access_iterator_tag* result, Ecu2.IIOReader*** iterator)
    {
        return result;
    }

    /// <summary>
    /// Writes the pointer held in *_Val into _Count consecutive slots starting at _First. A _Count
    /// of 0 writes nothing, and 3 writes slots 0, 1 and 2.
    /// </summary>
    internal static unsafe void FillIoReaders(Ecu2.IIOReader** _First, uint _Count, Ecu2.IIOReader** _Val, std.random_access_iterator_tag category, std._Range_checked_iterator_tag rangeTag)
    {
        uint remaining = _Count;
        // *_Val is read again on every pass rather than held in a local.
        for (Ecu2.IIOReader** slot = _First; 0U < remaining; --remaining, ++slot)
        {
            *slot = *_Val;
        }
    }

    /// <summary>
    /// Returns result untouched; the iterator is not read.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* IdentityIoRecordIteratorTag(std.random_access_iterator_tag* result, GuidedMethods.Entities.IORecord*** iterator)
    {
        return result;
    }

    /// <summary>
    /// Same fill as FillIoReaders for IORecord pointer slots, writing *_Val _Count times.
    /// </summary>
    internal static unsafe void FillIoRecords(GuidedMethods.Entities.IORecord** _First, uint _Count, GuidedMethods.Entities.IORecord** _Val, std.random_access_iterator_tag category, std._Range_checked_iterator_tag rangeTag)
    {
        uint remaining = _Count;
        for (GuidedMethods.Entities.IORecord** slot = _First; 0U < remaining; --remaining, ++slot)
        {
            *slot = *_Val;
        }
    }

    /// <summary>
    /// Copies like MoveIoReaders and returns the end of the written block. The allocator argument
    /// is not read.
    /// </summary>
    internal static unsafe Ecu2.IIOReader** CopyIoReadersAllocator(Ecu2.IIOReader** _First, Ecu2.IIOReader** _Last, Ecu2.IIOReader** _Dest, std.IoReaderAllocator* _Al)
    {
        // Element count derived from the byte span; 40 bytes between _First and _Last give 10
        // pointers and byteCount 40.
        uint count = (uint)((int)((long)_Last - (long)_First) >> 2);
        int byteCount = (int)count * 4;
        byte* destEnd = byteCount + (byte*)_Dest;
        // An empty range skips memmove_s and returns _Dest.
        if (count > 0U)
        {
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return (Ecu2.IIOReader**)destEnd;
    }

    /// <summary>
    /// Same forward copy as CopyIoReadersAllocator for IORecord pointers. The allocator is not
    /// used.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecord** CopyIoRecordsAllocator(GuidedMethods.Entities.IORecord** _First, GuidedMethods.Entities.IORecord** _Last, GuidedMethods.Entities.IORecord** _Dest, std.IoRecordAllocator* _Al)
    {
        uint count = (uint)((int)((long)_Last - (long)_First) >> 2);
        int byteCount = (int)count * 4;
        byte* destEnd = byteCount + (byte*)_Dest;
        if (count > 0U)
        {
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return (GuidedMethods.Entities.IORecord**)destEnd;
    }

    internal static unsafe Ecu2.IIOReader** GetIoReaderSlot(std.IoReaderIteratorBase* _It)
    {
        return *(Ecu2.IIOReader***)((byte*)_It + 4);
    }

    internal static unsafe mmt.IMeasurement** GetMeasurementSlot(std.MeasurementIteratorBase* _It)
    {
        return *(mmt.IMeasurement***)((byte*)_It + 4);
    }

    /// <summary>
    /// Counts down _Count and advances _First directly. On return, the caller's copies of these
    /// values are unchanged, since both are passed by value.
    /// </summary>
    internal static unsafe void FillIoReadersCount(Ecu2.IIOReader** _First, uint _Count, Ecu2.IIOReader** _Val, std._Range_checked_iterator_tag rangeTag)
    {
        for (; 0U < _Count; --_Count, ++_First)
        {
            *_First = *_Val;
        }
    }

    /// <summary>
    /// Same count-down fill for IORecord pointer slots.
    /// </summary>
    internal static unsafe void FillIoRecordsCount(GuidedMethods.Entities.IORecord** _First, uint _Count, GuidedMethods.Entities.IORecord** _Val, std._Range_checked_iterator_tag rangeTag)
    {
        for (; 0U < _Count; --_Count, ++_First)
        {
            *_First = *_Val;
        }
    }

    /// <summary>
    /// Same copy as CopyIoReadersAllocator. The allocator and the tags are not read.
    /// </summary>
    internal static unsafe Ecu2.IIOReader** CopyIoReadersScalar(Ecu2.IIOReader** _First, Ecu2.IIOReader** _Last, Ecu2.IIOReader** _Dest, std.IoReaderAllocator* allocator, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        uint count = (uint)((int)((long)_Last - (long)_First) >> 2);
        int byteCount = (int)count * 4;
        byte* destEnd = byteCount + (byte*)_Dest;
        if (count > 0U)
        {
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return (Ecu2.IIOReader**)destEnd;
    }

    /// <summary>
    /// Same copy as CopyIoRecordsAllocator. The allocator and the tags are not read.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecord** CopyIoRecordsScalar(GuidedMethods.Entities.IORecord** _First, GuidedMethods.Entities.IORecord** _Last, GuidedMethods.Entities.IORecord** _Dest, std.IoRecordAllocator* allocator, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        uint count = (uint)((int)((long)_Last - (long)_First) >> 2);
        int byteCount = (int)count * 4;
        byte* destEnd = byteCount + (byte*)_Dest;
        if (count > 0U)
        {
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return (GuidedMethods.Entities.IORecord**)destEnd;
    }

    /// <summary>
    /// Points at the payload 8 bytes into a value slot. AssignValueRange and the backward moves use
    /// this same offset.
    /// </summary>
    internal static unsafe ctl.GenericDataType* GetValueDataPointer(GuidedMethods.Entities.IORecordValue* _This)
    {
        return (ctl.GenericDataType*)((byte*)_This + 8);
    }

    /// <summary>
    /// Returns the pointer stored at offset 4 of the record, not the address of that field.
    /// </summary>
    internal static unsafe ecu.IIOService* GetRecordService(GuidedMethods.Entities.IORecord* _This)
    {
        return *(ecu.IIOService**)((byte*)_This + 4);
    }

    /// <summary>
    /// Passes the record's value storage at offset 8, the same address GetRecordValueStorage
    /// returns, to hkj together with value.
    /// </summary>
    internal static unsafe void SetRecordValue(GuidedMethods.Entities.IORecord* _This, GuidedMethods.Entities.IORecordValue* value)
    {
        hkj((std.RecordValueStorage*)((byte*)_This + 8), value);
    }

    internal static unsafe std.RecordValueStorage* GetRecordValueStorage(GuidedMethods.Entities.IORecord* _This)
    {
        return (std.RecordValueStorage*)((byte*)_This + 8);
    }

    /// <summary>
    /// Deletes the block whose pointer sits in the first word, which ConstructRecordStorage
    /// allocated. The rest of the structure is left as it is.
    /// </summary>
    internal static unsafe void FreeRecordStorage(std.IoRecordVector* _This)
    {
        delete(*(void**)_This);
    }

    /// <summary>
    /// Counts values as (end − start) / 104, with start at offset 12 and end at offset 16. A
    /// 312-byte span gives 3. A null start, as AllocateValues leaves it, gives 0.
    /// </summary>
    internal static unsafe uint GetValueCount(std.RecordValueStorage* _This)
    {
        byte* first = *(byte**)((byte*)_This + 12);
        if (first == null)
        {
            return 0U;
        }
        return (uint)((int)(*(byte**)((byte*)_This + 16) - first) / 104);
    }

    /// <summary>
    /// Builds an iterator whose owner word is copied from the storage's first word and whose
    /// position is the start pointer.
    /// </summary>
    internal static unsafe std.ValueIterator* BeginValues(std.RecordValueStorage* _This, std.ValueIterator* result)
    {
        GuidedMethods.Entities.IORecordValue* first = *(GuidedMethods.Entities.IORecordValue**)((byte*)_This + 12);
        *(void**)result = null;
        // Calls _invalid_parameter_noinfo when start lies above end. The result's owner word was
        // already cleared, so it stays null until the copy below.
        if (!(first <= *(GuidedMethods.Entities.IORecordValue**)((byte*)_This + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(void**)result = *(void**)_This;
        *(GuidedMethods.Entities.IORecordValue**)((byte*)result + 4) = first;
        return result;
    }

    /// <summary>
    /// Clears start, end and capacity first, so a zero request leaves an empty storage and returns
    /// false. On success, end equals start because no values exist yet, and capacity is start plus
    /// capacity × 104 bytes; a request for 10 puts it 1040 bytes on.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateValues(std.RecordValueStorage* _This, uint _Capacity)
    {
        *(void**)((byte*)_This + 12) = null;
        *(void**)((byte*)_This + 16) = null;
        *(void**)((byte*)_This + 20) = null;
        if (_Capacity == 0U)
        {
            return false;
        }
        // The largest count this storage accepts; a larger request goes to ThrowRecordValuesTooLong before any
        // allocation happens.
        if (41297762U < _Capacity)
        {
            ThrowRecordValuesTooLong();
        }
        // The allocator sits at offset 8 of the storage.
        GuidedMethods.Entities.IORecordValue* buffer = AllocateRecordValues((std.ValueAllocator*)((byte*)_This + 8), _Capacity);
        *(GuidedMethods.Entities.IORecordValue**)((byte*)_This + 12) = buffer;
        *(GuidedMethods.Entities.IORecordValue**)((byte*)_This + 16) = buffer;
        *(byte**)((byte*)_This + 20) = (byte*)buffer + (int)_Capacity * 104;
        return true;
    }

    internal static unsafe std.IoRecordVector* ConstructRecordStorage(std.IoRecordVector* result, std.ValueAllocator* _Al)
    {
        void* proxy = @new(4U);
        bool constructed = false;
        try
        {
            if (proxy != null)
            {
                *(void**)proxy = result;
            }
            // The flag is set only once the try body finishes, so finally deletes the block only
            // when that body did not complete.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(proxy, proxy);
            }
        }
        *(void**)result = proxy;
        return result;
    }

    /// <summary>
    /// Deletes the block that ConstructValueStorage placed in the first word.
    /// </summary>
    internal static unsafe void FreeValueStorage(std.ValueBuffer* _This)
    {
        delete(*(void**)_This);
    }

    /// <summary>
    /// Returns the allocator itself.
    /// </summary>
    internal static unsafe std.ValueAllocator* GetAllocator(std.ValueAllocator* _This)
    {
        return _This;
    }

    /// <summary>
    /// Ignores value and copies nothing, returning _This.
    /// </summary>
    internal static unsafe std.ValueAllocator* AssignAllocator(std.ValueAllocator* _This, std.ValueAllocator* value)
    {
        return _This;
    }

    internal static unsafe std.ValueIterator* EndValues(std.RecordValueStorage* _This, std.ValueIterator* result)
    {
        // The iterator is built from the end pointer, checked against the start pointer just like
        // BeginValues.
        GuidedMethods.Entities.IORecordValue* last = *(GuidedMethods.Entities.IORecordValue**)((byte*)_This + 16);
        *(void**)result = null;
        if (!(*(GuidedMethods.Entities.IORecordValue**)((byte*)_This + 12) <= last))
        {
            _invalid_parameter_noinfo();
        }
        *(void**)result = *(void**)_This;
        *(GuidedMethods.Entities.IORecordValue**)((byte*)result + 4) = last;
        return result;
    }

    /// <summary>
    /// Reports the same upper bound that AllocateValues checks before allocating.
    /// </summary>
    internal static unsafe uint MaxValueCount(std.RecordValueStorage* _This)
    {
        return 41297762U;
    }

    /// <summary>
    /// Same back-pointer block pattern as ConstructRecordStorage, for a value buffer.
    /// </summary>
    internal static unsafe std.ValueBuffer* ConstructValueStorage(std.ValueBuffer* result, std.ValueAllocator* _Al)
    {
        void* proxy = @new(4U);
        bool constructed = false;
        try
        {
            if (proxy != null)
            {
                *(void**)proxy = result;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(proxy, proxy);
            }
        }
        *(void**)result = proxy;
        return result;
    }

    /// <summary>
    /// Frees the whole block through _Ptr. count is not read.
    /// </summary>
    internal static unsafe void DeallocateValues(std.ValueAllocator* _This, GuidedMethods.Entities.IORecordValue* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Creates an iterator at _Ptr only if the container is non-null and start ≤ _Ptr ≤ end, with
    /// the end position allowed. With 2 values, start+208 passes and start+312 fails.
    /// </summary>
    internal static unsafe std.ValueIterator* MakeValueIterator(std.ValueIterator* result, GuidedMethods.Entities.IORecordValue* _Ptr, std._Container_base_aux* _Pvector)
    {
        *(void**)result = null;
        if (_Pvector == null || *(GuidedMethods.Entities.IORecordValue**)((byte*)_Pvector + 12) > _Ptr || !(_Ptr <= *(GuidedMethods.Entities.IORecordValue**)((byte*)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(void**)result = *(void**)_Pvector;
        *(GuidedMethods.Entities.IORecordValue**)((byte*)result + 4) = _Ptr;
        return result;
    }

    /// <summary>
    /// Both iterators must carry the same non-null owner word. The result is the position
    /// difference in 104-byte slots: 416 bytes give 4, and it is negative when _This lies before
    /// _Right.
    /// </summary>
    internal static unsafe int CountValueDifference(std.ValueRangeBase* _This, std.ValueRangeBase* _Right)
    {
        void* container = *(void**)_This;
        if (container == null || container != *(void**)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return (int)(*(byte**)((byte*)_This + 4) - *(byte**)((byte*)_Right + 4)) / 104;
    }

    /// <summary>
    /// Same bound as MaxValueCount, for the allocator.
    /// </summary>
    internal static unsafe uint MaxAllocationCount(std.ValueAllocator* _This)
    {
        return 41297762U;
    }

    /// <summary>
    /// Moves the iterator in place through AdvanceValueConstIterator and returns that same
    /// iterator.
    /// </summary>
    internal static unsafe std.ValueIterator* AdvanceValueIterator(std.ValueIterator* result, int _Off)
    {
        AdvanceValueConstIterator((std.ValueRangeBase*)result, _Off);
        return result;
    }

    internal static unsafe void AssignValueRange(GuidedMethods.Entities.IORecordValue* _First, GuidedMethods.Entities.IORecordValue* _Last, GuidedMethods.Entities.IORecordValue* _Val)
    {
        // Each value's payload starts 8 bytes into its 104-byte slot, and only that payload is
        // assigned through AssignGenericData.
        byte* current = (byte*)_First;
        // An empty range assigns nothing. Otherwise the loop compares with !=, so _Last must be
        // reached from _First in whole 104-byte steps.
        if (_First != _Last)
        {
            byte* valuePayload = (byte*)_Val + 8;
            do
            {
                AssignGenericData((ctl.GenericDataType*)(current + 8), (ctl.GenericDataType*)valuePayload);
                current += 104;
            }
            while (current != (byte*)_Last);
        }
    }

    /// <summary>
    /// Copies the value payloads from the last slot to the first, so a destination that overlaps
    /// above the source is read before it is overwritten. With 3 values and _Dest at _Last plus 104
    /// bytes, destStart is _First plus 104 bytes, and each slot's payload moves up one slot, the
    /// highest first.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecordValue* MoveValueRangeBackward(GuidedMethods.Entities.IORecordValue* _First, GuidedMethods.Entities.IORecordValue* _Last, GuidedMethods.Entities.IORecordValue* _Dest)
    {
        GuidedMethods.Entities.IORecordValue* destStart = (GuidedMethods.Entities.IORecordValue*)((byte*)_Dest - ((byte*)_Last - (byte*)_First) / 104L * 104);
        if (_First != _Last)
        {
            byte* sourcePayload = (byte*)_Last + 8;
            // The source and destination slots are always this fixed distance apart, so one
            // pointer walks both ranges.
            long destOffset = (byte*)_Dest - (byte*)_Last;
            do
            {
                // The pointer steps back before each assignment, so the first slot handled is the
                // last source slot.
                sourcePayload -= 104;
                AssignGenericData((ctl.GenericDataType*)(sourcePayload + destOffset), (ctl.GenericDataType*)sourcePayload);
            }
            while (sourcePayload - 8 != (byte*)_First);
        }
        return destStart;
    }

    internal static unsafe std.NativeFacade* BindIteratorAllocator(std.NativeFacade* result, std.ValueAllocator* _Al)
    {
        return result;
    }

    /// <summary>
    /// Returns a default tag. Both arguments are not read.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag ValueIteratorTagDefault(GuidedMethods.Entities.IORecordValue** first, GuidedMethods.Entities.IORecordValue** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Returns the stored value pointer.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecordValue* UnwrapValueIterator(GuidedMethods.Entities.IORecordValue** _It)
    {
        return *_It;
    }

    /// <summary>
    /// Assigns *_Val's payload to every slot in the range, moving _First itself forward by 104
    /// bytes each time. An empty range does nothing.
    /// </summary>
    internal static unsafe void FillValueRangeWith(GuidedMethods.Entities.IORecordValue* _First, GuidedMethods.Entities.IORecordValue* _Last, GuidedMethods.Entities.IORecordValue* _Val)
    {
        if (_First != _Last)
        {
            byte* valuePayload = (byte*)_Val + 8;
            do
            {
                AssignGenericData((ctl.GenericDataType*)((byte*)_First + 8), (ctl.GenericDataType*)valuePayload);
                _First = (GuidedMethods.Entities.IORecordValue*)((byte*)_First + 104);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Returns result untouched; neither pointer argument is read.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* ValueIteratorTag(std.random_access_iterator_tag* result, GuidedMethods.Entities.IORecordValue** first, GuidedMethods.Entities.IORecordValue** dest)
    {
        return result;
    }

    /// <summary>
    /// Returns a default tag without reading the iterator.
    /// </summary>
    internal static unsafe std._Undefined_move_tag UndefinedMoveTag(GuidedMethods.Entities.IORecordValue** iterator)
    {
        return default(std._Undefined_move_tag);
    }

    /// <summary>
    /// Uses the same backward slot copy as MoveValueRangeBackward. The tag arguments are not read.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecordValue* MoveValueRangeBackwardUndefined(GuidedMethods.Entities.IORecordValue* _First, GuidedMethods.Entities.IORecordValue* _Last, GuidedMethods.Entities.IORecordValue* _Dest, std.random_access_iterator_tag _First_dest_cat, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
    {
        GuidedMethods.Entities.IORecordValue* destStart = (GuidedMethods.Entities.IORecordValue*)((byte*)_Dest - ((byte*)_Last - (byte*)_First) / 104L * 104);
        if (_First != _Last)
        {
            byte* sourcePayload = (byte*)_Last + 8;
            long destOffset = (byte*)_Dest - (byte*)_Last;
            do
            {
                sourcePayload -= 104;
                AssignGenericData((ctl.GenericDataType*)(sourcePayload + destOffset), (ctl.GenericDataType*)sourcePayload);
            }
            while (sourcePayload - 8 != (byte*)_First);
        }
        return destStart;
    }

    /// <summary>
    /// Copies only the payload at offset 8. The first 8 bytes of target stay as they were. Returns
    /// target so calls can be chained.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecordValue* AssignValueAt(GuidedMethods.Entities.IORecordValue* target, GuidedMethods.Entities.IORecordValue* source)
    {
        AssignGenericData((ctl.GenericDataType*)((byte*)target + 8), (ctl.GenericDataType*)((byte*)source + 8));
        return target;
    }

    /// <summary>
    /// Returns the stored value pointer. The tag is not read.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecordValue* UnwrapValueIteratorChecked(GuidedMethods.Entities.IORecordValue** _It, std._Unchanged_checked_iterator_base_type_tag checkedTag)
    {
        return *_It;
    }

    /// <summary>
    /// Same algorithm and result as MoveValueRangeBackward; the tags are only part of the
    /// signature.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecordValue* MoveValueRangeBackwardNonscalar(GuidedMethods.Entities.IORecordValue* _First, GuidedMethods.Entities.IORecordValue* _Last, GuidedMethods.Entities.IORecordValue* _Dest, std.random_access_iterator_tag category, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        GuidedMethods.Entities.IORecordValue* destStart = (GuidedMethods.Entities.IORecordValue*)((byte*)_Dest - ((byte*)_Last - (byte*)_First) / 104L * 104);
        if (_First != _Last)
        {
            byte* sourcePayload = (byte*)_Last + 8;
            long destOffset = (byte*)_Dest - (byte*)_Last;
            do
            {
                sourcePayload -= 104;
                AssignGenericData((ctl.GenericDataType*)(sourcePayload + destOffset), (ctl.GenericDataType*)sourcePayload);
            }
            while (sourcePayload - 8 != (byte*)_First);
        }
        return destStart;
    }

    /// <summary>
    /// Steps _Last and _Dest back one slot at a time and assigns each payload. The final _Dest
    /// equals the destStart that the other backward variants compute in advance.
    /// </summary>
    internal static unsafe GuidedMethods.Entities.IORecordValue* MoveValueRangeBackwardForward(GuidedMethods.Entities.IORecordValue* _First, GuidedMethods.Entities.IORecordValue* _Last, GuidedMethods.Entities.IORecordValue* _Dest, std.forward_iterator_tag category, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        if (_First != _Last)
        {
            do
            {
                _Last = (GuidedMethods.Entities.IORecordValue*)((byte*)_Last - 104);
                _Dest = (GuidedMethods.Entities.IORecordValue*)((byte*)_Dest - 104);
                AssignGenericData((ctl.GenericDataType*)((byte*)_Dest + 8), (ctl.GenericDataType*)((byte*)_Last + 8));
            }
            while (_Last != _First);
        }
        return _Dest;
    }

    /// <summary>
    /// The progress definition keeps its values at offset 8, an int at offset 36 and a double at
    /// offset 40.
    /// </summary>
    internal static unsafe std.ComparableKey* GetProgressValues(GuidedMethods.Entities.ReadProgressDefinition* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 8);
    }

    internal static unsafe int GetProgressIndex(GuidedMethods.Entities.ReadProgressDefinition* _This)
    {
        return *(int*)((byte*)_This + 36);
    }

    internal static unsafe double GetProgressFraction(GuidedMethods.Entities.ReadProgressDefinition* _This)
    {
        return *(double*)((byte*)_This + 40);
    }

    /// <summary>
    /// Treats the int at offset 48 as a GCHandle value and casts its target to List&lt;string&gt;.
    /// A null target returns null, and a target of another type throws InvalidCastException.
    /// </summary>
    internal static unsafe List<string> GetProgressNames(GuidedMethods.Entities.ReadProgressDefinition* _This)
    {
        IntPtr handleValue = new IntPtr(*(int*)((byte*)_This + 48));
        GCHandle gchandle = (GCHandle)handleValue;
        return (List<string>)gchandle.Target;
    }

    /// <summary>
    /// Allocates a strong GCHandle with no target and stores its value in the slot. The handle
    /// lives until GCHandle.Free is called on it.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ListHandleSlot* AllocateNullHandle(ListHandleSlot* result)
    {
        // Getters read this slot back as a 32-bit int, matching the 4-byte pointer slots used
        // elsewhere here.
        IntPtr handleValue = (IntPtr)GCHandle.Alloc(null);
        *(void**)result = handleValue.ToPointer();
        return result;
    }

    /// <summary>
    /// Replaces the target of the handle already in the slot, so AllocateNullHandle must have
    /// filled the slot first.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ListHandleSlot* SetHandleNames(ListHandleSlot* result, List<string> value)
    {
        IntPtr handleValue = new IntPtr(*(int*)result);
        GCHandle gchandle = (GCHandle)handleValue;
        gchandle.Target = value;
        return result;
    }

    /// <summary>
    /// The sorted result holds keyed fields at offsets 4, 32 and 68, and handle ints at 60 and 64.
    /// </summary>
    internal static unsafe std.ComparableKey* GetSortedIndexes(GuidedMethods.Entities.SortedReadResult* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 4);
    }

    internal static unsafe std.ComparableKey* GetSortedOffsets(GuidedMethods.Entities.SortedReadResult* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 32);
    }

    internal static unsafe std.ComparableKey* GetSortedKeys(GuidedMethods.Entities.SortedReadResult* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 68);
    }

    /// <summary>
    /// Casts the target of the handle at offset 60 to a dictionary of int lists.
    /// </summary>
    internal static unsafe Dictionary<int, List<int>> GetSortedGroups(GuidedMethods.Entities.SortedReadResult* _This)
    {
        IntPtr handleValue = new IntPtr(*(int*)((byte*)_This + 60));
        GCHandle gchandle = (GCHandle)handleValue;
        return (Dictionary<int, List<int>>)gchandle.Target;
    }

    /// <summary>
    /// Casts the target of the handle at offset 64 to an int-to-string dictionary.
    /// </summary>
    internal static unsafe Dictionary<int, string> GetSortedLabels(GuidedMethods.Entities.SortedReadResult* _This)
    {
        IntPtr handleValue = new IntPtr(*(int*)((byte*)_This + 64));
        GCHandle gchandle = (GCHandle)handleValue;
        return (Dictionary<int, string>)gchandle.Target;
    }

    /// <summary>
    /// Fills the slot with a new empty GCHandle. SetGroupHandle then attaches the dictionary.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe GroupHandle* AllocateGroupHandle(GroupHandle* result)
    {
        IntPtr handleValue = (IntPtr)GCHandle.Alloc(null);
        *(void**)result = handleValue.ToPointer();
        return result;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. GCHandle cannot turn a zero value back into a handle,
    /// so reading the slot afterwards throws instead of reaching a freed handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeGroupHandle(GroupHandle* _This)
    {
        IntPtr handleValue = new IntPtr(*(int*)_This);
        GCHandle gchandle = (GCHandle)handleValue;
        gchandle.Free();
        *(int*)_This = 0;
    }

    /// <summary>
    /// Swaps in a new target without freeing or reallocating the handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe GroupHandle* SetGroupHandle(GroupHandle* _This, Dictionary<int, List<int>> value)
    {
        IntPtr handleValue = new IntPtr(*(int*)_This);
        GCHandle gchandle = (GCHandle)handleValue;
        gchandle.Target = value;
        return _This;
    }

    /// <summary>
    /// GetGroupMap and GetGroupMapView read the slot the same way and return the same object.
    /// </summary>
    internal static unsafe Dictionary<int, List<int>> GetGroupMap(GroupHandle* _This)
    {
        IntPtr handleValue = new IntPtr(*(int*)_This);
        GCHandle gchandle = (GCHandle)handleValue;
        return (Dictionary<int, List<int>>)gchandle.Target;
    }

    internal static unsafe Dictionary<int, List<int>> GetGroupMapView(GroupHandle* _This)
    {
        IntPtr handleValue = new IntPtr(*(int*)_This);
        GCHandle gchandle = (GCHandle)handleValue;
        return (Dictionary<int, List<int>>)gchandle.Target;
    }

    /// <summary>
    /// Same lifecycle as the group handle, for an int-to-string label map.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe LabelHandle* AllocateLabelHandle(LabelHandle* result)
    {
        IntPtr handleValue = (IntPtr)GCHandle.Alloc(null);
        *(void**)result = handleValue.ToPointer();
        return result;
    }

    /// <summary>
    /// Frees the handle, then zeroes the slot, just as FreeGroupHandle does.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeLabelHandle(LabelHandle* _This)
    {
        IntPtr handleValue = new IntPtr(*(int*)_This);
        GCHandle gchandle = (GCHandle)handleValue;
        gchandle.Free();
        *(int*)_This = 0;
    }

    /// <summary>
    /// Needs a slot already filled by AllocateLabelHandle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe LabelHandle* SetLabelHandle(LabelHandle* _This, Dictionary<int, string> value)
    {
        IntPtr handleValue = new IntPtr(*(int*)_This);
        GCHandle gchandle = (GCHandle)handleValue;
        gchandle.Target = value;
        return _This;
    }

    /// <summary>
    /// GetLabelMap and GetLabelMapView both return the live dictionary, not a copy.
    /// </summary>
    internal static unsafe Dictionary<int, string> GetLabelMap(LabelHandle* _This)
    {
        IntPtr handleValue = new IntPtr(*(int*)_This);
        GCHandle gchandle = (GCHandle)handleValue;
        return (Dictionary<int, string>)gchandle.Target;
    }

    internal static unsafe Dictionary<int, string> GetLabelMapView(LabelHandle* _This)
    {
        IntPtr handleValue = new IntPtr(*(int*)_This);
        GCHandle gchandle = (GCHandle)handleValue;
        return (Dictionary<int, string>)gchandle.Target;
    }

    /// <summary>
    /// The service reference keeps keyed fields at offsets 4 and 32, and a name at offset 60.
    /// </summary>
    internal static unsafe std.ComparableKey* GetServiceRefIndexes(GuidedMethods.Entities.ServiceRef* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 4);
    }

    internal static unsafe std.ComparableKey* GetServiceRefOffsets(GuidedMethods.Entities.ServiceRef* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 32);
    }

    internal static unsafe std.NameHandle* GetServiceRefName(GuidedMethods.Entities.ServiceRef* _This)
    {
        return (std.NameHandle*)((byte*)_This + 60);
    }

    /// <summary>
    /// The user input holds keyed fields at offsets 4, 32, 64, 104, 132 and 160, and ints at 92, 96
    /// and 100.
    /// </summary>
    internal static unsafe std.ComparableKey* GetUserInputIndexes(GuidedMethods.Entities.UserInput* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 4);
    }

    internal static unsafe std.ComparableKey* GetUserInputOffsets(GuidedMethods.Entities.UserInput* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 32);
    }

    internal static unsafe int GetUserInputStart(GuidedMethods.Entities.UserInput* _This)
    {
        return *(int*)((byte*)_This + 96);
    }

    internal static unsafe int GetUserInputEnd(GuidedMethods.Entities.UserInput* _This)
    {
        return *(int*)((byte*)_This + 100);
    }

    internal static unsafe std.ComparableKey* GetUserInputKeys(GuidedMethods.Entities.UserInput* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 64);
    }

    internal static unsafe int GetUserInputCount(GuidedMethods.Entities.UserInput* _This)
    {
        return *(int*)((byte*)_This + 92);
    }

    /// <summary>
    /// Any non-zero byte at offset 60 counts as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsUserInputEnabled(GuidedMethods.Entities.UserInput* _This)
    {
        return *((byte*)_This + 60) != 0;
    }

    internal static unsafe std.ComparableKey* GetUserInputExtra(GuidedMethods.Entities.UserInput* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 104);
    }

    internal static unsafe std.ComparableKey* GetUserInputLabels(GuidedMethods.Entities.UserInput* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 132);
    }

    internal static unsafe std.ComparableKey* GetUserInputValues(GuidedMethods.Entities.UserInput* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 160);
    }

    /// <summary>
    /// The discrete value keeps its name at offset 4 and its keys at offset 32.
    /// </summary>
    internal static unsafe std.ComparableKey* GetDiscreteValueKeys(GuidedMethods.Entities.DiscreteValue* _This)
    {
        return (std.ComparableKey*)((byte*)_This + 32);
    }

    internal static unsafe std.NameHandle* GetDiscreteValueName(GuidedMethods.Entities.DiscreteValue* _This)
    {
        return (std.NameHandle*)((byte*)_This + 4);
    }

    /// <summary>
    /// Returns false for every definition; the structure is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasDiscreteVariableRange(GuidedMethods.Entities.DiscreteVariableDefinition* _This)
    {
        return false;
    }

    /// <summary>
    /// Returns the address of the node list embedded at offset 144.
    /// </summary>
    internal static unsafe std.NodeList* GetDiscreteVariableRange(GuidedMethods.Entities.DiscreteVariableDefinition* _This)
    {
        return (std.NodeList*)((byte*)_This + 144);
    }

    /// <summary>
    /// Deletes the block in the first word, which ConstructNodeHandle stored.
    /// </summary>
    internal static unsafe void FreeNodeHandle(std.NodeHandle* _This)
    {
        delete(*(void**)_This);
    }

    internal static unsafe void FreeNodeListHandle(std.NodeListHandle* _This)
    {
        delete(*(void**)_This);
    }

    internal static unsafe void FreeNodeTree(std.NodeTree* _This)
    {
        delete(*(void**)_This);
    }

    /// <summary>
    /// Sets the position word to the node pointer at offset 20 of the list, and the owner word to
    /// the list's first word.
    /// </summary>
    internal static unsafe std.NodeList.NodeListIterator* GetListIteratorHead(std.NodeList* _This, std.NodeList.NodeListIterator* result)
    {
        *(void**)((byte*)result + 4) = *(void**)((byte*)_This + 20);
        *(void**)result = *(void**)_This;
        return result;
    }

    /// <summary>
    /// Same back-pointer block pattern, stored in the node handle's first word.
    /// </summary>
    internal static unsafe std.NodeHandle* ConstructNodeHandle(std.NodeHandle* result, std.NodeAllocator* _Al)
    {
        void* proxy = @new(4U);
        bool constructed = false;
        try
        {
            if (proxy != null)
            {
                *(void**)proxy = result;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(proxy, proxy);
            }
        }
        *(void**)result = proxy;
        return result;
    }

    internal static unsafe void FreeNodeVectorHandle(std.NodeVectorHandle* _This)
    {
        delete(*(void**)_This);
    }

    internal static unsafe std.NodeAllocator* GetNodeAllocator(std.NodeAllocator* _This)
    {
        return _This;
    }

    internal static unsafe std.NodeAllocator* AssignNodeAllocator(std.NodeAllocator* _This, std.NodeAllocator* value)
    {
        return _This;
    }

    /// <summary>
    /// Returns the address of the link field at offset 4 of the node, so callers can rewrite it in
    /// place.
    /// </summary>
    internal static unsafe std.NodeTree._Node** GetNodeLinkSlot2(std.NodeTree._Node* _Pnode)
    {
        return (std.NodeTree._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.NodeListHandle* ConstructNodeListHandle(std.NodeListHandle* result, std.NodeAllocator* _Al)
    {
        void* proxy = @new(4U);
        bool constructed = false;
        try
        {
            if (proxy != null)
            {
                *(void**)proxy = result;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(proxy, proxy);
            }
        }
        *(void**)result = proxy;
        return result;
    }

    /// <summary>
    /// Frees the node through _Ptr. count is not read.
    /// </summary>
    internal static unsafe void DeallocateNode(std.NodeDeallocator* _This, std.NodeTree._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// A null target slot is skipped; otherwise it receives the node pointer held in *_Val.
    /// </summary>
    internal static unsafe void AssignNodeSlot(std.NodeSlotAccessor* _This, std.NodeTree._Node** _Ptr, std.NodeTree._Node** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    /// <summary>
    /// Leaves the slot untouched.
    /// </summary>
    internal static unsafe void DiscardNodeSlot(std.NodeSlotAccessor* _This, std.NodeTree._Node** _Ptr)
    {
    }

    /// <summary>
    /// Stores the node before checking the list, so the position word is set even when the null
    /// check fails.
    /// </summary>
    internal static unsafe std.NodeList.NodeListIterator* InitListIterator(std.NodeList.NodeListIterator* result, std.NodeTree._Node* _Pnode, std.NodeList* _Plist)
    {
        *(void**)result = null;
        *(std.NodeTree._Node**)((byte*)result + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(void**)result = *(void**)_Plist;
        return result;
    }

    /// <summary>
    /// Reads the node pointer from the link's second word.
    /// </summary>
    internal static unsafe std.NodeTree._Node* GetListIteratorNode(std.NodeList.NodeListLink* _This)
    {
        return *(std.NodeTree._Node**)((byte*)_This + 4);
    }

    /// <summary>
    /// Same bound that MaxNodeCount reports.
    /// </summary>
    internal static unsafe uint MaxListSize(std.NodeList* _This)
    {
        return 1073741823U;
    }

    /// <summary>
    /// Back-pointer block for a node tree; FreeNodeTree deletes it.
    /// </summary>
    internal static unsafe std.NodeTree* ConstructNodeTree(std.NodeTree* result, std.NodeAllocator* _Al)
    {
        void* proxy = @new(4U);
        bool constructed = false;
        try
        {
            if (proxy != null)
            {
                *(void**)proxy = result;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(proxy, proxy);
            }
        }
        *(void**)result = proxy;
        return result;
    }

    /// <summary>
    /// A null target slot is skipped; otherwise *_Val's pointer is copied in.
    /// </summary>
    internal static unsafe void AssignDiscreteValueSlot(std.NodeAllocator* _This, GuidedMethods.Entities.DiscreteValue** _Ptr, GuidedMethods.Entities.DiscreteValue** _Val)
    {
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    /// <summary>
    /// Leaves the node untouched; DeallocateNode is what frees it.
    /// </summary>
    internal static unsafe void DiscardNode(std.NodeDeallocator* _This, std.NodeTree._Node* _Ptr)
    {
    }

    /// <summary>
    /// Back-pointer block for a node vector handle; FreeNodeVectorHandle deletes it.
    /// </summary>
    internal static unsafe std.NodeVectorHandle* ConstructNodeVector(std.NodeVectorHandle* result, std.NodeAllocator* _Al)
    {
        void* proxy = @new(4U);
        bool constructed = false;
        try
        {
            if (proxy != null)
            {
                *(void**)proxy = result;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(proxy, proxy);
            }
        }
        *(void**)result = proxy;
        return result;
    }

    internal static unsafe uint MaxNodeCount(std.NodeAllocator* _This)
    {
        return 1073741823U;
    }
}
