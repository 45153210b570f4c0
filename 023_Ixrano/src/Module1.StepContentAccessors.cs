/*
 * Provides raw-memory helpers over native containers and entity records: building, resetting,
 * comparing and stepping iterators, addresses of node fields, fixed size limits, node and key
 * teardown, and getters for a step-content record. Every pointer is read and written as a 32-bit
 * int at a fixed byte offset, so each helper works only on memory that matches the offsets it
 * uses. Iterators are two-word pairs: word 0 holds the owning container's first word and word 4
 * holds a node. The creators fill word 4 before word 0, and the comparison helpers call
 * _invalid_parameter_noinfo on a zero or mismatched owner before they compare nodes. The Allocate
 * helpers share one pattern that links a 4-byte block and its owner to each other, and many
 * allocator and assignment helpers simply return their first argument.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal static unsafe std.NativeEcuTree* AllocateNodeHandle(std.NativeEcuTree* owner, std.NativeListAllocator* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			// A null block sets container to null, so the owner gets zero rather than an address
			// that was never written.
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			// Frees the block if anything in the try throws, then rethrows, so a failed setup
			// never leaves the owner linked to a half-built block.
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	/// <summary>
	/// Has an empty body, so calling it changes neither the allocator nor the node.
	/// </summary>
	internal static unsafe void DiscardNode(std.NativeEcuNodeAllocator* allocator, std.NativeEcuTree._Node* _Ptr)
	{
	}

	/// <summary>
	/// Same back-link allocation as AllocateNodeHandle, applied to a NativeEcuSlot owner.
	/// </summary>
	internal static unsafe std.NativeEcuSlot* AllocateIndexHandle(std.NativeEcuSlot* owner, std.NativeListAllocator* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	/// <summary>
	/// Forwards the list and the range to fqd together with a default input_iterator_tag value. The
	/// tag is an empty struct, so it passes a type and carries no data.
	/// </summary>
	internal static unsafe void AssignRange(std.NativeEcuList* list, std.NativeEcuList.NativeEcuListIterator _First, std.NativeEcuList.NativeEcuListIterator _Last)
	{
		std.input_iterator_tag tag = default(std.input_iterator_tag);
		fqd(list, _First, _Last, tag);
	}

	internal static unsafe std.NativeEcuNodeCollection* GetAllocatorRef(std.NativeEcuNodeCollection* self, std.NativeListAllocator* allocator)
	{
		return self;
	}

	/// <summary>
	/// Copies the 32-bit link in _Val into _Ptr. A null destination skips the copy, and _Val is
	/// dereferenced only when _Ptr is non-null.
	/// </summary>
	internal static unsafe void CopyNodeLink(std.NativeEcuTree._Node** _Ptr, std.NativeEcuTree._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe void ReleaseNodeLink(std.NativeEcuTree._Node** _Ptr)
	{
	}

	internal static unsafe std.NativeEcuNodeAllocator* GetNodeAllocator(std.NativeEcuNodeAllocator* self, std.NativeListAllocator* allocator)
	{
		return self;
	}

	internal static unsafe void DestroyNode(std.NativeEcuTree._Node* _Ptr)
	{
	}

	internal static unsafe std.NativeFacade* GetListAllocator(std.NativeFacade* self, std.NativeListAllocator* allocator)
	{
		return self;
	}

	internal static unsafe std.bidirectional_iterator_tag* GetBidirectionalTag(std.bidirectional_iterator_tag* tag, std.NativeEcuList.NativeEcuListIterator* iterator)
	{
		return tag;
	}

	/// <summary>
	/// Builds an iterator for _Pnode in _Plist. Word 0 is cleared, word 4 takes the node, and word
	/// 0 is then set to the list's first word. A null list is reported through
	/// _invalid_parameter_noinfo before that last read.
	/// </summary>
	internal static unsafe std.NativeEcuList.xz* CreateIteratorAt(std.NativeEcuList.xz* iterator, std.NativeEcuTree._Node* _Pnode, std.NativeEcuList* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((nint)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	/// <summary>
	/// Forwards the insert position and the range to InsertNativeEcuListRangeTagged with a default
	/// forward_iterator_tag.
	/// </summary>
	internal static unsafe void AssignRangeWhere(std.NativeEcuList* list, std.NativeEcuList.NativeEcuListIterator _Where, std.NativeEcuList.NativeEcuListIterator _First, std.NativeEcuList.NativeEcuListIterator _Last)
	{
		std.forward_iterator_tag tag = default(std.forward_iterator_tag);
		InsertNativeEcuListRangeTagged(list, _Where, _First, _Last, tag);
	}

	/// <summary>
	/// Requires both iterators to share one nonzero owner word; otherwise it reports through
	/// _invalid_parameter_noinfo. It then returns true when the node words at offset 4 differ.
	/// Example: owners 0x100 and 0x100 with nodes 0x200 and 0x300 give true, while a left owner of
	/// 0 triggers the report first.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorsEqual(std.NativeEcuList.NativeEcuListIterator* self, std.NativeEcuList.NativeEcuListIterator* _Right)
	{
		uint owner = (uint)(*(int*)self);
		int hasOwner;
		if (owner == 0)
		{
			hasOwner = 0;
		}
		else
		{
			hasOwner = 1;
		}
		// The || short-circuits, so the owner comparison runs only when the left owner is nonzero.
		if ((byte)hasOwner == 0 || (byte)((owner == (uint)(*(int*)_Right)) ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((nint)self + 4) != *(int*)((nint)_Right + 4)) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// Returns the address of the slot 8 bytes into the node without reading it, so callers can
	/// read or write the stored IECU pointer there.
	/// </summary>
	internal static unsafe Ecu2.IECU** GetNodeLinkSlot(std.NativeEcuTree._Node* _Pnode)
	{
		return (Ecu2.IECU**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// Same owner checks as IteratorsEqual, but returns true when the node words at offset 4 are
	/// equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorsEqualChecked(std.NativeEcuList.NativeEcuListIterator* self, std.NativeEcuList.NativeEcuListIterator* _Right)
	{
		uint owner = (uint)(*(int*)self);
		int hasOwner;
		if (owner == 0)
		{
			hasOwner = 0;
		}
		else
		{
			hasOwner = 1;
		}
		if ((byte)hasOwner == 0 || (byte)((owner == (uint)(*(int*)_Right)) ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((nint)self + 4) == *(int*)((nint)_Right + 4)) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// Returns word 4 of the iterator as the node pointer, with no owner check.
	/// </summary>
	internal static unsafe std.NativeEcuTree._Node* GetIteratorNode(std.NativeEcuList.NativeEcuListIterator* self)
	{
		return (std.NativeEcuTree._Node*)(*(int*)((nint)self + 4));
	}

	/// <summary>
	/// Returns a constant, so the result does not depend on how many elements the list holds.
	/// </summary>
	internal static unsafe uint GetMaxSize(std.NativeEcuList* list)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Copies one IECU pointer value from _Val into the slot at _Ptr. A null slot makes it do
	/// nothing.
	/// </summary>
	internal static unsafe void CopyValueSlot(std.NativeListAllocator* allocator, Ecu2.IECU** _Ptr, Ecu2.IECU** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe uint GetMaxAllocatorSize(std.NativeListAllocator* allocator)
	{
		return 1073741823u;
	}

	internal static unsafe void CopyPointerSlot(Ecu2.IECU** _Ptr, Ecu2.IECU** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Returns true when the 32-bit count at offset 32 of the collection is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsContentEmpty(GuidedMethods.Entities.ServerContentCollection* collection)
	{
		return (byte)((*(int*)((nint)collection + 32) == 0) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// Reinterprets both operands as sb and delegates to AssignSbTree. It returns self so the call
	/// can be used like an assignment operator.
	/// </summary>
	[SpecialName]
	internal static unsafe std.sc* AssignBase(std.sc* self, std.sc* _Right)
	{
		AssignSbTree((std.sb*)self, (std.sb*)_Right);
		return self;
	}

	/// <summary>
	/// Takes the node from word 24 of the tree and the owner from word 0. Word 24 is the same word
	/// GetHeadNode reads, so the iterator starts at that node.
	/// </summary>
	internal static unsafe std.yr.iterator* CreateIterator(std.yr* tree, std.yr.iterator* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)tree + 24);
		*(int*)result = *(int*)tree;
		return result;
	}

	internal static unsafe std.yr.const_iterator* CreateConstIterator(std.yr* tree, std.yr.const_iterator* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)tree + 24);
		*(int*)result = *(int*)tree;
		return result;
	}

	/// <summary>
	/// Tests the same count word at offset 28 that GetSize returns. A count of zero means empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsListEmpty(std.yr* tree)
	{
		return (byte)((*(int*)((nint)tree + 28) == 0) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// Same pair building as CreateIterator, but this list type keeps its node word at offset 20
	/// instead of 24.
	/// </summary>
	internal static unsafe std.NativeEcuList.xz* CreateListIterator(std.NativeEcuList* list, std.NativeEcuList.xz* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)list + 20);
		*(int*)result = *(int*)list;
		return result;
	}

	/// <summary>
	/// Zeroes both words. The owner word is then 0, so passing this iterator to a comparison helper
	/// triggers the _invalid_parameter_noinfo report.
	/// </summary>
	internal static unsafe std.yr.iterator* ResetIterator(std.yr.iterator* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((nint)iterator + 4) = 0;
		return iterator;
	}

	/// <summary>
	/// The mutable and const iterators share the two-word layout, so the cast lets
	/// IncrementYrConstIterator advance this one in place.
	/// </summary>
	internal static unsafe std.yr.iterator* IncrementIterator(std.yr.iterator* iterator)
	{
		IncrementYrConstIterator((std.yr.const_iterator*)iterator);
		return iterator;
	}

	internal static unsafe std.yr.const_iterator* ResetConstIterator2(std.yr.const_iterator* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((nint)iterator + 4) = 0;
		return iterator;
	}

	internal static unsafe std.yr.const_iterator* IncrementConstIterator(std.yr.const_iterator* iterator)
	{
		IncrementYrConstIterator(iterator);
		return iterator;
	}

	/// <summary>
	/// Inequality test with the same owner checks as IteratorsEqual: true when the node words at
	/// offset 4 differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIteratorsEqual(std.yr.const_iterator* self, std.yr.const_iterator* _Right)
	{
		uint owner = (uint)(*(int*)self);
		int hasOwner;
		if (owner == 0)
		{
			hasOwner = 0;
		}
		else
		{
			hasOwner = 1;
		}
		if ((byte)hasOwner == 0 || (byte)((owner == (uint)(*(int*)_Right)) ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((nint)self + 4) != *(int*)((nint)_Right + 4)) ? 1u : 0u) != 0;
	}

	internal static unsafe std.NativeEcuList.NativeEcuListIterator* ResetPosition(std.NativeEcuList.NativeEcuListIterator* _This)
	{
		*(int*)_This = 0;
		*(int*)((nint)_This + 4) = 0;
		return _This;
	}

	internal static unsafe std.sb.iterator* ResetSbIterator(std.sb.iterator* _This)
	{
		*(int*)_This = 0;
		*(int*)((nint)_This + 4) = 0;
		return _This;
	}

	/// <summary>
	/// Releases the value by treating it as a ComparableKey and passing it to ReleaseComparableKey.
	/// </summary>
	internal static unsafe void ReleaseYu(std.yu* _This)
	{
		ReleaseComparableKey((std.ComparableKey*)_This);
	}

	/// <summary>
	/// Deletes the block whose address is stored in the first word. The word itself keeps its value
	/// afterwards.
	/// </summary>
	internal static unsafe void ReleaseYwPointer(std.yw* _This)
	{
		delete((void*)(*(int*)_This));
	}

	/// <summary>
	/// Zeroes the first word and returns the same pointer.
	/// </summary>
	internal static unsafe std.yx* ClearPointerSlot(std.yx* _This)
	{
		*(int*)_This = 0;
		return _This;
	}

	internal static unsafe void ReleaseZk(std.zk* _This)
	{
		delete((void*)(*(int*)_This));
	}

	internal static unsafe std.zl* ClearZl(std.zl* _This)
	{
		*(int*)_This = 0;
		return _This;
	}

	internal static unsafe void ReleaseZm(std.zm* _This)
	{
		delete((void*)(*(int*)_This));
	}

	internal static unsafe void ReleaseZn(std.zn* _This)
	{
		delete((void*)(*(int*)_This));
	}

	/// <summary>
	/// The key starts 12 bytes into the node, after the three 4-byte links at offsets 0, 4 and 8.
	/// GetZmPayload returns the same address under another type.
	/// </summary>
	internal static unsafe std.ComparableKey* GetZmValueAddress(std.zm._Node* _Pnode)
	{
		return (std.ComparableKey*)((nint)_Pnode + 12);
	}

	internal static unsafe std.yu* GetZmPayload(std.zm._Node* _Pnode)
	{
		return (std.yu*)((nint)_Pnode + 12);
	}

	/// <summary>
	/// Reads the element count kept at offset 28, the word IsListEmpty also tests.
	/// </summary>
	internal static unsafe uint GetSize(std.yr* _This)
	{
		return (uint)(*(int*)((nint)_This + 28));
	}

	/// <summary>
	/// Finds the node with FindYrNode, then fills the result exactly as InitIterator does.
	/// </summary>
	internal static unsafe std.yr.iterator* FindIterator(std.yr* tree, std.yr.iterator* result, std.ComparableKey* _Keyval)
	{
		// FindYrNode runs first; its node pointer goes into word 4 before the owner word is set.
		std.zm._Node* pnode = FindYrNode(tree, _Keyval);
		*(int*)result = 0;
		*(int*)((nint)result + 4) = (int)pnode;
		if (tree == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)result = *(int*)tree;
		return result;
	}

	internal static unsafe std.yr.const_iterator* FindConstIterator(std.yr* tree, std.yr.const_iterator* result, std.ComparableKey* _Keyval)
	{
		std.zm._Node* pnode = FindYrNode(tree, _Keyval);
		*(int*)result = 0;
		*(int*)((nint)result + 4) = (int)pnode;
		if (tree == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)result = *(int*)tree;
		return result;
	}

	/// <summary>
	/// Frees the nodes reachable from _Rootnode. A nonzero byte at offset 45 marks a node that ends
	/// the walk, so a marked root returns at once. Otherwise each pass recurses through the link at
	/// offset 8, steps along the link at offset 0, releases the key at offset 12 and deletes the
	/// node. The loop continues until it reaches a marked node. The loop handles one branch and
	/// recursion the other, so stack depth follows only the offset-8 branches.
	/// </summary>
	internal unsafe static void DestroyTree(std.yr* tree, std.zm._Node* _Rootnode)
	{
		std.zm._Node* next = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 45) != 0)
		{
			return;
		}
		while (true)
		{
			// Recursion clears the offset-8 side before the current node is freed, since that link
			// cannot be read after delete.
			DestroyTree(tree, (std.zm._Node*)(*(int*)((nint)next + 8)));
			// The offset-0 link is read while the node is still allocated; it becomes the next
			// node to free.
			next = (std.zm._Node*)(*(int*)next);
			std.yu* _This = (std.yu*)((nint)_Rootnode + 12);
			ReleaseComparableKey((std.ComparableKey*)_This);
			delete(_Rootnode);
			_Rootnode = next;
			// The loop stops at the first marked node and never frees it, so the stop node
			// survives the walk.
			if (*(sbyte*)((nint)next + 45) != 0)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Reads the pointer at offset 24 and returns it as a node-pointer address. GetRightNode and
	/// GetLeftNode add 8 and 4 to that same value.
	/// </summary>
	internal static unsafe std.zm._Node** GetHeadNode(std.yr* tree)
	{
		return (std.zm._Node**)(*(int*)((nint)tree + 24));
	}

	internal static unsafe std.zm._Node** GetRightNode(std.yr* tree)
	{
		return (std.zm._Node**)(*(int*)((nint)tree + 24) + 8);
	}

	internal static unsafe std.zm._Node** GetLeftNode(std.yr* tree)
	{
		return (std.zm._Node**)(*(int*)((nint)tree + 24) + 4);
	}

	internal static unsafe void ReleaseZv(std.zv* _This)
	{
		delete((void*)(*(int*)_This));
	}

	internal static unsafe std.zo* ReturnZo(std.zo* self)
	{
		return self;
	}

	/// <summary>
	/// The ordering comes only from IsComparableKeyLess: true when _Left sorts before _Right.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareKeys(std.ys* comparer, std.ComparableKey* _Left, std.ComparableKey* _Right)
	{
		return IsComparableKeyLess(_Left, _Right);
	}

	/// <summary>
	/// Same construction as CreateIteratorAt, for this tree's iterator: node first, then the owner
	/// word after the null check.
	/// </summary>
	internal static unsafe std.yr.iterator* InitIterator(std.yr.iterator* iterator, std.zm._Node* _Pnode, std.yr* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((nint)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	internal static unsafe std.yr.const_iterator* InitConstIterator(std.yr.const_iterator* iterator, std.zm._Node* _Pnode, std.yr* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((nint)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	/// <summary>
	/// Equality test with the same owner checks: true when both iterators hold the same node word.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIteratorsEqualChecked(std.yr.const_iterator* self, std.yr.const_iterator* _Right)
	{
		uint owner = (uint)(*(int*)self);
		int hasOwner;
		if (owner == 0)
		{
			hasOwner = 0;
		}
		else
		{
			hasOwner = 1;
		}
		if ((byte)hasOwner == 0 || (byte)((owner == (uint)(*(int*)_Right)) ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((nint)self + 4) == *(int*)((nint)_Right + 4)) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// Returns word 4 of the iterator as the node, with no owner check.
	/// </summary>
	internal static unsafe std.zm._Node* GetConstIteratorNode(std.yr.const_iterator* _This)
	{
		return (std.zm._Node*)(*(int*)((nint)_This + 4));
	}

	/// <summary>
	/// Builds the pair from offset 20 for the node and word 0 for the owner.
	/// </summary>
	internal static unsafe std.NativeBlock28.dy* CopyMapIterator(std.NativeBlock28* block, std.NativeBlock28.dy* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)block + 20);
		*(int*)result = *(int*)block;
		return result;
	}

	/// <summary>
	/// Same back-link allocation pattern, for an eb owner.
	/// </summary>
	internal static unsafe std.eb* AllocateEb(std.eb* owner, std.yy* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	internal static unsafe std.yy* ReturnAllocator(std.yy* self)
	{
		return self;
	}

	/// <summary>
	/// Copies nothing from other and returns self.
	/// </summary>
	[SpecialName]
	internal static unsafe std.yy* AssignAllocator(std.yy* self, std.yy* other)
	{
		return self;
	}

	/// <summary>
	/// The key sits 12 bytes into this node type as well, after its three link words.
	/// </summary>
	internal static unsafe std.ComparableKey* GetSiKeyAddress(std.si._Node* _Pnode)
	{
		return (std.ComparableKey*)((nint)_Pnode + 12);
	}

	internal static unsafe std.zd* ReturnZd(std.sb* tree, std.zd* _Al)
	{
		return _Al;
	}

	internal static unsafe std.AllocatorTag* ReturnJz(std.sb* tree, std.AllocatorTag* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same lookup-then-build pattern as FindIterator, using FindSbNode.
	/// </summary>
	internal static unsafe std.sb.iterator* FindSbIterator(std.sb* tree, std.sb.iterator* result, std.ComparableKey* _Keyval)
	{
		std.si._Node* pnode = FindSbNode(tree, _Keyval);
		*(int*)result = 0;
		*(int*)((nint)result + 4) = (int)pnode;
		if (tree == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)result = *(int*)tree;
		return result;
	}

	internal static unsafe std.ComparableKey* CastToKey(std.sd* _Val)
	{
		return (std.ComparableKey*)_Val;
	}

	internal static unsafe std.zd* ReturnZdSelf(std.zd* self)
	{
		return self;
	}

	[SpecialName]
	internal static unsafe std.zd* AssignZd(std.zd* self, std.zd* other)
	{
		return self;
	}

	/// <summary>
	/// Advances in place through fvm by reusing the const-iterator layout, then returns the same
	/// iterator.
	/// </summary>
	internal static unsafe std.sb.iterator* IncrementSbIterator(std.sb.iterator* iterator)
	{
		fvm((std.sb.const_iterator*)iterator);
		return iterator;
	}

	/// <summary>
	/// Returns the address of the byte at offset 45, the marker that DestroyTree tests to stop.
	/// </summary>
	internal static unsafe sbyte* GetNodeColorPointer(std.zm._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 45);
	}

	/// <summary>
	/// The three link words sit at offsets 0, 4 and 8. These getters return their addresses so
	/// callers can read them or relink the node.
	/// </summary>
	internal static unsafe std.zm._Node** GetLeftLink(std.zm._Node* _Pnode)
	{
		return (std.zm._Node**)_Pnode;
	}

	internal static unsafe std.zm._Node** GetRightLink(std.zm._Node* _Pnode)
	{
		return (std.zm._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe std.zm._Node** GetParentLink(std.zm._Node* _Pnode)
	{
		return (std.zm._Node**)((nint)_Pnode + 8);
	}

	internal static unsafe std.ComparableKey* CastYuToKey(std.yu* _Val)
	{
		return (std.ComparableKey*)_Val;
	}

	[SpecialName]
	internal static unsafe std.zo* AssignZo(std.zo* self, std.zo* other)
	{
		return self;
	}

	/// <summary>
	/// Frees the node's memory with delete, without releasing the key inside it. Use
	/// DestroyNodeValue first if the key must be released.
	/// </summary>
	internal static unsafe void FreeNode(std.zx* allocator, std.zm._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Releases only the key at offset 12 and leaves the node allocated, which is the counterpart
	/// to FreeNode.
	/// </summary>
	internal static unsafe void DestroyNodeValue(std.zx* allocator, std.zm._Node* _Ptr)
	{
		std.yu* _This = (std.yu*)((nint)_Ptr + 12);
		ReleaseComparableKey((std.ComparableKey*)_This);
	}

	/// <summary>
	/// Has an empty body and leaves the link untouched.
	/// </summary>
	internal static unsafe void NoopZy(std.zy* allocator, std.zm._Node** _Ptr)
	{
	}

	/// <summary>
	/// Advances the iterator in place through fve and returns it for chaining.
	/// </summary>
	internal static unsafe std.yr.const_iterator* StepConstIterator(std.yr.const_iterator* iterator)
	{
		fve(iterator);
		return iterator;
	}

	/// <summary>
	/// Same back-link allocation pattern, for an ed owner.
	/// </summary>
	internal static unsafe std.ed* AllocateEd(std.ed* owner, std.yy* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	/// <summary>
	/// Copies one node link value; a null destination skips the copy.
	/// </summary>
	internal static unsafe void CopyEeLink(std.em* allocator, std.ee._Node** _Ptr, std.ee._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Reads the count at offset 28, the same position GetSize uses on the other tree type.
	/// </summary>
	internal static unsafe uint GetSbSize(std.sb* _This)
	{
		return (uint)(*(int*)((nint)_This + 28));
	}

	/// <summary>
	/// Fixed limit returned as a constant, independent of the tree's contents.
	/// </summary>
	internal static unsafe uint GetSbMaxSize(std.sb* tree)
	{
		return 134217727u;
	}

	internal static unsafe std.sb.const_iterator* StepSbConstIterator(std.sb.const_iterator* iterator)
	{
		fvm(iterator);
		return iterator;
	}

	/// <summary>
	/// Returns word 4 of the iterator as an ee node.
	/// </summary>
	internal static unsafe std.ee._Node* GetDyNode(std.NativeBlock28.dy* iterator)
	{
		return (std.ee._Node*)(*(int*)((nint)iterator + 4));
	}

	/// <summary>
	/// Returns the address of the byte at offset 44, immediately before the stop-marker byte at
	/// offset 45.
	/// </summary>
	internal static unsafe sbyte* GetNodeSbyteAt44(std.zm._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	internal static unsafe uint GetYrMaxSize(std.yr* tree)
	{
		return 134217727u;
	}

	/// <summary>
	/// Treats the mutable iterator as the const layout so fve can advance it in place.
	/// </summary>
	internal static unsafe std.yr.iterator* StepIterator(std.yr.iterator* iterator)
	{
		fve((std.yr.const_iterator*)iterator);
		return iterator;
	}

	internal static unsafe uint GetDxMaxSize(std.NativeBlock28* block)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Same back-link allocation pattern, for an ee owner.
	/// </summary>
	internal static unsafe std.ee* AllocateEe(std.ee* owner, std.yy* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	/// <summary>
	/// Copies one IServer pointer value into the slot at _Ptr; a null slot makes it do nothing.
	/// </summary>
	internal static unsafe void CopyServerLink(std.yy* allocator, Ecu2.IServer** _Ptr, Ecu2.IServer** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Same back-link allocation pattern. The AllocatorTag is copied out of _Parg before the block
	/// is requested.
	/// </summary>
	internal static unsafe std.si* AllocateSi(std.si* owner, std.AllocatorTag* _Parg, std.zd* _Al)
	{
		std.AllocatorTag tag = *_Parg;
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	internal static unsafe uint GetZdMaxSize(std.zd* allocator)
	{
		return 134217727u;
	}

	internal static unsafe void CopySiLink(std.sm* allocator, std.si._Node** _Ptr, std.si._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Same back-link allocation pattern. The comparer is copied out of _Parg before the block is
	/// requested.
	/// </summary>
	internal static unsafe std.zm* AllocateZm(std.zm* owner, std.ys* _Parg, std.zo* _Al)
	{
		std.ys comparer = *_Parg;
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	internal static unsafe uint GetZoMaxSize(std.zo* allocator)
	{
		return 134217727u;
	}

	internal static unsafe void CopyZmLink(std.zy* allocator, std.zm._Node** _Ptr, std.zm._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe std.eg* AllocateEg(std.eg* owner, std.yy* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	internal static unsafe uint GetYyMaxSize(std.yy* allocator)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Same back-link allocation pattern, with the tag passed by value.
	/// </summary>
	internal static unsafe std.sj* AllocateSj(std.sj* owner, std.AllocatorTag _Parg, std.zd* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	internal static unsafe std.zn* AllocateZn(std.zn* owner, std.ys _Parg, std.zo* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	internal static unsafe std.sk* AllocateSk(std.sk* owner, std.zd* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	internal static unsafe std.zv* AllocateZv(std.zv* owner, std.zo* _Al)
	{
		std._Aux_cont* container;
		void* memory = @new(4u);
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				container = (std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
		}
		catch
		{
			if (allocated != null)
			{
				delete(allocated);
			}
			throw;
		}
		*(int*)owner = (int)container;
		return owner;
	}

	/// <summary>
	/// Forwards the insert position and the range to InsertNativeBlock28RangeTagged with a default
	/// forward_iterator_tag.
	/// </summary>
	internal static unsafe void AssignDxRange(std.NativeBlock28* block, std.NativeBlock28.dy _Where, std.NativeBlock28.dy _First, std.NativeBlock28.dy _Last)
	{
		std.forward_iterator_tag tag = default(std.forward_iterator_tag);
		InsertNativeBlock28RangeTagged(block, _Where, _First, _Last, tag);
	}

	/// <summary>
	/// Releases the key at offset 12 without freeing the node itself.
	/// </summary>
	internal static unsafe void DestroyNodeStorage(std.zm._Node* _Ptr)
	{
		std.yu* _This = (std.yu*)((nint)_Ptr + 12);
		ReleaseComparableKey((std.ComparableKey*)_This);
	}

	internal static unsafe void NoopZmLink(std.zm._Node** _Ptr)
	{
	}

	internal static unsafe std.em* ReturnEm(std.em* self, std.yy* allocator)
	{
		return self;
	}

	internal static unsafe void CopyEeNodeLink(std.ee._Node** _Ptr, std.ee._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe std.sm* ReturnSm(std.sm* self, std.zd* allocator)
	{
		return self;
	}

	internal static unsafe std.zy* ReturnZy(std.zy* self, std.zo* allocator)
	{
		return self;
	}

	internal static unsafe std.el* ReturnEl(std.el* self, std.yy* allocator)
	{
		return self;
	}

	internal static unsafe void CopyServerSlot(Ecu2.IServer** _Ptr, Ecu2.IServer** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe std.sl* ReturnSl(std.sl* self, std.zd* allocator)
	{
		return self;
	}

	internal static unsafe void CopySiNodeLink(std.si._Node** _Ptr, std.si._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe std.zx* ReturnZx(std.zx* self, std.zo* allocator)
	{
		return self;
	}

	internal static unsafe void CopyZmNodeLink(std.zm._Node** _Ptr, std.zm._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal static unsafe std.NativeFacade* ReturnEk(std.NativeFacade* self, std.yy* allocator)
	{
		return self;
	}

	internal static unsafe std.NativeFacade* ReturnEkZd(std.NativeFacade* self, std.zd* allocator)
	{
		return self;
	}

	internal static unsafe std.NativeFacade* ReturnEkZo(std.NativeFacade* self, std.zo* allocator)
	{
		return self;
	}

	/// <summary>
	/// Always releases the key at offset 12, then deletes the node only when bit 0 of flags is set,
	/// and returns node in both cases. Example: flags 1 or 3 release the key and free the node;
	/// flags 0 or 2 release only the key. With bit 0 set, the returned pointer refers to memory
	/// already freed.
	/// </summary>
	internal static unsafe void* ReleaseNodeAndBuffer(std.zm._Node* node, uint flags)
	{
		std.yu* _This = (std.yu*)((nint)node + 12);
		ReleaseComparableKey((std.ComparableKey*)_This);
		if ((flags & 1u) != 0)
		{
			delete(node);
		}
		return node;
	}

	internal static unsafe void DestroyNodeBuffer(std.zm._Node* node)
	{
		std.yu* _This = (std.yu*)((nint)node + 12);
		ReleaseComparableKey((std.ComparableKey*)_This);
	}

	internal static unsafe std.bidirectional_iterator_tag* ReturnBidirectionalTag(std.bidirectional_iterator_tag* tag, std.NativeBlock28.dy* iterator)
	{
		return tag;
	}

	/// <summary>
	/// The key here sits 4 bytes into the object, not at its start.
	/// </summary>
	internal static unsafe void ReleaseSw(std.sw* _This)
	{
		ReleaseComparableKey((std.ComparableKey*)((nint)_This + 4));
	}

	/// <summary>
	/// Same release as ReleaseSw: the key begins at offset 4 of the storage.
	/// </summary>
	internal static unsafe void ReleaseIl(std.VectorNodeStorage* _This)
	{
		ReleaseComparableKey((std.ComparableKey*)((nint)_This + 4));
	}

	/// <summary>
	/// The StepContent getters map fixed offsets onto fields. Most return the address of an
	/// embedded part; GetReadProgress, GetSortedResult, GetRecordSession, GetStepPicture and
	/// GetDynamicPicture instead return the pointer stored at their offset.
	/// </summary>
	internal unsafe static std.DescriptorT* GetTextBlock(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.DescriptorT*)((nint)_This + 4);
	}

	/// <summary>
	/// The image list starts at offset 32, which is 28 bytes after the text block at offset 4.
	/// </summary>
	internal unsafe static std.iz* GetImageList(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.iz*)((nint)_This + 32);
	}

	/// <summary>
	/// The five style blocks are each 28 bytes apart, at 64, 92, 120, 148 and 176. By offset, A, B,
	/// D, E and C follow one another in that order, so C is the last block, not the middle one.
	/// </summary>
	internal unsafe static std.su* GetStyleA(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.su*)((nint)_This + 64);
	}

	internal unsafe static std.su* GetStyleB(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.su*)((nint)_This + 92);
	}

	internal unsafe static std.su* GetStyleC(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.su*)((nint)_This + 176);
	}

	internal unsafe static std.su* GetStyleD(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.su*)((nint)_This + 120);
	}

	internal unsafe static std.su* GetStyleE(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.su*)((nint)_This + 148);
	}

	/// <summary>
	/// Dereferences the word at offset 204, so the result is whatever pointer is stored there,
	/// possibly null, rather than an address inside the record.
	/// </summary>
	internal unsafe static GuidedMethods.Entities.ReadProgressDefinition* GetReadProgress(GuidedMethods.Entities.StepContent* _This)
	{
		return (GuidedMethods.Entities.ReadProgressDefinition*)(*(int*)((nint)_This + 204));
	}

	/// <summary>
	/// The secondary descriptor starts at offset 208, right after the word at 204.
	/// </summary>
	internal unsafe static std.DescriptorT* GetSecondaryText(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.DescriptorT*)((nint)_This + 208);
	}

	/// <summary>
	/// Like GetReadProgress, this reads a stored pointer, at offset 236; the next three getters
	/// read theirs at 240, 244 and 248.
	/// </summary>
	internal unsafe static GuidedMethods.Entities.SortedReadResult* GetSortedResult(GuidedMethods.Entities.StepContent* _This)
	{
		return (GuidedMethods.Entities.SortedReadResult*)(*(int*)((nint)_This + 236));
	}

	internal unsafe static GuidedMethods.Entities.RecordSession* GetRecordSession(GuidedMethods.Entities.StepContent* _This)
	{
		return (GuidedMethods.Entities.RecordSession*)(*(int*)((nint)_This + 240));
	}

	internal unsafe static GuidedMethods.Entities.StepPicture* GetStepPicture(GuidedMethods.Entities.StepContent* _This)
	{
		return (GuidedMethods.Entities.StepPicture*)(*(int*)((nint)_This + 244));
	}

	internal unsafe static GuidedMethods.Entities.DynamicPicture* GetDynamicPicture(GuidedMethods.Entities.StepContent* _This)
	{
		return (GuidedMethods.Entities.DynamicPicture*)(*(int*)((nint)_This + 248));
	}

	/// <summary>
	/// Returns the address of the list embedded at offset 284. CreateUjIterator builds iterators
	/// over it.
	/// </summary>
	internal unsafe static std.uj* GetLayoutBlock(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.uj*)((nint)_This + 284);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEnabled(GuidedMethods.Entities.StepContent* _This)
	{
		return *(byte*)((nint)_This + 252) != 0;
	}

	internal unsafe static std.DescriptorT* GetFooterText(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.DescriptorT*)((nint)_This + 256);
	}

	/// <summary>
	/// Returns the tree embedded at offset 312. CreateWbIterator reads its node word at offset 20.
	/// </summary>
	internal unsafe static std.NativeTree* GetWbBlock(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.NativeTree*)((nint)_This + 312);
	}

	/// <summary>
	/// A nonzero word at offset 372 is used as an AdjustableProperty, and its value descriptor
	/// comes from GetAdjustablePropertyValue. Otherwise the descriptor embedded at offset 376 is
	/// returned. Example: a property stored at 372 overrides the embedded text, and a zero there
	/// falls back to offset 376.
	/// </summary>
	internal unsafe static std.DescriptorT* GetTrailingText(GuidedMethods.Entities.StepContent* _This)
	{
		uint property = (uint)(*(int*)((nint)_This + 372));
		if (property != 0)
		{
			return GetAdjustablePropertyValue((GuidedMethods.Entities.AdjustableProperty*)property);
		}
		return (std.DescriptorT*)((nint)_This + 376);
	}

	internal unsafe static std.DescriptorT* GetMidText(GuidedMethods.Entities.StepContent* _This)
	{
		return (std.DescriptorT*)((nint)_This + 340);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPinned(GuidedMethods.Entities.StepContent* _This)
	{
		return *(byte*)((nint)_This + 368) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsCollapsed(GuidedMethods.Entities.StepContent* _This)
	{
		return *(byte*)((nint)_This + 404) != 0;
	}

	/// <summary>
	/// This storage keeps the iterator's node word at offset 24, like the yr tree, not at offset
	/// 20.
	/// </summary>
	internal static unsafe std.VectorStorage.iterator* CreateIkIterator(std.VectorStorage* storage, std.VectorStorage.iterator* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)storage + 24);
		*(int*)result = *(int*)storage;
		return result;
	}

	/// <summary>
	/// The list types from here on keep their node word at offset 20 and the owner in word 0.
	/// </summary>
	internal static unsafe std.uj.aac* CreateUjIterator(std.uj* list, std.uj.aac* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)list + 20);
		*(int*)result = *(int*)list;
		return result;
	}

	internal static unsafe std.NativeTree.aad* CreateWbIterator(std.NativeTree* tree, std.NativeTree.aad* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)tree + 20);
		*(int*)result = *(int*)tree;
		return result;
	}

	internal static unsafe std.aae.aag* CreateAaeIterator(std.aae* list, std.aae.aag* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)list + 20);
		*(int*)result = *(int*)list;
		return result;
	}

	/// <summary>
	/// Zeroes both words. An iterator reset this way has owner 0, so AaeIteratorsEqual reports on
	/// it.
	/// </summary>
	internal static unsafe std.aae.aag* ResetAaeIterator(std.aae.aag* _This)
	{
		*(int*)_This = 0;
		*(int*)((nint)_This + 4) = 0;
		return _This;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AaeIteratorsEqual(std.aae.aaf* self, std.aae.aaf* _Right)
	{
		uint owner = (uint)(*(int*)self);
		int hasOwner;
		if (owner == 0)
		{
			hasOwner = 0;
		}
		else
		{
			hasOwner = 1;
		}
		if ((byte)hasOwner == 0 || (byte)((owner == (uint)(*(int*)_Right)) ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((nint)self + 4) != *(int*)((nint)_Right + 4)) ? 1u : 0u) != 0;
	}

	internal static unsafe std.aaj.aak* CreateAajIterator(std.aaj* list, std.aaj.aak* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)list + 20);
		*(int*)result = *(int*)list;
		return result;
	}

	/// <summary>
	/// Zeroes the owner and node words, the same reset as ResetAaeIterator.
	/// </summary>
	internal static unsafe std.aaj.aak* ResetAajIterator(std.aaj.aak* _This)
	{
		*(int*)_This = 0;
		*(int*)((nint)_This + 4) = 0;
		return _This;
	}
}
