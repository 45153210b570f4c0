/*
 * Gives managed code typed access to fields of native ECU, DTC, server, request, I/O and container
 * objects by adding fixed byte offsets to a raw pointer, plus helpers that tear down or wire up
 * native containers. Field getters return an address inside the object rather than a copy, and
 * setters overwrite in place, so every call depends on the object layout matching these offsets
 * exactly. ECU accessors that concern the ECU type first read the ECUType pointer stored at offset
 * 4 and forward it to type-level helpers. Server methods rebuild a GCHandle from a 32-bit integer,
 * at offset 8 of a ServerBase or offset 0 of an EnterpriseServerRoot, and call into the managed
 * Enterprise server it targets; FreeGcHandle frees such a handle and zeroes its slot. Tree and
 * vector helpers destroy stored strings before freeing the memory that held them.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using EnterpriseServer = Ixrano.Sdp.EcuWrapper.Enterprise.Server;

internal partial class Module1
{

	/// <summary>
	/// ECUType has two wide-string fields 28 bytes apart, at 128 and 156; both getters return
	/// addresses inside the type object, so the ECUType must outlive any use of the returned
	/// pointer.
	/// </summary>
	internal static unsafe std.ArrayBuffer* GetFieldAt128(ecu.ent.ECUType* self)
	{
		return (std.ArrayBuffer*)((byte*)self + 128);
	}

	internal static unsafe std.ArrayBuffer* GetFieldAt156(ecu.ent.ECUType* self)
	{
		return (std.ArrayBuffer*)((byte*)self + 156);
	}

	/// <summary>
	/// The product identity is embedded at offset 240 of the ECUType, so this is an address into
	/// the type object, not a separate allocation.
	/// </summary>
	internal static unsafe ecu.ent.ECUType.ProductIdentity* GetProductIdentity(ecu.ent.ECUType* self)
	{
		return (ecu.ent.ECUType.ProductIdentity*)((byte*)self + 240);
	}

	/// <summary>
	/// Passes the field at 464 and complNo to AssignString. The ECU's string fields sit 28 bytes
	/// apart (ComplNo 464, Name 492, VIN 520, CompId 548), and the setters use AssignString for the
	/// MemoryBlock fields and AssignWideString for the ArrayBuffer one.
	/// </summary>
	internal static unsafe void SetComplNo(ecu.ent.ECU* self, std.MemoryBlock* complNo)
	{
		AssignString((std.MemoryBlock*)((byte*)self + 464), complNo);
	}

	/// <summary>
	/// Returns the address of the field embedded in the ECU, not a copy, so writes through it
	/// change the ECU. The setters pass this same field to AssignString or AssignWideString.
	/// </summary>
	internal static unsafe std.MemoryBlock* GetComplNo(ecu.ent.ECU* self)
	{
		return (std.MemoryBlock*)((byte*)self + 464);
	}

	/// <summary>
	/// Name is the only ECU string field here handled as an ArrayBuffer, hence AssignWideString;
	/// GetName returns the same offset 492.
	/// </summary>
	internal static unsafe void SetName(ecu.ent.ECU* self, std.ArrayBuffer* Name)
	{
		AssignWideString((std.ArrayBuffer*)((byte*)self + 492), Name);
	}

	internal static unsafe std.ArrayBuffer* GetName(ecu.ent.ECU* self)
	{
		return (std.ArrayBuffer*)((byte*)self + 492);
	}

	internal static unsafe void SetVin(ecu.ent.ECU* self, std.MemoryBlock* VIN)
	{
		AssignString((std.MemoryBlock*)((byte*)self + 520), VIN);
	}

	internal static unsafe std.MemoryBlock* GetVin(ecu.ent.ECU* self)
	{
		return (std.MemoryBlock*)((byte*)self + 520);
	}

	/// <summary>
	/// The ECU keeps a pointer to its ECUType at offset 4; this and the following type-level
	/// getters dereference it and hand the ECUType to a helper, so they require that pointer to be
	/// set and still valid.
	/// </summary>
	internal static unsafe std.ArrayBuffer* GetEcuTypeName(ecu.ent.ECU* self)
	{
		return GetEcuTypeSecondaryBlock(*(ecu.ent.ECUType**)((byte*)self + 4));
	}

	/// <summary>
	/// The helper's result is cast to IECUFamily*; in unsafe code this cast only reinterprets the
	/// address.
	/// </summary>
	internal static unsafe ecu.IECUFamily* GetEcuFamily(ecu.ent.ECU* self)
	{
		return (ecu.IECUFamily*)GetEcuFamily(*(ecu.ent.ECUType**)((byte*)self + 4));
	}

	internal static unsafe std.ArrayBuffer* GetEcuTypeDisplayName(ecu.ent.ECU* self)
	{
		return inm(*(ecu.ent.ECUType**)((byte*)self + 4));
	}

	internal static unsafe std.MemoryBlock* GetEcuTypeId(ecu.ent.ECU* self)
	{
		return ino(*(ecu.ent.ECUType**)((byte*)self + 4));
	}

	internal static unsafe void SetCompId(ecu.ent.ECU* self, std.MemoryBlock* compId)
	{
		AssignString((std.MemoryBlock*)((byte*)self + 548), compId);
	}

	internal static unsafe std.MemoryBlock* GetCompId(ecu.ent.ECU* self)
	{
		return (std.MemoryBlock*)((byte*)self + 548);
	}

	/// <summary>
	/// Returns the raw ECUType pointer at offset 4 that the other type-level getters follow.
	/// </summary>
	internal static unsafe ecu.ent.ECUType* GetEcuTypePointer(ecu.ent.ECU* self)
	{
		return *(ecu.ent.ECUType**)((byte*)self + 4);
	}

	internal static unsafe std.MemoryBlock* GetEcuTypeIdentifier(ecu.ent.ECU* self)
	{
		return GetEcuTypeNameBlock(*(ecu.ent.ECUType**)((byte*)self + 4));
	}

	/// <summary>
	/// GetEcuId and GetEcuIdInterface both return offset 8 under two pointer types; the identity is
	/// embedded in the ECU, so the pointer is valid only while the ECU is.
	/// </summary>
	internal static unsafe ecu.ent.EcuIdentity* GetEcuId(ecu.ent.ECU* self)
	{
		return (ecu.ent.EcuIdentity*)((byte*)self + 8);
	}

	/// <summary>
	/// Both flag queries read nothing from the ECU except the ECUType pointer at offset 4.
	/// </summary>
	internal static unsafe bool IsEcuFlagOne(ecu.ent.ECU* self)
	{
		return inr(*(ecu.ent.ECUType**)((byte*)self + 4));
	}

	internal static unsafe bool IsEcuFlagTwo(ecu.ent.ECU* self)
	{
		return ins(*(ecu.ent.ECUType**)((byte*)self + 4));
	}

	internal static unsafe ecu.IECUId* GetEcuIdInterface(ecu.ent.ECU* self)
	{
		return (ecu.IECUId*)((byte*)self + 8);
	}

	/// <summary>
	/// Reads the 32-bit integer at 460, which sits just before the ComplNo field at 464.
	/// </summary>
	internal static unsafe int GetEcuCounter(ecu.ent.ECU* self)
	{
		return *(int*)((byte*)self + 460);
	}

	internal static unsafe std.ct* GetEcuBuffer436(ecu.ent.ECU* self)
	{
		return (std.ct*)((byte*)self + 436);
	}

	/// <summary>
	/// DTC code and description are strings 28 bytes apart at 16 and 44; the freeze frame follows
	/// at 72 and a status-selector byte at 104.
	/// </summary>
	internal static unsafe std.ArrayBuffer* GetDtcCode(ecu.ent.DTC* self)
	{
		return (std.ArrayBuffer*)((byte*)self + 16);
	}

	internal static unsafe std.ArrayBuffer* GetDtcDescription(ecu.ent.DTC* self)
	{
		return (std.ArrayBuffer*)((byte*)self + 44);
	}

	/// <summary>
	/// A nonzero byte at offset 104 routes to iqh, zero routes to iqg; both receive the same DTC
	/// pointer and their result is returned unchanged.
	/// </summary>
	internal static unsafe ecu.IDtc.Status GetDtcStatus(ecu.ent.DTC* self)
	{
		if (*((byte*)self + 104) != 0)
			return iqh(self);
		return iqg(self);
	}

	/// <summary>
	/// The server link at offset 12 is a plain pointer; GetDtcServer and SetDtcServer read and
	/// overwrite it with no call on the old or new server.
	/// </summary>
	internal static unsafe ecu.IServer* GetDtcServer(ecu.ent.DTC* self)
	{
		return *(ecu.IServer**)((byte*)self + 12);
	}

	internal static unsafe void SetDtcServer(ecu.ent.DTC* self, ecu.IServer* server)
	{
		*(ecu.IServer**)((byte*)self + 12) = server;
	}

	/// <summary>
	/// Hands the field at 72 and freezeFrame to irc after reinterpreting both as the same type;
	/// GetFreezeFrame returns that same field's address.
	/// </summary>
	internal static unsafe void SetFreezeFrame(ecu.ent.DTC* self, std.gl* freezeFrame)
	{
		irc((std.fw*)((byte*)self + 72), (std.fw*)freezeFrame);
	}

	internal static unsafe std.gl* GetFreezeFrame(ecu.ent.DTC* self)
	{
		return (std.gl*)((byte*)self + 72);
	}

	/// <summary>
	/// Unlike the embedded fields, the DTC type at offset 8 is stored as a pointer and is
	/// dereferenced here.
	/// </summary>
	internal static unsafe ecu.ent.DTCType* GetDtcType(ecu.ent.DTC* self)
	{
		return *(ecu.ent.DTCType**)((byte*)self + 8);
	}

	/// <summary>
	/// Frees only the block whose address is held in the first field; the field itself is left
	/// unchanged, so callers must not call this twice on one object.
	/// </summary>
	internal static unsafe void DeleteHandle(std.ue* self)
	{
		delete(*(void**)self);
	}

	/// <summary>
	/// Reads the pointer at offset 24 and returns the address 4 bytes past where it points, not the
	/// value stored there.
	/// </summary>
	internal static unsafe std.gi._Node** GetNodeHeadPointer(std.fw* self)
	{
		return (std.gi._Node**)(*(byte**)((byte*)self + 24) + 4);
	}

	/// <summary>
	/// Frees just the node; the allocator and count arguments are not used, and the stored entry
	/// must already have been released, as ReleaseNodeEntry does.
	/// </summary>
	internal static unsafe void DeallocateNode(std.uf* al, std.gi._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe sbyte* GetNodeValue(std.gi._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 44);
	}

	/// <summary>
	/// Frees a subtree: it recurses into the child pointer at offset 8 and walks the pointer at
	/// offset 0 in a loop, so only one direction grows the call stack. A node whose byte at 45 is
	/// nonzero ends the walk and is never freed, which makes passing such a node a no-op.
	/// </summary>
	internal static unsafe void DestroyTree(std.fw* self, std.gi._Node* _Rootnode)
	{
		std.gi._Node* _Pnode = _Rootnode;
		if (*((sbyte*)_Rootnode + 45) == 0)
		{
			do
			{
				DestroyTree(self, *(std.gi._Node**)((byte*)_Pnode + 8));
				// The next node is read before the current one is deleted; reading it afterwards
				// would touch freed memory.
				_Pnode = *(std.gi._Node**)_Pnode;
				// Each node's entry at offset 12 is destroyed as a wide string before the node's
				// memory is released, the same order ReleaseNodeEntry and DeallocateNode follow in
				// two separate steps.
				std.fy* _Alnod = (std.fy*)((byte*)_Rootnode + 12);
				DestructWideString((std.ArrayBuffer*)_Alnod);
				delete((void*)_Rootnode);
				_Rootnode = _Pnode;
			}
			while (*((sbyte*)_Pnode + 45) == 0);
		}
	}

	/// <summary>
	/// Destroys the entry at offset 12 but leaves the node allocated; DeallocateNode frees the
	/// memory afterwards.
	/// </summary>
	internal static unsafe void ReleaseNodeEntry(std.uf* al, std.gi._Node* _Ptr)
	{
		std.fy* _Alnod = (std.fy*)((byte*)_Ptr + 12);
		DestructWideString((std.ArrayBuffer*)_Alnod);
	}

	internal static unsafe void ReleaseEntry(std.fy* self)
	{
		DestructWideString((std.ArrayBuffer*)self);
	}

	/// <summary>
	/// The listener is stored at offset 8 before iry and irz run, so it is already in place during
	/// both calls; keep this order when editing.
	/// </summary>
	internal static unsafe void InitListRequestHandler(ecu.ent.ECUListRequestHandler* self, rb.IRequestBrokerListener* listener)
	{
		*(rb.IRequestBrokerListener**)((byte*)self + 8) = listener;
		iry(self);
		irz(self);
	}

	internal static unsafe void DeleteVector(std.ul* self)
	{
		delete(*(void**)self);
	}

	internal static unsafe std.ul* AllocateContainerAux(std.ul* self, std.ug* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* _Newcont;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(std.ul**)memory = self;
				_Newcont = (std._Aux_cont*)memory;
			}
			else
			{
				_Newcont = null;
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
		*(std._Aux_cont**)self = _Newcont;
		return self;
	}

	internal static unsafe void DeallocateListNode(std.um* al, std.lr._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// The pending exception pointer sits at offset 36 of the init request.
	/// </summary>
	internal static unsafe eh.IBaseException* GetInitException(ecu.ent.ECUTypeInitRequest* self)
	{
		return *(eh.IBaseException**)((byte*)self + 36);
	}

	/// <summary>
	/// Only writes zero into the slot read by GetInitException, which then returns null; nothing is
	/// called on the exception object it held, so read it first if it is still needed.
	/// </summary>
	internal static unsafe void ClearInitException(ecu.ent.ECUTypeInitRequest* self)
	{
		*(int*)((byte*)self + 36) = 0;
	}

	/// <summary>
	/// GetInitPayload and GetInitPayloadCopy both return the address of the field at offset 4; the
	/// second yields the same field, not a duplicate.
	/// </summary>
	internal static unsafe std.MemoryBlock* GetInitPayload(ecu.ent.ECUTypeInitRequest* self)
	{
		return (std.MemoryBlock*)((byte*)self + 4);
	}

	internal static unsafe std.MemoryBlock* GetInitPayloadCopy(ecu.ent.ECUTypeInitRequest* self)
	{
		return (std.MemoryBlock*)((byte*)self + 4);
	}

	/// <summary>
	/// Returns false whatever the object holds; nothing is read from self.
	/// </summary>
	internal static unsafe bool IsServerReady(ecu.ent.ServerBase* self)
	{
		return false;
	}

	/// <summary>
	/// When the handle at offset 8 has a target, releases that server's SdpServer through the IBS
	/// manager. The GCHandle itself stays allocated; FreeGcHandle is what frees one.
	/// </summary>
	internal static unsafe void ReleaseServerHandle(ecu.ent.ServerBase* self)
	{
		// GCHandle.FromIntPtr throws InvalidOperationException when the stored value is zero, so
		// these server methods need a handle that has been set and not cleared.
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 8)));
		if (gchandle.Target != null)
		{
			EnterpriseServer server = (EnterpriseServer)gchandle.Target;
			Ixrano.Sdp.Ecu.Factory.GetIBSManager().Release(server.SdpServer);
		}
	}

	/// <summary>
	/// Forwards to the managed server's ResumeThread, skipping the call when the handle has no
	/// target; SuspendServerThread below follows the same pattern.
	/// </summary>
	internal static unsafe void ResumeServerThread(ecu.ent.ServerBase* self)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 8)));
		if (gchandle.Target != null)
		{
			((EnterpriseServer)gchandle.Target).ResumeThread();
		}
	}

	internal static unsafe void SuspendServerThread(ecu.ent.ServerBase* self)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 8)));
		if (gchandle.Target != null)
		{
			((EnterpriseServer)gchandle.Target).SuspendThread();
		}
	}

	/// <summary>
	/// Does nothing; the handle and the native object are left untouched.
	/// </summary>
	internal static unsafe void OnServerStop(ecu.ent.ServerBase* self)
	{
	}

	/// <summary>
	/// Returns the handle's target cast to the managed server; a null target yields null rather
	/// than an exception.
	/// </summary>
	internal static unsafe EnterpriseServer GetEnterpriseServer(ecu.ent.ServerBase* self)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 8)));
		return (EnterpriseServer)gchandle.Target;
	}

	internal static unsafe ecu.IServerType* GetServerType(ecu.ent.ServerBase* self)
	{
		return *(ecu.IServerType**)((byte*)self + 12);
	}

	/// <summary>
	/// Reads the single byte at 17 as a raw value, without turning it into a bool.
	/// </summary>
	internal static unsafe byte GetServerFlag(ecu.ent.ServerBase* self)
	{
		return *((byte*)self + 17);
	}

	/// <summary>
	/// A nonzero byte at 240 means enabled; the int at 244 right after it holds the consistency
	/// value read as an enum.
	/// </summary>
	internal static unsafe bool IsServerEnabled(ecu.ent.ServerBase* self)
	{
		return *((byte*)self + 240) != 0;
	}

	/// <summary>
	/// Tests the same 32-bit slot at 168 that GetDefaultEcu dereferences, so it is true exactly
	/// when GetDefaultEcu would return non-null.
	/// </summary>
	internal static unsafe bool HasServerState(ecu.ent.ServerBase* self)
	{
		return *(int*)((byte*)self + 168) != 0;
	}

	internal static unsafe ecu.IServer.Consistent GetConsistency(ecu.ent.ServerBase* self)
	{
		return (ecu.IServer.Consistent)(*(int*)((byte*)self + 244));
	}

	/// <summary>
	/// Five string buffers are laid out 28 bytes apart at 20, 48, 76, 104 and 132, each returned by
	/// address.
	/// </summary>
	internal static unsafe std.MemoryBlock* GetBuffer20(ecu.ent.ServerBase* self)
	{
		return (std.MemoryBlock*)((byte*)self + 20);
	}

	internal static unsafe std.MemoryBlock* GetBuffer48(ecu.ent.ServerBase* self)
	{
		return (std.MemoryBlock*)((byte*)self + 48);
	}

	internal static unsafe std.MemoryBlock* GetBuffer76(ecu.ent.ServerBase* self)
	{
		return (std.MemoryBlock*)((byte*)self + 76);
	}

	internal static unsafe std.MemoryBlock* GetBuffer104(ecu.ent.ServerBase* self)
	{
		return (std.MemoryBlock*)((byte*)self + 104);
	}

	internal static unsafe std.MemoryBlock* GetBuffer132(ecu.ent.ServerBase* self)
	{
		return (std.MemoryBlock*)((byte*)self + 132);
	}

	internal static unsafe ICS_DefaultECU* GetDefaultEcu(ecu.ent.ServerBase* self)
	{
		return *(ICS_DefaultECU**)((byte*)self + 168);
	}

	/// <summary>
	/// The communication handler pointer at 164 sits directly before the default ECU pointer at
	/// 168.
	/// </summary>
	internal static unsafe ch.ICommunicationHandler* GetCommunicationHandler(ecu.ent.ServerBase* self)
	{
		return *(ch.ICommunicationHandler**)((byte*)self + 164);
	}

	/// <summary>
	/// Builds a managed string from ioName's characters and length, then asks the managed server to
	/// read it with ReadModes.READ. ReadIoCached and ReadIoDirect do the same with LIMITS and
	/// EXPECTED; none of the three tests the handle's target, so the server must be live or a
	/// NullReferenceException follows.
	/// </summary>
	internal static unsafe mmt.IMeasurement* ReadIoNormal(ecu.ent.ServerBase* self, std.MemoryBlock* ioName)
	{
		string name = MarshalStringChars(GetStringChars(ioName), GetStringLength(ioName));
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 8)));
		EnterpriseServer server = (EnterpriseServer)gchandle.Target;
		return server.ReadIO(name, Ixrano.Sdp.EcuWrapper.Enterprise.ReadModes.READ);
	}

	internal static unsafe mmt.IMeasurement* ReadIoCached(ecu.ent.ServerBase* self, std.MemoryBlock* ioName)
	{
		string name = MarshalStringChars(GetStringChars(ioName), GetStringLength(ioName));
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 8)));
		EnterpriseServer server = (EnterpriseServer)gchandle.Target;
		return server.ReadIO(name, Ixrano.Sdp.EcuWrapper.Enterprise.ReadModes.LIMITS);
	}

	internal static unsafe mmt.IMeasurement* ReadIoDirect(ecu.ent.ServerBase* self, std.MemoryBlock* ioName)
	{
		string name = MarshalStringChars(GetStringChars(ioName), GetStringLength(ioName));
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 8)));
		EnterpriseServer server = (EnterpriseServer)gchandle.Target;
		return server.ReadIO(name, Ixrano.Sdp.EcuWrapper.Enterprise.ReadModes.EXPECTED);
	}

	/// <summary>
	/// The int at 260 is only read here; the int at 268 has a matching setter below.
	/// </summary>
	internal static unsafe int GetOffset260(ecu.ent.ServerBase* self)
	{
		return *(int*)((byte*)self + 260);
	}

	/// <summary>
	/// Writes go through the managed wrapper's SetIsNotSparePartAdapted, while
	/// IsNotSparePartAdapted reads the NotSparePartAdapted property of its SdpServer instead.
	/// </summary>
	internal static unsafe void SetNotAdapted(ecu.ent.ServerBase* self, bool notAdapted)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 8)));
		((EnterpriseServer)gchandle.Target).SetIsNotSparePartAdapted(notAdapted);
	}

	internal static unsafe bool IsNotSparePartAdapted(ecu.ent.ServerBase* self)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 8)));
		return ((EnterpriseServer)gchandle.Target).SdpServer.NotSparePartAdapted;
	}

	internal static unsafe void SetOffset268(ecu.ent.ServerBase* self, int offset)
	{
		*(int*)((byte*)self + 268) = offset;
	}

	internal static unsafe int GetOffset268(ecu.ent.ServerBase* self)
	{
		return *(int*)((byte*)self + 268);
	}

	internal static unsafe bool IsFlag272(ecu.ent.ServerBase* self)
	{
		return *((byte*)self + 272) != 0;
	}

	/// <summary>
	/// True when its returns non-null for this server; no field of self is read here directly.
	/// </summary>
	internal static unsafe bool HasHandle(ecu.ent.ServerBase* self)
	{
		return its(self) != null;
	}

	/// <summary>
	/// Frees the GCHandle stored in the first int and then zeroes that slot. A second call, or
	/// GetServerFromHandle afterwards, passes zero to FromIntPtr, which throws
	/// InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeGcHandle(EnterpriseServerRoot* self)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
		gchandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// GetServerFromHandle and GetServerFromHandleCopy read the same slot and return its target;
	/// they differ only in name.
	/// </summary>
	internal static unsafe EnterpriseServer GetServerFromHandle(EnterpriseServerRoot* self)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
		return (EnterpriseServer)gchandle.Target;
	}

	internal static unsafe EnterpriseServer GetServerFromHandleCopy(EnterpriseServerRoot* self)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(int*)self));
		return (EnterpriseServer)gchandle.Target;
	}

	/// <summary>
	/// Copies the int at self+20 into dest+4 and the int at self+0 into dest+0, then returns dest
	/// so the call can be used as a value.
	/// </summary>
	internal static unsafe std.uq.us* CopyPairFrom(std.uq* self, std.uq.us* _Dest)
	{
		*(int*)((byte*)_Dest + 4) = *(int*)((byte*)self + 20);
		*(int*)_Dest = *(int*)self;
		return _Dest;
	}

	/// <summary>
	/// Both positions must belong to the same nonzero container; otherwise
	/// _invalid_parameter_noinfo is called, and if it returns the comparison still runs. The result
	/// is true when the ints at offset 4 differ: 7 and 9 give true, 7 and 7 give false.
	/// </summary>
	internal static unsafe bool IsDifferentNode(std.uq.ur* self, std.uq.ur* _Right)
	{
		int container = *(int*)self;
		if (container == 0 || container != *(int*)_Right)
			_invalid_parameter_noinfo();
		return *(int*)((byte*)self + 4) != *(int*)((byte*)_Right + 4);
	}

	internal static unsafe void DeleteVbStorage(std.vb* self)
	{
		delete(*(void**)self);
	}

	internal static unsafe void DeleteVhStorage(std.vh* self)
	{
		delete(*(void**)self);
	}

	/// <summary>
	/// Same pattern as AllocateContainerAux for this container type: a 4-byte back-pointer block
	/// linked from self's first field, null if allocation returns null.
	/// </summary>
	internal static unsafe std.vb* AllocateVbAux(std.vb* self, std.uw* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* _Newcont;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(std.vb**)memory = self;
				_Newcont = (std._Aux_cont*)memory;
			}
			else
			{
				_Newcont = null;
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
		*(std._Aux_cont**)self = _Newcont;
		return self;
	}

	internal static unsafe void DeallocateViNode(std.vk* al, std.vi._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Same 4-byte back-pointer pattern as AllocateContainerAux, applied to this container type.
	/// </summary>
	internal static unsafe std.vh* AllocateVhAux(std.vh* self, std.vc* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* _Newcont;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(std.vh**)memory = self;
				_Newcont = (std._Aux_cont*)memory;
			}
			else
			{
				_Newcont = null;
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
		*(std._Aux_cont**)self = _Newcont;
		return self;
	}

	internal static unsafe void DeallocateVjNode(std.vl* al, std.vj._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// The three AlterDtcSet methods share their first three steps in the same order: gfq on the
	/// DTC setting mode pointer at offset 104, then ixr, then ixq with the ECU. They differ only in
	/// the last call, ixs here, ixt and ixu in the others.
	/// </summary>
	internal static unsafe void AlterDtcSetWithStep(global::ecu.ent.DTCSetAlterator* self, global::ecu.IECU* ecu)
	{
		gfq(*(global::ecu.ent.DTCSettingModeType**)((byte*)self + 104));
		ixr(self);
		ixq(self, ecu);
		ixs(self);
	}

	internal static unsafe void AlterDtcSetWithoutStep(global::ecu.ent.DTCSetAlterator* self, global::ecu.IECU* ecu)
	{
		gfq(*(global::ecu.ent.DTCSettingModeType**)((byte*)self + 104));
		ixr(self);
		ixq(self, ecu);
		ixt(self);
	}

	/// <summary>
	/// The ECU pointer is reinterpreted as IECU* with no adjustment, so ixq gets the ECU's own
	/// address.
	/// </summary>
	internal static unsafe void AlterDtcSetForEcu(global::ecu.ent.DTCSetAlterator* self, global::ecu.ent.ECU* ecu)
	{
		gfq(*(global::ecu.ent.DTCSettingModeType**)((byte*)self + 104));
		ixr(self);
		ixq(self, (global::ecu.IECU*)ecu);
		ixu(self);
	}

	/// <summary>
	/// izd receives the address 84 bytes before self, so self must lie at least 84 bytes into the
	/// object that izd works on.
	/// </summary>
	internal static unsafe void DisposeStepHandler(ecu.ent.StepRequestHandler* self)
	{
		izd((ecu.ent.ServerRequestHandler*)((byte*)self - 84));
	}

	/// <summary>
	/// Stores the milliseconds as a plain int at offset 4; there is no range check, so zero or
	/// negative values pass unchanged.
	/// </summary>
	internal static unsafe void SetStepMilliSec(ecu.ent.StepRequestHandler* self, int milliSec)
	{
		*(int*)((byte*)self + 4) = milliSec;
	}

	/// <summary>
	/// Forwards self unchanged, reinterpreted as a ServerRequestHandler, to izn.
	/// </summary>
	internal static unsafe void SetStepRequests(ecu.ent.StepRequestHandler* self, std.BagBase* requests)
	{
		izn((ecu.ent.ServerRequestHandler*)self, requests);
	}

	internal static unsafe std.kq* GetStepRequests(ecu.ent.StepRequestHandler* self)
	{
		return GetRequestQueue((ecu.ent.ServerRequestHandler*)self);
	}

	/// <summary>
	/// Request broker at 68, rule set at 72, listener at 76 and server at 80 are stored pointers;
	/// the request queue at 4 is embedded and returned by address.
	/// </summary>
	internal static unsafe rb.IRequestBroker* GetRequestBroker(ecu.ent.ServerRequestHandler* self)
	{
		return *(rb.IRequestBroker**)((byte*)self + 68);
	}

	internal static unsafe rb.IRuleSet* GetRuleSet(ecu.ent.ServerRequestHandler* self)
	{
		return *(rb.IRuleSet**)((byte*)self + 72);
	}

	internal static unsafe std.kq* GetRequestQueue(ecu.ent.ServerRequestHandler* self)
	{
		return (std.kq*)((byte*)self + 4);
	}

	internal static unsafe ecu.ent.IServerRequestListener* GetServerRequestListener(ecu.ent.ServerRequestHandler* self)
	{
		return *(ecu.ent.IServerRequestListener**)((byte*)self + 76);
	}

	internal static unsafe ecu.ent.Server* GetServer(ecu.ent.ServerRequestHandler* self)
	{
		return *(ecu.ent.Server**)((byte*)self + 80);
	}

	internal static unsafe void SetServerRequestListener(ecu.ent.ServerRequestHandler* self, ecu.ent.IServerRequestListener* listener)
	{
		*(ecu.ent.IServerRequestListener**)((byte*)self + 76) = listener;
	}

	/// <summary>
	/// Passes self on as a BaseException; the cast keeps the same address.
	/// </summary>
	internal static unsafe void RethrowEcuException(ecu.ent.ECUEnterpriseException* self)
	{
		lzi((eh.BaseException*)self);
	}

	/// <summary>
	/// The IOCommand keeps the measurement pointer at 128 and user data at 132 between its two
	/// embedded buffers at 64 and 136.
	/// </summary>
	internal static unsafe std.MemoryBlock* GetIoCommandBuffer64(ecu.ent.IOCommand* self)
	{
		return (std.MemoryBlock*)((byte*)self + 64);
	}

	internal static unsafe ICS_UserData* GetUserData(ecu.ent.IOCommand* self)
	{
		return *(ICS_UserData**)((byte*)self + 132);
	}

	internal static unsafe mmt.IMeasurement* GetIoMeasurement(ecu.ent.IOCommand* self)
	{
		return *(mmt.IMeasurement**)((byte*)self + 128);
	}

	internal static unsafe std.MemoryBlock* GetIoCommandBuffer136(ecu.ent.IOCommand* self)
	{
		return (std.MemoryBlock*)((byte*)self + 136);
	}

	/// <summary>
	/// Same 4-byte back-pointer pattern as AllocateContainerAux, applied to this container type.
	/// </summary>
	internal static unsafe std.ni* AllocateNiAux(std.ni* self, std.vp* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* _Newcont;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(std.ni**)memory = self;
				_Newcont = (std._Aux_cont*)memory;
			}
			else
			{
				_Newcont = null;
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
		*(std._Aux_cont**)self = _Newcont;
		return self;
	}

	internal static unsafe void InsertNhRange(std.nh* self, std.nh.nm _Where, std.nh.nm _First, std.nh.nm _Last)
	{
		// The empty tag is passed only to select the forward-iterator overload of InsertNhRangeForward.
		std.forward_iterator_tag tag = new std.forward_iterator_tag();
		InsertNhRangeForward(self, _Where, _First, _Last, tag);
	}

	/// <summary>
	/// ServerCommand layout: status int at 4, default and common server pointers at 16 and 20,
	/// restore command at 24, a 16-bit value at 28, a 32-bit value at 32 and the payload buffer
	/// embedded at 36. The setters only store pointers; nothing is done with any previous value.
	/// </summary>
	internal static unsafe void SetDefaultServer(ecu.ent.ServerCommand* self, ICS_DefaultECU* defaultServer)
	{
		*(ICS_DefaultECU**)((byte*)self + 16) = defaultServer;
	}

	internal static unsafe void SetCommonServer(ecu.ent.ServerCommand* self, ICS_CommonECU* defaultServer)
	{
		*(ICS_CommonECU**)((byte*)self + 20) = defaultServer;
	}

	internal static unsafe ICS_DefaultECU* GetDefaultServer(ecu.ent.ServerCommand* self)
	{
		return *(ICS_DefaultECU**)((byte*)self + 16);
	}

	internal static unsafe ICS_CommonECU* GetCommonServer(ecu.ent.ServerCommand* self)
	{
		return *(ICS_CommonECU**)((byte*)self + 20);
	}

	internal static unsafe ch.ICommand* GetRestoreCommand(ecu.ent.ServerCommand* self)
	{
		return *(ch.ICommand**)((byte*)self + 24);
	}

	internal static unsafe void SetRestoreCommand(ecu.ent.ServerCommand* self, ch.ICommand* restoreCommand)
	{
		*(ch.ICommand**)((byte*)self + 24) = restoreCommand;
	}

	internal static unsafe ushort GetShortValue(ecu.ent.ServerCommand* self)
	{
		return *(ushort*)((byte*)self + 28);
	}

	internal static unsafe uint GetUintValue(ecu.ent.ServerCommand* self)
	{
		return *(uint*)((byte*)self + 32);
	}

	internal static unsafe int GetStatus(ecu.ent.ServerCommand* self)
	{
		return *(int*)((byte*)self + 4);
	}

	internal static unsafe void SetStatus(ecu.ent.ServerCommand* self, int status)
	{
		*(int*)((byte*)self + 4) = status;
	}

	internal static unsafe std.MemoryBlock* GetPayloadBuffer(ecu.ent.ServerCommand* self)
	{
		return (std.MemoryBlock*)((byte*)self + 36);
	}

	internal static unsafe void DeleteVwStorage(std.vw* self)
	{
		delete(*(void**)self);
	}

	internal static unsafe void DeleteVxStorage(std.vx* self)
	{
		delete(*(void**)self);
	}

	/// <summary>
	/// Same 4-byte back-pointer pattern as AllocateContainerAux, linked from the holder's first
	/// field.
	/// </summary>
	internal static unsafe std.TableBufferHolder* AllocateTiAux(std.TableBufferHolder* self, std.tt* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* _Newcont;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(std.TableBufferHolder**)memory = self;
				_Newcont = (std._Aux_cont*)memory;
			}
			else
			{
				_Newcont = null;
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
		*(std._Aux_cont**)self = _Newcont;
		return self;
	}

	/// <summary>
	/// Destroys every 28-byte string from the first pointer at 12 up to the end pointer at 16,
	/// frees the buffer, then zeroes the pointers at 12, 16 and 20. With first at 0x1000 and end at
	/// 0x1038 it destroys strings at 0x1000 and 0x101C. The loop stops only on equality, so the
	/// distance must be a multiple of 28.
	/// </summary>
	internal static unsafe void ClearCzVector(std.cz* self)
	{
		std.MemoryBlock* first = *(std.MemoryBlock**)((byte*)self + 12);
		if (first != null)
		{
			std.MemoryBlock* last = *(std.MemoryBlock**)((byte*)self + 16);
			std.MemoryBlock* current = first;
			if (current != last)
			{
				do
				{
					DestructString(current);
					current = (std.MemoryBlock*)((byte*)current + 28);
				}
				while (current != last);
			}
			// The buffer is freed only when first was non-null; the three pointers are zeroed
			// either way, so a second call finds first null and only zeroes again.
			delete(*(void**)((byte*)self + 12));
		}
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
	}

	internal static unsafe void DeallocateVyNode(std.vy* al, std.nk._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.MemoryBlock* GetIoServiceBuffer124(ecu.ent.IOService* self)
	{
		return (std.MemoryBlock*)((byte*)self + 124);
	}

	/// <summary>
	/// Does nothing; no field of the IOService is reset.
	/// </summary>
	internal static unsafe void ResetIoService(ecu.ent.IOService* self)
	{
	}

	internal static unsafe std.MemoryBlock* GetIoServiceBuffer4(ecu.ent.IOService* self)
	{
		return (std.MemoryBlock*)((byte*)self + 4);
	}

	/// <summary>
	/// The int at 152 is cast to VALUETYPE without a range check, so an unlisted value passes
	/// through as is.
	/// </summary>
	internal static unsafe ecu.IIOService.VALUETYPE GetValueType(ecu.ent.IOService* self)
	{
		return (ecu.IIOService.VALUETYPE)(*(int*)((byte*)self + 152));
	}

	/// <summary>
	/// The IOCommand and IIO at 32 and 36 are stored pointers, dereferenced here.
	/// </summary>
	internal static unsafe ecu.ent.IOCommand* GetIoCommand(ecu.ent.IOService* self)
	{
		return *(ecu.ent.IOCommand**)((byte*)self + 32);
	}

	internal static unsafe ecu.IIO* GetIoInterface(ecu.ent.IOService* self)
	{
		return *(ecu.IIO**)((byte*)self + 36);
	}

	internal static unsafe std.ArrayBuffer* GetIoServiceBuffer40(ecu.ent.IOService* self)
	{
		return (std.ArrayBuffer*)((byte*)self + 40);
	}

	/// <summary>
	/// Six doubles are stored 8 bytes apart from 72 to 112, followed by three flag bytes at 120,
	/// 121 and 122 that each read as true when nonzero.
	/// </summary>
	internal static unsafe double GetIoDouble72(ecu.ent.IOService* self)
	{
		return *(double*)((byte*)self + 72);
	}

	internal static unsafe double GetIoDouble80(ecu.ent.IOService* self)
	{
		return *(double*)((byte*)self + 80);
	}

	internal static unsafe double GetIoDouble88(ecu.ent.IOService* self)
	{
		return *(double*)((byte*)self + 88);
	}

	internal static unsafe double GetIoDouble96(ecu.ent.IOService* self)
	{
		return *(double*)((byte*)self + 96);
	}

	internal static unsafe double GetIoDouble104(ecu.ent.IOService* self)
	{
		return *(double*)((byte*)self + 104);
	}

	internal static unsafe bool IsIoFlag122(ecu.ent.IOService* self)
	{
		return *((byte*)self + 122) != 0;
	}

	internal static unsafe std.MemoryBlock* GetIoServiceBuffer156(ecu.ent.IOService* self)
	{
		return (std.MemoryBlock*)((byte*)self + 156);
	}

	/// <summary>
	/// The discrete variable pointer at 212 is returned as stored; a null pointer comes back
	/// unchanged.
	/// </summary>
	internal static unsafe ecu.IDiscreteVariable* GetDiscreteVariable(ecu.ent.IOService* self)
	{
		return *(ecu.IDiscreteVariable**)((byte*)self + 212);
	}

	internal static unsafe bool IsIoFlag120(ecu.ent.IOService* self)
	{
		return *((byte*)self + 120) != 0;
	}

	internal static unsafe double GetIoDouble112(ecu.ent.IOService* self)
	{
		return *(double*)((byte*)self + 112);
	}

	internal static unsafe bool IsIoFlag121(ecu.ent.IOService* self)
	{
		return *((byte*)self + 121) != 0;
	}

	/// <summary>
	/// IORequest holds buffers at 32 and 124, a pending exception pointer at 152 and a done byte at
	/// 156.
	/// </summary>
	internal static unsafe std.MemoryBlock* GetRequestBuffer32(ecu.ent.IORequest* self)
	{
		return (std.MemoryBlock*)((byte*)self + 32);
	}

	internal static unsafe std.MemoryBlock* GetRequestBuffer124(ecu.ent.IORequest* self)
	{
		return (std.MemoryBlock*)((byte*)self + 124);
	}

	internal static unsafe eh.IBaseException* GetRequestException(ecu.ent.IORequest* self)
	{
		return *(eh.IBaseException**)((byte*)self + 152);
	}

	/// <summary>
	/// Like ClearInitException, this only writes zero into the slot, after which
	/// GetRequestException returns null.
	/// </summary>
	internal static unsafe void ClearRequestException(ecu.ent.IORequest* self)
	{
		*(int*)((byte*)self + 152) = 0;
	}

	internal static unsafe bool IsRequestDone(ecu.ent.IORequest* self)
	{
		return *((byte*)self + 156) != 0;
	}

	internal static unsafe void NoOpSpecificService(ecu.ent.SpecificServiceType* self)
	{
	}

	internal static unsafe std.MemoryBlock* GetServiceBuffer4(ecu.ent.SpecificServiceType* self)
	{
		return (std.MemoryBlock*)((byte*)self + 4);
	}

	internal static unsafe std.MemoryBlock* GetServiceBuffer60(ecu.ent.SpecificServiceType* self)
	{
		return (std.MemoryBlock*)((byte*)self + 60);
	}

	/// <summary>
	/// Returns false without reading self.
	/// </summary>
	internal static unsafe bool IsServiceSupported(ecu.ent.SpecificServiceType* self)
	{
		return false;
	}

	/// <summary>
	/// GetServiceList and GetServiceListCopy return the address of the same embedded list at 88.
	/// </summary>
	internal static unsafe std.NativeBlock* GetServiceList(ecu.ent.SpecificServiceType* self)
	{
		return (std.NativeBlock*)((byte*)self + 88);
	}

	internal static unsafe std.NativeBlock* GetServiceListCopy(ecu.ent.SpecificServiceType* self)
	{
		return (std.NativeBlock*)((byte*)self + 88);
	}

	internal static unsafe std.MemoryBlock* GetServiceBuffer32(ecu.ent.SpecificServiceType* self)
	{
		return (std.MemoryBlock*)((byte*)self + 32);
	}

	/// <summary>
	/// Same 4-byte back-pointer pattern as AllocateContainerAux, applied to this container type.
	/// </summary>
	internal static unsafe std.vw* AllocateVwAux(std.vw* self, std.vz* _Al)
	{
		void* memory = @new(4u);
		std._Aux_cont* _Newcont;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(std.vw**)memory = self;
				_Newcont = (std._Aux_cont*)memory;
			}
			else
			{
				_Newcont = null;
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
		*(std._Aux_cont**)self = _Newcont;
		return self;
	}

	/// <summary>
	/// ReadModeType and WriteModeType both keep a buffer at 144; ReadModeType has lists at 176 and
	/// 204 and a flag byte at 172, while WriteModeType's list sits at 172.
	/// </summary>
	internal static unsafe std.ArrayBuffer* GetReadBuffer116(ecu.ent.ReadModeType* self)
	{
		return (std.ArrayBuffer*)((byte*)self + 116);
	}

	internal static unsafe std.MemoryBlock* GetReadBuffer144(ecu.ent.ReadModeType* self)
	{
		return (std.MemoryBlock*)((byte*)self + 144);
	}

	internal static unsafe std.NativeBlock* GetReadList176(ecu.ent.ReadModeType* self)
	{
		return (std.NativeBlock*)((byte*)self + 176);
	}

	internal static unsafe std.NativeBlock* GetReadList204(ecu.ent.ReadModeType* self)
	{
		return (std.NativeBlock*)((byte*)self + 204);
	}

	internal static unsafe bool IsReadFlag172(ecu.ent.ReadModeType* self)
	{
		return *((byte*)self + 172) != 0;
	}

	internal static unsafe std.MemoryBlock* GetWriteBuffer144(ecu.ent.WriteModeType* self)
	{
		return (std.MemoryBlock*)((byte*)self + 144);
	}

	internal static unsafe std.NativeBlock* GetWriteList172(ecu.ent.WriteModeType* self)
	{
		return (std.NativeBlock*)((byte*)self + 172);
	}
}
