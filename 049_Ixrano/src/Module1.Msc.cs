/*
 * Gives managed code direct access to native MSC and DTC model objects by reading and writing
 * their fields at fixed byte offsets, and supplies the pointer-range, vector, tree and factory
 * routines those objects need. The copy and rotate helpers work on arrays of object pointers and
 * return the far end of the range they wrote, so vector assignment can chain them.
 * AssignMscInstanceVector moves pointers into live slots and appends the rest, while
 * AssignTextVector assigns, constructs or destroys 28-byte string elements. Tree teardown follows
 * each node's left and right links and stops at nodes whose nil flag is set. ResolveFunctionIndex
 * and ResetTimerState cache an instance pointer that later reads such as IsFunctionFlagClear
 * dereference.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using std;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFunction.User;

internal partial class Module1
{
    /// <summary>
    /// Byte stride of one element in a TextVector; element counts come from dividing a byte
    /// distance by it, so 84 bytes between begin and end means 3 elements.
    /// </summary>
    private const int TextElementSize = 28;

    internal static unsafe void FreeAlternativeBuffer(AlternativeBufferAllocator* allocator, uf.usr.AlternativeGroup.Alternative** buffer, uint count)
    {
        delete(buffer);
    }

    /// <summary>
    /// Copies the pointer range [first, last) to dest in ascending order and returns one past the
    /// last slot written; with 3 pointers it copies 12 bytes on 4-byte pointers and returns dest +
    /// 3.
    /// </summary>
    internal static unsafe uf.usr.AlternativeGroup.Alternative** CopyAlternativesForward(AlternativeVectorAllocator* allocator, uf.usr.AlternativeGroup.Alternative** first, uf.usr.AlternativeGroup.Alternative** last, uf.usr.AlternativeGroup.Alternative** dest)
    {
        uint count = (uint)(last - first);
        uint byteCount = count * (uint)sizeof(void*);
        if (count > 0u)
        {
            // memmove_s is used rather than a plain copy, so source and destination ranges may
            // overlap.
            memmove_s(dest, byteCount, first, byteCount);
        }
        // An empty range skips the move and returns dest unchanged.
        return dest + count;
    }

    /// <summary>
    /// Here dest marks the end of the destination, so the range lands in [dest - count, dest) and
    /// that start is returned; this lets a caller shift elements toward the end of the same buffer.
    /// </summary>
    internal static unsafe uf.usr.AlternativeGroup.Alternative** CopyAlternativesBackward(uf.usr.AlternativeGroup.Alternative** first, uf.usr.AlternativeGroup.Alternative** last, uf.usr.AlternativeGroup.Alternative** dest)
    {
        int count = (int)(last - first);
        uint byteCount = (uint)(count * sizeof(void*));
        // Computed before the size check so an empty range returns dest itself.
        uf.usr.AlternativeGroup.Alternative** result = dest - count;
        if (count > 0)
        {
            memmove_s(result, byteCount, first, byteCount);
        }
        return result;
    }

    /// <summary>
    /// Strict less-than on the stored order value, usable as a sort predicate; two instances with
    /// equal order compare as not less in either direction.
    /// </summary>
    internal static unsafe bool IsMscOrderLess(uf.usr.MscInstance* lhs, uf.usr.MscInstance* rhs)
    {
        return GetOrder(lhs) < GetOrder(rhs);
    }

    /// <summary>
    /// Orders sequence items by the integer id at offset 8, with the same strict comparison as
    /// IsMscOrderLess.
    /// </summary>
    internal static unsafe bool IsSequenceItemIdLess(uf.usr.SequenceItem* lhs, uf.usr.SequenceItem* rhs)
    {
        return GetSequenceItemId(lhs) < GetSequenceItemId(rhs);
    }

    /// <summary>
    /// Returns a pointer into the MSC node itself rather than a copy, so changes made through it
    /// affect the node directly.
    /// </summary>
    internal static unsafe MscInstanceVector* GetMscChildSet(MscNode* msc)
    {
        return (MscInstanceVector*)((byte*)msc + 4);
    }

    /// <summary>
    /// The child list lives 108 bytes into the node, after the instance vector that starts at
    /// offset 4.
    /// </summary>
    internal static unsafe MscBaseVector* GetMscChildList(MscNode* msc)
    {
        return (MscBaseVector*)((byte*)msc + 108);
    }

    /// <summary>
    /// Assigns through AssignStdString, so the name field at offset 136 must already hold a
    /// constructed string.
    /// </summary>
    internal static unsafe void SetMscName(MscNode* msc, StdBaseView* name)
    {
        AssignStdString((StdBaseView*)((byte*)msc + 136), name);
    }

    internal static unsafe void FreePointerHolderA(PointerHolderA* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void FreePointerHolderB(PointerHolderB* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void FreePointerHolderC(PointerHolderC* holder)
    {
        delete(*(void**)holder);
    }

    /// <summary>
    /// Despite the name, every one of the count slots receives the same pointer *value; with count
    /// 3, dest[0], dest[1] and dest[2] all get *value and dest + 3 is returned.
    /// </summary>
    internal static unsafe uf.usr.MscInstance** UninitializedCopyMscInstances(MscInstanceVector* vector, uf.usr.MscInstance** dest, uint count, uf.usr.MscInstance** value)
    {
        uf.usr.MscInstance** current = dest;
        // Counting down from count means a count of 0 writes nothing and returns dest.
        for (uint remaining = count; remaining > 0u; remaining--)
        {
            *current = *value;
            current++;
        }
        return dest + count;
    }

    /// <summary>
    /// Fills count slots with the single pointer *value and returns dest + count; the allocator
    /// argument is not read.
    /// </summary>
    internal static unsafe uf.usr.SequenceItem** UninitializedCopySequenceItems(SequenceItemVectorAllocator* allocator, uf.usr.SequenceItem** dest, uint count, uf.usr.SequenceItem** value)
    {
        uf.usr.SequenceItem** current = dest;
        for (uint remaining = count; remaining > 0u; remaining--)
        {
            *current = *value;
            current++;
        }
        return dest + count;
    }

    /// <summary>
    /// Same fill pattern as the other uninitialized helpers: each of count slots gets *value.
    /// </summary>
    internal static unsafe uf.usr.MultiSequenceItem** UninitializedCopyMultiSequenceItems(MultiSequenceItemVectorAllocator* allocator, uf.usr.MultiSequenceItem** dest, uint count, uf.usr.MultiSequenceItem** value)
    {
        uf.usr.MultiSequenceItem** current = dest;
        for (uint remaining = count; remaining > 0u; remaining--)
        {
            *current = *value;
            current++;
        }
        return dest + count;
    }

    /// <summary>
    /// Fills count slots with *value and returns the end of the filled range, so callers can store
    /// the result as a new vector end.
    /// </summary>
    internal static unsafe uf.usr.IMscBase** UninitializedCopyMscBases(MscBaseVector* vector, uf.usr.IMscBase** dest, uint count, uf.usr.IMscBase** value)
    {
        uf.usr.IMscBase** current = dest;
        for (uint remaining = count; remaining > 0u; remaining--)
        {
            *current = *value;
            current++;
        }
        return dest + count;
    }

    /// <summary>
    /// Tree nodes keep left, parent and right links at offsets 0, 4 and 8, a color byte at 20 and
    /// this nil byte at 21; a nonzero nil byte marks the sentinel that DestroyTree stops on.
    /// </summary>
    internal static unsafe sbyte* GetNodeIsNilFlag(TreeNodeAllocator._Node* node)
    {
        return (sbyte*)((byte*)node + 21);
    }

    /// <summary>
    /// The left link is the node's first field, so the node address itself is the slot address.
    /// </summary>
    internal static unsafe TreeNodeAllocator._Node** GetNodeLeftSlot(TreeNodeAllocator._Node* node)
    {
        return (TreeNodeAllocator._Node**)node;
    }

    internal static unsafe TreeNodeAllocator._Node** GetNodeParentSlot(TreeNodeAllocator._Node* node)
    {
        return (TreeNodeAllocator._Node**)((byte*)node + 4);
    }

    internal static unsafe TreeNodeAllocator._Node** GetNodeRightSlot(TreeNodeAllocator._Node* node)
    {
        return (TreeNodeAllocator._Node**)((byte*)node + 8);
    }

    /// <summary>
    /// Returns the slot's address rather than its value, so a caller can read or replace the root
    /// in place.
    /// </summary>
    internal static unsafe TreeNodeAllocator._Node** GetTreeHeadSlot(TreeBase* tree)
    {
        // The header pointer is stored at offset 24 of the tree, and the root slot lies 4 bytes
        // into it, in the header's parent link.
        return (TreeNodeAllocator._Node**)(*(byte**)((byte*)tree + 24) + 4);
    }

    /// <summary>
    /// Releases the node block with delete; the count is not used.
    /// </summary>
    internal static unsafe void FreeTreeNodes(TreeNodeAllocatorHolder* allocator, TreeNodeAllocator._Node* nodes, uint count)
    {
        delete(nodes);
    }

    internal static unsafe void FreeSequenceItemBuffer(SequenceItemBufferAllocator* allocator, uf.usr.SequenceItem** buffer, uint count)
    {
        delete(buffer);
    }

    internal static unsafe void FreeMultiSequenceItemBuffer(MultiSequenceItemBufferAllocator* allocator, uf.usr.MultiSequenceItem** buffer, uint count)
    {
        delete(buffer);
    }

    /// <summary>
    /// Color byte at offset 20, just before the nil byte at 21.
    /// </summary>
    internal static unsafe sbyte* GetNodeColorFlag(TreeNodeAllocator._Node* node)
    {
        return (sbyte*)((byte*)node + 20);
    }

    /// <summary>
    /// Frees every node below root: right subtrees are handled by recursion and left spines by the
    /// loop, so recursion depth follows right links only.
    /// </summary>
    internal static unsafe void DestroyTree(TreeBase* tree, TreeNodeAllocator._Node* root)
    {
        TreeNodeAllocator._Node* node = root;
        // Stops once the current node is the nil sentinel, which is never freed here.
        while (*(sbyte*)((byte*)node + 21) == 0)
        {
            // The right subtree must be torn down before this node is deleted, since its link is
            // read from the node.
            DestroyTree(tree, *(TreeNodeAllocator._Node**)((byte*)node + 8));
            // The left link is read before delete, because the node's memory is released on the
            // next line.
            node = *(TreeNodeAllocator._Node**)node;
            // root still points at the node just processed, while node already holds its left
            // child for the next pass.
            delete(root);
            root = node;
        }
    }

    /// <summary>
    /// Same forward move as CopyMscInstancesForward but with a signed count; returns dest + count
    /// for chaining.
    /// </summary>
    internal static unsafe uf.usr.MscInstance** MoveMscInstancesForward(uf.usr.MscInstance** first, uf.usr.MscInstance** last, uf.usr.MscInstance** dest)
    {
        int count = (int)(last - first);
        uint byteCount = (uint)(count * sizeof(void*));
        if (count > 0)
        {
            memmove_s(dest, byteCount, first, byteCount);
        }
        return dest + count;
    }

    internal static unsafe uf.usr.MscInstance** CopyMscInstancesForward(MscInstanceVector* vector, uf.usr.MscInstance** first, uf.usr.MscInstance** last, uf.usr.MscInstance** dest)
    {
        uint count = (uint)(last - first);
        uint byteCount = count * (uint)sizeof(void*);
        if (count > 0u)
        {
            memmove_s(dest, byteCount, first, byteCount);
        }
        return dest + count;
    }

    /// <summary>
    /// Backward variant: places [first, last) so it ends at dest and returns its start, dest -
    /// count.
    /// </summary>
    internal static unsafe uf.usr.MscInstance** CopyMscInstancesBackward(uf.usr.MscInstance** first, uf.usr.MscInstance** last, uf.usr.MscInstance** dest)
    {
        int count = (int)(last - first);
        uint byteCount = (uint)(count * sizeof(void*));
        uf.usr.MscInstance** result = dest - count;
        if (count > 0)
        {
            memmove_s(result, byteCount, first, byteCount);
        }
        return result;
    }

    internal static unsafe uf.usr.SequenceItem** CopySequenceItemsForward(SequenceItemVectorAllocator* allocator, uf.usr.SequenceItem** first, uf.usr.SequenceItem** last, uf.usr.SequenceItem** dest)
    {
        uint count = (uint)(last - first);
        uint byteCount = count * (uint)sizeof(void*);
        if (count > 0u)
        {
            memmove_s(dest, byteCount, first, byteCount);
        }
        return dest + count;
    }

    internal static unsafe uf.usr.SequenceItem** CopySequenceItemsBackward(uf.usr.SequenceItem** first, uf.usr.SequenceItem** last, uf.usr.SequenceItem** dest)
    {
        int count = (int)(last - first);
        uint byteCount = (uint)(count * sizeof(void*));
        uf.usr.SequenceItem** result = dest - count;
        if (count > 0)
        {
            memmove_s(result, byteCount, first, byteCount);
        }
        return result;
    }

    internal static unsafe uf.usr.MultiSequenceItem** CopyMultiSequenceItemsForward(MultiSequenceItemVectorAllocator* allocator, uf.usr.MultiSequenceItem** first, uf.usr.MultiSequenceItem** last, uf.usr.MultiSequenceItem** dest)
    {
        uint count = (uint)(last - first);
        uint byteCount = count * (uint)sizeof(void*);
        if (count > 0u)
        {
            memmove_s(dest, byteCount, first, byteCount);
        }
        return dest + count;
    }

    internal static unsafe uf.usr.MultiSequenceItem** CopyMultiSequenceItemsBackward(uf.usr.MultiSequenceItem** first, uf.usr.MultiSequenceItem** last, uf.usr.MultiSequenceItem** dest)
    {
        int count = (int)(last - first);
        uint byteCount = (uint)(count * sizeof(void*));
        uf.usr.MultiSequenceItem** result = dest - count;
        if (count > 0)
        {
            memmove_s(result, byteCount, first, byteCount);
        }
        return result;
    }

    internal static unsafe uf.usr.IMscBase** CopyMscBasesForward(MscBaseVector* vector, uf.usr.IMscBase** first, uf.usr.IMscBase** last, uf.usr.IMscBase** dest)
    {
        uint count = (uint)(last - first);
        uint byteCount = count * (uint)sizeof(void*);
        if (count > 0u)
        {
            memmove_s(dest, byteCount, first, byteCount);
        }
        return dest + count;
    }

    internal static unsafe uf.usr.IMscBase** CopyMscBasesBackward(uf.usr.IMscBase** first, uf.usr.IMscBase** last, uf.usr.IMscBase** dest)
    {
        int count = (int)(last - first);
        uint byteCount = (uint)(count * sizeof(void*));
        uf.usr.IMscBase** result = dest - count;
        if (count > 0)
        {
            memmove_s(result, byteCount, first, byteCount);
        }
        return result;
    }

    /// <summary>
    /// Deletes the buffer held in the holder's first field only when it is non-null; the field is
    /// left as it was.
    /// </summary>
    internal static unsafe void FreeOptionalBufferA(OptionalBufferHolderA* holder)
    {
        void* buffer = *(void**)holder;
        if (buffer != null)
        {
            delete(buffer);
        }
    }

    internal static unsafe void FreeOptionalBufferB(PointerBlock* holder)
    {
        void* buffer = *(void**)holder;
        if (buffer != null)
        {
            delete(buffer);
        }
    }

    /// <summary>
    /// Rotates [first, last) left so that the element at mid becomes the first one, using one cycle
    /// per greatest common divisor of the shift and the length; for example [a,b,c,d,e] with mid at
    /// c becomes [c,d,e,a,b]. The two tag arguments are not read.
    /// </summary>
    internal static unsafe void RotateMscInstances(uf.usr.MscInstance** first, uf.usr.MscInstance** mid, uf.usr.MscInstance** last, int* distanceTag, uf.usr.MscInstance** valueTag)
    {
        int shift = (int)(mid - first);
        int total = (int)(last - first);
        int cycles = total;
        int divisor = shift;
        // Euclid's algorithm leaves the gcd of total and shift in cycles; for total 5 and shift 2
        // it goes 5,2 then 2,1 then 1,0, giving 1.
        while (divisor != 0)
        {
            int rest = cycles % divisor;
            cycles = divisor;
            divisor = rest;
        }
        // A shift of 0 or a shift equal to the length leaves cycles equal to total, and an empty
        // range gives 0, so nothing moves in those cases.
        if (cycles < total && 0 < cycles)
        {
            // Cycles start at first + gcd and step down to first + 1, so every residue class
            // modulo the gcd is visited once.
            uf.usr.MscInstance** start = first + cycles;
            do
            {
                uf.usr.MscInstance** hole = start;
                uf.usr.MscInstance* saved = *start;
                // The element shift places ahead fills the hole, wrapping to first when it would
                // land exactly on last.
                uf.usr.MscInstance** next = start + shift == last ? first : start + shift;
                while (next != start)
                {
                    *hole = *next;
                    hole = next;
                    int remaining = (int)(last - next);
                    // Advances by shift, wrapping past last: with total 5, shift 2 and next at
                    // index 3, remaining is 2, so next becomes first + 0.
                    next = shift < remaining ? next + shift : first + (shift - remaining);
                }
                *hole = saved;
                cycles--;
                start--;
            } while (cycles > 0);
        }
    }

    /// <summary>
    /// Same gcd-cycle rotation as RotateMscInstances, applied to sequence item pointers; the
    /// element at mid ends up first.
    /// </summary>
    internal static unsafe void RotateSequenceItems(uf.usr.SequenceItem** first, uf.usr.SequenceItem** mid, uf.usr.SequenceItem** last, int* distanceTag, uf.usr.SequenceItem** valueTag)
    {
        int shift = (int)(mid - first);
        int total = (int)(last - first);
        int cycles = total;
        int divisor = shift;
        while (divisor != 0)
        {
            int rest = cycles % divisor;
            cycles = divisor;
            divisor = rest;
        }
        if (cycles < total && 0 < cycles)
        {
            uf.usr.SequenceItem** start = first + cycles;
            do
            {
                uf.usr.SequenceItem** hole = start;
                uf.usr.SequenceItem* saved = *start;
                uf.usr.SequenceItem** next = start + shift == last ? first : start + shift;
                while (next != start)
                {
                    *hole = *next;
                    hole = next;
                    int remaining = (int)(last - next);
                    next = shift < remaining ? next + shift : first + (shift - remaining);
                }
                *hole = saved;
                cycles--;
                start--;
            } while (cycles > 0);
        }
    }

    internal static unsafe void ClearMscInstance(uf.usr.MscInstance* instance)
    {
    }

    /// <summary>
    /// Returns the address of the name string at offset 8 inside the instance, not a copy.
    /// </summary>
    internal static unsafe StdBaseView* GetInstanceName(uf.usr.MscInstance* instance)
    {
        return (StdBaseView*)((byte*)instance + 8);
    }

    internal static unsafe void SetInstanceName(uf.usr.MscInstance* instance, StdBaseView* name)
    {
        AssignStdString((StdBaseView*)((byte*)instance + 8), name);
    }

    /// <summary>
    /// The text field lives at offset 36, after the name string; the order value is at 68 and the
    /// two flag bytes at 76 and 77.
    /// </summary>
    internal static unsafe void SetInstanceText(uf.usr.MscInstance* instance, ufw.SDP3String* text)
    {
        AssignSdp3StringFrom((ufw.SDP3String*)((byte*)instance + 36), text);
    }

    /// <summary>
    /// Any nonzero byte at offset 76 counts as set, matching what SetIsEcu writes.
    /// </summary>
    internal static unsafe bool IsInstanceEcuFlagSet(uf.usr.MscInstance* instance)
    {
        return *((byte*)instance + 76) != 0;
    }

    internal static unsafe void SetIsEcu(uf.usr.MscInstance* instance, bool isEcu)
    {
        *(bool*)((byte*)instance + 76) = isEcu;
    }

    /// <summary>
    /// This stored order is the key IsMscOrderLess compares.
    /// </summary>
    internal static unsafe void SetOrder(uf.usr.MscInstance* instance, int order)
    {
        *(int*)((byte*)instance + 68) = order;
    }

    internal static unsafe int GetOrder(uf.usr.MscInstance* instance)
    {
        return *(int*)((byte*)instance + 68);
    }

    internal static unsafe void SetFound(uf.usr.MscInstance* instance, bool found)
    {
        *(bool*)((byte*)instance + 77) = found;
    }

    /// <summary>
    /// The holder's first 4 bytes hold the handle value; it is turned back into a GCHandle, freed,
    /// and the field is then set to 0.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(GcHandleHolder* holder)
    {
        // The handle is read as a 32-bit int and widened into an IntPtr for GCHandle.FromIntPtr.
        IntPtr pointer = new IntPtr(*(int*)holder);
        GCHandle handle = GCHandle.FromIntPtr(pointer);
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Allocates 60 bytes and constructs the MSC model in them; if construction throws, the finally
    /// block frees the memory before the exception leaves.
    /// </summary>
    internal static unsafe ufw.IReceiver* CreateMscReceiver(uf.usr.MscPresenter* presenter, IModelWrapper modelWrapper)
    {
        // @new may return null; the model then stays null and null is returned without a
        // constructor call.
        uf.usr.MscModel* memory = (uf.usr.MscModel*)@new(60u);
        bool constructed = false;
        uf.usr.MscModel* model = null;
        try
        {
            // constructed becomes true even when memory was null, so the finally block deletes
            // only after a thrown constructor.
            if (memory != null)
            {
                model = ConstructMscModel(memory, (ufw.IPresenter*)presenter, modelWrapper);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory);
            }
        }
        // The model pointer is returned typed as its receiver interface.
        return (ufw.IReceiver*)model;
    }

    internal static unsafe IModelWrapper CreateMscModelWrapper(uf.usr.MscPresenter* presenter)
    {
        return new MscModelWrapper();
    }

    /// <summary>
    /// Id read from offset 8; this is the key IsSequenceItemIdLess sorts on.
    /// </summary>
    internal static unsafe int GetSequenceItemId(uf.usr.SequenceItem* item)
    {
        return *(int*)((byte*)item + 8);
    }

    internal static unsafe void OnSequenceItemChanged(uf.usr.SequenceItem* item, int x, int y)
    {
    }

    internal static unsafe void ResetSequenceItemEvent(uf.usr.SequenceItemEvent* item)
    {
    }

    internal static unsafe void InitializeSequenceItemEvent(uf.usr.SequenceItemEvent* item, StdBaseView* src, TextVector* dest, ufw.SDP3String* can, ufw.SDP3String* op, ufw.SDP3String* val, ufw.SDP3String* note)
    {
    }

    /// <summary>
    /// The event type is stored as its underlying int at offset 128.
    /// </summary>
    internal static unsafe void SetEventType(uf.usr.SequenceItemEvent* item, uf.usr.SequenceItemEvent.EventType eventType)
    {
        *(int*)((byte*)item + 128) = (int)eventType;
    }

    internal static unsafe void ClearSequenceItemEvent(uf.usr.SequenceItemEvent* item)
    {
    }

    internal static unsafe void UpdateSequenceItemEvent(uf.usr.SequenceItemEvent* item, int x, int y)
    {
    }

    internal static unsafe void ClearSequenceItemFunction(uf.usr.SequenceItemFunction* item)
    {
    }

    internal static unsafe void InitializeSequenceItemFunction(uf.usr.SequenceItemFunction* item, StdBaseView* src, ufw.SDP3String* label, ufw.SDP3String* note)
    {
    }

    /// <summary>
    /// Looks up the instance named by the string at offset 80 in the node referenced at offset 4
    /// and caches it at offset 76, where IsFunctionFlagClear reads it.
    /// </summary>
    internal static unsafe void ResolveFunctionIndex(uf.usr.SequenceItemFunction* item)
    {
        *(uf.usr.MscInstance**)((byte*)item + 76) = FindMscInstance(*(MscNode**)((byte*)item + 4), (StdBaseView*)((byte*)item + 80));
    }

    /// <summary>
    /// Dereferences the instance cached by ResolveFunctionIndex, so that call has to run first;
    /// returns true when that instance's ECU flag byte is 0.
    /// </summary>
    internal static unsafe bool IsFunctionFlagClear(uf.usr.SequenceItemFunction* item)
    {
        return !IsInstanceEcuFlagSet(*(uf.usr.MscInstance**)((byte*)item + 76));
    }

    internal static unsafe void UpdateSequenceItemFunction(uf.usr.SequenceItemFunction* item, int x, int y)
    {
    }

    internal static unsafe void ClearSequenceItemReference(uf.usr.SequenceItemReference* item)
    {
    }

    /// <summary>
    /// Each field is assigned rather than constructed, so the item's vector and strings at offsets
    /// 36, 60, 92 and 124 must already be constructed.
    /// </summary>
    internal static unsafe void InitializeSequenceItemReference(uf.usr.SequenceItemReference* item, TextVector* references, ufw.SDP3String* name, ufw.SDP3String* label, ufw.SDP3String* note)
    {
        AssignTextVector((TextVector*)((byte*)item + 36), references);
        AssignSdp3StringFrom((ufw.SDP3String*)((byte*)item + 60), name);
        AssignSdp3StringFrom((ufw.SDP3String*)((byte*)item + 92), label);
        AssignSdp3StringFrom((ufw.SDP3String*)((byte*)item + 124), note);
    }

    /// <summary>
    /// Always reports false regardless of the item.
    /// </summary>
    internal static unsafe bool IsReferenceUnbound(uf.usr.SequenceItemReference* item)
    {
        return false;
    }

    /// <summary>
    /// Points at the same name field InitializeSequenceItemReference assigns, at offset 60.
    /// </summary>
    internal static unsafe ufw.SDP3String* GetReferenceNameText(uf.usr.SequenceItemReference* item)
    {
        return (ufw.SDP3String*)((byte*)item + 60);
    }

    /// <summary>
    /// Makes vector hold the same instance pointers as other, reusing its buffer when possible;
    /// vector keeps begin, end and capacity end at offsets 12, 16 and 20. Returns vector.
    /// </summary>
    internal static unsafe MscInstanceVector* AssignMscInstanceVector(MscInstanceVector* vector, MscInstanceVector* other)
    {
        // Self-assignment returns at once without touching the buffer.
        if (vector != other)
        {
            uf.usr.MscInstance** otherBegin = *(uf.usr.MscInstance***)((byte*)other + 12);
            uf.usr.MscInstance** otherEnd = *(uf.usr.MscInstance***)((byte*)other + 16);
            int otherCount = (int)(otherEnd - otherBegin);
            // An empty source clears the target instead of copying.
            if (otherCount == 0)
            {
                ClearMscInstanceVector(vector);
            }
            else
            {
                uf.usr.MscInstance** begin = *(uf.usr.MscInstance***)((byte*)vector + 12);
                int count = (int)(*(uf.usr.MscInstance***)((byte*)vector + 16) - begin);
                // Source fits in the live elements: move over them and cut end back; with 5 held
                // and 2 incoming, end becomes begin + 2.
                if ((uint)otherCount <= (uint)count)
                {
                    MoveMscInstancesForward(otherBegin, otherEnd, begin);
                    *(uf.usr.MscInstance***)((byte*)vector + 16) = *(uf.usr.MscInstance***)((byte*)vector + 12) + otherCount;
                }
                else
                {
                    // A null begin means no buffer has been allocated, so capacity counts as 0.
                    int capacity = begin == null ? 0 : (int)(*(uf.usr.MscInstance***)((byte*)vector + 20) - begin);
                    if ((uint)otherCount <= (uint)capacity)
                    {
                        // Fits in capacity: the first count source pointers overwrite live slots
                        // and the rest are appended; with 2 held, capacity 5 and 4 incoming, 2 are
                        // moved and 2 appended, leaving end at begin + 4.
                        uf.usr.MscInstance** split = otherBegin + count;
                        MoveMscInstancesForward(otherBegin, split, begin);
                        *(uf.usr.MscInstance***)((byte*)vector + 16) = CopyMscInstanceRange(vector, split, otherEnd, *(uf.usr.MscInstance***)((byte*)vector + 16));
                    }
                    else
                    {
                        // Too small: the old buffer is released and a new one sized exactly to the
                        // source count is allocated.
                        if (begin != null)
                        {
                            delete(begin);
                        }
                        uint newCount = (uint)otherCount;
                        // end is written only when allocation reports success.
                        if (AllocateMscInstanceVector(vector, newCount))
                        {
                            *(uf.usr.MscInstance***)((byte*)vector + 16) = CopyMscInstanceRange(vector, otherBegin, otherEnd, *(uf.usr.MscInstance***)((byte*)vector + 12));
                        }
                    }
                }
            }
        }
        return vector;
    }

    /// <summary>
    /// Makes vector hold copies of other's strings, reusing live elements by assignment,
    /// constructing new ones only past the old end and destroying any surplus. Returns vector.
    /// </summary>
    internal static unsafe TextVector* AssignTextVector(TextVector* vector, TextVector* other)
    {
        if (vector != other)
        {
            StdBaseView* otherBegin = *(StdBaseView**)((byte*)other + 12);
            StdBaseView* otherEnd = *(StdBaseView**)((byte*)other + 16);
            // Counts come from the byte distance divided by the 28-byte element size.
            int otherCount = (int)((byte*)otherEnd - (byte*)otherBegin) / TextElementSize;
            if (otherCount == 0)
            {
                ClearTextVector(vector);
            }
            else
            {
                StdBaseView* end = *(StdBaseView**)((byte*)vector + 16);
                StdBaseView* begin = *(StdBaseView**)((byte*)vector + 12);
                int count = (int)((byte*)end - (byte*)begin) / TextElementSize;
                // Shrink or equal size: with 5 held and 2 incoming, two strings are assigned, the
                // three after them are destroyed and end becomes begin + 56 bytes.
                if ((uint)otherCount <= (uint)count)
                {
                    // CopyTextRange returns the end of the assigned range, which is where
                    // destruction of the surplus starts.
                    StdBaseView* newEnd = CopyTextRange(otherBegin, otherEnd, begin);
                    StdBaseView* oldEnd = *(StdBaseView**)((byte*)vector + 16);
                    // Surplus elements are destroyed one by one so each string releases its own
                    // storage before end moves back.
                    for (StdBaseView* item = newEnd; item != oldEnd; item = (StdBaseView*)((byte*)item + TextElementSize))
                    {
                        DestroyStdString(item);
                    }
                    *(StdBaseView**)((byte*)vector + 16) = (StdBaseView*)(*(byte**)((byte*)vector + 12) + otherCount * TextElementSize);
                }
                else
                {
                    // Capacity in elements; a null begin means nothing is allocated.
                    int capacity = begin == null ? 0 : (int)(*(byte**)((byte*)vector + 20) - (byte*)begin) / TextElementSize;
                    if ((uint)otherCount <= (uint)capacity)
                    {
                        // The first count source elements are assigned over live ones; the
                        // remainder are constructed from the old end through
                        // UninitializedCopyTextRange.
                        StdBaseView* split = (StdBaseView*)((byte*)otherBegin + count * TextElementSize);
                        CopyTextRange(otherBegin, split, begin);
                        *(StdBaseView**)((byte*)vector + 16) = UninitializedCopyTextRange(vector, split, otherEnd, *(StdBaseView**)((byte*)vector + 16));
                    }
                    else
                    {
                        // Reallocation path: every live string is destroyed before the buffer is
                        // deleted, since delete alone would not release their storage.
                        if (begin != null)
                        {
                            for (StdBaseView* item = begin; item != end; item = (StdBaseView*)((byte*)item + TextElementSize))
                            {
                                DestroyStdString(item);
                            }
                            delete(*(void**)((byte*)vector + 12));
                        }
                        uint newCount = (uint)otherCount;
                        // The new buffer holds exactly otherCount elements, all constructed by the
                        // uninitialized copy.
                        if (AllocateTextVector(vector, newCount))
                        {
                            *(StdBaseView**)((byte*)vector + 16) = UninitializedCopyTextRange(vector, otherBegin, otherEnd, *(StdBaseView**)((byte*)vector + 12));
                        }
                    }
                }
            }
        }
        return vector;
    }

    /// <summary>
    /// Copies the pointer range to dest with memmove_s and returns dest + count, where
    /// AssignMscInstanceVector stores its new end; the vector argument is not read.
    /// </summary>
    internal static unsafe uf.usr.MscInstance** CopyMscInstanceRange(MscInstanceVector* vector, uf.usr.MscInstance** first, uf.usr.MscInstance** last, uf.usr.MscInstance** dest)
    {
        uint count = (uint)(last - first);
        uint byteCount = count * (uint)sizeof(void*);
        if (count > 0u)
        {
            memmove_s(dest, byteCount, first, byteCount);
        }
        return dest + count;
    }

    /// <summary>
    /// Assigns each 28-byte string in [first, last) onto the element at the same position after
    /// dest, so the destination elements must already be constructed. Returns the end of the
    /// written range.
    /// </summary>
    internal static unsafe StdBaseView* CopyTextRange(StdBaseView* first, StdBaseView* last, StdBaseView* dest)
    {
        // The end is computed from whole elements: a 56-byte source range gives dest + 56 bytes.
        StdBaseView* result = (StdBaseView*)((byte*)dest + ((byte*)last - (byte*)first) / TextElementSize * TextElementSize);
        // The source-to-destination byte distance is fixed, so each destination element is found
        // by adding it to the source address.
        long offset = (byte*)dest - (byte*)first;
        for (StdBaseView* item = first; item != last; item = (StdBaseView*)((byte*)item + TextElementSize))
        {
            // Elements are processed front to back.
            AssignStdString((StdBaseView*)((byte*)item + offset), item);
        }
        return result;
    }

    internal static unsafe void ClearTimer(uf.usr.Timer* timer)
    {
    }

    /// <summary>
    /// Looks up the instance named at offset 8 in the node at offset 4 and caches it at offset 36,
    /// the same pattern ResolveFunctionIndex uses for function items.
    /// </summary>
    internal static unsafe void ResetTimerState(uf.usr.Timer* timer)
    {
        *(uf.usr.MscInstance**)((byte*)timer + 36) = FindMscInstance(*(MscNode**)((byte*)timer + 4), (StdBaseView*)((byte*)timer + 8));
    }

    /// <summary>
    /// The elapsed and duration values are adjacent ints at offsets 40 and 44.
    /// </summary>
    internal static unsafe int GetTimerElapsed(uf.usr.Timer* timer)
    {
        return *(int*)((byte*)timer + 40);
    }

    internal static unsafe int GetTimerDuration(uf.usr.Timer* timer)
    {
        return *(int*)((byte*)timer + 44);
    }

    internal static unsafe void ClearDtcModel(uf.usr.ufDTCModel* model)
    {
    }

    internal static unsafe void FreeMapHolderA(MapHolderA* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void FreeMapHolderB(MapHolderB* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void FreeMapHolderC(MapHolderC* holder)
    {
        delete(*(void**)holder);
    }

    /// <summary>
    /// Allocates a 4-byte block, stores the holder's address in it and writes the block's address
    /// into the holder's first field, so each points at the other. Returns holder.
    /// </summary>
    internal static unsafe MapHolderC* InitializeMapHead(MapHolderC* holder, NativeRecordQg* allocator)
    {
        // If @new returns null, result stays null and the holder's field is set to null.
        void* memory = @new(4u);
        std._Aux_cont* auxCont = (std._Aux_cont*)memory;
        bool constructed = false;
        std._Aux_cont* result = null;
        try
        {
            // The back-pointer is written before result is set, so a published block always refers
            // to its holder.
            if (memory != null)
            {
                *(MapHolderC**)memory = holder;
                result = auxCont;
            }
            constructed = true;
        }
        finally
        {
            // Reached only if the try block throws; the block is then freed and the holder is
            // never written.
            if (!constructed)
            {
                delete(auxCont, memory);
            }
        }
        *(std._Aux_cont**)holder = result;
        return holder;
    }

    internal static unsafe MapTreeNode._Node** GetMapNodeLeftSlot(MapTreeNode._Node* node)
    {
        return (MapTreeNode._Node**)node;
    }

    internal static unsafe MapTreeNode._Node** GetMapNodeParentSlot(MapTreeNode._Node* node)
    {
        return (MapTreeNode._Node**)((byte*)node + 4);
    }

    internal static unsafe MapTreeNode._Node** GetMapNodeRightSlot(MapTreeNode._Node* node)
    {
        return (MapTreeNode._Node**)((byte*)node + 8);
    }

    internal static unsafe void FreeMapNodes(MapNodeAllocator* allocator, MapTreeNode._Node* nodes, uint count)
    {
        delete(nodes);
    }

    internal static unsafe SetTreeNode._Node** GetSetNodeLeftSlot(SetTreeNode._Node* node)
    {
        return (SetTreeNode._Node**)node;
    }

    internal static unsafe SetTreeNode._Node** GetSetNodeParentSlot(SetTreeNode._Node* node)
    {
        return (SetTreeNode._Node**)((byte*)node + 4);
    }

    internal static unsafe SetTreeNode._Node** GetSetNodeRightSlot(SetTreeNode._Node* node)
    {
        return (SetTreeNode._Node**)((byte*)node + 8);
    }

    internal static unsafe void FreeSetNodes(SetNodeAllocator* allocator, SetTreeNode._Node* nodes, uint count)
    {
        delete(nodes);
    }

    internal static unsafe void FreeHashNodes(HashNodeAllocator* allocator, HashTreeNode._Node* nodes, uint count)
    {
        delete(nodes);
    }

    /// <summary>
    /// Map nodes keep their links at 0, 4 and 8 like other tree nodes, but their larger value
    /// pushes the color byte to 68 and the nil byte to 69.
    /// </summary>
    internal static unsafe sbyte* GetMapNodeIsNilFlag(MapTreeNode._Node* node)
    {
        return (sbyte*)((byte*)node + 69);
    }

    /// <summary>
    /// Same head arrangement as the plain tree: header pointer at offset 24 of the tree, root slot
    /// 4 bytes into the header.
    /// </summary>
    internal static unsafe MapTreeNode._Node** GetMapHeadSlot(MapTreeBase* tree)
    {
        return (MapTreeNode._Node**)(*(byte**)((byte*)tree + 24) + 4);
    }

    internal static unsafe sbyte* GetSetNodeIsNilFlag(SetTreeNode._Node* node)
    {
        return (sbyte*)((byte*)node + 45);
    }

    internal static unsafe SetTreeNode._Node** GetSetHeadSlot(SetTreeBase* tree)
    {
        return (SetTreeNode._Node**)(*(byte**)((byte*)tree + 24) + 4);
    }

    internal static unsafe sbyte* GetMapNodeColorFlag(MapTreeNode._Node* node)
    {
        return (sbyte*)((byte*)node + 68);
    }

    /// <summary>
    /// Same right-recursive, left-iterative teardown as DestroyTree, but each node's value holder
    /// at offset 12 is destroyed before the node is freed.
    /// </summary>
    internal static unsafe void DestroyMapTree(MapTreeBase* tree, MapTreeNode._Node* root)
    {
        MapTreeNode._Node* node = root;
        while (*(sbyte*)((byte*)node + 69) == 0)
        {
            DestroyMapTree(tree, *(MapTreeNode._Node**)((byte*)node + 8));
            node = *(MapTreeNode._Node**)node;
            // The value is destroyed while the node memory is still allocated; deleting first
            // would leave it unreachable.
            DestroyMapValueHolder((MapValueHolder*)((byte*)root + 12));
            delete(root);
            root = node;
        }
    }

    internal static unsafe void DestroyMapNodeValue(MapNodeAllocator* allocator, MapTreeNode._Node* node)
    {
        DestroyMapValueHolder((MapValueHolder*)((byte*)node + 12));
    }

    internal static unsafe sbyte* GetSetNodeColorFlag(SetTreeNode._Node* node)
    {
        return (sbyte*)((byte*)node + 44);
    }

    /// <summary>
    /// Set-tree teardown: the string stored at offset 12 of each node is destroyed before the node
    /// is freed; nil byte at offset 45.
    /// </summary>
    internal static unsafe void DestroySetTree(SetTreeBase* tree, SetTreeNode._Node* root)
    {
        SetTreeNode._Node* node = root;
        while (*(sbyte*)((byte*)node + 45) == 0)
        {
            DestroySetTree(tree, *(SetTreeNode._Node**)((byte*)node + 8));
            node = *(SetTreeNode._Node**)node;
            SetValueHolder* value = (SetValueHolder*)((byte*)root + 12);
            // The set's value holder is treated as a string and destroyed in place.
            DestroyStdString((StdBaseView*)value);
            delete(root);
            root = node;
        }
    }

    /// <summary>
    /// Destroys only the string value; the node memory stays allocated for the caller to free.
    /// </summary>
    internal static unsafe void DestroySetNodeValue(SetNodeAllocator* allocator, SetTreeNode._Node* node)
    {
        SetValueHolder* value = (SetValueHolder*)((byte*)node + 12);
        DestroyStdString((StdBaseView*)value);
    }

    internal static unsafe void FreeCountBuffer(CountBufferHolder* holder)
    {
        delete(*(void**)holder);
    }

    /// <summary>
    /// Same guarded construction as CreateMscReceiver but with 156 bytes for the DTC model; a
    /// throwing constructor frees the memory.
    /// </summary>
    internal static unsafe ufw.IReceiver* CreateDtcReceiver(uf.usr.UserFunctionDTCPresenter* presenter, IModelWrapper modelWrapper)
    {
        uf.usr.ufDTCModel* memory = (uf.usr.ufDTCModel*)@new(156u);
        bool constructed = false;
        uf.usr.ufDTCModel* model = null;
        try
        {
            if (memory != null)
            {
                // The wrapper is converted with as, so a wrapper of any other type reaches the
                // constructor as null.
                model = ConstructDtcModel(memory, (ufw.IPresenter*)presenter, modelWrapper as ufDTCModelWrapper);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory);
            }
        }
        return (ufw.IReceiver*)model;
    }

    internal static unsafe IModelWrapper CreateDtcModelWrapper(uf.usr.UserFunctionDTCPresenter* presenter)
    {
        return new ufDTCModelWrapper();
    }

    /// <summary>
    /// Returns the shared instance from GetInstance; the factory argument is not read.
    /// </summary>
    internal static unsafe uf.IBSUserFunction* CreateBsUserFunction(uf.UserFunctionFactory* factory)
    {
        return (uf.IBSUserFunction*)GetInstance();
    }

    /// <summary>
    /// Asks the user function manager for its BC user service; the factory argument is not read.
    /// </summary>
    internal static unsafe ufw.IBCUserService* CreateBcUserService(uf.UserFunctionFactory* factory)
    {
        return GetBCUserService(GetUserFunctionMgr());
    }
}
