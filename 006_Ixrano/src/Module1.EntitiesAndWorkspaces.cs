/*
 * Gives typed access to native circuit, workspace and service structures by reading and writing
 * fields at fixed byte offsets, and adds helpers that free and walk native node trees and lists
 * and drive WPF windows and controls. The accessors return either the stored value or the address
 * of a field inside the structure, so writes through a returned pointer change the structure in
 * place. Several helpers must agree on a layout: the three connection-end slots, the node links
 * and stop flags used by each tree walk, and the window handle a workspace keeps at offset 88. The
 * Allocate helpers store a 4-byte proxy in an object's first word, and the matching Release
 * helpers delete that word. The WPF search helpers walk the logical tree depth-first and return
 * the first match.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Circuit2.CircuitEntities;
using Standard;
using UserFramework2;

internal partial class Module1 {
    /// <summary>
    /// Returns the address of the link at offset 32, not a copy, so callers that change it change
    /// the part.
    /// </summary>
    internal static unsafe ListLink* GetPartTail(Part* part) {
        return (ListLink*)((byte*)part + 32);
    }

    /// <summary>
    /// Overview and Symbol both keep their ListId at offset 4, so the two accessors share the same
    /// arithmetic.
    /// </summary>
    internal static unsafe ListId* GetOverviewId(Overview* overview) {
        return (ListId*)((byte*)overview + 4);
    }

    internal static unsafe ListId* GetSymbolId(Symbol* symbol) {
        return (ListId*)((byte*)symbol + 4);
    }

    /// <summary>
    /// Assigns through AssignListId into the list at offset 40 rather than replacing the pointer.
    /// </summary>
    internal static unsafe void SetCableListId(Connection* connection, ListId* cableListId) {
        AssignListId((ListId*)((byte*)connection + 40), cableListId);
    }

    /// <summary>
    /// Returns the same offset-40 address that SetCableListId assigns into, so changing the offset
    /// in one of the two means changing it in both.
    /// </summary>
    internal static unsafe ListId* GetCableListId(Connection* connection) {
        return (ListId*)((byte*)connection + 40);
    }

    /// <summary>
    /// Like the cable list, the order type is copied into the existing ListId at offset 84 through
    /// AssignListId, and GetOrderType returns that same address.
    /// </summary>
    internal static unsafe void SetOrderType(Connection* connection, ListId* orderType) {
        AssignListId((ListId*)((byte*)connection + 84), orderType);
    }

    internal static unsafe ListId* GetOrderType(Connection* connection) {
        return (ListId*)((byte*)connection + 84);
    }

    internal static unsafe ListLink* GetConnectionList(Connection* connection) {
        return (ListLink*)((byte*)connection + 4);
    }

    /// <summary>
    /// Reads the double stored at offset 32 by value; the pointer is not checked, so a null
    /// connection faults here.
    /// </summary>
    internal static unsafe double GetConnectionLength(Connection* connection) {
        return *(double*)((byte*)connection + 32);
    }

    /// <summary>
    /// Returns the pointer stored at offset 72, not the address of that slot. The finish end sits 4
    /// bytes later at offset 76.
    /// </summary>
    internal static unsafe ConnectionEnd* GetStartEnd(Connection* connection) {
        return *(ConnectionEnd**)((byte*)connection + 72);
    }

    internal static unsafe ConnectionEnd* GetFinishEnd(Connection* connection) {
        return *(ConnectionEnd**)((byte*)connection + 76);
    }

    /// <summary>
    /// Writes one byte at offset 81, which lies between the finish-end pointer (76 to 79) and the
    /// order-type list at 84. The U1 marshalling keeps the bool at one byte to match.
    /// </summary>
    internal static unsafe void SetAffected(Connection* connection, [MarshalAs(UnmanagedType.U1)] bool affected) {
        *(bool*)((byte*)connection + 81) = affected;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAffected(Connection* connection) {
        // Any nonzero byte counts as affected, so a value other than 0 or 1 written by native code
        // still reads as true.
        return *((byte*)connection + 81) != 0;
    }

    /// <summary>
    /// A connection end keeps lists at offsets 4 and 32, and links at 60 and 144. Each accessor
    /// returns the address of the field.
    /// </summary>
    internal static unsafe ListId* GetEndIdList(ConnectionEnd* end) {
        return (ListId*)((byte*)end + 4);
    }

    internal static unsafe ListId* GetEndOrderList(ConnectionEnd* end) {
        return (ListId*)((byte*)end + 32);
    }

    internal static unsafe ListLink* GetEndPinList(ConnectionEnd* end) {
        return (ListLink*)((byte*)end + 60);
    }

    internal static unsafe ListLink* GetEndWireList(ConnectionEnd* end) {
        return (ListLink*)((byte*)end + 144);
    }

    /// <summary>
    /// A connection end keeps three pointer slots: owner at 228, other end at 232 and pin at 236.
    /// The setters and getters below must use the same offsets.
    /// </summary>
    internal static unsafe void SetEndPin(ConnectionEnd* end, Pin* pin) {
        *(Pin**)((byte*)end + 236) = pin;
    }

    internal static unsafe void SetEndOwner(ConnectionEnd* end, Connection* owner) {
        *(Connection**)((byte*)end + 228) = owner;
    }

    /// <summary>
    /// Only this end's slot is written. Linking two ends to each other takes a call on each side,
    /// because the partner end is not updated.
    /// </summary>
    internal static unsafe void SetOtherEnd(ConnectionEnd* end, ConnectionEnd* otherEnd) {
        *(ConnectionEnd**)((byte*)end + 232) = otherEnd;
    }

    internal static unsafe Connection* GetEndOwner(ConnectionEnd* end) {
        return *(Connection**)((byte*)end + 228);
    }

    internal static unsafe ConnectionEnd* GetOtherEnd(ConnectionEnd* end) {
        return *(ConnectionEnd**)((byte*)end + 232);
    }

    /// <summary>
    /// Deletes the proxy that AllocateNodeListHead stored in the head's first word. The head itself
    /// is not freed, and its first word is left as it was.
    /// </summary>
    internal static unsafe void ReleaseNodeListHead(NodeListHead* head) {
        delete(*(void**)head);
    }

    /// <summary>
    /// Allocates a 4-byte proxy, stores a pointer back to head inside it, then stores the proxy in
    /// head's first word, so head and proxy point at each other.
    /// </summary>
    internal static unsafe NodeListHead* AllocateNodeListHead(NodeListHead* head, ListAllocator* _Al) {
        void* proxy = @new(4u);
        _Aux_cont* container;
        bool constructed = false;
        try {
            if (proxy != null) {
                *(void**)proxy = head;
                container = (_Aux_cont*)proxy;
            } else {
                // If @new returns null, no exception is raised, and head's first word is set to
                // null.
                container = null;
            }
            constructed = true;
        } finally {
            // The proxy is deleted only when the block above throws before constructed is set. On
            // success, ownership passes to head.
            if (!constructed) {
                delete(proxy, proxy);
            }
        }
        *(_Aux_cont**)head = container;
        return head;
    }

    internal static unsafe void DeallocateListNode(ListAllocatorBase* allocator, fb._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// The int at offset 344 is cast straight to the enum, so values outside the enum pass through
    /// unchecked.
    /// </summary>
    internal static unsafe Connector.ConnectorType GetConnectorType(Connector* connector) {
        return (Connector.ConnectorType)(*(int*)((byte*)connector + 344));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsConnectorFlagged(Connector* connector) {
        return *((byte*)connector + 348) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsConnectorActive(Connector* connector) {
        // Reads the same offset-344 int as GetConnectorType. Types 1, 2 and 3 give true; 0,
        // negative values and 4 or above give false. For example, type 2 is active and type 4 is
        // not.
        int type = *(int*)((byte*)connector + 344);
        switch (type) {
        case 1:
        case 2:
        case 3:
            return true;
        }
        return false;
    }

    internal static unsafe void DisposeCircuitException(CircuitException* exception) {
        // Each Dispose*Failure method here follows this pattern: it views the exception as its
        // base type and hands it to DestroyEhBaseException.
        DestroyEhBaseException((eh.BaseException*)exception);
    }

    internal static unsafe void ResetComponentGroup(ComponentGroup* group) {
    }

    internal static unsafe ListId* GetGroupId(ComponentGroup* group) {
        return (ListId*)((byte*)group + 4);
    }

    internal static unsafe ListLink* GetGroupComponents(ComponentGroup* group) {
        return (ListLink*)((byte*)group + 32);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasNoComponents(ComponentGroup* group) {
        // Tests the ListId at offset 60, the same one GetGroupFlags returns, not the offset-32
        // link from GetGroupComponents. The result is the negation of ghw on that list.
        return !ghw((ListId*)((byte*)group + 60));
    }

    internal static unsafe ListId* GetGroupFlags(ComponentGroup* group) {
        return (ListId*)((byte*)group + 60);
    }

    internal static unsafe void DisposeConnectionFailure(FailedToCreateConnectionException* exception) {
        DestroyEhBaseException((eh.BaseException*)exception);
    }

    internal static unsafe void DisposeCircuitFailure(FailedToCreateCircuitException* exception) {
        DestroyEhBaseException((eh.BaseException*)exception);
    }

    internal static unsafe void DisposeResolveFailure(ResolveCircuitsException* exception) {
        DestroyEhBaseException((eh.BaseException*)exception);
    }

    [SpecialName]
    internal static unsafe RangeBegin* AssignRangeBegin(RangeBegin* target, RangeBegin* source) {
        // Returns target, as an assignment operator does, so calls can be chained.
        AssignRangeBeginCore((RangeIteratorBase*)target, (RangeIteratorBase*)source);
        return target;
    }

    [SpecialName]
    internal static unsafe RangeAssigner* AssignRangeChecked(RangeAssigner* target, RangeAssigner* source) {
        AssignRangeCheckedCore((SetContainer*)target, (SetContainer*)source);
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSetConstIteratorNotEqual(SetContainer.const_iterator* iterator, SetContainer.const_iterator* _Right) {
        // An iterator's first word is its owning container. A null owner, or iterators from
        // different containers, are reported through the CRT's _invalid_parameter_noinfo.
        void* container = *(void**)iterator;
        if (container == null || container != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        // The second word, at offset 4, is the current node. Two iterators of one container differ
        // exactly when these pointers differ.
        return *(void**)((byte*)iterator + 4) != *(void**)((byte*)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRangeIteratorNotEqual(abc.RangeIterator* iterator, abc.RangeIterator* _Right) {
        void* container = *(void**)iterator;
        if (container == null || container != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)iterator + 4) != *(void**)((byte*)_Right + 4);
    }

    internal static unsafe void ReleaseMapStorage(MapStorage* storage) {
        delete(*(void**)storage);
    }

    internal static unsafe void ReleaseMapHolder(MapHolder* holder) {
        delete(*(void**)holder);
    }

    /// <summary>
    /// The nodes walked by DestroyMapTree have links at offsets 0, 4 and 8 and flag bytes at 16 and
    /// 17. These accessors return the addresses of those fields.
    /// </summary>
    internal static unsafe sbyte* GetTreeNodeLeafFlag(abl._Node* _Pnode) {
        return (sbyte*)((byte*)_Pnode + 17);
    }

    internal static unsafe abl._Node** GetTreeNodeSelfLink(abl._Node* _Pnode) {
        return (abl._Node**)_Pnode;
    }

    internal static unsafe abl._Node** GetTreeNodeRightLink(abl._Node* _Pnode) {
        return (abl._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Recurses down the offset-8 link and loops along the offset-0 link, deleting each node whose
    /// byte at 17 is zero. A node with a nonzero byte at 17 ends the walk and is not deleted. For
    /// example, if root R has byte 0, and both its offset-8 and offset-0 links reach flagged nodes,
    /// only R is freed.
    /// </summary>
    internal static unsafe void DestroyMapTree(TreeContainer* tree, abl._Node* _Rootnode) {
        abl._Node* node = _Rootnode;
        while (*(sbyte*)((byte*)node + 17) == 0) {
            DestroyMapTree(tree, *(abl._Node**)((byte*)node + 8));
            // The next node is read before the current one is deleted, because its links cannot be
            // read after delete.
            node = *(abl._Node**)node;
            delete(_Rootnode);
            _Rootnode = node;
        }
    }

    /// <summary>
    /// Follows the pointer stored at offset 24 of the container and returns the address 4 bytes
    /// into that separate allocation. A null pointer there faults.
    /// </summary>
    internal static unsafe abl._Node** GetTreeHeadLink(TreeContainer* tree) {
        return (abl._Node**)(*(byte**)((byte*)tree + 24) + 4);
    }

    /// <summary>
    /// Same node layout as above, with links at 0, 4 and 8 and flags at 16 and 17. DestroySetTree
    /// stops on the byte at 17.
    /// </summary>
    internal static unsafe sbyte* GetSetNodeFlagAt16(abm._Node* _Pnode) {
        return (sbyte*)((byte*)_Pnode + 16);
    }

    internal static unsafe sbyte* GetSetNodeNilFlag(abm._Node* _Pnode) {
        return (sbyte*)((byte*)_Pnode + 17);
    }

    internal static unsafe abm._Node** GetSetNodeParentLink(abm._Node* _Pnode) {
        return (abm._Node**)_Pnode;
    }

    internal static unsafe abm._Node** GetSetNodeLeftLink(abm._Node* _Pnode) {
        return (abm._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe abm._Node** GetSetNodeRightLink(abm._Node* _Pnode) {
        return (abm._Node**)((byte*)_Pnode + 8);
    }

    internal static unsafe abm._Node** GetSetHeadLink(SetContainer* set) {
        return (abm._Node**)(*(byte**)((byte*)set + 24) + 4);
    }

    internal static unsafe void DeallocateSetNode(SetAllocator* allocator, abm._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSetConstIteratorEqual(SetContainer.const_iterator* iterator, SetContainer.const_iterator* _Right) {
        void* container = *(void**)iterator;
        if (container == null || container != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)iterator + 4) == *(void**)((byte*)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsTreeConstIteratorEqual(TreeContainer.const_iterator* iterator, TreeContainer.const_iterator* _Right) {
        void* container = *(void**)iterator;
        if (container == null || container != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)iterator + 4) == *(void**)((byte*)_Right + 4);
    }

    internal static unsafe sbyte* GetTreeNodeValueFlag(abl._Node* _Pnode) {
        return (sbyte*)((byte*)_Pnode + 16);
    }

    internal static unsafe abl._Node** GetTreeNodeLeftLink(abl._Node* _Pnode) {
        return (abl._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe void DeallocateMapNode(MapAllocator* allocator, abl._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Same walk as DestroyMapTree: recurse down offset 8, move along offset 0, and stop at a node
    /// whose byte at 17 is nonzero.
    /// </summary>
    internal static unsafe void DestroySetTree(SetContainer* set, abm._Node* _Rootnode) {
        abm._Node* node = _Rootnode;
        while (*(sbyte*)((byte*)node + 17) == 0) {
            DestroySetTree(set, *(abm._Node**)((byte*)node + 8));
            node = *(abm._Node**)node;
            delete(_Rootnode);
            _Rootnode = node;
        }
    }

    internal static unsafe void DisposeConnectorFailure(FailedToCreateConnectorException* exception) {
        DestroyEhBaseException((eh.BaseException*)exception);
    }

    internal static unsafe void DisposeGroupFailure(ComponentGroupException* exception) {
        DestroyEhBaseException((eh.BaseException*)exception);
    }

    internal static unsafe void DisposeComponentFailure(FailedToCreateComponentException* exception) {
        DestroyEhBaseException((eh.BaseException*)exception);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsComponentValid(ECUComponent* component) {
        // Returns true for every argument, null included.
        return true;
    }

    internal static unsafe void DisposeEntityManagerFailure(CreateEntMgrFailedException* exception) {
        DestroyEhBaseException((eh.BaseException*)exception);
    }

    internal static unsafe void ReleaseStringStorage(StringStorage* storage) {
        // The storage is treated as a ListId and destroyed in place; no separate block is freed.
        DestroyListId((ListId*)storage);
    }

    internal static unsafe void ReleaseBufferStorage(BufferStorage* storage) {
        delete(*(void**)storage);
    }

    /// <summary>
    /// Same proxy pattern as AllocateNodeListHead: the proxy points back to storage, and storage's
    /// first word points to the proxy, or to null if allocation returned null.
    /// </summary>
    internal static unsafe BufferStorage* AllocateBufferStorage(BufferStorage* storage, BufferAllocatorArgB* _Al) {
        void* proxy = @new(4u);
        _Aux_cont* container;
        bool constructed = false;
        try {
            if (proxy != null) {
                *(void**)proxy = storage;
                container = (_Aux_cont*)proxy;
            } else {
                container = null;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete(proxy, proxy);
            }
        }
        *(_Aux_cont**)storage = container;
        return storage;
    }

    internal static unsafe void DeallocateNodeValue(NodeAllocatorZ* allocator, abn._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static unsafe void DisposePartFailure(FailedToCreatePartException* exception) {
        DestroyEhBaseException((eh.BaseException*)exception);
    }

    /// <summary>
    /// cfc becomes true only for direction 1. Directions 0, 2 and 3, and any value out of range,
    /// set it to false; for example, direction 3 gives false.
    /// </summary>
    internal static void SetCfcFromDirection(int direction) {
        switch (direction) {
        case 0:
            cfc = false;
            break;
        case 1:
            cfc = true;
            break;
        case 2:
            cfc = false;
            break;
        case 3:
            cfc = false;
            break;
        default:
            cfc = false;
            break;
        }
    }

    internal static unsafe void ReleaseBufferHolder(BufferHolder* holder) {
        DestroyListId((ListId*)holder);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsMapConstIteratorEqual(MapContainer.const_iterator* iterator, MapContainer.const_iterator* _Right) {
        void* container = *(void**)iterator;
        if (container == null || container != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)iterator + 4) == *(void**)((byte*)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsMapConstIteratorNotEqual(MapContainer.const_iterator* iterator, MapContainer.const_iterator* _Right) {
        void* container = *(void**)iterator;
        if (container == null || container != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)iterator + 4) != *(void**)((byte*)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsListConstIteratorEqual(ListContainer.const_iterator* iterator, ListContainer.const_iterator* _Right) {
        void* container = *(void**)iterator;
        if (container == null || container != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)iterator + 4) == *(void**)((byte*)_Right + 4);
    }

    internal static unsafe void ReleaseBufferStorageA(BufferStorageA* storage) {
        delete(*(void**)storage);
    }

    internal static unsafe void ReleaseBufferStorageB(BufferStorageB* storage) {
        delete(*(void**)storage);
    }

    internal static unsafe void ReleaseBufferAllocatorA(BufferAllocatorA* allocator) {
        delete(*(void**)allocator);
    }

    /// <summary>
    /// These nodes keep their stop flag at offset 129 (used by DestroyListTree), another flag at
    /// 128, and links at 0, 4 and 8.
    /// </summary>
    internal static unsafe sbyte* GetSmallTreeNodeFlag129(acu._Node* _Pnode) {
        return (sbyte*)((byte*)_Pnode + 129);
    }

    internal static unsafe acu._Node** GetSmallTreeNodeLeftLink(acu._Node* _Pnode) {
        return (acu._Node**)_Pnode;
    }

    internal static unsafe acu._Node** GetSmallTreeNodeRightLink(acu._Node* _Pnode) {
        return (acu._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Same indirection as GetTreeHeadLink: the pointer at offset 24 is followed, and 4 is added.
    /// </summary>
    internal static unsafe acu._Node** GetListHeadLink(ListContainer* list) {
        return (acu._Node**)(*(byte**)((byte*)list + 24) + 4);
    }

    /// <summary>
    /// These nodes keep flags at 48 and 49, with 49 stopping DestroyMapValueTree. Links are at 0, 4
    /// and 8, and a holder starts at offset 12.
    /// </summary>
    internal static unsafe sbyte* GetValueNodeFlag48(acv._Node* _Pnode) {
        return (sbyte*)((byte*)_Pnode + 48);
    }

    internal static unsafe sbyte* GetValueNodeFlag49(acv._Node* _Pnode) {
        return (sbyte*)((byte*)_Pnode + 49);
    }

    internal static unsafe acv._Node** GetValueNodeParentLink(acv._Node* _Pnode) {
        return (acv._Node**)_Pnode;
    }

    internal static unsafe acv._Node** GetValueNodeLeftLink(acv._Node* _Pnode) {
        return (acv._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe acv._Node** GetValueNodeRightLink(acv._Node* _Pnode) {
        return (acv._Node**)((byte*)_Pnode + 8);
    }

    internal static unsafe acv._Node** GetMapHeadLink(MapContainer* map) {
        return (acv._Node**)(*(byte**)((byte*)map + 24) + 4);
    }

    internal static unsafe void DeallocateValueNode(ValueTreeAllocator* allocator, acv._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Destroys only the ListId at offset 12 and leaves the node allocated. It must run before
    /// DeallocateValueNode, because that storage is gone once the node is deleted.
    /// </summary>
    internal static unsafe void ReleaseValueNodeContent(ValueTreeAllocator* allocator, acv._Node* _Ptr) {
        BufferHolder* holder = (BufferHolder*)((byte*)_Ptr + 12);
        DestroyListId((ListId*)holder);
    }

    /// <summary>
    /// Same two-way proxy setup as AllocateBufferStorage, written into allocator's first word.
    /// </summary>
    internal static unsafe BufferAllocatorA* AllocateBufferAllocatorA(BufferAllocatorA* allocator, BufferAllocatorArg* _Al) {
        void* proxy = @new(4u);
        _Aux_cont* container;
        bool constructed = false;
        try {
            if (proxy != null) {
                *(void**)proxy = allocator;
                container = (_Aux_cont*)proxy;
            } else {
                container = null;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete(proxy, proxy);
            }
        }
        *(_Aux_cont**)allocator = container;
        return allocator;
    }

    internal static unsafe sbyte* GetSmallTreeNodeFlag128(acu._Node* _Pnode) {
        return (sbyte*)((byte*)_Pnode + 128);
    }

    internal static unsafe acu._Node** GetSmallTreeNodeNextLink(acu._Node* _Pnode) {
        return (acu._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe void DeallocateSmallTreeNode(SmallTreeAllocator* allocator, acu._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateWideTreeNode(WideTreeAllocator* allocator, acw._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Walks like DestroyMapTree but stops on the byte at 129. Each node's ValueHolder at offset 12
    /// is destroyed before the node is deleted, and the next link is read before either step.
    /// </summary>
    internal static unsafe void DestroyListTree(ListContainer* list, acu._Node* _Rootnode) {
        acu._Node* node = _Rootnode;
        while (*(sbyte*)((byte*)node + 129) == 0) {
            DestroyListTree(list, *(acu._Node**)((byte*)node + 8));
            node = *(acu._Node**)node;
            DestroyValueHolder((ValueHolder*)((byte*)_Rootnode + 12));
            delete(_Rootnode);
            _Rootnode = node;
        }
    }

    internal static unsafe void ReleaseSmallTreeNodeContent(SmallTreeAllocator* allocator, acu._Node* _Ptr) {
        DestroyValueHolder((ValueHolder*)((byte*)_Ptr + 12));
    }

    /// <summary>
    /// Same walk, with the byte at 49 ending it. The ListId at offset 12 of each node is destroyed
    /// before delete.
    /// </summary>
    internal static unsafe void DestroyMapValueTree(MapContainer* map, acv._Node* _Rootnode) {
        acv._Node* node = _Rootnode;
        while (*(sbyte*)((byte*)node + 49) == 0) {
            DestroyMapValueTree(map, *(acv._Node**)((byte*)node + 8));
            node = *(acv._Node**)node;
            BufferHolder* holder = (BufferHolder*)((byte*)_Rootnode + 12);
            DestroyListId((ListId*)holder);
            delete(_Rootnode);
            _Rootnode = node;
        }
    }

    internal static unsafe void ResetReceiver(Receiver* receiver) {
    }

    internal static unsafe void ResetReceiverState(Receiver* receiver) {
    }

    internal static unsafe ListId* GetReceiverIdList(Receiver* receiver) {
        return (ListId*)((byte*)receiver + 8);
    }

    internal static unsafe IPresenter* GetReceiverPresenter(Receiver* receiver) {
        return *(IPresenter**)((byte*)receiver + 36);
    }

    /// <summary>
    /// Shares offset 4 with GetPresenterReceiver. The service pointer sits next to it at offset 8.
    /// </summary>
    internal static unsafe void SetPresenterReceiver(Presenter* presenter, IReceiver* r) {
        *(IReceiver**)((byte*)presenter + 4) = r;
    }

    internal static unsafe IReceiver* GetPresenterReceiver(Presenter* presenter) {
        return *(IReceiver**)((byte*)presenter + 4);
    }

    internal static unsafe IService* GetPresenterService(Presenter* presenter) {
        return *(IService**)((byte*)presenter + 8);
    }

    /// <summary>
    /// The interface pointer at offset 92 sits right after the 4-byte window handle at 88 that
    /// ShowWorkspaceDialog and GetWorkspaceWindow read.
    /// </summary>
    internal static unsafe IWorkspace* GetWorkspaceInterface(Workspace* workspace) {
        return *(IWorkspace**)((byte*)workspace + 92);
    }

    internal static unsafe ListId* GetWorkspaceNameList(Workspace* workspace) {
        return (ListId*)((byte*)workspace + 60);
    }

    internal static unsafe ListId* GetWorkspaceIdList(Workspace* workspace) {
        return (ListId*)((byte*)workspace + 32);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShowWorkspaceDialog(Workspace* workspace) {
        // The handle is stored as a 32-bit int at offset 88. A zero there makes
        // GCHandle.FromIntPtr throw, and the handle is not freed here, so the workspace keeps
        // ownership.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)workspace + 88)));
        Window window = handle.Target as Window;
        if (window != null) {
            // An owner is assigned only when none is set, so later calls keep the first owner.
            // When the main window is hidden, Topmost is set instead, so the dialog is not left
            // behind other windows.
            if (window.Owner == null) {
                Application app = Application.Current;
                if (app.MainWindow.IsVisible) {
                    window.Owner = app.MainWindow;
                } else {
                    window.Topmost = true;
                }
            }
            // ShowDialog blocks until the window closes. A DialogResult that was never set is null
            // and is returned as false.
            window.ShowDialog();
            bool? result = window.DialogResult;
            return result.HasValue ? window.DialogResult.Value : false;
        }
        return false;
    }

    internal static unsafe ContentControl FindContentControlByTag(Workspace* workspace, ListId* name, object current) {
        ContentControl contentControl = current as ContentControl;
        if (contentControl != null && contentControl.Content != null) {
            string content = contentControl.Content as string;
            // The content must contain "BC=" and split on ';' and '=', with empty pieces dropped,
            // into exactly four parts. The fourth part is the id; for example, "k=v;BC=abc" gives
            // k, v, BC, abc, so the id is "abc". The id need not follow "BC".
            if (content != null && content.Contains("BC=")) {
                string[] parts = content.Split(new char[] { ';', '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (4 == parts.Length) {
                    string id = parts[3];
                    // The wanted string is rebuilt for every candidate control visited, not once
                    // per search.
                    string wanted = new string(GetListIdCharacters(name));
                    if (id == wanted) {
                        return contentControl;
                    }
                }
            }
        }
        // Children are searched even when current is a ContentControl that did not match. The
        // search is depth-first, so the first match in pre-order wins.
        DependencyObject dependencyObject = current as DependencyObject;
        if (dependencyObject != null) {
            IEnumerator enumerator = LogicalTreeHelper.GetChildren(dependencyObject).GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    // LogicalTreeHelper can yield children that are not DependencyObjects, such as
                    // plain strings. For those, the recursive call only does its ContentControl
                    // check and returns null.
                    ContentControl result = FindContentControlByTag(workspace, name, enumerator.Current);
                    if (result != null) {
                        return result;
                    }
                }
            } finally {
                // Disposes the enumerator only if it implements IDisposable, as a foreach loop
                // would.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
        }
        return null;
    }

    internal static unsafe ContentControl FindContentControlByName(Workspace* workspace, ListId* name, object current) {
        ContentControl contentControl = current as ContentControl;
        if (contentControl != null && contentControl.Name != null) {
            string wanted = new string(GetListIdCharacters(name));
            // The Name comparison is exact and case-sensitive. A null Name is skipped, but the
            // control's children are still searched.
            if (contentControl.Name == wanted) {
                return contentControl;
            }
        }
        DependencyObject dependencyObject = current as DependencyObject;
        if (dependencyObject != null) {
            IEnumerator enumerator = LogicalTreeHelper.GetChildren(dependencyObject).GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    ContentControl result = FindContentControlByName(workspace, name, enumerator.Current);
                    if (result != null) {
                        return result;
                    }
                }
            } finally {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
        }
        return null;
    }

    internal static unsafe ContentControl FindContentControlByContent(Workspace* workspace, object element, object current) {
        ContentControl contentControl = current as ContentControl;
        // Both sides are typed object, so == compares references. An equal string or a boxed value
        // held in a different instance does not match.
        if (contentControl != null && contentControl.Content != null && contentControl.Content == element) {
            return contentControl;
        }
        DependencyObject dependencyObject = current as DependencyObject;
        if (dependencyObject != null) {
            IEnumerator enumerator = LogicalTreeHelper.GetChildren(dependencyObject).GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    ContentControl result = FindContentControlByContent(workspace, element, enumerator.Current);
                    if (result != null) {
                        return result;
                    }
                }
            } finally {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
        }
        return null;
    }

    internal static unsafe Window GetWorkspaceWindow(Workspace* workspace) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)workspace + 88)));
        // Returns null when the handle's target is not a Window, so callers must check before use.
        return handle.Target as Window;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandleHolder(GcHandleHolder* holder) {
        // After Free, the slot is set to 0. A second call then passes 0 to GCHandle.FromIntPtr,
        // which throws.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
        handle.Free();
        *(int*)holder = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandleRef(GcHandleRef* holder) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// Checks that the pointer at offset 12 is not past the one at 16. It then copies the range's
    /// first word into result and sets result's node to the offset-12 pointer. With 12 holding 1000
    /// and 16 holding 1112, result points at 1000.
    /// </summary>
    internal static unsafe IteratorPair* CreateRangeBegin(IteratorRange* range, IteratorPair* result) {
        ElementNode* first = *(ElementNode**)((byte*)range + 12);
        *(int*)result = 0;
        if (!(first <= *(ElementNode**)((byte*)range + 16))) {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)range;
        *(ElementNode**)((byte*)result + 4) = first;
        return result;
    }

    /// <summary>
    /// The mirror of CreateRangeBegin: the same order check, then result's node is set to the
    /// offset-16 pointer.
    /// </summary>
    internal static unsafe IteratorPair* CreateRangeEnd(IteratorRange* range, IteratorPair* result) {
        ElementNode* last = *(ElementNode**)((byte*)range + 16);
        *(int*)result = 0;
        if (!(*(ElementNode**)((byte*)range + 12) <= last)) {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)range;
        *(ElementNode**)((byte*)result + 4) = last;
        return result;
    }

    internal static unsafe void ReleaseAdrBuffer(AdrBuffer* buffer) {
        delete(*(void**)buffer);
    }

    internal static unsafe void ReleaseAdtBuffer(AdtBuffer* buffer) {
        delete(*(void**)buffer);
    }

    internal static unsafe AdrBuffer* AllocateAdrBuffer(AdrBuffer* buffer, AdrAllocator* _Al) {
        void* proxy = @new(4u);
        _Aux_cont* container;
        bool constructed = false;
        try {
            if (proxy != null) {
                *(void**)proxy = buffer;
                container = (_Aux_cont*)proxy;
            } else {
                container = null;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete(proxy, proxy);
            }
        }
        *(_Aux_cont**)buffer = container;
        return buffer;
    }

    internal static unsafe void DeallocateAduNode(AduAllocator* allocator, adu._Node* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateElementNode(AdsAllocator* allocator, ElementNode* _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Elements are 56 bytes long, with ListIds at 0 and 28, and each element in [_First, _Last)
    /// gets both fields assigned from _Val. The loop stops only on exact equality, so _Last must
    /// lie a whole number of elements past _First; a 112-byte span fills two elements.
    /// </summary>
    internal static unsafe void CopyElementRange(ElementNode* _First, ElementNode* _Last, ElementNode* _Val) {
        byte* current = (byte*)_First;
        ListId* secondValue = (ListId*)((byte*)_Val + 28);
        while (current != (byte*)_Last) {
            AssignListId((ListId*)current, (ListId*)_Val);
            AssignListId((ListId*)(current + 28), secondValue);
            current += 56;
        }
    }

    internal static unsafe ElementNode* MoveBackwardElementRange(ElementNode* _First, ElementNode* _Last, ElementNode* _Dest, random_access_iterator_tag iteratorCategory, _Swap_move_tag _Move_cat, _Range_checked_iterator_tag rangeChecked) {
        // The result is _Dest minus the element count times 56, which is where the first moved
        // element ends up. The division truncates a span that is not a whole number of elements.
        byte* result = (byte*)_Dest - ((byte*)_Last - (byte*)_First) / 56 * 56;
        byte* current = (byte*)_Last;
        if (_First != _Last) {
            // Walks backward and swaps each element with the slot offset bytes later, so
            // overlapping moves toward higher addresses work. Sources get the old destination
            // contents rather than copies. With _First 1000, _Last 1112 and _Dest 1168, elements
            // A, B at 1000, 1056 end at 1056, 1112, and 1056 is returned.
            long offset = (byte*)_Dest - (byte*)_Last;
            do {
                current -= 56;
                byte* target = current + offset;
                // When _Dest equals _Last, the offset is 0 and no swaps happen.
                if (target != current) {
                    SwapListId((ListId*)target, (ListId*)current);
                    SwapListId((ListId*)(target + 28), (ListId*)(current + 28));
                }
            } while (current != (byte*)_First);
        }
        return (ElementNode*)result;
    }

    internal static unsafe void SwapElements(ElementNode* _Left, ElementNode* _Right) {
        // Skips the swap when both pointers name the same element. Both 28-byte halves are
        // exchanged.
        if (_Left != _Right) {
            SwapListId((ListId*)_Left, (ListId*)_Right);
            SwapListId((ListId*)((byte*)_Left + 28), (ListId*)((byte*)_Right + 28));
        }
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandleValue(GcHandleValue* holder) {
        // Same free-then-zero sequence as FreeGcHandleHolder.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// A service keeps lists at offsets 4 and 32, and pointers at 88, 92 and 184. Each accessor
    /// here reads one of them.
    /// </summary>
    internal static unsafe ListId* GetServiceIdList32(Service* service) {
        return (ListId*)((byte*)service + 32);
    }

    internal static unsafe ListId* GetServiceIdList4(Service* service) {
        return (ListId*)((byte*)service + 4);
    }

    internal static unsafe IBCUserService* GetServiceBcUser(Service* service) {
        return *(IBCUserService**)((byte*)service + 184);
    }

    internal static unsafe void ReleaseWorkspaceName(WorkspaceNameIs* name) {
        // The name is treated as a ListId and destroyed in place.
        DestroyListId((ListId*)name);
    }

    internal static unsafe IPresenter* GetServicePresenter(Service* service) {
        return *(IPresenter**)((byte*)service + 88);
    }

    /// <summary>
    /// Reads the pointer at offset 92, directly after the presenter pointer at 88.
    /// </summary>
    internal static unsafe IReceiver* GetServiceReceiver(Service* service) {
        return *(IReceiver**)((byte*)service + 92);
    }
}
