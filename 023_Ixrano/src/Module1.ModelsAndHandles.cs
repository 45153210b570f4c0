/*
 * Links native guided-method structures to managed objects by storing GCHandle values as 32-bit
 * words inside native memory and by reading raw fields at fixed byte offsets. Managed objects such
 * as the model wrapper, string lists, functors, InVariables and ConvertData share one slot
 * lifecycle. An Allocate or Clone call writes a new handle into the slot, Get and Set calls
 * resolve or retarget it, and a Free call releases it and writes 0 back. Native container
 * iterators are two words, a container word copied from the container's first word and a node
 * pointer, and the equality helpers compare these words. Several Init helpers put a 4-byte block
 * holding a back-pointer into a container's first word, which the matching Release helpers delete.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Treats the word at offset 8 of the native model as a GCHandle value whose target is the
    /// managed model wrapper, and forwards the type and name keys to its GetVariable. The cast
    /// throws InvalidCastException if that handle's target is some other type.
    /// </summary>
    internal static cf.IVariable* GetVariableFromModel(GuidedMethods.usr.GuidedMethodModel* model, std.ComparableKey* type, std.ComparableKey* name)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)model + 8)));
        return ((Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper)handle.Target).GetVariable(type, name);
    }

    /// <summary>
    /// Passes the native type pointer unchanged to the wrapper's StartWizard.
    /// </summary>
    internal static void StartWizardOnModel(GuidedMethods.usr.GuidedMethodModel* model, GuidedMethods.IGuidedMethodType* type)
    {
        // This reads the handle at offset 8, as GetVariableFromModel does, so both calls reach the
        // same managed object.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)model + 8)));
        ((Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper)handle.Target).StartWizard(type);
    }

    /// <summary>
    /// Creates a normal GCHandle with no target yet and stores its value as a 32-bit word in the
    /// slot. SetHandleSlotTarget fills in the wrapper later, and until then GetHandleSlotTarget
    /// returns null. The handle stays allocated until FreeHandleSlot releases it.
    /// </summary>
    [DebuggerStepThrough]
    internal static HandleSlot* AllocateHandleSlot(HandleSlot* slot)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)slot = handle.ToInt32();
        return slot;
    }

    [DebuggerStepThrough]
    internal static void FreeHandleSlot(HandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        // Freeing releases the handle, not the wrapper object. The word is then zeroed so the slot
        // no longer carries the value of a released handle.
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Retargets the handle already in the slot instead of allocating a new one, so the slot's word
    /// does not change and every copy of that word sees the new wrapper. AllocateHandleSlot must
    /// have run on this slot first.
    /// </summary>
    [DebuggerStepThrough]
    internal static HandleSlot* SetHandleSlotTarget(HandleSlot* slot, Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Returns null while the handle has no target, for example right after AllocateHandleSlot.
    /// </summary>
    internal static Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper GetHandleSlotTarget(HandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        return (Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper)handle.Target;
    }

    /// <summary>
    /// The new handle keeps the list reachable by the garbage collector for as long as the slot
    /// holds it.
    /// </summary>
    internal static ListHandleSlot* AllocateListHandleSlot(ListHandleSlot* slot, List<string> target)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(target));
        *(int*)slot = handle.ToInt32();
        return slot;
    }

    internal static List<string> GetStringListTarget(ListHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        return (List<string>)handle.Target;
    }

    /// <summary>
    /// Resolves the slot the same way as GetStringListTarget, and a null target yields null.
    /// </summary>
    internal static List<string> ReadStringListTarget(ListHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        return (List<string>)handle.Target;
    }

    /// <summary>
    /// Makes a second, independent handle to the source handle's target. The two slots can be freed
    /// separately, and freeing one leaves the other valid.
    /// </summary>
    internal static ObjectHandleSlot* CloneObjectHandleSlot(ObjectHandleSlot* slot, ObjectHandleSlot* source)
    {
        GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(sourceHandle.Target));
        *(int*)slot = handle.ToInt32();
        return slot;
    }

    /// <summary>
    /// Uses the same release pattern as FreeHandleSlot: free the handle, then write 0 into the
    /// slot.
    /// </summary>
    [DebuggerStepThrough]
    internal static void FreeObjectHandleSlot(ObjectHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Adds 8 to the node pointer held in the iterator's second word to reach the value stored in
    /// that node. For a node at 0x1000 the value slot is 0x1008.
    /// </summary>
    internal static std.ComparableKey* GetIteratorValueSlot(std.DescriptorT.NativeIterator* iterator)
    {
        return (std.ComparableKey*)(*(int*)((byte*)iterator + 4) + 8);
    }

    /// <summary>
    /// Compares only the node words. Unlike the tree, set and const-map versions, it does not check
    /// that both iterators carry the same container word.
    /// </summary>
    internal static bool IteratorNotEquals(std.DescriptorT.NativeIterator* iterator, std.DescriptorT.NativeIterator* right)
    {
        return *(int*)((byte*)iterator + 4) != *(int*)((byte*)right + 4);
    }

    internal static bool IteratorEquals(std.DescriptorT.NativeIterator* iterator, std.DescriptorT.NativeIterator* right)
    {
        return *(int*)((byte*)iterator + 4) == *(int*)((byte*)right + 4);
    }

    /// <summary>
    /// Builds the iterator as two words: the list's first word at offset 0 and the node pointer at
    /// offset 4.
    /// </summary>
    internal static std.DescriptorT.NativeIterator* InitNativeIterator(std.DescriptorT.NativeIterator* iterator, std.NativeListBase._Node* node, std.DescriptorT* list)
    {
        *(int*)((byte*)iterator + 4) = (int)node;
        *(int*)iterator = *(int*)list;
        return iterator;
    }

    /// <summary>
    /// Returns the address of a key-typed field 68 bytes into the presenter, and callers read or
    /// write through it.
    /// </summary>
    internal static std.ComparableKey* GetPresenterModelSlot(ufw.Presenter* presenter)
    {
        return (std.ComparableKey*)((byte*)presenter + 68);
    }

    /// <summary>
    /// Returns the address of the field 40 bytes into the presenter.
    /// </summary>
    internal static std.ComparableKey* GetPresenterViewSlot(ufw.Presenter* presenter)
    {
        return (std.ComparableKey*)((byte*)presenter + 40);
    }

    /// <summary>
    /// Returns the address of the field 12 bytes into the presenter.
    /// </summary>
    internal static std.ComparableKey* GetPresenterNameSlot(ufw.Presenter* presenter)
    {
        return (std.ComparableKey*)((byte*)presenter + 12);
    }

    internal static ufw.IReceiver* CreateGuidedMethodModel(GuidedMethods.usr.GuidedMethodPresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper wrapper)
    {
        GuidedMethods.usr.GuidedMethodModel* memory = (GuidedMethods.usr.GuidedMethodModel*)@new(68u);
        // Stays false if the constructor throws. The finally block then deletes the raw memory and
        // the exception continues to the caller. On success the memory belongs to the returned
        // model.
        bool constructed = false;
        GuidedMethods.usr.GuidedMethodModel* model;
        try
        {
            model = memory != null
                ? ConstructGuidedMethodModel(memory, (ufw.IPresenter*)presenter, (Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper)wrapper)
                : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory);
            }
        }
        // Returns the model reinterpreted as a receiver pointer at the same address.
        return (ufw.IReceiver*)model;
    }

    /// <summary>
    /// Ignores the presenter and returns a new wrapper on each call. CreateGuidedMethodModel casts
    /// its wrapper argument to exactly this type.
    /// </summary>
    internal static Ixrano.Sdp.UserFramework.IModelWrapper CreateModelWrapper(GuidedMethods.usr.GuidedMethodPresenter* presenter)
    {
        return new Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper();
    }

    /// <summary>
    /// Starts at the node word stored at offset 20 of the tree and tags the iterator with the
    /// tree's first word, so the checked comparisons accept it.
    /// </summary>
    internal static std.NativeTree.NativeTreeIterator* InitTreeIterator(std.NativeTree* tree, std.NativeTree.NativeTreeIterator* iterator)
    {
        *(int*)((byte*)iterator + 4) = *(int*)((byte*)tree + 20);
        *(int*)iterator = *(int*)tree;
        return iterator;
    }

    /// <summary>
    /// Starts at the node word at offset 20 of the set and tags the iterator with the set's first
    /// word.
    /// </summary>
    internal static std.NativeSet.NativeSetIterator* InitSetIterator(std.NativeSet* set, std.NativeSet.NativeSetIterator* iterator)
    {
        *(int*)((byte*)iterator + 4) = *(int*)((byte*)set + 20);
        *(int*)iterator = *(int*)set;
        return iterator;
    }

    /// <summary>
    /// Both iterators must carry the same nonzero container word, or _invalid_parameter_noinfo is
    /// called before the node words are compared. For example, two iterators from one tree with
    /// nodes 0x2000 and 0x3000 compare as not equal.
    /// </summary>
    internal static bool TreeIteratorNotEquals(std.NativeTree.NativeTreeIterator* iterator, std.NativeTree.NativeTreeIterator* right)
    {
        int container = *(int*)iterator;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)iterator + 4) != *(int*)((byte*)right + 4);
    }

    /// <summary>
    /// Zeroes both words of the range.
    /// </summary>
    internal static std.DescriptorT.NativeRange* ResetRange(std.DescriptorT.NativeRange* range)
    {
        *(int*)range = 0;
        *(int*)((byte*)range + 4) = 0;
        return range;
    }

    /// <summary>
    /// Applies the same container check as TreeIteratorNotEquals, here for set iterators.
    /// </summary>
    internal static bool SetIteratorNotEquals(std.NativeSet.NativeSetIterator* iterator, std.NativeSet.NativeSetIterator* right)
    {
        int container = *(int*)iterator;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)iterator + 4) != *(int*)((byte*)right + 4);
    }

    /// <summary>
    /// Reinterprets the node as a pointer to its first word.
    /// </summary>
    internal static std.NativeNodeAllocator._Node** NodeAsPointer2(std.NativeNodeAllocator._Node* node)
    {
        return (std.NativeNodeAllocator._Node**)node;
    }

    /// <summary>
    /// The presentation pointer is stored 8 bytes into the node.
    /// </summary>
    internal static GuidedMethods.Entities.VariablePresentation** GetNodePresentationSlot(std.NativeNodeAllocator._Node* node)
    {
        return (GuidedMethods.Entities.VariablePresentation**)((byte*)node + 8);
    }

    /// <summary>
    /// The container word is first written as 0 and is set from the tree only after the null check,
    /// while the node word is already in place.
    /// </summary>
    internal static std.NativeTree.NativeTreeIterator* InitTreeIteratorFromNode(std.NativeTree.NativeTreeIterator* iterator, std.NativeNodeAllocator._Node* node, std.NativeTree* tree)
    {
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = (int)node;
        if (tree == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)tree;
        return iterator;
    }

    /// <summary>
    /// Applies the same container check as TreeIteratorNotEquals and returns true when the node
    /// words match.
    /// </summary>
    internal static bool TreeIteratorEquals(std.NativeTree.NativeTreeIterator* iterator, std.NativeTree.NativeTreeIterator* right)
    {
        int container = *(int*)iterator;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)iterator + 4) == *(int*)((byte*)right + 4);
    }

    /// <summary>
    /// Applies the same container check, for set iterators, and returns true when the node words
    /// match.
    /// </summary>
    internal static bool SetIteratorEquals(std.NativeSet.NativeSetIterator* iterator, std.NativeSet.NativeSetIterator* right)
    {
        int container = *(int*)iterator;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)iterator + 4) == *(int*)((byte*)right + 4);
    }

    /// <summary>
    /// Zeroes only the first word and leaves anything after it as it was.
    /// </summary>
    internal static std.NativeVectorHolderE* ClearVectorHolderE(std.NativeVectorHolderE* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    internal static std.NativeVectorHolderF* ClearVectorHolderF(std.NativeVectorHolderF* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    /// <summary>
    /// The managed functor is reached through the handle at offset 4 of the native functor. Any
    /// exception thrown by Call propagates out of this method.
    /// </summary>
    internal static void CallFunctor(Ixrano.Sdp.GuidedMethod.User.Native.Functor* functor)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)functor + 4)));
        ((Ixrano.Sdp.GuidedMethod.User.Functor)handle.Target).Call();
    }

    /// <summary>
    /// Acts as a destructor with a flags argument: the handle at offset 4 is freed and zeroed, and
    /// the functor's memory is deleted only when bit 0 of flags is set. With flags 1 the storage is
    /// released, while with flags 0 only the handle goes and the memory stays with its owner. The
    /// same pointer is returned in both cases.
    /// </summary>
    internal static void* DeleteFunctor(Ixrano.Sdp.GuidedMethod.User.Native.Functor* functor, uint flags)
    {
        FunctorHandleSlot* slot = (FunctorHandleSlot*)((byte*)functor + 4);
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Free();
        *(int*)slot = 0;
        if ((flags & 1u) != 0u)
        {
            delete(functor);
        }
        return functor;
    }

    /// <summary>
    /// Frees only the managed handle at offset 4 and leaves the native functor allocated. A later
    /// DeleteFunctor on the same functor would find a zero word in that slot.
    /// </summary>
    internal static void ReleaseFunctorHandle(Ixrano.Sdp.GuidedMethod.User.Native.Functor* functor)
    {
        FunctorHandleSlot* slot = (FunctorHandleSlot*)((byte*)functor + 4);
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// The handle keeps the functor reachable until FreeFunctorHandle, ReleaseFunctorHandle or
    /// DeleteFunctor releases it.
    /// </summary>
    internal static FunctorHandleSlot* AllocateFunctorHandle(FunctorHandleSlot* slot, Ixrano.Sdp.GuidedMethod.User.Functor target)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(target));
        *(int*)slot = handle.ToInt32();
        return slot;
    }

    [DebuggerStepThrough]
    internal static void FreeFunctorHandle(FunctorHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Does nothing with the manager, and no memory is released here.
    /// </summary>
    internal static void ReleaseResourceManager(GuidedMethods.res.GuidedMethodMgr* manager)
    {
    }

    /// <summary>
    /// Does nothing with the manager, and no memory is released here.
    /// </summary>
    internal static void ReleaseScopeManager(GuidedMethods.Entities.ScopMgr* manager)
    {
    }

    /// <summary>
    /// Follows the same lifecycle as the model-wrapper slot, for InVariables. Allocate or Clone
    /// writes a new handle, Set retargets it in place, Get casts the target, and Free releases it
    /// and writes 0.
    /// </summary>
    internal static InVariablesHandleSlot* AllocateInVariablesHandle(InVariablesHandleSlot* slot, Ixrano.Scop.IO.InVariables target)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(target));
        *(int*)slot = handle.ToInt32();
        return slot;
    }

    /// <summary>
    /// Creates an independent handle to the source's target, so each slot must be freed on its own.
    /// </summary>
    internal static InVariablesHandleSlot* CloneInVariablesHandle(InVariablesHandleSlot* slot, InVariablesHandleSlot* source)
    {
        GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(sourceHandle.Target));
        *(int*)slot = handle.ToInt32();
        return slot;
    }

    [DebuggerStepThrough]
    internal static void FreeInVariablesHandle(InVariablesHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Changes the target of the existing handle, which requires an earlier Allocate or Clone on
    /// this slot.
    /// </summary>
    [DebuggerStepThrough]
    internal static InVariablesHandleSlot* SetInVariablesTarget(InVariablesHandleSlot* slot, Ixrano.Scop.IO.InVariables target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// The cast fails if the target has another type, and a null target gives null.
    /// </summary>
    internal static Ixrano.Scop.IO.InVariables GetInVariablesTarget(InVariablesHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        return (Ixrano.Scop.IO.InVariables)handle.Target;
    }

    /// <summary>
    /// Follows the same lifecycle as the InVariables slot, here holding a ConvertData object.
    /// </summary>
    internal static ConvertDataHandleSlot* AllocateConvertDataHandle(ConvertDataHandleSlot* slot, Ixrano.Scop.IO.ConvertData target)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(target));
        *(int*)slot = handle.ToInt32();
        return slot;
    }

    /// <summary>
    /// Creates an independent handle to the source's target, so freeing either slot leaves the
    /// other valid.
    /// </summary>
    internal static ConvertDataHandleSlot* CloneConvertDataHandle(ConvertDataHandleSlot* slot, ConvertDataHandleSlot* source)
    {
        GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(sourceHandle.Target));
        *(int*)slot = handle.ToInt32();
        return slot;
    }

    [DebuggerStepThrough]
    internal static void FreeConvertDataHandle(ConvertDataHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Free();
        *(int*)slot = 0;
    }

    [DebuggerStepThrough]
    internal static ConvertDataHandleSlot* SetConvertDataTarget(ConvertDataHandleSlot* slot, Ixrano.Scop.IO.ConvertData target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        handle.Target = target;
        return slot;
    }

    internal static Ixrano.Scop.IO.ConvertData GetConvertDataTarget(ConvertDataHandleSlot* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
        return (Ixrano.Scop.IO.ConvertData)handle.Target;
    }

    /// <summary>
    /// Releases the holder by treating it as a comparable key at the same address.
    /// </summary>
    internal static void DestroyStringHolder(std.NativeStringHolder* holder)
    {
        ReleaseComparableKey((std.ComparableKey*)holder);
    }

    /// <summary>
    /// Deletes the block whose address is in the holder's first word. The holder itself stays
    /// allocated and the word is left unchanged.
    /// </summary>
    internal static void ReleasePointerHolderZ(std.NativePointerHolderZ* holder)
    {
        delete((void*)*(int*)holder);
    }

    internal static void ReleasePointerHolderA(std.NativePointerHolderA* holder)
    {
        delete((void*)*(int*)holder);
    }

    /// <summary>
    /// Frees the 4-byte block that InitMapWithAllocator stored in the map's first word.
    /// </summary>
    internal static void ReleaseMapBase(std.NativeMapBase* map)
    {
        delete((void*)*(int*)map);
    }

    /// <summary>
    /// Frees the 4-byte block that InitHolderC stored in the holder's first word.
    /// </summary>
    internal static void ReleasePointerHolderC(std.NativePointerHolderC* holder)
    {
        delete((void*)*(int*)holder);
    }

    /// <summary>
    /// The node value lives 12 bytes in, after the three link words at offsets 0, 4 and 8.
    /// </summary>
    internal static std.ComparableKey* GetMapNodeValue(std.NativeMapBase._Node* node)
    {
        return (std.ComparableKey*)((byte*)node + 12);
    }

    /// <summary>
    /// Begins at the node word stored at offset 24 of the map, the same word GetMapHeadPointer
    /// returns.
    /// </summary>
    internal static std.NativeMap.iterator* InitMapIteratorBegin(std.NativeMap* map, std.NativeMap.iterator* iterator)
    {
        *(int*)((byte*)iterator + 4) = *(int*)((byte*)map + 24);
        *(int*)iterator = *(int*)map;
        return iterator;
    }

    /// <summary>
    /// Looks up the node for the key with FindMapNode, then builds an iterator around whatever node
    /// that returns.
    /// </summary>
    internal static std.NativeMap.iterator* InitMapIteratorForKey(std.NativeMap* map, std.NativeMap.iterator* iterator, std.ComparableKey* key)
    {
        std.NativeMapBase._Node* node = FindMapNode(map, key);
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = (int)node;
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)map;
        return iterator;
    }

    /// <summary>
    /// Frees the 4-byte block that InitHolderK stored in the holder's first word.
    /// </summary>
    internal static void ReleasePointerHolderK(std.NativePointerHolderK* holder)
    {
        delete((void*)*(int*)holder);
    }

    /// <summary>
    /// Returns the allocator itself.
    /// </summary>
    internal static std.NativeAllocator* GetAllocator(std.NativeAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Both iterators must carry the same nonzero container word before the node words are compared
    /// for equality.
    /// </summary>
    internal static bool ConstIteratorEquals(std.NativeMap.const_iterator* iterator, std.NativeMap.const_iterator* right)
    {
        int container = *(int*)iterator;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)iterator + 4) == *(int*)((byte*)right + 4);
    }

    /// <summary>
    /// Returns the raw node pointer without checking the container word.
    /// </summary>
    internal static std.NativeMapBase._Node* GetConstIteratorNode(std.NativeMap.const_iterator* iterator)
    {
        return (std.NativeMapBase._Node*)*(int*)((byte*)iterator + 4);
    }

    /// <summary>
    /// A nonzero byte at offset 45 marks the node at which DestroyMapTree stops.
    /// </summary>
    internal static sbyte* GetNodeNilFlag2(std.NativeMapBase._Node* node)
    {
        return (sbyte*)((byte*)node + 45);
    }

    internal static std.NativeMapBase._Node** GetNodeSelfSlot(std.NativeMapBase._Node* node)
    {
        return (std.NativeMapBase._Node**)node;
    }

    internal static std.NativeMapBase._Node** GetNodeLeftSlot(std.NativeMapBase._Node* node)
    {
        return (std.NativeMapBase._Node**)((byte*)node + 4);
    }

    internal static std.NativeMapBase._Node** GetNodeRightSlot(std.NativeMapBase._Node* node)
    {
        return (std.NativeMapBase._Node**)((byte*)node + 8);
    }

    internal static std.NativeStringHolder* GetNodeValueHolder(std.NativeMapBase._Node* node)
    {
        return (std.NativeStringHolder*)((byte*)node + 12);
    }

    /// <summary>
    /// Reads the element count from offset 28 as an unsigned 32-bit value.
    /// </summary>
    internal static uint GetMapSize(std.NativeMap* map)
    {
        return (uint)*(int*)((byte*)map + 28);
    }

    /// <summary>
    /// Returns the address of the word 8 bytes into the node whose pointer is stored at offset 24
    /// of the map. GetMapEndSlot uses offset 4 of that same node.
    /// </summary>
    internal static std.NativeMapBase._Node** GetMapHeadSlot(std.NativeMap* map)
    {
        return (std.NativeMapBase._Node**)(*(int*)((byte*)map + 24) + 8);
    }

    internal static std.ComparableKey* GetStringHolderValue(std.NativeStringHolder* value)
    {
        return (std.ComparableKey*)value;
    }

    /// <summary>
    /// Returns the target allocator, and the source is ignored.
    /// </summary>
    internal static std.NativeAllocator* CloneAllocator(std.NativeAllocator* allocator, std.NativeAllocator* source)
    {
        return allocator;
    }

    /// <summary>
    /// Deletes the single node, and the count argument is not used.
    /// </summary>
    internal static void DeallocateMapNode(std.NativeMapNodeAllocator* allocator, std.NativeMapBase._Node* node, uint count)
    {
        delete(node);
    }

    /// <summary>
    /// Does nothing, so the slot's pointer is left untouched.
    /// </summary>
    internal static void DestroyMapValueSlot(std.NativeMapValueAllocator* allocator, std.NativeMapBase._Node** slot)
    {
    }

    /// <summary>
    /// Writes the container word only after the null check, with the node word already set.
    /// </summary>
    internal static std.NativeMap.iterator* InitMapIteratorFromNode(std.NativeMap.iterator* iterator, std.NativeMapBase._Node* node, std.NativeMap* map)
    {
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = (int)node;
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)map;
        return iterator;
    }

    /// <summary>
    /// Zeroes both words. An iterator in this state has container word 0, which the checked
    /// comparisons reject.
    /// </summary>
    internal static std.NativeMap.const_iterator* ResetConstIterator(std.NativeMap.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = 0;
        return iterator;
    }

    /// <summary>
    /// Advances in place through IncrementConstIterator and returns the same iterator so calls can
    /// be chained.
    /// </summary>
    internal static std.NativeMap.const_iterator* AdvanceConstIterator(std.NativeMap.const_iterator* iterator)
    {
        IncrementConstIterator((std.yr.const_iterator*)iterator);
        return iterator;
    }

    internal static std.NativeMap.const_iterator* RetreatConstIterator(std.NativeMap.const_iterator* iterator)
    {
        // Steps back in place through DecrementConstIterator and returns the same iterator.
        DecrementConstIterator(iterator);
        return iterator;
    }

    /// <summary>
    /// Zeroes the first word of the holder.
    /// </summary>
    internal static std.NativeIntHolderO* ClearIntHolderO(std.NativeIntHolderO* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    internal static std.NativeIntHolderP* ClearIntHolderP(std.NativeIntHolderP* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    /// <summary>
    /// Returns the address of the flag byte at offset 44 of the node, next to the stop flag at 45.
    /// </summary>
    internal static sbyte* GetNodeColorFlag(std.NativeMapBase._Node* node)
    {
        return (sbyte*)((byte*)node + 44);
    }

    /// <summary>
    /// Returns a fixed limit without reading the map.
    /// </summary>
    internal static uint GetMaxMapSize(std.NativeMap* map)
    {
        return 134217727u;
    }

    /// <summary>
    /// Returns the node pointer stored at offset 24 of the map.
    /// </summary>
    internal static std.NativeMapBase._Node** GetMapHeadPointer(std.NativeMap* map)
    {
        return (std.NativeMapBase._Node**)*(int*)((byte*)map + 24);
    }

    /// <summary>
    /// Returns the address of the word 4 bytes into the node whose pointer is at offset 24.
    /// </summary>
    internal static std.NativeMapBase._Node** GetMapEndSlot(std.NativeMap* map)
    {
        return (std.NativeMapBase._Node**)(*(int*)((byte*)map + 24) + 4);
    }

    /// <summary>
    /// Uses the const increment routine, since this file reads both iterator kinds with the same
    /// two-word layout.
    /// </summary>
    internal static std.NativeMap.iterator* AdvanceIterator(std.NativeMap.iterator* iterator)
    {
        IncrementConstIterator((std.yr.const_iterator*)iterator);
        return iterator;
    }

    internal static std.NativeMap.const_iterator* InitConstMapIteratorFromNode(std.NativeMap.const_iterator* iterator, std.NativeMapBase._Node* node, std.NativeMap* map)
    {
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = (int)node;
        if (map == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)map;
        return iterator;
    }

    /// <summary>
    /// Both iterators must carry the same nonzero container word before the node words are
    /// compared.
    /// </summary>
    internal static bool ConstIteratorNotEquals(std.NativeMap.const_iterator* iterator, std.NativeMap.const_iterator* right)
    {
        int container = *(int*)iterator;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)iterator + 4) != *(int*)((byte*)right + 4);
    }

    /// <summary>
    /// Frees a subtree by recursing into the node at offset 8 and looping onto the node at offset
    /// 0. For each node it releases the key at offset 12 before deleting the node, and it stops at
    /// a node whose byte at offset 45 is nonzero, which is not freed. Example: for A with child B
    /// at offset 8 and the stop node at offset 0, it frees B's subtree, then A, then stops.
    /// </summary>
    internal static void DestroyMapTree(std.NativeMap* map, std.NativeMapBase._Node* rootNode)
    {
        while (*((sbyte*)rootNode + 45) == 0)
        {
            DestroyMapTree(map, (std.NativeMapBase._Node*)*(int*)((byte*)rootNode + 8));
            // Reads the next node before the delete, because the node's memory is invalid
            // afterwards.
            std.NativeMapBase._Node* next = (std.NativeMapBase._Node*)*(int*)rootNode;
            ReleaseComparableKey((std.ComparableKey*)((byte*)rootNode + 12));
            delete(rootNode);
            rootNode = next;
        }
    }

    internal static std.NativeMapBase* InitMapWithAllocator(std.NativeMapBase* map, std.AllocatorTag* tag, std.NativeAllocator* allocator)
    {
        void* memory = @new(4u);
        std._Aux_cont* proxy;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)map;
                proxy = (std._Aux_cont*)memory;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            // Runs only if the try body did not finish, and deletes the block that was just
            // allocated.
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)map = (int)proxy;
        return map;
    }

    internal static uint GetAllocatorMaxSize(std.NativeAllocator* allocator)
    {
        return 134217727u;
    }

    /// <summary>
    /// Releases only the value at offset 12 and leaves the node memory allocated.
    /// </summary>
    internal static void DestroyMapNodeValue(std.NativeMapNodeAllocator* allocator, std.NativeMapBase._Node* node)
    {
        ReleaseComparableKey((std.ComparableKey*)((byte*)node + 12));
    }

    /// <summary>
    /// Copies one word from value into slot, and nothing is written when slot is null.
    /// </summary>
    internal static void AssignMapValueSlot(std.NativeMapValueAllocator* allocator, std.NativeMapBase._Node** slot, std.NativeMapBase._Node** value)
    {
        if (slot != null)
        {
            *(int*)slot = *(int*)value;
        }
    }

    /// <summary>
    /// Sets up the same back-pointer block as InitMapWithAllocator for this holder, and
    /// ReleasePointerHolderC frees it.
    /// </summary>
    internal static std.NativePointerHolderC* InitHolderC(std.NativePointerHolderC* holder, std.AllocatorTag tag, std.NativeAllocator* allocator)
    {
        void* memory = @new(4u);
        std._Aux_cont* proxy;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)holder;
                proxy = (std._Aux_cont*)memory;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)holder = (int)proxy;
        return holder;
    }

    /// <summary>
    /// Sets up the same back-pointer block for this holder, and ReleasePointerHolderK frees it.
    /// </summary>
    internal static std.NativePointerHolderK* InitHolderK(std.NativePointerHolderK* holder, std.NativeAllocator* allocator)
    {
        void* memory = @new(4u);
        std._Aux_cont* proxy;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)holder;
                proxy = (std._Aux_cont*)memory;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)holder = (int)proxy;
        return holder;
    }

    /// <summary>
    /// Scans for the terminating zero byte to find the length, then converts that many bytes. For
    /// "abc" the scan stops 3 bytes in, giving length 3, and an empty string gives length 0. A null
    /// pointer returns null instead of being scanned.
    /// </summary>
    internal static string ConvertCStringToString(sbyte* text)
    {
        if (text == null)
        {
            return null;
        }
        sbyte* end = text;
        while (*end != 0)
        {
            end++;
        }
        return ConvertCharsToString(text, (uint)(end - text));
    }

    /// <summary>
    /// Does nothing with the slot.
    /// </summary>
    internal static void ClearNodeSlot(std.NativeMapBase._Node** slot)
    {
    }

    internal static std.NativeMapValueAllocator* GetValueAllocator(std.NativeMapValueAllocator* allocator, std.NativeAllocator* source)
    {
        return allocator;
    }

    internal static std.NativeMapNodeAllocator* GetNodeAllocator(std.NativeMapNodeAllocator* allocator, std.NativeAllocator* source)
    {
        return allocator;
    }

    /// <summary>
    /// Releases the value at offset 12 and leaves the node allocated.
    /// </summary>
    internal static void DestroyNodeValueHolder(std.NativeMapBase._Node* node)
    {
        ReleaseComparableKey((std.ComparableKey*)((byte*)node + 12));
    }

    /// <summary>
    /// Copies one word from value into slot when slot is not null.
    /// </summary>
    internal static void AssignNodeSlot2(std.NativeMapBase._Node** slot, std.NativeMapBase._Node** value)
    {
        if (slot != null)
        {
            *(int*)slot = *(int*)value;
        }
    }

    internal static std.NativeFacade* GetFacadeAllocator(std.NativeFacade* facade, std.NativeAllocator* source)
    {
        return facade;
    }

    /// <summary>
    /// Works as a destructor with a flags argument: it releases the value at offset 12, then
    /// deletes the node only when bit 0 of flags is set.
    /// </summary>
    internal static void* DeleteMapNode(std.NativeMapBase._Node* node, uint flags)
    {
        ReleaseComparableKey((std.ComparableKey*)((byte*)node + 12));
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return node;
    }

    internal static void DestroyNodeHolder(std.NativeMapBase._Node* node)
    {
        ReleaseComparableKey((std.ComparableKey*)((byte*)node + 12));
    }

    /// <summary>
    /// Steps a mutable iterator back through the const decrement routine.
    /// </summary>
    internal static std.NativeMap.iterator* RetreatIterator(std.NativeMap.iterator* iterator)
    {
        DecrementConstIterator((std.NativeMap.const_iterator*)iterator);
        return iterator;
    }

    internal static GuidedMethods.Entities.GuidedMethodMgr* GetEntityGuidedMethodManager()
    {
        if (entityGuidedMethodManager == null)
        {
            GuidedMethods.Entities.GuidedMethodMgr* memory = (GuidedMethods.Entities.GuidedMethodMgr*)@new(52u);
            bool constructed = false;
            GuidedMethods.Entities.GuidedMethodMgr* manager;
            try
            {
                manager = memory != null ? ConstructEntityGuidedMethodManager(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(memory);
                }
            }
            entityGuidedMethodManager = manager;
        }
        return entityGuidedMethodManager;
    }

    /// <summary>
    /// Does nothing with the manager.
    /// </summary>
    internal static void ReleaseEntityManager(GuidedMethods.Entities.GuidedMethodMgr* manager)
    {
    }

    /// <summary>
    /// This helper and CopyEcuListToManager pass the list at offset 24 of the manager and the
    /// caller's list to AssignEcuList, in opposite argument orders.
    /// </summary>
    internal static void InitEcuListFromManager(GuidedMethods.Entities.GuidedMethodMgr* manager, std.NativeEcuList* ecuList)
    {
        AssignEcuList((std.NativeEcuList*)((byte*)manager + 24), ecuList);
    }

    internal static void CopyEcuListToManager(GuidedMethods.Entities.GuidedMethodMgr* manager, std.NativeEcuList* ecuList)
    {
        AssignEcuList(ecuList, (std.NativeEcuList*)((byte*)manager + 24));
    }

    /// <summary>
    /// Allocates 372 bytes and constructs a type with the PLC, the two factory interfaces found at
    /// offsets 4 and 12 of the manager, and a final argument 0.
    /// </summary>
    internal static GuidedMethods.IGuidedMethodType* CreateGuidedMethodType(GuidedMethods.Entities.GuidedMethodMgr* manager, rfw.PLC* plc)
    {
        GuidedMethods.Entities.GuidedMethodType* memory = (GuidedMethods.Entities.GuidedMethodType*)@new(372u);
        bool constructed = false;
        GuidedMethods.Entities.GuidedMethodType* type;
        try
        {
            type = memory != null
                ? ConstructGuidedMethodType(memory, plc, (GmFramework.IActionFactory*)((byte*)manager + 4), (GmFramework.IStepContentFactory*)((byte*)manager + 12), 0)
                : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory);
            }
        }
        // Returns the address 316 bytes into the new object instead of its start, and a null
        // object stays null.
        return type != null ? (GuidedMethods.IGuidedMethodType*)((byte*)type + 316) : null;
    }

    /// <summary>
    /// Deletes the block addressed by the first word, which InitEcuBuffer allocated.
    /// </summary>
    internal static void ReleaseEcuBuffer(std.NativeEcuBuffer* buffer)
    {
        delete((void*)*(int*)buffer);
    }

    /// <summary>
    /// Deletes the block addressed by the first word, which InitEcuTable allocated.
    /// </summary>
    internal static void ReleaseEcuTable(std.NativeEcuTable* table)
    {
        delete((void*)*(int*)table);
    }

    /// <summary>
    /// Deletes the block addressed by the tree's first word.
    /// </summary>
    internal static void ReleaseEcuTree(std.NativeEcuTree* tree)
    {
        delete((void*)*(int*)tree);
    }

    /// <summary>
    /// Begins at the node word stored at offset 20 of the list and tags the iterator with the
    /// list's first word.
    /// </summary>
    internal static std.NativeEcuList.NativeEcuListIterator* InitEcuListIterator(std.NativeEcuList* list, std.NativeEcuList.NativeEcuListIterator* iterator)
    {
        *(int*)((byte*)iterator + 4) = *(int*)((byte*)list + 20);
        *(int*)iterator = *(int*)list;
        return iterator;
    }

    internal static std.NativeEcuBuffer* InitEcuBuffer(std.NativeEcuBuffer* buffer, std.NativeListAllocator* allocator)
    {
        void* memory = @new(4u);
        std._Aux_cont* proxy;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)buffer;
                proxy = (std._Aux_cont*)memory;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)buffer = (int)proxy;
        return buffer;
    }

    internal static void ReleaseEcuSlot(std.NativeEcuSlot* slot)
    {
        delete((void*)*(int*)slot);
    }

    internal static std.NativeListAllocator* GetListAllocator(std.NativeListAllocator* allocator)
    {
        return allocator;
    }

    internal static std.NativeListAllocator* CloneListAllocator(std.NativeListAllocator* allocator, std.NativeListAllocator* source)
    {
        return allocator;
    }

    internal static std.NativeEcuTree._Node** GetEcuNodeSelfSlot(std.NativeEcuTree._Node* node)
    {
        return (std.NativeEcuTree._Node**)node;
    }

    internal static std.NativeEcuTree._Node** GetEcuNodeLeftSlot(std.NativeEcuTree._Node* node)
    {
        return (std.NativeEcuTree._Node**)((byte*)node + 4);
    }

    /// <summary>
    /// Stores a 4-byte block holding the table's address in the table's first word, which
    /// ReleaseEcuTable frees.
    /// </summary>
    internal static std.NativeEcuTable* InitEcuTable(std.NativeEcuTable* table, std.NativeListAllocator* allocator)
    {
        void* memory = @new(4u);
        std._Aux_cont* proxy;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)table;
                proxy = (std._Aux_cont*)memory;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)table = (int)proxy;
        return table;
    }

    /// <summary>
    /// Deletes the single node, and the count argument is not used.
    /// </summary>
    internal static void DeallocateEcuNode(std.NativeEcuNodeAllocator* allocator, std.NativeEcuTree._Node* node, uint count)
    {
        delete(node);
    }

    /// <summary>
    /// Copies one word from value into slot when slot is not null.
    /// </summary>
    internal static void AssignEcuNodeSlot(std.NativeEcuNodeCollection* collection, std.NativeEcuTree._Node** slot, std.NativeEcuTree._Node** value)
    {
        if (slot != null)
        {
            *(int*)slot = *(int*)value;
        }
    }

    internal static void DestroyEcuNodeSlot(std.NativeEcuNodeCollection* collection, std.NativeEcuTree._Node** slot)
    {
    }

    /// <summary>
    /// Writes the container word from the list only after the null check, with the node word
    /// already set.
    /// </summary>
    internal static std.NativeEcuList.NativeEcuListIterator* InitEcuListIteratorFromNode(std.NativeEcuList.NativeEcuListIterator* iterator, std.NativeEcuTree._Node* node, std.NativeEcuList* list)
    {
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = (int)node;
        if (list == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)list;
        return iterator;
    }

    /// <summary>
    /// Zeroes the first word of the counter.
    /// </summary>
    internal static std.NativeEcuCounter* ResetEcuCounter(std.NativeEcuCounter* counter)
    {
        *(int*)counter = 0;
        return counter;
    }

    /// <summary>
    /// Zeroes the first word of the flag.
    /// </summary>
    internal static std.NativeEcuFlag* ResetEcuFlag(std.NativeEcuFlag* flag)
    {
        *(int*)flag = 0;
        return flag;
    }
}
