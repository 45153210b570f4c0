/*
 * Bridges native C++ objects and managed code by reading and writing 32-bit words at fixed byte
 * offsets. It converts between multibyte, wide and managed strings, and lazily creates one cached
 * ECU manager. It builds model objects in raw memory and hands the block to delete if construction
 * throws. Iterator comparisons first check that both iterators carry the same nonzero owner word,
 * calling _invalid_parameter_noinfo otherwise, and then compare their position words. GCHandle
 * helpers rebuild a handle from a stored 32-bit integer, either to reach a managed wrapper or to
 * free the handle and zero its slot.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void ReportCreateUserMgrFailed(ecu.usr.CreateUserMgrFailedException* exception)
    {
        // The cast to the base exception pointer is the only work done here before lzi receives
        // the exception.
        lzi((eh.BaseException*)exception);
    }

    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Returns the wide-char count that count bytes of source need after conversion, plus one slot
    /// for a terminator, so the result can serve as the size argument of ConvertToWide. Passing a
    /// null output buffer and size 0 to MultiByteToWideChar asks only for the required length.
    /// </summary>
    internal static unsafe uint GetWideLength(sbyte* source, uint count)
    {
        // count is cast to int for the Win32 call, so values above int.MaxValue are rejected here
        // before the cast could make them negative.
        if (count > 2147483647u)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        uint length = (uint)MultiByteToWideChar(3u, 0u, source, (int)count, null, 0);
        // A zero result is an error only when there was input; with count 0 the method returns 1,
        // room for the terminator alone.
        if (length == 0u && count != 0u)
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        // Example: 5 input bytes that convert to 5 chars return 6.
        return length + 1u;
    }

    /// <summary>
    /// Writes the converted chars into destination, whose capacity in chars is size, and then
    /// stores a null at index written. A size obtained from GetWideLength leaves exactly one slot
    /// free for that null.
    /// </summary>
    internal static unsafe void ConvertToWide(char* destination, uint size, sbyte* source, uint count)
    {
        if (size > 2147483647u || count > 2147483647u)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        uint written = (uint)MultiByteToWideChar(3u, 0u, source, (int)count, destination, (int)size);
        // written >= size is rejected because destination[written] would fall outside the buffer.
        // A zero result is accepted only when size is 1, which is what GetWideLength returns for
        // empty input. Example: size 6 with 5 chars written puts the null at index 5.
        if (written >= size || (written == 0u && size != 1u))
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        destination[written] = '\0';
    }

    internal static unsafe string ToManagedString(MemoryBlock* source)
    {
        // The char pointer and the length both come from the block, and MarshalStringChars
        // receives both, so the string length does not depend on a terminator.
        return MarshalStringChars(GetStringChars(source), GetStringLength(source));
    }

    internal static unsafe void ReleaseEcuManager(ecu.usr.ECUMgr* manager)
    {
    }

    internal static unsafe ecu.usr.ECUMgr* GetEcuManager()
    {
        // akr caches the manager: the first call allocates and constructs it, and later calls
        // return the same pointer.
        if (akr == null)
        {
            // The 16 bytes must match the native size of ecu.usr.ECUMgr, because ConstructUserEcuMgr constructs
            // the object in place in this block.
            ecu.usr.ECUMgr* memory = (ecu.usr.ECUMgr*)@new(16u);
            // If ConstructUserEcuMgr throws, constructed stays false and the finally block passes
            // the block to delete. The exception still propagates and akr stays null, so the next
            // call tries again.
            bool constructed = false;
            ecu.usr.ECUMgr* manager;
            try
            {
                // When @new returns null, manager becomes null and akr is set to null, so the next
                // call repeats the allocation.
                manager = memory != null ? ConstructUserEcuMgr(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)memory);
                }
            }
            // akr is assigned only after construction has finished without throwing.
            akr = manager;
        }
        return akr;
    }

    internal static unsafe ufw.IBCUserService* GetUserService(ecu.usr.ECUMgr* manager)
    {
        // Reads the 32-bit word at byte offset 12 of the manager and reinterprets it as the
        // service pointer. manager must therefore point at a constructed ECUMgr, such as the one
        // GetEcuManager returns.
        return (ufw.IBCUserService*)*(int*)((byte*)manager + 12);
    }

    internal static unsafe void FreeBuffer(std.cy* buffer)
    {
        // The holder's first word stores a pointer, and that pointer is what goes to delete. The
        // holder itself is not changed and still holds the old value afterward.
        delete((void*)*(int*)buffer);
    }

    [DebuggerStepThrough]
    internal static unsafe void ReleaseGcHandle(da* holder)
    {
        // The holder's first word stores the GCHandle as a 32-bit integer, and converting it back
        // through IntPtr restores the handle.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        // The slot is zeroed right after Free. A second call would then rebuild a handle from
        // zero, and that conversion throws InvalidOperationException.
        handle.Free();
        *(int*)holder = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEquals(std.ct.cu* left, std.ct.cu* right)
    {
        // Each iterator holds an owner word at offset 0 and a position word at offset 4.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            // If _invalid_parameter_noinfo returns, the method goes on to compare the positions.
            _invalid_parameter_noinfo();
        }
        // This returns true when the two positions differ. The owner check above
        // runs first, for iterators with no container or from different containers.
        return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
    }

    internal static unsafe void FreeNodeList(std.de* list)
    {
        // Same steps as FreeBuffer: the pointer in the first word goes to delete.
        delete((void*)*(int*)list);
    }

    internal static unsafe void FreeSegment(std.df* segment)
    {
        delete((void*)*(int*)segment);
    }

    internal static unsafe sbyte* GetNodeIsNilPointer(std.dg._Node* node)
    {
        // This byte at offset 49 is the one FreeTreeSubtree tests. A nonzero value stops its walk,
        // and zero means the node is freed.
        return (sbyte*)((byte*)node + 49);
    }

    internal static unsafe std.dg._Node** GetNodeLeftLink(std.dg._Node* node)
    {
        // Returns the address of the link field at offset 0, which is the field FreeTreeSubtree
        // follows in its loop.
        return (std.dg._Node**)node;
    }

    internal static unsafe std.dg._Node** GetNodeRightLink(std.dg._Node* node)
    {
        // Returns the address of the pointer field at byte offset 4 of the node.
        return (std.dg._Node**)((byte*)node + 4);
    }

    internal static unsafe std.dg._Node** GetNodeParentLink(std.dg._Node* node)
    {
        // Returns the address of the link field at offset 8, which is the field FreeTreeSubtree
        // recurses into.
        return (std.dg._Node**)((byte*)node + 8);
    }

    /// <summary>
    /// Fills result as an owner/position pair. The position gets the node address stored at offset
    /// 24 of the container, and the owner gets the container's first word. result itself is
    /// returned, so the call can be used inline.
    /// </summary>
    internal static unsafe std.cl.iterator* GetFirstClIterator(std.cl* container, std.cl.iterator* result)
    {
        *(int*)((byte*)result + 4) = *(int*)((byte*)container + 24);
        *(int*)result = *(int*)container;
        return result;
    }

    internal static unsafe std.dg._Node** GetHeadParentSlot(std.cl* container)
    {
        // The word at offset 24 of the container is a node address, and adding 8 gives the address
        // of that node's offset-8 link field.
        return (std.dg._Node**)(*(int*)((byte*)container + 24) + 8);
    }

    internal static unsafe std.dg._Node** GetHeadNodeSlot(std.cl* container)
    {
        // Adding 4 to the node address at offset 24 gives the address of that node's offset-4
        // field.
        return (std.dg._Node**)(*(int*)((byte*)container + 24) + 4);
    }

    internal static unsafe void FreeTreeNode(std.dl* allocator, std.dg._Node* node, uint count)
    {
        // The node goes straight to delete without destroying its value; DestroyTreeNodeValue
        // handles the value separately.
        delete((void*)node);
    }

    internal static unsafe void FreeHashNode(std.dm* allocator, std.dh._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe sbyte* GetNodeColorPointer(std.dg._Node* node)
    {
        // The color byte sits at offset 48, just before the flag byte at offset 49 that
        // GetNodeIsNilPointer exposes.
        return (sbyte*)((byte*)node + 48);
    }

    internal static unsafe void FreeTreeSubtree(std.cl* container, std.dg._Node* root)
    {
        std.dg._Node* next = root;
        // A nonzero flag byte at offset 49 ends the walk, so a call that starts on such a node
        // frees nothing.
        if (*(sbyte*)((byte*)root + 49) == 0)
        {
            // Each pass recurses into the offset-8 link of next, then steps next to its offset-0
            // link. Nodes along offset 0 are therefore freed by the loop and their offset-8
            // branches by recursion, which keeps the call depth tied to the offset-8 branches.
            do
            {
                FreeTreeSubtree(container, (std.dg._Node*)*(int*)((byte*)next + 8));
                next = (std.dg._Node*)*(int*)next;
                // The value is taken from root, the node about to be freed. next was already
                // loaded from root's offset-0 link, so the loop can continue after root is gone.
                SortedBase* value = (SortedBase*)((byte*)root + 12);
                DestructString((MemoryBlock*)value);
                // root goes to delete only after both of its links were read, because they cannot
                // be read from it afterward.
                delete((void*)root);
                root = next;
            } while (*(sbyte*)((byte*)next + 49) == 0);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorEquals(std.cl.const_iterator* left, std.cl.const_iterator* right)
    {
        // Same owner check as IteratorNotEquals; only the final comparison is reversed.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        // Iterators are equal when their position words hold the same node address.
        return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorNotEquals(std.cl.const_iterator* left, std.cl.const_iterator* right)
    {
        // Const-iterator counterpart of ConstIteratorEquals, returning the opposite result.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
    }

    internal static unsafe void DestroyTreeNodeValue(std.dl* allocator, std.dg._Node* node)
    {
        // The value starts at offset 12, after the three link words. Only the value's string is
        // destructed here, and the node memory itself is not released.
        SortedBase* value = (SortedBase*)((byte*)node + 12);
        DestructString((MemoryBlock*)value);
    }

    internal static unsafe std.cl.const_iterator* AdvanceConstIterator(std.cl.const_iterator* iterator)
    {
        // ConstIteratorInc moves the iterator in place, and the same pointer is returned, so the
        // caller's iterator is the one that changes.
        ConstIteratorInc(iterator);
        return iterator;
    }

    internal static unsafe std.dg._Node* GetConstIteratorNode(std.cl.const_iterator* iterator)
    {
        // The position word at offset 4 is the address of the current node.
        return (std.dg._Node*)*(int*)((byte*)iterator + 4);
    }

    internal static unsafe void DestroyNodeValue(SortedBase* value)
    {
        DestructString((MemoryBlock*)value);
    }

    internal static unsafe void SwapBytes(sbyte* left, sbyte* right)
    {
        // When both pointers name the same byte, the check skips the three-step swap, whose result
        // would be unchanged anyway.
        if (left != right)
        {
            sbyte temp = *left;
            *left = *right;
            *right = temp;
        }
    }

    internal static unsafe void HandleServiceUiBinding(ufw.IReceiver* receiver, MemoryBlock* serviceName, MemoryBlock* uiName)
    {
    }

    [DebuggerStepThrough]
    internal static unsafe void ReleaseEntryHandle(ea* holder)
    {
        // Same release steps as ReleaseGcHandle: rebuild, free, then zero the slot.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe MemoryBlock* GetPresenterTitleSlot(ufw.Presenter* presenter)
    {
        // Returns the address of the string block embedded at offset 68 of the presenter, so
        // writes through it change the presenter itself.
        return (MemoryBlock*)((byte*)presenter + 68);
    }

    internal static unsafe MemoryBlock* GetPresenterCaptionSlot(ufw.Presenter* presenter)
    {
        // Returns the address of the string block embedded at offset 40 of the presenter.
        return (MemoryBlock*)((byte*)presenter + 40);
    }

    internal static unsafe MemoryBlock* GetPresenterLabelSlot(ufw.Presenter* presenter)
    {
        // Returns the address of the string block embedded at offset 12 of the presenter.
        return (MemoryBlock*)((byte*)presenter + 12);
    }

    internal static unsafe ufw.IReceiver* CreateMenuSearchDtcReceiver(ecu.usr.MenuSearchDTCPresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper wrapper)
    {
        // The 48 bytes must cover the native MenuSearchDTCModel, which ConstructMenuSearchDtcModel constructs in place.
        // The block is freed only if that construction throws.
        ecu.usr.MenuSearchDTCModel* memory = (ecu.usr.MenuSearchDTCModel*)@new(48u);
        bool constructed = false;
        ecu.usr.MenuSearchDTCModel* model;
        try
        {
            // The presenter is passed as its IPresenter base pointer, together with the managed
            // wrapper for the model to use.
            model = memory != null ? ConstructMenuSearchDtcModel(memory, (ufw.IPresenter*)presenter, wrapper) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory);
            }
        }
        // A null result means @new returned null; a failed construction throws instead of
        // returning.
        return (ufw.IReceiver*)model;
    }

    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateMenuSearchDtcModelWrapper(ecu.usr.MenuSearchDTCPresenter* presenter)
    {
        // Each call creates a new wrapper object.
        return new Ixrano.Sdp.ECU.User.MenuSearchDTCModelWrapper();
    }

    /// <summary>
    /// Same steps as GetFirstClIterator, except that the position comes from offset 20 of the
    /// container.
    /// </summary>
    internal static unsafe std.el.en* GetFirstNodeIterator(std.el* container, std.el.en* result)
    {
        *(int*)((byte*)result + 4) = *(int*)((byte*)container + 20);
        *(int*)result = *(int*)container;
        return result;
    }

    /// <summary>
    /// Fills result with the node address at offset 20 of the container as its position and the
    /// container's first word as its owner.
    /// </summary>
    internal static unsafe std.ee.eg* GetFirstVectorIterator(std.ee* container, std.ee.eg* result)
    {
        *(int*)((byte*)result + 4) = *(int*)((byte*)container + 20);
        *(int*)result = *(int*)container;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VectorIteratorNotEquals(std.ee.ef* left, std.ee.ef* right)
    {
        // Same owner-then-position check as the other iterator comparisons.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetIteratorNotEquals(ProxyPair* left, ProxyPair* right)
    {
        // Owner words must match and be nonzero before the positions are compared.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
    }

    internal static unsafe std.el.en* ClearNodeIterator(std.el.en* iterator)
    {
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = 0;
        // With a zero owner word, this iterator fails the nonzero-owner check in the comparison
        // helpers.
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MapIteratorNotEquals(std.el.em* left, std.el.em* right)
    {
        int container = *(int*)left;
        // Same owner-then-position check as the other iterator comparisons.
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
    }

    internal static unsafe void FreeContainerStorage(std.et* container)
    {
        // The pointer in the container's first word goes to delete, and the word itself is left
        // unchanged.
        delete((void*)*(int*)container);
    }

    internal static unsafe void FreeVectorStorage(std.ez* container)
    {
        // Same steps as FreeContainerStorage for this container type.
        delete((void*)*(int*)container);
    }

    internal static unsafe ProxyPair* GetFirstSetIterator(std.ei* container, ProxyPair* result)
    {
        *(int*)((byte*)result + 4) = *(int*)((byte*)container + 20);
        *(int*)result = *(int*)container;
        // The position comes from offset 20 of the container, as in GetFirstNodeIterator.
        return result;
    }

    internal static unsafe std.et* CreateAuxContainerHolder(std.et* container, NativeMover* allocator)
    {
        // Four bytes hold a single 32-bit address, the back-pointer to the container.
        void* memory = @new(4u);
        std._Aux_cont* proxy = (std._Aux_cont*)memory;
        bool constructed = false;
        try
        {
            // The proxy's only word is set to the container address. The container's first word is
            // then set to the proxy address, so the two point at each other. If @new returned
            // null, the container's first word ends up zero.
            if (memory != null)
            {
                *(int*)memory = (int)container;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                // Only a throw inside the try block reaches this line; with a null allocation,
                // constructed still becomes true.
                delete((void*)proxy, memory);
            }
        }
        *(int*)container = (int)proxy;
        return container;
    }

    internal static unsafe std.ez* CreateVectorAuxContainer(std.ez* container, NativeAssigner* allocator)
    {
        // Same steps as CreateAuxContainerHolder: a 4-byte proxy pointing back to the container,
        // whose first word then points to the proxy.
        void* memory = @new(4u);
        std._Aux_cont* proxy = (std._Aux_cont*)memory;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)proxy, memory);
            }
        }
        *(int*)container = (int)proxy;
        return container;
    }

    internal static unsafe void FreeFaNode(std.fd* allocator, std.fa._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void FreeFbNode(std.fe* allocator, std.fb._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void InsertSetRange(std.ei* container, ProxyPair position, ProxyPair first, ProxyPair last)
    {
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        // The tag is a default value that carries no data; only its type is passed on to
        // InsertSetRangeForward.
        InsertSetRangeForward(container, position, first, last, tag);
    }

    internal static unsafe void InitializeVehicleModelWrapper(ecu.usr.ECUSearchDTCVehicleModel* model, MemoryBlock* serviceName, MemoryBlock* uiName)
    {
        // The word at offset 44 of the model stores a GCHandle to the managed wrapper. The cast
        // throws InvalidCastException if the target has another type, and calling Initialized on a
        // null target throws NullReferenceException.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)model + 44));
        ((Ixrano.Sdp.ECU.User.ECUSearchDTCVehicleModelWrapper)handle.Target).Initialized();
    }

    [DebuggerStepThrough]
    internal static unsafe void ReleaseSessionHandle(fj* holder)
    {
        // Same release steps as ReleaseGcHandle: rebuild, free, then zero the slot.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe ufw.IReceiver* CreateVehicleSearchDtcReceiver(ecu.usr.ECUSearchDTCVehiclePresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper wrapper)
    {
        // 48 bytes are allocated, as for the menu model, for ConstructEcuSearchDtcVehicleModel to
        // build the model in place.
        ecu.usr.ECUSearchDTCVehicleModel* memory = (ecu.usr.ECUSearchDTCVehicleModel*)@new(48u);
        bool constructed = false;
        ecu.usr.ECUSearchDTCVehicleModel* model;
        try
        {
            // This follows the same allocation pattern as the menu model. The block is freed only
            // if ConstructEcuSearchDtcVehicleModel throws, and null is returned when allocation fails.
            model = memory != null ? ConstructEcuSearchDtcVehicleModel(memory, (ufw.IPresenter*)presenter, wrapper) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory);
            }
        }
        // The model is returned as its IReceiver pointer; null means the allocation failed.
        return (ufw.IReceiver*)model;
    }

    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateVehicleSearchModelWrapper(ecu.usr.ECUSearchDTCVehiclePresenter* presenter)
    {
        // Each call creates a new vehicle search wrapper.
        return new Ixrano.Sdp.ECU.User.ECUSearchDTCVehicleModelWrapper();
    }

    internal static unsafe Ixrano.Sdp.Measurement.IMeasurement MarshalMeasurement(mmt.IMeasurement** measurement)
    {
        // The double pointer is read once to get the native interface address. A new Factory
        // instance then supplies the measurement factory through its member-selection operator,
        // and that factory marshals the address into a managed IMeasurement.
        IntPtr pointer = new IntPtr(*(int*)measurement);
        return new Ixrano.Sdp.Factory<Ixrano.Sdp.Measurement.IMeasurementFactory>().op_MemberSelection().Marshal<Ixrano.Sdp.Measurement.IMeasurement>(pointer);
    }

    /// <summary>
    /// The position comes from offset 24 of the container and the owner from its first word.
    /// </summary>
    internal static unsafe std.fq.iterator* GetStartFqIterator(std.fq* container, std.fq.iterator* result)
    {
        *(int*)((byte*)result + 4) = *(int*)((byte*)container + 24);
        *(int*)result = *(int*)container;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFwEmpty(std.fw* container)
    {
        // A zero word at offset 28 is the only thing that decides emptiness here.
        return *(int*)((byte*)container + 28) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorNotEqualsFw(std.fw.const_iterator* left, std.fw.const_iterator* right)
    {
        int container = *(int*)left;
        // Same owner-then-position check as the other iterator comparisons.
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
    }

    internal static unsafe void FreeFzStorage(std.fz* container)
    {
        // The pointer in the container's first word goes to delete, and the word itself is left
        // unchanged.
        delete((void*)*(int*)container);
    }

    internal static unsafe void FreeGfStorage(std.gf* container)
    {
        delete((void*)*(int*)container);
    }

    internal static unsafe std.gf* CreateGfAuxContainer(std.gf* container, std.ga* allocator)
    {
        // Same proxy pattern as CreateAuxContainerHolder, applied to this container type.
        void* memory = @new(4u);
        std._Aux_cont* proxy = (std._Aux_cont*)memory;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)proxy, memory);
            }
        }
        *(int*)container = (int)proxy;
        return container;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListConstIteratorEquals(std.fq.const_iterator* left, std.fq.const_iterator* right)
    {
        // Equal when both iterators share a nonzero owner and hold the same node address at offset
        // 4.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorEqualsFw(std.fw.const_iterator* left, std.fw.const_iterator* right)
    {
        // Same check and comparison as ListConstIteratorEquals.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
    }

    internal static unsafe sbyte* GetGgColorFlagPointer(std.gg._Node* node)
    {
        // Offset 45 is the byte FreeGgSubtree tests to stop its walk.
        return (sbyte*)((byte*)node + 45);
    }

    internal static unsafe std.gg._Node** GetGgLeftLink(std.gg._Node* node)
    {
        // Returns the address of the link field at offset 0, which FreeGgSubtree follows in its
        // loop.
        return (std.gg._Node**)node;
    }

    internal static unsafe std.gg._Node** GetGgRightLink(std.gg._Node* node)
    {
        return (std.gg._Node**)((byte*)node + 4);
    }

    internal static unsafe std.gg._Node** GetGgParentLink(std.gg._Node* node)
    {
        // Returns the address of the link field at offset 8, which FreeGgSubtree recurses into.
        return (std.gg._Node**)((byte*)node + 8);
    }

    internal static unsafe std.gg._Node** GetListHeadParentSlot(std.fq* container)
    {
        // Adding 8 to the node address stored at offset 24 of the container gives that node's
        // offset-8 link field.
        return (std.gg._Node**)(*(int*)((byte*)container + 24) + 8);
    }

    internal static unsafe std.gg._Node** GetListHeadNodeSlot(std.fq* container)
    {
        // Adding 4 to the node address stored at offset 24 gives that node's offset-4 field.
        return (std.gg._Node**)(*(int*)((byte*)container + 24) + 4);
    }

    internal static unsafe void FreeGgNode(std.gj* allocator, std.gg._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe std.gi._Node** GetGiLeftLink(std.gi._Node* node)
    {
        return (std.gi._Node**)node;
    }

    internal static unsafe void FreeGhNode(std.gk* allocator, std.gh._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe std.fq.const_iterator* AdvanceListConstIterator(std.fq.const_iterator* iterator)
    {
        // ListConstIteratorInc moves the iterator in place, and the same pointer is returned.
        ListConstIteratorInc(iterator);
        return iterator;
    }

    internal static unsafe sbyte* GetGgNodeColorPointer(std.gg._Node* node)
    {
        // The color byte is at offset 44, one byte before the flag at offset 45.
        return (sbyte*)((byte*)node + 44);
    }

    /// <summary>
    /// This works like FreeTreeSubtree for the node layout whose sentinel flag is at offset 45.
    /// Each node's value at offset 12 is destroyed through DestructWideString before the node is deleted.
    /// </summary>
    internal static unsafe void FreeGgSubtree(std.fq* container, std.gg._Node* root)
    {
        std.gg._Node* next = root;
        // Starting on a node whose byte at offset 45 is nonzero frees nothing.
        if (*(sbyte*)((byte*)root + 45) == 0)
        {
            do
            {
                // Recursion goes through offset 8 of the current node, while the loop follows
                // offset 0, so call depth grows with the offset-8 branches.
                FreeGgSubtree(container, (std.gg._Node*)*(int*)((byte*)next + 8));
                next = (std.gg._Node*)*(int*)next;
                // The value is read from root before root is deleted; next was loaded first so the
                // walk can go on.
                std.fx* value = (std.fx*)((byte*)root + 12);
                DestructWideString((ArrayBuffer*)value);
                delete((void*)root);
                root = next;
            } while (*(sbyte*)((byte*)next + 45) == 0);
        }
    }

    internal static unsafe void DestroyGgNodeValue(std.gj* allocator, std.gg._Node* node)
    {
        // Only the wide-string value at offset 12 is destructed, and the node memory is not
        // released here.
        std.fx* value = (std.fx*)((byte*)node + 12);
        DestructWideString((ArrayBuffer*)value);
    }

    internal static unsafe void AssignSdp3String(std.ga* allocator, ufw.SDP3String* target, ufw.SDP3String* value)
    {
        // memory and target hold the same address, so both arguments of the two-argument delete
        // below name the same block.
        void* memory = (void*)target;
        bool assigned = false;
        try
        {
            // A null target is skipped without error; otherwise a copy of value is constructed in
            // place at target.
            if (target != null)
            {
                ConstructSdp3StringCopy(target, value);
            }
            assigned = true;
        }
        finally
        {
            if (!assigned)
            {
                // This runs only if ConstructSdp3StringCopy throws, and the exception continues
                // after delete is called.
                delete((void*)target, memory);
            }
        }
    }

    internal static unsafe std.gg._Node* GetListConstIteratorNode(std.fq.const_iterator* iterator)
    {
        // The position word at offset 4 is the current node address.
        return (std.gg._Node*)*(int*)((byte*)iterator + 4);
    }

    internal static unsafe sbyte* GetGiColorPointer(std.gi._Node* node)
    {
        // Returns the address of the byte at offset 45 of the node.
        return (sbyte*)((byte*)node + 45);
    }

    internal static unsafe std.gi._Node** GetGiRightLink(std.gi._Node* node)
    {
        return (std.gi._Node**)((byte*)node + 4);
    }

    internal static unsafe std.gi._Node** GetGiParentLink(std.gi._Node* node)
    {
        // Returns the address of the pointer field at byte offset 8 of the node.
        return (std.gi._Node**)((byte*)node + 8);
    }

    internal static unsafe void DestroyFxValue(std.fx* value)
    {
        DestructWideString((ArrayBuffer*)value);
    }

    internal static unsafe string ConvertCharPointerToString(char* source)
    {
        string text;
        // A null pointer yields a null string rather than an empty one. Otherwise the string is
        // read up to the first null char.
        if (source == null)
        {
            text = null;
        }
        else
        {
            text = new string(source);
        }
        return text;
    }

    internal static unsafe void ReleaseFaultCodeModel(ecu.usr.FaultCodeModel* model)
    {
    }

    internal static unsafe void DisposeFaultCodeModel(ecu.usr.FaultCodeModel* model)
    {
    }

    internal static unsafe string ToManagedStringAe(ArrayBuffer* source)
    {
        uint length = GetWideStringLength(source);
        char* text = GetWideStringChars(source);
        // The string is built from an explicit length, so embedded null chars are kept. Lengths
        // above int.MaxValue are rejected before the cast to int.
        if (length > 2147483647u)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        return new string(text, 0, (int)length);
    }

    internal static unsafe Ixrano.Sdp.NavigationFramework.INavigation MarshalNavigation(nfw.INavigation** navigation)
    {
        // Same steps as MarshalMeasurement, using the navigation framework factory and target type
        // INavigation.
        IntPtr pointer = new IntPtr(*(int*)navigation);
        return new Ixrano.Sdp.Factory<Ixrano.Sdp.NavigationFramework.INavigationFrameworkFactory>().op_MemberSelection().Marshal<Ixrano.Sdp.NavigationFramework.INavigation>(pointer);
    }

    internal static unsafe Ixrano.Sdp.NavigationFramework.INavigator MarshalNavigator(nfw.INavigator** navigator)
    {
        // Same steps as MarshalNavigation, marshalling to INavigator instead.
        IntPtr pointer = new IntPtr(*(int*)navigator);
        return new Ixrano.Sdp.Factory<Ixrano.Sdp.NavigationFramework.INavigationFrameworkFactory>().op_MemberSelection().Marshal<Ixrano.Sdp.NavigationFramework.INavigator>(pointer);
    }

    [DebuggerStepThrough]
    internal static unsafe void ReleaseModelHandle(gs* holder)
    {
        // Same release steps as ReleaseGcHandle: rebuild, free, then zero the slot.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// The position comes from offset 20 of the container and the owner from its first word.
    /// </summary>
    internal static unsafe BagKey* GetFirstBsIterator(BagBase* container, BagKey* result)
    {
        *(int*)((byte*)result + 4) = *(int*)((byte*)container + 20);
        *(int*)result = *(int*)container;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BsIteratorNotEquals(BagKey* left, BagKey* right)
    {
        // Same owner-then-position check as the other iterator comparisons.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GpIteratorNotEquals(std.gp.gq* left, std.gp.gq* right)
    {
        // Same owner-then-position check as the other iterator comparisons.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
    }

    internal static unsafe void FreeGyStorage(std.gy* container)
    {
        delete((void*)*(int*)container);
    }

    internal static unsafe std.gy* CreateGyAuxContainer(std.gy* container, std.gt* allocator)
    {
        // Same proxy pattern as CreateAuxContainerHolder, applied to this container type.
        void* memory = @new(4u);
        std._Aux_cont* proxy = (std._Aux_cont*)memory;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)proxy, memory);
            }
        }
        *(int*)container = (int)proxy;
        return container;
    }

    internal static unsafe void FreeGzNode(std.ha* allocator, std.gz._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void InsertGpRange(std.gp* container, std.gp.gq position, std.gp.gq first, std.gp.gq last)
    {
        // The default tag carries no data; only its type reaches InsertGpRangeForward.
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        InsertGpRangeForward(container, position, first, last, tag);
    }

    internal static unsafe ufw.IReceiver* CreateFaultCodeReceiver(ecu.usr.FaultCodePresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper wrapper)
    {
        // 52 bytes, four more than the search DTC models, are allocated for
        // ConstructFaultCodeModel to build the model in place.
        ecu.usr.FaultCodeModel* memory = (ecu.usr.FaultCodeModel*)@new(52u);
        bool constructed = false;
        ecu.usr.FaultCodeModel* model;
        try
        {
            model = memory != null ? ConstructFaultCodeModel(memory, (ufw.IPresenter*)presenter, wrapper) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory);
            }
        }
        return (ufw.IReceiver*)model;
    }

    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateFaultCodeModelWrapper(ecu.usr.FaultCodePresenter* presenter)
    {
        // The constructor argument, true here and false in CreateStaticFaultCodeModelWrapper, is
        // the only difference between the two fault code wrappers.
        return new Ixrano.Sdp.ECU.User.FaultCodeModelWrapper(true);
    }

    internal static unsafe ufw.IReceiver* CreateStaticFaultCodeReceiver(ecu.usr.StaticFaultCodePresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper wrapper)
    {
        // Same steps as CreateFaultCodeReceiver; only the presenter type differs, and both build a
        // FaultCodeModel.
        ecu.usr.FaultCodeModel* memory = (ecu.usr.FaultCodeModel*)@new(52u);
        bool constructed = false;
        ecu.usr.FaultCodeModel* model;
        try
        {
            model = memory != null ? ConstructFaultCodeModel(memory, (ufw.IPresenter*)presenter, wrapper) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory);
            }
        }
        return (ufw.IReceiver*)model;
    }

    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateStaticFaultCodeModelWrapper(ecu.usr.StaticFaultCodePresenter* presenter)
    {
        return new Ixrano.Sdp.ECU.User.FaultCodeModelWrapper(false);
    }

    [DebuggerStepThrough]
    internal static unsafe void ReleaseWrapperHandle(EcuDescModelWrapperRoot* holder)
    {
        // Same release steps as ReleaseGcHandle: rebuild, free, then zero the slot.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe Ixrano.Sdp.ECU.User.ECUDescModelWrapper GetEcuDescModelWrapper(EcuDescModelWrapperRoot* holder)
    {
        // The handle stays allocated. After ReleaseWrapperHandle has zeroed the slot, rebuilding a
        // handle from zero throws InvalidOperationException, and the cast throws if Target is of
        // another type.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        return (Ixrano.Sdp.ECU.User.ECUDescModelWrapper)handle.Target;
    }

    internal static unsafe void FreeIhStorage(std.ih* container)
    {
        delete((void*)*(int*)container);
    }

    internal static unsafe void FreeIiStorage(std.ii* container)
    {
        delete((void*)*(int*)container);
    }

    internal static unsafe void FreeIqStorage(std.iq* container)
    {
        delete((void*)*(int*)container);
    }

    internal static unsafe void FreeIrStorage(std.ir* container)
    {
        delete((void*)*(int*)container);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringsEqual(std.cm* comparer, MemoryBlock* left, MemoryBlock* right)
    {
        // Equality is decided by AreStringsEqual on the two blocks.
        return AreStringsEqual(left, right);
    }

    internal static unsafe void ClearHjContents(std.hj* list)
    {
        // gpo runs before the offset-20 pointer goes to delete. That word is then zeroed, so a
        // second call passes null to delete rather than the same address again.
        gpo(list);
        delete((void*)*(int*)((byte*)list + 20));
        *(int*)((byte*)list + 20) = 0;
    }

    internal static unsafe std.ih* CreateIhAuxContainer(std.ih* container, NativeCopier* allocator)
    {
        // Same proxy pattern as CreateAuxContainerHolder, applied to this container type.
        void* memory = @new(4u);
        std._Aux_cont* proxy = (std._Aux_cont*)memory;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)proxy, memory);
            }
        }
        *(int*)container = (int)proxy;
        return container;
    }

    internal static unsafe sbyte* GetIvNodeIsNilPointer(std.iv._Node* node)
    {
        // For this node layout the byte tested as a flag sits at offset 69.
        return (sbyte*)((byte*)node + 69);
    }

    internal static unsafe std.iv._Node** GetIvNodeLeftLink(std.iv._Node* node)
    {
        return (std.iv._Node**)node;
    }

    internal static unsafe std.iv._Node** GetIvNodeParentLink(std.iv._Node* node)
    {
        return (std.iv._Node**)((byte*)node + 8);
    }

    internal static unsafe std.iv._Node** GetHpListHeadNodeSlot(std.hp* container)
    {
        // Adding 4 to the node address stored at offset 24 of the container gives that node's
        // offset-4 field.
        return (std.iv._Node**)(*(int*)((byte*)container + 24) + 4);
    }

    internal static unsafe void ClearHmContents(NativeRecord* list)
    {
        // Same order as ClearHjContents: gpy runs first, then the offset-20 pointer goes to delete
        // and that word is set to zero.
        gpy(list);
        delete((void*)*(int*)((byte*)list + 20));
        *(int*)((byte*)list + 20) = 0;
    }

    internal static unsafe std.iq* CreateIqAuxContainer(std.iq* container, NativeReplacer* allocator)
    {
        // Same proxy pattern as CreateAuxContainerHolder: a 4-byte back-pointer, linked into the
        // container's first word.
        void* memory = @new(4u);
        std._Aux_cont* proxy = (std._Aux_cont*)memory;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)proxy, memory);
            }
        }
        *(int*)container = (int)proxy;
        return container;
    }
}
