/*
 * Unmanaged-memory helpers for a place-and-route circuit view: they build the diagram viewer
 * model, test and order integer points and areas, and read or write fields of native structures at
 * fixed byte offsets. The tree-node accessors expose left, parent and right links at offsets 0, 4
 * and 8, plus flag bytes that differ by type, and the Destroy methods walk those links to free
 * whole trees. Iterator helpers copy a container word and a position word. The comparison helpers
 * call _invalid_parameter_noinfo when the two iterators do not share a nonzero container word.
 * Wire point vectors keep first, last and end pointers at offsets 12, 16 and 20, with 12-byte
 * points.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Supplies a default forward_iterator_tag so the Core overload that takes that tag inserts
	/// first..last before where.
	/// </summary>
	internal static unsafe void InsertRangeWithTag(Standard.nr* list, Standard.nr.ns where, Standard.nr.ns first, Standard.nr.ns last)
	{
		Standard.forward_iterator_tag tag = default(Standard.forward_iterator_tag);
		InsertRangeWithTagCore(list, where, first, last, tag);
	}

	internal static unsafe UserFramework2.IReceiver* CreateViewerModel(Circuit2.User2.CircuitDiagramViewerPresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
	{
		// Allocates a raw 124-byte block; if @new returns null the method returns null and nothing
		// is constructed.
		Circuit2.User2.CircuitDiagramViewerModel* memory = (Circuit2.User2.CircuitDiagramViewerModel*)@new(124u);
		if (memory == null)
		{
			return null;
		}

		Circuit2.User2.CircuitDiagramViewerModel* model;
		bool constructed = false;
		// The constructed flag lets the finally block free the raw block only when construction
		// throws, so a failed construction does not leak it and a successful one keeps it.
		try
		{
			model = ConstructCircuitDiagramViewerModel(memory, (UserFramework2.IPresenter*)presenter, modelWrapper);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory);
			}
		}
		return (UserFramework2.IReceiver*)model;
	}

	/// <summary>
	/// Creates a new wrapper on each call; the presenter argument is not read.
	/// </summary>
	internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateModelWrapper(Circuit2.User2.CircuitDiagramViewerPresenter* presenter)
	{
		return new Ixrano.Sdp.Circuit.User.CircuitDiagramViewerModelWrapper();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsPointInArea(Circuit2.User2.RectPair* area, Circuit2.User2.Extent* point)
	{
		// Tests x against the ints at area offsets 4 and 16 and y against those at 8 and 32, in
		// either order, with the bounds included. Example: x bounds 10 and 2 with point x 5 take
		// the second branch; 5 >= 2 and 5 <= 10, so x is inside.
		int firstX = *(int*)((byte*)area + 4);
		int secondX = *(int*)((byte*)area + 16);
		int x = *(int*)point;
		bool insideX = firstX <= secondX
			? x >= firstX && x <= secondX
			: x >= secondX && x <= firstX;

		int firstY = *(int*)((byte*)area + 8);
		int secondY = *(int*)((byte*)area + 32);
		int y = *(int*)((byte*)point + 4);
		bool insideY = firstY <= secondY
			? y >= firstY && y <= secondY
			: y >= secondY && y <= firstY;

		return insideX && insideY;
	}

	internal static unsafe Standard.jb* InitAuxContainerJb(Standard.jb* container, Standard.pf* allocator)
	{
		// Allocates a 4-byte proxy that holds a back-pointer to the container and stores the proxy
		// address in the container's first word. If @new returns null, that word becomes 0. The
		// qa, sb, sh, tq and ts variants below repeat this pattern.
		Standard._Aux_cont* proxy = (Standard._Aux_cont*)@new(4u);
		if (proxy != null)
		{
			*(int*)proxy = (int)container;
		}
		*(int*)container = (int)proxy;
		return container;
	}

	/// <summary>
	/// Writes x at offset 0 and sets the flag byte at offset 8 to 1; SetPointY writes y at offset 4
	/// and sets the same flag.
	/// </summary>
	internal static unsafe void SetPointX(Circuit2.User2.Extent* point, int* x)
	{
		*(int*)point = *x;
		*((sbyte*)point + 8) = 1;
	}

	internal static unsafe void SetPointY(Circuit2.User2.Extent* point, int* y)
	{
		*(int*)((byte*)point + 4) = *y;
		*((sbyte*)point + 8) = 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreSegmentsEqual(Standard.Segment* left, Standard.Segment* right)
	{
		// Compares start x and y at offsets 0 and 4, then end x and y at 12 and 16. The flag bytes
		// at 8 and 20 are not compared, so segments that differ only in those flags count as
		// equal.
		bool startEqual = *(int*)left == *(int*)right
			&& *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
		if (!startEqual)
		{
			return false;
		}
		return *(int*)((byte*)left + 12) == *(int*)((byte*)right + 12)
			&& *(int*)((byte*)left + 16) == *(int*)((byte*)right + 16);
	}

	/// <summary>
	/// Same tag-forwarding wrapper as InsertRangeWithTag, for the io list and its Core assign
	/// routine.
	/// </summary>
	internal static unsafe void AssignRangeWithTag(Standard.io* list, Standard.io.ip where, Standard.io.ip first, Standard.io.ip last)
	{
		Standard.forward_iterator_tag tag = default(Standard.forward_iterator_tag);
		AssignRangeWithTagCore(list, where, first, last, tag);
	}

	/// <summary>
	/// The four ListId fields sit 28 bytes apart at offsets 0, 28, 56 and 84; the two ListLink
	/// fields follow at 112 and 140.
	/// </summary>
	internal static unsafe Standard.ListId* GetEndpointA(Circuit2.User2.ConnectionInfo* info)
	{
		return (Standard.ListId*)info;
	}

	internal static unsafe Standard.ListId* GetEndpointB(Circuit2.User2.ConnectionInfo* info)
	{
		return (Standard.ListId*)((byte*)info + 28);
	}

	internal static unsafe Standard.ListId* GetEndpointC(Circuit2.User2.ConnectionInfo* info)
	{
		return (Standard.ListId*)((byte*)info + 56);
	}

	internal static unsafe Standard.ListId* GetEndpointD(Circuit2.User2.ConnectionInfo* info)
	{
		return (Standard.ListId*)((byte*)info + 84);
	}

	internal static unsafe Standard.ListLink* GetWireCollectionA(Circuit2.User2.ConnectionInfo* info)
	{
		return (Standard.ListLink*)((byte*)info + 112);
	}

	internal static unsafe Standard.ListLink* GetWireCollectionB(Circuit2.User2.ConnectionInfo* info)
	{
		return (Standard.ListLink*)((byte*)info + 140);
	}

	/// <summary>
	/// ps node layout used by these accessors: left link at 0, parent at 4, right at 8, the byte at
	/// 36 read by GetNodeColorFlag, and the nil flag at 37 that DestroyPpTree tests.
	/// </summary>
	internal static unsafe sbyte* GetNodeNilFlag(Standard.ps._Node* node)
	{
		return (sbyte*)node + 37;
	}

	internal static unsafe Standard.ps._Node** GetNodeLeftLink(Standard.ps._Node* node)
	{
		return (Standard.ps._Node**)node;
	}

	internal static unsafe Standard.ps._Node** GetNodeRightLink(Standard.ps._Node* node)
	{
		return (Standard.ps._Node**)((byte*)node + 8);
	}

	internal static unsafe Standard.ps._Node** GetPpHeadNode(Standard.pp* tree)
	{
		// Reads the node pointer stored at tree offset 24 and adds 4. The result is the address of
		// that node's parent link (the offset GetNodeParentLink uses), not the node itself.
		return (Standard.ps._Node**)(*(int*)((byte*)tree + 24) + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsPointLessThan(Standard.ExtentLess* comparer, Circuit2.User2.Extent* left, Circuit2.User2.Extent* right)
	{
		// Orders by x, then by y on ties. (3,9) precedes (4,0) because 3 < 4, and (3,1) precedes
		// (3,2) on y. Equal points give false, as a strict ordering requires.
		int leftX = *(int*)left;
		int rightX = *(int*)right;
		return leftX < rightX
			|| (leftX == rightX && *(int*)((byte*)left + 4) < *(int*)((byte*)right + 4));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreConstIteratorsEqual(Standard.pp.const_iterator* left, Standard.pp.const_iterator* right)
	{
		// Both iterators must carry the same nonzero container word; otherwise
		// _invalid_parameter_noinfo is called before the position words at offset 4 are compared.
		// Every iterator comparison below does the same check.
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
	}

	internal static unsafe sbyte* GetNodeColorFlag(Standard.ps._Node* node)
	{
		return (sbyte*)node + 36;
	}

	internal static unsafe Standard.ps._Node** GetNodeParentLink(Standard.ps._Node* node)
	{
		return (Standard.ps._Node**)((byte*)node + 4);
	}

	/// <summary>
	/// The count argument is ignored; one delete frees the node.
	/// </summary>
	internal static unsafe void DeallocateNode(Standard.pu* allocator, Standard.ps._Node* node, uint count)
	{
		delete(node);
	}

	internal static unsafe void FreeQaBuffer(Standard.qa* container)
	{
		// Frees the pointer held in the container's first word but does not clear it, so the word
		// still holds the freed address afterwards.
		delete(*(void**)container);
	}

	internal static unsafe Standard.qa* InitAuxContainerQa(Standard.qa* container, Standard.pv* allocator)
	{
		Standard._Aux_cont* proxy = (Standard._Aux_cont*)@new(4u);
		if (proxy != null)
		{
			*(int*)proxy = (int)container;
		}
		*(int*)container = (int)proxy;
		return container;
	}

	internal static unsafe void DeallocateTreeNodeQb(Standard.qb* allocator, Standard.pr._Node* node, uint count)
	{
		delete(node);
	}

	/// <summary>
	/// Treats the handle's storage as a ListId and destroys it in place; the handle memory itself
	/// is not freed here.
	/// </summary>
	internal static unsafe void ReleaseKtHandle(Standard.kt* handle)
	{
		DestroyListId((Standard.ListId*)handle);
	}

	[SpecialName]
	internal static unsafe Standard.kk* CopyAssignKk(Standard.kk* target, Standard.kk* source)
	{
		// Delegates to dvf with both objects viewed as ks, then returns target so assignments can
		// be chained.
		dvf((Standard.ks*)target, (Standard.ks*)source);
		return target;
	}

	/// <summary>
	/// Selection start and end are embedded in the controller at offsets 4 and 36. GetCaretPosition
	/// copies the caret coordinates out by value from the ints at 64 and 68.
	/// </summary>
	internal static unsafe Standard.kc* GetSelectionStart(Circuit2.User2.PlaceController* controller)
	{
		return (Standard.kc*)((byte*)controller + 4);
	}

	internal static unsafe Standard.kh* GetSelectionEnd(Circuit2.User2.PlaceController* controller)
	{
		return (Standard.kh*)((byte*)controller + 36);
	}

	internal static unsafe Standard.nu* GetCaretPosition(Circuit2.User2.PlaceController* controller, Standard.nu* position)
	{
		*(int*)position = *(int*)((byte*)controller + 64);
		*(int*)((byte*)position + 4) = *(int*)((byte*)controller + 68);
		return position;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeGcHandle(nx* holder)
	{
		// The holder's first word must contain a live handle value, because GCHandle.FromIntPtr
		// throws for zero. Zeroing the word after Free leaves the holder marked as holding no
		// handle.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
		handle.Free();
		*(int*)holder = 0;
	}

	internal static unsafe Standard.ks.iterator* GetBeginIterator(Standard.ks* tree, Standard.ks.iterator* iterator)
	{
		*(int*)((byte*)iterator + 4) = *(int*)((byte*)tree + 24);
		*(int*)iterator = *(int*)tree;
		return iterator;
	}

	internal static unsafe Standard.ks.iterator* ResetIterator(Standard.ks.iterator* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsKsConstIteratorNotEqual(Standard.ks.const_iterator* left, Standard.ks.const_iterator* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
	}

	internal static unsafe void FreeQhBuffer(Standard.qh* container)
	{
		delete(*(void**)container);
	}

	internal static unsafe sbyte* GetTreeNilFlag(Standard.lx._Node* node)
	{
		return (sbyte*)node + 45;
	}

	internal static unsafe Standard.lx._Node** GetTreeRightLink(Standard.lx._Node* node)
	{
		return (Standard.lx._Node**)((byte*)node + 8);
	}

	internal static unsafe Standard.lx._Node** GetTreeHeadNode(Standard.ks* tree)
	{
		return (Standard.lx._Node**)(*(int*)((byte*)tree + 24) + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsKsConstIteratorEqual(Standard.ks.const_iterator* left, Standard.ks.const_iterator* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
	}

	internal static unsafe sbyte* GetTreeParentSlot(Standard.lx._Node* node)
	{
		return (sbyte*)node + 44;
	}

	internal static unsafe Standard.lx._Node** GetTreeParentLink(Standard.lx._Node* node)
	{
		return (Standard.lx._Node**)((byte*)node + 4);
	}

	internal static unsafe void DeallocateTreeNodeQk(Standard.qk* allocator, Standard.lx._Node* node, uint count)
	{
		delete(node);
	}

	internal static unsafe void DestroyTreeSubtree(Standard.ks* tree, Standard.lx._Node* root)
	{
		Standard.lx._Node* node = root;
		// Recurses down each right link and loops down the left link, stopping at a node whose nil
		// byte at offset 45 is nonzero, so the nil node is never freed. The next pointer is read
		// before delete so the walk never touches freed memory.
		while (*((sbyte*)node + 45) == 0)
		{
			DestroyTreeSubtree(tree, *(Standard.lx._Node**)((byte*)node + 8));
			Standard.lx._Node* next = *(Standard.lx._Node**)node;
			// The payload at byte 12 is released through DestroyListId before the node memory goes, so the
			// value never outlives the node and is never released twice.
			DestroyListId((Standard.ListId*)((byte*)node + 12));
			delete(node);
			node = next;
		}
	}

	internal static unsafe void ReleaseNodeValue(Standard.qk* allocator, Standard.lx._Node* node)
	{
		// Destroys only the payload at offset 12; the node memory stays allocated until
		// DeallocateTreeNodeQk frees it.
		DestroyListId((Standard.ListId*)((byte*)node + 12));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsKdIteratorNotEqual(Standard.kc.kd* left, Standard.kc.kd* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
	}

	internal static unsafe Circuit2.User2.RouterController* InitRouterController(Circuit2.User2.RouterController* controller)
	{
		*(int*)controller = 0;
		*(int*)((byte*)controller + 4) = 15;
		*(int*)((byte*)controller + 8) = 1;
		*(int*)((byte*)controller + 12) = 1;
		*((sbyte*)controller + 16) = 1;
		*(int*)((byte*)controller + 20) = 0;
		return controller;
	}

	internal static unsafe Standard.qp* GetFrontIterator(Standard.ExtentVector* wire, Standard.qp* iterator)
	{
		// Takes the first pointer at wire offset 12 and calls _invalid_parameter_noinfo if it lies
		// past the last pointer at 16. The container word is 0 during the check and becomes the
		// wire's first word after it.
		uint first = *(uint*)((byte*)wire + 12);
		*(int*)iterator = 0;
		if (first > *(uint*)((byte*)wire + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)wire;
		*(uint*)((byte*)iterator + 4) = first;
		return iterator;
	}

	internal static unsafe Standard.qp* GetBackIterator(Standard.ExtentVector* wire, Standard.qp* iterator)
	{
		// Mirrors GetFrontIterator, but the position is the last pointer at offset 16.
		uint last = *(uint*)((byte*)wire + 16);
		*(int*)iterator = 0;
		if (*(uint*)((byte*)wire + 12) > last)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)wire;
		*(uint*)((byte*)iterator + 4) = last;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsQnIteratorNotEqual(Standard.qm.qn* left, Standard.qm.qn* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsQpIteratorNotEqual(Standard.qp* left, Standard.qp* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsPpConstIteratorNotEqual(Standard.pp.const_iterator* left, Standard.pp.const_iterator* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConnectWireSegments(Circuit2.User2.rp* router, Circuit2.User2.rv* controller, Circuit2.User2.RectPair* area, Standard.Segment* connection, Standard.ExtentVector* wire)
	{
		// Appends the segment's start point at offset 0, then its end point at offset 12, in that
		// order, and returns true without reading the router, controller or area.
		AppendWirePoint(wire, (Circuit2.User2.Extent*)connection);
		AppendWirePoint(wire, (Circuit2.User2.Extent*)((byte*)connection + 12));
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsRrIteratorNotEqual(Standard.NativeRegistry.rr* left, Standard.NativeRegistry.rr* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
	}

	internal static unsafe void FreeSbBuffer(Standard.sb* container)
	{
		delete(*(void**)container);
	}

	internal static unsafe void FreeShBuffer(Standard.sh* container)
	{
		delete(*(void**)container);
	}

	internal static unsafe void FreeSiBuffer(Standard.si* container)
	{
		delete(*(void**)container);
	}

	internal static unsafe Standard.sb* InitAuxContainerSb(Standard.sb* container, Standard.rw* allocator)
	{
		Standard._Aux_cont* proxy = (Standard._Aux_cont*)@new(4u);
		if (proxy != null)
		{
			*(int*)proxy = (int)container;
		}
		*(int*)container = (int)proxy;
		return container;
	}

	internal static unsafe Standard.sh* InitAuxContainerSh(Standard.sh* container, Standard.sc* allocator)
	{
		Standard._Aux_cont* proxy = (Standard._Aux_cont*)@new(4u);
		if (proxy != null)
		{
			*(int*)proxy = (int)container;
		}
		*(int*)container = (int)proxy;
		return container;
	}

	internal static unsafe void DeallocateSjNode(Standard.sm* allocator, Standard.sj._Node* node, uint count)
	{
		delete(node);
	}

	internal static unsafe void DeallocateSkNode(Standard.sn* allocator, Standard.sk._Node* node, uint count)
	{
		delete(node);
	}

	/// <summary>
	/// Same as GetBackIterator, written into an rg iterator; GetFrontIteratorRg below likewise
	/// mirrors GetFrontIterator.
	/// </summary>
	internal static unsafe Standard.rg* GetBackIteratorRg(Standard.ExtentVector* wire, Standard.rg* iterator)
	{
		uint last = *(uint*)((byte*)wire + 16);
		*(int*)iterator = 0;
		if (*(uint*)((byte*)wire + 12) > last)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)wire;
		*(uint*)((byte*)iterator + 4) = last;
		return iterator;
	}

	internal static unsafe Standard.rg* GetFrontIteratorRg(Standard.ExtentVector* wire, Standard.rg* iterator)
	{
		uint first = *(uint*)((byte*)wire + 12);
		*(int*)iterator = 0;
		if (first > *(uint*)((byte*)wire + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)wire;
		*(uint*)((byte*)iterator + 4) = first;
		return iterator;
	}

	internal static unsafe void DeallocateExtents(Standard.ExtentAllocator* allocator, Circuit2.User2.Extent* point, uint count)
	{
		delete(point);
	}

	internal static unsafe void DestroyPpTree(Standard.pp* tree, Standard.ps._Node* root)
	{
		Standard.ps._Node* node = root;
		// Same walk as DestroyTreeSubtree, with the nil flag at 37 and no payload released before
		// delete.
		while (*((sbyte*)node + 37) == 0)
		{
			DestroyPpTree(tree, *(Standard.ps._Node**)((byte*)node + 8));
			Standard.ps._Node* next = *(Standard.ps._Node**)node;
			delete(node);
			node = next;
		}
	}

	internal static unsafe int* GetAreaBottomPointer(Circuit2.User2.RectPair* area)
	{
		return (int*)((byte*)area + 32);
	}

	/// <summary>
	/// Zeroes three int-int-flag groups at 4, 16 and 28, each the 12-byte shape of a point, and
	/// leaves the word at offset 0 untouched. IsPointInArea reads its bounds from these groups.
	/// </summary>
	internal static unsafe void ClearArea(Circuit2.User2.RectPair* area)
	{
		*(int*)((byte*)area + 4) = 0;
		*(int*)((byte*)area + 8) = 0;
		*((sbyte*)area + 12) = 0;
		*(int*)((byte*)area + 16) = 0;
		*(int*)((byte*)area + 20) = 0;
		*((sbyte*)area + 24) = 0;
		*(int*)((byte*)area + 28) = 0;
		*(int*)((byte*)area + 32) = 0;
		*((sbyte*)area + 36) = 0;
	}

	internal static unsafe void ReleaseSxBuffer(Standard.sx* container)
	{
		// Releases only the member at offset 4 through dzs. DestroyQuTree releases each node value
		// the same way.
		dzs((Standard.sv*)((byte*)container + 4));
	}

	internal static unsafe void ReleaseSyBuffer(Standard.sy* container)
	{
		dzs((Standard.sv*)((byte*)container + 4));
	}

	/// <summary>
	/// Stores the twelve arguments in parameter order as 32-bit words at offsets 0 through 44. Only
	/// addresses are kept, so the objects they point to must stay alive while the context is used,
	/// and the casts fit pointers only in a 32-bit process.
	/// </summary>
	internal static unsafe Circuit2.User2.ta* InitRoutingContext(Circuit2.User2.ta* context, Circuit2.User2.RectPair* area, Standard.kc* obstacles, Standard.qm* connections, Standard.qq* wires, Standard.io* failedConnections, Circuit2.User2.tb* matrix, Standard.Segment* connection, Standard.qq* algoLines1, Standard.qq* algoLines2, int iterations, int statusLevel, Standard.ListId* statusMessage)
	{
		*(int*)context = (int)area;
		*(int*)((byte*)context + 4) = (int)obstacles;
		*(int*)((byte*)context + 8) = (int)connections;
		*(int*)((byte*)context + 12) = (int)wires;
		*(int*)((byte*)context + 16) = (int)failedConnections;
		*(int*)((byte*)context + 20) = (int)matrix;
		*(int*)((byte*)context + 24) = (int)connection;
		*(int*)((byte*)context + 28) = (int)algoLines1;
		*(int*)((byte*)context + 32) = (int)algoLines2;
		*(int*)((byte*)context + 36) = iterations;
		*(int*)((byte*)context + 40) = statusLevel;
		*(int*)((byte*)context + 44) = (int)statusMessage;
		return context;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsQyIteratorEqual(Standard.qy.const_iterator* left, Standard.qy.const_iterator* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
	}

	internal static unsafe void FreeTfBuffer(Standard.tf* container)
	{
		delete(*(void**)container);
	}

	internal static unsafe void FreeTjBuffer(Standard.tj* container)
	{
		delete(*(void**)container);
	}

	internal static unsafe void FreeTkBuffer(Standard.tk* container)
	{
		delete(*(void**)container);
	}

	internal static unsafe void FreeTqBuffer(Standard.tq* container)
	{
		delete(*(void**)container);
	}

	internal static unsafe void FreeTrBuffer(Standard.tr* container)
	{
		delete(*(void**)container);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReserveWireCapacity(Standard.ExtentVector* wire, uint capacity)
	{
		*(int*)((byte*)wire + 12) = 0;
		*(int*)((byte*)wire + 16) = 0;
		*(int*)((byte*)wire + 20) = 0;
		// The three pointers are zeroed first, so a zero capacity returns false with an empty
		// vector and nothing allocated.
		if (capacity == 0u)
		{
			return false;
		}
		// The limit is 4294967295 / 12 rounded down, so capacity * 12 cannot wrap a 32-bit size;
		// anything larger is handed to ReportWireLengthError before allocation.
		if (capacity > 357913941u)
		{
			ReportWireLengthError();
		}
		// The allocator lives at wire offset 8 and each point takes 12 bytes. For capacity 3,
		// first and last both equal points and the end pointer is points + 36, giving an empty
		// vector with room for three.
		Circuit2.User2.Extent* points = AllocateWirePoints((Standard.ExtentAllocator*)((byte*)wire + 8), capacity);
		*(int*)((byte*)wire + 12) = (int)points;
		*(int*)((byte*)wire + 16) = (int)points;
		*(int*)((byte*)wire + 20) = (int)capacity * 12 + (int)points;
		return true;
	}

	internal static unsafe void ReleaseWireBuffer(Standard.ExtentVector* wire)
	{
		// Frees the block only when the first pointer is set, then zeroes all three pointers, so a
		// second call finds null and only zeroes again.
		void* points = *(void**)((byte*)wire + 12);
		if (points != null)
		{
			delete(points);
		}
		*(int*)((byte*)wire + 12) = 0;
		*(int*)((byte*)wire + 16) = 0;
		*(int*)((byte*)wire + 20) = 0;
	}

	internal static unsafe short* FillShortRange(Standard.tc* allocator, short* start, uint count, short* value)
	{
		short* current = start;
		// Rereads *value on every step. For count 3, start through start+2 receive it and start+3
		// is returned; count 0 writes nothing and returns start.
		for (uint remaining = count; remaining > 0u; remaining--)
		{
			*current = *value;
			current++;
		}
		return start + count;
	}

	internal static unsafe sbyte* GetTsNilFlag(Standard.ts._Node* node)
	{
		// ts node layout: left 0, parent 4, right 8, the value from 12, the byte at 84 read by
		// GetTsColorFlag, and the nil flag at 85 tested by DestroyQuTree.
		return (sbyte*)node + 85;
	}

	internal static unsafe int* GetTsValuePointer(Standard.ts._Node* node)
	{
		return (int*)((byte*)node + 12);
	}

	internal static unsafe Standard.ts._Node** GetTsLeftLink(Standard.ts._Node* node)
	{
		return (Standard.ts._Node**)node;
	}

	internal static unsafe Standard.ts._Node** GetTsRightLink(Standard.ts._Node* node)
	{
		return (Standard.ts._Node**)((byte*)node + 8);
	}

	internal static unsafe Standard.qu.iterator* GetQuBeginIterator(Standard.qu* tree, Standard.qu.iterator* iterator)
	{
		*(int*)((byte*)iterator + 4) = *(int*)((byte*)tree + 24);
		*(int*)iterator = *(int*)tree;
		return iterator;
	}

	internal static unsafe Standard.ts._Node** GetQuHeadNode(Standard.qu* tree)
	{
		return (Standard.ts._Node**)(*(int*)((byte*)tree + 24) + 4);
	}

	internal static unsafe int* CastSyToIntPointer(Standard.sy* value)
	{
		return (int*)value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsIntLessThan(Standard.IntLess* comparer, int* left, int* right)
	{
		// Strict comparison of the two pointed ints; the comparer is not read.
		return *left < *right;
	}

	internal static unsafe void ReleaseQvBuffer(Standard.qv* container)
	{
		// ech runs first on the whole container; then the block at offset 20 is freed and its word
		// zeroed.
		ech(container);
		delete(*(void**)((byte*)container + 20));
		*(int*)((byte*)container + 20) = 0;
	}

	internal static unsafe Standard.tq* InitAuxContainerTq(Standard.tq* container, Standard.tl* allocator)
	{
		Standard._Aux_cont* proxy = (Standard._Aux_cont*)@new(4u);
		if (proxy != null)
		{
			*(int*)proxy = (int)container;
		}
		*(int*)container = (int)proxy;
		return container;
	}

	/// <summary>
	/// tu node layout: left 0, parent 4, right 8, the byte at 16 read by GetTuParentSlot, and the
	/// nil flag at 17.
	/// </summary>
	internal static unsafe sbyte* GetTuNilFlag(Standard.tu._Node* node)
	{
		return (sbyte*)node + 17;
	}

	internal static unsafe Standard.tu._Node** GetTuLeftLink(Standard.tu._Node* node)
	{
		return (Standard.tu._Node**)node;
	}

	internal static unsafe Standard.tu._Node** GetTuRightLink(Standard.tu._Node* node)
	{
		return (Standard.tu._Node**)((byte*)node + 8);
	}

	internal static unsafe Standard.tu._Node** GetQyHeadNode(Standard.qy* list)
	{
		return (Standard.tu._Node**)(*(int*)((byte*)list + 24) + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsQuConstIteratorEqual(Standard.qu.const_iterator* left, Standard.qu.const_iterator* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
	}

	internal static unsafe Standard.ts._Node* GetConstIteratorNode(Standard.qu.const_iterator* iterator)
	{
		// Returns the position word directly, without the container check the comparison helpers
		// make.
		return *(Standard.ts._Node**)((byte*)iterator + 4);
	}

	internal static unsafe void DeallocateShortBuffer(Standard.tg* allocator, short* buffer, uint count)
	{
		delete(buffer);
	}

	internal static unsafe sbyte* GetTsColorFlag(Standard.ts._Node* node)
	{
		return (sbyte*)node + 84;
	}

	internal static unsafe Standard.ts._Node** GetTsParentLink(Standard.ts._Node* node)
	{
		return (Standard.ts._Node**)((byte*)node + 4);
	}

	internal static unsafe Standard.ts._Node** GetQuSentinelNode(Standard.qu* tree)
	{
		// Like GetQuHeadNode but adds 8, giving the address of the right link of the node stored
		// at tree offset 24.
		return (Standard.ts._Node**)(*(int*)((byte*)tree + 24) + 8);
	}

	internal static unsafe void DeallocateTsNode(Standard.ug* allocator, Standard.ts._Node* node, uint count)
	{
		delete(node);
	}

	internal static unsafe void DeallocateTtNode(Standard.uh* allocator, Standard.tt._Node* node, uint count)
	{
		delete(node);
	}

	internal static unsafe sbyte* GetTuParentSlot(Standard.tu._Node* node)
	{
		return (sbyte*)node + 16;
	}

	internal static unsafe Standard.tu._Node** GetTuParentPointer(Standard.tu._Node* node)
	{
		return (Standard.tu._Node**)((byte*)node + 4);
	}

	internal static unsafe void DeallocateTuNode(Standard.ui* allocator, Standard.tu._Node* node, uint count)
	{
		delete(node);
	}

	internal static unsafe Standard.qu.const_iterator* IncrementQuConstIterator(Standard.qu.const_iterator* iterator)
	{
		// Advances in place through the Core routine and returns the same iterator, as a prefix
		// increment does; DecrementQuConstIterator works the same way backwards.
		IncrementQuConstIteratorCore(iterator);
		return iterator;
	}

	internal static unsafe Standard.qu.const_iterator* DecrementQuConstIterator(Standard.qu.const_iterator* iterator)
	{
		DecrementQuConstIteratorCore(iterator);
		return iterator;
	}

	internal static unsafe Standard.qy.const_iterator* InitQyConstIterator(Standard.qy.const_iterator* iterator, Standard.tu._Node* node, Standard.qy* list)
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

	internal static unsafe void ConstructWireInPlace(Standard.sc* allocator, Standard.ExtentVector* target, Standard.ExtentVector* source)
	{
		if (target == null)
		{
			return;
		}

		bool constructed = false;
		try
		{
			CopyConstructWire(target, source);
			constructed = true;
		}
		finally
		{
			// When CopyConstructWire throws, the partly built target is deleted instead of being left half
			// constructed; a null target is skipped entirely.
			if (!constructed)
			{
				delete(target, target);
			}
		}
	}

	internal static unsafe void DestroyQuTree(Standard.qu* tree, Standard.ts._Node* root)
	{
		Standard.ts._Node* node = root;
		// Before each node is deleted, its value at offset 12 is released through dzs on the
		// member 4 bytes into it, as ReleaseSyBuffer does. The recursion and stop test, on the
		// flag at 85, follow DestroyTreeSubtree.
		while (*((sbyte*)node + 85) == 0)
		{
			DestroyQuTree(tree, *(Standard.ts._Node**)((byte*)node + 8));
			Standard.ts._Node* next = *(Standard.ts._Node**)node;
			Standard.sy* value = (Standard.sy*)((byte*)node + 12);
			dzs((Standard.sv*)((byte*)value + 4));
			delete(node);
			node = next;
		}
	}

	internal static unsafe Standard.ts* InitTsFromValue(Standard.ts* tree, Standard.IntLess* comparer, Standard.tw* allocator)
	{
		// Uses the proxy pattern of InitAuxContainerJb; the comparer and allocator are not read.
		Standard._Aux_cont* proxy = (Standard._Aux_cont*)@new(4u);
		if (proxy != null)
		{
			*(int*)proxy = (int)tree;
		}
		*(int*)tree = (int)proxy;
		return tree;
	}
}
