/*
 * Lets managed code work directly on native objects by reading and writing fields at fixed byte
 * offsets through raw pointers. It compares and creates iterators over native lists, trees,
 * sequences and deques, frees native nodes and buffers, frees GC handles, and converts native
 * character data into managed strings. Every iterator here is two words: a container pointer, then
 * a position pointer at offset 4. Each iterator comparison first requires both sides to share one
 * non-null container. Container resets run the Tidy routine first, then free the buffer at offset
 * 20 and null that slot.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
using Microsoft.VisualC;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;


internal unsafe partial class Module1 {
	/// <summary>
	/// Reads the pointer stored 8 bytes into the CircuitMgr object and returns it as the user
	/// service. Nothing is checked, so circuitMgr must point at a live object.
	/// </summary>
	internal static UserFramework2.IBCUserService* GetUserService(Circuit2.User2.CircuitMgr* circuitMgr) {
		return *(UserFramework2.IBCUserService**)((byte*)circuitMgr + 8);
	}

	/// <summary>
	/// Two-argument delete called on the failure path of the construction helpers below. Its body
	/// is empty, so calling it has no effect.
	/// </summary>
	internal static void @delete(void* pointer, void* place) {
	}

	/// <summary>
	/// The body is empty, so the receiver and both names are accepted and left untouched.
	/// </summary>
	internal static void RegisterUiService(UserFramework2.IReceiver* receiver, Standard.ListId* serviceName, Standard.ListId* uiName) {
	}

	/// <summary>
	/// Returns the UTF-16 buffer size ConvertToWide needs for count bytes of source: the converted
	/// character count plus one for a terminator. For example, five ASCII bytes convert to 5
	/// characters, so the result is 6.
	/// </summary>
	internal static uint GetWideLength(sbyte* source, uint count) {
		// The Win32 call takes an int count, so counts above int.MaxValue are rejected before the
		// cast would turn them negative.
		if (count > 2147483647u)
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		// Passing a null destination and zero size makes MultiByteToWideChar report the required
		// character count without writing anything.
		uint length = (uint)MultiByteToWideChar(3u, 0u, source, (int)count, null, 0);
		// A zero result from non-empty input means the conversion failed. Zero input is valid and
		// yields a size of 1, enough for the terminator alone.
		if (length == 0u && count != 0u)
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		return length + 1u;
	}

	/// <summary>
	/// Converts count bytes into a caller buffer of size characters and terminates it. The size is
	/// normally the value GetWideLength returned for the same input.
	/// </summary>
	internal static void ConvertToWide(char* destination, uint size, sbyte* source, uint count) {
		if (size > 2147483647u || count > 2147483647u)
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		// Because count is passed explicitly, the returned count of written characters does not
		// include a terminator.
		uint written = (uint)MultiByteToWideChar(3u, 0u, source, (int)count, destination, (int)size);
		// At least one slot must stay free for the terminator. With size 6 and 5 characters
		// written, the terminator goes at index 5; if 6 were written, this throws. Writing zero
		// characters is accepted only when size is 1, which is the empty-input case.
		if (written >= size || (written == 0u && size != 1u))
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		destination[written] = '\0';
	}

	/// <summary>
	/// Takes the data pointer and length from the ListId and hands both to MarshalToManaged to
	/// build the managed string.
	/// </summary>
	internal static string ToManagedString(Standard.ListId* source) {
		return MarshalToManaged(GetStringData(source), GetStringLength(source));
	}

	/// <summary>
	/// Copies exactly length characters from the data pointer into a new managed string.
	/// </summary>
	internal static string ReadNarrowString(Standard.ListLink* source) {
		uint length = GetWideStringLength(source);
		char* data = GetWideStringData(source);
		// The string constructor takes an int length, so larger values are rejected here rather
		// than wrapping negative.
		if (length > 2147483647u)
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		return new string(data, 0, (int)length);
	}

	/// <summary>
	/// The element count is held as a uint 24 bytes into the sequence object.
	/// </summary>
	internal static uint GetSequenceSize(Standard.NativeLink* sequence) {
		return *(uint*)((byte*)sequence + 24);
	}

	/// <summary>
	/// Frees the block whose address is the handle's first word. The handle itself keeps the old
	/// address.
	/// </summary>
	internal static void FreeHandle(Standard.HandleWrapper* handle) {
		@delete(*(void**)handle);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqualSequenceIterators(Standard.NativeLink.SequenceIterator* left, Standard.NativeLink.SequenceIterator* right) {
		void* container = *(void**)left;
		// Iterators from no container, or from two different containers, are reported through
		// _invalid_parameter_noinfo before any positions are compared.
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		// Positions are compared by node address only.
		return *(void**)((byte*)left + 4) != *(void**)((byte*)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqualDequeIterators(Standard.Deque.DequeIterator* left, Standard.Deque.DequeIterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) != *(void**)((byte*)right + 4);
	}

	/// <summary>
	/// Each Release helper frees the block whose address sits in the holder's first word and leaves
	/// that word unchanged.
	/// </summary>
	internal static void ReleaseDr(Standard.AllocatorDr* holder) {
		@delete(*(void**)holder);
	}

	internal static void ReleaseDx(Standard.AllocatorDx* holder) {
		@delete(*(void**)holder);
	}

	internal static void ReleaseEd(Standard.AllocatorEd* holder) {
		@delete(*(void**)holder);
	}

	internal static void ReleaseEe(Standard.AllocatorEe* holder) {
		@delete(*(void**)holder);
	}

	internal static void ReleaseEl(Standard.AllocatorEl* holder) {
		@delete(*(void**)holder);
	}

	internal static void ReleaseEm(Standard.AllocatorEm* holder) {
		@delete(*(void**)holder);
	}

	internal static void ReleaseEs(Standard.AllocatorEs* holder) {
		@delete(*(void**)holder);
	}

	/// <summary>
	/// Order matters here. TidySequence runs while the buffer at offset 20 is still valid; only
	/// then is the buffer freed. Nulling the slot afterwards stops later code from reading or
	/// freeing the old address.
	/// </summary>
	internal static void ResetSequence(Standard.NativeLink* sequence) {
		TidySequence(sequence);
		@delete(*(void**)((byte*)sequence + 20));
		*(void**)((byte*)sequence + 20) = null;
	}

	internal static Standard.AllocatorDr* AllocateDrContainer(Standard.AllocatorDr* owner, Standard.AllocatorAk* allocator) {
		void* memory = @new(4u);
		Standard._Aux_cont* proxy = null;
		bool constructed = false;
		try {
			if (memory != null) {
				*(void**)memory = owner;
				proxy = (Standard._Aux_cont*)memory;
			}
			constructed = true;
		} finally {
			// The constructed flag is set only after the proxy is filled in, so the delete here
			// runs only if an exception escapes the try block.
			if (!constructed)
				@delete(memory, memory);
		}
		*(Standard._Aux_cont**)owner = proxy;
		return owner;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CompareStrings(Standard.StringComparer* comparer, Standard.ListId* left, Standard.ListId* right) {
		// A less-than predicate: true when left orders before right according to IsStringLess.
		return IsStringLess(left, right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EqualSequenceIterators(Standard.NativeLink.SequenceIterator* left, Standard.NativeLink.SequenceIterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) == *(void**)((byte*)right + 4);
	}

	/// <summary>
	/// Uses the same teardown order as ResetSequence: TidySet first, then the buffer at offset 20
	/// is freed and its slot nulled.
	/// </summary>
	internal static void ResetSet(Standard.SetCi* set) {
		TidySet(set);
		@delete(*(void**)((byte*)set + 20));
		*(void**)((byte*)set + 20) = null;
	}

	/// <summary>
	/// Same proxy allocation pattern as AllocateDrContainer.
	/// </summary>
	internal static Standard.AllocatorDx* AllocateDxContainer(Standard.AllocatorDx* owner, Standard.AllocatorStringRange* allocator) {
		void* memory = @new(4u);
		Standard._Aux_cont* proxy = null;
		bool constructed = false;
		try {
			if (memory != null) {
				*(void**)memory = owner;
				proxy = (Standard._Aux_cont*)memory;
			}
			constructed = true;
		} finally {
			if (!constructed)
				@delete(memory, memory);
		}
		*(Standard._Aux_cont**)owner = proxy;
		return owner;
	}

	/// <summary>
	/// Uses the same teardown order: TidyMapSet first, then free and null the buffer at offset 20.
	/// </summary>
	internal static void ResetMapSet(Standard.SetCl* set) {
		TidyMapSet(set);
		@delete(*(void**)((byte*)set + 20));
		*(void**)((byte*)set + 20) = null;
	}

	/// <summary>
	/// Same proxy allocation pattern as AllocateDrContainer.
	/// </summary>
	internal static Standard.AllocatorEd* AllocateEdContainer(Standard.AllocatorEd* owner, Standard.AllocatorCw* allocator) {
		void* memory = @new(4u);
		Standard._Aux_cont* proxy = null;
		bool constructed = false;
		try {
			if (memory != null) {
				*(void**)memory = owner;
				proxy = (Standard._Aux_cont*)memory;
			}
			constructed = true;
		} finally {
			if (!constructed)
				@delete(memory, memory);
		}
		*(Standard._Aux_cont**)owner = proxy;
		return owner;
	}

	/// <summary>
	/// The Ew node layout is: link words at offsets 0, 4 and 8, then a color byte at 68 and a nil
	/// flag byte at 69.
	/// </summary>
	internal static sbyte* GetNodeIsNilFlagEw(Standard.NodesEw._Node* node) {
		return (sbyte*)((byte*)node + 69);
	}

	internal static Standard.NodesEw._Node** GetNodePrevLinkEw(Standard.NodesEw._Node* node) {
		return (Standard.NodesEw._Node**)node;
	}

	internal static Standard.NodesEw._Node** GetNodeNextLinkEw(Standard.NodesEw._Node* node) {
		return (Standard.NodesEw._Node**)((byte*)node + 8);
	}

	/// <summary>
	/// The list keeps its head node pointer at offset 24. This returns the address of the head's
	/// word at offset 4, so callers can read or replace that link in place.
	/// </summary>
	internal static Standard.NodesEw._Node** GetListHeadLink(Standard.ListCr* list) {
		return (Standard.NodesEw._Node**)(*(byte**)((byte*)list + 24) + 4);
	}

	/// <summary>
	/// Uses the same teardown order: TidyList first, then free and null the buffer at offset 20.
	/// </summary>
	internal static void ResetList(Standard.ListCo* list) {
		TidyList(list);
		@delete(*(void**)((byte*)list + 20));
		*(void**)((byte*)list + 20) = null;
	}

	/// <summary>
	/// Same proxy allocation pattern as AllocateDrContainer.
	/// </summary>
	internal static Standard.AllocatorEl* AllocateElContainer(Standard.AllocatorEl* owner, Standard.AllocatorEf* allocator) {
		void* memory = @new(4u);
		Standard._Aux_cont* proxy = null;
		bool constructed = false;
		try {
			if (memory != null) {
				*(void**)memory = owner;
				proxy = (Standard._Aux_cont*)memory;
			}
			constructed = true;
		} finally {
			if (!constructed)
				@delete(memory, memory);
		}
		*(Standard._Aux_cont**)owner = proxy;
		return owner;
	}

	/// <summary>
	/// Ey nodes share the Ew layout. DestroyTreeNodes reads the same nil flag offset.
	/// </summary>
	internal static sbyte* GetNodeIsNilFlagEy(Standard.NodesEy._Node* node) {
		return (sbyte*)((byte*)node + 69);
	}

	internal static Standard.NodesEy._Node** GetNodePrevLinkEy(Standard.NodesEy._Node* node) {
		return (Standard.NodesEy._Node**)node;
	}

	internal static Standard.NodesEy._Node** GetNodeNextLinkEy(Standard.NodesEy._Node* node) {
		return (Standard.NodesEy._Node**)((byte*)node + 8);
	}

	/// <summary>
	/// Returns the address of the word at offset 4 in the tree's head node, whose pointer is stored
	/// at tree offset 24.
	/// </summary>
	internal static Standard.NodesEy._Node** GetTreeHeadLink(Standard.TreeCs* tree) {
		return (Standard.NodesEy._Node**)(*(byte**)((byte*)tree + 24) + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EqualTreeConstIterators(Standard.TreeCs.const_iterator* left, Standard.TreeCs.const_iterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) == *(void**)((byte*)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EqualListConstIterators(Standard.ListCr.const_iterator* left, Standard.ListCr.const_iterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) == *(void**)((byte*)right + 4);
	}

	/// <summary>
	/// Same proxy allocation pattern as AllocateDrContainer.
	/// </summary>
	internal static Standard.AllocatorEs* AllocateEsContainer(Standard.AllocatorEs* owner, Standard.AllocatorEn* allocator) {
		void* memory = @new(4u);
		Standard._Aux_cont* proxy = null;
		bool constructed = false;
		try {
			if (memory != null) {
				*(void**)memory = owner;
				proxy = (Standard._Aux_cont*)memory;
			}
			constructed = true;
		} finally {
			if (!constructed)
				@delete(memory, memory);
		}
		*(Standard._Aux_cont**)owner = proxy;
		return owner;
	}

	/// <summary>
	/// Each Deallocate helper frees one node by its address; the count argument does not affect
	/// what is freed.
	/// </summary>
	internal static void DeallocateEtNode(Standard.AllocatorFc* allocator, Standard.NodesEt._Node* node, uint count) {
		@delete((void*)node);
	}

	internal static void DeallocateEuNode(Standard.AllocatorFd* allocator, Standard.NodesEu._Node* node, uint count) {
		@delete((void*)node);
	}

	internal static void DeallocateEvNode(Standard.AllocatorFe* allocator, Standard.NodesEv._Node* node, uint count) {
		@delete((void*)node);
	}

	internal static sbyte* GetNodeColorEw(Standard.NodesEw._Node* node) {
		return (sbyte*)((byte*)node + 68);
	}

	internal static Standard.NodesEw._Node** GetNodeSecondLinkEw(Standard.NodesEw._Node* node) {
		return (Standard.NodesEw._Node**)((byte*)node + 4);
	}

	internal static void DeallocateEwNode(Standard.AllocatorFf* allocator, Standard.NodesEw._Node* node, uint count) {
		@delete((void*)node);
	}

	internal static void DeallocateExNode(Standard.AllocatorFg* allocator, Standard.NodesEx._Node* node, uint count) {
		@delete((void*)node);
	}

	internal static sbyte* GetNodeColorEy(Standard.NodesEy._Node* node) {
		return (sbyte*)((byte*)node + 68);
	}

	internal static Standard.NodesEy._Node** GetNodeSecondLinkEy(Standard.NodesEy._Node* node) {
		return (Standard.NodesEy._Node**)((byte*)node + 4);
	}

	internal static void DeallocateEyNode(Standard.AllocatorFh* allocator, Standard.NodesEy._Node* node, uint count) {
		@delete((void*)node);
	}

	internal static void DeallocateEzNode(Standard.AllocatorFi* allocator, Standard.NodesEz._Node* node, uint count) {
		@delete((void*)node);
	}

	/// <summary>
	/// Copy-constructs value into the storage at pointer. A null pointer skips construction. If the
	/// copy throws, the flag is still false and the finally block passes pointer to the
	/// two-argument delete before the exception continues.
	/// </summary>
	internal static void ConstructStringRange(Standard.AllocatorStringRange* allocator, UserFramework2.SDP3String* pointer, UserFramework2.SDP3String* value) {
		bool constructed = false;
		try {
			if (pointer != null)
				ConstructSdp3String(pointer, value);
			constructed = true;
		} finally {
			if (!constructed)
				@delete((void*)pointer, (void*)pointer);
		}
	}

	/// <summary>
	/// Same guarded construction as ConstructStringRange, done as a TreeCs copy into the storage at
	/// pointer.
	/// </summary>
	internal static void ConstructCwRange(Standard.AllocatorCw* allocator, Standard.StringRange* pointer, Standard.StringRange* value) {
		bool constructed = false;
		try {
			if (pointer != null)
				CopyConstructTreeCs((Standard.TreeCs*)pointer, (Standard.TreeCs*)value);
			constructed = true;
		} finally {
			if (!constructed)
				@delete((void*)pointer, (void*)pointer);
		}
	}

	/// <summary>
	/// Same guarded construction, done as a ListCr copy.
	/// </summary>
	internal static void ConstructCvRange(Standard.AllocatorEf* allocator, Standard.RangeCv* pointer, Standard.RangeCv* value) {
		bool constructed = false;
		try {
			if (pointer != null)
				CopyConstructListCr((Standard.ListCr*)pointer, (Standard.ListCr*)value);
			constructed = true;
		} finally {
			if (!constructed)
				@delete((void*)pointer, (void*)pointer);
		}
	}

	/// <summary>
	/// Frees a whole subtree. It recurses into the child at offset 8 and walks the child at offset
	/// 0 in a loop, so recursion depth grows along one link only. Walking stops at any node whose
	/// byte at offset 69 is nonzero, and that node is not freed.
	/// </summary>
	internal static void DestroyTreeNodes(Standard.TreeCs* tree, Standard.NodesEy._Node* root) {
		Standard.NodesEy._Node* node = root;
		while (*((sbyte*)node + 69) == 0) {
			DestroyTreeNodes(tree, *(Standard.NodesEy._Node**)((byte*)node + 8));
			// The link is read before the node is deleted, because the node's memory cannot be
			// read afterwards.
			Standard.NodesEy._Node* next = *(Standard.NodesEy._Node**)node;
			// The value stored at offset 12 is destroyed before its node's memory is released.
			DestroyProxyCy((Standard.ProxyCy*)((byte*)node + 12));
			@delete((void*)node);
			node = next;
		}
	}

	/// <summary>
	/// Destroys only the value at offset 12; the node's own memory stays allocated.
	/// </summary>
	internal static void DestroyEyNodeValue(Standard.AllocatorFh* allocator, Standard.NodesEy._Node* node) {
		DestroyProxyCy((Standard.ProxyCy*)((byte*)node + 12));
	}

	internal static void InsertSequenceRange(Standard.NativeLink* sequence, Standard.NativeLink.SequenceIterator where, Standard.NativeLink.SequenceIterator first, Standard.NativeLink.SequenceIterator last) {
		// The empty tag selects the forward-iterator version of the core insert routine. The four
		// Insert*Range wrappers below, and InsertDequeRange further down, do the same.
		Standard.forward_iterator_tag tag = new Standard.forward_iterator_tag();
		InsertSequenceRangeCore(sequence, where, first, last, tag);
	}

	internal static void InsertSetRange(Standard.SetCi* set, Standard.SetCi.SetIterator where, Standard.SetCi.SetIterator first, Standard.SetCi.SetIterator last) {
		Standard.forward_iterator_tag tag = new Standard.forward_iterator_tag();
		InsertSetRangeCore(set, where, first, last, tag);
	}

	internal static void InsertMapSetRange(Standard.SetCl* set, Standard.SetCl.SetConstIterator where, Standard.SetCl.SetConstIterator first, Standard.SetCl.SetConstIterator last) {
		Standard.forward_iterator_tag tag = new Standard.forward_iterator_tag();
		InsertMapSetRangeCore(set, where, first, last, tag);
	}

	internal static void InsertListRange(Standard.ListCo* list, Standard.ListCo.ListIterator where, Standard.ListCo.ListIterator first, Standard.ListCo.ListIterator last) {
		Standard.forward_iterator_tag tag = new Standard.forward_iterator_tag();
		InsertListRangeCore(list, where, first, last, tag);
	}

	internal static void SwapBytes(sbyte* left, sbyte* right) {
		// When both pointers name the same byte, the swap is skipped.
		if (left != right) {
			sbyte temporary = *left;
			*left = *right;
			*right = temporary;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqualSetIterators(Standard.SetCi.SetIterator* left, Standard.SetCi.SetIterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) != *(void**)((byte*)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqualMapSetIterators(Standard.SetCl.SetConstIterator* left, Standard.SetCl.SetConstIterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) != *(void**)((byte*)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqualListIterators(Standard.ListCo.ListIterator* left, Standard.ListCo.ListIterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) != *(void**)((byte*)right + 4);
	}

	internal static void ConstructStringRangeAk(Standard.AllocatorAk* allocator, Standard.ListId* pointer, Standard.ListId* value) {
		bool constructed = false;
		try {
			if (pointer != null)
				CopyConstructString(pointer, value);
			constructed = true;
		} finally {
			if (!constructed)
				@delete((void*)pointer, (void*)pointer);
		}
	}

	/// <summary>
	/// The three presenter string fields sit at offsets 12, 40 and 68, 28 bytes apart.
	/// </summary>
	internal static Standard.ListId* GetPresenterNameField(UserFramework2.Presenter* presenter) {
		return (Standard.ListId*)((byte*)presenter + 68);
	}

	internal static Standard.ListId* GetPresenterTitleField(UserFramework2.Presenter* presenter) {
		return (Standard.ListId*)((byte*)presenter + 40);
	}

	internal static Standard.ListId* GetPresenterIdField(UserFramework2.Presenter* presenter) {
		return (Standard.ListId*)((byte*)presenter + 12);
	}

	/// <summary>
	/// Allocates 124 bytes for the model and constructs it there with the presenter and wrapper. If
	/// allocation returns null, the result is null. If the constructor throws, the finally block
	/// frees the memory with the one-argument delete and the exception continues.
	/// </summary>
	internal static UserFramework2.IReceiver* CreateCircuitDescReceiver(Circuit2.User2.CircuitDescPresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper) {
		Circuit2.User2.CircuitDescModel* memory = (Circuit2.User2.CircuitDescModel*)@new(124u);
		Circuit2.User2.CircuitDescModel* model = null;
		bool constructed = false;
		try {
			if (memory != null)
				model = ConstructCircuitDescModel(memory, (UserFramework2.IPresenter*)presenter, modelWrapper);
			constructed = true;
		} finally {
			if (!constructed)
				@delete((void*)memory);
		}
		// The model pointer is returned reinterpreted as a receiver pointer.
		return (UserFramework2.IReceiver*)model;
	}

	internal static Ixrano.Sdp.UserFramework.IModelWrapper CreateCircuitDescModelWrapper(Circuit2.User2.CircuitDescPresenter* presenter) {
		// A new wrapper instance is created on every call.
		return new Ixrano.Sdp.Circuit.User.CircuitDescModelWrapper();
	}

	internal static void DisposeCircuitUserException(Circuit2.User2.CircuitUserException* exception) {
		DestroyBaseException((ExceptionHandling.BaseException*)exception);
	}

	[DebuggerStepThrough]
	internal static void FreeGcHandle(GcHandleHolder2* holder) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
		handle.Free();
		*(int*)holder = 0;
	}

	internal static void InsertDequeRange(Standard.Deque* deque, Standard.Deque.DequeIterator where, Standard.Deque.DequeIterator first, Standard.Deque.DequeIterator last) {
		Standard.forward_iterator_tag tag = new Standard.forward_iterator_tag();
		InsertDequeRangeCore(deque, where, first, last, tag);
	}

	internal static Standard.TreeCa.const_iterator* NextTreeCaConstIterator(Standard.TreeCa.const_iterator* iterator) {
		// Advances the iterator in place and returns the same pointer, so calls can be chained.
		IncrementTreeCaConstIterator(iterator);
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqualTreeCaConstIterators(Standard.TreeCa.const_iterator* left, Standard.TreeCa.const_iterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) != *(void**)((byte*)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EqualTreeCaConstIterators(Standard.TreeCa.const_iterator* left, Standard.TreeCa.const_iterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) == *(void**)((byte*)right + 4);
	}

	internal static sbyte* GetNodeIsNilFlagFa(Standard.NodesFa._Node* node) {
		// Fa nodes keep links at offsets 0, 4 and 8, a color byte at 40 and a nil flag at 41.
		// DestroyTreeFaNodes tests the same flag offset.
		return (sbyte*)((byte*)node + 41);
	}

	internal static Standard.NodesFa._Node** GetNodePrevLinkFa(Standard.NodesFa._Node* node) {
		return (Standard.NodesFa._Node**)node;
	}

	internal static Standard.NodesFa._Node** GetNodeSecondLinkFa(Standard.NodesFa._Node* node) {
		return (Standard.NodesFa._Node**)((byte*)node + 4);
	}

	internal static Standard.NodesFa._Node** GetNodeNextLinkFa(Standard.NodesFa._Node* node) {
		return (Standard.NodesFa._Node**)((byte*)node + 8);
	}

	internal static void ReleaseStringFz(Standard.StringFz* value) {
		DestroyString((Standard.ListId*)value);
	}

	/// <summary>
	/// Sets the position to the node pointer stored at tree offset 24 and the container to the
	/// tree's first word. BeginTreeCa and the const BeginTreeFx overload do the same.
	/// </summary>
	internal static Standard.RangeIteratorBase.iterator* BeginTreeFx(Standard.RangeIteratorBase* tree, Standard.RangeIteratorBase.iterator* result) {
		*(void**)((byte*)result + 4) = *(void**)((byte*)tree + 24);
		*(void**)result = *(void**)tree;
		return result;
	}

	internal static Standard.TreeCa.iterator* BeginTreeCa(Standard.TreeCa* tree, Standard.TreeCa.iterator* result) {
		*(void**)((byte*)result + 4) = *(void**)((byte*)tree + 24);
		*(void**)result = *(void**)tree;
		return result;
	}

	[DebuggerStepThrough]
	internal static void FreeGcHandleGb(GcHandleGb* holder) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
		handle.Free();
		*(int*)holder = 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqualTreeFxConstIterators(Standard.RangeIteratorBase.const_iterator* left, Standard.RangeIteratorBase.const_iterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) != *(void**)((byte*)right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsListEmpty(Standard.ListCo* list) {
		// The list counts as empty when the uint at offset 24 is zero; GetListSize reads the same
		// offset on NativeBlock.
		return *(uint*)((byte*)list + 24) == 0u;
	}

	internal static void ReleaseStringGc(Standard.StringGc* value) {
		DestroyString((Standard.ListId*)value);
	}

	internal static void FreeHandleGd(Standard.HandleGd* handle) {
		@delete(*(void**)handle);
	}

	internal static void FreeHandleGe(Standard.HandleGe* handle) {
		@delete(*(void**)handle);
	}

	internal static Standard.ListId* GetNodeValueGf(Standard.NodesGf._Node* node) {
		return (Standard.ListId*)((byte*)node + 12);
	}

	/// <summary>
	/// Follows the same recurse-then-iterate pattern as DestroyTreeNodes, with the nil flag at
	/// offset 45 and a string value at offset 12.
	/// </summary>
	internal static void DestroyTreeGfNodes(Standard.RangeIteratorBase* tree, Standard.NodesGf._Node* root) {
		Standard.NodesGf._Node* node = root;
		while (*((sbyte*)node + 45) == 0) {
			DestroyTreeGfNodes(tree, *(Standard.NodesGf._Node**)((byte*)node + 8));
			Standard.NodesGf._Node* next = *(Standard.NodesGf._Node**)node;
			DestroyString((Standard.ListId*)((byte*)node + 12));
			@delete((void*)node);
			node = next;
		}
	}

	/// <summary>
	/// Returns the address of offset 8 in the node whose pointer is stored at tree offset 24.
	/// GetTreeFxLeftLink returns offset 4 of the same node.
	/// </summary>
	internal static Standard.NodesGf._Node** GetTreeFxRightLink(Standard.RangeIteratorBase* tree) {
		return (Standard.NodesGf._Node**)(*(byte**)((byte*)tree + 24) + 8);
	}

	internal static Standard.NodesGf._Node** GetTreeFxLeftLink(Standard.RangeIteratorBase* tree) {
		return (Standard.NodesGf._Node**)(*(byte**)((byte*)tree + 24) + 4);
	}

	/// <summary>
	/// Follows the same recurse-then-iterate pattern, with the nil flag at offset 41.
	/// </summary>
	internal static void DestroyTreeFaNodes(Standard.TreeCa* tree, Standard.NodesFa._Node* root) {
		Standard.NodesFa._Node* node = root;
		while (*((sbyte*)node + 41) == 0) {
			DestroyTreeFaNodes(tree, *(Standard.NodesFa._Node**)((byte*)node + 8));
			Standard.NodesFa._Node* next = *(Standard.NodesFa._Node**)node;
			DestroyString((Standard.ListId*)((byte*)node + 12));
			@delete((void*)node);
			node = next;
		}
	}

	internal static Standard.NodesFa._Node** GetTreeCaHeadLink(Standard.TreeCa* tree) {
		return (Standard.NodesFa._Node**)(*(byte**)((byte*)tree + 24) + 4);
	}

	internal static Standard.RangeIteratorBase.const_iterator* NextTreeFxConstIterator(Standard.RangeIteratorBase.const_iterator* iterator) {
		IncrementTreeFxConstIterator(iterator);
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EqualTreeFxConstIterators(Standard.RangeIteratorBase.const_iterator* left, Standard.RangeIteratorBase.const_iterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) == *(void**)((byte*)right + 4);
	}

	/// <summary>
	/// Returns the node pointer held in the iterator's position word.
	/// </summary>
	internal static Standard.NodesGf._Node* GetIteratorNodeFx(Standard.RangeIteratorBase.const_iterator* iterator) {
		return *(Standard.NodesGf._Node**)((byte*)iterator + 4);
	}

	/// <summary>
	/// Gf nodes keep links at offsets 0, 4 and 8, a color byte at 44 and a nil flag at 45.
	/// </summary>
	internal static sbyte* GetNodeIsNilFlagGf(Standard.NodesGf._Node* node) {
		return (sbyte*)((byte*)node + 45);
	}

	internal static Standard.NodesGf._Node** GetNodePrevLinkGf(Standard.NodesGf._Node* node) {
		return (Standard.NodesGf._Node**)node;
	}

	internal static Standard.NodesGf._Node** GetNodeSecondLinkGf(Standard.NodesGf._Node* node) {
		return (Standard.NodesGf._Node**)((byte*)node + 4);
	}

	internal static Standard.NodesGf._Node** GetNodeNextLinkGf(Standard.NodesGf._Node* node) {
		return (Standard.NodesGf._Node**)((byte*)node + 8);
	}

	/// <summary>
	/// Only the pointer type changes; the same object is returned.
	/// </summary>
	internal static Standard.ListId* ViewStringGcAsAk(Standard.StringGc* value) {
		return (Standard.ListId*)value;
	}

	internal static void DeallocateGfNode(Standard.AllocatorGh* allocator, Standard.NodesGf._Node* node, uint count) {
		@delete((void*)node);
	}

	internal static void DestroyGfNodeValue(Standard.AllocatorGh* allocator, Standard.NodesGf._Node* node) {
		DestroyString((Standard.ListId*)((byte*)node + 12));
	}

	internal static sbyte* GetNodeColorFa(Standard.NodesFa._Node* node) {
		return (sbyte*)((byte*)node + 40);
	}

	internal static void DeallocateFaNode(Standard.AllocatorGi* allocator, Standard.NodesFa._Node* node, uint count) {
		@delete((void*)node);
	}

	internal static void DestroyFaNodeValue(Standard.AllocatorGi* allocator, Standard.NodesFa._Node* node) {
		DestroyString((Standard.ListId*)((byte*)node + 12));
	}

	/// <summary>
	/// Steps the iterator back in place and returns it for chaining.
	/// </summary>
	internal static Standard.RangeIteratorBase.const_iterator* DecrementTreeFxConstIterator(Standard.RangeIteratorBase.const_iterator* iterator) {
		DecrementTreeFxConstIteratorCore(iterator);
		return iterator;
	}

	internal static sbyte* GetNodeColorGf(Standard.NodesGf._Node* node) {
		return (sbyte*)((byte*)node + 44);
	}

	internal static Ixrano.Sdp.UserFramework.IModelWrapper CreatePhysicalLocationModelWrapper(Circuit2.User2.PhysicalLocationPresenter* presenter) {
		return new Ixrano.Sdp.Circuit.User.PhysicalLocationModelWrapper();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NotEqualMapIterators(Standard.MapGl.MapIterator* left, Standard.MapGl.MapIterator* right) {
		void* container = *(void**)left;
		if (container == null || container != *(void**)right)
			_invalid_parameter_noinfo();
		return *(void**)((byte*)left + 4) != *(void**)((byte*)right + 4);
	}

	internal static void FreeHandleGo(Standard.HandleGo* handle) {
		@delete(*(void**)handle);
	}

	/// <summary>
	/// Uses the same teardown order: TidyMap first, then free and null the buffer at offset 20.
	/// </summary>
	internal static void ResetMap(Standard.MapGl* map) {
		TidyMap(map);
		@delete(*(void**)((byte*)map + 20));
		*(void**)((byte*)map + 20) = null;
	}

	internal static void DeallocateGpNode(Standard.AllocatorGq* allocator, Standard.NodesGp._Node* node, uint count) {
		@delete((void*)node);
	}

	[DebuggerStepThrough]
	internal static void FreeGcHandleHj(GcHandleHj* holder) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
		handle.Free();
		*(int*)holder = 0;
	}

	internal static Standard.RangeIteratorBase.const_iterator* BeginTreeFx(Standard.RangeIteratorBase* tree, Standard.RangeIteratorBase.const_iterator* result) {
		*(void**)((byte*)result + 4) = *(void**)((byte*)tree + 24);
		*(void**)result = *(void**)tree;
		return result;
	}

	/// <summary>
	/// The element range runs from the pointer at offset 12 to the pointer at offset 16. The
	/// container word is nulled first, then the start is checked against the end, and only then are
	/// the container and the start position written.
	/// </summary>
	internal static Standard.IteratorHl* BeginRange(Standard.NativePartList* list, Standard.IteratorHl* result) {
		Circuit2.CircuitEntities.Part** first = *(Circuit2.CircuitEntities.Part***)((byte*)list + 12);
		*(void**)result = null;
		if (!(first <= *(Circuit2.CircuitEntities.Part***)((byte*)list + 16)))
			_invalid_parameter_noinfo();
		*(void**)result = *(void**)list;
		*(Circuit2.CircuitEntities.Part***)((byte*)result + 4) = first;
		return result;
	}

	/// <summary>
	/// Mirrors BeginRange, checking that the start is not after the end before returning the end
	/// position.
	/// </summary>
	internal static Standard.IteratorHl* EndRange(Standard.NativePartList* list, Standard.IteratorHl* result) {
		Circuit2.CircuitEntities.Part** last = *(Circuit2.CircuitEntities.Part***)((byte*)list + 16);
		*(void**)result = null;
		if (!(*(Circuit2.CircuitEntities.Part***)((byte*)list + 12) <= last))
			_invalid_parameter_noinfo();
		*(void**)result = *(void**)list;
		*(Circuit2.CircuitEntities.Part***)((byte*)result + 4) = last;
		return result;
	}

	internal static uint GetRangeSize(Standard.NativePartList* list) {
		// The byte distance between the two bounds is shifted right by 2, which divides it by the
		// 4-byte pointer size. For example, bounds 0x1000 and 0x100C give 12 >> 2 = 3 parts.
		return (uint)((*(int*)((byte*)list + 16) - *(int*)((byte*)list + 12)) >> 2);
	}

	/// <summary>
	/// Sets the position to the pointer at block offset 20 and the container to the block's first
	/// word.
	/// </summary>
	internal static Standard.NativeBlock.ListIterator* BeginList(Standard.NativeBlock* block, Standard.NativeBlock.ListIterator* result) {
		*(void**)((byte*)result + 4) = *(void**)((byte*)block + 20);
		*(void**)result = *(void**)block;
		return result;
	}

	internal static uint GetListSize(Standard.NativeBlock* block) {
		// The element count is the uint 24 bytes into the block.
		return *(uint*)((byte*)block + 24);
	}
}
