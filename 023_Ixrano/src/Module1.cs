/*
 * Bridges managed code to native C++ standard-library containers, strings, exception objects and
 * GC handles through raw pointers. The list, map and set iterator helpers bind each iterator to
 * its container's proxy in _Myblock. Their checked comparisons report through
 * _invalid_parameter_noinfo when that proxy is null or differs between the two iterators. So an
 * iterator should be filled by a Copy*Iterator or Init*Node helper before it is compared. The
 * string helpers turn narrow and wide native text into managed strings after checking each length
 * against INT_MAX. The GC-handle slot helpers give every copy its own new handle to the same
 * target, and each Free* helper frees the slot's own handle and nulls it.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixrano.Sdp;
using Ixrano.Sdp.ECU;

internal partial class Module1
{
	/// <summary>
	/// Returns self and copies no field from other, so assigning through this leaves the target
	/// unchanged.
	/// </summary>
	[SpecialName]
	internal unsafe static std._Container_base_aux* ContainerAssign(std._Container_base_aux* self, std._Container_base_aux* other)
	{
		return self;
	}

	/// <summary>
	/// Passes the address of the embedded _Mywhat member to GetStringPointer, so the text is read
	/// from inside the exception object and not from a copy.
	/// </summary>
	internal unsafe static sbyte* LogicErrorMessage(std.logic_error* self)
	{
		return GetStringPointer(&self->_Mywhat);
	}

	/// <summary>
	/// Follows the same path as LogicErrorMessage, for the runtime_error layout.
	/// </summary>
	internal unsafe static sbyte* RuntimeErrorMessage(std.runtime_error* self)
	{
		return GetStringPointer(&self->_Mywhat);
	}

	/// <summary>
	/// The factory argument is never read; the service comes from GetGuidedMethodMgr through
	/// GuidedMethodMgrUserService and is reinterpreted as the interface pointer type.
	/// </summary>
	internal unsafe static UserFramework.IBCUserService* CreateBCUserService(GuidedMethods.GuidedMethodFactory* self)
	{
		return (UserFramework.IBCUserService*)GuidedMethodMgrUserService(GetGuidedMethodMgr());
	}

	/// <summary>
	/// Ignores self and reinterprets the entity guided-method manager pointer as IBSGuidedMethod.
	/// </summary>
	internal unsafe static GuidedMethods.IBSGuidedMethod* GetBSGuidedMethod(GuidedMethods.GuidedMethodFactory* self)
	{
		return (GuidedMethods.IBSGuidedMethod*)GetEntityGuidedMethodManager();
	}

	/// <summary>
	/// Returns the same manager object that CreateBCUserService starts from, typed here as
	/// IUSGuidedMethod.
	/// </summary>
	internal unsafe static GuidedMethods.IUSGuidedMethod* GetUSGuidedMethod(GuidedMethods.GuidedMethodFactory* self)
	{
		return (GuidedMethods.IUSGuidedMethod*)GetGuidedMethodMgr();
	}

	internal unsafe static GuidedMethods.GuidedMethodFactory* getGuidedMethodFactory()
	{
		return CreateGuidedMethodFactory();
	}

	/// <summary>
	/// Calls CreateGuidedMethodFactory just as getGuidedMethodFactory does, then reinterprets the
	/// result as IUSFactory.
	/// </summary>
	internal unsafe static UserFramework.IUSFactory* getIUSFactory()
	{
		return (UserFramework.IUSFactory*)CreateGuidedMethodFactory();
	}

	internal unsafe static std._Container_base_aux* ReadContainerBase(std._Aux_cont* self)
	{
		// Returns the container pointer that InitContainerAux stored.
		return self->_Mycont;
	}

	internal unsafe static void ReleaseContainerBase(std._Container_base_aux* self)
	{
	}

	/// <summary>
	/// With the proxy cleared, IteratorIsValid reports false until CopyIteratorFromContainer
	/// attaches the iterator to a container.
	/// </summary>
	internal unsafe static std._Iterator_base_aux* InitIterator(std._Iterator_base_aux* self)
	{
		self->_Myproxy = null;
		return self;
	}

	internal unsafe static void CopyIteratorFromContainer(std._Iterator_base_aux* self, std._Container_base_aux* _Pcont)
	{
		// After this, IteratorEquals is true for any two iterators attached to the same container,
		// because only the proxy is compared.
		self->_Myproxy = _Pcont->_Myproxy;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEquals(std._Iterator_base_aux* self, std._Iterator_base_aux* _Other)
	{
		// Compares proxy identity only; no position or node is involved.
		return self->_Myproxy == _Other->_Myproxy;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorIsValid(std._Iterator_base_aux* self)
	{
		return self->_Myproxy != null;
	}

	/// <summary>
	/// Measures the UTF-16 length by calling MultiByteToWideChar with a null destination and size
	/// 0, then adds one slot for a terminator. For example, 5 input bytes that map to 5 chars
	/// return 6, and a zero _count returns 1.
	/// </summary>
	internal unsafe static uint GetWideLength(sbyte* _str, uint _count)
	{
		// _count is cast to int for the API, so larger values are rejected before the cast could
		// turn them negative.
		if (_count > 2147483647u)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		uint wideLength = (uint)MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
		// A zero result for non-empty input means the conversion failed; zero for empty input is
		// expected and is not an error.
		if (wideLength == 0 && _count != 0)
		{
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		return wideLength + 1;
	}

	/// <summary>
	/// _size is the destination capacity in chars, terminator included, normally the value from
	/// GetWideLength. The conversion has to leave at least one slot free: with _size 6 and 5 chars
	/// converted, the terminator goes to _dest[5].
	/// </summary>
	internal unsafe static void ConvertToWide(char* _dest, uint _size, sbyte* _src, uint _count)
	{
		// Both values are later cast to int for the API call, so each is bounded by INT_MAX first.
		if (_size > 2147483647u || _count > 2147483647u)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		uint converted = (uint)MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
		// A result equal to _size would leave no room for the terminator. A zero result counts as
		// failure unless the buffer holds only the terminator.
		if (converted >= _size || (converted == 0 && _size != 1))
		{
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		// The API call uses an explicit input count, so no terminator is appended; it is written
		// here at the end of the converted text.
		_dest[converted] = '\0';
	}

	internal unsafe static string ReadStdString(std.ComparableKey* _from_obj)
	{
		// Sizes the managed string by the native string's stored length, not by searching for a
		// terminator.
		return CreateStringFromNarrow(GetStringPointer(_from_obj), GetStringLength(_from_obj));
	}

	/// <summary>
	/// Fills the caller's iterator in place with the list's _Myhead node and the list's proxy. This
	/// makes the checked comparisons accept it against other iterators of the same list.
	/// </summary>
	internal unsafe static std.DescriptorT.Iterator* CopyListIterator(std.DescriptorT* self, std.DescriptorT.Iterator* iterator)
	{
		iterator->_Mynode = self->_Myhead;
		iterator->_Myblock = self->_Myproxy;
		return iterator;
	}

	/// <summary>
	/// Overwrites _Ptr without deleting the previous buffer; call FreeWidePointer first if the old
	/// one is owned.
	/// </summary>
	internal unsafe static std.WidePointer* SetWidePointer(std.WidePointer* self, char* _Ptr)
	{
		self->_Ptr = _Ptr;
		return self;
	}

	internal unsafe static void FreeWidePointer(std.WidePointer* self)
	{
		// Deletes the buffer but leaves _Ptr as it was, so the wrapper must not be read or freed
		// again afterwards.
		delete(self->_Ptr);
	}

	/// <summary>
	/// Returns the buffer without giving up ownership; FreeWidePointer still deletes it.
	/// </summary>
	internal unsafe static char* GetWidePointer(std.WidePointer* self)
	{
		return self->_Ptr;
	}

	/// <summary>
	/// Narrow counterpart of SetWidePointer, with the same overwrite rule.
	/// </summary>
	internal unsafe static std.NarrowPointer* SetNarrowPointer(std.NarrowPointer* self, sbyte* _Ptr)
	{
		self->_Ptr = _Ptr;
		return self;
	}

	internal unsafe static void FreeNarrowPointer(std.NarrowPointer* self)
	{
		delete(self->_Ptr);
	}

	internal unsafe static sbyte* GetNarrowPointer(std.NarrowPointer* self)
	{
		return self->_Ptr;
	}

	/// <summary>
	/// Hands ownership to the caller. _Ptr is nulled, so a later FreeNarrowPointer no longer
	/// reaches the returned buffer.
	/// </summary>
	internal unsafe static sbyte* TakeNarrowPointer(std.NarrowPointer* self)
	{
		sbyte* result = self->_Ptr;
		self->_Ptr = null;
		return result;
	}

	/// <summary>
	/// Leaves _Myblock null, so this iterator fails the proxy check in every checked comparison
	/// until it is bound to a list.
	/// </summary>
	internal unsafe static std.DescriptorT.Iterator* InitListIterator(std.DescriptorT.Iterator* self)
	{
		self->_Myblock = null;
		self->_Mynode = null;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ListIteratorNotEquals(std.DescriptorT.Iterator* self, std.DescriptorT.Iterator* _Right)
	{
		if (self->_Myblock == null || self->_Myblock != _Right->_Myblock)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((self->_Mynode == _Right->_Mynode) ? 1u : 0u) == 0;
	}

	/// <summary>
	/// Map counterpart of CopyListIterator: the head node plus the container's proxy.
	/// </summary>
	internal unsafe static std.NativeBlock28.MapIterator* CopyMapIterator(std.NativeBlock28* self, std.NativeBlock28.MapIterator* iterator)
	{
		iterator->_Mynode = self->_Myhead;
		iterator->_Myblock = self->_Myproxy;
		return iterator;
	}

	internal unsafe static std.NativeBlock28.MapIterator* InitMapIterator(std.NativeBlock28.MapIterator* self)
	{
		self->_Myblock = null;
		self->_Mynode = null;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MapIteratorNotEquals(std.NativeBlock28.SetIterator* self, std.NativeBlock28.SetIterator* _Right)
	{
		if (self->_Myblock == null || self->_Myblock != _Right->_Myblock)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((self->_Mynode == _Right->_Mynode) ? 1u : 0u) == 0;
	}

	/// <summary>
	/// Clears the owned pointer so that nothing is held yet.
	/// </summary>
	internal unsafe static std.OwnedHandleA* InitHandleEa(std.OwnedHandleA* self)
	{
		self->_Ptr = null;
		return self;
	}

	/// <summary>
	/// Deletes the held object through _Ptr without nulling the field.
	/// </summary>
	internal unsafe static void FreeHandleEb(std.OwnedHandleB* self)
	{
		delete(self->_Ptr);
	}

	internal unsafe static std.OwnedHandleC* InitHandleEc(std.OwnedHandleC* self)
	{
		self->_Ptr = null;
		return self;
	}

	internal unsafe static void FreeHandleEd(std.OwnedHandleD* self)
	{
		delete(self->_Ptr);
	}

	internal unsafe static void FreeHandleEe(std.ServerList* self)
	{
		delete(self->_Ptr);
	}

	/// <summary>
	/// Returns the address of _Next so the caller can relink the chain in place.
	/// </summary>
	internal unsafe static std.KeyList._Node** NodeHeadPointer(std.KeyList._Node* _Pnode)
	{
		return &_Pnode->_Next;
	}

	/// <summary>
	/// Gives direct access to the key stored inside the node, not a copy.
	/// </summary>
	internal unsafe static std.ComparableKey* NodeValuePointer(std.KeyList._Node* _Pnode)
	{
		return &_Pnode->_Myval;
	}

	/// <summary>
	/// Stores the node before checking the list. The list must be non-null because its proxy is
	/// read right after the check, and nothing verifies that the node belongs to that list.
	/// </summary>
	internal unsafe static std.DescriptorT.Iterator* InitListIteratorNode(std.DescriptorT.Iterator* self, std.KeyList._Node* _Pnode, std.DescriptorT* _Plist)
	{
		self->_Myblock = null;
		self->_Mynode = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		self->_Myblock = _Plist->_Myproxy;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ListIteratorEquals(std.DescriptorT.Iterator* self, std.DescriptorT.Iterator* _Right)
	{
		if (self->_Myblock == null || self->_Myblock != _Right->_Myblock)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((self->_Mynode == _Right->_Mynode) ? 1u : 0u) != 0;
	}

	internal unsafe static std.ServerList._Node** NodeHeadPointerEe(std.ServerList._Node* _Pnode)
	{
		return &_Pnode->_Next;
	}

	internal unsafe static void FreeHandleEg(std.OwnedHandleG* self)
	{
		delete(self->_Ptr);
	}

	/// <summary>
	/// Binds a map iterator to a server-list node and to the proxy of _Plist; the same null-list
	/// rule applies.
	/// </summary>
	internal unsafe static std.NativeBlock28.MapIterator* InitMapIteratorNode(std.NativeBlock28.MapIterator* self, std.ServerList._Node* _Pnode, std.NativeBlock28* _Plist)
	{
		self->_Myblock = null;
		self->_Mynode = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		self->_Myblock = _Plist->_Myproxy;
		return self;
	}

	internal unsafe static std.NativeBlock28.SetIterator* InitSetIterator(std.NativeBlock28.SetIterator* self)
	{
		self->_Myblock = null;
		self->_Mynode = null;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SetIteratorEquals(std.NativeBlock28.SetIterator* self, std.NativeBlock28.SetIterator* _Right)
	{
		if (self->_Myblock == null || self->_Myblock != _Right->_Myblock)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((self->_Mynode == _Right->_Mynode) ? 1u : 0u) != 0;
	}

	internal unsafe static std.OwnedHandleI* InitHandleEi(std.OwnedHandleI* self)
	{
		self->_Ptr = null;
		return self;
	}

	internal unsafe static std.OwnedHandleJ* InitHandleEj(std.OwnedHandleJ* self)
	{
		self->_Ptr = null;
		return self;
	}

	/// <summary>
	/// The count is ignored; the whole block goes back through a single delete.
	/// </summary>
	internal unsafe static void FreeBlockEk(std.NativeFacade* self, std._Aux_cont* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Returns the address of the node's _Prev link, the backward counterpart of NodeHeadPointerEe.
	/// </summary>
	internal unsafe static std.ServerList._Node** NodeLinkPointer(std.ServerList._Node* _Pnode)
	{
		return &_Pnode->_Prev;
	}

	/// <summary>
	/// Gives the address of the IServer pointer held by the node; ResolveIServer reads such a slot.
	/// </summary>
	internal unsafe static Ecu2.IServer** NodeServerSlot(std.ServerList._Node* _Pnode)
	{
		return &_Pnode->_Myval;
	}

	/// <summary>
	/// Deletes one node regardless of count.
	/// </summary>
	internal unsafe static void FreeBlockEl(std.ServerNodeAllocator* self, std.ServerList._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal unsafe static void ReleaseEmSlots(std.ServerNodePointerAllocator* self, std.ServerList._Node** _Ptr)
	{
	}

	/// <summary>
	/// Set-iterator variant of InitMapIteratorNode, with identical binding and null-list rule.
	/// </summary>
	internal unsafe static std.NativeBlock28.SetIterator* InitSetIteratorNode(std.NativeBlock28.SetIterator* self, std.ServerList._Node* _Pnode, std.NativeBlock28* _Plist)
	{
		self->_Myblock = null;
		self->_Mynode = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		self->_Myblock = _Plist->_Myproxy;
		return self;
	}

	internal unsafe static void ReleaseElNode(std.ServerNodeAllocator* self, std.ServerList._Node* _Ptr)
	{
	}

	internal unsafe static void ReleaseNodeSlots(std.ServerList._Node** _Ptr)
	{
	}

	internal unsafe static void ReleaseNode(std.ServerList._Node* _Ptr)
	{
	}

	/// <summary>
	/// Returns _Where unchanged; size is not used and the memory is not initialised.
	/// </summary>
	internal unsafe static void* PlacementNew(uint size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// This two-argument overload, called from the Allocate* cleanup blocks, has an empty body.
	/// </summary>
	internal unsafe static void delete(void* self, void* other)
	{
	}

	/// <summary>
	/// Records the container that ReadContainerBase later returns.
	/// </summary>
	internal unsafe static std._Aux_cont* InitContainerAux(std._Aux_cont* self, std._Container_base_aux* _Pcont)
	{
		self->_Mycont = _Pcont;
		return self;
	}

	internal unsafe static std._Container_base_aux* ContainerIdentity(std._Container_base_aux* self)
	{
		return self;
	}

	/// <summary>
	/// Copies exactly _count chars, so no terminator is needed and a zero count yields an empty
	/// string.
	/// </summary>
	internal unsafe static string CreateStringFromWide(char* _src, uint _count)
	{
		if (_count > 2147483647u)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		return new string(_src, 0, (int)_count);
	}

	/// <summary>
	/// Reads the native interface pointer stored at p and asks the ECU factory to marshal it into a
	/// managed IServer. Each call constructs a new Factory value, and p itself must point to
	/// readable memory.
	/// </summary>
	internal unsafe static IServer ResolveIServer(Ecu2.IServer** p)
	{
		nint nativePointer = (IntPtr)(*(void**)p);
		return new Factory<IECUFactory>().op_MemberSelection().Marshal<IServer>(nativePointer);
	}

	/// <summary>
	/// Same marshalling path as ResolveIServer, producing an ISpecificService.
	/// </summary>
	internal unsafe static ISpecificService ResolveSpecificService(Ecu2.ISpecificService** p)
	{
		nint nativePointer = (IntPtr)(*(void**)p);
		return new Factory<IECUFactory>().op_MemberSelection().Marshal<ISpecificService>(nativePointer);
	}

	/// <summary>
	/// Same marshalling path, producing an IIOService.
	/// </summary>
	internal unsafe static IIOService ResolveIOService(ecu.IIOService** p)
	{
		nint nativePointer = (IntPtr)(*(void**)p);
		return new Factory<IECUFactory>().op_MemberSelection().Marshal<IIOService>(nativePointer);
	}

	/// <summary>
	/// Reads the length and pointer first, then bounds the length by INT_MAX before the int cast
	/// used by the string constructor.
	/// </summary>
	internal unsafe static string ReadWideStdString(std.NameHandle* _from_obj)
	{
		uint length = GetWideStringLength(_from_obj);
		char* chars = GetWideStringPointer(_from_obj);
		if (length > 2147483647u)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		return new string(chars, 0, (int)length);
	}

	/// <summary>
	/// value holds a GCHandle in pointer form. It is converted back, freed, and then nulled, so the
	/// slot no longer refers to the released handle.
	/// </summary>
	internal unsafe static void FreeAddToList(msclr.interop.details.AddToList* self)
	{
		nint hnd = (IntPtr)(*(&self->value));
		GCHandle handle = (GCHandle)hnd;
		handle.Free();
		self->value = null;
	}

	/// <summary>
	/// Allocates a fresh handle to the same target instead of sharing other's handle, so each slot
	/// frees only its own. Any handle already in self is overwritten, not freed.
	/// </summary>
	[SpecialName]
	internal unsafe static msclr.interop.details.AddToList* CopyAddToList(msclr.interop.details.AddToList* self, msclr.interop.details.AddToList* other)
	{
		nint hnd = (IntPtr)(*(&other->value));
		GCHandle handle = (GCHandle)hnd;
		self->value = ((IntPtr)GCHandle.Alloc(handle.Target)).ToPointer();
		return self;
	}

	/// <summary>
	/// Same free-and-null sequence as FreeAddToList.
	/// </summary>
	internal unsafe static void FreeAddWStringToList(msclr.interop.details.AddWStringToList* self)
	{
		nint hnd = (IntPtr)(*(&self->value));
		GCHandle handle = (GCHandle)hnd;
		handle.Free();
		self->value = null;
	}

	[SpecialName]
	internal unsafe static msclr.interop.details.AddWStringToList* CopyAddWStringToList(msclr.interop.details.AddWStringToList* self, msclr.interop.details.AddWStringToList* other)
	{
		nint hnd = (IntPtr)(*(&other->value));
		GCHandle handle = (GCHandle)hnd;
		self->value = ((IntPtr)GCHandle.Alloc(handle.Target)).ToPointer();
		return self;
	}

	/// <summary>
	/// Same free-and-null sequence for the collection slot.
	/// </summary>
	internal unsafe static void FreeAddStringToCollection(msclr.interop.details.AddStringToCollection* self)
	{
		nint hnd = (IntPtr)(*(&self->value));
		GCHandle handle = (GCHandle)hnd;
		handle.Free();
		self->value = null;
	}

	[SpecialName]
	internal unsafe static msclr.interop.details.AddStringToCollection* CopyAddStringToCollection(msclr.interop.details.AddStringToCollection* self, msclr.interop.details.AddStringToCollection* other)
	{
		nint hnd = (IntPtr)(*(&other->value));
		GCHandle handle = (GCHandle)hnd;
		self->value = ((IntPtr)GCHandle.Alloc(handle.Target)).ToPointer();
		return self;
	}

	/// <summary>
	/// Const-iterator form of the head-plus-proxy binding used by CopyListIterator.
	/// </summary>
	internal unsafe static std.DynamicServiceList.ConstIterator* CopyFcIterator(std.DynamicServiceList* self, std.DynamicServiceList.ConstIterator* iterator)
	{
		iterator->_Mynode = self->_Myhead;
		iterator->_Myblock = self->_Myproxy;
		return iterator;
	}

	[SpecialName]
	internal unsafe static ListHandleSlot* AssignFgHandle(ListHandleSlot* self, ListHandleSlot* r)
	{
		nint hnd = (IntPtr)(*(&r->value));
		GCHandle handle = (GCHandle)hnd;
		self->value = ((IntPtr)GCHandle.Alloc(handle.Target)).ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeFgHandle(ListHandleSlot* self)
	{
		nint hnd = (IntPtr)(*(&self->value));
		GCHandle handle = (GCHandle)hnd;
		handle.Free();
		self->value = null;
	}

	[SpecialName]
	internal unsafe static ObjectHandleSlot* AssignFhHandle(ObjectHandleSlot* self, ObjectHandleSlot* r)
	{
		nint hnd = (IntPtr)(*(&r->value));
		GCHandle handle = (GCHandle)hnd;
		self->value = ((IntPtr)GCHandle.Alloc(handle.Target)).ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeFhHandle(ObjectHandleSlot* self)
	{
		nint hnd = (IntPtr)(*(&self->value));
		GCHandle handle = (GCHandle)hnd;
		handle.Free();
		self->value = null;
	}

	internal unsafe static std.DynamicServiceList.Iterator* InitFcIterator(std.DynamicServiceList.Iterator* self)
	{
		self->_Myblock = null;
		self->_Mynode = null;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FcIteratorNotEquals(std.DynamicServiceList.Iterator* self, std.DynamicServiceList.Iterator* _Right)
	{
		if (self->_Myblock == null || self->_Myblock != _Right->_Myblock)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((self->_Mynode == _Right->_Mynode) ? 1u : 0u) == 0;
	}

	internal unsafe static void FreeFoHandle(std.ProxyOwnerA* self)
	{
		delete(self->_Ptr);
	}

	internal unsafe static std.OwnedHandleQ* InitFqHandle(std.OwnedHandleQ* self)
	{
		self->_Ptr = null;
		return self;
	}

	internal unsafe static void FreeFrHandle(std.ProxyOwnerB* self)
	{
		delete(self->_Ptr);
	}

	internal unsafe static std.OwnedHandleT* InitFtHandle(std.OwnedHandleT* self)
	{
		self->_Ptr = null;
		return self;
	}

	internal unsafe static void FreeFuHandle(std.DynamicServiceNodes* self)
	{
		delete(self->_Ptr);
	}

	internal unsafe static std.DynamicServiceNodes._Node** NodeHeadFu(std.DynamicServiceNodes._Node* _Pnode)
	{
		return &_Pnode->_Next;
	}

	internal unsafe static GuidedMethods.Entities.DynamicServiceRef** NodeDynamicServiceRef(std.DynamicServiceNodes._Node* _Pnode)
	{
		return &_Pnode->_Myval;
	}

	internal unsafe static std.DynamicServiceList.Iterator* CopyFcIteratorFd(std.DynamicServiceList* self, std.DynamicServiceList.Iterator* iterator)
	{
		iterator->_Mynode = self->_Myhead;
		iterator->_Myblock = self->_Myproxy;
		return iterator;
	}

	internal unsafe static std.ProxyOwnerA* AllocateFoHandle(std.ProxyOwnerA* self, std.DynamicServiceAllocator* _Al)
	{
		// Requests a 4-byte block for the proxy, points its _Mycont back at self, and stores it in
		// self->_Ptr. If @new returns null, _Ptr ends up null and no back-link is written.
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* result = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				((std._Aux_cont*)memory)->_Mycont = (std._Container_base_aux*)self;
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
			// The constructed flag is set on both branches, so this cleanup runs only if the body throws
			// before finishing.
			if (!constructed)
			{
				delete(result, memory);
			}
		}
		// _Ptr is assigned only after the try block completes, so an exception leaves the existing
		// pointer in place.
		self->_Ptr = proxy;
		return self;
	}

	internal unsafe static void FreeFvHandle(std.ProxyOwnerC* self)
	{
		delete(self->_Ptr);
	}

	[SpecialName]
	internal unsafe static std.DynamicServiceAllocator* AssignFjAllocator(std.DynamicServiceAllocator* self, std.DynamicServiceAllocator* other)
	{
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FcIteratorEquals(std.DynamicServiceList.Iterator* self, std.DynamicServiceList.Iterator* _Right)
	{
		if (self->_Myblock == null || self->_Myblock != _Right->_Myblock)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((self->_Mynode == _Right->_Mynode) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// Binds a const iterator to a dynamic-service node and to the proxy of _Plist; _Plist must not
	/// be null.
	/// </summary>
	internal unsafe static std.DynamicServiceList.ConstIterator* InitFcIteratorNode(std.DynamicServiceList.ConstIterator* self, std.DynamicServiceNodes._Node* _Pnode, std.DynamicServiceList* _Plist)
	{
		self->_Myblock = null;
		self->_Mynode = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		self->_Myblock = _Plist->_Myproxy;
		return self;
	}

	internal unsafe static std.DynamicServiceNodes._Node** NodeLinkFu(std.DynamicServiceNodes._Node* _Pnode)
	{
		return &_Pnode->_Prev;
	}

	/// <summary>
	/// Same allocation sequence as AllocateFoHandle, for ProxyOwnerB.
	/// </summary>
	internal unsafe static std.ProxyOwnerB* AllocateFrHandle(std.ProxyOwnerB* self, std.DynamicServiceAllocator* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* result = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				((std._Aux_cont*)memory)->_Mycont = (std._Container_base_aux*)self;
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
				delete(result, memory);
			}
		}
		self->_Ptr = proxy;
		return self;
	}

	internal unsafe static void FreeBlockGa(std.DynamicServiceNodeAllocator* self, std.DynamicServiceNodes._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Copies one node pointer from _Val into the slot only when _Ptr is non-null; _Val is always
	/// read, and the allocator is not used.
	/// </summary>
	internal unsafe static void AssignNodeSlot(std.DynamicServiceNodePointerAllocator* self, std.DynamicServiceNodes._Node** _Ptr, std.DynamicServiceNodes._Node** _Val)
	{
		if (_Ptr != null)
		{
			_Ptr[0] = _Val[0];
		}
	}

	internal unsafe static void ReleaseGbSlot(std.DynamicServiceNodePointerAllocator* self, std.DynamicServiceNodes._Node** _Ptr)
	{
	}

	internal unsafe static std.DynamicServiceList.Iterator* InitFcIteratorNodeFd(std.DynamicServiceList.Iterator* self, std.DynamicServiceNodes._Node* _Pnode, std.DynamicServiceList* _Plist)
	{
		self->_Myblock = null;
		self->_Mynode = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		self->_Myblock = _Plist->_Myproxy;
		return self;
	}

	/// <summary>
	/// Same proxy allocation sequence, here linking the proxy back to the node container itself.
	/// </summary>
	internal unsafe static std.DynamicServiceNodes* AllocateFuHandle(std.DynamicServiceNodes* self, std.DynamicServiceAllocator* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* result = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				((std._Aux_cont*)memory)->_Mycont = (std._Container_base_aux*)self;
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
				delete(result, memory);
			}
		}
		self->_Ptr = proxy;
		return self;
	}

	internal unsafe static void ReleaseGaNode(std.DynamicServiceNodeAllocator* self, std.DynamicServiceNodes._Node* _Ptr)
	{
	}

	/// <summary>
	/// Same proxy allocation sequence, for ProxyOwnerC.
	/// </summary>
	internal unsafe static std.ProxyOwnerC* AllocateFvHandle(std.ProxyOwnerC* self, std.DynamicServiceAllocator* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* proxy;
		std._Aux_cont* result = (std._Aux_cont*)memory;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				((std._Aux_cont*)memory)->_Mycont = (std._Container_base_aux*)self;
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
				delete(result, memory);
			}
		}
		self->_Ptr = proxy;
		return self;
	}

	/// <summary>
	/// Builds an empty forward_iterator_tag so the call selects the forward-iterator overload of
	/// InsertFcRangeTagged; all three iterators are passed by value.
	/// </summary>
	internal unsafe static void InsertFcRange(std.DynamicServiceList* self, std.DynamicServiceList.Iterator _Where, std.DynamicServiceList.Iterator _First, std.DynamicServiceList.Iterator _Last)
	{
		std.forward_iterator_tag forward_iterator_tag = default(std.forward_iterator_tag);
		InsertFcRangeTagged(self, _Where, _First, _Last, forward_iterator_tag);
	}

	/// <summary>
	/// Returns self unchanged; the other allocator is not read.
	/// </summary>
	internal unsafe static std.DynamicServiceNodePointerAllocator* GbIdentity(std.DynamicServiceNodePointerAllocator* self, std.DynamicServiceAllocator* other)
	{
		return self;
	}

	internal unsafe static void AssignNodeSlotValue(std.DynamicServiceNodes._Node** _Ptr, std.DynamicServiceNodes._Node** _Val)
	{
		if (_Ptr != null)
		{
			_Ptr[0] = _Val[0];
		}
	}

	internal unsafe static void ReleaseNodeSlotPointer(std.DynamicServiceNodes._Node** _Ptr)
	{
	}

	internal unsafe static std.DynamicServiceNodeAllocator* GaIdentity(std.DynamicServiceNodeAllocator* self, std.DynamicServiceAllocator* other)
	{
		return self;
	}

	internal unsafe static void ReleaseFuNode(std.DynamicServiceNodes._Node* _Ptr)
	{
	}

	internal unsafe static std.NativeFacade* EkIdentity(std.NativeFacade* self, std.DynamicServiceAllocator* other)
	{
		return self;
	}

	internal unsafe static std.bidirectional_iterator_tag* BidirectionalIteratorIdentity(std.bidirectional_iterator_tag* self, std.DynamicServiceList.Iterator* other)
	{
		return self;
	}

	/// <summary>
	/// Returns the raw node without any proxy check.
	/// </summary>
	internal unsafe static std.DynamicServiceNodes._Node* GetFcIteratorNode(std.DynamicServiceList.Iterator* self)
	{
		return self->_Mynode;
	}

	/// <summary>
	/// Returns a fixed constant that depends neither on self nor on the list contents.
	/// </summary>
	internal unsafe static uint FcMaxSize(std.DynamicServiceList* self)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Copies one DynamicServiceRef pointer into the slot when _Ptr is non-null.
	/// </summary>
	internal unsafe static void AssignDynamicServiceRef(std.DynamicServiceAllocator* self, GuidedMethods.Entities.DynamicServiceRef** _Ptr, GuidedMethods.Entities.DynamicServiceRef** _Val)
	{
		if (_Ptr != null)
		{
			_Ptr[0] = _Val[0];
		}
	}

	internal unsafe static uint FjMaxSize(std.DynamicServiceAllocator* self)
	{
		return 1073741823u;
	}

	internal unsafe static void AssignDynamicServiceSlot(GuidedMethods.Entities.DynamicServiceRef** _Ptr, GuidedMethods.Entities.DynamicServiceRef** _Val)
	{
		if (_Ptr != null)
		{
			_Ptr[0] = _Val[0];
		}
	}

	/// <summary>
	/// Forwards every argument unchanged to FormatMessageA, so the buffer holds narrow characters
	/// and the return value passes straight through.
	/// </summary>
	internal unsafe static uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, sbyte* lpBuffer, uint nSize, sbyte** Arguments)
	{
		return FormatMessageA(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
	}

	/// <summary>
	/// Binds an exception-list iterator to the list's head node and proxy.
	/// </summary>
	internal unsafe static std.ExceptionList.Iterator* CopyEvIterator(std.ExceptionList* self, std.ExceptionList.Iterator* iterator)
	{
		iterator->_Mynode = self->_Myhead;
		iterator->_Myblock = self->_Myproxy;
		return iterator;
	}

	/// <summary>
	/// Same head-plus-proxy binding for ListHead's checked iterator.
	/// </summary>
	internal unsafe static std.ListHead.CheckedIterator* CopyGrIterator(std.ListHead* self, std.ListHead.CheckedIterator* iterator)
	{
		iterator->_Mynode = self->_Myhead;
		iterator->_Myblock = self->_Myproxy;
		return iterator;
	}

	internal unsafe static uint GrSize(std.ListHead* self)
	{
		// Reads the stored element count directly, without walking the nodes.
		return self->_Mysize;
	}

	internal unsafe static NumberFormatHandle* AllocateNumberFormatHandle(NumberFormatHandle* self, System.Globalization.NumberFormatInfo t)
	{
		// A normal GCHandle keeps t alive until FreeNumberFormatHandle runs. Any handle already in
		// value is overwritten, not freed.
		IntPtr handleValue = (IntPtr)GCHandle.Alloc(t);
		self->value = handleValue.ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeNumberFormatHandle(NumberFormatHandle* self)
	{
		nint hnd = (IntPtr)(*(&self->value));
		GCHandle handle = (GCHandle)hnd;
		handle.Free();
		self->value = null;
	}

	/// <summary>
	/// Casts the handle's target. The result is null if the target is null, and the cast throws if
	/// the target is not a NumberFormatInfo.
	/// </summary>
	internal unsafe static System.Globalization.NumberFormatInfo GetNumberFormatInfo(NumberFormatHandle* self)
	{
		nint hnd = (IntPtr)(*(&self->value));
		GCHandle handle = (GCHandle)hnd;
		return (System.Globalization.NumberFormatInfo)handle.Target;
	}

	/// <summary>
	/// Identical in behaviour to GetNumberFormatInfo.
	/// </summary>
	internal unsafe static System.Globalization.NumberFormatInfo PeekNumberFormatInfo(NumberFormatHandle* self)
	{
		nint hnd = (IntPtr)(*(&self->value));
		GCHandle handle = (GCHandle)hnd;
		return (System.Globalization.NumberFormatInfo)handle.Target;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EvIteratorNotEquals(std.ExceptionList.Iterator* self, std.ExceptionList.Iterator* _Right)
	{
		if (self->_Myblock == null || self->_Myblock != _Right->_Myblock)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((self->_Mynode == _Right->_Mynode) ? 1u : 0u) == 0;
	}

	internal unsafe static std.ExceptionNodes._Node** NodeHeadHg(std.ExceptionNodes._Node* _Pnode)
	{
		return &_Pnode->_Next;
	}

	internal unsafe static ErrorHandling.IBaseException** NodeBaseExceptionSlot(std.ExceptionNodes._Node* _Pnode)
	{
		// Gives the address of the IBaseException pointer held in the node.
		return &_Pnode->_Myval;
	}

	internal unsafe static std.ListStorage._Node** NodeHeadHh(std.ListStorage._Node* _Pnode)
	{
		return &_Pnode->_Next;
	}

	/// <summary>
	/// Binds a ListHead checked iterator to a storage node; _Plist must not be null because its
	/// proxy is read.
	/// </summary>
	internal unsafe static std.ListHead.CheckedIterator* InitGrIteratorNode(std.ListHead.CheckedIterator* self, std.ListStorage._Node* _Pnode, std.ListHead* _Plist)
	{
		self->_Myblock = null;
		self->_Mynode = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		self->_Myblock = _Plist->_Myproxy;
		return self;
	}

	/// <summary>
	/// Binds an exception-list iterator to a node and to that list's proxy.
	/// </summary>
	internal unsafe static std.ExceptionList.Iterator* InitEvIteratorNode(std.ExceptionList.Iterator* self, std.ExceptionNodes._Node* _Pnode, std.ExceptionList* _Plist)
	{
		self->_Myblock = null;
		self->_Mynode = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		self->_Myblock = _Plist->_Myproxy;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EvIteratorEquals(std.ExceptionList.Iterator* self, std.ExceptionList.Iterator* _Right)
	{
		if (self->_Myblock == null || self->_Myblock != _Right->_Myblock)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((self->_Mynode == _Right->_Mynode) ? 1u : 0u) != 0;
	}

	internal unsafe static std.ActionHandleA* InitHandleHi(std.ActionHandleA* self)
	{
		self->_Ptr = null;
		return self;
	}

	internal unsafe static std.ActionHandleB* InitHandleHj(std.ActionHandleB* self)
	{
		self->_Ptr = null;
		return self;
	}

	/// <summary>
	/// Const form of InitGrIteratorNode.
	/// </summary>
	internal unsafe static std.ListHead.CheckedConstIterator* InitGrsIteratorNode(std.ListHead.CheckedConstIterator* self, std.ListStorage._Node* _Pnode, std.ListHead* _Plist)
	{
		self->_Myblock = null;
		self->_Mynode = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		self->_Myblock = _Plist->_Myproxy;
		return self;
	}

	internal unsafe static std.ActionHandleC* InitHandleHk(std.ActionHandleC* self)
	{
		self->_Ptr = null;
		return self;
	}

	internal unsafe static std.ActionHandleD* InitHandleHl(std.ActionHandleD* self)
	{
		self->_Ptr = null;
		return self;
	}

	/// <summary>
	/// Returns the address at a fixed 8-byte offset past the node's start, read as an IAction
	/// pointer slot. No proxy or null check is made.
	/// </summary>
	internal unsafe static GmFramework.IAction** GvActionSlot(std.ListHead.ListIterator* self)
	{
		return (GmFramework.IAction**)((byte*)self->_Mynode + 8u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GtNotEquals(std.ListHead.ListConstIterator* self, std.ListHead.ListConstIterator* _Right)
	{
		return (byte)((self->_Mynode != _Right->_Mynode) ? 1u : 0u) != 0;
	}

	internal unsafe static GmFramework.IAction** GtActionSlot(std.ListHead.ListConstIterator* self)
	{
		// Const-iterator version of the same 8-byte offset access as GvActionSlot.
		return (GmFramework.IAction**)((byte*)self->_Mynode + 8u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GtEquals(std.ListHead.ListConstIterator* self, std.ListHead.ListConstIterator* _Right)
	{
		return (byte)((self->_Mynode == _Right->_Mynode) ? 1u : 0u) != 0;
	}
}
