/*
 * Gives raw-pointer access to native standard-container objects and to server, DTC and ECU-type
 * structures through fixed byte offsets, and connects the native server to the managed
 * Enterprise.Server. The iterators handled here are two 32-bit words: a container word at offset 0
 * and a position word at offset 4. The comparison helpers check the container words before they
 * compare positions, and the reset helpers zero both words. Tree nodes keep a link at offset 0,
 * links at 4 and 8, a string value at 12, and one-byte color and flag fields (44 and 45, or 72 and
 * 73 for rg nodes); each subtree destroyer walks nodes while the flag byte is zero and destroys a
 * node's string before freeing the node. The IO helpers turn native character buffers into managed
 * strings and pass them to UpdateIO, ResetIO or ResetAllIO.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Both iterators must belong to the same non-null container. If left's container word is 0 or
    /// differs from right's, _invalid_parameter_noinfo is called, and if that call returns, the
    /// position words are still compared. Example: left {C, 10} and right {C, 14} give true, while
    /// left {0, 10} takes the invalid-parameter call first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProxyIteratorsNotEqual(std.qk.ProxyIterator* left, std.qk.ProxyIterator* right)
    {
        // Only left's container word is tested against zero. A zero in right alone is still caught
        // because it then differs from a non-zero left.
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        // Word 1 is the position, so the same container with the same position gives false.
        return *((int*)left + 1) != *((int*)right + 1);
    }

    /// <summary>
    /// Zeroes both 32-bit words in place and returns the same pointer, so the call can be used as
    /// an expression.
    /// </summary>
    internal static unsafe std.ei.ProxyPair* ResetProxyPair(std.ei.ProxyPair* pair)
    {
        *(int*)pair = 0;
        *((int*)pair + 1) = 0;
        return pair;
    }

    /// <summary>
    /// Uses the same container check and position comparison as ProxyIteratorsNotEqual, here for
    /// vector iterators.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VectorIteratorsNotEqual(std.VectorBase.VectorIterator* left, std.VectorBase.VectorIterator* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *((int*)left + 1) != *((int*)right + 1);
    }

    /// <summary>
    /// Uses the same container check and position comparison as ProxyIteratorsNotEqual, here for
    /// bitset const iterators.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BitsetIteratorsNotEqual(std.bv.const_iterator* left, std.bv.const_iterator* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *((int*)left + 1) != *((int*)right + 1);
    }

    /// <summary>
    /// This is the equality form: after the same container check, it returns true when the position
    /// words match. For any valid pair it returns the opposite of the not-equal helpers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetBaseIteratorsEqual(std.SetBase.const_iterator* left, std.SetBase.const_iterator* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *((int*)left + 1) == *((int*)right + 1);
    }

    /// <summary>
    /// With a zero container word, the iterator is rejected through _invalid_parameter_noinfo by
    /// every comparison helper here until it is given a container again.
    /// </summary>
    internal static unsafe std.MapBase.iterator* ResetMapBaseIterator(std.MapBase.iterator* iterator)
    {
        *(int*)iterator = 0;
        *((int*)iterator + 1) = 0;
        return iterator;
    }

    /// <summary>
    /// Not-equal comparison for map const iterators, using the same two-word checks.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MapBaseConstIteratorsNotEqual(std.MapBase.const_iterator* left, std.MapBase.const_iterator* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *((int*)left + 1) != *((int*)right + 1);
    }

    /// <summary>
    /// Frees the block whose address is stored in the holder's first word. The holder's own memory
    /// and that stored word are left as they are.
    /// </summary>
    internal static unsafe void FreeStringBuffer(std.StringBufferHolder* holder)
    {
        delete(*(void**)holder);
    }

    /// <summary>
    /// The value box starts with its string block, so destroying the string at offset 0 destroys
    /// the value. The box's memory is not released here.
    /// </summary>
    internal static unsafe void DestroyNodeValue(std.NodeValueBox* value)
    {
        DestructString((std.MemoryBlock*)value);
    }

    /// <summary>
    /// Releases the first-word block in the same way as FreeStringBuffer; the buffer holders below
    /// do the same.
    /// </summary>
    internal static unsafe void FreeListBuffer(std.ListBufferHolder* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void DestroyMapValue(std.MapValueBox* value)
    {
        DestructString((std.MemoryBlock*)value);
    }

    internal static unsafe void FreeVectorBuffer(std.VectorBufferHolder* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void DestroySetValue(std.SetValueBox* value)
    {
        DestructString((std.MemoryBlock*)value);
    }

    internal static unsafe void FreeDequeBuffer(std.DequeBufferHolder* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void FreeQueueBuffer(std.QueueBufferHolder* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void FreeStackBuffer(std.StackBufferHolder* holder)
    {
        delete(*(void**)holder);
    }

    /// <summary>
    /// Destroys every node reachable from rootNode and stops at nodes whose byte at offset 45 is
    /// non-zero. The subtree linked at offset 8 is handled by recursion, while the loop follows the
    /// link at offset 0, so stack depth grows only along the offset-8 chain.
    /// </summary>
    internal static unsafe void DestroyTreeSubtree(std.TreeBase* tree, std.ji._Node* rootNode)
    {
        std.ji._Node* node = rootNode;
        // A non-zero byte at 45 marks the end node. Passing such a node returns at once, which is
        // how both the empty case and each branch end.
        while (*((sbyte*)node + 45) == 0)
        {
            // The offset-8 subtree must be torn down before this node is freed, because its link
            // is stored inside the node.
            DestroyTreeSubtree(tree, *(std.ji._Node**)((byte*)node + 8));
            // The offset-0 link is saved before the delete below; reading it after the delete
            // would touch freed memory.
            node = *(std.ji._Node**)node;
            // The string value at offset 12 is destroyed before the node memory is freed. Trace
            // for one node whose two links point at the end node: the recursive call returns at
            // once, node becomes the end node, this node is destroyed and freed, and the loop
            // stops.
            DestructString((std.MemoryBlock*)((byte*)rootNode + 12));
            delete((void*)rootNode);
            // rootNode takes the saved link, so the next pass handles the next node along offset
            // 0.
            rootNode = node;
        }
    }

    /// <summary>
    /// Follows the pointer stored at offset 24 of the tree to its head node and returns the address
    /// of the link 8 bytes into that node. Callers can read or replace that link in place.
    /// </summary>
    internal static unsafe std.ji._Node** GetTreeRootLink(std.TreeBase* tree)
    {
        return (std.ji._Node**)(*(byte**)((byte*)tree + 24) + 8);
    }

    /// <summary>
    /// Returns the address of the string value inside the node, at the same offset 12 that the
    /// destroyers release.
    /// </summary>
    internal static unsafe std.MemoryBlock* GetMapNodeValue(std.ra._Node* node)
    {
        return (std.MemoryBlock*)((byte*)node + 12);
    }

    /// <summary>
    /// Same teardown as DestroyTreeSubtree, for ra nodes: recurse into the offset-8 link, keep the
    /// offset-0 link, destroy the string at 12, then free the node.
    /// </summary>
    internal static unsafe void DestroyMapSubtree(std.MapTree* tree, std.ra._Node* rootNode)
    {
        std.ra._Node* node = rootNode;
        while (*((sbyte*)node + 45) == 0)
        {
            DestroyMapSubtree(tree, *(std.ra._Node**)((byte*)node + 8));
            node = *(std.ra._Node**)node;
            DestructString((std.MemoryBlock*)((byte*)rootNode + 12));
            delete((void*)rootNode);
            rootNode = node;
        }
    }

    /// <summary>
    /// Reads the same head pointer at offset 24 as GetMapHeadLink. The two differ only in which
    /// link they address, 8 bytes or 4 bytes into the head node.
    /// </summary>
    internal static unsafe std.ra._Node** GetMapRootLink(std.MapTree* tree)
    {
        return (std.ra._Node**)(*(byte**)((byte*)tree + 24) + 8);
    }

    internal static unsafe std.ra._Node** GetMapHeadLink(std.MapTree* tree)
    {
        return (std.ra._Node**)(*(byte**)((byte*)tree + 24) + 4);
    }

    internal static unsafe std.MemoryBlock* GetSetNodeValue(std.rc._Node* node)
    {
        return (std.MemoryBlock*)((byte*)node + 12);
    }

    /// <summary>
    /// Same teardown as DestroyTreeSubtree, for rc nodes.
    /// </summary>
    internal static unsafe void DestroySetSubtree(std.SetTree* tree, std.rc._Node* rootNode)
    {
        std.rc._Node* node = rootNode;
        while (*((sbyte*)node + 45) == 0)
        {
            DestroySetSubtree(tree, *(std.rc._Node**)((byte*)node + 8));
            node = *(std.rc._Node**)node;
            DestructString((std.MemoryBlock*)((byte*)rootNode + 12));
            delete((void*)rootNode);
            rootNode = node;
        }
    }

    /// <summary>
    /// Uses the same head-relative addressing as GetMapRootLink and GetMapHeadLink: offset 8 here
    /// and offset 4 in GetSetHeadLink.
    /// </summary>
    internal static unsafe std.rc._Node** GetSetRootLink(std.SetTree* tree)
    {
        return (std.rc._Node**)(*(byte**)((byte*)tree + 24) + 8);
    }

    internal static unsafe std.rc._Node** GetSetHeadLink(std.SetTree* tree)
    {
        return (std.rc._Node**)(*(byte**)((byte*)tree + 24) + 4);
    }

    internal static unsafe std.MemoryBlock* GetListNodeValue(std.re._Node* node)
    {
        return (std.MemoryBlock*)((byte*)node + 12);
    }

    /// <summary>
    /// Returns the address of the flag byte that DestroyHashSubtree tests, so a caller can read or
    /// set it.
    /// </summary>
    internal static unsafe sbyte* GetHashNodeFlag(std.rf._Node* node)
    {
        return (sbyte*)node + 45;
    }

    /// <summary>
    /// The node's first word is its offset-0 link, so the node pointer itself is the address of
    /// that link.
    /// </summary>
    internal static unsafe std.rf._Node** AsHashNodeLink(std.rf._Node* node)
    {
        return (std.rf._Node**)node;
    }

    internal static unsafe std.rf._Node** GetHashNodeRightLink(std.rf._Node* node)
    {
        return (std.rf._Node**)((byte*)node + 8);
    }

    /// <summary>
    /// Same teardown as DestroyTreeSubtree, for rf nodes.
    /// </summary>
    internal static unsafe void DestroyHashSubtree(std.HashTree* tree, std.rf._Node* rootNode)
    {
        std.rf._Node* node = rootNode;
        while (*((sbyte*)node + 45) == 0)
        {
            DestroyHashSubtree(tree, *(std.rf._Node**)((byte*)node + 8));
            node = *(std.rf._Node**)node;
            DestructString((std.MemoryBlock*)((byte*)rootNode + 12));
            delete((void*)rootNode);
            rootNode = node;
        }
    }

    internal static unsafe std.rf._Node** GetHashHeadLink(std.HashTree* tree)
    {
        return (std.rf._Node**)(*(byte**)((byte*)tree + 24) + 4);
    }

    internal static unsafe std.MemoryBlock* GetListBaseNodeValue(std.dg._Node* node)
    {
        return (std.MemoryBlock*)((byte*)node + 12);
    }

    /// <summary>
    /// rg nodes keep their flag and color at 73 and 72, after the 45 and 44 used by the other node
    /// kinds, while their links stay at 0, 4 and 8.
    /// </summary>
    internal static unsafe sbyte* GetMultiNodeFlag(std.rg._Node* node)
    {
        return (sbyte*)node + 73;
    }

    internal static unsafe std.rg._Node** AsMultiNodeLink(std.rg._Node* node)
    {
        return (std.rg._Node**)node;
    }

    internal static unsafe std.rg._Node** GetMultiNodeRightLink(std.rg._Node* node)
    {
        return (std.rg._Node**)((byte*)node + 8);
    }

    /// <summary>
    /// Reads the head pointer at offset 24 of the map, addresses the link 4 bytes into it and types
    /// that link as rg nodes.
    /// </summary>
    internal static unsafe std.rg._Node** GetMapBaseHeadLink(std.MapBase* map)
    {
        return (std.rg._Node**)(*(byte**)((byte*)map + 24) + 4);
    }

    /// <summary>
    /// Reads the node pointer from the iterator's position word at offset 4. The container word is
    /// not checked.
    /// </summary>
    internal static unsafe std.ra._Node* GetMapIteratorNode(std.MapTree.const_iterator* iterator)
    {
        return *(std.ra._Node**)((byte*)iterator + 4);
    }

    internal static unsafe std.rc._Node* GetSetIteratorNode(std.SetTree.const_iterator* iterator)
    {
        return *(std.rc._Node**)((byte*)iterator + 4);
    }

    internal static unsafe std.re._Node* GetSetBaseIteratorNode(std.SetBase.const_iterator* iterator)
    {
        return *(std.re._Node**)((byte*)iterator + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MapBaseConstIteratorsPointEqual(std.MapBase.const_iterator* left, std.MapBase.const_iterator* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        // This is the == form of the MapBase comparison. MapBaseConstIteratorsNotEqual above returns
        // the opposite result for the same inputs.
        return *((int*)left + 1) == *((int*)right + 1);
    }

    /// <summary>
    /// The color byte sits at 44, next to the flag byte at 45 that the destroyers test.
    /// </summary>
    internal static unsafe sbyte* GetTreeNodeFlag(std.ji._Node* node)
    {
        return (sbyte*)node + 44;
    }

    /// <summary>
    /// Frees the one node with delete and does not touch the string at offset 12.
    /// DestroyTreeNodeValue releases that string, and the destroyers above call DestructString
    /// before delete in that order.
    /// </summary>
    internal static unsafe void FreeTreeNode(std.TreeAllocator* allocator, std.ji._Node* node, uint count)
    {
        delete((void*)node);
    }

    /// <summary>
    /// Destroys only the string value at offset 12 and leaves the node's memory to FreeTreeNode.
    /// </summary>
    internal static unsafe void DestroyTreeNodeValue(std.TreeAllocator* allocator, std.ji._Node* node)
    {
        DestructString((std.MemoryBlock*)((byte*)node + 12));
    }

    internal static unsafe sbyte* GetMapNodeFlag(std.ra._Node* node)
    {
        return (sbyte*)node + 45;
    }

    internal static unsafe std.ra._Node** AsMapNodeLink(std.ra._Node* node)
    {
        return (std.ra._Node**)node;
    }

    internal static unsafe std.ra._Node** GetMapNodeLeftLink(std.ra._Node* node)
    {
        return (std.ra._Node**)((byte*)node + 4);
    }

    internal static unsafe std.ra._Node** GetMapNodeRightLink(std.ra._Node* node)
    {
        return (std.ra._Node**)((byte*)node + 8);
    }

    /// <summary>
    /// Reinterprets the box as its string block at offset 0, with no memory access.
    /// </summary>
    internal static unsafe std.MemoryBlock* ToRawObjectFromNode(std.NodeValueBox* value)
    {
        return (std.MemoryBlock*)value;
    }

    internal static unsafe void FreeMapNode(std.MapAllocator* allocator, std.ra._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void DestroyMapNodeValue(std.MapAllocator* allocator, std.ra._Node* node)
    {
        DestructString((std.MemoryBlock*)((byte*)node + 12));
    }

    internal static unsafe sbyte* GetSetNodeFlag(std.rc._Node* node)
    {
        return (sbyte*)node + 45;
    }

    internal static unsafe std.rc._Node** AsSetNodeLink(std.rc._Node* node)
    {
        return (std.rc._Node**)node;
    }

    internal static unsafe std.rc._Node** GetSetNodeLeftLink(std.rc._Node* node)
    {
        return (std.rc._Node**)((byte*)node + 4);
    }

    internal static unsafe std.rc._Node** GetSetNodeRightLink(std.rc._Node* node)
    {
        return (std.rc._Node**)((byte*)node + 8);
    }

    internal static unsafe std.MemoryBlock* ToRawObjectFromMapValue(std.MapValueBox* value)
    {
        return (std.MemoryBlock*)value;
    }

    internal static unsafe void FreeSetNode(std.SetAllocator* allocator, std.rc._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void DestroySetNodeValue(std.SetAllocator* allocator, std.rc._Node* node)
    {
        DestructString((std.MemoryBlock*)((byte*)node + 12));
    }

    internal static unsafe sbyte* GetListNodeFlag(std.re._Node* node)
    {
        return (sbyte*)node + 45;
    }

    internal static unsafe std.re._Node** AsListNodeLink(std.re._Node* node)
    {
        return (std.re._Node**)node;
    }

    internal static unsafe std.re._Node** GetListNodeLeftLink(std.re._Node* node)
    {
        return (std.re._Node**)((byte*)node + 4);
    }

    internal static unsafe std.re._Node** GetListNodeRightLink(std.re._Node* node)
    {
        return (std.re._Node**)((byte*)node + 8);
    }

    internal static unsafe std.re._Node** GetSetBaseHeadLink(std.SetBase* set)
    {
        return (std.re._Node**)(*(byte**)((byte*)set + 24) + 8);
    }

    internal static unsafe std.MemoryBlock* ToRawObjectFromSetValue(std.SetValueBox* value)
    {
        return (std.MemoryBlock*)value;
    }

    /// <summary>
    /// Frees one list node; the hash and multi-node variants below do the same for their node
    /// kinds.
    /// </summary>
    internal static unsafe void FreeListNode(std.ListAllocator* allocator, std.re._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe sbyte* GetHashNodeColor(std.rf._Node* node)
    {
        return (sbyte*)node + 44;
    }

    internal static unsafe std.rf._Node** GetHashNodeLeftChild(std.rf._Node* node)
    {
        return (std.rf._Node**)((byte*)node + 4);
    }

    internal static unsafe void FreeHashNode(std.HashAllocator* allocator, std.rf._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void DestroyHashNodeValue(std.HashAllocator* allocator, std.rf._Node* node)
    {
        DestructString((std.MemoryBlock*)((byte*)node + 12));
    }

    internal static unsafe std.MemoryBlock* ToRawObjectFromSortedBase(std.SortedBase* value)
    {
        return (std.MemoryBlock*)value;
    }

    internal static unsafe sbyte* GetMultiNodeColor(std.rg._Node* node)
    {
        return (sbyte*)node + 72;
    }

    internal static unsafe std.rg._Node** GetMultiNodeLeftChild(std.rg._Node* node)
    {
        return (std.rg._Node**)((byte*)node + 4);
    }

    internal static unsafe void FreeMultiNode(std.MultiAllocator* allocator, std.rg._Node* node, uint count)
    {
        delete((void*)node);
    }

    /// <summary>
    /// Advances through MapTreeIteratorInc and returns the same pointer, as a prefix increment
    /// does, so the caller sees the updated iterator and can chain calls.
    /// </summary>
    internal static unsafe std.MapTree.const_iterator* IncrementMapTreeIterator(std.MapTree.const_iterator* iterator)
    {
        MapTreeIteratorInc(iterator);
        return iterator;
    }

    /// <summary>
    /// Prefix-decrement counterpart: the iterator is moved back in place and the same pointer is
    /// returned.
    /// </summary>
    internal static unsafe std.MapTree.const_iterator* DecrementMapTreeIterator(std.MapTree.const_iterator* iterator)
    {
        MapTreeIteratorDec(iterator);
        return iterator;
    }

    internal static unsafe std.SetTree.const_iterator* IncrementSetTreeIterator(std.SetTree.const_iterator* iterator)
    {
        SetTreeIteratorInc(iterator);
        return iterator;
    }

    internal static unsafe std.SetTree.const_iterator* DecrementSetTreeIterator(std.SetTree.const_iterator* iterator)
    {
        SetTreeIteratorDec(iterator);
        return iterator;
    }

    /// <summary>
    /// The remaining increment and decrement wrappers follow the same pattern of updating in place
    /// and returning the iterator.
    /// </summary>
    internal static unsafe std.TreeBase.const_iterator* IncrementTreeIterator(std.TreeBase.const_iterator* iterator)
    {
        TreeIteratorInc(iterator);
        return iterator;
    }

    internal static unsafe std.SetBase.const_iterator* IncrementSetBaseIterator(std.SetBase.const_iterator* iterator)
    {
        SetBaseIteratorInc(iterator);
        return iterator;
    }

    internal static unsafe std.SetBase.const_iterator* DecrementSetBaseIterator(std.SetBase.const_iterator* iterator)
    {
        SetBaseIteratorDec(iterator);
        return iterator;
    }

    internal static unsafe std.cl.const_iterator* IncrementListIterator(std.cl.const_iterator* iterator)
    {
        ListIteratorInc(iterator);
        return iterator;
    }

    internal static unsafe std.fq.const_iterator* IncrementQueueIterator(std.fq.const_iterator* iterator)
    {
        QueueIteratorInc(iterator);
        return iterator;
    }

    internal static unsafe sbyte* GetMapNodeColor(std.ra._Node* node)
    {
        return (sbyte*)node + 44;
    }

    internal static unsafe sbyte* GetSetNodeColor(std.rc._Node* node)
    {
        return (sbyte*)node + 44;
    }

    internal static unsafe sbyte* GetListNodeColor(std.re._Node* node)
    {
        return (sbyte*)node + 44;
    }

    /// <summary>
    /// Addresses offset 4 of the head node, where GetSetBaseHeadLink addresses offset 8.
    /// </summary>
    internal static unsafe std.re._Node** GetSetBaseLeftLink(std.SetBase* set)
    {
        return (std.re._Node**)(*(byte**)((byte*)set + 24) + 4);
    }

    /// <summary>
    /// Same teardown as DestroyTreeSubtree, for re nodes.
    /// </summary>
    internal static unsafe void DestroySetBaseSubtree(std.SetBase* set, std.re._Node* rootNode)
    {
        std.re._Node* node = rootNode;
        while (*((sbyte*)node + 45) == 0)
        {
            DestroySetBaseSubtree(set, *(std.re._Node**)((byte*)node + 8));
            node = *(std.re._Node**)node;
            DestructString((std.MemoryBlock*)((byte*)rootNode + 12));
            delete((void*)rootNode);
            rootNode = node;
        }
    }

    internal static unsafe void DestroyListNodeValue(std.ListAllocator* allocator, std.re._Node* node)
    {
        DestructString((std.MemoryBlock*)((byte*)node + 12));
    }

    /// <summary>
    /// Stores first in the word at offset 0 and the method pointer at offset 4, then returns pair
    /// for chaining.
    /// </summary>
    internal static unsafe std.MemberPair* InitMemberPair(std.MemberPair* pair, int first, ecu.ent.GuidedMethod* second)
    {
        *(int*)pair = first;
        *(ecu.ent.GuidedMethod**)((byte*)pair + 4) = second;
        return pair;
    }

    /// <summary>
    /// A default forward_iterator_tag selects the forward-iterator overload of the range insert.
    /// The tag carries no data.
    /// </summary>
    internal static unsafe void InsertVectorRange(std.VectorBase* vector, std.VectorBase.VectorIterator where, std.VectorBase.VectorIterator first, std.VectorBase.VectorIterator last)
    {
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        InsertVectorRangeForward(vector, where, first, last, tag);
    }

    /// <summary>
    /// Reads the type pointer stored at offset 8 of the method object.
    /// </summary>
    internal static unsafe ecu.ent.GuidedMethodType* GetGuidedMethodType(ecu.ent.GuidedMethod* method)
    {
        return *(ecu.ent.GuidedMethodType**)((byte*)method + 8);
    }

    /// <summary>
    /// Finds the managed Enterprise.Server behind the native server and converts value first, then
    /// ioName, from their character buffers using their lengths. It then passes name and value to
    /// UpdateIO. If converting value throws, UpdateIO is not reached.
    /// </summary>
    internal static unsafe void SetIOValue(ecu.ent.Server* server, std.MemoryBlock* ioName, std.MemoryBlock* value)
    {
        Ixrano.Sdp.EcuWrapper.Enterprise.Server enterpriseServer = GetEnterpriseServer((ecu.ent.ServerBase*)server);
        string text = MarshalStringChars(GetStringChars(value), GetStringLength(value));
        enterpriseServer.UpdateIO(MarshalStringChars(GetStringChars(ioName), GetStringLength(ioName)), text);
    }

    /// <summary>
    /// Same steps and the same UpdateIO call as SetIOValue.
    /// </summary>
    internal static unsafe void SetIOValueRaw(ecu.ent.Server* server, std.MemoryBlock* ioName, std.MemoryBlock* value)
    {
        Ixrano.Sdp.EcuWrapper.Enterprise.Server enterpriseServer = GetEnterpriseServer((ecu.ent.ServerBase*)server);
        string text = MarshalStringChars(GetStringChars(value), GetStringLength(value));
        enterpriseServer.UpdateIO(MarshalStringChars(GetStringChars(ioName), GetStringLength(ioName)), text);
    }

    /// <summary>
    /// Same steps and the same UpdateIO call as SetIOValue.
    /// </summary>
    internal static unsafe void SetIOValueChecked(ecu.ent.Server* server, std.MemoryBlock* ioName, std.MemoryBlock* value)
    {
        Ixrano.Sdp.EcuWrapper.Enterprise.Server enterpriseServer = GetEnterpriseServer((ecu.ent.ServerBase*)server);
        string text = MarshalStringChars(GetStringChars(value), GetStringLength(value));
        enterpriseServer.UpdateIO(MarshalStringChars(GetStringChars(ioName), GetStringLength(ioName)), text);
    }

    /// <summary>
    /// Converts only the name and clears that one IO through ResetIO.
    /// </summary>
    internal static unsafe void ResetIOValue(ecu.ent.Server* server, std.MemoryBlock* ioName)
    {
        GetEnterpriseServer((ecu.ent.ServerBase*)server).ResetIO(MarshalStringChars(GetStringChars(ioName), GetStringLength(ioName)));
    }

    /// <summary>
    /// Resets every IO in one call, with no string conversion.
    /// </summary>
    internal static unsafe void ResetAllIOValues(ecu.ent.Server* server)
    {
        GetEnterpriseServer((ecu.ent.ServerBase*)server).ResetAllIO();
    }

    /// <summary>
    /// Same ResetIO call as ResetIOValue.
    /// </summary>
    internal static unsafe void ResetIOSingle(ecu.ent.Server* server, std.MemoryBlock* ioName)
    {
        GetEnterpriseServer((ecu.ent.ServerBase*)server).ResetIO(MarshalStringChars(GetStringChars(ioName), GetStringLength(ioName)));
    }

    /// <summary>
    /// Returns true when the byte at offset 408 of the server is non-zero. Any non-zero value
    /// counts.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsServerFlagSet(ecu.ent.Server* server)
    {
        return *((byte*)server + 408) != 0;
    }

    /// <summary>
    /// Reads the interface pointer stored at offset 412 of the server.
    /// </summary>
    internal static unsafe ecu.IECU* GetEcuInterface(ecu.ent.Server* server)
    {
        return *(ecu.IECU**)((byte*)server + 412);
    }

    /// <summary>
    /// Reads the holder's first 32-bit word as a GCHandle IntPtr and points that handle at target.
    /// The handle then keeps target reachable and no longer refers to its previous object. The
    /// handle itself is neither allocated nor freed here.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe EnterpriseServerRoot* SetGCHandleTarget(EnterpriseServerRoot* handleHolder, Ixrano.Sdp.EcuWrapper.Enterprise.Server target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)handleHolder));
        handle.Target = target;
        return handleHolder;
    }

    /// <summary>
    /// Builds an iterator whose container word is the sequence's first word and whose position word
    /// is the value at offset 24, which is the layout the comparison helpers read. Example: first
    /// word C and offset-24 word P give {C, P}.
    /// </summary>
    internal static unsafe std.SequenceBase.iterator* GetSequenceBeginIterator(std.SequenceBase* sequence, std.SequenceBase.iterator* result)
    {
        *((int*)result + 1) = *(int*)((byte*)sequence + 24);
        *(int*)result = *(int*)sequence;
        return result;
    }

    /// <summary>
    /// Same construction as GetSequenceBeginIterator, except that the position word comes from
    /// offset 20.
    /// </summary>
    internal static unsafe std.SequenceAltBase.SequenceAltIterator* GetSequenceAltBeginIterator(std.SequenceAltBase* sequence, std.SequenceAltBase.SequenceAltIterator* result)
    {
        *((int*)result + 1) = *(int*)((byte*)sequence + 20);
        *(int*)result = *(int*)sequence;
        return result;
    }

    /// <summary>
    /// Same two-word checks as the other not-equal helpers, for sequence const iterators.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SequenceConstIteratorsNotEqual(std.SequenceBase.const_iterator* left, std.SequenceBase.const_iterator* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *((int*)left + 1) != *((int*)right + 1);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SequenceAltIteratorsNotEqual(std.SequenceAltBase.SequenceAltConstIterator* left, std.SequenceAltBase.SequenceAltConstIterator* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *((int*)left + 1) != *((int*)right + 1);
    }

    /// <summary>
    /// Zeroes both words, so the comparisons reject this iterator until it is given a container
    /// again.
    /// </summary>
    internal static unsafe std.sf.SequenceSlotIterator* ResetSequenceSlotIterator(std.sf.SequenceSlotIterator* iterator)
    {
        *(int*)iterator = 0;
        *((int*)iterator + 1) = 0;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SequenceSlotIteratorsNotEqual(std.sf.SequenceSlotConstIterator* left, std.sf.SequenceSlotConstIterator* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *((int*)left + 1) != *((int*)right + 1);
    }

    /// <summary>
    /// Keys are compared like iterators: the container check first, then the position words.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetStoreKeysNotEqual(std.SetStore.SetStoreKey* left, std.SetStore.SetStoreKey* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *((int*)left + 1) != *((int*)right + 1);
    }

    /// <summary>
    /// Destroys the string at offset 0 of the box, as DestroyNodeValue does.
    /// </summary>
    internal static unsafe void DestroySequenceValue(std.SequenceValueBox* value)
    {
        DestructString((std.MemoryBlock*)value);
    }

    internal static unsafe void FreeSequenceBuffer(std.SequenceBufferHolder* holder)
    {
        delete(*(void**)holder);
    }

    /// <summary>
    /// Frees the proxy block that AllocateContainerHolder stored in the holder's first word.
    /// </summary>
    internal static unsafe void FreeContainerHolder(std.SequenceContainerHolder* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void FreeListContainerHolder(std.ListContainerHolder* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void FreeTableContainerHolder(std.TableContainerHolder* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe void FreeTableBuffer(std.TableBufferHolder* holder)
    {
        delete(*(void**)holder);
    }

    internal static unsafe std.MemoryBlock* GetTableNodeValue(std.tj._Node* node)
    {
        return (std.MemoryBlock*)((byte*)node + 12);
    }

    internal static unsafe std.SequenceContainerHolder* AllocateContainerHolder(std.SequenceContainerHolder* holder, std.ContainerAllocator* allocator)
    {
        void* memory = @new(4u);
        std._Aux_cont* proxy;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(std.SequenceContainerHolder**)memory = holder;
                proxy = (std._Aux_cont*)memory;
            }
            else
            {
                proxy = null;
            }
            // Set last in the try block, so the finally block can tell a completed construction
            // from an exception.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                // Reached only when an exception leaves the try block.
                delete(memory, memory);
            }
        }
        *(std._Aux_cont**)holder = proxy;
        return holder;
    }

    /// <summary>
    /// Links a list holder and its proxy both ways, as AllocateContainerHolder does.
    /// </summary>
    internal static unsafe std.ListContainerHolder* AllocateListContainerHolder(std.ListContainerHolder* holder, std.BufferAllocator* allocator)
    {
        void* memory = @new(4u);
        std._Aux_cont* proxy;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(std.ListContainerHolder**)memory = holder;
                proxy = (std._Aux_cont*)memory;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(std._Aux_cont**)holder = proxy;
        return holder;
    }

    /// <summary>
    /// Links a table holder and its proxy both ways, as AllocateContainerHolder does.
    /// </summary>
    internal static unsafe std.TableContainerHolder* AllocateTableContainerHolder(std.TableContainerHolder* holder, std.TableAllocator* allocator)
    {
        void* memory = @new(4u);
        std._Aux_cont* proxy;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(std.TableContainerHolder**)memory = holder;
                proxy = (std._Aux_cont*)memory;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(std._Aux_cont**)holder = proxy;
        return holder;
    }

    /// <summary>
    /// Equality form for sequence const iterators: it returns true only when the position words
    /// match after the container check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SequenceConstIteratorsPointEqual(std.SequenceBase.const_iterator* left, std.SequenceBase.const_iterator* right)
    {
        int container = *(int*)left;
        if (container == 0 || container != *(int*)right)
        {
            _invalid_parameter_noinfo();
        }
        return *((int*)left + 1) == *((int*)right + 1);
    }

    /// <summary>
    /// Reads the node pointer from the position word at offset 4, without checking the container
    /// word.
    /// </summary>
    internal static unsafe std.tj._Node* GetSequenceIteratorNode(std.SequenceBase.const_iterator* iterator)
    {
        return *(std.tj._Node**)((byte*)iterator + 4);
    }

    internal static unsafe sbyte* GetTableNodeFlag(std.tj._Node* node)
    {
        return (sbyte*)node + 45;
    }

    internal static unsafe std.tj._Node** AsTableNodeLink(std.tj._Node* node)
    {
        return (std.tj._Node**)node;
    }

    internal static unsafe std.tj._Node** GetTableNodeLeftLink(std.tj._Node* node)
    {
        return (std.tj._Node**)((byte*)node + 4);
    }

    internal static unsafe std.tj._Node** GetTableNodeRightLink(std.tj._Node* node)
    {
        return (std.tj._Node**)((byte*)node + 8);
    }

    internal static unsafe std.tj._Node** GetSequenceHeadLink(std.SequenceBase* sequence)
    {
        return (std.tj._Node**)(*(byte**)((byte*)sequence + 24) + 8);
    }

    internal static unsafe std.MemoryBlock* ToRawObjectFromSequenceValue(std.SequenceValueBox* value)
    {
        return (std.MemoryBlock*)value;
    }

    /// <summary>
    /// Frees one tj node with delete; the key, leaf, map and ordered-data variants below do the
    /// same.
    /// </summary>
    internal static unsafe void FreeTableNode(std.TableValueBox* allocator, std.tj._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void FreeTableKeyNode(std.TableKeyAllocator* allocator, std.tk._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void FreeTableLeafNode(std.TableLeafAllocator* allocator, std.tl._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void FreeTableMapNode(std.TableMapAllocator* allocator, std.tm._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe void FreeOrderedDataNode(std.TableSetAllocator* allocator, std.od._Node* node, uint count)
    {
        delete((void*)node);
    }

    internal static unsafe std.SequenceBase.const_iterator* IncrementSequenceIterator(std.SequenceBase.const_iterator* iterator)
    {
        SequenceIteratorInc(iterator);
        return iterator;
    }

    internal static unsafe std.SequenceBase.const_iterator* DecrementSequenceIterator(std.SequenceBase.const_iterator* iterator)
    {
        SequenceIteratorDec(iterator);
        return iterator;
    }

    internal static unsafe sbyte* GetTableNodeColor(std.tj._Node* node)
    {
        return (sbyte*)node + 44;
    }

    /// <summary>
    /// Reads the same head pointer at offset 24 as GetSequenceHeadLink but addresses offset 4 of
    /// it, where GetSequenceHeadLink addresses offset 8.
    /// </summary>
    internal static unsafe std.tj._Node** GetSequenceRootLink(std.SequenceBase* sequence)
    {
        return (std.tj._Node**)(*(byte**)((byte*)sequence + 24) + 4);
    }

    /// <summary>
    /// Same teardown as DestroyTreeSubtree, for tj nodes.
    /// </summary>
    internal static unsafe void DestroySequenceSubtree(std.SequenceBase* sequence, std.tj._Node* rootNode)
    {
        std.tj._Node* node = rootNode;
        while (*((sbyte*)node + 45) == 0)
        {
            DestroySequenceSubtree(sequence, *(std.tj._Node**)((byte*)node + 8));
            node = *(std.tj._Node**)node;
            DestructString((std.MemoryBlock*)((byte*)rootNode + 12));
            delete((void*)rootNode);
            rootNode = node;
        }
    }

    /// <summary>
    /// Destroys only the string at offset 12 and leaves the node's memory to FreeTableNode.
    /// </summary>
    internal static unsafe void DestroyTableNodeValue(std.TableValueBox* allocator, std.tj._Node* node)
    {
        DestructString((std.MemoryBlock*)((byte*)node + 12));
    }

    /// <summary>
    /// Like InsertVectorRange, this dispatches on a default forward_iterator_tag to the forward
    /// overload.
    /// </summary>
    internal static unsafe void InsertBagRange(std.BagBase* bag, std.BagBase.BagKey where, std.BagBase.BagKey first, std.BagBase.BagKey last)
    {
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        InsertBagRangeForward(bag, where, first, last, tag);
    }

    internal static unsafe void InsertSetStoreRange(std.SetStore* store, std.SetStore.SetStoreKey where, std.SetStore.SetStoreKey first, std.SetStore.SetStoreKey last)
    {
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        InsertSetStoreRangeForward(store, where, first, last, tag);
    }

    internal static unsafe void InsertOrderedRange(std.OrderedBase* ordered, std.OrderedBase.OrderedKey where, std.OrderedBase.OrderedKey first, std.OrderedBase.OrderedKey last)
    {
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        InsertOrderedRangeForward(ordered, where, first, last, tag);
    }

    /// <summary>
    /// Returns addresses inside the DTC, not copies: the first block is at 8 and the second at 36,
    /// 28 bytes apart.
    /// </summary>
    internal static unsafe std.ArrayBuffer* GetDtcFirstField(ecu.ent.StaticDTC* dtc)
    {
        return (std.ArrayBuffer*)((byte*)dtc + 8);
    }

    internal static unsafe std.ArrayBuffer* GetDtcSecondField(ecu.ent.StaticDTC* dtc)
    {
        return (std.ArrayBuffer*)((byte*)dtc + 36);
    }

    /// <summary>
    /// Returns status 5 for every DTC, without reading it.
    /// </summary>
    internal static unsafe ecu.IDtc.Status GetDtcStatus(ecu.ent.StaticDTC* dtc)
    {
        return (ecu.IDtc.Status)5;
    }

    /// <summary>
    /// Returns 0 whatever dtc is passed.
    /// </summary>
    internal static unsafe int GetDtcOccurrenceCount(ecu.ent.StaticDTC* dtc)
    {
        return 0;
    }

    /// <summary>
    /// Writes the same fixed values to year, month, day, hour, min and offset_minutes for every
    /// dtc; none of them is read from the DTC.
    /// </summary>
    internal static unsafe void GetDtcTimestamp(ecu.ent.StaticDTC* dtc, int* year, int* month, int* day, int* hour, int* min, int* sec, int* offset_minutes)
    {
        *year = 2004;
        *month = 0;
        *hour = 1;
        *min = 1;
        *day = 1;
        *offset_minutes = 0;
    }

    /// <summary>
    /// Returns the constant true; no field of dtc is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDtcPresent(ecu.ent.StaticDTC* dtc)
    {
        return true;
    }

    /// <summary>
    /// Returns the constant false; no field of dtc is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDtcCleared(ecu.ent.StaticDTC* dtc)
    {
        return false;
    }

    /// <summary>
    /// Returns null, so callers get no server from a DTC here.
    /// </summary>
    internal static unsafe ecu.IServer* GetDtcServer(ecu.ent.StaticDTC* dtc)
    {
        return null;
    }

    /// <summary>
    /// Returns the address of the embedded block at offset 100. The ECU-type accessors here return
    /// addresses inside the object at 12, 44, 72, 100 and 244.
    /// </summary>
    internal static unsafe std.ArrayBuffer* GetEcuTypeSecondaryBlock(ecu.ent.ECUType* ecuType)
    {
        return (std.ArrayBuffer*)((byte*)ecuType + 100);
    }

    internal static unsafe std.ArrayBuffer* GetEcuTypePrimaryBlock(ecu.ent.ECUType* ecuType)
    {
        return (std.ArrayBuffer*)((byte*)ecuType + 12);
    }

    /// <summary>
    /// Unlike the neighbouring accessors, this one dereferences the pointer stored at offset 8
    /// instead of returning an address inside the object.
    /// </summary>
    internal static unsafe ecu.ent.ECUFamily* GetEcuFamily(ecu.ent.ECUType* ecuType)
    {
        return *(ecu.ent.ECUFamily**)((byte*)ecuType + 8);
    }

    internal static unsafe std.MemoryBlock* GetEcuTypeNameBlock(ecu.ent.ECUType* ecuType)
    {
        return (std.MemoryBlock*)((byte*)ecuType + 44);
    }

    internal static unsafe std.MemoryBlock* GetEcuTypeLabelBlock(ecu.ent.ECUType* ecuType)
    {
        return (std.MemoryBlock*)((byte*)ecuType + 72);
    }

    /// <summary>
    /// Returns the block at offset 244, typed as std.ei.
    /// </summary>
    internal static unsafe std.ei* GetEcuTypeConfigBlock(ecu.ent.ECUType* ecuType)
    {
        return (std.ei*)((byte*)ecuType + 244);
    }
}
