/*
 * Provides helpers that reach into native container memory through fixed byte offsets instead of
 * typed fields. They cover lists, tree maps, sets, vectors and deques, their nodes, and small
 * holder objects. Every iterator here uses one two-word layout: a container tag at offset 0 and a
 * node pointer at offset 4. The Create and Init helpers fill that layout, and the comparison
 * helpers check that both tags match and are nonzero before comparing the node words. The
 * Allocate*Container helpers hang a 4-byte proxy off a holder's first word, and the matching
 * Release*Buffer later deletes it. The file ends with a lazily created guided-method manager and
 * GCHandle bridges that let native code reach a managed List<string> and a managed model wrapper.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualC;
using Ixrano.Sdp.GuidedMethod.User;
using System.Runtime.InteropServices;

internal partial class Module1
{
/// <summary>
/// Returns handle unchanged. The tag argument is never read; its type only selects this overload
/// among the Forward* variants, which all share this shape.
/// </summary>
internal static unsafe std.Handle* ForwardQmPointer(std.Handle* handle, std.NativePair* tag)
{	// return pointer
return (handle);
}

/// <summary>
/// Same pass-through as ForwardQmPointer: cursor comes back untouched and the tag only picks the
/// overload.
/// </summary>
internal static unsafe std.Cursor* ForwardQoPointer(std.Cursor* cursor, std.NativeTextBuffer* tag)
{	// return pointer
return (cursor);
}

/// <summary>
/// Releasing a node of this container does no work here, so calling it has no effect on _Ptr or its
/// memory.
/// </summary>
internal static unsafe void ReleaseQiNode(std.TreeContainer._Node* _Ptr)
{
}

internal static unsafe std.Rebinder* ForwardQqPointer(std.Rebinder* rebinder, std.NativeSlot* tag)
{	// return pointer
return (rebinder);
}

/// <summary>
/// Copies the 4-byte value at _Val into _Ptr, the pointer width every offset in this file assumes.
/// When _Ptr is null nothing is read or written.
/// </summary>
internal static unsafe void AssignExceptionPointer(Errors.IBaseException** _Ptr, Errors.IBaseException** _Val)
{
if (_Ptr != null)
*(int*)_Ptr = *(int*)_Val;
}

internal static unsafe void ReleaseHgNode(std.HeadContainer._Node* _Ptr)
{
}

/// <summary>
/// The three Ek forwarders differ only in tag type (pair, text buffer, slot). The caller's tag type
/// decides which one runs, and all of them return facade as given.
/// </summary>
internal static unsafe std.NativeFacade* ForwardEkPointerFromPk(std.NativeFacade* facade, std.NativePair* tag)
{	// return pointer
return (facade);
}

internal static unsafe std.NativeFacade* ForwardEkPointerFromPt(std.NativeFacade* facade, std.NativeTextBuffer* tag)
{	// return pointer
return (facade);
}

internal static unsafe std.NativeFacade* ForwardEkPointerFromPz(std.NativeFacade* facade, std.NativeSlot* tag)
{	// return pointer
return (facade);
}

/// <summary>
/// Destroys the key stored 8 bytes into the node, then frees the node only when bit 0 of flags is
/// set. For example, flags 1 or 3 delete the node, while 0 or 2 leave the memory with the caller.
/// The node address is returned in both cases, so after a deleting call it must not be
/// dereferenced.
/// </summary>
internal static unsafe void* DestroyEfNode(std.BlockContainer._Node* node, uint flags) {
	DestroyComparableKey((std.ComparableKey*)((nint)node + 8));
	if ((flags & 1u) != 0u)
		delete(node);

	return node;
}

/// <summary>
/// Performs the same key teardown as DestroyEfNode, without any freeing; the node block stays owned
/// by the caller.
/// </summary>
internal static unsafe void ClearEfNodeValue(std.BlockContainer._Node* node) {
	DestroyComparableKey((std.ComparableKey*)((nint)node + 8));
}

/// <summary>
/// Hands back the bidirectional tag it was given, which lets code ask for the category of this tree
/// iterator through overload choice alone.
/// </summary>
internal static unsafe std.bidirectional_iterator_tag* ForwardTagFromPhIterator(std.bidirectional_iterator_tag* tag, std.Tree.TreeIterator* iterator)
{	// return pointer
return (tag);
}

internal static unsafe std.bidirectional_iterator_tag* ForwardTagFromDtIterator(std.bidirectional_iterator_tag* tag, std.DescriptorT.PointerTag* pointerTag)
{	// return pointer
return (tag);
}

/// <summary>
/// Reads the node pointer from offset 4 of the iterator, the slot every iterator here keeps after
/// its container tag.
/// </summary>
internal static unsafe std.TreeContainer._Node* ReadPhIteratorNode(std.Tree.TreeIterator* _this) {
	return *(std.TreeContainer._Node**)((nint)_this + 4);
}

/// <summary>
/// Returns a fixed size ceiling: uint.MaxValue &gt;&gt; 2 is 0x3FFFFFFF, or 1,073,741,823, and
/// _this is ignored. MaxSizePt, MaxSizeRe and MaxSizeRh return the same number.
/// </summary>
internal static unsafe uint MaxSizePh(std.Tree* _this) {
	return (uint.MaxValue >> 2);
}

/// <summary>
/// Assigns a measurement pointer with the same 4-byte copy as AssignExceptionPointer. The buffer
/// argument is not used.
/// </summary>
internal static unsafe void AssignMeasurementPointer(std.NativeTextBuffer* buffer, Measurements.IMeasurement** _Ptr, Measurements.IMeasurement** _Val)
{
if (_Ptr != null)
*(int*)_Ptr = *(int*)_Val;
}

internal static unsafe uint MaxSizePt(std.NativeTextBuffer* _this) {
	return (uint.MaxValue >> 2);
}

internal static unsafe void AssignMeasurementSlot(Measurements.IMeasurement** _Ptr, Measurements.IMeasurement** _Val)
{
if (_Ptr != null)
*(int*)_Ptr = *(int*)_Val;
}

/// <summary>
/// Builds an iterator over list. Offset 4 gets the node pointer stored at list+20, and offset 0
/// gets the list's first word as the container tag, which the comparison helpers later require to
/// match.
/// </summary>
internal static unsafe std.RangeList.RangeIterator* CopyListRangeToIterator(std.RangeList* list, std.RangeList.RangeIterator* iterator)
{
*(int*)((nint)iterator + 4) = *(int*)((nint)list + 20);
*(int*)iterator = *(int*)list;
return (iterator);
}

/// <summary>
/// Returns true when the two node pointers at offset 4 differ, so it acts as an inequality test. It
/// first calls _invalid_parameter_noinfo if this iterator's tag is 0 or the tags differ.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreRangesEqualChecked(std.RangeList.RangeIterator* _this, std.RangeList.RangeIterator* _Right)
{
// A tag of 0 marks an iterator not bound to any container. Comparing such an iterator, or two
// iterators from different containers, is reported as an invalid parameter before the node words
// are compared.
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
}

/// <summary>
/// Frees the block whose address sits in the holder's first word, which is the proxy
/// AllocateRmContainer placed there. The holder's own memory is not touched.
/// </summary>
internal static unsafe void ReleaseRmBuffer(std.PairHolder* holder)
{
delete(*(void**)holder);
}

internal static unsafe void ReleaseRnBuffer(std.SetHolder* holder)
{
delete(*(void**)holder);
}

internal static unsafe void ReleaseRoBuffer(std.ListStorage2* storage)
{
delete(*(void**)storage);
}

/// <summary>
/// Reinterprets the node as the address of its first link word at offset 0. NodeNextPointer gives
/// the word at offset 4, and NodeValuePointer2 gives the payload at offset 8.
/// </summary>
internal static unsafe std.ListStorage2._Node** NodeAsPointer(std.ListStorage2._Node* _Pnode)
{
return (std.ListStorage2._Node**)_Pnode;
}

/// <summary>
/// The service pointer payload begins 8 bytes in, after the two 4-byte link words.
/// </summary>
internal static unsafe Ecu2.ISpecificService** NodeValuePointer2(std.ListStorage2._Node* _Pnode) {
	return (Ecu2.ISpecificService**)((nint)_Pnode + 8);
}

internal static unsafe std.PairHolder* AllocateRmContainer(std.PairHolder* holder, std.Allocator* _Al) {
	void* memory = @new(4u);
	std._Aux_cont* proxy = null;
	// completed turns true only when the try body finishes. If the body is left by an exception,
	// the finally deletes the fresh block so it is not lost, and the exception continues outward.
	bool completed = false;
	try {
		if (memory != null) {
			*(std.PairHolder**)memory = holder;
			proxy = (std._Aux_cont*)memory;
		}
		completed = true;
	} finally {
		if (!completed)
			delete(memory, memory);
	}
	*(std._Aux_cont**)holder = proxy;
	return (holder);
}

internal static unsafe void ReleaseRpBuffer(std.MapHolder* holder)
{
delete(*(void**)holder);
}

/// <summary>
/// Allocator assignment keeps no state: other is ignored and _this is returned as it was.
/// </summary>
internal static unsafe std.Allocator* AssignAllocator(std.Allocator* _this, std.Allocator* other)
{
return (_this);
}

/// <summary>
/// Zeroes the tag, stores the node at offset 4, and calls _invalid_parameter_noinfo for a null
/// list. Only then does it take the list's first word as the tag, so the tag stays 0 until the list
/// check has run.
/// </summary>
internal static unsafe std.RangeList.RangeIterator* InitRangeIterator(std.RangeList.RangeIterator* _this, std.ListStorage2._Node* _Pnode, std.RangeList* _Plist) {
	*(int*)_this = 0;
	*(std.ListStorage2._Node**)((nint)_this + 4) = _Pnode;
	if (_Plist == null)
		_invalid_parameter_noinfo();

	*(int*)_this = *(int*)_Plist;
	return (_this);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool EqualRangeIterators(std.RangeList.RangeIterator* _this, std.RangeList.RangeIterator* _Right)
{	// test if _this == _Right
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

// Applies the same tag checks as AreRangesEqualChecked but returns true when both iterators hold
// the same node. For example, two iterators built by CopyListRangeToIterator on one list compare
// equal, because both copied list+20.
return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
}

/// <summary>
/// Clears the first word to 0 and returns the same pointer so the call can be chained. ResetRr and
/// the other Reset* helpers follow this pattern on their own holder types.
/// </summary>
internal static unsafe std.CountHolder* ResetRq(std.CountHolder* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe std.SizeHolder* ResetRr(std.SizeHolder* _this)
{
*(int*)_this = 0;
return (_this);
}

/// <summary>
/// The second link word of a list node sits at offset 4, between the first link at 0 and the
/// payload at 8.
/// </summary>
internal static unsafe std.ListStorage2._Node** NodeNextPointer(std.ListStorage2._Node* _Pnode)
{
return (std.ListStorage2._Node**)((nint)_Pnode + 4);
}

/// <summary>
/// Sets up the same 4-byte proxy as AllocateRmContainer, here for a SetHolder; ReleaseRnBuffer
/// frees what this stores.
/// </summary>
internal static unsafe std.SetHolder* AllocateRnContainer(std.SetHolder* holder, std.Allocator* _Al) {
	void* memory = @new(4u);
	std._Aux_cont* proxy = null;
	bool completed = false;
	try {
		if (memory != null) {
			*(std.SetHolder**)memory = holder;
			proxy = (std._Aux_cont*)memory;
		}
		completed = true;
	} finally {
		if (!completed)
			delete(memory, memory);
	}
	*(std._Aux_cont**)holder = proxy;
	return (holder);
}

/// <summary>
/// Frees exactly one node. count is never consulted, so the result is the same whatever number is
/// passed.
/// </summary>
internal static unsafe void DeallocateRsNode(std.NodeDeleter* deleter, std.ListStorage2._Node* _Ptr, uint count)
{	// Destroy a node
delete(_Ptr);
}

/// <summary>
/// Writes a node link by copying the 4-byte pointer at _Val into _Ptr, unless _Ptr is null. The
/// allocator argument is unused.
/// </summary>
internal static unsafe void AssignNodePointer(std.NodeLinkAllocator* allocator, std.ListStorage2._Node** _Ptr, std.ListStorage2._Node** _Val)
{
if (_Ptr != null)
*(int*)_Ptr = *(int*)_Val;
}

internal static unsafe void NoOpNodePointer(std.NodeLinkAllocator* allocator, std.ListStorage2._Node** _Ptr)
{
}

/// <summary>
/// Works like InitRangeIterator for the const iterator, with the same tag and node layout and the
/// same null-list check.
/// </summary>
internal static unsafe std.RangeList.RangeConstIterator* InitRgIterator(std.RangeList.RangeConstIterator* _this, std.ListStorage2._Node* _Pnode, std.RangeList* _Plist)
{
*(int*)_this = 0;
*(std.ListStorage2._Node**)((nint)_this + 4) = _Pnode;
if (_Plist == null)
	_invalid_parameter_noinfo();

*(int*)_this = *(int*)_Plist;
return (_this);
}

/// <summary>
/// Sets up the proxy for ListStorage2 with the same allocate-then-link steps as
/// AllocateRmContainer; ReleaseRoBuffer deletes it.
/// </summary>
internal static unsafe std.ListStorage2* AllocateRoContainer(std.ListStorage2* storage, std.Allocator* _Al) {
	void* memory = @new(4u);
	std._Aux_cont* proxy = null;
	bool completed = false;
	try {
		if (memory != null) {
			*(std.ListStorage2**)memory = storage;
			proxy = (std._Aux_cont*)memory;
		}
		completed = true;
	} finally {
		if (!completed)
			delete(memory, memory);
	}
	*(std._Aux_cont**)storage = proxy;
	return (storage);
}

/// <summary>
/// Node deallocation through this deleter does nothing, so _Ptr remains allocated after the call.
/// </summary>
internal static unsafe void NoOpDeallocateNode(std.NodeDeleter* deleter, std.ListStorage2._Node* _Ptr)
{
}

/// <summary>
/// Sets up the proxy for MapHolder with the same steps as AllocateRmContainer; ReleaseRpBuffer is
/// its counterpart.
/// </summary>
internal static unsafe std.MapHolder* AllocateRpContainer(std.MapHolder* holder, std.Allocator* _Al) {
	void* memory = @new(4u);
	std._Aux_cont* proxy = null;
	bool completed = false;
	try {
		if (memory != null) {
			*(std.MapHolder**)memory = holder;
			proxy = (std._Aux_cont*)memory;
		}
		completed = true;
	} finally {
		if (!completed)
			delete(memory, memory);
	}
	*(std._Aux_cont**)holder = proxy;
	return (holder);
}

/// <summary>
/// Constructs a forward_iterator_tag so overload resolution sends the insertion to the
/// forward-iterator form of InsertRangeWithTag. The iterators are passed by value, so the caller's
/// copies are not changed.
/// </summary>
internal static unsafe void InsertRangeIntoList(std.RangeList* _this, std.RangeList.RangeIterator _Where, std.RangeList.RangeIterator _First, std.RangeList.RangeIterator _Last)
{	// insert by forward iterator range
std.forward_iterator_tag tag = default(std.forward_iterator_tag);
InsertRangeWithTag(_this, _Where, _First, _Last, tag);
}

/// <summary>
/// Constructing this allocator from another stores nothing; _this comes back as is. PassThroughRs
/// and PassThroughEk behave the same way.
/// </summary>
internal static unsafe std.NodeLinkAllocator* PassThroughRt(std.NodeLinkAllocator* _this, std.Allocator* _Al) {
	return (_this);
}

internal static unsafe void AssignNodeSlot(std.ListStorage2._Node** _Ptr, std.ListStorage2._Node** _Val)
{
if ((_Ptr != null))
*(int*)_Ptr = *(int*)_Val;
}

internal static unsafe void NoOpNodeSlot(std.ListStorage2._Node** _Ptr)
{
}

internal static unsafe std.NodeDeleter* PassThroughRs(std.NodeDeleter* _this, std.Allocator* _Al) {
	return (_this);
}

internal static unsafe void NoOpNodeRelease(std.ListStorage2._Node* _Ptr)
{
}

internal static unsafe std.NativeFacade* PassThroughEk(std.NativeFacade* _this, std.Allocator* _Al)
{	// Constructor
return (_this);
}

/// <summary>
/// Returns the tag it received, marking range-list iterators as bidirectional for overload
/// selection.
/// </summary>
internal static unsafe std.bidirectional_iterator_tag* PassThroughTagFromRange(std.bidirectional_iterator_tag* tag, std.RangeList.RangeIterator* iterator)
{
return (tag);
}

/// <summary>
/// Reads the current node from offset 4 of a range iterator.
/// </summary>
internal static unsafe std.ListStorage2._Node* ReadRangeNode(std.RangeList.RangeIterator* _this) {
	return *(std.ListStorage2._Node**)((nint)_this + 4);
}

internal static unsafe uint MaxSizeRe(std.RangeList* _this) {
	return (uint.MaxValue >> 2);
}

/// <summary>
/// Copies a service pointer into _Ptr with the 4-byte copy used throughout, skipping a null
/// destination. The allocator is not read.
/// </summary>
internal static unsafe void AssignServicePointer(std.Allocator* allocator, Ecu2.ISpecificService** _Ptr, Ecu2.ISpecificService** _Val)
{
if (_Ptr != null)
*(int*)_Ptr = *(int*)_Val;
}

internal static unsafe uint MaxSizeRh(std.Allocator* _this) {
	return (uint.MaxValue >> 2);
}

internal static unsafe void AssignServiceSlot(Ecu2.ISpecificService** _Ptr, Ecu2.ISpecificService** _Val)
{
if (_Ptr != null)
*(int*)_Ptr = *(int*)_Val;
}

/// <summary>
/// Map iterators take their node pointer from map+24 rather than +20. That is the same slot
/// SbHeadPointer reads, and the map's first word again becomes the tag.
/// </summary>
internal static unsafe std.Map.iterator* CreateSbIterator(std.Map* map, std.Map.iterator* iterator)
{
*(int*)((nint)iterator + 4) = *(int*)((nint)map + 24);
*(int*)iterator = *(int*)map;
return (iterator);
}

/// <summary>
/// Produces an unbound const iterator, with tag 0 and a null node. Passing it to the comparison
/// helpers reports an invalid parameter because of the zero tag.
/// </summary>
internal static unsafe std.Map.const_iterator* ResetSbConstIterator(std.Map.const_iterator* _this) {
	*(int*)_this = 0;
	*(int*)((nint)_this + 4) = 0;
	return (_this);
}

/// <summary>
/// Preincrement: advances in place through IncrementSbConstIterator and returns the same iterator
/// so the caller can use it at once.
/// </summary>
internal static unsafe std.Map.const_iterator* AdvanceSbConstIterator(std.Map.const_iterator* _this)
{	// preincrement
IncrementSbConstIterator(_this);
return (_this);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreSbIteratorsUnequal(std.Map.const_iterator* _this, std.Map.const_iterator* _Right)
{
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
}

/// <summary>
/// Like the other Release*Buffer helpers, deletes only the block referenced by the first word of
/// storage.
/// </summary>
internal static unsafe void ReleaseSeBuffer(std.SetStorage* storage) {
	delete(*(void**)storage);
}

internal static unsafe std.ElementHolder* ResetSf(std.ElementHolder* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe void ReleaseSgBuffer(std.KeyHolder* holder) {
	delete(*(void**)holder);
}

internal static unsafe std.MappedValueHolder* ResetSh(std.MappedValueHolder* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe void ReleaseSiBuffer(std.MapStorage* storage) {
	delete(*(void**)storage);
}

internal static unsafe void ReleaseSjBuffer(std.MapLinkHolder* holder)
{
delete(*(void**)holder);
}

/// <summary>
/// Returns the head node pointer stored at map+24. SbBeginPointer and SbEndPointer reach into this
/// node's link words at offsets 4 and 8.
/// </summary>
internal static unsafe std.MapStorage._Node** SbHeadPointer(std.Map* _this) {
	return *(std.MapStorage._Node***)((nint)_this + 24);
}

internal static unsafe void ReleaseSkBuffer(std.MapNodeStorage* storage) {
	delete(*(void**)storage);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreSbIteratorsEqual(std.Map.const_iterator* _this, std.Map.const_iterator* _Right)
{	// test for iterator equality
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
}

/// <summary>
/// Binds a map iterator with the same order of steps as InitRangeIterator: tag cleared, node
/// stored, list checked, tag set.
/// </summary>
internal static unsafe std.Map.iterator* InitSbIterator(std.Map.iterator* _this, std.MapStorage._Node* _Pnode, std.Map* _Plist) {
	*(int*)_this = 0;
	*(std.MapStorage._Node**)((nint)_this + 4) = _Pnode;
	if (_Plist == null)
		_invalid_parameter_noinfo();

	*(int*)_this = *(int*)_Plist;
	return (_this);
}

/// <summary>
/// Gives the address of the byte at node offset 45. DestroySbSubtree stops walking when this byte
/// is nonzero.
/// </summary>
internal static unsafe sbyte* NodeColorPointer(std.MapStorage._Node* _Pnode)
{
return (sbyte*)((nint)_Pnode + 45);
}

/// <summary>
/// Gives the address of the node's first link word at offset 0, which DestroySbSubtree follows in
/// its loop.
/// </summary>
internal static unsafe std.MapStorage._Node** NodeAsTreePointer(std.MapStorage._Node* _Pnode)
{
return (std.MapStorage._Node**)_Pnode;
}

internal static unsafe std.MapStorage._Node** NodeLeftPointer(std.MapStorage._Node* _Pnode)
{
return (std.MapStorage._Node**)((nint)_Pnode + 4);
}

internal static unsafe std.MapStorage._Node** NodeRightPointer(std.MapStorage._Node* _Pnode)
{
return (std.MapStorage._Node**)((nint)_Pnode + 8);
}

/// <summary>
/// The map value begins at node offset 12, after three 4-byte link words at 0, 4 and 8. The cleanup
/// helpers treat its start as a ComparableKey.
/// </summary>
internal static unsafe std.MapValue* NodeValueStorage(std.MapStorage._Node* _Pnode)
{
return (std.MapValue*)((nint)_Pnode + 12);
}

/// <summary>
/// Frees one map node; count is ignored, just as in DeallocateRsNode.
/// </summary>
internal static unsafe void DeallocateSlNode(std.MapNodeDeleter* deleter, std.MapStorage._Node* _Ptr, uint count) {
	delete(_Ptr);
}

internal static unsafe void NoOpTreeSlot(std.MapNodeLinks* links, std.MapStorage._Node** _Ptr)
{
}

internal static unsafe std.Map.const_iterator* InitSbConstIterator(std.Map.const_iterator* _this, std.MapStorage._Node* _Pnode, std.Map* _Plist) {
	*(int*)_this = 0;
	*(std.MapStorage._Node**)((nint)_this + 4) = _Pnode;
	if (_Plist == null)
		_invalid_parameter_noinfo();

	*(int*)_this = *(int*)_Plist;
	return (_this);
}

/// <summary>
/// Gives the address of the flag byte at node offset 44, just before the byte at 45.
/// </summary>
internal static unsafe sbyte* NodeIsLeafFlag(std.MapStorage._Node* _Pnode)
{
return (sbyte*)((nint)_Pnode + 44);
}

/// <summary>
/// Frees a subtree without rebalancing. Recursion handles the link at offset 8 of each node, while
/// the loop follows the offset-0 link, so stack depth grows only along offset-8 links. Walking
/// stops at a node whose byte at offset 45 is nonzero, and that node is not freed here. If
/// _Rootnode itself has the byte set, nothing happens.
/// </summary>
internal static unsafe void DestroySbSubtree(std.Map* _this, std.MapStorage._Node* _Rootnode) {
	std.MapStorage._Node* node = _Rootnode;
	if (*(sbyte*)((nint)_Rootnode + 45) == 0)
		do
		{	// delete a subtree
			// The offset-8 subtree is finished before the current node is freed, so the link is
			// still readable at this point.
			DestroySbSubtree(_this, *(std.MapStorage._Node**)((nint)node + 8));	// erase right subtree
			// The offset-0 link is saved before the delete below, because the node's memory is
			// invalid afterwards.
			node = *(std.MapStorage._Node**)node;
			// In each pass _Rootnode is the current node, and its key is destroyed before its
			// block is released.
			std.MapValue* value = (std.MapValue*)((nint)_Rootnode + 12);
			DestroyComparableKey((std.ComparableKey*)value);
			delete(_Rootnode);
			_Rootnode = node;
		} while (*(sbyte*)((nint)node + 45) == 0);
}

/// <summary>
/// Gives the address of the head node's word at offset 8, so a caller can read or overwrite that
/// link directly.
/// </summary>
internal static unsafe std.MapStorage._Node** SbEndPointer(std.Map* _this)
{
return (std.MapStorage._Node**)((nint)(*(std.MapStorage._Node**)((nint)_this + 24)) + 8);
}

/// <summary>
/// Gives the address of the head node's word at offset 4, the counterpart of SbEndPointer.
/// </summary>
internal static unsafe std.MapStorage._Node** SbBeginPointer(std.Map* _this)
{
return (std.MapStorage._Node**)((nint)(*(std.MapStorage._Node**)((nint)_this + 24)) + 4);
}

/// <summary>
/// Destroys the key of a map node without freeing the node. The deleter argument is unused.
/// </summary>
internal static unsafe void ClearSlNodeValue(std.MapNodeDeleter* deleter, std.MapStorage._Node* _Ptr)
{
std.MapValue* value = (std.MapValue*)((nint)_Ptr + 12);
DestroyComparableKey((std.ComparableKey*)value);
}

internal static unsafe std.MapStorage._Node* ReadSbIteratorNode(std.Map.const_iterator* _this) {
	return *(std.MapStorage._Node**)((nint)_this + 4);
}

internal static unsafe void NoOpTreeNodeSlot(std.MapStorage._Node** _Ptr)
{
}

internal static unsafe void ClearSiNodeValue(std.MapStorage._Node* _Ptr)
{
std.MapValue* value = (std.MapValue*)((nint)_Ptr + 12);
DestroyComparableKey((std.ComparableKey*)value);
}

/// <summary>
/// Uses the same flag rule as DestroyEfNode, but the key lives at offset 12: bit 0 of flags decides
/// whether the node is freed, and the address is returned either way.
/// </summary>
internal static unsafe void* DestroySiNode(std.MapStorage._Node* node, uint flags)
{
std.MapValue* value = (std.MapValue*)((nint)node + 12);
DestroyComparableKey((std.ComparableKey*)value);
if ((flags & 1u) != 0u)
	delete(node);

return node;
}

internal static unsafe void ClearSiNodeStorage(std.MapStorage._Node* _Ptr) {
	std.MapValue* value = (std.MapValue*)((nint)_Ptr + 12);
	DestroyComparableKey((std.ComparableKey*)value);
}

/// <summary>
/// Treats the start of the map value as its ComparableKey and destroys it. The rest of the value is
/// left untouched.
/// </summary>
internal static unsafe void ClearSdStorage(std.MapValue* _Ptr)
{
DestroyComparableKey((std.ComparableKey*)_Ptr);
}

/// <summary>
/// Set iterators follow the list layout: the node is copied from set+20 and the tag from the set's
/// first word.
/// </summary>
internal static unsafe std.Set.SetIterator* CreateSuIterator(std.Set* set, std.Set.SetIterator* iterator)
{
*(int*)((nint)iterator + 4) = *(int*)((nint)set + 20);
*(int*)iterator = *(int*)set;
return (iterator);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreSuIteratorsUnequal(std.Set.SetIterator* _this, std.Set.SetIterator* _Right)
{
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
}

internal static unsafe std.SetNodes._Node** NodeAsSxPointer(std.SetNodes._Node* _Pnode) {
	return (std.SetNodes._Node**)_Pnode;
}

/// <summary>
/// Binds a set iterator in the same order of steps as the other Init helpers.
/// </summary>
internal static unsafe std.Set.SetIterator* InitSuIterator(std.Set.SetIterator* _this, std.SetNodes._Node* _Pnode, std.Set* _Plist) {
	*(int*)_this = 0;
	*(std.SetNodes._Node**)((nint)_this + 4) = _Pnode;
	if (_Plist == null)
		_invalid_parameter_noinfo();

	*(int*)_this = *(int*)_Plist;
	return (_this);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreSuIteratorsEqual(std.Set.SetIterator* _this, std.Set.SetIterator* _Right)
{	// test if _this == _Right
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
}

internal static unsafe std.SetAllocator* ResetSy(std.SetAllocator* _this)
{
*(int*)_this = 0;
return (_this);
}

internal static unsafe std.SetHolder2* ResetSz(std.SetHolder2* _this)
{
*(int*)_this = 0;
return (_this);
}

/// <summary>
/// The set payload sits at node offset 8, after two link words.
/// </summary>
internal static unsafe std.SetValue* NodeSwPointer(std.SetNodes._Node* _Pnode) {
	return (std.SetValue*)((nint)_Pnode + 8);
}

/// <summary>
/// Vector iterators are built the same way, reading the node from vector+20.
/// </summary>
internal static unsafe std.Vector.VectorIterator* CreateTwIterator(std.Vector* vector, std.Vector.VectorIterator* iterator)
{
*(int*)((nint)iterator + 4) = *(int*)((nint)vector + 20);
*(int*)iterator = *(int*)vector;
return (iterator);
}

/// <summary>
/// Clears both words, leaving the iterator unbound (tag 0, null node).
/// </summary>
internal static unsafe std.Vector.VectorIterator* ResetTwIterator(std.Vector.VectorIterator* _this) {
	*(int*)_this = 0;
	*(int*)((nint)_this + 4) = 0;
	return (_this);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreTwIteratorsUnequal(std.Vector.VectorIterator* _this, std.Vector.VectorIterator* _Right)
{
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
}

internal static unsafe std.VectorHolder* ResetTy(std.VectorHolder* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe std.VectorOwner* ResetTz(std.VectorOwner* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe std.VectorNodes._Node** NodeAsUaPointer(std.VectorNodes._Node* _Pnode) {
	return (std.VectorNodes._Node**)_Pnode;
}

/// <summary>
/// The ServiceRef pointer is stored 8 bytes into the node.
/// </summary>
internal static unsafe GuidedMethods.Entities.ServiceRef** NodeServiceRefPointer(std.VectorNodes._Node* _Pnode) {
	return (GuidedMethods.Entities.ServiceRef**)((nint)_Pnode + 8);
}

/// <summary>
/// Binds a vector iterator: the node is stored first and the tag is taken from the vector after the
/// null check.
/// </summary>
internal static unsafe std.Vector.VectorIterator* InitTwIterator(std.Vector.VectorIterator* _this, std.VectorNodes._Node* _Pnode, std.Vector* _Plist) {
	*(int*)_this = 0;
	*(std.VectorNodes._Node**)((nint)_this + 4) = _Pnode;
	if (_Plist == null)
		_invalid_parameter_noinfo();

	*(int*)_this = *(int*)_Plist;
	return (_this);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreTwIteratorsEqual(std.Vector.VectorIterator* _this, std.Vector.VectorIterator* _Right)
{	// test if _this == _Right
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
}

/// <summary>
/// Stores the address of name, not a copy of it, in the first word of _this. name must therefore
/// stay alive for as long as _this is used.
/// </summary>
internal static unsafe HasReferenceToStoredVariable* StoreNameReference(HasReferenceToStoredVariable* _this, std.ComparableKey* name)
{
*(std.ComparableKey**)_this = name;
return (_this);
}

/// <summary>
/// Deque iterators also take their node from offset 20 of the container.
/// </summary>
internal static unsafe std.Deque.DequeIterator* CreateUjIterator(std.Deque* deque, std.Deque.DequeIterator* iterator)
{
*(int*)((nint)iterator + 4) = *(int*)((nint)deque + 20);
*(int*)iterator = *(int*)deque;
return (iterator);
}

internal static unsafe std.NodeList.NodeListLink* CreateUlIterator(std.NodeList* list, std.NodeList.NodeListLink* iterator)
{
*(int*)((nint)iterator + 4) = *(int*)((nint)list + 20);
*(int*)iterator = *(int*)list;
return (iterator);
}

/// <summary>
/// Returns true exactly when the 32-bit value at offset 24 of the set is 0; nothing else is
/// examined.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool IsUnEmpty(std.NativeSet* _this)
{
return *(int*)((nint)_this + 24) == 0;
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreUlIteratorsUnequal(std.NodeList.NodeListLink* _this, std.NodeList.NodeListLink* _Right)
{
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
}

/// <summary>
/// ListHead range slots share the iterator layout, so the same tag check and node comparison apply.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreGsIteratorsUnequal(std.ListHead.RangeSlot* _this, std.ListHead.RangeSlot* _Right)
{
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreUjIteratorsUnequal(std.Deque.DequeIterator* _this, std.Deque.DequeIterator* _Right)
{
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) != *(int*)((nint)_Right + 4);
}

internal static unsafe std.DequeNodes._Node** NodeAsUpPointer(std.DequeNodes._Node* _Pnode) {
	return (std.DequeNodes._Node**)_Pnode;
}

/// <summary>
/// The UserInput pointer is stored at node offset 8.
/// </summary>
internal static unsafe GuidedMethods.Entities.UserInput** NodeUserInputPointer(std.DequeNodes._Node* _Pnode) {
	return (GuidedMethods.Entities.UserInput**)((nint)_Pnode + 8);
}

internal static unsafe std.NodeTree._Node** NodeAsUqPointer(std.NodeTree._Node* _Pnode) {
	return (std.NodeTree._Node**)_Pnode;
}

internal static unsafe GuidedMethods.Entities.DiscreteValue** NodeDiscreteValuePointer(std.NodeTree._Node* _Pnode) {
	return (GuidedMethods.Entities.DiscreteValue**)((nint)_Pnode + 8);
}

/// <summary>
/// Binds a NodeList iterator to a NodeTree node, with the same steps as the other Init helpers.
/// </summary>
internal static unsafe std.NodeList.NodeListLink* InitUlIterator(std.NodeList.NodeListLink* _this, std.NodeTree._Node* _Pnode, std.NodeList* _Plist) {
	*(int*)_this = 0;
	*(std.NodeTree._Node**)((nint)_this + 4) = _Pnode;
	if (_Plist == null)
		_invalid_parameter_noinfo();

	*(int*)_this = *(int*)_Plist;
	return (_this);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreUlIteratorsEqual(std.NodeList.NodeListLink* _this, std.NodeList.NodeListLink* _Right)
{	// test if _this == _Right
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreGsIteratorsEqual(std.ListHead.RangeSlot* _this, std.ListHead.RangeSlot* _Right)
{	// test if _this == _Right
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
}

/// <summary>
/// Binds a deque iterator with the tag written last, after the null-list check.
/// </summary>
internal static unsafe std.Deque.DequeIterator* InitUjIterator(std.Deque.DequeIterator* _this, std.DequeNodes._Node* _Pnode, std.Deque* _Plist) {
	*(int*)_this = 0;
	*(std.DequeNodes._Node**)((nint)_this + 4) = _Pnode;
	if (_Plist == null)
		_invalid_parameter_noinfo();

	*(int*)_this = *(int*)_Plist;
	return (_this);
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool AreUjIteratorsEqual(std.Deque.DequeIterator* _this, std.Deque.DequeIterator* _Right)
{	// test if _this == _Right
int container = *(int*)_this;
if (container == 0 || container != *(int*)_Right)
	_invalid_parameter_noinfo();

return *(int*)((nint)_this + 4) == *(int*)((nint)_Right + 4);
}

internal static unsafe std.DequeOwner* ResetUr(std.DequeOwner* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe std.DequeAllocator* ResetUs(std.DequeAllocator* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe std.DequeLinkHolder* ResetUt(std.DequeLinkHolder* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe std.DequeSizeHolder* ResetUu(std.DequeSizeHolder* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe std.NativeSetNodes._Node** NodeAsUvPointer(std.NativeSetNodes._Node* _Pnode) {
	return (std.NativeSetNodes._Node**)_Pnode;
}

/// <summary>
/// The GenericDataType pointer is stored at node offset 8.
/// </summary>
internal static unsafe Controls.GenericDataType** NodeGenericDataTypePointer(std.NativeSetNodes._Node* _Pnode) {
	return (Controls.GenericDataType**)((nint)_Pnode + 8);
}

/// <summary>
/// Binds a native-set iterator in the same order of steps as the other Init helpers.
/// </summary>
internal static unsafe std.NativeSet.NativeSetIterator* InitUnIterator(std.NativeSet.NativeSetIterator* _this, std.NativeSetNodes._Node* _Pnode, std.NativeSet* _Plist)
{
*(int*)_this = 0;
*(std.NativeSetNodes._Node**)((nint)_this + 4) = _Pnode;
if (_Plist == null)
	_invalid_parameter_noinfo();

*(int*)_this = *(int*)_Plist;
return (_this);
}

internal static unsafe std.DequeWrapper* ResetUw(std.DequeWrapper* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe std.DequeMarker* ResetUx(std.DequeMarker* _this) {
	*(int*)_this = 0;
	return (_this);
}

internal static unsafe GuidedMethods.UserGuidedMethods.GuidedMethodMgr* GetGuidedMethodMgr()
{
if (guidedMethodMgrInstance == null)
{	// create new
	GuidedMethods.UserGuidedMethods.GuidedMethodMgr* memory = (GuidedMethods.UserGuidedMethods.GuidedMethodMgr*)@new(8u);
	GuidedMethods.UserGuidedMethods.GuidedMethodMgr* instance = null;
	// If ConstructGuidedMethodMgr throws, completed stays false and the finally deletes the raw
	// block. The exception propagates without assigning guidedMethodMgrInstance, so a later call
	// starts over.
	bool completed = false;
	try {
		if (memory != null)
			instance = ConstructGuidedMethodMgr(memory);
		completed = true;
	} finally {
		if (!completed)
			delete(memory);
	}
	// The cache is assigned only after construction succeeds, so it never holds a partly built
	// manager.
	guidedMethodMgrInstance = instance;
}
return guidedMethodMgrInstance;
}

internal static unsafe void NoOpReleaseGuidedMethodMgr(GuidedMethods.UserGuidedMethods.GuidedMethodMgr* manager)
{
}

/// <summary>
/// Reads the user-service pointer from manager offset 4, inside the 8-byte block GetGuidedMethodMgr
/// allocates.
/// </summary>
internal static unsafe Framework.IBCUserService* GuidedMethodMgrUserService(GuidedMethods.UserGuidedMethods.GuidedMethodMgr* manager) {
	return *(Framework.IBCUserService**)((nint)manager + 4);
}

/// <summary>
/// Receiving a notification with these service and UI names does nothing here.
/// </summary>
internal static unsafe void NoOpNotifyReceiver(Framework.IReceiver* receiver, std.ComparableKey* serviceName, std.ComparableKey* uiName)
{
}

/// <summary>
/// Wraps list in a normal GCHandle, which keeps the list reachable by the collector, and stores the
/// handle's raw value in the first word of _this. AddStringToList and GetStringListFromHandle read
/// it back from there.
/// </summary>
internal static unsafe msclr.interop.details.AddToList* CreateStringListHandle(msclr.interop.details.AddToList* _this, System.Collections.Generic.List<string> list)
{
IntPtr handle = (IntPtr)GCHandle.Alloc(list);

*(void**)_this = handle.ToPointer();
return (_this);
}

/// <summary>
/// Converts the key's characters with ToManagedString, using its data pointer and length, then
/// recovers the list from the stored handle and appends the string. CreateStringListHandle must
/// have run on _this first.
/// </summary>
internal static unsafe void AddStringToList(msclr.interop.details.AddToList* _this, std.ComparableKey* s)
{
// Convert string
string converted = ToManagedString(ComparableKeyData(s), ComparableKeyLength(s));

// Add entry to list
IntPtr pointer = new IntPtr(*(int*)_this);
// Turns the stored raw value back into the GCHandle created earlier, so h.Target is the original
// list.
GCHandle h = (GCHandle)pointer;
((System.Collections.Generic.List<string>)h.Target).Add(converted);
}

/// <summary>
/// Returns the same List instance that was passed to CreateStringListHandle, including every string
/// AddStringToList has appended. The handle stays allocated after this call.
/// </summary>
internal static unsafe System.Collections.Generic.List<string> GetStringListFromHandle(msclr.interop.details.AddToList* _this) {
	IntPtr pointer = new IntPtr(*(int*)_this);
	GCHandle h = (GCHandle)pointer;
	return ((System.Collections.Generic.List<string>)h.Target);
}

/// <summary>
/// The model keeps a GCHandle to its managed wrapper at offset 20. This recovers the wrapper and
/// forwards the call to its Call method.
/// </summary>
internal static unsafe void CallGuidedMethodWrapper(GuidedMethods.UserGuidedMethods.GuidedMethodModel* _this) {
	IntPtr pointer = new IntPtr(*(int*)((nint)_this + 20));
	GCHandle h2 = (GCHandle)pointer;
	((Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper)h2.Target).Call();
}
/// <summary>
/// Uses a separate handle slot at model offset 12, not the offset-20 slot CallGuidedMethodWrapper
/// reads. It passes changedState, marshalled as one byte, and the native exception pointer to the
/// wrapper's Notify unchanged.
/// </summary>
internal static unsafe void NotifyGuidedMethodWrapper(GuidedMethods.UserGuidedMethods.GuidedMethodModel* _this, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool changedState, Errors.IBaseException* e) {
	IntPtr p2 = new IntPtr(*(int*)((nint)_this + 12));
	GCHandle handle = (GCHandle)p2;
	((Ixrano.Sdp.GuidedMethod.User.GuidedMethodModelWrapper)handle.Target).Notify(changedState, e);
}
}
