/*
 * Gives access at fixed byte offsets to native objects held as raw pointers: diagnostic request
 * objects, product specification fields, tree nodes and iterator pairs. Each accessor adds a byte
 * offset to the object pointer, and pointer fields are read and written as 32-bit ints, so the
 * offsets assume 4-byte pointer slots. The Allocate...Holder methods link an owner word to a new
 * 4-byte block that points back to the owner. CopyAcoIterator copies that owner word into an
 * iterator, where the iterator equality methods check it. The Destroy...Tree methods free node
 * trees, releasing string values inside nodes before each node's memory.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal static unsafe Std.acz* AllocateAczHolder(Std.acz* e, Std.acu* _Al)
	{
		// Four bytes is exactly one 32-bit slot, enough for the back pointer to e.
		void* memory = @new(4u);
		Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
		// constructed becomes true only once the block is filled. An exception before that point
		// leaves it false, and the finally then releases the block instead of leaking it.
		bool constructed = false;
		Std._Aux_cont* container;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)e;
				container = (Std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				// This delete runs only on the exception path. On normal completion the block
				// stays alive, owned through e's first word.
				delete((void*)auxBlock, memory);
			}
		}
		*(int*)e = (int)container;
		return e;
	}

	/// <summary>
	/// Same linking as AllocateAczHolder, here for adg: e's first word ends up holding a new block
	/// whose first word holds e.
	/// </summary>
	internal static unsafe Std.adg* AllocateAdgHolder(Std.adg* e, Std.ada* _Al)
	{
		void* memory = @new(4u);
		Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
		bool constructed = false;
		Std._Aux_cont* container;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)e;
				container = (Std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)auxBlock, memory);
			}
		}
		*(int*)e = (int)container;
		return e;
	}

	/// <summary>
	/// Reads the node pointer from the iterator's second 32-bit word at offset 4, the word that the
	/// equality methods compare.
	/// </summary>
	internal static unsafe Std.sy._Node* GetIteratorNode2(Std.sc.const_iterator* e)
	{
		return (Std.sy._Node*)(*(int*)((nint)e + 4));
	}

	/// <summary>
	/// Both iterators must share the same nonzero owner word at offset 0; otherwise
	/// _invalid_parameter_noinfo is called. Equality is then decided only by the node words at
	/// offset 4. Example: owners 0x100 and 0x100 with nodes 0x20 and 0x20 give true. An owner of 0
	/// reaches the invalid-parameter call first. The result is marshalled as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreAcoIteratorsEqual2(Std.aco.const_iterator* e, Std.aco.const_iterator* _Right)
	{
		uint owner = (uint)(*(int*)e);
		int hasOwner;
		// hasOwner is 0 for a null owner word and 1 otherwise. Together with the owner match, it
		// forms the precondition tested next.
		if (owner == 0u)
		{
			hasOwner = 0;
		}
		else
		{
			hasOwner = 1;
		}
		if ((byte)hasOwner == 0 || (int)owner != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		// If _invalid_parameter_noinfo returns, the node comparison still runs.
		return *(int*)((nint)e + 4) == *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// Same linking as AllocateAczHolder, here for adm.
	/// </summary>
	internal static unsafe Std.adm* AllocateAdmHolder(Std.adm* e, Std.adh* _Al)
	{
		void* memory = @new(4u);
		Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
		bool constructed = false;
		Std._Aux_cont* container;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)e;
				container = (Std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)auxBlock, memory);
			}
		}
		*(int*)e = (int)container;
		return e;
	}

	/// <summary>
	/// Loads the pointer stored at offset 24 of e and returns an address 8 bytes into the node it
	/// points to. The result is a link slot inside that node, not the node pointer itself. Example:
	/// if offset 24 holds 0x1000, the result is 0x1008.
	/// </summary>
	internal static unsafe Std.sy._Node** GetHeadLinkPointer(Std.sc* e)
	{
		return (Std.sy._Node**)(*(int*)((nint)e + 24) + 8);
	}

	/// <summary>
	/// Only a cast: the same address is returned under the other type.
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* AsVectorPointer(Std.sj* _Val)
	{
		return (Std.NativeDiagnosticCode*)_Val;
	}

	/// <summary>
	/// Neither the allocator e nor the count argument is used; the node is released with a single
	/// delete whatever the count.
	/// </summary>
	internal static unsafe void DeallocateSyNode(Std.adt* e, Std.sy._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Like DeallocateSyNode, this ignores e and the count.
	/// </summary>
	internal static unsafe void DeallocateAdnNode(Std.adu* e, Std.adn._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe void DeallocateAdoNode(Std.adv* e, Std.ado._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// The node's own address doubles as the address of its link word at offset 0.
	/// </summary>
	internal static unsafe Std.adq._Node** NodeAsLinkPointer(Std.adq._Node* _Pnode)
	{
		return (Std.adq._Node**)_Pnode;
	}

	/// <summary>
	/// Calls mrc on the iterator in place, then returns the same pointer so the call can be
	/// chained.
	/// </summary>
	internal static unsafe Std.sc.const_iterator* NormalizeConstIterator(Std.sc.const_iterator* e)
	{
		mrc(e);
		return e;
	}

	internal static unsafe void DeallocateAdpNode(Std.adw* e, Std.adp._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Returns the byte at offset 72. The next byte, at 73, is the one DestroyTree tests to stop
	/// its walk.
	/// </summary>
	internal static unsafe sbyte* GetNodeValueAddress(Std.sy._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 72);
	}

	/// <summary>
	/// Same as GetHeadLinkPointer, but 4 bytes in instead of 8: with 0x1000 stored at offset 24 of
	/// e, it returns 0x1004.
	/// </summary>
	internal static unsafe Std.sy._Node** GetSentinelLinkPointer(Std.sc* e)
	{
		return (Std.sy._Node**)(*(int*)((nint)e + 24) + 4);
	}

	/// <summary>
	/// For adq nodes, DestroyAdqTree tests the byte at 45 to stop its walk. This accessor returns
	/// 45, while GetNodeFlagAdqAddress returns 44.
	/// </summary>
	internal static unsafe sbyte* GetNodeFlagAddress2(Std.adq._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 45);
	}

	/// <summary>
	/// adq nodes keep link words at offsets 0, 4 and 8. DestroyAdqTree recurses through the word at
	/// 8 and loops along the word at 0.
	/// </summary>
	internal static unsafe Std.adq._Node** GetNodeLeftLink2(Std.adq._Node* _Pnode)
	{
		return (Std.adq._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe Std.adq._Node** GetNodeRightLink2(Std.adq._Node* _Pnode)
	{
		return (Std.adq._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// Frees a node tree. For each node along the chain of offset-0 links, it first recurses into
	/// the subtree at offset 8, then calls mpm on the value at offset 12 and deletes the node. A
	/// nonzero byte at offset 73 ends the walk, so a node with that byte set is never freed here,
	/// including the starting node. Recursion depth grows only along offset-8 links, because the
	/// loop handles the offset-0 chain.
	/// </summary>
	internal static unsafe void DestroyTree(Std.sc* e, Std.sy._Node* _Rootnode)
	{
		Std.sy._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 73) == 0)
		{
			do
			{
				DestroyTree(e, (Std.sy._Node*)(*(int*)((nint)node + 8)));
				// The next node is read before the delete, because the link word lives inside the
				// memory about to be freed.
				node = (Std.sy._Node*)(*(int*)node);
				// The value at offset 12 is cleaned up first, while the node memory that holds it
				// is still allocated.
				mpm((Std.sj*)((nint)_Rootnode + 12));
				delete((void*)_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((nint)node + 73) == 0);
		}
	}

	/// <summary>
	/// Cleans up only the value at offset 12 through mpm and leaves the node memory allocated.
	/// DeallocateSyNode frees that memory as a separate step.
	/// </summary>
	internal static unsafe void DestroyNodeValue(Std.adt* e, Std.sy._Node* _Ptr)
	{
		mpm((Std.sj*)((nint)_Ptr + 12));
	}

	/// <summary>
	/// The default forward_iterator_tag carries no data; it only selects the forward-iterator
	/// InsertForwardRange overload.
	/// </summary>
	internal static unsafe void SpliceRange(Std.acl* e, Std.acl.acm _Where, Std.acl.acm _First, Std.acl.acm _Last)
	{
		Std.forward_iterator_tag tag = default(Std.forward_iterator_tag);
		InsertForwardRange(e, _Where, _First, _Last, tag);
	}

	/// <summary>
	/// Has an empty body: e and requests are not touched.
	/// </summary>
	internal static unsafe void HandleImmobiliserStatus(Product2.ent.ImmobiliserStatusHandler* e, Std.bp* requests)
	{
	}

	internal static unsafe void HandleCooStatus(Product2.ent.CooStatusHandler* e, Std.bp* requests)
	{
	}

	/// <summary>
	/// Returns REBUILD_MAIN for every object; e is never read.
	/// </summary>
	internal static unsafe Product2.ent.ProductRebuild.RebuildType GetExternalRebuildType(Product2.ent.ExternalProductRebuild* e)
	{
		return Product2.ent.ProductRebuild.RebuildType.REBUILD_MAIN;
	}

	/// <summary>
	/// Stores the product pointer as a 32-bit int at offset 4. Only the pointer is kept, and
	/// nothing here frees it later.
	/// </summary>
	internal static unsafe void SetDescriptionProduct(Product2.ent.DynamicDescription* e, Product2.ent.Product* product)
	{
		*(int*)((nint)e + 4) = (int)product;
	}

	/// <summary>
	/// Zeroes both 32-bit words, at offsets 0 and 4, and returns e so the call can be chained.
	/// </summary>
	internal static unsafe Std.bp.ey* InitializePair(Std.bp.ey* e)
	{
		*(int*)e = 0;
		*(int*)((nint)e + 4) = 0;
		return e;
	}

	internal static unsafe Std.NativeRecord.fb* InitializeFbPair(Std.NativeRecord.fb* e)
	{
		*(int*)e = 0;
		*(int*)((nint)e + 4) = 0;
		return e;
	}

	/// <summary>
	/// The cast does not shift the address, so the BaseException part is taken to begin at offset 0
	/// of this exception object.
	/// </summary>
	internal static unsafe void CleanUpCreateEntMgrFailed(Product2.ent.CreateEntMgrFailedException* e)
	{
		DestroyBaseException((eh.BaseException*)e);
	}

	internal static unsafe void CleanUpProductRebuild(Product2.ent.ProductRebuildException* e)
	{
		DestroyBaseException((eh.BaseException*)e);
	}

	/// <summary>
	/// The base part starts 4 bytes into the physical product.
	/// </summary>
	internal static unsafe Std.ef* GetPhysicalProductBase(Product2.ent.PhysicalProduct* e)
	{
		return (Std.ef*)((nint)e + 4);
	}

	/// <summary>
	/// Deletes the block whose address sits in e's first word, the block AllocateAeiHolder put
	/// there. The word is not reset, so the release pairs with exactly one allocation.
	/// </summary>
	internal static unsafe void ReleaseAeiHandle(Std.aei* e)
	{
		delete((void*)(*(int*)e));
	}

	internal static unsafe Std.aei* AllocateAeiHolder(Std.aei* e, Std.aed* _Al)
	{
		void* memory = @new(4u);
		Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
		bool constructed = false;
		Std._Aux_cont* container;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)e;
				container = (Std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)auxBlock, memory);
			}
		}
		*(int*)e = (int)container;
		return e;
	}

	internal static unsafe void DeallocateAejNode(Std.aek* e, Std.aej._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Picks a slot by holder: T_PRIMARY reads offset 12, T_SECONDARY reads offset 16, and any
	/// other value returns null. These slots differ from offsets 20 and 24, which GetPrimarySops
	/// and GetSecondarySops read. SetPrimarySops therefore does not change what this method
	/// returns.
	/// </summary>
	internal static unsafe sops.ISops* GetSopsByHolder(Product2.ent.ProductSpecification* e, Product2.ent.ProductSpecification.SopsHolder primOrSec)
	{
		if (primOrSec == Product2.ent.ProductSpecification.SopsHolder.T_PRIMARY)
		{
			return (sops.ISops*)(*(int*)((nint)e + 12));
		}
		if (primOrSec == Product2.ent.ProductSpecification.SopsHolder.T_SECONDARY)
		{
			return (sops.ISops*)(*(int*)((nint)e + 16));
		}
		return null;
	}

	/// <summary>
	/// Stores the enum as a 32-bit int at offset 28, where GetMostSimilarHolder reads it back. Any
	/// value is accepted without a range check.
	/// </summary>
	internal static unsafe void SetMostSimilarHolder(Product2.ent.ProductSpecification* e, Product2.ent.ProductSpecification.SopsHolder mostSimilar)
	{
		*(int*)((nint)e + 28) = (int)mostSimilar;
	}

	internal static unsafe Product2.ent.ProductSpecification.SopsHolder GetMostSimilarHolder(Product2.ent.ProductSpecification* e)
	{
		return (Product2.ent.ProductSpecification.SopsHolder)(*(int*)((nint)e + 28));
	}

	/// <summary>
	/// Stores the preference at offset 32, separate from the most-similar value at 28. Any enum
	/// value is stored unchecked.
	/// </summary>
	internal static unsafe void SetSopsHolderPreference(Product2.ent.ProductSpecification* e, Product2.ent.ProductSpecification.SopsHolder holder)
	{
		*(int*)((nint)e + 32) = (int)holder;
	}

	internal static unsafe Product2.ent.ProductSpecification.SopsHolder GetSopsHolderPreference(Product2.ent.ProductSpecification* e)
	{
		return (Product2.ent.ProductSpecification.SopsHolder)(*(int*)((nint)e + 32));
	}

	/// <summary>
	/// The secondary slot at 24 sits next to the primary slot at 20 that SetPrimarySops writes.
	/// </summary>
	internal static unsafe sops.ISops* GetSecondarySops(Product2.ent.ProductSpecification* e)
	{
		return (sops.ISops*)(*(int*)((nint)e + 24));
	}

	internal static unsafe sops.ISops* GetPrimarySops(Product2.ent.ProductSpecification* e)
	{
		return (sops.ISops*)(*(int*)((nint)e + 20));
	}

	internal static unsafe void SetPrimarySops(Product2.ent.ProductSpecification* e, sops.ISops* sops)
	{
		*(int*)((nint)e + 20) = (int)sops;
	}

	/// <summary>
	/// Any nonzero byte at offset 44 counts as locked.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSpecificationLocked(Product2.ent.ProductSpecification* e)
	{
		return *(byte*)((nint)e + 44) != 0;
	}

	internal static unsafe void CleanUpVariantException(Product2.ent.VariantException* e)
	{
		DestroyBaseException((eh.BaseException*)e);
	}

	internal static unsafe void ReleaseAepHandle(Std.aep* e)
	{
		delete((void*)(*(int*)e));
	}

	/// <summary>
	/// For aeq nodes, DestroyAeqTree tests the byte at 21. GetNodeFlagAeqAddress returns the
	/// neighbouring byte at 20.
	/// </summary>
	internal static unsafe sbyte* GetNodeIsNilAddress(Std.aeq._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 21);
	}

	internal static unsafe Std.aeq._Node** NodeAsHeadLink(Std.aeq._Node* _Pnode)
	{
		return (Std.aeq._Node**)_Pnode;
	}

	internal static unsafe Std.aeq._Node** GetNodeRightLinkAeq(Std.aeq._Node* _Pnode)
	{
		return (Std.aeq._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// Walks the tree the same way DestroyTree does, stopping at a node whose byte at 21 is
	/// nonzero. Nodes carry no value cleanup here: each is deleted directly, with its offset-0 link
	/// read first.
	/// </summary>
	internal static unsafe void DestroyAeqTree(Std.ael* e, Std.aeq._Node* _Rootnode)
	{
		Std.aeq._Node* pointer = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 21) == 0)
		{
			do
			{
				DestroyAeqTree(e, (Std.aeq._Node*)(*(int*)((nint)pointer + 8)));
				pointer = (Std.aeq._Node*)(*(int*)pointer);
				delete((void*)_Rootnode);
				_Rootnode = pointer;
			}
			while (*(sbyte*)((nint)pointer + 21) == 0);
		}
	}

	/// <summary>
	/// Reads the head node pointer at offset 24 of e and returns the address of its link word at
	/// offset 4.
	/// </summary>
	internal static unsafe Std.aeq._Node** GetAelSentinelLink(Std.ael* e)
	{
		return (Std.aeq._Node**)(*(int*)((nint)e + 24) + 4);
	}

	/// <summary>
	/// Applies the same owner precondition and offset-4 node comparison as AreAcoIteratorsEqual2.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreAelIteratorsEqual(Std.ael.const_iterator* e, Std.ael.const_iterator* _Right)
	{
		uint owner = (uint)(*(int*)e);
		int hasOwner;
		if (owner == 0u)
		{
			hasOwner = 0;
		}
		else
		{
			hasOwner = 1;
		}
		if ((byte)hasOwner == 0 || (int)owner != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)e + 4) == *(int*)((nint)_Right + 4);
	}

	internal static unsafe sbyte* GetNodeFlagAeqAddress(Std.aeq._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 20);
	}

	internal static unsafe Std.aeq._Node** GetNodeLeftLinkAeq(Std.aeq._Node* _Pnode)
	{
		return (Std.aeq._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe void DeallocateAerNode(Std.aer* e, Std.aeq._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe void CleanUpEcuSystemException(Product2.ent.ECUSystemException* e)
	{
		DestroyBaseException((eh.BaseException*)e);
	}

	/// <summary>
	/// The adapter's value is taken to start 4 bytes into the object.
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* GetSparePartAdapterValue(Product2.ent.SparePartAdapter* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 4);
	}

	internal static unsafe void ReleaseAffHandle(Std.aff* e)
	{
		delete((void*)(*(int*)e));
	}

	internal static unsafe void ReleaseAflHandle(Std.afl* e)
	{
		delete((void*)(*(int*)e));
	}

	internal static unsafe Std.aff* AllocateAffHolder(Std.aff* e, Std.afa* _Al)
	{
		void* memory = @new(4u);
		Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
		bool constructed = false;
		Std._Aux_cont* container;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)e;
				container = (Std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)auxBlock, memory);
			}
		}
		*(int*)e = (int)container;
		return e;
	}

	internal static unsafe void DeallocateAfoNode(Std.afo* e, Std.afm._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe Std.afl* AllocateAflHolder(Std.afl* e, Std.afg* _Al)
	{
		void* memory = @new(4u);
		Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
		bool constructed = false;
		Std._Aux_cont* container;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)e;
				container = (Std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)auxBlock, memory);
			}
		}
		*(int*)e = (int)container;
		return e;
	}

	internal static unsafe void DeallocateAfpNode(Std.afp* e, Std.afn._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe void SpliceMfRange(Std.mf* e, Std.mf.mg _Where, Std.mf.mg _First, Std.mf.mg _Last)
	{
		Std.forward_iterator_tag tag = default(Std.forward_iterator_tag);
		InsertForwardRange(e, _Where, _First, _Last, tag);
	}

	internal static unsafe void CleanUpProductEnterpriseException(Product2.ent.ProductEnterpriseException* e)
	{
		DestroyBaseException((eh.BaseException*)e);
	}

	/// <summary>
	/// Passes the int at offset 4 on to ppj, together with the caller's file name and line number.
	/// </summary>
	internal static unsafe void ReportDiagnosticFailure(Product2.ent.DiagnosticCommandException* e, sbyte* fileName, int lineNumber)
	{
		ppj(*(int*)((nint)e + 4), fileName, lineNumber);
	}

	/// <summary>
	/// Casts the int at offset 8 to ReturnCode. Any int passes through, including values with no
	/// named member.
	/// </summary>
	internal static unsafe scomm.DiagnosticServiceStatus.ReturnCode GetDiagnosticReturnCode(Product2.ent.DiagnosticCommandException* e)
	{
		return (scomm.DiagnosticServiceStatus.ReturnCode)(*(int*)((nint)e + 8));
	}

	internal static unsafe Std.NativeDiagnosticCode* GetProductVariableValue(Product2.ent.ProductVariable* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 32);
	}

	internal static unsafe Std.NativeString* GetDiscreteValueBase(Product2.ent.DiscreteValue* e)
	{
		return (Std.NativeString*)((nint)e + 4);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetDiscreteValueStorage(Product2.ent.DiscreteValue* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 32);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetDiscreteValueExtra(Product2.ent.DiscreteValue* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 60);
	}

	/// <summary>
	/// Sleeps the current thread for the int at offset 64, in milliseconds, the unit Win32 Sleep
	/// takes. The cast to uint turns -1 into 4294967295, which Sleep treats as INFINITE. A value of
	/// 0 only gives up the rest of the time slice.
	/// </summary>
	internal static unsafe void DelayRequest(Product2.ent.TimeDelayRequest* e)
	{
		Sleep((uint)(*(int*)((nint)e + 64)));
	}

	internal static unsafe Std.NativeDiagnosticCode* GetTimeDelayPayload(Product2.ent.TimeDelayRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 4);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetTimeDelayResultPayload(Product2.ent.TimeDelayRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 32);
	}

	/// <summary>
	/// Reads the error pointer from offset 60, the word ClearTimeDelayError sets to 0.
	/// </summary>
	internal static unsafe eh.IBaseException* GetTimeDelayError(Product2.ent.TimeDelayRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 60));
	}

	/// <summary>
	/// Only zeroes the pointer word; the exception object it pointed to is not deleted here.
	/// </summary>
	internal static unsafe void ClearTimeDelayError(Product2.ent.TimeDelayRequest* e)
	{
		*(int*)((nint)e + 60) = 0;
	}

	/// <summary>
	/// OperationalDataRequest uses its own layout: payload at 12, result at 68 and error at 96.
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* GetOperationalDataPayload(Product2.ent.OperationalDataRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 12);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetOperationalDataResultPayload(Product2.ent.OperationalDataRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 68);
	}

	internal static unsafe eh.IBaseException* GetOperationalDataError(Product2.ent.OperationalDataRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 96));
	}

	internal static unsafe void ClearOperationalDataError(Product2.ent.OperationalDataRequest* e)
	{
		*(int*)((nint)e + 96) = 0;
	}

	/// <summary>
	/// Has an empty body, as does CompleteNoActionSnapshot.
	/// </summary>
	internal static unsafe void HandleNoActionSnapshot(Product2.ent.NoActionSnapshotRequest* e)
	{
	}

	internal static unsafe Std.NativeDiagnosticCode* GetNoActionSnapshotPayload(Product2.ent.NoActionSnapshotRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 4);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetNoActionSnapshotResultPayload(Product2.ent.NoActionSnapshotRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 32);
	}

	/// <summary>
	/// Returns null for every object, so this request type never reports an error through this
	/// accessor.
	/// </summary>
	internal static unsafe eh.IBaseException* GetNoActionSnapshotError(Product2.ent.NoActionSnapshotRequest* e)
	{
		return null;
	}

	internal static unsafe void CompleteNoActionSnapshot(Product2.ent.NoActionSnapshotRequest* e)
	{
	}

	/// <summary>
	/// In this layout the error word sits at offset 8, before both the payload at 12 and the result
	/// at 40.
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* GetReadAllStoredDtcsResultPayload(Product2.ent.ReadAllStoredDTCsRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 40);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetReadAllStoredDtcsPayload(Product2.ent.ReadAllStoredDTCsRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 12);
	}

	internal static unsafe eh.IBaseException* GetReadAllStoredDtcsError(Product2.ent.ReadAllStoredDTCsRequest* e)
	{
		// The error is read from offset 8; ClearReadAllStoredDtcsError zeroes the same word.
		return (eh.IBaseException*)(*(int*)((nint)e + 8));
	}

	internal static unsafe void ClearReadAllStoredDtcsError(Product2.ent.ReadAllStoredDTCsRequest* e)
	{
		*(int*)((nint)e + 8) = 0;
	}

	internal static unsafe Std.NativeDiagnosticCode* GetCreateUserFunctionPayload(Product2.ent.CreateUserFunctionRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetCreateUserFunctionResultPayload(Product2.ent.CreateUserFunctionRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 36);
	}

	internal static unsafe eh.IBaseException* GetCreateUserFunctionError(Product2.ent.CreateUserFunctionRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 64));
	}

	internal static unsafe void ClearCreateUserFunctionError(Product2.ent.CreateUserFunctionRequest* e)
	{
		*(int*)((nint)e + 64) = 0;
	}

	internal static unsafe Std.NativeDiagnosticCode* GetIndividualizePayload(Product2.ent.IndividualizeCircuitsRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetIndividualizeResultPayload(Product2.ent.IndividualizeCircuitsRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 36);
	}

	internal static unsafe eh.IBaseException* GetIndividualizeError(Product2.ent.IndividualizeCircuitsRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 64));
	}

	internal static unsafe void ClearIndividualizeError(Product2.ent.IndividualizeCircuitsRequest* e)
	{
		*(int*)((nint)e + 64) = 0;
	}

	/// <summary>
	/// The connection status is the int at offset 68, just past the error word at 64. It is cast
	/// without a range check.
	/// </summary>
	internal static unsafe circ.IBSCircuit.CreateConnectionsStatus GetCreateConnectionsStatus(Product2.ent.IndividualizeCircuitsRequest* e)
	{
		return (circ.IBSCircuit.CreateConnectionsStatus)(*(int*)((nint)e + 68));
	}

	internal static unsafe void CleanUpChassiSpecificationException(Product2.ent.ChassiSpecificationException* e)
	{
		DestroyBaseException((eh.BaseException*)e);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetConnectToIxranoPayload(Product2.ent.ConnectToIxranoRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetConnectToIxranoResultPayload(Product2.ent.ConnectToIxranoRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 64);
	}

	internal static unsafe eh.IBaseException* GetConnectToIxranoError(Product2.ent.ConnectToIxranoRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 92));
	}

	internal static unsafe void ClearConnectToIxranoError(Product2.ent.ConnectToIxranoRequest* e)
	{
		*(int*)((nint)e + 92) = 0;
	}

	/// <summary>
	/// The code is the int at offset 96, just after the error word at 92.
	/// </summary>
	internal static unsafe int GetConnectToIxranoCode(Product2.ent.ConnectToIxranoRequest* e)
	{
		return *(int*)((nint)e + 96);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetProductSnapshotPayload(Product2.ent.ProductSnapshotRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetProductSnapshotResultPayload(Product2.ent.ProductSnapshotRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 64);
	}

	internal static unsafe eh.IBaseException* GetProductSnapshotError(Product2.ent.ProductSnapshotRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 92));
	}

	internal static unsafe void ClearProductSnapshotError(Product2.ent.ProductSnapshotRequest* e)
	{
		*(int*)((nint)e + 92) = 0;
	}

	internal static unsafe Std.NativeDiagnosticCode* GetSubmitterPayload(Product2.ent.OperationalDataSubmitterRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetSubmitterResultPayload(Product2.ent.OperationalDataSubmitterRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 64);
	}

	internal static unsafe eh.IBaseException* GetSubmitterError(Product2.ent.OperationalDataSubmitterRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 92));
	}

	internal static unsafe void ClearSubmitterError(Product2.ent.OperationalDataSubmitterRequest* e)
	{
		*(int*)((nint)e + 92) = 0;
	}

	internal static unsafe int GetSubmitterCode(Product2.ent.OperationalDataSubmitterRequest* e)
	{
		return *(int*)((nint)e + 96);
	}

	/// <summary>
	/// The owner check is skipped entirely when the owner word equals 4294967292u. Otherwise the
	/// owner must be nonzero and match _Right's, or _invalid_parameter_noinfo is called. The result
	/// is true when the offset-4 words differ: nodes 0x20 and 0x30 give true, and 0x20 and 0x20
	/// give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreZvEqual(Std.zv* e, Std.zv* _Right)
	{
		uint owner = (uint)(*(int*)e);
		if (owner != 4294967292u)
		{
			int hasOwner;
			if (owner == 0u)
			{
				hasOwner = 0;
			}
			else
			{
				hasOwner = 1;
			}
			if ((byte)hasOwner == 0 || (int)owner != *(int*)_Right)
			{
				_invalid_parameter_noinfo();
			}
		}
		return *(int*)((nint)e + 4) != *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// A null e is ignored. Otherwise nqt runs on the object before its memory is deleted, and e
	/// must not be used afterwards.
	/// </summary>
	internal static unsafe void DisposeReadProdSpecRequest(Product2.ent.ReadProdSpecRequest* e)
	{
		if (e != null)
		{
			nqt(e);
			delete((void*)e);
		}
	}

	internal static unsafe Std.NativeDiagnosticCode* GetReadProdSpecPayload(Product2.ent.ReadProdSpecRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 12);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetReadProdSpecResultPayload(Product2.ent.ReadProdSpecRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 40);
	}

	internal static unsafe eh.IBaseException* GetReadProdSpecError(Product2.ent.ReadProdSpecRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 72));
	}

	internal static unsafe void ClearReadProdSpecError(Product2.ent.ReadProdSpecRequest* e)
	{
		*(int*)((nint)e + 72) = 0;
	}

	/// <summary>
	/// The flag is the byte at offset 68, between the result payload at 40 and the error word at
	/// 72.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsReadProdSpecFlagSet(Product2.ent.ReadProdSpecRequest* e)
	{
		return *(byte*)((nint)e + 68) != 0;
	}

	/// <summary>
	/// The cast keeps the address, so the string is destroyed at e's start.
	/// </summary>
	internal static unsafe void ReleaseAfrValue(Std.afr* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)e);
	}

	internal static unsafe void ReleaseAbrValue(Std.abr* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)e);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetGetAndReadPayload(Product2.ent.GetAndReadIORequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 36);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetGetAndReadResultPayload(Product2.ent.GetAndReadIORequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 64);
	}

	internal static unsafe eh.IBaseException* GetGetAndReadError(Product2.ent.GetAndReadIORequest* e)
	{
		return null;
	}

	/// <summary>
	/// Returns the address 4 bytes in only when the int at offset 32 is nonzero, and null
	/// otherwise. Example: a 0 at offset 32 gives null whatever bytes 4 to 31 hold.
	/// </summary>
	internal static unsafe Std.abt* GetGetAndReadOptionalResult(Product2.ent.GetAndReadIORequest* e)
	{
		if (*(int*)((nint)e + 32) != 0)
		{
			return (Std.abt*)((nint)e + 4);
		}
		return null;
	}

	internal static unsafe void ReleaseAftHandle(Std.aft* e)
	{
		delete((void*)(*(int*)e));
	}

	/// <summary>
	/// Uses the same walk as DestroyTree, stopping at a node whose byte at 45 is nonzero. Each
	/// node's value at offset 12 is destroyed as a string before the node is deleted.
	/// </summary>
	internal static unsafe void DestroyAbsTree(Std.abq* e, Std.abs._Node* _Rootnode)
	{
		Std.abs._Node* pointer = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 45) == 0)
		{
			do
			{
				DestroyAbsTree(e, (Std.abs._Node*)(*(int*)((nint)pointer + 8)));
				pointer = (Std.abs._Node*)(*(int*)pointer);
				// The string is destroyed while the node memory that holds it is still allocated.
				Std.abr* value = (Std.abr*)((nint)_Rootnode + 12);
				DestroyAnsiString((Std.NativeDiagnosticCode*)value);
				delete((void*)_Rootnode);
				_Rootnode = pointer;
			}
			while (*(sbyte*)((nint)pointer + 45) == 0);
		}
	}

	internal static unsafe Std.abs._Node** GetAbqSentinelLink(Std.abq* e)
	{
		return (Std.abs._Node**)(*(int*)((nint)e + 24) + 4);
	}

	/// <summary>
	/// Returns the byte at offset 44; DestroyAbsTree stops on the neighbouring byte at 45.
	/// </summary>
	internal static unsafe sbyte* GetNodeFlagAbsAddress(Std.abs._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	internal static unsafe void DeallocateAfuNode(Std.afu* e, Std.abs._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Destroys only the string at offset 12. DeallocateAfuNode releases the node memory
	/// separately.
	/// </summary>
	internal static unsafe void ReleaseAfuNodeValue(Std.afu* e, Std.abs._Node* _Ptr)
	{
		Std.abr* value = (Std.abr*)((nint)_Ptr + 12);
		DestroyAnsiString((Std.NativeDiagnosticCode*)value);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetReadModePayload(Product2.ent.ReadReadModeRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 4);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetReadModeResultPayload(Product2.ent.ReadReadModeRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 32);
	}

	internal static unsafe eh.IBaseException* GetReadModeError(Product2.ent.ReadReadModeRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 60));
	}

	internal static unsafe void ClearReadModeError(Product2.ent.ReadReadModeRequest* e)
	{
		*(int*)((nint)e + 60) = 0;
	}

	internal static unsafe Std.NativeDiagnosticCode* GetFreezeFramePayload(Product2.ent.ReadFreezeFrameRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 4);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetFreezeFrameResultPayload(Product2.ent.ReadFreezeFrameRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 32);
	}

	internal static unsafe eh.IBaseException* GetFreezeFrameError(Product2.ent.ReadFreezeFrameRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 60));
	}

	internal static unsafe void ClearFreezeFrameError(Product2.ent.ReadFreezeFrameRequest* e)
	{
		*(int*)((nint)e + 60) = 0;
	}

	/// <summary>
	/// Destroys the string at offset 4 and leaves the first word as it is, the same split that
	/// CopyAcsValue copies.
	/// </summary>
	internal static unsafe void ReleaseAfwValue(Std.afw* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)e + 4));
	}

	internal static unsafe void ReleaseAcsValue(Std.acs* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)e + 4));
	}

	/// <summary>
	/// ServerConfig layout: a string at offset 4, the options at 32 and the settings at 88.
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* GetServerConfigHostName(Product2.ent.ServerConfig* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 4);
	}

	internal static unsafe Std.bp* GetServerConfigOptions(Product2.ent.ServerConfig* e)
	{
		return (Std.bp*)((nint)e + 32);
	}

	internal static unsafe Std.adx* GetServerConfigSettings(Product2.ent.ServerConfig* e)
	{
		return (Std.adx*)((nint)e + 88);
	}

	/// <summary>
	/// Fills p: offset 4 receives e's word at 24, and offset 0 receives e's first word. That first
	/// word is the owner that AreAcoIteratorsEqual2 checks, so iterators copied from the same e
	/// pass its owner test. Returns p.
	/// </summary>
	internal static unsafe Std.aco.iterator* CopyAcoIterator(Std.aco* e, Std.aco.iterator* p)
	{
		*(int*)((nint)p + 4) = *(int*)((nint)e + 24);
		*(int*)p = *(int*)e;
		return p;
	}

	internal static unsafe void ReleaseAfyHandle(Std.afy* e)
	{
		delete((void*)(*(int*)e));
	}

	internal static unsafe Std.adq._Node** GetAcoSentinelLink(Std.aco* e)
	{
		// Reads the head node pointer at offset 24 of e and returns the address of its link word
		// at offset 4.
		return (Std.adq._Node**)(*(int*)((nint)e + 24) + 4);
	}

	internal static unsafe sbyte* GetNodeFlagAdqAddress(Std.adq._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	internal static unsafe void DeallocateAfzNode(Std.afz* e, Std.adq._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Uses the same walk as DestroyTree, stopping at a node whose byte at 45 is nonzero. The
	/// node's acs value starts at offset 12, and only its string at value offset 4 (node offset 16)
	/// is destroyed before the node is deleted.
	/// </summary>
	internal static unsafe void DestroyAdqTree(Std.aco* e, Std.adq._Node* _Rootnode)
	{
		Std.adq._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 45) == 0)
		{
			do
			{
				DestroyAdqTree(e, (Std.adq._Node*)(*(int*)((nint)node + 8)));
				// The next node is taken from the offset-0 link before the current node is freed.
				node = (Std.adq._Node*)(*(int*)node);
				Std.acs* value = (Std.acs*)((nint)_Rootnode + 12);
				DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)value + 4));
				delete((void*)_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((nint)node + 45) == 0);
		}
	}

	/// <summary>
	/// Performs the same per-node string cleanup as DestroyAdqTree but leaves the node allocated.
	/// </summary>
	internal static unsafe void ReleaseAfzNodeValue(Std.afz* e, Std.adq._Node* _Ptr)
	{
		Std.acs* value = (Std.acs*)((nint)_Ptr + 12);
		DestroyAnsiString((Std.NativeDiagnosticCode*)((nint)value + 4));
	}

	/// <summary>
	/// The word at offset 0 is copied as is. The string at offset 4 goes through
	/// CopyConstructAnsiString rather than a raw copy. Returns e.
	/// </summary>
	internal static unsafe Std.acs* CopyAcsValue(Std.acs* e, Std.afw* _Right)
	{
		*(int*)e = *(int*)_Right;
		CopyConstructAnsiString((Std.NativeDiagnosticCode*)((nint)e + 4), (Std.NativeDiagnosticCode*)((nint)_Right + 4));
		return e;
	}

	internal static unsafe Std.NativeDiagnosticCode* GetEcuSystemConfigValue(Product2.ent.ECUSystemConfig* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 4);
	}

	/// <summary>
	/// ImmobiliserStatus, CooStatus, ConnectToIxrano, ProductSnapshot and Submitter requests share
	/// one layout: payload at 8, result at 64 and error at 92.
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* GetImmobiliserStatusPayload(Product2.ent.ImmobiliserStatusRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetImmobiliserStatusResultPayload(Product2.ent.ImmobiliserStatusRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 64);
	}

	internal static unsafe eh.IBaseException* GetImmobiliserStatusError(Product2.ent.ImmobiliserStatusRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 92));
	}

	internal static unsafe void ClearImmobiliserStatusError(Product2.ent.ImmobiliserStatusRequest* e)
	{
		*(int*)((nint)e + 92) = 0;
	}

	internal static unsafe Std.NativeDiagnosticCode* GetCooStatusPayload(Product2.ent.CooStatusRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetCooStatusResultPayload(Product2.ent.CooStatusRequest* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 64);
	}

	internal static unsafe eh.IBaseException* GetCooStatusError(Product2.ent.CooStatusRequest* e)
	{
		return (eh.IBaseException*)(*(int*)((nint)e + 92));
	}

	internal static unsafe void ClearCooStatusError(Product2.ent.CooStatusRequest* e)
	{
		*(int*)((nint)e + 92) = 0;
	}

	/// <summary>
	/// Has an empty body, as does HandleRecommendedSops; requests is never read.
	/// </summary>
	internal static unsafe void HandleNotRecommendedSops(Product2.ent.UseNotRecommendedSops* e, Std.bp* requests)
	{
	}

	internal static unsafe Std.NativeDiagnosticCode* GetNotRecommendedSopsValue(Product2.ent.UseNotRecommendedSops* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 12);
	}

	internal static unsafe void HandleRecommendedSops(Product2.ent.UseRecommendedSops* e, Std.bp* requests)
	{
	}

	internal static unsafe Std.NativeDiagnosticCode* GetRecommendedSopsValue(Product2.ent.UseRecommendedSops* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 12);
	}

	/// <summary>
	/// These request-like objects each expose a single value 8 bytes in.
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* GetTransferServerInfoValue(Product2.ent.TransferServerInfoFromOldSOPS* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetWriteToEmsValue(Product2.ent.WriteProductSpecToEMS* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetWriteToSecValue(Product2.ent.WriteProductSpecToSEC* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetWriteToPrimValue(Product2.ent.WriteProductSpecToPRIM* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetWriteToAffectedEcuValue(Product2.ent.WriteToAffectedECU* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetReadUnAffectedEcuValue(Product2.ent.ReadUnAffectedECU* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetReadAffectedEcuValue(Product2.ent.ReadAffectedECU* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe void ReleaseAgeValue(Std.age* e)
	{
		DestroyAnsiString((Std.NativeDiagnosticCode*)e);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetSopsInspectorValue(Product2.ent.SOPSInspector* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	internal static unsafe void ReleaseAgkHandle(Std.agk* e)
	{
		delete((void*)(*(int*)e));
	}

	/// <summary>
	/// Same linking as AllocateAczHolder, here for agk. ReleaseAgkHandle deletes the block this
	/// method stores.
	/// </summary>
	internal static unsafe Std.agk* AllocateAgkHolder(Std.agk* e, Std.agf* _Al)
	{
		void* memory = @new(4u);
		Std._Aux_cont* auxBlock = (Std._Aux_cont*)memory;
		bool constructed = false;
		Std._Aux_cont* container;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)e;
				container = (Std._Aux_cont*)memory;
			}
			else
			{
				container = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)auxBlock, memory);
			}
		}
		*(int*)e = (int)container;
		return e;
	}

	internal static unsafe void DeallocateAgmNode(Std.agm* e, Std.agl._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe Std.NativeDiagnosticCode* GetSpeedReviewerValue(Product2.ent.SpeedReviewer* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 8);
	}

	/// <summary>
	/// The writer's value sits at offset 12, not at the 8 used by the other single-value objects
	/// above.
	/// </summary>
	internal static unsafe Std.NativeDiagnosticCode* GetProductSpecificationsWriterValue(Product2.ent.ProductSpecificationsWriter* e)
	{
		return (Std.NativeDiagnosticCode*)((nint)e + 12);
	}
}
