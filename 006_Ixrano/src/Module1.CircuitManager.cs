/*
 * Provides low-level helpers over raw native memory for one circuit-manager object and the
 * node-based containers it uses. Pointers stored in that memory are read and written as 4-byte
 * ints at fixed byte offsets. Most methods are small accessors that turn an object pointer into
 * the address of an embedded member, or into a pointer stored inside it. The rest free nodes,
 * compare iterators, clear trees recursively, and fill or move arrays of part pointers.
 * GetCircuitManager creates a single CircuitMgr on first request and keeps it in the shared static
 * circuitManager field; its members are then reached through the Get* accessors by offset.
 * Allocation pairs Module1.@new with Module1.delete throughout.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// Reinterprets the buffer pointer as a ListId pointer. No bytes are copied or converted, so
	/// both views share the same memory.
	/// </summary>
	internal unsafe static Standard.ListId* AsNativeString(Standard.NativeStringBuffer* _Val)
	{
		return (Standard.ListId*)_Val;
	}

	/// <summary>
	/// Calls esc on the vector first, then frees the block whose pointer sits at offset 20. That
	/// word is then zeroed, so the vector no longer holds the freed address.
	/// </summary>
	internal unsafe static void ReleaseVector(Standard.NativeVector* vector)
	{
		Module1.esc(vector);
		Module1.delete((void*)(*(int*)((byte*)vector + 20)));
		*(int*)((byte*)vector + 20) = 0;
	}

	internal unsafe static Standard.NativeVectorHandle* AllocateVectorHandle(Standard.NativeVectorHandle* handle, Standard.NativeAllocator* _Al)
	{
		void* memory = Module1.@new(4U);
		Standard._Aux_cont* proxy;
		Standard._Aux_cont* allocated = (Standard._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)handle;
				proxy = (Standard._Aux_cont*)memory;
				constructed = true;
			}
			else
			{
				proxy = null;
				constructed = true;
			}
		}
		finally
		{
			// Reached with constructed still false only if a step inside the try threw; the raw
			// block is then released before the exception continues.
			if (!constructed)
			{
				Module1.delete((void*)allocated, memory);
			}
		}
		*(int*)handle = (int)proxy;
		return handle;
	}

	/// <summary>
	/// Compares two map iterators by the node word at offset 4. It first checks that the left
	/// iterator has a nonzero container word at offset 0 and that both iterators hold the same
	/// container word; if not, it calls _invalid_parameter_noinfo. Example: two iterators on
	/// container X that both point at node A give true; left at A and right at B give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MapIteratorEquals(Standard.NativeMap.const_iterator* _Left, Standard.NativeMap.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Returns the node pointer stored at offset 4 of the iterator, the same word the equality
	/// helpers compare.
	/// </summary>
	internal unsafe static Standard.xc._Node* MapIteratorNode(Standard.NativeMap.const_iterator* iterator)
	{
		return (Standard.xc._Node*)(*(int*)((byte*)iterator + 4));
	}

	/// <summary>
	/// Returns the address 68 bytes into the node. ClearMapTree tests the byte just after it, at
	/// offset 69, to decide when to stop.
	/// </summary>
	internal unsafe static sbyte* MapNodeValueAddress(Standard.xc._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 68);
	}

	/// <summary>
	/// The link returned here is the word at offset 4 of the node.
	/// </summary>
	internal unsafe static Standard.xc._Node** MapNodeRightLink(Standard.xc._Node* _Pnode)
	{
		return (Standard.xc._Node**)((byte*)_Pnode + 4);
	}

	/// <summary>
	/// Reads the pointer stored at offset 24 of the map and returns the address 8 bytes into the
	/// node it points to. The caller gets a slot it can read or overwrite in place.
	/// </summary>
	internal unsafe static Standard.xc._Node** MapRootLink(Standard.NativeMap* map)
	{
		return (Standard.xc._Node**)(*(int*)((byte*)map + 24) + 8);
	}

	/// <summary>
	/// The allocator and count arguments are ignored; the node is released with a single delete.
	/// </summary>
	internal unsafe static void FreeMapNode(Standard.NativeMapAllocator* allocator, Standard.xc._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Like FreeMapNode: allocator and count are ignored and one delete frees the node.
	/// </summary>
	internal unsafe static void FreeSetNode(Standard.NativeSetAllocator* allocator, Standard.xd._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Advances through MapIteratorAdvanceNextCore and returns the same iterator pointer, so calls
	/// can be chained.
	/// </summary>
	internal unsafe static Standard.NativeMap.const_iterator* MapIteratorAdvanceNext(Standard.NativeMap.const_iterator* iterator)
	{
		Module1.MapIteratorAdvanceNextCore(iterator);
		return iterator;
	}

	/// <summary>
	/// Steps back through MapIteratorAdvancePrevCore and returns the same iterator pointer.
	/// </summary>
	internal unsafe static Standard.NativeMap.const_iterator* MapIteratorAdvancePrev(Standard.NativeMap.const_iterator* iterator)
	{
		Module1.MapIteratorAdvancePrevCore(iterator);
		return iterator;
	}

	/// <summary>
	/// Frees every node reached from _Rootnode until it meets a node whose byte at offset 69 is
	/// nonzero; that terminating node is not freed. Each pass recurses into the subtree whose
	/// pointer is at offset 8, then moves iteratively to the pointer at offset 0. As a result,
	/// recursion depth grows only along offset-8 links.
	/// </summary>
	internal unsafe static void ClearMapTree(Standard.NativeMap* map, Standard.xc._Node* _Rootnode)
	{
		Standard.xc._Node* node = _Rootnode;
		while (*(sbyte*)((byte*)node + 69) == 0)
		{
			Module1.ClearMapTree(map, (Standard.xc._Node*)(*(int*)((byte*)node + 8)));
			// The next node is read before _Rootnode is deleted, because the node's memory cannot
			// be read after delete.
			node = (Standard.xc._Node*)(*(int*)node);
			// The string buffer embedded at offset 12 is destroyed while the node memory is still
			// live, before the node itself is freed.
			Standard.NativeStringBuffer* value = (Standard.NativeStringBuffer*)((byte*)_Rootnode + 12);
			Module1.DestroyStringBuffer(value);
			Module1.delete((void*)_Rootnode);
			_Rootnode = node;
		}
	}

	/// <summary>
	/// Destroys only the string buffer at offset 12. The node memory stays allocated and must be
	/// freed separately, for example through FreeMapNode.
	/// </summary>
	internal unsafe static void DestroyMapNodeValue(Standard.NativeMapAllocator* allocator, Standard.xc._Node* _Ptr)
	{
		Standard.NativeStringBuffer* value = (Standard.NativeStringBuffer*)((byte*)_Ptr + 12);
		Module1.DestroyStringBuffer(value);
	}

	/// <summary>
	/// Passes a default forward_iterator_tag so the call reaches the MoveVectorRangeCore form that
	/// takes that tag. The three iterators are passed by value.
	/// </summary>
	internal unsafe static void MoveVectorRange(Standard.NativeVector* vector, Standard.NativeVector.NativeVectorIterator _Where, Standard.NativeVector.NativeVectorIterator _First, Standard.NativeVector.NativeVectorIterator _Last)
	{
		Standard.forward_iterator_tag tag = default(Standard.forward_iterator_tag);
		Module1.MoveVectorRangeCore(vector, _Where, _First, _Last, tag);
	}

	/// <summary>
	/// Copy-constructs *_Val into the slot at _Ptr; a null _Ptr makes this a no-op. If
	/// CopyConstructGenericData throws, the finally block hands the slot to the two-argument delete
	/// before the exception leaves.
	/// </summary>
	internal unsafe static void ConstructGenericData(Standard.NativeAllocator* allocator, Controls2.GenericDataType* _Ptr, Controls2.GenericDataType* _Val)
	{
		Controls2.GenericDataType* target = _Ptr;
		void* place = (void*)_Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
			}
			else
			{
				Module1.CopyConstructGenericData(_Ptr, _Val);
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, place);
			}
		}
	}

	internal unsafe static Circuit2.CircuitEntities.CircuitMgr* GetCircuitManager()
	{
		if (Module1.circuitManager == null)
		{
			Circuit2.CircuitEntities.CircuitMgr* memory = (Circuit2.CircuitEntities.CircuitMgr*)Module1.@new(248U);
			bool constructed = false;
			Circuit2.CircuitEntities.CircuitMgr* manager;
			try
			{
				if (memory != null)
				{
					manager = Module1.ConstructCircuitMgr(memory);
					constructed = true;
				}
				else
				{
					manager = null;
					constructed = true;
				}
			}
			finally
			{
				// If ConstructCircuitMgr throws, the raw 248-byte block is freed here and
				// circuitManager keeps its previous null value.
				if (!constructed)
				{
					Module1.delete((void*)memory);
				}
			}
			Module1.circuitManager = manager;
		}
		return Module1.circuitManager;
	}

	/// <summary>
	/// Runs etx, ety, eua and eub on the same manager, in that fixed order.
	/// </summary>
	internal unsafe static void InitializeCircuitManager(Circuit2.CircuitEntities.CircuitMgr* manager)
	{
		Module1.etx(manager);
		Module1.ety(manager);
		Module1.eua(manager);
		Module1.eub(manager);
	}

	internal unsafe static void ResetCircuitManager(Circuit2.CircuitEntities.CircuitMgr* manager)
	{
	}

	/// <summary>
	/// Each DestroyListNode variant treats its node pointer as a ListId and destroys it through
	/// DestroyListId. This relies on each node type starting with a ListId.
	/// </summary>
	internal unsafe static void DestroyListNodeA(Standard.NativeListNodeA* node)
	{
		Module1.DestroyListId((Standard.ListId*)node);
	}

	internal unsafe static void DestroyListNodeB(Standard.NativeListNodeB* node)
	{
		Module1.DestroyListId((Standard.ListId*)node);
	}

	internal unsafe static void DestroyListNodeC(Standard.NativeListNodeC* node)
	{
		Module1.DestroyListId((Standard.ListId*)node);
	}

	internal unsafe static void DestroyListNodeD(Standard.NativeListNodeD* node)
	{
		Module1.DestroyListId((Standard.ListId*)node);
	}

	internal unsafe static void DestroyListNodeE(Standard.NativeListNodeE* node)
	{
		Module1.DestroyListId((Standard.ListId*)node);
	}

	/// <summary>
	/// This accessor and the three tree and hash accessors that follow return addresses of members
	/// embedded in the manager, at offsets 80, 140, 204 and 16. Nothing is dereferenced, so each
	/// result stays valid exactly as long as the manager.
	/// </summary>
	internal unsafe static Standard.NativeRegistry* GetCircuitRegistry(Circuit2.CircuitEntities.CircuitMgr* manager)
	{
		return (Standard.NativeRegistry*)((byte*)manager + 80);
	}

	/// <summary>
	/// Delegates to FindComponentByName and reinterprets its result as an IComponent pointer
	/// without any conversion.
	/// </summary>
	internal unsafe static Circuit2.IComponent* FindCircuitComponent(Circuit2.CircuitEntities.CircuitMgr* manager, Standard.ListId* componentName)
	{
		return (Circuit2.IComponent*)Module1.FindComponentByName(manager, componentName);
	}

	internal unsafe static Standard.NativeTreeHeader* GetCircuitTreeHeader(Circuit2.CircuitEntities.CircuitMgr* manager)
	{
		return (Standard.NativeTreeHeader*)((byte*)manager + 140);
	}

	internal unsafe static Standard.NativeTreeRoot* GetCircuitTreeRoot(Circuit2.CircuitEntities.CircuitMgr* manager)
	{
		return (Standard.NativeTreeRoot*)((byte*)manager + 204);
	}

	internal unsafe static Standard.NativeHashHeader* GetCircuitHashHeader(Circuit2.CircuitEntities.CircuitMgr* manager)
	{
		return (Standard.NativeHashHeader*)((byte*)manager + 16);
	}

	/// <summary>
	/// Reads the flag byte at offset 236, which SetProdSpecPresent writes. Any nonzero byte reads
	/// back as true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsProdSpecPresent(Circuit2.CircuitEntities.CircuitMgr* manager)
	{
		return *(byte*)((byte*)manager + 236) != 0;
	}

	internal unsafe static void SetProdSpecPresent(Circuit2.CircuitEntities.CircuitMgr* manager, [MarshalAs(UnmanagedType.U1)] bool prodSpecPresent)
	{
		*(bool*)((byte*)manager + 236) = prodSpecPresent;
	}

	/// <summary>
	/// Rebuilds a GCHandle from the 4-byte value stored in the handle and frees it. The stored
	/// value is then zeroed, so the handle no longer names the freed GCHandle.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeHandle(NativeHandle* handle)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		((GCHandle)value).Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Replaces the target of the GCHandle whose value is stored in the handle with the given
	/// mutex. The handle must already hold an allocated GCHandle, because nothing here allocates
	/// one.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static NativeHandle* SetHandleTarget(NativeHandle* handle, Mutex mutex)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Target = mutex;
		return handle;
	}

	/// <summary>
	/// Forwards to InsertHashEntryCore, which fills result, and returns result so the call can be
	/// used as an expression.
	/// </summary>
	internal unsafe static Standard.NativeHashResult* InsertHashEntry(Standard.NativeHashTable* hashTable, Standard.NativeHashResult* result, Standard.ListId* _Keyval)
	{
		Module1.InsertHashEntryCore(hashTable, result, _Keyval);
		return result;
	}

	/// <summary>
	/// Uses the same container check as MapIteratorEquals but returns the negation. It gives true
	/// when the node words at offset 4 differ, for example nodes A and B on one container.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HashIteratorNotEquals(Standard.NativeHashTable.const_iterator* _Left, Standard.NativeHashTable.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) == 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Same check and negated node comparison as HashIteratorNotEquals, applied to multimap
	/// iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MultiMapIteratorNotEquals(Standard.NativeMultiMap.const_iterator* _Left, Standard.NativeMultiMap.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) == 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Equality form: after the container check, gives true only when both offset-4 node words
	/// match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MultiSetIteratorEquals(Standard.NativeMultiSet.const_iterator* _Left, Standard.NativeMultiSet.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Equality form for list iterators; the container words at offset 0 must be nonzero and equal
	/// before the nodes are compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ListIteratorEquals(Standard.NativeList.const_iterator* _Left, Standard.NativeList.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Negated form of ListIteratorEquals, with the same container check.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ListIteratorNotEquals(Standard.NativeList.const_iterator* _Left, Standard.NativeList.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) == 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Negated form for deque iterators: true when the offset-4 node words differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DequeIteratorNotEquals(Standard.NativeDeque.const_iterator* _Left, Standard.NativeDeque.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) == 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Zeroes the first two 4-byte words of the header and returns it for chaining.
	/// </summary>
	internal unsafe static Standard.NativeSet.NativeSetHeader* ResetSetHeader(Standard.NativeSet.NativeSetHeader* header)
	{
		*(int*)header = 0;
		*(int*)((byte*)header + 4) = 0;
		return header;
	}

	/// <summary>
	/// Each FreeOwner variant and FreeAllocHolder frees the block whose pointer is stored in the
	/// owner's first word. That word is not cleared, so the owner still holds the old address
	/// afterward.
	/// </summary>
	internal unsafe static void FreeOwnerO(Standard.NativeOwnerO* owner)
	{
		Module1.delete((void*)(*(int*)owner));
	}

	internal unsafe static void FreeOwnerP(Standard.NativeOwnerP* owner)
	{
		Module1.delete((void*)(*(int*)owner));
	}

	internal unsafe static void FreeAllocHolder(Standard.NativeAllocHolder* holder)
	{
		Module1.delete((void*)(*(int*)holder));
	}

	internal unsafe static void FreeOwnerZ(Standard.NativeOwnerZ* owner)
	{
		Module1.delete((void*)(*(int*)owner));
	}

	internal unsafe static void FreeOwnerA(Standard.NativeOwnerA* owner)
	{
		Module1.delete((void*)(*(int*)owner));
	}

	internal unsafe static void FreeOwnerB(Standard.NativeOwnerB* owner)
	{
		Module1.delete((void*)(*(int*)owner));
	}

	internal unsafe static void FreeOwnerC(Standard.NativeOwnerC* owner)
	{
		Module1.delete((void*)(*(int*)owner));
	}

	/// <summary>
	/// For zd nodes, offset 45 is the stop flag tested by ClearMultiMapTree, offset 44 is the byte
	/// returned by NodeDParentAddress, and offsets 0, 4 and 8 hold the three links.
	/// </summary>
	internal unsafe static sbyte* NodeDValueAddress(Standard.zd._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 45);
	}

	internal unsafe static Standard.zd._Node** NodeDLeftLink(Standard.zd._Node* _Pnode)
	{
		return (Standard.zd._Node**)_Pnode;
	}

	internal unsafe static Standard.zd._Node** NodeDRightLink(Standard.zd._Node* _Pnode)
	{
		return (Standard.zd._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Same release order as ClearMapTree: recurse through offset 8, loop through offset 0, stop at
	/// a nonzero byte at offset 45. The ListId at offset 12 of each freed node is destroyed through
	/// DestroyListId first.
	/// </summary>
	internal unsafe static void ClearMultiMapTree(Standard.NativeMultiMap* multiMap, Standard.zd._Node* _Rootnode)
	{
		Standard.zd._Node* node = _Rootnode;
		while (*(sbyte*)((byte*)node + 45) == 0)
		{
			Module1.ClearMultiMapTree(multiMap, (Standard.zd._Node*)(*(int*)((byte*)node + 8)));
			node = (Standard.zd._Node*)(*(int*)node);
			Standard.NativeListNodeA* value = (Standard.NativeListNodeA*)((byte*)_Rootnode + 12);
			Module1.DestroyListId((Standard.ListId*)value);
			Module1.delete((void*)_Rootnode);
			_Rootnode = node;
		}
	}

	/// <summary>
	/// Like MapRootLink, but returns the slot 4 bytes into the node whose pointer is stored at
	/// offset 24.
	/// </summary>
	internal unsafe static Standard.zd._Node** MultiMapRootLink(Standard.NativeMultiMap* multiMap)
	{
		return (Standard.zd._Node**)(*(int*)((byte*)multiMap + 24) + 4);
	}

	internal unsafe static sbyte* NodeEValueAddress(Standard.ze._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 45);
	}

	internal unsafe static Standard.ze._Node** NodeELeftLink(Standard.ze._Node* _Pnode)
	{
		return (Standard.ze._Node**)_Pnode;
	}

	internal unsafe static Standard.ze._Node** NodeERightLink(Standard.ze._Node* _Pnode)
	{
		return (Standard.ze._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Same post-order release for ze nodes, destroying the ListId at offset 12 of each node before
	/// deleting it.
	/// </summary>
	internal unsafe static void ClearMultiSetTree(Standard.NativeMultiSet* multiSet, Standard.ze._Node* _Rootnode)
	{
		Standard.ze._Node* node = _Rootnode;
		while (*(sbyte*)((byte*)node + 45) == 0)
		{
			Module1.ClearMultiSetTree(multiSet, (Standard.ze._Node*)(*(int*)((byte*)node + 8)));
			node = (Standard.ze._Node*)(*(int*)node);
			Standard.NativeListNodeE* value = (Standard.NativeListNodeE*)((byte*)_Rootnode + 12);
			Module1.DestroyListId((Standard.ListId*)value);
			Module1.delete((void*)_Rootnode);
			_Rootnode = node;
		}
	}

	/// <summary>
	/// Returns the slot 4 bytes into the node whose pointer is stored at offset 24 of the multiset.
	/// </summary>
	internal unsafe static Standard.ze._Node** MultiSetRootLink(Standard.NativeMultiSet* multiSet)
	{
		return (Standard.ze._Node**)(*(int*)((byte*)multiSet + 24) + 4);
	}

	internal unsafe static Standard.NativeAllocHolder* AllocateHolder(Standard.NativeAllocHolder* holder, Standard.NativeAllocatorQ* _Al)
	{
		void* memory = Module1.@new(4U);
		Standard._Aux_cont* proxy;
		Standard._Aux_cont* allocated = (Standard._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)holder;
				proxy = (Standard._Aux_cont*)memory;
				constructed = true;
			}
			else
			{
				proxy = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)allocated, memory);
			}
		}
		*(int*)holder = (int)proxy;
		return holder;
	}

	/// <summary>
	/// The disposer and count arguments are unused; the node is freed with one delete.
	/// </summary>
	internal unsafe static void FreeNodeSL(Standard.NativeDisposerI* disposer, Standard.sl._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// For zf nodes, offsets 44 and 45 are single bytes, and ClearHashTree uses the one at 45 as
	/// its stop flag.
	/// </summary>
	internal unsafe static sbyte* NodeFLeftAddress(Standard.zf._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 44);
	}

	internal unsafe static sbyte* NodeFRightAddress(Standard.zf._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 45);
	}

	internal unsafe static Standard.zf._Node** NodeFLeftLink(Standard.zf._Node* _Pnode)
	{
		return (Standard.zf._Node**)_Pnode;
	}

	internal unsafe static Standard.zf._Node** NodeFRightLink(Standard.zf._Node* _Pnode)
	{
		return (Standard.zf._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static Standard.zf._Node** NodeFParentLink(Standard.zf._Node* _Pnode)
	{
		return (Standard.zf._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Clears zf nodes in the same way: it recurses through the pointer at offset 8, loops through
	/// offset 0, and destroys the value at offset 12 as a ListId before each delete.
	/// </summary>
	internal unsafe static void ClearHashTree(Standard.NativeHashTable* hashTable, Standard.zf._Node* _Rootnode)
	{
		Standard.zf._Node* node = _Rootnode;
		while (*(sbyte*)((byte*)node + 45) == 0)
		{
			Module1.ClearHashTree(hashTable, (Standard.zf._Node*)(*(int*)((byte*)node + 8)));
			node = (Standard.zf._Node*)(*(int*)node);
			Standard.ym* value = (Standard.ym*)((byte*)_Rootnode + 12);
			Module1.DestroyListId((Standard.ListId*)value);
			Module1.delete((void*)_Rootnode);
			_Rootnode = node;
		}
	}

	/// <summary>
	/// Returns the slot 4 bytes into the node whose pointer is stored at offset 24 of the hash
	/// table.
	/// </summary>
	internal unsafe static Standard.zf._Node** HashRootLink(Standard.NativeHashTable* hashTable)
	{
		return (Standard.zf._Node**)(*(int*)((byte*)hashTable + 24) + 4);
	}

	internal unsafe static void FreeNodeF(Standard.NativeDisposerJ* disposer, Standard.zf._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Destroys only the value at offset 12; FreeNodeF releases the node memory afterward.
	/// </summary>
	internal unsafe static void DestroyNodeFValue(Standard.NativeDisposerJ* disposer, Standard.zf._Node* _Ptr)
	{
		Standard.ym* value = (Standard.ym*)((byte*)_Ptr + 12);
		Module1.DestroyListId((Standard.ListId*)value);
	}

	internal unsafe static sbyte* NodeGValueAddress(Standard.zg._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 45);
	}

	internal unsafe static Standard.zg._Node** NodeGLeftLink(Standard.zg._Node* _Pnode)
	{
		return (Standard.zg._Node**)_Pnode;
	}

	internal unsafe static Standard.zg._Node** NodeGRightLink(Standard.zg._Node* _Pnode)
	{
		return (Standard.zg._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Clears zg nodes with the same offsets as ClearMultiMapTree: stop byte at 45, recursion
	/// through 8, loop through 0, value at 12.
	/// </summary>
	internal unsafe static void ClearListTree(Standard.NativeList* list, Standard.zg._Node* _Rootnode)
	{
		Standard.zg._Node* node = _Rootnode;
		while (*(sbyte*)((byte*)node + 45) == 0)
		{
			Module1.ClearListTree(list, (Standard.zg._Node*)(*(int*)((byte*)node + 8)));
			node = (Standard.zg._Node*)(*(int*)node);
			Standard.NativeListNodeB* value = (Standard.NativeListNodeB*)((byte*)_Rootnode + 12);
			Module1.DestroyListId((Standard.ListId*)value);
			Module1.delete((void*)_Rootnode);
			_Rootnode = node;
		}
	}

	/// <summary>
	/// Returns the slot 4 bytes into the node stored at offset 24 of the list.
	/// </summary>
	internal unsafe static Standard.zg._Node** ListRootLink(Standard.NativeList* list)
	{
		return (Standard.zg._Node**)(*(int*)((byte*)list + 24) + 4);
	}

	internal unsafe static sbyte* NodeHValueAddress(Standard.zh._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 45);
	}

	internal unsafe static Standard.zh._Node** NodeHLeftLink(Standard.zh._Node* _Pnode)
	{
		return (Standard.zh._Node**)_Pnode;
	}

	internal unsafe static Standard.zh._Node** NodeHRightLink(Standard.zh._Node* _Pnode)
	{
		return (Standard.zh._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Clears zh nodes in the same post-order pattern, destroying each node's value at offset 12
	/// before deleting the node.
	/// </summary>
	internal unsafe static void ClearDequeTree(Standard.NativeDeque* deque, Standard.zh._Node* _Rootnode)
	{
		Standard.zh._Node* node = _Rootnode;
		while (*(sbyte*)((byte*)node + 45) == 0)
		{
			Module1.ClearDequeTree(deque, (Standard.zh._Node*)(*(int*)((byte*)node + 8)));
			node = (Standard.zh._Node*)(*(int*)node);
			Standard.NativeListNodeD* value = (Standard.NativeListNodeD*)((byte*)_Rootnode + 12);
			Module1.DestroyListId((Standard.ListId*)value);
			Module1.delete((void*)_Rootnode);
			_Rootnode = node;
		}
	}

	internal unsafe static Standard.zh._Node** DequeRootLink(Standard.NativeDeque* deque)
	{
		return (Standard.zh._Node**)(*(int*)((byte*)deque + 24) + 4);
	}

	/// <summary>
	/// Equality form for multimap iterators, with the same container check as the other
	/// comparisons.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MultiMapIteratorEquals(Standard.NativeMultiMap.const_iterator* _Left, Standard.NativeMultiMap.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Equality form for deque iterators; the counterpart of DequeIteratorNotEquals.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DequeIteratorEquals(Standard.NativeDeque.const_iterator* _Left, Standard.NativeDeque.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Equality form for tree-set iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TreeSetIteratorEquals(Standard.NativeTreeSet.const_iterator* _Left, Standard.NativeTreeSet.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) != 0;
	}

	internal unsafe static sbyte* NodeDParentAddress(Standard.zd._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 44);
	}

	internal unsafe static Standard.zd._Node** NodeDParentLink(Standard.zd._Node* _Pnode)
	{
		return (Standard.zd._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static void FreeNodeD(Standard.NativeDisposerL* disposer, Standard.zd._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Destroys the ListId value at offset 12 but keeps the node allocated; FreeNodeD frees it.
	/// </summary>
	internal unsafe static void DestroyNodeDValue(Standard.NativeDisposerL* disposer, Standard.zd._Node* _Ptr)
	{
		Standard.NativeListNodeA* value = (Standard.NativeListNodeA*)((byte*)_Ptr + 12);
		Module1.DestroyListId((Standard.ListId*)value);
	}

	internal unsafe static sbyte* NodeEParentAddress(Standard.ze._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 44);
	}

	internal unsafe static Standard.ze._Node** NodeEParentLink(Standard.ze._Node* _Pnode)
	{
		return (Standard.ze._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static void FreeNodeE(Standard.NativeDisposerM* disposer, Standard.ze._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Destroys the value at offset 12 of a ze node; FreeNodeE frees the memory.
	/// </summary>
	internal unsafe static void DestroyNodeEValue(Standard.NativeDisposerM* disposer, Standard.ze._Node* _Ptr)
	{
		Standard.NativeListNodeE* value = (Standard.NativeListNodeE*)((byte*)_Ptr + 12);
		Module1.DestroyListId((Standard.ListId*)value);
	}

	internal unsafe static sbyte* NodeGParentAddress(Standard.zg._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 44);
	}

	internal unsafe static Standard.zg._Node** NodeGParentLink(Standard.zg._Node* _Pnode)
	{
		return (Standard.zg._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static void FreeNodeG(Standard.NativeDisposerN* disposer, Standard.zg._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Destroys the value at offset 12 of a zg node; the node memory is freed separately by
	/// FreeNodeG.
	/// </summary>
	internal unsafe static void DestroyNodeGValue(Standard.NativeDisposerN* disposer, Standard.zg._Node* _Ptr)
	{
		Standard.NativeListNodeB* value = (Standard.NativeListNodeB*)((byte*)_Ptr + 12);
		Module1.DestroyListId((Standard.ListId*)value);
	}

	internal unsafe static sbyte* NodeHParentAddress(Standard.zh._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 44);
	}

	internal unsafe static Standard.zh._Node** NodeHParentLink(Standard.zh._Node* _Pnode)
	{
		return (Standard.zh._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static void FreeNodeH(Standard.NativeDisposerO* disposer, Standard.zh._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Destroys the value at offset 12 of a zh node; FreeNodeH frees the memory.
	/// </summary>
	internal unsafe static void DestroyNodeHValue(Standard.NativeDisposerO* disposer, Standard.zh._Node* _Ptr)
	{
		Standard.NativeListNodeD* value = (Standard.NativeListNodeD*)((byte*)_Ptr + 12);
		Module1.DestroyListId((Standard.ListId*)value);
	}

	/// <summary>
	/// For zk nodes, the links are at offsets 0, 4 and 8, and ClearTreeSetNodes reads its stop flag
	/// at offset 45.
	/// </summary>
	internal unsafe static Standard.zk._Node** NodeKLeftLink(Standard.zk._Node* _Pnode)
	{
		return (Standard.zk._Node**)_Pnode;
	}

	internal unsafe static sbyte* NodeKRightAddress(Standard.zk._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 45);
	}

	internal unsafe static Standard.zk._Node** NodeKRightLink(Standard.zk._Node* _Pnode)
	{
		return (Standard.zk._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static Standard.zk._Node** NodeKParentLink(Standard.zk._Node* _Pnode)
	{
		return (Standard.zk._Node**)((byte*)_Pnode + 8);
	}

	internal unsafe static void FreeNodeP(Standard.NativeDisposerQ* disposer, Standard.zp._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	internal unsafe static void DisposeCircuitComponent(Circuit2.CircuitEntities.Component* component)
	{
	}

	internal unsafe static void DestroyOwnerY(Standard.NativeOwnerY* owner)
	{
		Module1.DestroyListId((Standard.ListId*)owner);
	}

	internal unsafe static void DestroyOwnerZZ(Standard.NativeOwnerZZ* owner)
	{
		Module1.DestroyListId((Standard.ListId*)owner);
	}

	/// <summary>
	/// Component accessors return addresses of members embedded at fixed offsets (12, 100, 128, 68,
	/// 156, 180, 44, 208, 268) without reading memory. They stay valid as long as the component
	/// does.
	/// </summary>
	internal unsafe static Standard.ListId* GetComponentName(Circuit2.CircuitEntities.Component* component)
	{
		return (Standard.ListId*)((byte*)component + 12);
	}

	internal unsafe static Standard.ListLink* GetComponentPinList(Circuit2.CircuitEntities.Component* component)
	{
		return (Standard.ListLink*)((byte*)component + 100);
	}

	internal unsafe static Standard.ListLink* GetComponentWireList(Circuit2.CircuitEntities.Component* component)
	{
		return (Standard.ListLink*)((byte*)component + 128);
	}

	internal unsafe static Standard.ListLink* GetComponentPropertyList(Circuit2.CircuitEntities.Component* component)
	{
		return (Standard.ListLink*)((byte*)component + 68);
	}

	internal unsafe static Standard.NativePartList* GetComponentPosition(Circuit2.CircuitEntities.Component* component)
	{
		return (Standard.NativePartList*)((byte*)component + 156);
	}

	internal unsafe static Standard.ListLink* GetComponentBounds(Circuit2.CircuitEntities.Component* component)
	{
		return (Standard.ListLink*)((byte*)component + 180);
	}

	internal unsafe static Standard.NativeLink* GetComponentTransform(Circuit2.CircuitEntities.Component* component)
	{
		return (Standard.NativeLink*)((byte*)component + 44);
	}

	internal unsafe static Standard.NativeBlock* GetComponentBlock(Circuit2.CircuitEntities.Component* component)
	{
		return (Standard.NativeBlock*)((byte*)component + 208);
	}

	/// <summary>
	/// Unlike the accessors above, this reads the pointer stored at offset 8 and returns it.
	/// </summary>
	internal unsafe static Circuit2.CircuitEntities.Symbol* GetComponentSymbol(Circuit2.CircuitEntities.Component* component)
	{
		return (Circuit2.CircuitEntities.Symbol*)(*(int*)((byte*)component + 8));
	}

	/// <summary>
	/// Reads and returns the pointer stored at offset 40 of the component.
	/// </summary>
	internal unsafe static Circuit2.IComponentGroup* GetComponentGroup(Circuit2.CircuitEntities.Component* component)
	{
		return (Circuit2.IComponentGroup*)(*(int*)((byte*)component + 40));
	}

	/// <summary>
	/// Returns false for every component; no field is read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsComponentLocked(Circuit2.CircuitEntities.Component* component)
	{
		return false;
	}

	internal unsafe static void DestroyOwnerAAA(Standard.NativeOwnerAAA* owner)
	{
		Module1.DestroyListId((Standard.ListId*)owner);
	}

	internal unsafe static void DestroyOwnerN(Standard.NativeOwnerN* owner)
	{
		Module1.DestroyListId((Standard.ListId*)owner);
	}

	internal unsafe static Standard.NativeRecord* GetComponentRecord(Circuit2.CircuitEntities.Component* component)
	{
		return (Standard.NativeRecord*)((byte*)component + 268);
	}

	/// <summary>
	/// Any nonzero byte at offset 300 counts as visible.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsComponentVisible(Circuit2.CircuitEntities.Component* component)
	{
		return *(byte*)((byte*)component + 300) != 0;
	}

	/// <summary>
	/// Returns true only when the 4-byte word at offset 24 of the set is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSetEmpty(Standard.NativeSet* set)
	{
		return (byte)((*(int*)((byte*)set + 24) == 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Equality form for tree-owner iterators, with the same container validation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TreeOwnerIteratorEquals(Standard.NativeTreeOwner.const_iterator* _Left, Standard.NativeTreeOwner.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)_Left);
		int hasContainer;
		if (container != 0U)
		{
			hasContainer = 1;
		}
		else
		{
			hasContainer = 0;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			Module1._invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)_Left + 4) == *(int*)((byte*)_Right + 4)) ? 1 : 0) != 0;
	}

	internal unsafe static void FreeOwnerAD(Standard.NativeOwnerAD* owner)
	{
		Module1.delete((void*)(*(int*)owner));
	}

	internal unsafe static void FreeOwnerAE(Standard.NativeOwnerAE* owner)
	{
		Module1.delete((void*)(*(int*)owner));
	}

	/// <summary>
	/// Writes the pointer found at *_Val into _Count consecutive 4-byte slots, then returns the
	/// address just past the last one. Example: _Count 3 fills three slots and returns _Ptr plus 12
	/// bytes. _Count 0 writes nothing and returns _Ptr.
	/// </summary>
	internal unsafe static Circuit2.CircuitEntities.Part** FillPartList(Standard.NativePartList* partList, Circuit2.CircuitEntities.Part** _Ptr, uint _Count, Circuit2.CircuitEntities.Part** _Val)
	{
		Circuit2.CircuitEntities.Part** current = _Ptr;
		uint remaining = _Count;
		if (_Count > 0U)
		{
			do
			{
				*(int*)current = *(int*)_Val;
				remaining -= 1U;
				current = (Circuit2.CircuitEntities.Part**)((byte*)current + 4);
			}
			while (remaining > 0U);
		}
		return (Circuit2.CircuitEntities.Part**)((byte*)_Ptr + (int)(_Count * 4U));
	}

	internal unsafe static sbyte* NodeAFValueAddress(Standard.aaf._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 45);
	}

	internal unsafe static Standard.aaf._Node** NodeAFLeftLink(Standard.aaf._Node* _Pnode)
	{
		return (Standard.aaf._Node**)_Pnode;
	}

	internal unsafe static Standard.aaf._Node** NodeAFRightLink(Standard.aaf._Node* _Pnode)
	{
		return (Standard.aaf._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Returns the slot 4 bytes into the node whose pointer is stored at offset 24 of the tree
	/// owner.
	/// </summary>
	internal unsafe static Standard.aaf._Node** TreeOwnerRootLink(Standard.NativeTreeOwner* treeOwner)
	{
		return (Standard.aaf._Node**)(*(int*)((byte*)treeOwner + 24) + 4);
	}

	internal unsafe static sbyte* NodeKParentAddress(Standard.zk._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 44);
	}

	/// <summary>
	/// Clears zk nodes: it recurses through the pointer at offset 8 and loops through offset 0
	/// until the byte at 45 is nonzero. The value at offset 12 is destroyed before each delete.
	/// </summary>
	internal unsafe static void ClearTreeSetNodes(Standard.NativeTreeSet* treeSet, Standard.zk._Node* _Rootnode)
	{
		Standard.zk._Node* node = _Rootnode;
		while (*(sbyte*)((byte*)node + 45) == 0)
		{
			Module1.ClearTreeSetNodes(treeSet, (Standard.zk._Node*)(*(int*)((byte*)node + 8)));
			node = (Standard.zk._Node*)(*(int*)node);
			Standard.NativeOwnerN* value = (Standard.NativeOwnerN*)((byte*)_Rootnode + 12);
			Module1.DestroyListId((Standard.ListId*)value);
			Module1.delete((void*)_Rootnode);
			_Rootnode = node;
		}
	}

	internal unsafe static Standard.zk._Node** TreeSetRootLink(Standard.NativeTreeSet* treeSet)
	{
		return (Standard.zk._Node**)(*(int*)((byte*)treeSet + 24) + 4);
	}

	internal unsafe static void FreeNodeK(Standard.NativeDisposerAG* disposer, Standard.zk._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Destroys the value at offset 12 of a zk node; FreeNodeK frees the node memory.
	/// </summary>
	internal unsafe static void DestroyNodeKValue(Standard.NativeDisposerAG* disposer, Standard.zk._Node* _Ptr)
	{
		Standard.NativeOwnerN* value = (Standard.NativeOwnerN*)((byte*)_Ptr + 12);
		Module1.DestroyListId((Standard.ListId*)value);
	}

	internal unsafe static sbyte* NodeAFParentAddress(Standard.aaf._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 44);
	}

	internal unsafe static Standard.aaf._Node** NodeAFParentLink(Standard.aaf._Node* _Pnode)
	{
		return (Standard.aaf._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static void FreeNodeAF(Standard.NativeDisposerAH* disposer, Standard.aaf._Node* _Ptr, uint count)
	{
		Module1.delete((void*)_Ptr);
	}

	/// <summary>
	/// Clears aaf nodes in the same pattern, destroying the value at offset 12 of each node before
	/// deleting it.
	/// </summary>
	internal unsafe static void ClearTreeOwnerNodes(Standard.NativeTreeOwner* treeOwner, Standard.aaf._Node* _Rootnode)
	{
		Standard.aaf._Node* node = _Rootnode;
		while (*(sbyte*)((byte*)node + 45) == 0)
		{
			Module1.ClearTreeOwnerNodes(treeOwner, (Standard.aaf._Node*)(*(int*)((byte*)node + 8)));
			node = (Standard.aaf._Node*)(*(int*)node);
			Standard.NativeOwnerZZ* value = (Standard.NativeOwnerZZ*)((byte*)_Rootnode + 12);
			Module1.DestroyListId((Standard.ListId*)value);
			Module1.delete((void*)_Rootnode);
			_Rootnode = node;
		}
	}

	/// <summary>
	/// Destroys the value at offset 12 of an aaf node; FreeNodeAF frees the node memory.
	/// </summary>
	internal unsafe static void DestroyNodeAFValue(Standard.NativeDisposerAH* disposer, Standard.aaf._Node* _Ptr)
	{
		Standard.NativeOwnerZZ* value = (Standard.NativeOwnerZZ*)((byte*)_Ptr + 12);
		Module1.DestroyListId((Standard.ListId*)value);
	}

	/// <summary>
	/// Copies the pointers in [_First, _Last) to _Ptr and returns the end of the copied range. The
	/// count is the byte distance divided by 4. Example: a 12-byte span gives count 3, so 12 bytes
	/// are moved and _Ptr plus 12 is returned. memmove_s tolerates overlapping ranges, and an empty
	/// span skips the copy.
	/// </summary>
	internal unsafe static Circuit2.CircuitEntities.Part** MovePartsForward(Standard.NativePartList* partList, Circuit2.CircuitEntities.Part** _First, Circuit2.CircuitEntities.Part** _Last, Circuit2.CircuitEntities.Part** _Ptr)
	{
		uint count = (uint)((int)((byte*)_Last - (byte*)_First) >> 2);
		int byteCount = (int)count * 4;
		Circuit2.CircuitEntities.Part** end = (Circuit2.CircuitEntities.Part**)((byte*)_Ptr + byteCount);
		if (count > 0U)
		{
			Module1.memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
		}
		return end;
	}

	/// <summary>
	/// Copies [_First, _Last) so that it ends exactly at _Dest, and returns the new start. Example:
	/// an 8-byte span with _Dest at D writes to D minus 8 and returns that address. Because the
	/// copy uses memmove_s, the ranges may overlap.
	/// </summary>
	internal unsafe static Circuit2.CircuitEntities.Part** MovePartsBackward(Circuit2.CircuitEntities.Part** _First, Circuit2.CircuitEntities.Part** _Last, Circuit2.CircuitEntities.Part** _Dest)
	{
		int count = (int)((byte*)_Last - (byte*)_First) >> 2;
		int byteCount = count * 4;
		Circuit2.CircuitEntities.Part** destination = (Circuit2.CircuitEntities.Part**)((byte*)_Dest - byteCount);
		if (count > 0)
		{
			Module1.memmove_s(destination, (uint)byteCount, _First, (uint)byteCount);
		}
		return destination;
	}

	/// <summary>
	/// Returns the address 4 bytes into the part, reinterpreted as a ListLink; no memory is read.
	/// </summary>
	internal unsafe static Standard.ListLink* GetPartAddress(Circuit2.CircuitEntities.Part* part)
	{
		return (Standard.ListLink*)((byte*)part + 4);
	}
}
