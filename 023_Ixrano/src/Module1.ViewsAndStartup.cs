/*
 * Links WPF objects to fixed native memory layouts. It can find ContentControls in the logical
 * tree and keep managed views, elements and controls alive behind GCHandle values stored as 32-bit
 * words in native slots. It also reads and writes list, node and vector structures at fixed byte
 * offsets. Iterators are two words: an owner word copied from the container's word 0, then a node
 * or element pointer at offset 4, and the checked variants call _invalid_parameter_noinfo on a
 * missing or mismatched owner or an out-of-range pointer. Vector elements are 56 bytes, split into
 * two ComparableKey halves at offsets 0 and 28. The last group reads native startup state fields
 * and resets counters and state fields.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

internal partial class Module1
{
    /// <summary>
    /// Depth-first search of the WPF logical tree starting at current. It returns the first
    /// ContentControl whose Name equals the text from ComparableKeyCString(name), or null if none matches. A parent
    /// is tested before its children, and earlier children before later ones. Controls reachable
    /// only through templates are not in the logical tree, so this search never finds them.
    /// </summary>
    internal static unsafe ContentControl FindContentControlByName2(Framework.Workspace* workspace, std.ComparableKey* name, object current)
    {
        object node = current;
        ContentControl contentControl = node as ContentControl;
        IEnumerator enumerator;
        if (contentControl != null && contentControl.Name != null)
        {
            // The name text is rebuilt from the key for each named ContentControl visited, so a
            // deep tree pays this conversion at every match attempt; workspace is only passed down
            // the recursion.
            string text = new string(ComparableKeyCString(name));
            if (contentControl.Name == text)
            {
                return contentControl;
            }
        }
        // Logical children can be plain objects such as strings, and those are not
        // DependencyObjects, so the search stops at them without enumerating further.
        DependencyObject dependencyObject = current as DependencyObject;
        if (dependencyObject != null)
        {
            enumerator = LogicalTreeHelper.GetChildren(dependencyObject).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    object current2 = enumerator.Current;
                    ContentControl contentControl2 = FindContentControlByName2(workspace, name, current2);
                    if (contentControl2 != null)
                    {
                        return contentControl2;
                    }
                }
            }
            finally
            {
                // Disposing only when the enumerator implements IDisposable matches what foreach
                // does, so the enumerator is released even when a match returns early from inside
                // the loop.
                if (enumerator is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same depth-first, parent-before-children walk as FindContentControlByName2, but it matches
    /// on Content. Both sides are typed object, so == compares references: an equal but distinct
    /// object is not a match, and a null element never matches because null Content is excluded
    /// first.
    /// </summary>
    internal static unsafe ContentControl FindContentControlByContent(Framework.Workspace* workspace, object element, object current)
    {
        ContentControl contentControl = current as ContentControl;
        if (contentControl != null && contentControl.Content != null && contentControl.Content == element)
        {
            return contentControl;
        }
        DependencyObject dependencyObject = current as DependencyObject;
        if (dependencyObject != null)
        {
            IEnumerator enumerator = LogicalTreeHelper.GetChildren(dependencyObject).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    object current2 = enumerator.Current;
                    ContentControl contentControl2 = FindContentControlByContent(workspace, element, current2);
                    if (contentControl2 != null)
                    {
                        return contentControl2;
                    }
                }
            }
            finally
            {
                if (enumerator is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The workspace holds a GCHandle value as a 32-bit word at byte offset 88. The as cast gives
    /// null when the handle's target is not a Window, for example after the target was set to
    /// another type.
    /// </summary>
    internal static unsafe Window GetWindowFromHandle(Framework.Workspace* workspace)
    {
        IntPtr handle = new IntPtr(*(int*)((int)workspace + 88));
        return GCHandle.FromIntPtr(handle).Target as Window;
    }

    /// <summary>
    /// Builds a list iterator from the list itself: the owner word comes from list word 0, and the
    /// node word comes from the list's word at offset 20. The caller supplies the iterator storage,
    /// and the same pointer is returned for chaining.
    /// </summary>
    internal static unsafe std.NativeList.NativeListIterator* CopyListIteratorFields(std.NativeList* list, std.NativeList.NativeListIterator* iterator)
    {
        *(int*)((int)iterator + 4) = *(int*)((int)list + 20);
        *(int*)iterator = *(int*)list;
        return iterator;
    }

    /// <summary>
    /// GCHandle.Alloc creates a normal handle, so element stays reachable until FreeElementHandle
    /// frees this slot. The IntPtr is stored as a 32-bit int, so the slot layout assumes 4-byte
    /// pointers.
    /// </summary>
    internal static unsafe ElementHandle* AllocateElementHandle(ElementHandle* handle, FrameworkElement element)
    {
        *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(element));
        return handle;
    }

    /// <summary>
    /// Frees the handle allocated by AllocateElementHandle, then zeroes the slot. A later read or
    /// second free then passes a zero IntPtr to GCHandle.FromIntPtr, which throws, so the freed
    /// handle value is never reused.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeElementHandle(ElementHandle* handle)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// The cast throws InvalidCastException when the target is not a FrameworkElement, and a handle
    /// whose target was set to null yields null.
    /// </summary>
    internal static unsafe FrameworkElement GetElementFromHandle(ElementHandle* handle)
    {
        return (FrameworkElement)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Same slot scheme as AllocateElementHandle, but for a view. Pair it with FreeViewHandle,
    /// because the view cannot be collected while the handle lives.
    /// </summary>
    internal static unsafe ViewHandle* AllocateViewHandle(ViewHandle* handle, Ixrano.Sdp.UserFramework.IView view)
    {
        *(int*)handle = (int)GCHandle.ToIntPtr(GCHandle.Alloc(view));
        return handle;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeViewHandle(ViewHandle* handle)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Retargets the existing handle in place instead of allocating a new one. GCHandle is a struct
    /// wrapping the handle, so setting Target on this local copy changes what every holder of the
    /// same slot value sees. The slot must already hold a live handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ViewHandle* SetViewHandleTarget(ViewHandle* handle, Ixrano.Sdp.UserFramework.IView view)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        gcHandle.Target = view;
        return handle;
    }

    /// <summary>
    /// Reads the view back through the handle in the slot; the cast throws if the target is some
    /// other type.
    /// </summary>
    internal static unsafe Ixrano.Sdp.UserFramework.IView GetViewFromHandle(ViewHandle* handle)
    {
        return (Ixrano.Sdp.UserFramework.IView)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Same read as GetViewFromHandle, with the same cast behaviour.
    /// </summary>
    internal static unsafe Ixrano.Sdp.UserFramework.IView ReadViewHandle(ViewHandle* handle)
    {
        return (Ixrano.Sdp.UserFramework.IView)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Same allocation pattern as AllocateElementHandle; read the control back with
    /// GetContentControlFromHandle.
    /// </summary>
    internal static unsafe ObjectHandleSlot* AllocateContentControlHandle(ObjectHandleSlot* slot, ContentControl control)
    {
        *(int*)slot = (int)GCHandle.ToIntPtr(GCHandle.Alloc(control));
        return slot;
    }

    internal static unsafe ContentControl GetContentControlFromHandle(ObjectHandleSlot* slot)
    {
        return (ContentControl)GCHandle.FromIntPtr(new IntPtr(*(int*)slot)).Target;
    }

    /// <summary>
    /// Both iterators must share a nonzero owner word, otherwise _invalid_parameter_noinfo is
    /// called. The result is true when the node words at offset 4 differ, so two iterators on the
    /// same node return false. AreIteratorsIdentical gives the opposite answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreIteratorsEqual(std.NativeList.NativeListConstIterator* left, std.NativeList.NativeListConstIterator* right)
    {
        if (*(uint*)left == 0 || *(int*)left != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)left + 4) != *(int*)((int)right + 4);
    }

    /// <summary>
    /// Offset 12 is the vector's start and offset 16 its used end. If start is above the used end
    /// in unsigned terms, the layout is reported as invalid. The iterator takes the vector's word 0
    /// as owner and the start as its pointer.
    /// </summary>
    internal static unsafe std.VectorIterator* CreateBeginIterator(std.NativeVector* vector, std.VectorIterator* result)
    {
        int first = *(int*)((int)vector + 12);
        *(int*)result = 0;
        if ((uint)first > (uint)(*(int*)((int)vector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((int)result + 4) = first;
        return result;
    }

    /// <summary>
    /// Mirrors CreateBeginIterator but positions the iterator at the used end at offset 16, so for
    /// an empty vector begin and end hold the same pointer.
    /// </summary>
    internal static unsafe std.VectorIterator* CreateEndIterator(std.NativeVector* vector, std.VectorIterator* result)
    {
        int last = *(int*)((int)vector + 16);
        *(int*)result = 0;
        if ((uint)(*(int*)((int)vector + 12)) > (uint)last)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((int)result + 4) = last;
        return result;
    }

    /// <summary>
    /// Same owner check as AreIteratorsEqual but for vector const iterators. The result is true
    /// when the element pointers at offset 4 differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreConstIteratorsEqual(std.VectorConstIterator* left, std.VectorConstIterator* right)
    {
        if (*(uint*)left == 0 || *(int*)left != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)left + 4) != *(int*)((int)right + 4);
    }

    /// <summary>
    /// Frees the block whose address is in the holder's first word. The holder word is left
    /// unchanged, so the holder must not be released again.
    /// </summary>
    internal static unsafe void ReleaseSmallBlock(std.SmallBlockHolder* holder)
    {
        delete((void*)(*(int*)holder));
    }

    /// <summary>
    /// Same release as ReleaseSmallBlock, for a medium block holder.
    /// </summary>
    internal static unsafe void ReleaseMediumBlock(std.MediumBlockHolder* holder)
    {
        delete((void*)(*(int*)holder));
    }

    /// <summary>
    /// Same release as ReleaseSmallBlock, for a large block holder.
    /// </summary>
    internal static unsafe void ReleaseLargeBlock(std.LargeBlockHolder* holder)
    {
        delete((void*)(*(int*)holder));
    }

    /// <summary>
    /// Frees the block linked from the root's first word, as set by AllocateNodeRoot.
    /// </summary>
    internal static unsafe void ReleaseRootBlock(std.NodeRoot* root)
    {
        delete((void*)(*(int*)root));
    }

    /// <summary>
    /// A node's word 0 is returned as a node pointer slot. Offset 4 holds a second node pointer
    /// (GetNodePrevPointer), and offset 8 holds a Workspace pointer (GetNodeWorkspacePointer).
    /// </summary>
    internal static unsafe std.NodeRoot._Node** GetNodeNextPointer2(std.NodeRoot._Node* _Pnode)
    {
        return (std.NodeRoot._Node**)_Pnode;
    }

    internal static unsafe std.NodeRoot._Node** GetNodePrevPointer(std.NodeRoot._Node* _Pnode)
    {
        return (std.NodeRoot._Node**)((int)_Pnode + 4);
    }

    internal static unsafe std.SmallBlockHolder* AllocateSmallBlockHolder(std.SmallBlockHolder* holder, std.CopyHandle* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* pending = (std._Aux_cont*)memory;
        std._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)holder;
                container = (std._Aux_cont*)memory;
                constructed = true;
            }
            else
            {
                container = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(pending, memory);
            }
        }
        *(int*)holder = (int)container;
        return holder;
    }

    /// <summary>
    /// Frees the block that AllocateRootBlockHolder linked into this holder; the holder word is not
    /// cleared.
    /// </summary>
    internal static unsafe void ReleaseRootBlockHolder(std.RootBlockHolder* holder)
    {
        delete((void*)(*(int*)holder));
    }

    /// <summary>
    /// Returns the allocator pointer it was given; no state is read or copied.
    /// </summary>
    internal static unsafe std.CopyHandle* GetAllocator(std.CopyHandle* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// The source allocator other is ignored, and the target pointer is returned unchanged.
    /// </summary>
    [SpecialName]
    internal static unsafe std.CopyHandle* CopyAllocator(std.CopyHandle* allocator, std.CopyHandle* other)
    {
        return allocator;
    }

    /// <summary>
    /// Deletes a single node; count is ignored, so this is only correct for one-node allocations.
    /// </summary>
    internal static unsafe void DeallocateNode(std.NodeAllocator2* allocator, std.NodeRoot._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static unsafe void NoOpDestroyNode(std.NodeAllocator2* allocator, std.NodeRoot._Node* _Ptr)
    {
    }

    /// <summary>
    /// The node pointer is written before the list is checked. A null list is reported through
    /// _invalid_parameter_noinfo, and otherwise the owner word comes from list word 0.
    /// </summary>
    internal static unsafe std.NativeList.NativeListIterator* InitializeListIterator(std.NativeList.NativeListIterator* result, std.NodeRoot._Node* _Pnode, std.NativeList* _Plist)
    {
        *(int*)result = 0;
        *(int*)((int)result + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)_Plist;
        return result;
    }

    /// <summary>
    /// Equality counterpart of AreIteratorsEqual, with the same owner check. It returns true only
    /// when both iterators hold the same node word.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreIteratorsIdentical(std.NativeList.NativeListConstIterator* left, std.NativeList.NativeListConstIterator* right)
    {
        if (*(uint*)left == 0 || *(int*)left != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)left + 4) == *(int*)((int)right + 4);
    }

    /// <summary>
    /// Returns the node pointer held at offset 4 of the iterator, without any owner check.
    /// </summary>
    internal static unsafe std.NodeRoot._Node* GetIteratorNode(std.NativeList.NativeListConstIterator* iterator)
    {
        return (std.NodeRoot._Node*)(*(int*)((int)iterator + 4));
    }

    /// <summary>
    /// Divides storage end (offset 20) minus start by the 56-byte element size. A null start gives
    /// 0 without reading offset 20. For example, a vector allocated with capacity 4 gives 224 / 56
    /// = 4, regardless of how many elements are used.
    /// </summary>
    internal static unsafe uint GetElementCount(std.NativeVector* vector)
    {
        int first = *(int*)((int)vector + 12);
        return (uint)((first == 0) ? 0 : ((*(int*)((int)vector + 20) - first) / 56));
    }

    /// <summary>
    /// Const-iterator twin of CreateBeginIterator, with the same start and used-end check.
    /// </summary>
    internal static unsafe std.VectorConstIterator* CreateBeginConstIterator(std.NativeVector* vector, std.VectorConstIterator* result)
    {
        int first = *(int*)((int)vector + 12);
        *(int*)result = 0;
        if ((uint)first > (uint)(*(int*)((int)vector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((int)result + 4) = first;
        return result;
    }

    /// <summary>
    /// Const-iterator twin of CreateEndIterator, pointing at the used end.
    /// </summary>
    internal static unsafe std.VectorConstIterator* CreateEndConstIterator(std.NativeVector* vector, std.VectorConstIterator* result)
    {
        int last = *(int*)((int)vector + 16);
        *(int*)result = 0;
        if ((uint)(*(int*)((int)vector + 12)) > (uint)last)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((int)result + 4) = last;
        return result;
    }

    /// <summary>
    /// Divides used end (offset 16) minus start (offset 12) by 56. Right after
    /// AllocateVectorElements both words are equal, so the result is 0; after two elements are
    /// placed, the difference is 112 and the result is 2.
    /// </summary>
    internal static unsafe uint GetCapacityCount(std.NativeVector* vector)
    {
        return (uint)((*(int*)((int)vector + 16) - *(int*)((int)vector + 12)) / 56);
    }

    /// <summary>
    /// Returns the same element cap that AllocateVectorElements checks against and that
    /// GetMaxBlockElements returns.
    /// </summary>
    internal static unsafe uint GetMaxVectorSize(std.NativeVector* vector)
    {
        return 76695844u;
    }

    /// <summary>
    /// All three pointers are cleared first, so a zero capacity leaves the vector empty and returns
    /// false. Above the cap, ThrowVectorElementsTooLong is called before any allocation. For a nonzero capacity, the start
    /// and the used end both point at the new storage, and offset 20 marks the end of storage. For
    /// example, capacity 4 puts that end 224 bytes past the start.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateVectorElements(std.NativeVector* vector, uint _Capacity)
    {
        *(int*)((int)vector + 12) = 0;
        *(int*)((int)vector + 16) = 0;
        *(int*)((int)vector + 20) = 0;
        if (_Capacity == 0)
        {
            return false;
        }
        if (_Capacity > 76695844u)
        {
            ThrowVectorElementsTooLong();
        }
        // The allocator object sits at offset 8, just before the three pointer words at 12, 16 and
        // 20.
        std.VectorElement* elements = AllocateVectorElementBlock((std.ValueHandle*)((int)vector + 8), _Capacity);
        *(int*)((int)vector + 12) = (int)elements;
        *(int*)((int)vector + 16) = (int)elements;
        *(int*)((int)vector + 20) = 56 * (int)_Capacity + (int)elements;
        return true;
    }

    /// <summary>
    /// DestroyVectorElementRange is given the used range from offset 12 to offset 16 before the block is deleted. All
    /// three words are cleared afterwards, so a second call sees a null start and skips both steps.
    /// </summary>
    internal static unsafe void ReleaseVectorElements(std.NativeVector* vector)
    {
        uint first = (uint)(*(int*)((int)vector + 12));
        if (first != 0)
        {
            // Only the used range is destroyed; storage between the used end and the storage end
            // is freed without destruction.
            DestroyVectorElementRange(vector, (std.VectorElement*)first, (std.VectorElement*)(*(int*)((int)vector + 16)));
            delete((void*)(*(int*)((int)vector + 12)));
        }
        *(int*)((int)vector + 12) = 0;
        *(int*)((int)vector + 16) = 0;
        *(int*)((int)vector + 20) = 0;
    }

    internal static unsafe std.MediumBlockHolder* AllocateMediumBlockHolder(std.MediumBlockHolder* holder, std.ValueHandle* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* pending = (std._Aux_cont*)memory;
        std._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)holder;
                container = (std._Aux_cont*)memory;
                constructed = true;
            }
            else
            {
                container = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(pending, memory);
            }
        }
        *(int*)holder = (int)container;
        return holder;
    }

    /// <summary>
    /// Frees the block linked by AllocateBlockHolderL; the holder word keeps its old value.
    /// </summary>
    internal static unsafe void ReleaseBlockHolderL(std.BlockHolderL* holder)
    {
        delete((void*)(*(int*)holder));
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std.ValueHandle* GetBaseAllocator(std.ValueHandle* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Copy-assignment form that ignores other and returns the target allocator.
    /// </summary>
    [SpecialName]
    internal static unsafe std.ValueHandle* CopyBaseAllocator(std.ValueHandle* allocator, std.ValueHandle* other)
    {
        return allocator;
    }

    /// <summary>
    /// Frees the element storage block; count is not used, so the whole block goes at once.
    /// </summary>
    internal static unsafe void DeallocateVectorElements(std.ValueHandle* allocator, std.VectorElement* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Requires a non-null vector and start &lt;= pointer &lt;= used end, compared unsigned,
    /// otherwise _invalid_parameter_noinfo is called. The used end itself is accepted as a
    /// past-the-end position. For example, with start 0x1000 and two elements the used end is
    /// 0x1070: 0x1070 passes, and 0x10A8 is reported.
    /// </summary>
    internal static unsafe std.VectorIterator* CreateCheckedIterator(std.VectorIterator* result, std.VectorElement* _Ptr, std._Container_base_aux* _Pvector)
    {
        *(int*)result = 0;
        if (_Pvector == null || (uint)(*(int*)((int)_Pvector + 12)) > (uint)_Ptr || (uint)_Ptr > (uint)(*(int*)((int)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)_Pvector;
        *(int*)((int)result + 4) = (int)_Ptr;
        return result;
    }

    /// <summary>
    /// Same owner check as AreConstIteratorsEqual; returns true only when the element pointers
    /// match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreConstIteratorsIdentical(std.VectorConstIterator* left, std.VectorConstIterator* right)
    {
        if (*(uint*)left == 0 || *(int*)left != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)left + 4) == *(int*)((int)right + 4);
    }

    /// <summary>
    /// Same allocate-and-link pattern as AllocateSmallBlockHolder, for a large block holder.
    /// </summary>
    internal static unsafe std.LargeBlockHolder* AllocateLargeBlockHolder(std.LargeBlockHolder* holder, std.CopyHandle* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* pending = (std._Aux_cont*)memory;
        std._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)holder;
                container = (std._Aux_cont*)memory;
                constructed = true;
            }
            else
            {
                container = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(pending, memory);
            }
        }
        *(int*)holder = (int)container;
        return holder;
    }

    /// <summary>
    /// Copies the node pointer into the destination slot only when the slot address is non-null;
    /// holder is unused.
    /// </summary>
    internal static unsafe void CopyNodePointer(std.NodePointerHolder* holder, std.NodeRoot._Node** _Ptr, std.NodeRoot._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// Does nothing, because node pointers need no cleanup.
    /// </summary>
    internal static unsafe void ClearNodePointer(std.NodePointerHolder* holder, std.NodeRoot._Node** _Ptr)
    {
    }

    /// <summary>
    /// Const version of InitializeListIterator: node first, then a null-list report, then the owner
    /// word from the list.
    /// </summary>
    internal static unsafe std.NativeList.NativeListConstIterator* CreateIteratorAt(std.NativeList.NativeListConstIterator* result, std.NodeRoot._Node* _Pnode, std.NativeList* _Plist)
    {
        *(int*)result = 0;
        *(int*)((int)result + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)_Plist;
        return result;
    }

    /// <summary>
    /// Same allocate-and-link pattern as AllocateSmallBlockHolder for BlockHolderL; the allocator
    /// argument is not read.
    /// </summary>
    internal static unsafe std.BlockHolderL* AllocateBlockHolderL(std.BlockHolderL* holder, std.ValueHandle* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* pending = (std._Aux_cont*)memory;
        std._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)holder;
                container = (std._Aux_cont*)memory;
                constructed = true;
            }
            else
            {
                container = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(pending, memory);
            }
        }
        *(int*)holder = (int)container;
        return holder;
    }

    /// <summary>
    /// Same constant as GetMaxVectorSize, so the allocator and the vector enforce one cap.
    /// </summary>
    internal static unsafe uint GetMaxBlockElements(std.ValueHandle* allocator)
    {
        return 76695844u;
    }

    /// <summary>
    /// Const-iterator form of CreateCheckedIterator, with the same range rule that allows the
    /// used-end position.
    /// </summary>
    internal static unsafe std.VectorConstIterator* CreateCheckedConstIterator(std.VectorConstIterator* result, std.VectorElement* _Ptr, std._Container_base_aux* _Pvector)
    {
        *(int*)result = 0;
        if (_Pvector == null || (uint)(*(int*)((int)_Pvector + 12)) > (uint)_Ptr || (uint)_Ptr > (uint)(*(int*)((int)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)_Pvector;
        *(int*)((int)result + 4) = (int)_Ptr;
        return result;
    }

    /// <summary>
    /// After the same owner check, the byte difference is divided by 56, giving a signed element
    /// count. For example, left at start+168 and right at start gives 3, and swapped gives -3.
    /// </summary>
    internal static unsafe int GetConstIteratorDistance(std.VectorConstIterator* left, std.VectorConstIterator* right)
    {
        if (*(uint*)left == 0 || *(int*)left != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((int)left + 4) - *(int*)((int)right + 4)) / 56;
    }

    /// <summary>
    /// Clears the slot's first word and returns the slot; ResetNodeSlotO, P and Q do the same for
    /// their slot types.
    /// </summary>
    internal static unsafe std.NodeSlotN* ResetNodeSlotN(std.NodeSlotN* slot)
    {
        *(int*)slot = 0;
        return slot;
    }

    internal static unsafe std.NodeSlotO* ResetNodeSlotO(std.NodeSlotO* slot)
    {
        *(int*)slot = 0;
        return slot;
    }

    internal static unsafe std.NodeSlotP* ResetNodeSlotP(std.NodeSlotP* slot)
    {
        *(int*)slot = 0;
        return slot;
    }

    internal static unsafe std.NodeSlotQ* ResetNodeSlotQ(std.NodeSlotQ* slot)
    {
        *(int*)slot = 0;
        return slot;
    }

    /// <summary>
    /// Gives the address of node offset 8, where a Workspace pointer is stored after the two node
    /// pointer words.
    /// </summary>
    internal static unsafe Framework.Workspace** GetNodeWorkspacePointer(std.NodeRoot._Node* _Pnode)
    {
        return (Framework.Workspace**)((int)_Pnode + 8);
    }

    /// <summary>
    /// Returns a fixed list size cap, the same value as GetMaxAllocationSize.
    /// </summary>
    internal static unsafe uint GetMaxListSize(std.NativeList* list)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Same allocate-and-link pattern as AllocateSmallBlockHolder; ReleaseRootBlock frees the block
    /// it links.
    /// </summary>
    internal static unsafe std.NodeRoot* AllocateNodeRoot(std.NodeRoot* root, std.CopyHandle* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* pending = (std._Aux_cont*)memory;
        std._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)root;
                container = (std._Aux_cont*)memory;
                constructed = true;
            }
            else
            {
                container = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(pending, memory);
            }
        }
        *(int*)root = (int)container;
        return root;
    }

    /// <summary>
    /// Copies one Workspace pointer when the destination slot is non-null; the allocator is
    /// ignored.
    /// </summary>
    internal static unsafe void CopyWorkspacePointer(std.CopyHandle* _Al, Framework.Workspace** _Ptr, Framework.Workspace** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// Reinterprets the mutable iterator as a const iterator, which relies on both having the same
    /// two-word layout. The advance is done by AdvanceVectorConstIterator.
    /// </summary>
    internal static unsafe std.VectorIterator* AdvanceIterator(std.VectorIterator* iterator, int _Off)
    {
        AdvanceVectorConstIterator((std.VectorConstIterator*)iterator, _Off);
        return iterator;
    }

    /// <summary>
    /// Same allocate-and-link pattern as AllocateSmallBlockHolder; ReleaseRootBlockHolder frees the
    /// linked block.
    /// </summary>
    internal static unsafe std.RootBlockHolder* AllocateRootBlockHolder(std.RootBlockHolder* holder, std.CopyHandle* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* pending = (std._Aux_cont*)memory;
        std._Aux_cont* container = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)holder;
                container = (std._Aux_cont*)memory;
                constructed = true;
            }
            else
            {
                container = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(pending, memory);
            }
        }
        *(int*)holder = (int)container;
        return holder;
    }

    /// <summary>
    /// Same cap as GetMaxListSize.
    /// </summary>
    internal static unsafe uint GetMaxAllocationSize(std.CopyHandle* _Al)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Stores the container address as the iterator's only word; SetContainerIterator does the
    /// same.
    /// </summary>
    internal static unsafe std.ContainerIterator* InitializeContainerIterator(std.ContainerIterator* iterator, std.NativeList* _Cont)
    {
        *(int*)iterator = (int)_Cont;
        return iterator;
    }

    /// <summary>
    /// Does nothing, because nodes hold no members that need teardown here.
    /// </summary>
    internal static unsafe void DisposeNodeNoop(std.NodeRoot._Node* _Ptr)
    {
    }

    /// <summary>
    /// Returns the holder unchanged; the allocator is not stored.
    /// </summary>
    internal static unsafe std.NodePointerHolder* ConstructNodePointerHolder(std.NodePointerHolder* holder, std.CopyHandle* allocator)
    {
        return holder;
    }

    /// <summary>
    /// Null-guarded one-word copy, like CopyNodePointer but without a holder argument.
    /// </summary>
    internal static unsafe void CopyNodeSlot(std.NodeRoot._Node** _Ptr, std.NodeRoot._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe void ClearNodeSlot2(std.NodeRoot._Node** _Ptr)
    {
    }

    /// <summary>
    /// Each 56-byte slot from _First up to _Last gets both halves of _Val through kfn, so every
    /// slot ends up with the same value. The loop stops only on exact equality, so the byte
    /// distance between _First and _Last must be a multiple of 56; an empty range does nothing.
    /// </summary>
    internal static unsafe void UninitializedFillRange(std.VectorElement* _First, std.VectorElement* _Last, std.VectorElement* _Val)
    {
        for (std.VectorElement* current = _First; current != _Last; current = (std.VectorElement*)((int)current + 56))
        {
            kfn((std.ComparableKey*)current, (std.ComparableKey*)_Val);
            kfn((std.ComparableKey*)((int)current + 28), (std.ComparableKey*)((int)_Val + 28));
        }
    }

    /// <summary>
    /// Returns the facade unchanged; allocator is not read.
    /// </summary>
    internal static unsafe std.NativeFacade* ConstructEkWithBase(std.NativeFacade* facade, std.ValueHandle* allocator)
    {
        return facade;
    }

    internal static unsafe std.NodeAllocator2* ConstructNodeAllocator(std.NodeAllocator2* nodeAllocator, std.CopyHandle* allocator)
    {
        return nodeAllocator;
    }

    /// <summary>
    /// Null-guarded copy of one Workspace pointer.
    /// </summary>
    internal static unsafe void CopyWorkspaceSlot(Framework.Workspace** _Ptr, Framework.Workspace** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// Returns the facade unchanged, like ConstructEkWithBase.
    /// </summary>
    internal static unsafe std.NativeFacade* ConstructEkFromAllocator(std.NativeFacade* facade, std.CopyHandle* allocator)
    {
        return facade;
    }

    /// <summary>
    /// Same single-word store as InitializeContainerIterator.
    /// </summary>
    internal static unsafe std.ContainerIterator* SetContainerIterator(std.ContainerIterator* iterator, std.NativeList* _Cont)
    {
        *(int*)iterator = (int)_Cont;
        return iterator;
    }

    /// <summary>
    /// Follows the node pointer at slot offset 4 and returns the address 8 bytes into that node,
    /// the same Workspace slot GetNodeWorkspacePointer gives.
    /// </summary>
    internal static unsafe Framework.Workspace** GetNodeSlot(std.NativeList.NativeListNodeSlot* slot)
    {
        return (Framework.Workspace**)(*(int*)((int)slot + 4) + 8);
    }

    /// <summary>
    /// Compares only the node words; unlike the forward list iterators there is no owner check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreReverseIteratorsDifferent(std.NativeList.NativeListReverseIterator* left, std.NativeList.NativeListReverseIterator* right)
    {
        return *(int*)((int)left + 4) != *(int*)((int)right + 4);
    }

    /// <summary>
    /// Same address as GetNodeSlot, computed from a reverse iterator.
    /// </summary>
    internal static unsafe Framework.Workspace** GetReverseNodeSlot(std.NativeList.NativeListReverseIterator* iterator)
    {
        return (Framework.Workspace**)(*(int*)((int)iterator + 4) + 8);
    }

    /// <summary>
    /// Equality counterpart of AreReverseIteratorsDifferent, with no owner check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreReverseIteratorsEqual(std.NativeList.NativeListReverseIterator* left, std.NativeList.NativeListReverseIterator* right)
    {
        return *(int*)((int)left + 4) == *(int*)((int)right + 4);
    }

    /// <summary>
    /// Returns the tag pointer; the range arguments are not read.
    /// </summary>
    internal static unsafe std.forward_iterator_tag* ReturnForwardTag(std.forward_iterator_tag* tag, std.NativeList.NativeListIterator* first, std.ContainerIterator* last)
    {
        return tag;
    }

    /// <summary>
    /// Returns a default tag value; the iterators are not read.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag GetForwardIteratorTag(std.NativeList.NativeListIterator* first, std.ContainerIterator* last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerIteratorTag(std.VectorElement** first, std.VectorElement** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Returns the element pointer stored in the iterator slot.
    /// </summary>
    internal static unsafe std.VectorElement* DereferenceIteratorPointer(std.VectorElement** _It)
    {
        return *_It;
    }

    /// <summary>
    /// Same fill as UninitializedFillRange, stepping _First itself instead of a local copy, with
    /// the same multiple-of-56 rule.
    /// </summary>
    internal static unsafe void UninitializedFillRangeChecked(std.VectorElement* _First, std.VectorElement* _Last, std.VectorElement* _Val)
    {
        for (; _First != _Last; _First = (std.VectorElement*)((int)_First + 56))
        {
            kfn((std.ComparableKey*)_First, (std.ComparableKey*)_Val);
            kfn((std.ComparableKey*)((int)_First + 28), (std.ComparableKey*)((int)_Val + 28));
        }
    }

    internal static unsafe std.random_access_iterator_tag* ReturnRandomAccessTag(std.random_access_iterator_tag* tag, std.VectorElement** first, std.VectorElement** last)
    {
        return tag;
    }

    internal static unsafe std._Swap_move_tag GetSwapMoveTag(std.VectorElement** iterator)
    {
        return default(std._Swap_move_tag);
    }

    /// <summary>
    /// Walks backwards from _Last so overlapping ranges moved to a higher address are read before
    /// they are overwritten. The offset dest - last maps each source to its target, and zero offset
    /// skips self-copies. For example, first F, last F+112 and dest F+168 give offset 56: element
    /// F+56 goes to F+112, then F to F+56, and the result is F+56.
    /// </summary>
    internal static unsafe std.VectorElement* MoveBackwardRange(std.VectorElement* _First, std.VectorElement* _Last, std.VectorElement* _Dest, std.random_access_iterator_tag iteratorTag, std._Swap_move_tag _Move_cat, std._Range_checked_iterator_tag checkedTag)
    {
        std.VectorElement* result = (std.VectorElement*)((int)_Dest - (((int)_Last - (int)_First) / 56 * 56));
        std.VectorElement* source = _Last;
        if (_First != _Last)
        {
            int offset = (int)_Dest - (int)_Last;
            do
            {
                source = (std.VectorElement*)((int)source - 56);
                std.VectorElement* target = (std.VectorElement*)((int)source + offset);
                if (target != source)
                {
                    std.VectorElement* sourceSecond = (std.VectorElement*)((int)source + 28);
                    std.VectorElement* targetSecond = (std.VectorElement*)(offset + (int)sourceSecond);
                    kkv((std.ComparableKey*)target, (std.ComparableKey*)source);
                    kkv((std.ComparableKey*)targetSecond, (std.ComparableKey*)sourceSecond);
                }
            }
            while (source != _First);
        }
        return result;
    }

    /// <summary>
    /// Passes each half of right to kfn together with the matching half of left, then returns left;
    /// right is only read.
    /// </summary>
    internal static unsafe std.VectorElement* SwapElements(std.VectorElement* left, std.VectorElement* right)
    {
        kfn((std.ComparableKey*)left, (std.ComparableKey*)right);
        kfn((std.ComparableKey*)((int)left + 28), (std.ComparableKey*)((int)right + 28));
        return left;
    }

    /// <summary>
    /// Returns its argument; ReturnIteratorCopy does the same.
    /// </summary>
    internal static unsafe std.ContainerIterator* ReturnIterator(std.ContainerIterator* iterator)
    {
        return iterator;
    }

    internal static unsafe std.ContainerIterator* ReturnIteratorCopy(std.ContainerIterator* iterator)
    {
        return iterator;
    }

    /// <summary>
    /// Reads the element pointer at iterator offset 4, without checks.
    /// </summary>
    internal static unsafe std.VectorElement* GetConstIteratorPointer(std.VectorConstIterator* _It)
    {
        return (std.VectorElement*)(*(int*)((int)_It + 4));
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetConstIteratorTag(std.VectorConstIterator* first, std.VectorElement** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Mutable-iterator form of GetConstIteratorPointer.
    /// </summary>
    internal static unsafe std.VectorElement* GetIteratorPointer(std.VectorIterator* _It)
    {
        return (std.VectorElement*)(*(int*)((int)_It + 4));
    }

    /// <summary>
    /// Returns the stored element pointer; the tag only selects this overload.
    /// </summary>
    internal static unsafe std.VectorElement* DereferenceIteratorPointerUnchanged(std.VectorElement** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        return *_It;
    }

    /// <summary>
    /// Steps _Last and _Dest back together by 56 and passes each pair of halves to kkv, skipping a
    /// pair whose addresses coincide. The returned _Dest is the start of the written range, dest -
    /// (last - first). An empty range returns _Dest unchanged.
    /// </summary>
    internal static unsafe std.VectorElement* CopyBackwardRange(std.VectorElement* _First, std.VectorElement* _Last, std.VectorElement* _Dest, std.forward_iterator_tag iteratorTag, std._Swap_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        if (_First != _Last)
        {
            do
            {
                _Last = (std.VectorElement*)((int)_Last - 56);
                _Dest = (std.VectorElement*)((int)_Dest - 56);
                if (_Dest != _Last)
                {
                    std.VectorElement* sourceSecond = (std.VectorElement*)((int)_Last + 28);
                    std.VectorElement* targetSecond = (std.VectorElement*)((int)_Dest + 28);
                    kkv((std.ComparableKey*)_Dest, (std.ComparableKey*)_Last);
                    kkv((std.ComparableKey*)targetSecond, (std.ComparableKey*)sourceSecond);
                }
            }
            while (_Last != _First);
        }
        return _Dest;
    }

    /// <summary>
    /// Stores node and owner with no null check on the list, unlike InitializeListIterator.
    /// </summary>
    internal static unsafe std.NativeList.NativeListNodeSlot* InitializeNodeSlotIterator(std.NativeList.NativeListNodeSlot* result, std.NodeRoot._Node* _Pnode, std.NativeList* _Plist)
    {
        *(int*)((int)result + 4) = (int)_Pnode;
        *(int*)result = *(int*)_Plist;
        return result;
    }

    /// <summary>
    /// Same two-word setup as InitializeNodeSlotIterator, for a reverse iterator.
    /// </summary>
    internal static unsafe std.NativeList.NativeListReverseIterator* InitializeReverseIterator(std.NativeList.NativeListReverseIterator* result, std.NodeRoot._Node* _Pnode, std.NativeList* _Plist)
    {
        *(int*)((int)result + 4) = (int)_Pnode;
        *(int*)result = *(int*)_Plist;
        return result;
    }

    /// <summary>
    /// Reads offset 4 of the iterator; the tag argument is not used.
    /// </summary>
    internal static unsafe std.VectorElement* GetDifferentConstPointer(std.VectorConstIterator* _It, std._Different_checked_iterator_base_type_tag tag)
    {
        return (std.VectorElement*)(*(int*)((int)_It + 4));
    }

    internal static unsafe std.VectorElement* GetDifferentPointer(std.VectorIterator* _It, std._Different_checked_iterator_base_type_tag tag)
    {
        return (std.VectorElement*)(*(int*)((int)_It + 4));
    }

    /// <summary>
    /// Passes both halves of each element to kkv only when the two addresses differ, so a call with
    /// the same element twice does nothing. SwapElementPairs and SwapElementPairsCopy use the same
    /// steps.
    /// </summary>
    internal static unsafe void SwapElementPair(std.VectorElement* _Left, std.VectorElement* _Right)
    {
        if (_Left != _Right)
        {
            kkv((std.ComparableKey*)_Left, (std.ComparableKey*)_Right);
            kkv((std.ComparableKey*)((int)_Left + 28), (std.ComparableKey*)((int)_Right + 28));
        }
    }

    /// <summary>
    /// Same offset-4 read as GetIteratorPointer.
    /// </summary>
    internal static unsafe std.VectorElement* GetIteratorPointerT(std.VectorIterator* iterator)
    {
        return (std.VectorElement*)(*(int*)((int)iterator + 4));
    }

    /// <summary>
    /// Same offset-4 read as GetConstIteratorPointer.
    /// </summary>
    internal static unsafe std.VectorElement* GetConstIteratorPointerS(std.VectorConstIterator* iterator)
    {
        return (std.VectorElement*)(*(int*)((int)iterator + 4));
    }

    internal static unsafe void SwapElementPairs(std.VectorElement* _Left, std.VectorElement* _Right)
    {
        if (_Left != _Right)
        {
            kkv((std.ComparableKey*)_Left, (std.ComparableKey*)_Right);
            kkv((std.ComparableKey*)((int)_Left + 28), (std.ComparableKey*)((int)_Right + 28));
        }
    }

    internal static unsafe void SwapElementPairsCopy(std.VectorElement* _Left, std.VectorElement* _Right)
    {
        if (_Left != _Right)
        {
            kkv((std.ComparableKey*)_Left, (std.ComparableKey*)_Right);
            kkv((std.ComparableKey*)((int)_Left + 28), (std.ComparableKey*)((int)_Right + 28));
        }
    }

    /// <summary>
    /// uint.MaxValue marks a reason that was never recorded, so any other value counts as
    /// initialized.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainInitialized()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    /// <summary>
    /// True only when the recorded reason is 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllProcessAttach()
    {
        return __native_dllmain_reason == 1;
    }

    /// <summary>
    /// True only when the recorded reason is 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllProcessDetach()
    {
        return __native_dllmain_reason == 0;
    }

    /// <summary>
    /// True once __native_vcclrit_reason holds anything other than uint.MaxValue.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsVcclritStarted()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    /// <summary>
    /// True when no dllmain reason is recorded, when a vcclrit reason is recorded, or when the
    /// dllmain reason is neither 1 nor 0. For example, reason 1 with vcclrit unset gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeModuleInUse()
    {
        return __native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue || (__native_dllmain_reason != 1 && __native_dllmain_reason != 0);
    }

    /// <summary>
    /// The cookie argument is ignored; a boxed int.MaxValue is kept alive and 0 is always returned.
    /// </summary>
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Reads flags only and changes nothing, so it can be checked repeatedly before and after
    /// startup.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupNeeded()
    {
        // && binds tighter than ||. This is true when HasPerProcess() holds and InitializedPerProcess is unset, or when HasNative()
        // holds, InitializedNative is unset and __native_startup_state is 0. HasPerProcess() is always called; HasNative() is
        // called only when the first part is false.
        return HasPerProcess() && !InitializedPerProcess || (HasNative() && !InitializedNative && __native_startup_state == 0);
    }

    /// <summary>
    /// Returns the Entered field directly.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupFlagSet()
    {
        return Entered;
    }

    /// <summary>
    /// Zeroes RetryCount only; other counters keep their values.
    /// </summary>
    internal static void ResetPvFieldV()
    {
        RetryCount = 0;
    }

    /// <summary>
    /// Zeroes ErrorCount only.
    /// </summary>
    internal static void ResetPlFieldL()
    {
        ErrorCount = 0;
    }

    /// <summary>
    /// Clears IsInitialized, so code that checks it sees the uninitialized state again.
    /// </summary>
    internal static void ClearPqField()
    {
        IsInitialized = false;
    }

    /// <summary>
    /// Puts CurrentState back to State.Red; PreviousState is reset separately by ResetPtField.
    /// </summary>
    internal static void ResetPyField()
    {
        CurrentState = c.Progress.State.Red;
    }

    internal static void ResetPtField()
    {
        PreviousState = c.Progress.State.Red;
    }
}
