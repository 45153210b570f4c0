/*
 * Helpers that read and write fields of native structures at fixed byte offsets, treating each
 * pointer as a 4-byte int. They cover destroying and freeing container nodes, building, resetting
 * and comparing two-word iterators, allocating auxiliary proxy blocks, and reaching fields inside
 * pictures, service references and action handlers. Release helpers destroy the embedded value
 * first and free the node only when bit 0 of flags is set. Iterator helpers keep an owner word at
 * offset 0 and a node pointer at offset 4. The comparison helpers call _invalid_parameter_noinfo
 * when the left iterator has no owner or the two owners differ, and only then compare node words.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Returns result unchanged and never reads tag; the second parameter only selects this
	/// overload.
	/// </summary>
	internal unsafe static std.acf* IdentityAcf(std.acf* result, std.aay* tag)
	{
		return result;
	}

	/// <summary>
	/// Copies one 4-byte pointer word from _Val into the slot at _Ptr. When _Ptr is null nothing
	/// happens and _Val is not read.
	/// </summary>
	internal unsafe static void CopyPresentationPointer(GuidedMethods.Entities.VariablePresentation** _Ptr, GuidedMethods.Entities.VariablePresentation** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Pass-through like IdentityAcf: result comes back as is and tag is ignored.
	/// </summary>
	internal unsafe static std.acq* IdentityAcq(std.acq* result, std.abe* tag)
	{
		return result;
	}

	/// <summary>
	/// Destroys the generic data held 8 bytes into the node. The node memory itself stays
	/// allocated; ReleaseAbrNode is the variant that can also free it.
	/// </summary>
	internal unsafe static void DestroyAbrNodeData(std.abr._Node* _Ptr)
	{
		DestroyGenericData((ctl.GenericDataType*)((byte*)_Ptr + 8));
	}

	internal unsafe static std.ack* IdentityAck(std.ack* result, std.abt* tag)
	{
		return result;
	}

	/// <summary>
	/// Releases the key 16 bytes into the node, which is offset 4 inside the value at offset 12.
	/// This is ReleaseImNode without the free, so the caller still owns the node memory.
	/// </summary>
	internal unsafe static void DestroyImNodeMember(std.im._Node* _Ptr)
	{
		std.VectorNodeStorage* storage = (std.VectorNodeStorage*)((byte*)_Ptr + 12);
		ReleaseComparableKey((std.ComparableKey*)((byte*)storage + 4));
	}

	/// <summary>
	/// Same guarded 4-byte pointer copy as CopyPresentationPointer: a null _Ptr skips the write.
	/// </summary>
	internal unsafe static void CopyImNodePointer(std.im._Node** _Ptr, std.im._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Each IdentityEkFrom* overload returns result unchanged; its second argument is never read
	/// and only picks the overload.
	/// </summary>
	internal unsafe static std.NativeFacade* IdentityEkFromAam(std.NativeFacade* result, std.aam* tag)
	{
		return result;
	}

	internal unsafe static std.NativeFacade* IdentityEkFromAas(std.NativeFacade* result, std.aas* tag)
	{
		return result;
	}

	internal unsafe static std.NativeFacade* IdentityEkFromAay(std.NativeFacade* result, std.aay* tag)
	{
		return result;
	}

	internal unsafe static std.NativeFacade* IdentityEkFromAbe(std.NativeFacade* result, std.abe* tag)
	{
		return result;
	}

	internal unsafe static std.NativeFacade* IdentityEkFromAbt(std.NativeFacade* result, std.abt* tag)
	{
		return result;
	}

	/// <summary>
	/// Copies the leading int word of source into target, then passes the two key fields at offset
	/// 4 to kfd. Returns target so assignments can be chained.
	/// </summary>
	[SpecialName]
	internal unsafe static std.sw* AssignSwValue(std.sw* target, std.sw* source)
	{
		*(int*)target = *(int*)source;
		// Each key sits 4 bytes after the start of its value, just past the int word copied above.
		kfd((std.ComparableKey*)((byte*)target + 4), (std.ComparableKey*)((byte*)source + 4));
		return target;
	}

	/// <summary>
	/// The value starts 8 bytes into the node, so its key is released at node offset 12. With flags
	/// = 1 the node is also freed; with flags = 0 only the key is released. The node pointer is
	/// returned either way, so after a freeing call it must not be dereferenced.
	/// </summary>
	internal unsafe static void* ReleaseSxNode(std.sx._Node* node, uint flags)
	{
		std.sw* value = (std.sw*)((byte*)node + 8);
		ReleaseComparableKey((std.ComparableKey*)((byte*)value + 4));
		// Only bit 0 of flags matters: flags = 3 frees the node, flags = 2 does not.
		if ((flags & 1u) != 0u)
		{
			delete(node);
		}
		return node;
	}

	/// <summary>
	/// Destroys the generic data at offset 8 (as DestroyAbrNodeData does), then frees the node only
	/// when bit 0 of flags is set.
	/// </summary>
	internal unsafe static void* ReleaseAbrNode(std.abr._Node* node, uint flags)
	{
		DestroyGenericData((ctl.GenericDataType*)((byte*)node + 8));
		if ((flags & 1u) != 0u)
		{
			delete(node);
		}
		return node;
	}

	internal unsafe static void* ReleaseImNode(std.im._Node* node, uint flags)
	{
		// The stored value begins at offset 12 and its key at 4 bytes further in, so ReleaseComparableKey runs on
		// offset 16 of the node.
		std.VectorNodeStorage* storage = (std.VectorNodeStorage*)((byte*)node + 12);
		ReleaseComparableKey((std.ComparableKey*)((byte*)storage + 4));
		if ((flags & 1u) != 0u)
		{
			delete(node);
		}
		return node;
	}

	/// <summary>
	/// Releases the key at node offset 12 without freeing the node; this is ReleaseSxNode with
	/// flags bit 0 clear.
	/// </summary>
	internal unsafe static void DestroySxNode(std.sx._Node* node)
	{
		std.sw* value = (std.sw*)((byte*)node + 8);
		ReleaseComparableKey((std.ComparableKey*)((byte*)value + 4));
	}

	/// <summary>
	/// Destroy-only counterpart of ReleaseAbrNode, with the same offset-8 payload.
	/// </summary>
	internal unsafe static void DestroyAbrNode(std.abr._Node* node)
	{
		DestroyGenericData((ctl.GenericDataType*)((byte*)node + 8));
	}

	/// <summary>
	/// Destroy-only counterpart of ReleaseImNode: the key at node offset 16 is released and the
	/// node is kept.
	/// </summary>
	internal unsafe static void DestroyImNode(std.im._Node* node)
	{
		std.VectorNodeStorage* storage = (std.VectorNodeStorage*)((byte*)node + 12);
		ReleaseComparableKey((std.ComparableKey*)((byte*)storage + 4));
	}

	/// <summary>
	/// Fills target from separate parts: the int from _Val1 goes into the first word, and _Val2 is
	/// passed to kfd along with target's key at offset 4. Returns target.
	/// </summary>
	internal unsafe static std.sw* AssignSwFromParts(std.sw* target, int* _Val1, std.ComparableKey* _Val2)
	{
		*(int*)target = *_Val1;
		kfd((std.ComparableKey*)((byte*)target + 4), _Val2);
		return target;
	}

	/// <summary>
	/// Returns result untouched; iterator is not read.
	/// </summary>
	internal unsafe static std.bidirectional_iterator_tag* IdentityBidirectionalTag(std.bidirectional_iterator_tag* result, std.aae.aaf* iterator)
	{
		return result;
	}

	/// <summary>
	/// Returns the node pointer stored in the iterator's second word, at offset 4.
	/// </summary>
	internal unsafe static std.abr._Node* GetAafNodePointer(std.aae.aaf* iterator)
	{
		return (std.abr._Node*)(*(int*)((byte*)iterator + 4));
	}

	/// <summary>
	/// Returns the constant 44739242 without reading container. GetAbeSignature returns the same
	/// value.
	/// </summary>
	internal unsafe static uint GetAaeSignature(std.aae* container)
	{
		return 44739242u;
	}

	/// <summary>
	/// Copy-constructs *_Val into storage the caller already holds at _Ptr. allocator is not used,
	/// nothing is allocated here, and a null _Ptr constructs nothing.
	/// </summary>
	internal unsafe static void ConstructGenericDataRange(std.abe* allocator, ctl.GenericDataType* _Ptr, ctl.GenericDataType* _Val)
	{
		ctl.GenericDataType* target = null;
		void* memory = _Ptr;
		target = _Ptr;
		bool constructed = false;
		try
		{
			// On a successful copy, constructed is set to true before return, so the finally block
			// leaves the new object in place.
			if (_Ptr != null)
			{
				CopyConstructGenericData(_Ptr, _Val);
				constructed = true;
				return;
			}
			constructed = true;
		}
		finally
		{
			// constructed stays false only if CopyConstructGenericData throws; the finally then releases the storage at
			// _Ptr so a failed copy does not leave it half built.
			if (!constructed)
			{
				delete(target, memory);
			}
		}
	}

	internal unsafe static uint GetAbeSignature(std.abe* allocator)
	{
		return 44739242u;
	}

	internal unsafe static void ConstructGenericDataRangeDirect(ctl.GenericDataType* _Ptr, ctl.GenericDataType* _Val)
	{
		// Same placement copy as ConstructGenericDataRange without the allocator argument; a null
		// _Ptr constructs nothing and a throwing CopyConstructGenericData frees the target storage.
		ctl.GenericDataType* target = null;
		void* memory = _Ptr;
		target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				CopyConstructGenericData(_Ptr, _Val);
				constructed = true;
				return;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, memory);
			}
		}
	}

	/// <summary>
	/// The header begins 4 bytes into the picture and the body at offset 32. The header therefore
	/// spans at most 28 bytes.
	/// </summary>
	internal unsafe static std.ComparableKey* GetPictureHeader(GuidedMethods.Entities.DynamicPicture* picture)
	{
		return (std.ComparableKey*)((byte*)picture + 4);
	}

	internal unsafe static std.fc* GetPictureBody(GuidedMethods.Entities.DynamicPicture* picture)
	{
		// Returns the address of the embedded body, not a value read from it.
		return (std.fc*)((byte*)picture + 32);
	}

	/// <summary>
	/// Returns result unchanged.
	/// </summary>
	internal unsafe static std.fj* IdentityFj(std.fj* result)
	{
		return result;
	}

	/// <summary>
	/// The service reference reuses the picture layout for its first two fields: header at 4 and
	/// body at 32. After those come a name handle at 60 and a position pointer at 88.
	/// </summary>
	internal unsafe static std.ComparableKey* GetServiceRefHeader(GuidedMethods.Entities.DynamicServiceRef* serviceRef)
	{
		return (std.ComparableKey*)((byte*)serviceRef + 4);
	}

	internal unsafe static std.ComparableKey* GetServiceRefBody(GuidedMethods.Entities.DynamicServiceRef* serviceRef)
	{
		return (std.ComparableKey*)((byte*)serviceRef + 32);
	}

	internal unsafe static std.NameHandle* GetServiceRefTrailer(GuidedMethods.Entities.DynamicServiceRef* serviceRef)
	{
		// Returns the address of the trailer field at offset 60.
		return (std.NameHandle*)((byte*)serviceRef + 60);
	}

	/// <summary>
	/// Unlike the other accessors, this one dereferences: it returns the pointer value stored at
	/// offset 88, not the address of that slot. A reference with no position gives back whatever
	/// word is stored there, which may be null.
	/// </summary>
	internal unsafe static GuidedMethods.Entities.IOPosition* GetServiceRefPosition(GuidedMethods.Entities.DynamicServiceRef* serviceRef)
	{
		return (GuidedMethods.Entities.IOPosition*)(*(int*)((byte*)serviceRef + 88));
	}

	/// <summary>
	/// X is the int 4 bytes into the position; Y follows at offset 8.
	/// </summary>
	internal unsafe static int GetIoPositionX(GuidedMethods.Entities.IOPosition* position)
	{
		return *(int*)((byte*)position + 4);
	}

	internal unsafe static int GetIoPositionY(GuidedMethods.Entities.IOPosition* position)
	{
		return *(int*)((byte*)position + 8);
	}

	/// <summary>
	/// Runs DestroySparePartAdapt first and frees the object only when bit 0 of flags is set. The
	/// pointer is returned in both cases.
	/// </summary>
	internal unsafe static void* ReleaseSparePartAdapt(GuidedMethods.Entities.SparePartAdapt* adapt, uint flags)
	{
		DestroySparePartAdapt(adapt);
		if ((flags & 1u) != 0u)
		{
			delete(adapt);
		}
		return adapt;
	}

	/// <summary>
	/// The primary key field sits at offset 44 of the handler.
	/// </summary>
	internal unsafe static std.ComparableKey* GetActionHandlerPrimary(GuidedMethods.Entities.ActionHandler* handler)
	{
		return (std.ComparableKey*)((byte*)handler + 44);
	}

	/// <summary>
	/// The secondary key lies at offset 184, beyond the tertiary at 128, so the field order in
	/// memory does not follow the names.
	/// </summary>
	internal unsafe static std.ComparableKey* GetActionHandlerSecondary(GuidedMethods.Entities.ActionHandler* handler)
	{
		return (std.ComparableKey*)((byte*)handler + 184);
	}

	internal unsafe static std.ComparableKey* GetActionHandlerTertiary(GuidedMethods.Entities.ActionHandler* handler)
	{
		return (std.ComparableKey*)((byte*)handler + 128);
	}

	/// <summary>
	/// Writes the listener pointer into the word at offset 36. Any earlier pointer there is
	/// overwritten and not released, so ownership stays with the caller.
	/// </summary>
	internal unsafe static void SetActionListener(GuidedMethods.Entities.ActionHandler* handler, GmFramework.IStepActionListener* actionListener)
	{
		*(int*)((byte*)handler + 36) = (int)actionListener;
	}

	/// <summary>
	/// Builds an iterator from the list: the list's word at offset 20 becomes the iterator's node
	/// word at 4, and the list's first word becomes the owner word. CopyAdcToAde, CopyAdgToAdi,
	/// CopyAdjToAdl and CopyAdmToAdo use the same layout.
	/// </summary>
	internal unsafe static std.adc.adf* CopyAdcToAdf(std.adc* list, std.adc.adf* iterator)
	{
		*(int*)((byte*)iterator + 4) = *(int*)((byte*)list + 20);
		*(int*)iterator = *(int*)list;
		return iterator;
	}

	internal unsafe static std.adc.ade* CopyAdcToAde(std.adc* list, std.adc.ade* iterator)
	{
		*(int*)((byte*)iterator + 4) = *(int*)((byte*)list + 20);
		*(int*)iterator = *(int*)list;
		return iterator;
	}

	internal unsafe static std.adg.adi* CopyAdgToAdi(std.adg* list, std.adg.adi* iterator)
	{
		*(int*)((byte*)iterator + 4) = *(int*)((byte*)list + 20);
		*(int*)iterator = *(int*)list;
		return iterator;
	}

	/// <summary>
	/// Empty means the word at offset 24 is zero. GetAdmSize reads the same offset for its count.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAdgEmpty(std.adg* list)
	{
		return (byte)((*(int*)((byte*)list + 24) == 0) ? 1u : 0u) != 0;
	}

	internal unsafe static std.adj.adl* CopyAdjToAdl(std.adj* list, std.adj.adl* iterator)
	{
		*(int*)((byte*)iterator + 4) = *(int*)((byte*)list + 20);
		*(int*)iterator = *(int*)list;
		return iterator;
	}

	/// <summary>
	/// Returns the word at offset 24 as an unsigned count.
	/// </summary>
	internal unsafe static uint GetAdmSize(std.adm* list)
	{
		return (uint)(*(int*)((byte*)list + 24));
	}

	/// <summary>
	/// Zeroes both the owner and node words. A reset iterator has owner 0, so passing it as the
	/// left side of a comparison triggers _invalid_parameter_noinfo.
	/// </summary>
	internal unsafe static std.adg.adi* ResetAdiIterator(std.adg.adi* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAdhNotEqual(std.adg.adh* iterator, std.adg.adh* _Right)
	{
		uint owner = (uint)(*(int*)iterator);
		int valid;
		if (owner == 0)
		{
			valid = 0;
		}
		else
		{
			valid = 1;
		}
		// This check runs first: a zero owner, or an owner that differs from _Right's, reports an
		// invalid parameter before any node comparison.
		if ((byte)valid == 0 || (byte)(((int)owner == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4)) ? 1u : 0u) == 0;
	}

	/// <summary>
	/// Clears the owner and node words the same way as the other Reset helpers.
	/// </summary>
	internal unsafe static std.NativeSet.NativeSetIterator* ResetUnUo(std.NativeSet.NativeSetIterator* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	/// <summary>
	/// Subtracts the begin word at offset 12 from the end word at offset 16 and divides by the
	/// 28-byte element size. For example, begin 0x1000 and end 0x1054 give 84 / 28 = 3.
	/// </summary>
	internal unsafe static uint GetFiCount(std.fi* vector)
	{
		return (uint)((*(int*)((byte*)vector + 16) - *(int*)((byte*)vector + 12)) / 28);
	}

	internal unsafe static std.ComparableKey* GetFiElementAt(std.fi* vector, uint _Pos)
	{
		// _Pos is unsigned, so only the upper bound needs checking. With 3 elements, _Pos = 3 or
		// more reports an invalid parameter.
		if (_Pos >= (uint)((*(int*)((byte*)vector + 16) - *(int*)((byte*)vector + 12)) / 28))
		{
			_invalid_parameter_noinfo();
		}
		// The element address is begin plus _Pos × 28; for example, _Pos 2 resolves to begin + 56.
		return (std.ComparableKey*)unchecked(*(int*)((byte*)vector + 12) + (int)(_Pos * 28));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAdkNotEqual(std.adj.adk* iterator, std.adj.adk* _Right)
	{
		uint owner = (uint)(*(int*)iterator);
		int valid;
		if (owner == 0)
		{
			valid = 0;
		}
		else
		{
			valid = 1;
		}
		if ((byte)valid == 0 || (byte)(((int)owner == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4)) ? 1u : 0u) == 0;
	}

	/// <summary>
	/// Zeroes owner and node, leaving the iterator unowned.
	/// </summary>
	internal unsafe static std.adm.adn* ResetAdmAdn(std.adm.adn* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	internal unsafe static std.adc.adf* ResetAdcAdf(std.adc.adf* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	internal unsafe static std.adc.ade* ResetAdcAde(std.adc.ade* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAdeNotEqual(std.adc.ade* iterator, std.adc.ade* _Right)
	{
		uint owner = (uint)(*(int*)iterator);
		int valid;
		if (owner == 0)
		{
			valid = 0;
		}
		else
		{
			valid = 1;
		}
		if ((byte)valid == 0 || (byte)(((int)owner == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((*(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4)) ? 1u : 0u) == 0;
	}

	/// <summary>
	/// Frees the object whose address is in the holder's first word. The holder word is not cleared
	/// afterwards, so it still holds the old address. Each Release*Pointer helper below follows
	/// this pattern.
	/// </summary>
	internal unsafe static void ReleaseAdvPointer(std.adv* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAebPointer(std.aeb* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAehPointer(std.aeh* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAenPointer(std.aen* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAetPointer(std.aet* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAeuPointer(std.aeu* holder)
	{
		delete(*(int*)holder);
	}

	/// <summary>
	/// Clears the stored pointer without freeing it. The ResetAew, ResetAfc, ResetAfd, ResetAfr and
	/// ResetAfs helpers do the same.
	/// </summary>
	internal unsafe static std.aev* ResetAevPointer(std.aev* holder)
	{
		*(int*)holder = 0;
		return holder;
	}

	internal unsafe static std.aew* ResetAewPointer(std.aew* holder)
	{
		*(int*)holder = 0;
		return holder;
	}

	internal unsafe static void ReleaseAexPointer(std.aex* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAeyPointer(std.aey* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAezPointer(std.aez* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAfaPointer(std.afa* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAfbPointer(std.afb* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static std.afc* ResetAfcPointer(std.afc* holder)
	{
		*(int*)holder = 0;
		return holder;
	}

	internal unsafe static std.afd* ResetAfdPointer(std.afd* holder)
	{
		*(int*)holder = 0;
		return holder;
	}

	internal unsafe static void ReleaseAfePointer(std.afe* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAffPointer(std.aff* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAfgPointer(std.afg* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAfhPointer(std.afh* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static void ReleaseAfiPointer(std.afi* holder)
	{
		delete(*(int*)holder);
	}

	/// <summary>
	/// Returns the address of the first link slot at offset 0, so the caller can rewrite the link
	/// in place.
	/// </summary>
	internal unsafe static std.afe._Node** GetAfeNodeLink(std.afe._Node* _Pnode)
	{
		return (std.afe._Node**)_Pnode;
	}

	/// <summary>
	/// The second link slot is at offset 4.
	/// </summary>
	internal unsafe static std.afe._Node** GetAfeNodeNextLink(std.afe._Node* _Pnode)
	{
		return (std.afe._Node**)((byte*)_Pnode + 4);
	}

	/// <summary>
	/// The request pointer slot is at offset 8. The returned address lets the caller read or
	/// replace the stored request.
	/// </summary>
	internal unsafe static rb.IRequest** GetAfeNodeRequest(std.afe._Node* _Pnode)
	{
		return (rb.IRequest**)((byte*)_Pnode + 8);
	}

	internal unsafe static std.adv* AllocateAdvAux(std.adv* container, std.adq* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
			// Both paths inside the try set constructed, so the block is freed only when the try
			// exits through an exception.
			if (!constructed)
			{
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		// By this point the container's first word holds the proxy address, or 0 when allocation
		// gave null.
		return container;
	}

	internal unsafe static void ReleaseAfjPointer(std.afj* holder)
	{
		delete(*(int*)holder);
	}

	/// <summary>
	/// Returns allocator unchanged.
	/// </summary>
	internal unsafe static std.adq* IdentityAdq(std.adq* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// Assignment copies nothing from other and returns the left allocator.
	/// </summary>
	[SpecialName]
	internal unsafe static std.adq* AssignAdq(std.adq* allocator, std.adq* other)
	{
		return allocator;
	}

	/// <summary>
	/// Frees the node and ignores count.
	/// </summary>
	internal unsafe static void DeallocateAfeNode(std.afk* allocator, std.afe._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Empty on purpose in effect: nothing inside the node is destroyed, so any cleanup of an afe
	/// node's request slot happens elsewhere.
	/// </summary>
	internal unsafe static void NoOpDestroyAfeNode(std.afk* allocator, std.afe._Node* _Ptr)
	{
	}

	/// <summary>
	/// Same proxy allocation as AllocateAdvAux: a 4-byte back-pointer block is linked into the
	/// container's first word.
	/// </summary>
	internal unsafe static std.aeb* AllocateAebAux(std.aeb* container, std.adw* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		return container;
	}

	internal unsafe static void ReleaseAflPointer(std.afl* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static std.adw* IdentityAdw(std.adw* allocator)
	{
		return allocator;
	}

	[SpecialName]
	internal unsafe static std.adw* AssignAdw(std.adw* allocator, std.adw* other)
	{
		return allocator;
	}

	/// <summary>
	/// The afg node shares the afe node layout: a link at offset 0 and the next link at offset 4.
	/// </summary>
	internal unsafe static std.afg._Node** GetAfgNodeLink(std.afg._Node* _Pnode)
	{
		return (std.afg._Node**)_Pnode;
	}

	internal unsafe static std.afg._Node** GetAfgNodeNextLink(std.afg._Node* _Pnode)
	{
		return (std.afg._Node**)((byte*)_Pnode + 4);
	}

	/// <summary>
	/// Allocates the same mutually linked 4-byte proxy as the other Allocate*Aux helpers.
	/// </summary>
	internal unsafe static std.aeh* AllocateAehAux(std.aeh* container, std.aec* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		return container;
	}

	internal unsafe static void ReleaseAfmPointer(std.afm* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static std.aec* IdentityAec(std.aec* allocator)
	{
		return allocator;
	}

	[SpecialName]
	internal unsafe static std.aec* AssignAec(std.aec* allocator, std.aec* other)
	{
		return allocator;
	}

	/// <summary>
	/// Frees the node and ignores count; NoOpDestroyAfgNode below destroys nothing inside it.
	/// </summary>
	internal unsafe static void DeallocateAfgNode(std.afn* allocator, std.afg._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal unsafe static void NoOpDestroyAfgNode(std.afn* allocator, std.afg._Node* _Ptr)
	{
	}

	/// <summary>
	/// Returns the address of the link slot at offset 0.
	/// </summary>
	internal unsafe static std.afh._Node** GetAfhNodeLink(std.afh._Node* _Pnode)
	{
		return (std.afh._Node**)_Pnode;
	}

	/// <summary>
	/// Same proxy allocation pattern; _Al is unused.
	/// </summary>
	internal unsafe static std.aen* AllocateAenAux(std.aen* container, std.aei* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		return container;
	}

	internal unsafe static void ReleaseAfoPointer(std.afo* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static std.aei* IdentityAei(std.aei* allocator)
	{
		return allocator;
	}

	[SpecialName]
	internal unsafe static std.aei* AssignAei(std.aei* allocator, std.aei* other)
	{
		return allocator;
	}

	internal unsafe static std.afi._Node** GetAfiNodeLink(std.afi._Node* _Pnode)
	{
		return (std.afi._Node**)_Pnode;
	}

	internal unsafe static std.afi._Node** GetAfiNodeNextLink(std.afi._Node* _Pnode)
	{
		return (std.afi._Node**)((byte*)_Pnode + 4);
	}

	/// <summary>
	/// The value sits at offset 8, after the two link slots. DestroyAfiNodeValue releases the key
	/// at this same address.
	/// </summary>
	internal unsafe static std.ComparableKey* GetAfiNodeValue(std.afi._Node* _Pnode)
	{
		return (std.ComparableKey*)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// Iterator built from the list's first word and its word at offset 20, as in CopyAdcToAdf.
	/// </summary>
	internal unsafe static std.adm.ado* CopyAdmToAdo(std.adm* list, std.adm.ado* iterator)
	{
		*(int*)((byte*)iterator + 4) = *(int*)((byte*)list + 20);
		*(int*)iterator = *(int*)list;
		return iterator;
	}

	/// <summary>
	/// gpo runs first, while the block addressed at offset 20 still exists. Only afterwards is that
	/// block freed and its word zeroed, so the list no longer holds the freed address. Offset 20 is
	/// the same word CopyAdmToAdo copies into an iterator's node slot.
	/// </summary>
	internal unsafe static void ClearAdm(std.adm* list)
	{
		gpo(list);
		delete(*(int*)((byte*)list + 20));
		*(int*)((byte*)list + 20) = 0;
	}

	/// <summary>
	/// Same mutually linked proxy allocation as the other Allocate*Aux helpers.
	/// </summary>
	internal unsafe static std.aet* AllocateAetAux(std.aet* container, std.aeo* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		return container;
	}

	internal unsafe static void ReleaseAfpPointer(std.afp* holder)
	{
		delete(*(int*)holder);
	}

	internal unsafe static std.aeo* IdentityAeo(std.aeo* allocator)
	{
		return allocator;
	}

	[SpecialName]
	internal unsafe static std.aeo* AssignAeo(std.aeo* allocator, std.aeo* other)
	{
		return allocator;
	}

	/// <summary>
	/// Frees the node and ignores count. DestroyAfiNodeValue is the separate step that releases its
	/// key first.
	/// </summary>
	internal unsafe static void DeallocateAfiNode(std.afq* allocator, std.afi._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Releases the key at offset 8 but leaves the node allocated, so it must run before
	/// DeallocateAfiNode.
	/// </summary>
	internal unsafe static void DestroyAfiNodeValue(std.afq* allocator, std.afi._Node* _Ptr)
	{
		ReleaseComparableKey((std.ComparableKey*)((byte*)_Ptr + 8));
	}

	/// <summary>
	/// Clears the owner, stores _Pnode as the node word, and then takes the owner from the list's
	/// first word. A null _Plist reports an invalid parameter.
	/// </summary>
	internal unsafe static std.adg.adi* InitAdiFromRange(std.adg.adi* iterator, std.afg._Node* _Pnode, std.adg* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	/// <summary>
	/// Zeroes both words, leaving an unowned iterator.
	/// </summary>
	internal unsafe static std.adg.adh* ResetAdhIterator(std.adg.adh* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = 0;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAdhEqual(std.adg.adh* iterator, std.adg.adh* _Right)
	{
		uint owner = (uint)(*(int*)iterator);
		int valid;
		if (owner == 0)
		{
			valid = 0;
		}
		else
		{
			valid = 1;
		}
		if ((byte)valid == 0 || (byte)(((int)owner == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4) != false;
	}

	/// <summary>
	/// Releases every 28-byte element from the begin word at offset 12 up to the end word at offset
	/// 16, frees the buffer, and zeroes the words at 12, 16 and 20. When begin is null, nothing is
	/// released or freed, but the three words are still zeroed.
	/// </summary>
	internal unsafe static void ClearFiElements(std.fi* vector)
	{
		std.ComparableKey* element;
		int first = *(int*)((byte*)vector + 12);
		if (first != 0)
		{
			int last = *(int*)((byte*)vector + 16);
			element = (std.ComparableKey*)first;
			// With begin equal to end the loop is skipped and only the buffer is freed. Three
			// elements starting at 0x1000 are released at 0x1000, 0x101C and 0x1038, and the loop
			// stops at 0x1054.
			if ((nint)element != last)
			{
				do
				{
					ReleaseComparableKey(element);
					element = unchecked((std.ComparableKey*)((byte*)element + 28));
				}
				while ((nint)element != last);
			}
			// The buffer is freed only after every element's ReleaseComparableKey has run, because the elements
			// live inside it.
			delete(*(int*)((byte*)vector + 12));
		}
		*(int*)((byte*)vector + 12) = 0;
		*(int*)((byte*)vector + 16) = 0;
		*(int*)((byte*)vector + 20) = 0;
	}

	/// <summary>
	/// Builds the iterator with the same steps as InitAdiFromRange: owner cleared, node stored,
	/// owner copied from the list.
	/// </summary>
	internal unsafe static std.adj.adl* InitAdlFromRange(std.adj.adl* iterator, std.afh._Node* _Pnode, std.adj* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAdkEqual(std.adj.adk* iterator, std.adj.adk* _Right)
	{
		uint owner = (uint)(*(int*)iterator);
		int valid;
		if (owner == 0)
		{
			valid = 0;
		}
		else
		{
			valid = 1;
		}
		if ((byte)valid == 0 || (byte)(((int)owner == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4) != false;
	}

	/// <summary>
	/// Same initialization order as the other Init*FromRange helpers.
	/// </summary>
	internal unsafe static std.adm.ado* InitAdoFromRange(std.adm.ado* iterator, std.afi._Node* _Pnode, std.adm* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	/// <summary>
	/// The owner word is written twice: first zero, then the list's first word once _Plist has been
	/// checked.
	/// </summary>
	internal unsafe static std.adc.adf* InitAdfFromRange(std.adc.adf* iterator, std.afe._Node* _Pnode, std.adc* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	internal unsafe static std.adc.ade* InitAdeFromRange(std.adc.ade* iterator, std.afe._Node* _Pnode, std.adc* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsAdeEqual(std.adc.ade* iterator, std.adc.ade* _Right)
	{
		uint owner = (uint)(*(int*)iterator);
		int valid;
		if (owner == 0)
		{
			valid = 0;
		}
		else
		{
			valid = 1;
		}
		if ((byte)valid == 0 || (byte)(((int)owner == *(int*)_Right) ? 1u : 0u) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4) != false;
	}

	/// <summary>
	/// Reads the byte at offset 4 of the sentry; any nonzero value counts as OK.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSentryOk2(std.az.sentry* sentry)
	{
		return *(sbyte*)((byte*)sentry + 4) != 0;
	}

	internal unsafe static std.afr* ResetAfrPointer(std.afr* holder)
	{
		*(int*)holder = 0;
		return holder;
	}

	internal unsafe static std.afs* ResetAfsPointer(std.afs* holder)
	{
		*(int*)holder = 0;
		return holder;
	}

	/// <summary>
	/// Allocates another proxy of the same shape; _Al is unused.
	/// </summary>
	internal unsafe static std.aex* AllocateAexAux(std.aex* container, std.adq* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		return container;
	}

	/// <summary>
	/// Guarded 4-byte pointer copy: a null _Ptr skips the write, and allocator is not used.
	/// </summary>
	internal unsafe static void CopyAftNodePointer(std.aft* allocator, std.afe._Node** _Ptr, std.afe._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Does nothing, so the pointer slot needs no cleanup.
	/// </summary>
	internal unsafe static void NoOpDestroyAftNodePointer(std.aft* allocator, std.afe._Node** _Ptr)
	{
	}

	/// <summary>
	/// The aff node has its link at offset 0 and the next link at 4, like the other list nodes
	/// here.
	/// </summary>
	internal unsafe static std.aff._Node** GetAffNodeLink(std.aff._Node* _Pnode)
	{
		return (std.aff._Node**)_Pnode;
	}

	internal unsafe static std.aff._Node** GetAffNodeNextLink(std.aff._Node* _Pnode)
	{
		return (std.aff._Node**)((byte*)_Pnode + 4);
	}

	internal unsafe static std.aey* AllocateAeyAux(std.aey* container, std.adw* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		return container;
	}

	/// <summary>
	/// Frees the node and ignores count.
	/// </summary>
	internal unsafe static void DeallocateAffNode(std.afu* allocator, std.aff._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal unsafe static void CopyAfvNodePointer(std.afv* allocator, std.aff._Node** _Ptr, std.aff._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static void NoOpDestroyAfvNodePointer(std.afv* allocator, std.aff._Node** _Ptr)
	{
	}

	/// <summary>
	/// Returns the address of the slot at offset 8 that holds a StoredVariablePair pointer.
	/// </summary>
	internal unsafe static GuidedMethods.Entities.ActionHandler.StoredVariablePair** GetAfgNodeStoredVariablePair(std.afg._Node* _Pnode)
	{
		return (GuidedMethods.Entities.ActionHandler.StoredVariablePair**)((byte*)_Pnode + 8);
	}

	internal unsafe static std.aez* AllocateAezAux(std.aez* container, std.aec* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		return container;
	}

	/// <summary>
	/// Copies only when _Ptr is non-null; allocator is unused.
	/// </summary>
	internal unsafe static void CopyAfwNodePointer(std.afw* allocator, std.afg._Node** _Ptr, std.afg._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static void NoOpDestroyAfwNodePointer(std.afw* allocator, std.afg._Node** _Ptr)
	{
	}

	internal unsafe static std.afh._Node** GetAfhNodeNextLink(std.afh._Node* _Pnode)
	{
		return (std.afh._Node**)((byte*)_Pnode + 4);
	}

	/// <summary>
	/// Returns the address of the slot at offset 8 that holds the stored element pointer.
	/// </summary>
	internal unsafe static GuidedMethods.Entities.ActionHandler.StoredVariableVectorElement** GetAfhNodeStoredElement(std.afh._Node* _Pnode)
	{
		return (GuidedMethods.Entities.ActionHandler.StoredVariableVectorElement**)((byte*)_Pnode + 8);
	}

	internal unsafe static std.afa* AllocateAfaAux(std.afa* container, std.aei* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		return container;
	}

	/// <summary>
	/// Frees the node and ignores count.
	/// </summary>
	internal unsafe static void DeallocateAfhNode(std.afx* allocator, std.afh._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal unsafe static void CopyAfyNodePointer(std.afy* allocator, std.afh._Node** _Ptr, std.afh._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static void NoOpDestroyAfyNodePointer(std.afy* allocator, std.afh._Node** _Ptr)
	{
	}

	/// <summary>
	/// Allocates another proxy of the same shape; _Al is unused.
	/// </summary>
	internal unsafe static std.afb* AllocateAfbAux(std.afb* container, std.aeo* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* allocated = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				proxy = (std._Aux_cont*)memory;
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
				delete(allocated, memory);
			}
		}
		*(int*)container = (int)proxy;
		return container;
	}

	internal unsafe static void CopyAfzNodePointer(std.afz* allocator, std.afi._Node** _Ptr, std.afi._Node** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static void NoOpDestroyAfzNodePointer(std.afz* allocator, std.afi._Node** _Ptr)
	{
	}

	/// <summary>
	/// Frees the block at _Ptr and ignores count. Elements must already be released, for example
	/// with DestroyFiRange.
	/// </summary>
	internal unsafe static void DeallocatePkBlock(std.NativePair* allocator, std.ComparableKey* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Initializes the iterator with the same order and null check as InitAdiFromRange.
	/// </summary>
	internal unsafe static std.adg.adh* InitAdhFromRange(std.adg.adh* iterator, std.afg._Node* _Pnode, std.adg* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	/// <summary>
	/// Returns the node pointer at offset 4 directly, without the owner validation the comparison
	/// helpers perform.
	/// </summary>
	internal unsafe static std.afg._Node* GetAdhFirstNode(std.adg.adh* iterator)
	{
		return (std.afg._Node*)(*(int*)((byte*)iterator + 4));
	}

	/// <summary>
	/// Releases each 28-byte element in [_First, _Last) but does not free the storage or update the
	/// vector, which is never read. _Last must be reached from _First in whole 28-byte steps for
	/// the loop to stop.
	/// </summary>
	internal unsafe static void DestroyFiRange(std.fi* vector, std.ComparableKey* _First, std.ComparableKey* _Last)
	{
		std.ComparableKey* element = _First;
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				ReleaseComparableKey(element);
				element = unchecked((std.ComparableKey*)((byte*)element + 28));
			}
			while ((nint)element != (nint)_Last);
		}
	}

	/// <summary>
	/// Initializes the iterator with the same order and null check as InitAdiFromRange.
	/// </summary>
	internal unsafe static std.adj.adk* InitAdkFromRange(std.adj.adk* iterator, std.afh._Node* _Pnode, std.adj* _Plist)
	{
		*(int*)iterator = 0;
		*(int*)((byte*)iterator + 4) = (int)_Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Plist;
		return iterator;
	}

	/// <summary>
	/// Returns the stored node pointer at offset 4 without checking the owner.
	/// </summary>
	internal unsafe static std.afh._Node* GetAdkFirstNode(std.adj.adk* iterator)
	{
		return (std.afh._Node*)(*(int*)((byte*)iterator + 4));
	}
}
