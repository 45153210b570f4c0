/*
 * Gives raw-offset access to several kinds of native linked nodes, their containers and two-word
 * iterators, and passes native navigator data to managed wrapper objects. Each node has three
 * 4-byte links at offsets 0, 4 and 8, a value at +12 and flag bytes after the value. A container
 * keeps a pointer to its head node at +24. An iterator holds a container word followed by a node
 * word. The tree destroyers recurse through the +8 link and loop along the +0 link, freeing each
 * value and then its node. The navigator functions turn native strings into managed strings and
 * call AddItem on a wrapper found through a GCHandle that is stored inside the native model.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using Std;


internal unsafe partial class Module1
{
	/// <summary>
	/// Each iterator is two 4-byte words: word 0 is copied from the container's own word 0 by the
	/// Init*Iterator helpers, and word 1 is the node pointer. The method returns true only when the
	/// node words match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RhConstIteratorsEqual(Std.rh.const_iterator* e, Std.rh.const_iterator* _Right)
	{
		// Both iterators must carry the same non-zero container word. Example: {A,N1} against
		// {A,N1} passes the check and returns true, and {A,N1} against {A,N2} passes and returns
		// false. {0,N1}, or {A,..} against {B,..}, calls _invalid_parameter_noinfo.
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		// If the handler returns, the node words are still compared.
		return (byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Returns the address of the +0 link, the one the destroyers follow in their loop, so writing
	/// through it relinks the node in place.
	/// </summary>
	internal static unsafe Std.rk._Node** GetNodeFirstLink(Std.rk._Node* _Pnode)
	{
		return (Std.rk._Node**)_Pnode;
	}

	internal static unsafe Std.rk._Node** GetNodeSecondLink(Std.rk._Node* _Pnode)
	{
		// The +4 link lies between the other two. The destroyers never follow it.
		return (Std.rk._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe Std.rk._Node** GetNodeThirdLink(Std.rk._Node* _Pnode)
	{
		// The +8 link is the one the destroyers recurse into before they move along +0.
		return (Std.rk._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// The container pointer and the count are ignored. The value at +12 is left alone, so
	/// DestroyNodeValue has to run first, in the same order the destroyers use.
	/// </summary>
	internal static unsafe void FreeNodeStorage(Std.rl* e, Std.rk._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// A non-zero byte here makes the destroyers stop. With the flags at +44 and +45, the value at
	/// +12 can take at most 44 - 12 = 32 bytes.
	/// </summary>
	internal static unsafe sbyte* GetNodeIsNilFlag(Std.rk._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 45);
	}

	internal static unsafe sbyte* GetNodeColorFlag(Std.rk._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	/// <summary>
	/// Recursion covers the subtree under +8, and the loop walks the chain under +0, so recursion
	/// depth grows only along +8 links. The walk ends only at a node whose +45 byte is non-zero, so
	/// every chain must end in such a node rather than in null.
	/// </summary>
	internal static unsafe void DestroyNodeTree(Std.rh* e, Std.rk._Node* _Rootnode)
	{
		while (*(byte*)((nint)_Rootnode + 45) == 0)
		{
			DestroyNodeTree(e, (Std.rk._Node*)(*(int*)((nint)_Rootnode + 8)));
			// The node is saved before _Rootnode moves to its +0 link, because that link has to be
			// read before delete frees the memory that holds it.
			var rootnode = _Rootnode;
			_Rootnode = (Std.rk._Node*)(*(int*)_Rootnode);
			// The value goes first, while the node memory is still valid.
			DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)rootnode + 12));
			delete(rootnode);
		}
	}

	/// <summary>
	/// The word at +24 of the container is the head node pointer, read as a 4-byte int, so every
	/// pointer here is assumed to be 4 bytes. The method returns the address of the head's +8 link.
	/// </summary>
	internal static unsafe Std.rk._Node** GetHeadRightLink(Std.rh* e)
	{
		return (Std.rk._Node**)(*(int*)((nint)e + 24) + 8);
	}

	internal static unsafe Std.rk._Node** GetHeadLeftLink(Std.rh* e)
	{
		// Address of the head node's +4 link, found through the same +24 word.
		return (Std.rk._Node**)(*(int*)((nint)e + 24) + 4);
	}

	internal static unsafe void DestroyNodeValue(Std.rl* e, Std.rk._Node* _Ptr)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)_Ptr + 12));
	}

	/// <summary>
	/// Returns the node word without the container check that the comparison helpers make.
	/// </summary>
	internal static unsafe Std.rk._Node* GetConstIteratorNode(Std.rh.const_iterator* e)
	{
		return (Std.rk._Node*)(*(int*)((nint)e + 4));
	}

	internal static unsafe void DestroyStoredValue(Std.ri* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)e);
	}

	/// <summary>
	/// Four native ANSI strings are each built from their begin and end pointers. namePresentation
	/// is already managed, and nativePointer is passed through unchanged. The wrapper comes from a
	/// GCHandle stored as a 4-byte int at +44 of the model, and the cast throws
	/// InvalidCastException if the target is not a NavigatorModelWrapper.
	/// </summary>
	internal static unsafe void AddElectricalNavigatorItem(Product2.usr.ElectricalNavigatorModel* e, Std.NativeDiagnosticCode* name, Std.NativeDiagnosticCode* parent, string namePresentation, Std.NativeDiagnosticCode* type, Std.NativeDiagnosticCode* icon, void* nativePointer)
	{
		string iconText = AnsiRangeToString(GetAnsiBegin(icon), GetAnsiEnd(icon));
		string typeText = AnsiRangeToString(GetAnsiBegin(type), GetAnsiEnd(type));
		string parentText = AnsiRangeToString(GetAnsiBegin(parent), GetAnsiEnd(parent));
		string nameText = AnsiRangeToString(GetAnsiBegin(name), GetAnsiEnd(name));
		// The stored int is widened to IntPtr and turned back into a GCHandle. A zero word, such
		// as one left by FreeWrapperHandle, is rejected by GCHandle with
		// InvalidOperationException.
		IntPtr intPtr = new IntPtr(*(int*)((nint)e + 44));
		GCHandle gchandle = (GCHandle)intPtr;
		((NavigatorModelWrapper)gchandle.Target).AddItem(nameText, parentText, namePresentation, typeText, iconText, nativePointer);
	}

	/// <summary>
	/// Frees the handle held in word 0 of e and then zeros that word, so the slot no longer names a
	/// released handle. A second call reaches the zero conversion and throws.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeWrapperHandle(sb* e)
	{
		IntPtr intPtr = new IntPtr(*(int*)e);
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Free();
		*(int*)e = 0;
	}

	/// <summary>
	/// Reads the same word as FreeWrapperHandle, so it works only before that call. The target must
	/// be an ElectricalNavigatorModelWrapper.
	/// </summary>
	internal static unsafe ElectricalNavigatorModelWrapper GetElectricalNavigatorWrapper(sb* e)
	{
		IntPtr intPtr = new IntPtr(*(int*)e);
		GCHandle gchandle = (GCHandle)intPtr;
		return (ElectricalNavigatorModelWrapper)gchandle.Target;
	}

	/// <summary>
	/// Fills p with {container word 0, head node from container +24}. Because word 0 comes from the
	/// container, iterators made this way on the same container pass the container check in the
	/// comparison helpers. Returns p so the call can be chained.
	/// </summary>
	internal static unsafe Std.rn.iterator* InitRnIterator(Std.rn* e, Std.rn.iterator* p)
	{
		*(int*)((nint)p + 4) = *(int*)((nint)e + 24);
		*(int*)p = *(int*)e;
		return p;
	}

	internal static unsafe Std.ro.iterator* InitRoIterator(Std.ro* e, Std.ro.iterator* p)
	{
		*(int*)((nint)p + 4) = *(int*)((nint)e + 24);
		*(int*)p = *(int*)e;
		return p;
	}

	internal static unsafe Std.rp.iterator* InitRpIterator(Std.rp* e, Std.rp.iterator* p)
	{
		*(int*)((nint)p + 4) = *(int*)((nint)e + 24);
		*(int*)p = *(int*)e;
		return p;
	}

	internal static unsafe Std.rq.iterator* InitRqIterator(Std.rq* e, Std.rq.iterator* p)
	{
		*(int*)((nint)p + 4) = *(int*)((nint)e + 24);
		*(int*)p = *(int*)e;
		return p;
	}

	/// <summary>
	/// Same two writes as InitRnIterator, here for sc containers.
	/// </summary>
	internal static unsafe Std.sc.iterator* InitScIterator(Std.sc* e, Std.sc.iterator* p)
	{
		*(int*)((nint)p + 4) = *(int*)((nint)e + 24);
		*(int*)p = *(int*)e;
		return p;
	}

	/// <summary>
	/// Unlike the other Init helpers, the node word is taken from +20 of the container, not +24.
	/// </summary>
	internal static unsafe Std.sd.se* InitSdIterator(Std.sd* e, Std.sd.se* p)
	{
		*(int*)((nint)p + 4) = *(int*)((nint)e + 20);
		*(int*)p = *(int*)e;
		return p;
	}

	/// <summary>
	/// With word 0 zeroed, any later SeIteratorsNotEqual call on this iterator goes to the handler,
	/// because the container word must be non-zero.
	/// </summary>
	internal static unsafe Std.sd.se* ResetSeIterator(Std.sd.se* e)
	{
		*(int*)e = 0;
		*(int*)((nint)e + 4) = 0;
		return e;
	}

	/// <summary>
	/// Same container check as the Equal helpers, with the result inverted: {A,N1} against {A,N2}
	/// returns true, and {A,N1} against {A,N1} returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SeIteratorsNotEqual(Std.sd.se* e, Std.sd.se* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		// The inner byte is 1 when the nodes match, and comparing it with 0 flips it.
		return (byte)((byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RrConstIteratorsNotEqual(Std.rr.const_iterator* e, Std.rr.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RqConstIteratorsNotEqual(Std.rq.const_iterator* e, Std.rq.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// Once zeroed, the iterator fails the non-zero container check in RoConstIteratorsNotEqual
	/// until it is initialised again.
	/// </summary>
	internal static unsafe Std.ro.const_iterator* ZeroRoConstIterator(Std.ro.const_iterator* e)
	{
		*(int*)e = 0;
		*(int*)((nint)e + 4) = 0;
		return e;
	}

	/// <summary>
	/// Returns the same pointer after klf runs on it, so the call can be chained.
	/// </summary>
	internal static unsafe Std.ro.const_iterator* ReleaseRoConstIterator(Std.ro.const_iterator* e)
	{
		klf(e);
		return e;
	}

	/// <summary>
	/// Inverted node comparison after the shared container check, as in SeIteratorsNotEqual.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RoConstIteratorsNotEqual(Std.ro.const_iterator* e, Std.ro.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScConstIteratorsNotEqual(Std.sc.const_iterator* e, Std.sc.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RpConstIteratorsNotEqual(Std.rp.const_iterator* e, Std.rp.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RnConstIteratorsNotEqual(Std.rn.const_iterator* e, Std.rn.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	internal static unsafe void DestroySlValue(Std.sl* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)e);
	}

	/// <summary>
	/// Deletes the address stored as a 4-byte int in word 0. Unlike FreeWrapperHandle, it leaves
	/// that word unchanged.
	/// </summary>
	internal static unsafe void FreeSmHandle(Std.sm* e)
	{
		delete((void*)(*(int*)e));
	}

	internal static unsafe void DestroySiValue(Std.si* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)e);
	}

	internal static unsafe void FreeSnHandle(Std.sn* e)
	{
		delete((void*)(*(int*)e));
	}

	internal static unsafe void DestroySkValue(Std.sk* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)e);
	}

	internal static unsafe void FreeSoHandle(Std.so* e)
	{
		delete((void*)(*(int*)e));
	}

	internal static unsafe void FreeSpHandle(Std.sp* e)
	{
		delete((void*)(*(int*)e));
	}

	internal static unsafe void FreeSqHandle(Std.sq* e)
	{
		delete((void*)(*(int*)e));
	}

	internal static unsafe void FreeSrHandle(Std.sr* e)
	{
		delete((void*)(*(int*)e));
	}

	/// <summary>
	/// Values for these node types start at +12, just past the three 4-byte links (3 × 4 = 12).
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* GetQhNodeValue(Std.qh._Node* _Pnode)
	{
		return (Std.NativeDiagnosticCode*)((nint)_Pnode + 12);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetSsNodeValue(Std.ss._Node* _Pnode)
	{
		return (Std.NativeDiagnosticCode*)((nint)_Pnode + 12);
	}

	/// <summary>
	/// Same walk as DestroyNodeTree, for ss nodes: recurse on +8, loop on +0, stop at the +45 flag,
	/// free the value at +12 and then the node.
	/// </summary>
	internal static unsafe void DestroySsTree(Std.rn* e, Std.ss._Node* _Rootnode)
	{
		while (*(byte*)((nint)_Rootnode + 45) == 0)
		{
			DestroySsTree(e, (Std.ss._Node*)(*(int*)((nint)_Rootnode + 8)));
			var rootnode = _Rootnode;
			_Rootnode = (Std.ss._Node*)(*(int*)_Rootnode);
			DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)rootnode + 12));
			delete(rootnode);
		}
	}

	/// <summary>
	/// Head pointer at +24 of the rn container; this returns the address of the head's +8 link.
	/// </summary>
	internal static unsafe Std.ss._Node** GetRnHeadRightLink(Std.rn* e)
	{
		return (Std.ss._Node**)(*(int*)((nint)e + 24) + 8);
	}

	internal static unsafe Std.ss._Node** GetRnHeadLeftLink(Std.rn* e)
	{
		return (Std.ss._Node**)(*(int*)((nint)e + 24) + 4);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetStNodeValue(Std.st._Node* _Pnode)
	{
		return (Std.NativeDiagnosticCode*)((nint)_Pnode + 12);
	}

	/// <summary>
	/// Same walk for st nodes inside an ro container.
	/// </summary>
	internal static unsafe void DestroyStTree(Std.ro* e, Std.st._Node* _Rootnode)
	{
		while (*(byte*)((nint)_Rootnode + 45) == 0)
		{
			DestroyStTree(e, (Std.st._Node*)(*(int*)((nint)_Rootnode + 8)));
			var rootnode = _Rootnode;
			_Rootnode = (Std.st._Node*)(*(int*)_Rootnode);
			DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)rootnode + 12));
			delete(rootnode);
		}
	}

	internal static unsafe Std.st._Node** GetRoHeadRightLink(Std.ro* e)
	{
		return (Std.st._Node**)(*(int*)((nint)e + 24) + 8);
	}

	internal static unsafe Std.st._Node** GetRoHeadLeftLink(Std.ro* e)
	{
		return (Std.st._Node**)(*(int*)((nint)e + 24) + 4);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetSuNodeValue(Std.su._Node* _Pnode)
	{
		return (Std.NativeDiagnosticCode*)((nint)_Pnode + 12);
	}

	/// <summary>
	/// Same walk for su nodes inside an rp container.
	/// </summary>
	internal static unsafe void DestroySuTree(Std.rp* e, Std.su._Node* _Rootnode)
	{
		while (*(byte*)((nint)_Rootnode + 45) == 0)
		{
			DestroySuTree(e, (Std.su._Node*)(*(int*)((nint)_Rootnode + 8)));
			var rootnode = _Rootnode;
			_Rootnode = (Std.su._Node*)(*(int*)_Rootnode);
			DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)rootnode + 12));
			delete(rootnode);
		}
	}

	internal static unsafe Std.su._Node** GetRpHeadRightLink(Std.rp* e)
	{
		return (Std.su._Node**)(*(int*)((nint)e + 24) + 8);
	}

	internal static unsafe Std.su._Node** GetRpHeadLeftLink(Std.rp* e)
	{
		return (Std.su._Node**)(*(int*)((nint)e + 24) + 4);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetRkNodeValue(Std.rk._Node* _Pnode)
	{
		return (Std.NativeDiagnosticCode*)((nint)_Pnode + 12);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetSvNodeValue(Std.sv._Node* _Pnode)
	{
		return (Std.NativeDiagnosticCode*)((nint)_Pnode + 12);
	}

	/// <summary>
	/// Same walk as the other tree destroyers, but this node type is larger: the stop flag sits at
	/// +69 and the value at +12 is torn down by kjl instead of DestroyAnsiString.
	/// </summary>
	internal static unsafe void DestroySvTree(Std.rq* e, Std.sv._Node* _Rootnode)
	{
		while (*(byte*)((nint)_Rootnode + 69) == 0)
		{
			// The node stays allocated while its +8 subtree is destroyed, and it is freed only
			// after that call returns.
			DestroySvTree(e, (Std.sv._Node*)(*(int*)((nint)_Rootnode + 8)));
			var rootnode = _Rootnode;
			_Rootnode = (Std.sv._Node*)(*(int*)_Rootnode);
			kjl((Std.sh*)((nint)rootnode + 12));
			delete(rootnode);
		}
	}

	/// <summary>
	/// Head link accessors for the rq container, which holds the larger sv nodes.
	/// </summary>
	internal static unsafe Std.sv._Node** GetRqHeadRightLink(Std.rq* e)
	{
		return (Std.sv._Node**)(*(int*)((nint)e + 24) + 8);
	}

	internal static unsafe Std.sv._Node** GetRqHeadLeftLink(Std.rq* e)
	{
		return (Std.sv._Node**)(*(int*)((nint)e + 24) + 4);
	}

	/// <summary>
	/// sx nodes keep their flags at +68 and +69, 24 bytes later than the +44 and +45 nodes, so
	/// their value can span up to 68 - 12 = 56 bytes.
	/// </summary>
	internal static unsafe sbyte* GetSxNodeIsNilFlag(Std.sx._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 69);
	}

	internal static unsafe Std.sx._Node** GetSxNodeFirstLink(Std.sx._Node* _Pnode)
	{
		return (Std.sx._Node**)_Pnode;
	}

	internal static unsafe Std.sx._Node** GetSxNodeThirdLink(Std.sx._Node* _Pnode)
	{
		return (Std.sx._Node**)((nint)_Pnode + 8);
	}

	internal static unsafe Std.sx._Node** GetRsHeadLeftLink(Std.rs* e)
	{
		return (Std.sx._Node**)(*(int*)((nint)e + 24) + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RsConstIteratorsEqual(Std.rs.const_iterator* e, Std.rs.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RqConstIteratorsEqual(Std.rq.const_iterator* e, Std.rq.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Returns the node word as an sv node pointer, with no container check.
	/// </summary>
	internal static unsafe Std.sv._Node* GetRqConstIteratorNode(Std.rq.const_iterator* e)
	{
		return (Std.sv._Node*)(*(int*)((nint)e + 4));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RoConstIteratorsEqual(Std.ro.const_iterator* e, Std.ro.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	internal static unsafe Std.st._Node* GetRoConstIteratorNode(Std.ro.const_iterator* e)
	{
		return (Std.st._Node*)(*(int*)((nint)e + 4));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScConstIteratorsEqual(Std.sc.const_iterator* e, Std.sc.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RpConstIteratorsEqual(Std.rp.const_iterator* e, Std.rp.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	internal static unsafe Std.su._Node* GetRpConstIteratorNode(Std.rp.const_iterator* e)
	{
		return (Std.su._Node*)(*(int*)((nint)e + 4));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RnConstIteratorsEqual(Std.rn.const_iterator* e, Std.rn.const_iterator* _Right)
	{
		if ((uint)(*(int*)e) == 0u || (byte)(*(int*)e == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)(*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
	}

	internal static unsafe Std.ss._Node* GetRnConstIteratorNode(Std.rn.const_iterator* e)
	{
		return (Std.ss._Node*)(*(int*)((nint)e + 4));
	}

	/// <summary>
	/// Pointer reinterpretation only; no data is copied or converted.
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* CastRcToValue(Std.rc* _Val)
	{
		return (Std.NativeDiagnosticCode*)_Val;
	}

	internal static unsafe sbyte* GetSsNodeIsNilFlag(Std.ss._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 45);
	}

	internal static unsafe Std.ss._Node** GetSsNodeFirstLink(Std.ss._Node* _Pnode)
	{
		return (Std.ss._Node**)_Pnode;
	}

	internal static unsafe Std.ss._Node** GetSsNodeSecondLink(Std.ss._Node* _Pnode)
	{
		return (Std.ss._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe Std.ss._Node** GetSsNodeThirdLink(Std.ss._Node* _Pnode)
	{
		return (Std.ss._Node**)((nint)_Pnode + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* CastSlToValue(Std.sl* _Val)
	{
		return (Std.NativeDiagnosticCode*)_Val;
	}

	/// <summary>
	/// Both e and the count are ignored, and the node value must already be destroyed.
	/// </summary>
	internal static unsafe void FreeSsNodeStorage(Std.tc* e, Std.ss._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void DestroySsNodeValue(Std.tc* e, Std.ss._Node* _Ptr)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)_Ptr + 12));
	}

	internal static unsafe sbyte* GetStNodeIsNilFlag(Std.st._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 45);
	}

	internal static unsafe Std.st._Node** GetStNodeFirstLink(Std.st._Node* _Pnode)
	{
		return (Std.st._Node**)_Pnode;
	}

	internal static unsafe Std.st._Node** GetStNodeSecondLink(Std.st._Node* _Pnode)
	{
		return (Std.st._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe Std.st._Node** GetStNodeThirdLink(Std.st._Node* _Pnode)
	{
		return (Std.st._Node**)((nint)_Pnode + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* CastSiToValue(Std.si* _Val)
	{
		return (Std.NativeDiagnosticCode*)_Val;
	}

	internal static unsafe void FreeStNodeStorage(Std.te* e, Std.st._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void DestroyStNodeValue(Std.te* e, Std.st._Node* _Ptr)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)_Ptr + 12));
	}

	internal static unsafe sbyte* GetSuNodeIsNilFlag(Std.su._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 45);
	}

	internal static unsafe Std.su._Node** GetSuNodeFirstLink(Std.su._Node* _Pnode)
	{
		return (Std.su._Node**)_Pnode;
	}

	internal static unsafe Std.su._Node** GetSuNodeSecondLink(Std.su._Node* _Pnode)
	{
		return (Std.su._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe Std.su._Node** GetSuNodeThirdLink(Std.su._Node* _Pnode)
	{
		return (Std.su._Node**)((nint)_Pnode + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* CastSkToValue(Std.sk* _Val)
	{
		return (Std.NativeDiagnosticCode*)_Val;
	}

	internal static unsafe void FreeSuNodeStorage(Std.tg* e, Std.su._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void DestroySuNodeValue(Std.tg* e, Std.su._Node* _Ptr)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)_Ptr + 12));
	}

	internal static unsafe Std.NativeDiagnosticCode* CastRiToValue(Std.ri* _Val)
	{
		return (Std.NativeDiagnosticCode*)_Val;
	}

	/// <summary>
	/// The flag is at +69, matching sx nodes and the limit DestroySvTree checks.
	/// </summary>
	internal static unsafe sbyte* GetSvNodeIsNilFlag(Std.sv._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 69);
	}

	internal static unsafe Std.sv._Node** GetSvNodeFirstLink(Std.sv._Node* _Pnode)
	{
		return (Std.sv._Node**)_Pnode;
	}

	internal static unsafe Std.sv._Node** GetSvNodeSecondLink(Std.sv._Node* _Pnode)
	{
		return (Std.sv._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe Std.sv._Node** GetSvNodeThirdLink(Std.sv._Node* _Pnode)
	{
		return (Std.sv._Node**)((nint)_Pnode + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* CastShToValue(Std.sh* _Val)
	{
		return (Std.NativeDiagnosticCode*)_Val;
	}

	internal static unsafe void FreeSvNodeStorage(Std.tj* e, Std.sv._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void DestroySvNodeValue(Std.tj* e, Std.sv._Node* _Ptr)
	{
		// sv values are destroyed with kjl, the same call DestroySvTree makes on each node.
		kjl((Std.sh*)((nint)_Ptr + 12));
	}

	internal static unsafe Std.sy._Node** GetSyNodeFirstLink(Std.sy._Node* _Pnode)
	{
		return (Std.sy._Node**)_Pnode;
	}

	/// <summary>
	/// Runs kpg on e and returns e unchanged, so the call can be chained; the Reset and Advance
	/// wrappers below follow the same pattern.
	/// </summary>
	internal static unsafe Std.rh.const_iterator* ResetRhConstIterator(Std.rh.const_iterator* e)
	{
		kpg(e);
		return e;
	}

	internal static unsafe Std.os.const_iterator* ResetOsConstIterator(Std.os.const_iterator* e)
	{
		kph(e);
		return e;
	}

	internal static unsafe sbyte* GetSwNodeIsNilFlag(Std.sw._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 45);
	}

	internal static unsafe Std.sw._Node** GetSwNodeFirstLink(Std.sw._Node* _Pnode)
	{
		return (Std.sw._Node**)_Pnode;
	}

	internal static unsafe Std.sw._Node** GetSwNodeSecondLink(Std.sw._Node* _Pnode)
	{
		return (Std.sw._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe Std.sw._Node** GetSwNodeThirdLink(Std.sw._Node* _Pnode)
	{
		return (Std.sw._Node**)((nint)_Pnode + 8);
	}

	internal static unsafe Std.sw._Node** GetRrHeadLeftLink(Std.rr* e)
	{
		return (Std.sw._Node**)(*(int*)((nint)e + 24) + 4);
	}

	internal static unsafe void FreeSwNodeStorage(Std.tk* e, Std.sw._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe sbyte* GetSxNodeColorFlag(Std.sx._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 68);
	}

	internal static unsafe Std.sx._Node** GetSxNodeSecondLink(Std.sx._Node* _Pnode)
	{
		return (Std.sx._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe void FreeSxNodeStorage(Std.tl* e, Std.sx._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Returns the pointer it was given, so the advanced iterator can be used directly in an
	/// expression.
	/// </summary>
	internal static unsafe Std.rq.const_iterator* AdvanceRqConstIterator(Std.rq.const_iterator* e)
	{
		kpn(e);
		return e;
	}

	internal static unsafe Std.rq.const_iterator* ResetRqConstIterator(Std.rq.const_iterator* e)
	{
		kpm(e);
		return e;
	}

	internal static unsafe Std.ro.const_iterator* ResetRoConstIterator(Std.ro.const_iterator* e)
	{
		kpo(e);
		return e;
	}

	internal static unsafe Std.sc.const_iterator* ResetScConstIterator(Std.sc.const_iterator* e)
	{
		kpp(e);
		return e;
	}

	internal static unsafe Std.rp.const_iterator* AdvanceRpConstIterator(Std.rp.const_iterator* e)
	{
		kpr(e);
		return e;
	}

	internal static unsafe Std.rp.const_iterator* ResetRpConstIterator(Std.rp.const_iterator* e)
	{
		kpq(e);
		return e;
	}

	internal static unsafe Std.rn.const_iterator* AdvanceRnConstIterator(Std.rn.const_iterator* e)
	{
		kpt(e);
		return e;
	}

	internal static unsafe Std.rn.const_iterator* ResetRnConstIterator(Std.rn.const_iterator* e)
	{
		kps(e);
		return e;
	}

	/// <summary>
	/// Color bytes sit at +44 for ss, st, su and sw nodes, one byte before their +45 flags.
	/// </summary>
	internal static unsafe sbyte* GetSsNodeColorFlag(Std.ss._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	internal static unsafe sbyte* GetStNodeColorFlag(Std.st._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	internal static unsafe sbyte* GetSuNodeColorFlag(Std.su._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	internal static unsafe sbyte* GetSvNodeColorFlag(Std.sv._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 68);
	}

	internal static unsafe sbyte* GetSwNodeColorFlag(Std.sw._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	/// <summary>
	/// Same walk for sw nodes inside an rr container: recurse on +8, loop on +0, stop at the +45
	/// flag.
	/// </summary>
	internal static unsafe void DestroySwTree(Std.rr* e, Std.sw._Node* _Rootnode)
	{
		while (*(byte*)((nint)_Rootnode + 45) == 0)
		{
			DestroySwTree(e, (Std.sw._Node*)(*(int*)((nint)_Rootnode + 8)));
			var rootnode = _Rootnode;
			_Rootnode = (Std.sw._Node*)(*(int*)_Rootnode);
			DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)rootnode + 12));
			delete(rootnode);
		}
	}

	/// <summary>
	/// sy nodes keep this byte at +73, further along than the +68 used by sv and sx nodes.
	/// </summary>
	internal static unsafe sbyte* GetSyNodeColorFlag(Std.sy._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 73);
	}

	internal static unsafe Std.sy._Node** GetSyNodeSecondLink(Std.sy._Node* _Pnode)
	{
		return (Std.sy._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe Std.sy._Node** GetSyNodeThirdLink(Std.sy._Node* _Pnode)
	{
		return (Std.sy._Node**)((nint)_Pnode + 8);
	}

	internal static unsafe void DestroySwNodeValue(Std.tk* e, Std.sw._Node* _Ptr)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)_Ptr + 12));
	}

	internal static unsafe void DestroySfValue(Std.sf* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)e);
	}

	/// <summary>
	/// Inserts the range [_First, _Last) before _Where. The forward-iterator tag selects the
	/// overload of InsertForwardRange that is called.
	/// </summary>
	internal static unsafe void InsertRangeAtPosition(Std.bp* e, Std.bp.bq _Where, Std.bp.bq _First, Std.bp.bq _Last)
	{
		Std.forward_iterator_tag _Tag = default(Std.forward_iterator_tag);
		InsertForwardRange(e, _Where, _First, _Last, _Tag);
	}

	/// <summary>
	/// The presenter pointer is not used, and every call returns a new wrapper instance.
	/// </summary>
	internal static unsafe IModelWrapper CreateElectricalNavigatorWrapper(Product2.usr.ElectricalNavigatorPresenter* e)
	{
		return new ElectricalNavigatorModelWrapper();
	}

	/// <summary>
	/// Works like AddElectricalNavigatorItem, except that the presentation text arrives as a native
	/// wide string, the handle is read from +80, and null is passed as the native pointer.
	/// </summary>
	internal static unsafe void AddSpecificationItem(Product2.usr.SpecificationNavigatorModel* e, Std.NativeDiagnosticCode* name, Std.NativeDiagnosticCode* parent, Std.NativeString* namePresentation, Std.NativeDiagnosticCode* type, Std.NativeDiagnosticCode* icon)
	{
		// The length and the character pointer are both read before the range check, which only
		// guards the int cast below.
		uint presentationLength = GetWideLength(namePresentation);
		string iconText = AnsiRangeToString(GetAnsiBegin(icon), GetAnsiEnd(icon));
		string typeText = AnsiRangeToString(GetAnsiBegin(type), GetAnsiEnd(type));
		char* presentationChars = GetWideChars(namePresentation);
		// Without this check, a length above int.MaxValue would wrap to a negative value in the
		// cast: 2147483648 would become -2147483648.
		if (presentationLength > int.MaxValue)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		// Copies exactly presentationLength characters, so the native text does not need a terminator. For
		// example, presentationLength = 5 copies five chars starting at presentationChars.
		string presentationText = new string(presentationChars, 0, (int)presentationLength);
		string parentText = AnsiRangeToString(GetAnsiBegin(parent), GetAnsiEnd(parent));
		string nameText = AnsiRangeToString(GetAnsiBegin(name), GetAnsiEnd(name));
		// The specification model stores its GCHandle at +80, not at +44 as the electrical model
		// does.
		IntPtr intPtr = new IntPtr(*(int*)((nint)e + 80));
		GCHandle gchandle = (GCHandle)intPtr;
		((NavigatorModelWrapper)gchandle.Target).AddItem(nameText, parentText, presentationText, typeText, iconText, null);
	}

	/// <summary>
	/// Same release-then-zero sequence as FreeWrapperHandle, for the specification wrapper's handle
	/// slot.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeSpecificationWrapperHandle(to* e)
	{
		IntPtr intPtr = new IntPtr(*(int*)e);
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Free();
		*(int*)e = 0;
	}

	internal static unsafe IModelWrapper CreateSpecificationWrapper(Product2.usr.SpecificationNavigatorPresenter* e)
	{
		return new SpecificationNavigatorModelWrapper();
	}

	/// <summary>
	/// The factory pointer is ignored; the result is whatever GetOrCreateProductManager returns,
	/// cast to IBSProduct*.
	/// </summary>
	internal static unsafe Product2.IBSProduct* GetBsProduct(Product2.ProductFactory* e)
	{
		return (Product2.IBSProduct*)GetOrCreateProductManager();
	}

	/// <summary>
	/// e is ignored here as well, and the instance comes from GetUsProductInstance.
	/// </summary>
	internal static unsafe Product2.IUSProduct* GetUsProduct(Product2.ProductFactory* e)
	{
		return (Product2.IUSProduct*)GetUsProductInstance();
	}

	internal static unsafe Product2.ProductFactory* getProductFactory()
	{
		return GetProductFactoryInstance();
	}

	/// <summary>
	/// Returns the same pointer as getProductFactory, reinterpreted as IUSFactory*, so both calls
	/// refer to one object.
	/// </summary>
	internal static unsafe UserFramework2.IUSFactory* getIUSFactory()
	{
		return (UserFramework2.IUSFactory*)GetProductFactoryInstance();
	}
}
