/*
 * Gives raw-pointer access to a native object model in which every pointer or handle sits in a
 * 4-byte slot at a fixed byte offset. Accessors read and write fields of receivers, presenters,
 * services, packages, workspaces, and list and vector nodes. GCHandle values kept in those slots
 * link native objects to managed ones, such as model wrappers and WPF views. The allocation
 * helpers make a two-way link between a container and a small block, and the matching Release
 * helpers delete that block. Iterator helpers pair an owner word with a node pointer. Two WPF
 * routines show a workspace's window as a modal dialog and search the logical tree for a tagged
 * ContentControl.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;

internal partial class Module1
{
    internal static unsafe std.ContainerPointerA* AllocateArpContainer(std.ContainerPointerA* container, std.AllocatorTag _Parg, std.AllocatorBlockR* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
            }
            // Set only once the try body has finished, so the finally block deletes the block only
            // when leaving the try early.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, memory);
            }
        }
        *(int*)container = (int)auxContainer;
        // The returned pointer is the one passed in, so a caller can chain this with further
        // setup.
        return container;
    }

    /// <summary>
    /// Uses the same container-to-block linking as AllocateArpContainer and ignores the tag and
    /// allocator arguments the same way. Only the container and allocator types differ.
    /// </summary>
    internal static unsafe std.ContainerPointerQ* AllocateArqContainer(std.ContainerPointerQ* container, std.AllocatorTag _Parg, std.AllocatorBlockZ* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    /// <summary>
    /// Uses the same linking as AllocateArpContainer, but there is no tag argument. The first word
    /// of an AllocatorBlockY is overwritten with the new block's address, or with 0 if allocation
    /// returned null.
    /// </summary>
    internal static unsafe std.AllocatorBlockY* AllocateAryContainer(std.AllocatorBlockY* container, std.AllocatorBlockR* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    /// <summary>
    /// Uses the same two-way linking as AllocateArpContainer for an AllocatorBlockG. The allocator
    /// argument is never read.
    /// </summary>
    internal static unsafe std.AllocatorBlockG* AllocateAsgContainer(std.AllocatorBlockG* container, std.AllocatorBlockZ* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    /// <summary>
    /// The node's value starts 12 bytes into the node and is handed to ReleaseComparableKey as a
    /// key. The node memory itself is not freed here; DestroyArnNode handles that.
    /// </summary>
    internal static unsafe void DisposeArnNodePayload(std.NodeHandleN._Node* _Ptr)
    {
        std.NodePayloadV* payload = (std.NodePayloadV*)((byte*)_Ptr + 12);
        ReleaseComparableKey((std.ComparableKey*)payload);
    }

    internal static unsafe void ResetArmNodeSlot(std.NodeHandleM._Node** _Ptr)
    {
    }

    internal static unsafe void ResetArnNodeSlot(std.NodeHandleN._Node** _Ptr)
    {
    }

    /// <summary>
    /// Returns the handle unchanged. The allocator argument is not used, so the call has no effect
    /// on either object.
    /// </summary>
    internal static unsafe std.HandleN* PassThroughAsn(std.HandleN* handle, std.AllocatorBlockD* allocator)
    {
        return handle;
    }

    /// <summary>
    /// Writes the node pointer held in _Val into the slot at _Ptr. A null destination is skipped,
    /// but _Val is read without a check, so it must point to a valid slot.
    /// </summary>
    internal static unsafe void CopyAroNodeSlot(std.NodeHandleO._Node** _Ptr, std.NodeHandleO._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe void ResetAroNodeSlot(std.NodeHandleO._Node** _Ptr)
    {
    }

    /// <summary>
    /// Returns the handle as passed in and ignores the allocator.
    /// </summary>
    internal static unsafe std.HandleK* PassThroughAsk(std.HandleK* handle, std.AllocatorBlockR* allocator)
    {
        return handle;
    }

    internal static unsafe std.HandleL* PassThroughAsl(std.HandleL* handle, std.AllocatorBlockZ* allocator)
    {
        return handle;
    }

    internal static unsafe std.HandleM* PassThroughAsm(std.HandleM* handle, std.AllocatorBlockD* allocator)
    {
        return handle;
    }

    internal static unsafe void ResetAroNode(std.NodeHandleO._Node* _Ptr)
    {
    }

    internal static unsafe std.HandleJ* PassThroughAsj(std.HandleJ* handle, std.AllocatorBlockR* allocator)
    {
        return handle;
    }

    /// <summary>
    /// Same offset-12 payload as the Arn nodes, but released through DestroyArmNodePayload and
    /// treated as a NodePayloadX.
    /// </summary>
    internal static unsafe void DisposeArmNodePayload(std.NodeHandleM._Node* _Ptr)
    {
        DestroyArmNodePayload((std.NodePayloadX*)((byte*)_Ptr + 12));
    }

    /// <summary>
    /// Copies one node pointer into another slot only when the destination slot pointer is
    /// non-null.
    /// </summary>
    internal static unsafe void CopyArmNodeSlot(std.NodeHandleM._Node** _Ptr, std.NodeHandleM._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe std.HandleH* PassThroughAsh(std.HandleH* handle, std.AllocatorBlockZ* allocator)
    {
        return handle;
    }

    internal static unsafe void CopyArnNodeSlot(std.NodeHandleN._Node** _Ptr, std.NodeHandleN._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// The three EkBlock variants differ only in allocator type, and each returns the facade
    /// untouched.
    /// </summary>
    internal static unsafe std.NativeFacade* PassThroughEkBlockD(std.NativeFacade* facade, std.AllocatorBlockD* allocator)
    {
        return facade;
    }

    internal static unsafe std.NativeFacade* PassThroughEkBlockR(std.NativeFacade* facade, std.AllocatorBlockR* allocator)
    {
        return facade;
    }

    internal static unsafe std.NativeFacade* PassThroughEkBlockZ(std.NativeFacade* facade, std.AllocatorBlockZ* allocator)
    {
        return facade;
    }

    /// <summary>
    /// Always releases the key stored at offset 12. The node memory is deleted only when bit 0 of
    /// flags is set: flags 1 or 3 free the node, while flags 0 or 2 leave it allocated. The same
    /// address is returned either way, so after a freeing call the result must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroyArnNode(std.NodeHandleN._Node* node, uint flags)
    {
        std.NodePayloadV* payload = (std.NodePayloadV*)((byte*)node + 12);
        ReleaseComparableKey((std.ComparableKey*)payload);
        if ((flags & 1) != 0)
        {
            delete(node);
        }
        return node;
    }

    /// <summary>
    /// Follows the same rule as DestroyArnNode, but the payload at offset 12 is released through
    /// DestroyArmNodePayload.
    /// </summary>
    internal static unsafe void* DestroyArmNode(std.NodeHandleM._Node* node, uint flags)
    {
        DestroyArmNodePayload((std.NodePayloadX*)((byte*)node + 12));
        if ((flags & 1) != 0)
        {
            delete(node);
        }
        return node;
    }

    /// <summary>
    /// Has the same effect as DisposeArnNodePayload. It releases only the embedded key and leaves
    /// the node allocated.
    /// </summary>
    internal static unsafe void ReleaseArnNodePayload(std.NodeHandleN._Node* node)
    {
        std.NodePayloadV* payload = (std.NodePayloadV*)((byte*)node + 12);
        ReleaseComparableKey((std.ComparableKey*)payload);
    }

    internal static unsafe void ReleaseArmNodePayload(std.NodeHandleM._Node* node)
    {
        DestroyArmNodePayload((std.NodePayloadX*)((byte*)node + 12));
    }

    internal static unsafe void InitializeReceiver(ufw.Receiver* receiver)
    {
    }

    internal static unsafe void ShutdownReceiver(ufw.Receiver* receiver)
    {
    }

    /// <summary>
    /// Returns an address inside the receiver rather than a copy, so changes made through the
    /// result change the receiver's own name field at offset 8.
    /// </summary>
    internal static unsafe std.ComparableKey* GetReceiverName(ufw.Receiver* receiver)
    {
        return (std.ComparableKey*)((byte*)receiver + 8);
    }

    /// <summary>
    /// The presenter pointer is stored as a 4-byte value at offset 36 and is read back as an
    /// interface pointer. A 0 there yields null.
    /// </summary>
    internal static unsafe ufw.IPresenter* GetReceiverPresenter(ufw.Receiver* receiver)
    {
        return (ufw.IPresenter*)(*(int*)((byte*)receiver + 36));
    }

    /// <summary>
    /// Hands the receiver's embedded name field, at the same offset 8 that GetReceiverName exposes,
    /// to kfn together with the new name.
    /// </summary>
    internal static unsafe void SetReceiverName(ufw.Receiver* receiver, std.ComparableKey* name)
    {
        kfn((std.ComparableKey*)((byte*)receiver + 8), name);
    }

    /// <summary>
    /// The descriptor pointer is stored as a 4-byte value at offset 40.
    /// </summary>
    internal static unsafe std.DescriptorT* GetReceiverDescriptor(ufw.Receiver* receiver)
    {
        return (std.DescriptorT*)(*(int*)((byte*)receiver + 40));
    }

    /// <summary>
    /// Offset 4 of a presenter is the same slot GetPresenterReceiver reads, so these two form a
    /// setter and getter pair.
    /// </summary>
    internal static unsafe void SetPresenterReceiver(ufw.Presenter* presenter, ufw.IReceiver* receiver)
    {
        *(int*)((byte*)presenter + 4) = (int)receiver;
    }

    internal static unsafe ufw.IReceiver* GetPresenterReceiver(ufw.Presenter* presenter)
    {
        return (ufw.IReceiver*)(*(int*)((byte*)presenter + 4));
    }

    /// <summary>
    /// The service pointer lives in the slot right after the receiver, at offset 8.
    /// </summary>
    internal static unsafe ufw.IService* GetPresenterService(ufw.Presenter* presenter)
    {
        return (ufw.IService*)(*(int*)((byte*)presenter + 8));
    }

    /// <summary>
    /// Allocates a GCHandle that keeps the wrapper reachable, then stores the handle's value as an
    /// int in the first word of the model handle. The handle stays allocated until FreeModelHandle
    /// is called on the same slot.
    /// </summary>
    internal static unsafe ModelHandle* AllocateModelHandle(ModelHandle* modelHandle, Ixrano.Sdp.UserFramework.IModelWrapper wrapper)
    {
        int handle = ((IntPtr)GCHandle.Alloc(wrapper)).ToInt32();
        *(int*)modelHandle = handle;
        return modelHandle;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored int, frees it, and zeroes the slot so it no longer
    /// holds the released handle value. Each slot filled by AllocateModelHandle or
    /// AllocateEmptyModelHandle should pass through this exactly once.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeModelHandle(ModelHandle* modelHandle)
    {
        IntPtr value = new IntPtr(*(int*)modelHandle);
        GCHandle handle = (GCHandle)value;
        handle.Free();
        *(int*)modelHandle = 0;
    }

    /// <summary>
    /// Changes what an existing handle points to without allocating a new handle. The slot's value
    /// stays the same, so other copies of that int see the new target too.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ModelHandle* SetModelHandleTarget(ModelHandle* modelHandle, Ixrano.Sdp.UserFramework.IModelWrapper wrapper)
    {
        IntPtr value = new IntPtr(*(int*)modelHandle);
        GCHandle handle = (GCHandle)value;
        handle.Target = wrapper;
        return modelHandle;
    }

    /// <summary>
    /// A package's workspace pointer sits at offset 16. MatchesPackageWorkspace compares this same
    /// word.
    /// </summary>
    internal static unsafe ufw.IWorkspace* GetPackageWorkspace(ufw.UserServicePackage* package)
    {
        return (ufw.IWorkspace*)(*(int*)((byte*)package + 16));
    }

    /// <summary>
    /// The workspace pointer of an element is its second word. The first word holds the GCHandle
    /// that GetElementContentControl reads.
    /// </summary>
    internal static unsafe ufw.IWorkspace* GetElementWorkspace(ufw.WorkspaceElement* element)
    {
        return (ufw.IWorkspace*)(*(int*)((byte*)element + 4));
    }

    /// <summary>
    /// Both service keys are embedded in the service, the identifier at offset 4 and the name at
    /// offset 32. Addresses are returned, not copies.
    /// </summary>
    internal static unsafe std.ComparableKey* GetServiceName(ufw.Service* service)
    {
        return (std.ComparableKey*)((byte*)service + 32);
    }

    internal static unsafe std.ComparableKey* GetServiceIdentifier(ufw.Service* service)
    {
        return (std.ComparableKey*)((byte*)service + 4);
    }

    internal static unsafe std.ComparableKey* GetCreateParametersName(ufw.CreateParameters* parameters)
    {
        return (std.ComparableKey*)((byte*)parameters + 32);
    }

    /// <summary>
    /// Stores the workspace pointer as the matcher's only word, which MatchesPackageWorkspace and
    /// MatchesWorkspace later compare against.
    /// </summary>
    internal static unsafe ufw.WorkspacePtrIs* InitWorkspacePtrMatcher(ufw.WorkspacePtrIs* matcher, ufw.IWorkspace* ws)
    {
        *(int*)matcher = (int)ws;
        return matcher;
    }

    /// <summary>
    /// Returns true only when the package's workspace slot at offset 16 holds the exact pointer
    /// stored by InitWorkspacePtrMatcher. This is a pointer comparison, not a name comparison. For
    /// example, matcher word 0x1000 and package slot 0x1000 give true.
    /// </summary>
    internal static unsafe bool MatchesPackageWorkspace(ufw.WorkspacePtrIs* matcher, ufw.UserServicePackage* package)
    {
        return *(int*)((byte*)package + 16) == *(int*)matcher;
    }

    /// <summary>
    /// The matcher's storage starts with a ComparableKey, so it is passed to kfd along with the
    /// name. ReleaseWorkspaceName must later release that key.
    /// </summary>
    internal static unsafe ufw.WorkspaceNameIs* InitWorkspaceNameMatcher(ufw.WorkspaceNameIs* matcher, std.ComparableKey* name)
    {
        kfd((std.ComparableKey*)matcher, name);
        return matcher;
    }

    /// <summary>
    /// Saves the owning service pointer as the first word of the release object.
    /// </summary>
    internal static unsafe ufw.ReleaseService* InitReleaseService(ufw.ReleaseService* release, ufw.IService* owner)
    {
        *(int*)release = (int)owner;
        return release;
    }

    /// <summary>
    /// Reads the pointer at offset 184, the furthest service field accessed in this class.
    /// </summary>
    internal static unsafe ufw.IBCUserService* GetServiceBcUser(ufw.Service* service)
    {
        return (ufw.IBCUserService*)(*(int*)((byte*)service + 184));
    }

    /// <summary>
    /// Releases the key that InitWorkspaceNameMatcher or AssignWorkspaceNameMatcher set up in the
    /// matcher's first bytes.
    /// </summary>
    internal static unsafe void ReleaseWorkspaceName(ufw.WorkspaceNameIs* matcher)
    {
        ReleaseComparableKey((std.ComparableKey*)matcher);
    }

    internal static unsafe ufw.WorkspaceNameIs* AssignWorkspaceNameMatcher(ufw.WorkspaceNameIs* matcher, ufw.WorkspaceNameIs* other)
    {
        kfd((std.ComparableKey*)matcher, (std.ComparableKey*)other);
        return matcher;
    }

    /// <summary>
    /// A service's presenter, receiver and model handle are three consecutive 4-byte slots at
    /// offsets 88, 92 and 96.
    /// </summary>
    internal static unsafe ufw.IPresenter* GetServicePresenter(ufw.Service* service)
    {
        return (ufw.IPresenter*)(*(int*)((byte*)service + 88));
    }

    internal static unsafe ufw.IReceiver* GetServiceReceiver(ufw.Service* service)
    {
        return (ufw.IReceiver*)(*(int*)((byte*)service + 92));
    }

    /// <summary>
    /// Offset 96 holds a GCHandle value like the one AllocateModelHandle writes. Its target is cast
    /// to the wrapper interface, and an empty handle yields null.
    /// </summary>
    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper GetServiceModel(ufw.Service* service)
    {
        IntPtr value = new IntPtr(*(int*)((byte*)service + 96));
        GCHandle handle = (GCHandle)value;
        return (Ixrano.Sdp.UserFramework.IModelWrapper)handle.Target;
    }

    /// <summary>
    /// Allocates a handle whose target is null, so the slot holds a valid handle that
    /// SetModelHandleTarget or CopyModelHandleTarget can fill later. FreeModelHandle must still
    /// release it.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ModelHandle* AllocateEmptyModelHandle(ModelHandle* modelHandle)
    {
        int handle = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
        *(int*)modelHandle = handle;
        return modelHandle;
    }

    /// <summary>
    /// Both slots keep their own GCHandle. Only the target object is shared, so after this call the
    /// two handles point to the same wrapper and freeing one does not affect the other.
    /// </summary>
    internal static unsafe ModelHandle* CopyModelHandleTarget(ModelHandle* modelHandle, ModelHandle* source)
    {
        IntPtr sourceValue = new IntPtr(*(int*)source);
        GCHandle sourceHandle = (GCHandle)sourceValue;
        Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper = (Ixrano.Sdp.UserFramework.IModelWrapper)sourceHandle.Target;
        IntPtr targetValue = new IntPtr(*(int*)modelHandle);
        GCHandle targetHandle = (GCHandle)targetValue;
        targetHandle.Target = modelWrapper;
        return modelHandle;
    }

    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper GetModelHandleTarget(ModelHandle* modelHandle)
    {
        IntPtr value = new IntPtr(*(int*)modelHandle);
        GCHandle handle = (GCHandle)value;
        return (Ixrano.Sdp.UserFramework.IModelWrapper)handle.Target;
    }

    /// <summary>
    /// Has the same effect as GetModelHandleTarget: it reads the slot's handle and returns its
    /// target, or null for an empty handle.
    /// </summary>
    internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper ReadModelHandleTarget(ModelHandle* modelHandle)
    {
        IntPtr value = new IntPtr(*(int*)modelHandle);
        GCHandle handle = (GCHandle)value;
        return (Ixrano.Sdp.UserFramework.IModelWrapper)handle.Target;
    }

    /// <summary>
    /// Fills a list iterator with the word at offset 20 of the list as its node pointer, then
    /// copies the list's first word as the iterator's owner. Words 0 and 4 of the iterator
    /// therefore hold owner and node.
    /// </summary>
    internal static unsafe std.ListContainer.ListIteratorA* CopyListIterator(std.ListContainer* list, std.ListContainer.ListIteratorA* iterator)
    {
        *(int*)((byte*)iterator + 4) = *(int*)((byte*)list + 20);
        *(int*)iterator = *(int*)list;
        return iterator;
    }

    /// <summary>
    /// The element count is the int at offset 24, reinterpreted as unsigned.
    /// </summary>
    internal static unsafe uint GetListCount(std.ListContainer* list)
    {
        return (uint)(*(int*)((byte*)list + 24));
    }

    /// <summary>
    /// Calls _invalid_parameter_noinfo when this iterator has no owner or its owner word differs
    /// from the right iterator's. It then returns true when the two node pointers at offset 4
    /// differ, so the result means "not equal". For example, same owner with nodes 0x20 and 0x30
    /// gives true.
    /// </summary>
    internal static unsafe bool CompareListIterators(std.ListContainer.ListIteratorB* iterator, std.ListContainer.ListIteratorB* _Right)
    {
        uint owner = (uint)(*(int*)iterator);
        int hasOwner = 0;
        if (owner != 0)
        {
            hasOwner = 1;
        }
        if ((byte)hasOwner == 0 || (byte)(((int)owner == *(int*)_Right) ? 1u : 0u) == 0)
        {
            _invalid_parameter_noinfo();
        }
        return (byte)((*(int*)((byte*)iterator + 4) != *(int*)((byte*)_Right + 4)) ? 1u : 0u) != 0;
    }

    /// <summary>
    /// Deletes the block whose address is in the handle's first word, which is the block
    /// AllocateAulContainer linked in. The word itself is left unchanged.
    /// </summary>
    internal static unsafe void ReleaseAulHandle(std.ContainerHandleL* handle)
    {
        delete((void*)(*(int*)handle));
    }

    internal static unsafe void ReleaseAurHandle(std.ContainerHandleR* handle)
    {
        delete((void*)(*(int*)handle));
    }

    internal static unsafe void ReleaseAusHandle(std.ContainerHandleS* handle)
    {
        delete((void*)(*(int*)handle));
    }

    internal static unsafe void ReleaseAutHandle(std.ContainerHandleT* handle)
    {
        delete((void*)(*(int*)handle));
    }

    internal static unsafe void ReleaseAuuHandle(std.NodeContainerAuu* handle)
    {
        delete((void*)(*(int*)handle));
    }

    internal static unsafe void ReleaseVoHandle(std.NodeContainerVo* handle)
    {
        delete((void*)(*(int*)handle));
    }

    /// <summary>
    /// An Auu node has three consecutive 4-byte slots. The node's own address is the first link
    /// slot, the next link is at offset 4, and the service pointer is at offset 8, as
    /// GetAuuNodeServiceSlot shows.
    /// </summary>
    internal static unsafe std.NodeContainerAuu._Node** GetAuuNodeSlot(std.NodeContainerAuu._Node* _Pnode)
    {
        return (std.NodeContainerAuu._Node**)(void*)_Pnode;
    }

    internal static unsafe std.NodeContainerAuu._Node** GetAuuNodeLinkSlot(std.NodeContainerAuu._Node* _Pnode)
    {
        return (std.NodeContainerAuu._Node**)((byte*)_Pnode + 4);
    }

    /// <summary>
    /// Applies the AllocateArpContainer linking to a ContainerHandleL. ReleaseAulHandle deletes the
    /// block it creates.
    /// </summary>
    internal static unsafe std.ContainerHandleL* AllocateAulContainer(std.ContainerHandleL* container, std.AllocatorAug* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    internal static unsafe void ReleaseAuvHandle(std.ContainerHandleV* handle)
    {
        delete((void*)(*(int*)handle));
    }

    internal static unsafe std.AllocatorAug* GetAugIdentity(std.AllocatorAug* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Leaves the allocator as it is and returns it. The other allocator is not read.
    /// </summary>
    internal static unsafe std.AllocatorAug* AssignAugValue(std.AllocatorAug* allocator, std.AllocatorAug* other)
    {
        return allocator;
    }

    /// <summary>
    /// Deletes the node without reading the handle or the count, so one call always frees exactly
    /// one node.
    /// </summary>
    internal static unsafe void DestroyAuwNode(std.ContainerHandleW* handle, std.NodeContainerAuu._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static unsafe void ResetAuwNode(std.ContainerHandleW* handle, std.NodeContainerAuu._Node* _Ptr)
    {
    }

    /// <summary>
    /// Vo nodes keep the next-link pointer at offset 4, and their value sits at offset 8, as
    /// GetAudPackageSlot and GetAucPackageSlot show.
    /// </summary>
    internal static unsafe std.NodeContainerVo._Node** GetVoNodeLinkSlot(std.NodeContainerVo._Node* _Pnode)
    {
        return (std.NodeContainerVo._Node**)((byte*)_Pnode + 4);
    }

    /// <summary>
    /// Links a ContainerHandleR to a new block as AllocateArpContainer does. ReleaseAurHandle
    /// deletes that block.
    /// </summary>
    internal static unsafe std.ContainerHandleR* AllocateAurContainer(std.ContainerHandleR* container, std.AllocatorAum* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    internal static unsafe void ReleaseAuxHandle(std.ContainerHandleX* handle)
    {
        delete((void*)(*(int*)handle));
    }

    internal static unsafe std.AllocatorAum* GetAumIdentity(std.AllocatorAum* allocator)
    {
        return allocator;
    }

    internal static unsafe std.AllocatorAum* AssignAumValue(std.AllocatorAum* allocator, std.AllocatorAum* other)
    {
        return allocator;
    }

    /// <summary>
    /// Frees one Vo node. The handle and count arguments have no effect.
    /// </summary>
    internal static unsafe void DestroyAuyNode(std.ContainerHandleY* handle, std.NodeContainerVo._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static unsafe void ResetAuyNode(std.ContainerHandleY* handle, std.NodeContainerVo._Node* _Ptr)
    {
    }

    /// <summary>
    /// The head node of the vector is the pointer stored in the handle's second word.
    /// </summary>
    internal static unsafe std.NodeContainerVo._Node* GetVlmHeadNode(std.VectorContainer.VectorHeadHandle* head)
    {
        return (std.NodeContainerVo._Node*)(*(int*)((byte*)head + 4));
    }

    /// <summary>
    /// Clears the owner word first, then stores the node pointer. _invalid_parameter_noinfo is
    /// called for a null list before the list's first word is copied as owner. For a non-null list,
    /// owner and node end up in words 0 and 4.
    /// </summary>
    internal static unsafe std.ListContainer.ListIteratorA* InitListIteratorA(std.ListContainer.ListIteratorA* iterator, std.NodeContainerAuu._Node* _Pnode, std.ListContainer* _Plist)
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
    /// Performs the same owner check as CompareListIterators but returns true when the node
    /// pointers are equal. The two methods therefore give opposite answers for the same valid pair.
    /// </summary>
    internal static unsafe bool CompareListIteratorsSimple(std.ListContainer.ListIteratorB* iterator, std.ListContainer.ListIteratorB* _Right)
    {
        uint owner = (uint)(*(int*)iterator);
        int hasOwner = 0;
        if (owner != 0)
        {
            hasOwner = 1;
        }
        if ((byte)hasOwner == 0 || (byte)(((int)owner == *(int*)_Right) ? 1u : 0u) == 0)
        {
            _invalid_parameter_noinfo();
        }
        return (byte)((*(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4)) ? 1u : 0u) != 0;
    }

    /// <summary>
    /// Returns the node pointer held in the iterator's second word, without any owner check.
    /// </summary>
    internal static unsafe std.NodeContainerAuu._Node* GetListIteratorNode(std.ListContainer.ListIteratorB* iterator)
    {
        return (std.NodeContainerAuu._Node*)(*(int*)((byte*)iterator + 4));
    }

    /// <summary>
    /// Links a ContainerHandleS to a new 4-byte block in the same way as AllocateArpContainer.
    /// </summary>
    internal static unsafe std.ContainerHandleS* AllocateAusContainer(std.ContainerHandleS* container, std.AllocatorAug* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    /// <summary>
    /// Copies a node pointer into a slot if that slot's pointer is non-null. The handle argument is
    /// not used.
    /// </summary>
    internal static unsafe void CopyAuzNodeSlot(std.ContainerHandleZ* handle, std.NodeContainerAuu._Node** _Ptr, std.NodeContainerAuu._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe void ResetAuzNodeSlot(std.ContainerHandleZ* handle, std.NodeContainerAuu._Node** _Ptr)
    {
    }

    /// <summary>
    /// Creates the same two-way link as AllocateArpContainer for a ContainerHandleT, which
    /// ReleaseAutHandle later undoes.
    /// </summary>
    internal static unsafe std.ContainerHandleT* AllocateAutContainer(std.ContainerHandleT* container, std.AllocatorAum* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    internal static unsafe void CopyAvaNodeSlot(std.ContainerHandleVa* handle, std.NodeContainerVo._Node** _Ptr, std.NodeContainerVo._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe void ResetAvaNodeSlot(std.ContainerHandleVa* handle, std.NodeContainerVo._Node** _Ptr)
    {
    }

    /// <summary>
    /// Follows the same order as InitListIteratorA: owner is cleared, the node is stored, the list
    /// is checked for null, and then owner is copied from the list.
    /// </summary>
    internal static unsafe std.ListContainer.ListIteratorB* InitListIteratorB(std.ListContainer.ListIteratorB* iterator, std.NodeContainerAuu._Node* _Pnode, std.ListContainer* _Plist)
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
    /// Resets the handle's first word to 0 and returns the same handle. ResetAvcValue does the same
    /// for its type.
    /// </summary>
    internal static unsafe std.ContainerHandleVb* ResetAvbValue(std.ContainerHandleVb* handle)
    {
        *(int*)handle = 0;
        return handle;
    }

    internal static unsafe std.ContainerHandleVc* ResetAvcValue(std.ContainerHandleVc* handle)
    {
        *(int*)handle = 0;
        return handle;
    }

    /// <summary>
    /// Gives the address of the service pointer stored in the node's third word, at offset 8.
    /// </summary>
    internal static unsafe ufw.IService** GetAuuNodeServiceSlot(std.NodeContainerAuu._Node* _Pnode)
    {
        return (ufw.IService**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Returns the fixed value 2^30 − 1, whatever the list contains. GetVlMaxSize, GetAugMaxSize
    /// and GetAumMaxSize return the same constant.
    /// </summary>
    internal static unsafe uint GetListMaxSize(std.ListContainer* list)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Links a NodeContainerAuu to a new block as AllocateArpContainer does. ReleaseAuuHandle
    /// deletes it.
    /// </summary>
    internal static unsafe std.NodeContainerAuu* AllocateAuuContainer(std.NodeContainerAuu* container, std.AllocatorAug* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    /// <summary>
    /// Copies a service pointer into the destination slot when that slot's pointer is non-null. The
    /// allocator argument has no effect.
    /// </summary>
    internal static unsafe void CopyServiceSlot(std.AllocatorAug* allocator, ufw.IService** _Ptr, ufw.IService** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe uint GetVlMaxSize(std.VectorContainer* vector)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Links a NodeContainerVo to a new block in the AllocateArpContainer way. ReleaseVoHandle is
    /// its counterpart.
    /// </summary>
    internal static unsafe std.NodeContainerVo* AllocateVoContainer(std.NodeContainerVo* container, std.AllocatorAum* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    /// <summary>
    /// Copies a package pointer if the destination slot exists. The allocator argument is unused.
    /// </summary>
    internal static unsafe void CopyPackageSlot(std.AllocatorAum* allocator, ufw.UserServicePackage** _Ptr, ufw.UserServicePackage** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// Links a ContainerHandleV to a new 4-byte block, and ReleaseAuvHandle deletes it.
    /// </summary>
    internal static unsafe std.ContainerHandleV* AllocateAuvContainer(std.ContainerHandleV* container, std.AllocatorAug* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    internal static unsafe uint GetAugMaxSize(std.AllocatorAug* allocator)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Links a ContainerHandleX in the same way. ReleaseAuxHandle frees the block.
    /// </summary>
    internal static unsafe std.ContainerHandleX* AllocateAuxContainer(std.ContainerHandleX* container, std.AllocatorAum* _Al)
    {
        void* memory = @new(4u);
        std._Aux_cont* auxContainer = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                *(int*)memory = (int)container;
                auxContainer = (std._Aux_cont*)memory;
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
        *(int*)container = (int)auxContainer;
        return container;
    }

    internal static unsafe uint GetAumMaxSize(std.AllocatorAum* allocator)
    {
        return 1073741823u;
    }

    /// <summary>
    /// The wrapper's single word is the list pointer. InitIteratorWrapperAlt stores it the same
    /// way.
    /// </summary>
    internal static unsafe std.IteratorWrapper* InitIteratorWrapper(std.IteratorWrapper* wrapper, std.ListContainer* _Cont)
    {
        *(int*)wrapper = (int)_Cont;
        return wrapper;
    }

    internal static unsafe void ResetAuuNode(std.NodeContainerAuu._Node* _Ptr)
    {
    }

    internal static unsafe void ResetVoNode(std.NodeContainerVo._Node* _Ptr)
    {
    }

    internal static unsafe std.ContainerHandleZ* PassThroughAuz(std.ContainerHandleZ* handle, std.AllocatorAug* allocator)
    {
        return handle;
    }

    /// <summary>
    /// Writes one Auu node pointer into another slot and does nothing for a null destination.
    /// </summary>
    internal static unsafe void CopyAuuNodeSlot(std.NodeContainerAuu._Node** _Ptr, std.NodeContainerAuu._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe void ResetAuuNodeSlot(std.NodeContainerAuu._Node** _Ptr)
    {
    }

    internal static unsafe std.ContainerHandleVa* PassThroughAva(std.ContainerHandleVa* handle, std.AllocatorAum* allocator)
    {
        return handle;
    }

    internal static unsafe void CopyVoNodeSlot(std.NodeContainerVo._Node** _Ptr, std.NodeContainerVo._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe void ResetVoNodeSlot(std.NodeContainerVo._Node** _Ptr)
    {
    }

    internal static unsafe std.ContainerHandleW* PassThroughAuw(std.ContainerHandleW* handle, std.AllocatorAug* allocator)
    {
        return handle;
    }

    /// <summary>
    /// Works like CopyServiceSlot but has no allocator parameter.
    /// </summary>
    internal static unsafe void CopyServiceSlotPlain(ufw.IService** _Ptr, ufw.IService** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe std.ContainerHandleY* PassThroughAuy(std.ContainerHandleY* handle, std.AllocatorAum* allocator)
    {
        return handle;
    }

    internal static unsafe void CopyPackageSlotPlain(ufw.UserServicePackage** _Ptr, ufw.UserServicePackage** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe std.NativeFacade* PassThroughEkAug(std.NativeFacade* facade, std.AllocatorAug* allocator)
    {
        return facade;
    }

    internal static unsafe std.NativeFacade* PassThroughEkAum(std.NativeFacade* facade, std.AllocatorAum* allocator)
    {
        return facade;
    }

    internal static unsafe std.IteratorWrapper* InitIteratorWrapperAlt(std.IteratorWrapper* wrapper, std.ListContainer* _Cont)
    {
        *(int*)wrapper = (int)_Cont;
        return wrapper;
    }

    /// <summary>
    /// Takes the node pointer in the iterator's second word and adds 8 to reach that node's service
    /// slot. This matches GetAuuNodeServiceSlot.
    /// </summary>
    internal static unsafe ufw.IService** GetAubServiceSlot(std.ListContainer.ListIteratorD* iterator)
    {
        return (ufw.IService**)(*(int*)((byte*)iterator + 4) + 8);
    }

    /// <summary>
    /// Compares only the node words at offset 4. Unlike CompareListIterators, the owner words are
    /// not checked, so iterators from different lists are never reported as invalid.
    /// </summary>
    internal static unsafe bool NotEqualsAtzIterator(std.ListContainer.ListIteratorC* iterator, std.ListContainer.ListIteratorC* _Right)
    {
        return (byte)((*(int*)((byte*)iterator + 4) != *(int*)((byte*)_Right + 4)) ? 1u : 0u) != 0;
    }

    internal static unsafe ufw.IService** GetAtzServiceSlot(std.ListContainer.ListIteratorC* iterator)
    {
        return (ufw.IService**)(*(int*)((byte*)iterator + 4) + 8);
    }

    /// <summary>
    /// The equality form of the offset-4 node comparison, also without an owner check.
    /// </summary>
    internal static unsafe bool EqualsAtzIterator(std.ListContainer.ListIteratorC* iterator, std.ListContainer.ListIteratorC* _Right)
    {
        return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
    }

    internal static unsafe std.forward_iterator_tag* PassThroughForwardTag(std.forward_iterator_tag* tag, std.ListContainer.ListIteratorA* iterator, std.IteratorWrapper* wrapper)
    {
        return tag;
    }

    /// <summary>
    /// Always returns the default tag value, whatever the arguments are.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag DefaultIteratorTag(std.ListContainer.ListIteratorA* iterator, std.IteratorWrapper* wrapper)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std.IteratorWrapper* PassThroughIteratorWrapper(std.IteratorWrapper* wrapper)
    {
        return wrapper;
    }

    internal static unsafe std.IteratorWrapper* PassThroughIteratorWrapperAlt(std.IteratorWrapper* wrapper)
    {
        return wrapper;
    }

    /// <summary>
    /// Adds 8 to the node pointer held at offset 4 of the iterator, reaching the package pointer
    /// stored in the third word of a Vo node.
    /// </summary>
    internal static unsafe ufw.UserServicePackage** GetAudPackageSlot(std.VectorContainer.VectorIteratorD* iterator)
    {
        return (ufw.UserServicePackage**)(*(int*)((byte*)iterator + 4) + 8);
    }

    /// <summary>
    /// Returns true when the two vector iterators hold different node pointers. Owners are ignored.
    /// </summary>
    internal static unsafe bool NotEqualsAucIterator(std.VectorContainer.VectorIteratorC* iterator, std.VectorContainer.VectorIteratorC* _Right)
    {
        return (byte)((*(int*)((byte*)iterator + 4) != *(int*)((byte*)_Right + 4)) ? 1u : 0u) != 0;
    }

    internal static unsafe ufw.UserServicePackage** GetAucPackageSlot(std.VectorContainer.VectorIteratorC* iterator)
    {
        return (ufw.UserServicePackage**)(*(int*)((byte*)iterator + 4) + 8);
    }

    /// <summary>
    /// Returns true only for identical node pointers, with no owner check.
    /// </summary>
    internal static unsafe bool EqualsAucIterator(std.VectorContainer.VectorIteratorC* iterator, std.VectorContainer.VectorIteratorC* _Right)
    {
        return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
    }

    /// <summary>
    /// Stores the node and then copies the list's first word as owner. There is no null check on
    /// the list, unlike InitListIteratorA and InitListIteratorB. InitVectorIteratorD,
    /// InitListIteratorC and InitVectorIteratorC use the same two steps.
    /// </summary>
    internal static unsafe std.ListContainer.ListIteratorD* InitListIteratorD(std.ListContainer.ListIteratorD* iterator, std.NodeContainerAuu._Node* _Pnode, std.ListContainer* _Plist)
    {
        *(int*)((byte*)iterator + 4) = (int)_Pnode;
        *(int*)iterator = *(int*)_Plist;
        return iterator;
    }

    internal static unsafe std.VectorContainer.VectorIteratorD* InitVectorIteratorD(std.VectorContainer.VectorIteratorD* iterator, std.NodeContainerVo._Node* _Pnode, std.VectorContainer* _Plist)
    {
        *(int*)((byte*)iterator + 4) = (int)_Pnode;
        *(int*)iterator = *(int*)_Plist;
        return iterator;
    }

    internal static unsafe std.ListContainer.ListIteratorC* InitListIteratorC(std.ListContainer.ListIteratorC* iterator, std.NodeContainerAuu._Node* _Pnode, std.ListContainer* _Plist)
    {
        *(int*)((byte*)iterator + 4) = (int)_Pnode;
        *(int*)iterator = *(int*)_Plist;
        return iterator;
    }

    internal static unsafe std.VectorContainer.VectorIteratorC* InitVectorIteratorC(std.VectorContainer.VectorIteratorC* iterator, std.NodeContainerVo._Node* _Pnode, std.VectorContainer* _Plist)
    {
        *(int*)((byte*)iterator + 4) = (int)_Pnode;
        *(int*)iterator = *(int*)_Plist;
        return iterator;
    }

    /// <summary>
    /// Passes the exception to kkl as its base exception type.
    /// </summary>
    internal static unsafe void ReleaseImplementException(ufw.ImplementInSubModelClassException* exception)
    {
        kkl((eh.BaseException*)exception);
    }

    /// <summary>
    /// The host workspace pointer is at offset 92, which ClearWorkspaceHost sets back to 0.
    /// </summary>
    internal static unsafe ufw.IWorkspace* GetWorkspaceHost(ufw.Workspace* workspace)
    {
        return (ufw.IWorkspace*)(*(int*)((byte*)workspace + 92));
    }

    /// <summary>
    /// Offset 88 holds a GCHandle whose target is the workspace's view element. The explicit cast
    /// fails with an exception if the target is some other type.
    /// </summary>
    internal static unsafe System.Windows.FrameworkElement GetWorkspaceView(ufw.Workspace* workspace)
    {
        IntPtr value = new IntPtr(*(int*)((byte*)workspace + 88));
        GCHandle handle = (GCHandle)value;
        return (System.Windows.FrameworkElement)handle.Target;
    }

    internal static unsafe void ClearWorkspaceHost(ufw.Workspace* workspace)
    {
        *(int*)((byte*)workspace + 92) = 0;
    }

    /// <summary>
    /// Builds a new managed string from the character pointer that ComparableKeyCString returns,
    /// reading up to its terminating null.
    /// </summary>
    internal static unsafe string ToManagedString(std.ComparableKey* text)
    {
        return new string(ComparableKeyCString(text));
    }

    /// <summary>
    /// The element's first word is a GCHandle to the WPF ContentControl. Its second word is the
    /// workspace read by GetElementContentControl's sibling, GetElementWorkspace.
    /// </summary>
    internal static unsafe System.Windows.Controls.ContentControl GetElementContentControl(ufw.WorkspaceElement* element)
    {
        IntPtr value = new IntPtr(*(int*)element);
        GCHandle handle = (GCHandle)value;
        return (System.Windows.Controls.ContentControl)handle.Target;
    }

    /// <summary>
    /// Unlike MatchesPackageWorkspace, this compares the workspace's own address with the stored
    /// pointer, not one of its fields.
    /// </summary>
    internal static unsafe bool MatchesWorkspace(ufw.WorkspacePtrIs* matcher, ufw.Workspace* ws)
    {
        return (int)ws == *(int*)matcher;
    }

    internal static unsafe ufw.DetachChildWorkspaceFrom* InitDetachChildWorkspace(ufw.DetachChildWorkspaceFrom* detach, ufw.Workspace* thisWS)
    {
        *(int*)detach = (int)thisWS;
        return detach;
    }

    /// <summary>
    /// A workspace embeds two keys: the name at offset 32 and the secondary name at offset 60.
    /// </summary>
    internal static unsafe std.ComparableKey* GetWorkspaceSecondaryName(ufw.Workspace* workspace)
    {
        return (std.ComparableKey*)((byte*)workspace + 60);
    }

    internal static unsafe std.ComparableKey* GetWorkspaceName(ufw.Workspace* workspace)
    {
        return (std.ComparableKey*)((byte*)workspace + 32);
    }

    /// <summary>
    /// Uses the same view handle at offset 88 as GetWorkspaceView, but casts with "as". When the
    /// view is not a Window, no dialog is shown and the result is false.
    /// </summary>
    internal static unsafe bool ShowWorkspaceDialog(ufw.Workspace* workspace)
    {
        IntPtr value = new IntPtr(*(int*)((byte*)workspace + 88));
        GCHandle handle = (GCHandle)value;
        Window window = handle.Target as Window;
        if (window != null)
        {
            // An owner that is already set is kept. Otherwise the dialog is owned by a visible
            // main window, or it is made topmost when the main window is hidden.
            if (window.Owner == null)
            {
                Application current = Application.Current;
                if (current.MainWindow.IsVisible)
                {
                    window.Owner = current.MainWindow;
                }
                else
                {
                    window.Topmost = true;
                }
            }
            // ShowDialog blocks until the window closes. The result then comes from DialogResult.
            window.ShowDialog();
            bool? dialogResult = window.DialogResult;
            // A DialogResult that is still null, for example when the window is closed without
            // setting it, is reported as false.
            if (dialogResult.HasValue)
            {
                bool? dialogResult2 = window.DialogResult;
                return dialogResult2.Value;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Runs a depth-first search of the WPF logical tree starting at current and returns the first
    /// ContentControl whose string content is tagged for the given name. The search checks the node
    /// itself before any child. Null is returned when nothing matches. The workspace argument is
    /// only passed along to recursive calls.
    /// </summary>
    internal static unsafe System.Windows.Controls.ContentControl FindContentControlByName(ufw.Workspace* workspace, std.ComparableKey* name, object current)
    {
        bool expected = true;
        System.Windows.Controls.ContentControl control = current as System.Windows.Controls.ContentControl;
        if (control != null && control.Content != null)
        {
            string text = control.Content as string;
            // Only string content containing "BC=" is parsed. Controls with other content are
            // still searched through their children below.
            if (text != null && text.Contains("BC=") == expected)
            {
                char[] separator = new char[2] { ';', '=' };
                // Splitting on both ';' and '=' with empty entries removed turns
                // "BC=Alpha;Name=Beta" into four parts: BC, Alpha, Name, Beta. Parts[3], "Beta",
                // is then the name that gets compared.
                string[] parts = text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                // Any other number of parts means the content does not have the expected two-pair
                // form, so no match is tried.
                if (4 == parts.Length)
                {
                    string controlName = parts[3];
                    string wantedName = new string(ComparableKeyCString(name));
                    // Uses an exact, case-sensitive comparison of the fourth part with the wanted
                    // key's text.
                    if (controlName == wantedName)
                    {
                        return control;
                    }
                }
            }
        }
        // Any DependencyObject is searched through its logical children, whether or not it is a
        // ContentControl. Strings and other plain objects end the branch.
        DependencyObject dependencyObject = current as System.Windows.DependencyObject;
        if (dependencyObject != null)
        {
            IEnumerator enumerator = LogicalTreeHelper.GetChildren(dependencyObject).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    object child = enumerator.Current;
                    System.Windows.Controls.ContentControl found = FindContentControlByName(workspace, name, child);
                    // The first match found in child order ends the whole search, so a sibling
                    // later in the tree is never examined.
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            finally
            {
                // The non-generic enumerator is disposed only if it implements IDisposable. This
                // runs whether the loop ends by a match, by running out of children, or by an
                // exception.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        return null;
    }
}
