/*
 * Gives managed code typed access to fields of native objects by adding fixed byte offsets to the
 * object's address. Getters either return the address of an embedded buffer or read a pointer,
 * integer or flag stored there, and setters and Clear methods write into the same slots their
 * getters read. A second group tears down native containers: balanced-tree walks destroy each
 * node's value and free the node, container allocators link a small block back to its owner, and
 * iterator comparisons check the owner word before comparing positions. The rest bridges to WPF:
 * GCHandle slots are turned back into managed objects, a workspace window is shown modally, and
 * logical trees are searched for a content control by tag or by name. No method here checks e for
 * null except the three Delete...Request helpers.
 */
using ch;
using eh;
using Std;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using UserFramework2;

namespace Product2.ent
{
    internal unsafe partial class Module1
    {
        /// <summary>
        /// Returns the address of the buffer embedded at byte 8, not a copy, so writes through the
        /// result change the reviewer itself. The other Get...Buffer helpers follow the same rule
        /// with their own offsets, and each offset must be updated here if the native layout
        /// changes.
        /// </summary>
        internal static NativeDiagnosticCode* GetActiveDtcsReviewerBuffer(ActiveDTCsReviewer* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetLocalRebuildInitializerBuffer(LocalRebuildInitializer* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        /// <summary>
        /// Offset 4 rather than 8: this type keeps its buffer one 4-byte slot earlier than most of
        /// the types here.
        /// </summary>
        internal static NativeDiagnosticCode* GetProductSpecificationsComplementerBuffer(ProductSpecificationsComplementer* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 4);
        }

        internal static NativeDiagnosticCode* GetVariantClassCreatorBuffer(VariantClassCreator* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static unsafe void ApplyProductTypeRequests(ProductTypeInitializer* e, bp* requests)
        {
        }

        internal static NativeDiagnosticCode* GetProductTypeInitializerBuffer(ProductTypeInitializer* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetConsistencyReviewerBuffer(ConsistencyReviewer* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        /// <summary>
        /// Unlike the Buffer getters, this dereferences: it reads the pointer stored at +116 and
        /// returns that value, so the result is whatever the object holds there at the moment, null
        /// included.
        /// </summary>
        internal static vy* GetRebuildServerReviewerCounter(RebuildServerReviewer* e)
        {
            return *(vy**)((IntPtr)e + 116);
        }

        /// <summary>
        /// Returns the address of the iterator stored inline at +120, so the caller can advance it
        /// in place; it sits between the counter pointer at +116 and the done byte at +128.
        /// </summary>
        internal static wk.const_iterator* GetRebuildServerReviewerIterator(RebuildServerReviewer* e)
        {
            return (wk.const_iterator*)((IntPtr)e + 120);
        }

        /// <summary>
        /// Writes 1 into the byte at +128; no helper here clears it again.
        /// </summary>
        internal static void MarkRebuildServerReviewerDone(RebuildServerReviewer* e)
        {
            *(sbyte*)((IntPtr)e + 128) = (sbyte)1;
        }

        internal static NativeDiagnosticCode* GetRebuildServerReviewerBuffer(RebuildServerReviewer* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 24);
        }

        internal static NativeDiagnosticCode* GetCheckEcusMissingCompleteNoBuffer(CheckEcusMissingCompleteNo* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 4);
        }

        internal static NativeDiagnosticCode* GetCheckEcusInBootBuffer(CheckEcusInBoot* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 4);
        }

        /// <summary>
        /// AnsweringServerReviewer uses the same slots as RebuildServerReviewer: counter pointer at
        /// +116, inline iterator at +120, done byte at +128 and buffer at +24, so a layout change
        /// to one usually needs the matching change in the other.
        /// </summary>
        internal static vy* GetAnsweringServerReviewerCounter(AnsweringServerReviewer* e)
        {
            return *(vy**)((IntPtr)e + 116);
        }

        internal static wk.const_iterator* GetAnsweringServerReviewerIterator(AnsweringServerReviewer* e)
        {
            return (wk.const_iterator*)((IntPtr)e + 120);
        }

        internal static void MarkAnsweringServerReviewerDone(AnsweringServerReviewer* e)
        {
            *(sbyte*)((IntPtr)e + 128) = (sbyte)1;
        }

        internal static NativeDiagnosticCode* GetAnsweringServerReviewerBuffer(AnsweringServerReviewer* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 24);
        }

        internal static NativeDiagnosticCode* GetEcuSystemConfigCreatorBuffer(ECUSystemConfigCreator* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetProductSpecificationsEraserBuffer(ProductSpecificationsEraser* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        /// <summary>
        /// This reviewer keeps its buffer at +12, one slot later than the +8 most reviewers use.
        /// </summary>
        internal static NativeDiagnosticCode* GetProductSpecificationsReviewerBuffer(ProductSpecificationsReviewer* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 12);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsNotEqualAguIterator(agu.const_iterator* e, agu.const_iterator* _Right)
        {
            // The first word of each iterator is read as its owner; only the left iterator's owner
            // is tested for zero, while _Right's owner is only compared against it.
            uint owner = (uint)*(int*)((IntPtr)e + 0);
            bool hasOwner = 0U != owner;
            // The condition reduces to: report unless owner is nonzero and matches _Right's first
            // word.
            if (!hasOwner || (!hasOwner || !hasOwner ? 0 : (owner == *(uint*)_Right ? 1 : 0)) == 0)
                _invalid_parameter_noinfo();
            // Only after the owner check are the second words, the positions, compared; positions
            // 16 and 20 give true, equal positions give false.
            return (int)*(uint*)((IntPtr)e + 4) != *(int*)((IntPtr)_Right + 4);
        }

        internal static NativeDiagnosticCode* GetOneContactableEcuReaderBuffer(OneContactableECUInProductReader* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetContactableEcusReaderBuffer(ContactableECUsInProductReader* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetProductConnectorBuffer(ProductConnector* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        /// <summary>
        /// Dereferences the pointer held at +52; ReadConfirmedEmissionDTCCmd keeps its list pointer
        /// at the same offset.
        /// </summary>
        internal static yo* GetReadContactableEcusCmdPayload(ReadContactableECUsInProductCmd* e)
        {
            return *(yo**)((IntPtr)e + 52);
        }

        internal static ICS_DTCList* GetReadConfirmedEmissionDtcCmdList(ReadConfirmedEmissionDTCCmd* e)
        {
            return *(ICS_DTCList**)((IntPtr)e + 52);
        }

        /// <summary>
        /// The pointer is reinterpreted as BaseException with no offset added, which works only
        /// because the exception object begins with its BaseException part.
        /// </summary>
        internal static unsafe void DisposeSopsFileException(SopsFileOperationException* e)
        {
            DestroyBaseException((BaseException*)e);
        }

        /// <summary>
        /// The object is treated as the string itself, so that string sits at offset 0;
        /// DisposeWorkspaceNameIs and DestroyStdAiqValue rely on the same layout.
        /// </summary>
        internal static unsafe void DestructStdAhb(ahb* e)
        {
            DestroyAnsiString((NativeDiagnosticCode*)e);
        }

        /// <summary>
        /// The 16-bit code at +4 is returned by address so callers can also write it; the family's
        /// string buffer follows at +8.
        /// </summary>
        internal static unsafe ushort* GetVariantFamilyCodePointer(VariantFamily* e)
        {
            return (ushort*)((IntPtr)e + 4);
        }

        internal static unsafe NativeString* GetVariantFamilyBuffer(VariantFamily* e)
        {
            return (NativeString*)((IntPtr)e + 8);
        }

        /// <summary>
        /// Frees the block whose address is stored as a 32-bit int in the object's first word; the
        /// object itself is not freed.
        /// </summary>
        internal static unsafe void FreeStdAhd(ahd* e)
        {
            delete(*(int*)e);
        }

        /// <summary>
        /// Node layout for this tree: left link at +0, parent at +4, right at +8, value from +12,
        /// color byte at +44 and nil byte at +45. A nonzero nil byte marks the sentinel at which
        /// every walk stops.
        /// </summary>
        internal static unsafe sbyte* GetStdAheNodeIsNilFlag(ahe._Node* _Pnode)
        {
            return (sbyte*)((IntPtr)_Pnode + 45);
        }

        internal static unsafe ahe._Node** GetStdAheNodeLeftLink(ahe._Node* _Pnode)
        {
            return (ahe._Node**)((IntPtr)_Pnode + 0);
        }

        internal static unsafe ahe._Node** GetStdAheNodeRightLink(ahe._Node* _Pnode)
        {
            return (ahe._Node**)((IntPtr)_Pnode + 8);
        }

        /// <summary>
        /// Frees a whole subtree. Each turn recurses into the right child, steps to the left child,
        /// destroys the value at +12 and deletes the node, so recursion depth grows only with right
        /// branches while left spines are walked in the loop.
        /// </summary>
        internal static unsafe void DestroyStdAgzTree(agz* e, ahe._Node* _Rootnode)
        {
            ahe._Node* _Node = _Rootnode;
            bool isNil = 0 != *(byte*)((IntPtr)_Rootnode + 45);
            // The block runs only when the root's nil byte is zero; a sentinel root frees nothing.
            if (!isNil || (!isNil || !isNil ? 0 : 1) == 0)
            {
                // For a root R with children L and Rt: the first turn recurses into Rt, which
                // frees Rt and stops at its nil children, then frees R and moves to L; the second
                // turn recurses into L's nil right child, which returns at once, frees L and moves
                // to L's nil left link, ending the loop.
                do
                {
                    DestroyStdAgzTree(e, *(ahe._Node**)((IntPtr)_Node + 8));
                    // The left link is read before the node is deleted; reading it afterwards
                    // would touch freed memory.
                    _Node = *(ahe._Node**)((IntPtr)_Node + 0);
                    ahb* _Objptr = (ahb*)((IntPtr)_Rootnode + 12);
                    DestroyAnsiString((NativeDiagnosticCode*)_Objptr);
                    delete(_Rootnode);
                    _Rootnode = _Node;
                } while (0U == *(byte*)((IntPtr)_Node + 45));
            }
        }

        /// <summary>
        /// Reads the head node pointer kept at +24 and returns the address of its slot at +4, the
        /// offset GetStdAheNodeParentLink uses, so the caller can read or replace that link in
        /// place.
        /// </summary>
        internal static unsafe ahe._Node** GetStdAgzHeadLink(agz* e)
        {
            return (ahe._Node**)((IntPtr)(*(ahe._Node**)((IntPtr)e + 24)) + 4);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsEqualAgzIterator(agz.const_iterator* e, agz.const_iterator* _Right)
        {
            uint owner = (uint)*(int*)((IntPtr)e + 0);
            bool hasOwner = 0U != owner;
            if (!hasOwner || (!hasOwner || !hasOwner ? 0 : (owner == *(uint*)_Right ? 1 : 0)) == 0)
                _invalid_parameter_noinfo();
            // Equal only when the second words match; the owner check has already run, so
            // comparing iterators of two different owners is reported first.
            return *(int*)((IntPtr)e + 4) == *(int*)((IntPtr)_Right + 4);
        }

        internal static unsafe sbyte* GetStdAheNodeColorFlag(ahe._Node* _Pnode)
        {
            return (sbyte*)((IntPtr)_Pnode + 44);
        }

        internal static unsafe ahe._Node** GetStdAheNodeParentLink(ahe._Node* _Pnode)
        {
            return (ahe._Node**)((IntPtr)_Pnode + 4);
        }

        /// <summary>
        /// Frees only the node memory; the allocator and count arguments are not used. The tree
        /// walks destroy the value before deleting the node, and DestroyStdAhfNodeValue keeps that
        /// order when called first.
        /// </summary>
        internal static unsafe void DeallocateStdAhfNode(ahf* e, ahe._Node* _Ptr, uint __unnamed001)
        {
            delete(_Ptr);
        }

        internal static unsafe void DestroyStdAhfNodeValue(ahf* e, ahe._Node* _Ptr)
        {
            // The value at +12 is destroyed in place and the node stays allocated.
            ahb* _Objptr = (ahb*)((IntPtr)_Ptr + 12);
            DestroyAnsiString((NativeDiagnosticCode*)_Objptr);
        }

        /// <summary>
        /// ProductIO keeps a handle word at +4, a data buffer at +36 and a status buffer at +64.
        /// </summary>
        internal static NativeDiagnosticCode* GetProductIoStatusBuffer(ProductIO* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 64);
        }

        internal static NativeDiagnosticCode* GetProductIoDataBuffer(ProductIO* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 36);
        }

        /// <summary>
        /// Only the stored word at +4 is set to 0; nothing is released here.
        /// </summary>
        internal static void ResetProductIoHandle(ProductIO* e)
        {
            *(int*)((IntPtr)e + 4) = 0;
        }

        internal static unsafe void DisposeFailedToCreateDiscreteValueException(FailedToCreateDiscreteValueException* e)
        {
            DestroyBaseException((BaseException*)e);
        }

        /// <summary>
        /// WriteProdSpecRequest layout: buffer +16, payload +44, exception pointer +72, flag byte
        /// +76. Most other request types here use buffer +8, payload +36 and exception +64, while
        /// CheckAnswerServerRequest and EraseProdSpecRequest use buffer +12 and payload +40.
        /// </summary>
        internal static NativeDiagnosticCode* GetWriteProdSpecRequestBuffer(WriteProdSpecRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 16);
        }

        internal static NativeDiagnosticCode* GetWriteProdSpecRequestPayload(WriteProdSpecRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 44);
        }

        /// <summary>
        /// Returns the stored exception pointer, null when none was set or after it was cleared.
        /// </summary>
        internal static IBaseException* GetWriteProdSpecRequestException(WriteProdSpecRequest* e)
        {
            return *(IBaseException**)((IntPtr)e + 72);
        }

        /// <summary>
        /// Only nulls the slot; the exception it pointed to is not released here, so a caller that
        /// must release it has to take it from the Get method first.
        /// </summary>
        internal static void ClearWriteProdSpecRequestException(WriteProdSpecRequest* e)
        {
            *(IBaseException**)((IntPtr)e + 72) = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsWriteProdSpecRequestFlagSet(WriteProdSpecRequest* e)
        {
            // Any nonzero byte at +76 counts as set.
            return 0 != *(byte*)((IntPtr)e + 76);
        }

        internal static NativeDiagnosticCode* GetCreateVariantClassRequestBuffer(CreateVariantClassRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetCreateVariantClassRequestPayload(CreateVariantClassRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 36);
        }

        internal static IBaseException* GetCreateVariantClassRequestException(CreateVariantClassRequest* e)
        {
            return *(IBaseException**)((IntPtr)e + 64);
        }

        internal static void ClearCreateVariantClassRequestException(CreateVariantClassRequest* e)
        {
            *(IBaseException**)((IntPtr)e + 64) = null;
        }

        /// <summary>
        /// A null pointer is a no-op. Otherwise oyp runs on the object first and its memory is
        /// released afterwards; the reverse order would pass freed memory to oyp.
        /// </summary>
        internal static void DeleteConsistencyCheckRequest(ConsistencyCheckRequest* e)
        {
            ConsistencyCheckRequest* localRequest = e;
            if (e == null)
                return;
            oyp(localRequest);
            delete((void*)localRequest);
        }

        internal static NativeDiagnosticCode* GetConsistencyCheckRequestBuffer(ConsistencyCheckRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetConsistencyCheckRequestPayload(ConsistencyCheckRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 36);
        }

        internal static IBaseException* GetConsistencyCheckRequestException(ConsistencyCheckRequest* e)
        {
            return *(IBaseException**)((IntPtr)e + 64);
        }

        internal static void ClearConsistencyCheckRequestException(ConsistencyCheckRequest* e)
        {
            *(IBaseException**)((IntPtr)e + 64) = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsConsistencyCheckRequestFlagSet(ConsistencyCheckRequest* e)
        {
            return 0 != *(byte*)((IntPtr)e + 68);
        }

        /// <summary>
        /// Same pattern as DeleteConsistencyCheckRequest, with ozo run before the memory is
        /// released.
        /// </summary>
        internal static void DeleteCheckAnswerServerRequest(CheckAnswerServerRequest* e)
        {
            CheckAnswerServerRequest* localRequest = e;
            if (e == null)
                return;
            ozo(localRequest);
            delete((void*)localRequest);
        }

        internal static NativeDiagnosticCode* GetCheckAnswerServerRequestBuffer(CheckAnswerServerRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 12);
        }

        internal static NativeDiagnosticCode* GetCheckAnswerServerRequestPayload(CheckAnswerServerRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 40);
        }

        internal static IBaseException* GetCheckAnswerServerRequestException(CheckAnswerServerRequest* e)
        {
            // For this request type the exception pointer sits at +68, four bytes later than in
            // the +64 group.
            return *(IBaseException**)((IntPtr)e + 68);
        }

        internal static NativeDiagnosticCode* GetCreateEcuSystemConfigRequestBuffer(CreateECUSystemConfigRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetCreateEcuSystemConfigRequestPayload(CreateECUSystemConfigRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 36);
        }

        internal static IBaseException* GetCreateEcuSystemConfigRequestException(CreateECUSystemConfigRequest* e)
        {
            return *(IBaseException**)((IntPtr)e + 64);
        }

        internal static void ClearCreateEcuSystemConfigRequestException(CreateECUSystemConfigRequest* e)
        {
            *(IBaseException**)((IntPtr)e + 64) = null;
        }

        /// <summary>
        /// Reads the word at +68, directly after the exception pointer, as a ConfigCreateStatus
        /// value.
        /// </summary>
        internal static ECUSystem.ConfigCreateStatus GetCreateEcuSystemConfigRequestStatus(CreateECUSystemConfigRequest* e)
        {
            return *(ECUSystem.ConfigCreateStatus*)((IntPtr)e + 68);
        }

        /// <summary>
        /// Same null check and order as the other Delete helpers, with par run before the memory is
        /// released.
        /// </summary>
        internal static void DeleteEraseProdSpecRequest(EraseProdSpecRequest* e)
        {
            EraseProdSpecRequest* localRequest = e;
            if (e == null)
                return;
            par(localRequest);
            delete((void*)localRequest);
        }

        internal static NativeDiagnosticCode* GetEraseProdSpecRequestBuffer(EraseProdSpecRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 12);
        }

        internal static NativeDiagnosticCode* GetEraseProdSpecRequestPayload(EraseProdSpecRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 40);
        }

        internal static IBaseException* GetEraseProdSpecRequestException(EraseProdSpecRequest* e)
        {
            // EraseProdSpecRequest keeps its exception pointer at +72, like WriteProdSpecRequest.
            return *(IBaseException**)((IntPtr)e + 72);
        }

        internal static void ClearEraseProdSpecRequestException(EraseProdSpecRequest* e)
        {
            *(IBaseException**)((IntPtr)e + 72) = null;
        }

        internal static NativeDiagnosticCode* GetReadOneContactableEcuRequestBuffer(ReadOneContactableECUInProductRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetReadOneContactableEcuRequestPayload(ReadOneContactableECUInProductRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 36);
        }

        internal static IBaseException* GetReadOneContactableEcuRequestException(ReadOneContactableECUInProductRequest* e)
        {
            return *(IBaseException**)((IntPtr)e + 64);
        }

        internal static void ClearReadOneContactableEcuRequestException(ReadOneContactableECUInProductRequest* e)
        {
            *(IBaseException**)((IntPtr)e + 64) = null;
        }

        internal static NativeDiagnosticCode* GetReadContactableEcusRequestBuffer(ReadContactableECUsInProductRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static NativeDiagnosticCode* GetReadContactableEcusRequestPayload(ReadContactableECUsInProductRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 36);
        }

        internal static IBaseException* GetReadContactableEcusRequestException(ReadContactableECUsInProductRequest* e)
        {
            return *(IBaseException**)((IntPtr)e + 64);
        }

        internal static void ClearReadContactableEcusRequestException(ReadContactableECUsInProductRequest* e)
        {
            *(IBaseException**)((IntPtr)e + 64) = null;
        }

        internal static unsafe NativeDiagnosticCode* GetConnectToProductRequestBuffer(ConnectToProductRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static unsafe NativeDiagnosticCode* GetConnectToProductRequestPayload(ConnectToProductRequest* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 36);
        }

        internal static unsafe IBaseException* GetConnectToProductRequestException(ConnectToProductRequest* e)
        {
            return *(IBaseException**)((IntPtr)e + 64);
        }

        internal static unsafe void ClearConnectToProductRequestException(ConnectToProductRequest* e)
        {
            *(IBaseException**)((IntPtr)e + 64) = null;
        }

        internal static unsafe void HandleVciRequests(VCIRequestHandler* e, bp* requests)
        {
        }

        /// <summary>
        /// ProductCommand layout: id +4, 16-bit code +8, product pointer +12, restore command +16,
        /// flags +20, buffer +24.
        /// </summary>
        internal static unsafe ICS_Product* GetProductCommandProduct(ProductCommand* e)
        {
            return *(ICS_Product**)((IntPtr)e + 12);
        }

        internal static unsafe int GetProductCommandId(ProductCommand* e)
        {
            return *(int*)((IntPtr)e + 4);
        }

        internal static unsafe ICommand* GetProductCommandRestoreCommand(ProductCommand* e)
        {
            return *(ICommand**)((IntPtr)e + 16);
        }

        /// <summary>
        /// Overwrites the restore-command pointer; the previous one is not released here.
        /// </summary>
        internal static unsafe void SetProductCommandRestoreCommand(
          ProductCommand* e,
          ICommand* restoreCommand)
        {
            *(ICommand**)((IntPtr)e + 16) = restoreCommand;
        }

        internal static unsafe ushort GetProductCommandCode(ProductCommand* e)
        {
            return *(ushort*)((IntPtr)e + 8);
        }

        internal static unsafe uint GetProductCommandFlags(ProductCommand* e)
        {
            return *(uint*)((IntPtr)e + 20);
        }

        internal static unsafe void InterpretProductCommandResult(
      ProductCommand* e,
      ProductResultInterpreter* prodResInterpret)
        {
            // Passes the id at +4 and the product pointer at +12, the slots GetProductCommandId
            // and GetProductCommandProduct read, to osz together with the interpreter.
            osz(prodResInterpret, *(int*)((IntPtr)e + 4), *(ICS_Product**)((IntPtr)e + 12));
        }

        internal static unsafe NativeDiagnosticCode* GetProductCommandBuffer(ProductCommand* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 24);
        }

        /// <summary>
        /// VariantExecution keeps a header buffer at +4 and a wide string at +32.
        /// </summary>
        internal static unsafe NativeString* GetVariantExecutionStateBuffer(VariantExecution* e)
        {
            return (NativeString*)((IntPtr)e + 32);
        }

        internal static unsafe NativeDiagnosticCode* GetVariantExecutionHeaderBuffer(VariantExecution* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 4);
        }

        /// <summary>
        /// An SDP3String holds its wide string at +4; this and the following helpers work on that
        /// inner string and return e so calls can be chained.
        /// </summary>
        internal static unsafe SDP3String* AssignSdp3StringFromBuffer(SDP3String* e, NativeString* other)
        {
            NativeString* szPtr = (NativeString*)((IntPtr)e + 4);
            AssignWideString(szPtr, other);
            return e;
        }

        /// <summary>
        /// Self-assignment is skipped, so AssignWideString is never given the same buffer as source and target.
        /// Returns e either way, so calls can be chained.
        /// </summary>
        internal static unsafe SDP3String* AssignSdp3String(SDP3String* e, SDP3String* other)
        {
            if (other != e)
            {
                NativeString* szPtr1 = (NativeString*)((IntPtr)e + 4);
                NativeString* szPtr2 = (NativeString*)((IntPtr)other + 4);
                AssignWideString(szPtr1, szPtr2);
            }
            return e;
        }

        internal static unsafe SDP3String* AppendSdp3StringBuffer(SDP3String* e, NativeString* other)
        {
            NativeString* szPtr = (NativeString*)((IntPtr)e + 4);
            AppendWideString(szPtr, other);
            return e;
        }

        internal static unsafe SDP3String* AppendSdp3StringChars(SDP3String* e, char* other)
        {
            NativeString* szPtr = (NativeString*)((IntPtr)e + 4);
            AppendWideString(szPtr, other);
            return e;
        }

        /// <summary>
        /// Both operands are reached at +4, so other must be a full SDP3String; a bare NativeString
        /// goes through AppendSdp3StringBuffer instead.
        /// </summary>
        internal static unsafe SDP3String* AppendSdp3String(SDP3String* e, SDP3String* other)
        {
            NativeString* szPtr1 = (NativeString*)((IntPtr)e + 4);
            NativeString* szPtr2 = (NativeString*)((IntPtr)other + 4);
            AppendWideString(szPtr1, szPtr2);
            return e;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsNotEqualZuIterator(zu* e, zu* _Right)
        {
            uint owner = (uint)*(int*)e;
            // When the first word equals this constant the owner check is skipped and only
            // positions are compared; any other first word gets the same zero-or-mismatch check as
            // the other iterator comparisons.
            if (owner != 4294967292U)
            {
                bool hasOwner = 0U != owner;
                if (!hasOwner || (!hasOwner || !hasOwner ? 0 : (owner == *(uint*)_Right ? 1 : 0)) == 0)
                    _invalid_parameter_noinfo();
            }
            return (int)*(uint*)((IntPtr)e + 4) != *(int*)((IntPtr)_Right + 4);
        }

        /// <summary>
        /// Service layout: name buffer +4, state buffer +32, presenter +88, receiver +92,
        /// model-wrapper handle +96, user service +184.
        /// </summary>
        internal static unsafe NativeDiagnosticCode* GetServiceStateBuffer(Service* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 32);
        }

        internal static unsafe NativeDiagnosticCode* GetServiceNameBuffer(Service* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 4);
        }

        internal static unsafe IBCUserService* GetServiceUserService(Service* e)
        {
            return *(IBCUserService**)((IntPtr)e + 184);
        }

        internal static unsafe void DisposeWorkspaceNameIs(WorkspaceNameIs* e)
        {
            DestroyAnsiString((NativeDiagnosticCode*)e);
        }

        internal static unsafe IPresenter* GetServicePresenter(Service* e)
        {
            return *(IPresenter**)((IntPtr)e + 88);
        }

        internal static unsafe IReceiver* GetServiceReceiver(Service* e)
        {
            return *(IReceiver**)((IntPtr)e + 92);
        }

        internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper GetServiceModelWrapper(Service* e)
        {
            // The word at +96 holds a GCHandle; its target is cast to IModelWrapper, so a null
            // target gives null and a target of another type throws InvalidCastException. The
            // handle stays allocated.
            IntPtr handle = new IntPtr(*(int*)((IntPtr)e + 96));
            GCHandle gcHandle = (GCHandle)handle;
            return (Ixrano.Sdp.UserFramework.IModelWrapper)gcHandle.Target;
        }

        [DebuggerStepThrough]
        internal static unsafe void FreeGcHandle(da* e)
        {
            // The handle value is read before it is freed, because Free needs it; the slot is then
            // set to 0 so it no longer names a freed handle.
            IntPtr handle = new IntPtr(*(int*)e);
            GCHandle gcHandle = (GCHandle)handle;
            gcHandle.Free();
            *(int*)e = 0;
        }

        internal static unsafe void DestroyStdAhz(ahz* e)
        {
            delete(*(int*)e);
        }

        internal static unsafe void DestroyStdAif(aif* e)
        {
            delete(*(int*)e);
        }

        internal static unsafe ahz* AllocateStdAhzContainer(ahz* e, ahu* _Al)
        {
            // Allocates a 4-byte block, stores e in its only word and stores the block in e's
            // first word, so owner and block point at each other; if @new returns null, e's first
            // word becomes null. The finally frees the block only if an exception escapes before
            // constructed is set; otherwise e owns it until DestroyStdAhz frees it through that
            // first word.
            void* memory = @new(4u);
            _Aux_cont* container = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    *(void**)memory = e;
                    container = (_Aux_cont*)memory;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    delete(memory, memory);
            }
            *(_Aux_cont**)e = container;
            return e;
        }

        internal static unsafe void DeallocateStdAihNode(aih* e, aig._Node* _Ptr, uint __unnamed001)
        {
            delete(_Ptr);
        }

        /// <summary>
        /// Same scheme as AllocateStdAhzContainer; DestroyStdAif frees the block through e's first
        /// word.
        /// </summary>
        internal static unsafe aif* AllocateStdAifContainer(aif* e, aia* _Al)
        {
            void* memory = @new(4u);
            _Aux_cont* container = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    *(void**)memory = e;
                    container = (_Aux_cont*)memory;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    delete(memory, memory);
            }
            *(_Aux_cont**)e = container;
            return e;
        }

        internal static unsafe void DeallocateStdAiiNode(aii* e, di._Node* _Ptr, uint __unnamed001)
        {
            delete(_Ptr);
        }

        internal static unsafe void DestroyStdAiqValue(aiq* e)
        {
            DestroyAnsiString((NativeDiagnosticCode*)e);
        }

        /// <summary>
        /// Same owner check as the other iterator helpers; for the same two iterators,
        /// IsEqualAimIterator and IsNotEqualAimIterator always give opposite results.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsEqualAimIterator(aim.const_iterator* e, aim.const_iterator* _Right)
        {
            uint owner = (uint)*(int*)((IntPtr)e + 0);
            bool hasOwner = 0U != owner;
            if (!hasOwner || (!hasOwner || !hasOwner ? 0 : (owner == *(uint*)_Right ? 1 : 0)) == 0)
                _invalid_parameter_noinfo();
            return (int)*(uint*)((IntPtr)e + 4) == *(int*)((IntPtr)_Right + 4);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsNotEqualAimIterator(aim.const_iterator* e, aim.const_iterator* _Right)
        {
            uint owner = (uint)*(int*)((IntPtr)e + 0);
            bool hasOwner = 0U != owner;
            if (!hasOwner || (!hasOwner || !hasOwner ? 0 : (owner == *(uint*)_Right ? 1 : 0)) == 0)
                _invalid_parameter_noinfo();
            return (int)*(uint*)((IntPtr)e + 4) != *(int*)((IntPtr)_Right + 4);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool IsEqualAinIterator(ain.const_iterator* e, ain.const_iterator* _Right)
        {
            uint owner = (uint)*(int*)((IntPtr)e + 0);
            bool hasOwner = 0U != owner;
            if (!hasOwner || (!hasOwner || !hasOwner ? 0 : (owner == *(uint*)_Right ? 1 : 0)) == 0)
                _invalid_parameter_noinfo();
            return (int)*(uint*)((IntPtr)e + 4) == *(int*)((IntPtr)_Right + 4);
        }

        internal static unsafe void DestroyStdAiv(aiv* e)
        {
            delete(*(int*)e);
        }

        internal static unsafe void DestroyStdAiw(aiw* e)
        {
            delete(*(int*)e);
        }

        internal static unsafe void DestroyStdAjc(ajc* e)
        {
            delete(*(int*)e);
        }

        /// <summary>
        /// Node layout for ajd trees: left +0, parent +4, right +8, value from +12, color +128, nil
        /// +129, leaving 116 bytes between the value's start and the color byte, against 32 for ahe
        /// nodes.
        /// </summary>
        internal static unsafe sbyte* GetStdAjdNodeIsNilFlag(ajd._Node* _Pnode)
        {
            return (sbyte*)((IntPtr)_Pnode + 129);
        }

        internal static unsafe ajd._Node** GetStdAjdNodeLeftLink(ajd._Node* _Pnode)
        {
            return (ajd._Node**)((IntPtr)_Pnode + 0);
        }

        internal static unsafe ajd._Node** GetStdAjdNodeRightLink(ajd._Node* _Pnode)
        {
            return (ajd._Node**)((IntPtr)_Pnode + 8);
        }

        /// <summary>
        /// Reads the head node at +24 and returns its slot at +4, the offset
        /// GetStdAjdNodeParentLink uses for ajd nodes.
        /// </summary>
        internal static unsafe ajd._Node** GetStdAinHeadLink(ain* e)
        {
            return (ajd._Node**)((IntPtr)(*(ajd._Node**)((IntPtr)e + 24)) + 4);
        }

        /// <summary>
        /// aje nodes share the link offsets but keep color at +48 and nil at +49, 36 bytes after
        /// the value's start.
        /// </summary>
        internal static unsafe sbyte* GetStdAjeNodeColorFlag(aje._Node* _Pnode)
        {
            return (sbyte*)((IntPtr)_Pnode + 48);
        }

        internal static unsafe sbyte* GetStdAjeNodeIsNilFlag(aje._Node* _Pnode)
        {
            return (sbyte*)((IntPtr)_Pnode + 49);
        }

        internal static unsafe aje._Node** GetStdAjeNodeLeftLink(aje._Node* _Pnode)
        {
            return (aje._Node**)((IntPtr)_Pnode + 0);
        }

        internal static unsafe aje._Node** GetStdAjeNodeParentLink(aje._Node* _Pnode)
        {
            return (aje._Node**)((IntPtr)_Pnode + 4);
        }

        internal static unsafe aje._Node** GetStdAjeNodeRightLink(aje._Node* _Pnode)
        {
            return (aje._Node**)((IntPtr)_Pnode + 8);
        }

        /// <summary>
        /// Same head lookup as GetStdAinHeadLink, for the aje nodes of an aim tree.
        /// </summary>
        internal static unsafe aje._Node** GetStdAimHeadLink(aim* e)
        {
            return (aje._Node**)((IntPtr)(*(aje._Node**)((IntPtr)e + 24)) + 4);
        }

        internal static unsafe void DeallocateStdAjgNode(ajg* e, aje._Node* _Ptr, uint __unnamed001)
        {
            delete(_Ptr);
        }

        internal static unsafe void DestroyStdAjgNodeValue(ajg* e, aje._Node* _Ptr)
        {
            // Destroys the value at +12 in place through DestroyAnsiString, as DestroyStdAimTree
            // does; the node itself stays allocated.
            aiq* value = (aiq*)((IntPtr)_Ptr + 12);
            DestroyAnsiString((NativeDiagnosticCode*)value);
        }

        /// <summary>
        /// Same scheme as AllocateStdAhzContainer; DestroyStdAjc frees the block through e's first
        /// word.
        /// </summary>
        internal static unsafe ajc* AllocateStdAjcContainer(ajc* e, aix* _Al)
        {
            void* memory = @new(4u);
            _Aux_cont* container = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    *(void**)memory = e;
                    container = (_Aux_cont*)memory;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    delete(memory, memory);
            }
            *(_Aux_cont**)e = container;
            return e;
        }

        internal static unsafe sbyte* GetStdAjdNodeColorFlag(ajd._Node* _Pnode)
        {
            return (sbyte*)((IntPtr)_Pnode + 128);
        }

        internal static unsafe ajd._Node** GetStdAjdNodeParentLink(ajd._Node* _Pnode)
        {
            return (ajd._Node**)((IntPtr)_Pnode + 4);
        }

        internal static unsafe void DeallocateStdAjhNode(ajh* e, ajd._Node* _Ptr, uint __unnamed001)
        {
            delete(_Ptr);
        }

        internal static unsafe void DeallocateStdAjiNode(aji* e, ajf._Node* _Ptr, uint __unnamed001)
        {
            delete(_Ptr);
        }

        /// <summary>
        /// Returns at once when the root's nil byte at +129 is set; otherwise walks like
        /// DestroyStdAgzTree, reading the left link before each node is deleted.
        /// </summary>
        internal static unsafe void DestroyStdAinTree(ain* e, ajd._Node* _Rootnode)
        {
            ajd._Node* _Node = _Rootnode;
            if (*(sbyte*)((IntPtr)_Rootnode + 129) != 0)
                return;
            do
            {
                DestroyStdAinTree(e, *(ajd._Node**)((IntPtr)_Node + 8));
                _Node = *(ajd._Node**)((IntPtr)_Node + 0);
                // The value at +12 goes through pgs, not DestroyAnsiString as in the other tree walks.
                pgs((ais*)((IntPtr)_Rootnode + 12));
                delete(_Rootnode);
                _Rootnode = _Node;
            } while (*(sbyte*)((IntPtr)_Node + 129) == 0);
        }

        internal static unsafe void DestroyStdAjhNodeValue(ajh* e, ajd._Node* _Ptr)
        {
            // Runs pgs on the value at +12, the same call the ain tree walk uses; the node stays
            // allocated.
            pgs((ais*)((IntPtr)_Ptr + 12));
        }

        /// <summary>
        /// Same walk again, with the sentinel flag at +49 and the value at +12 released through DestroyAnsiString
        /// before its node is deleted.
        /// </summary>
        internal static unsafe void DestroyStdAimTree(aim* e, aje._Node* _Rootnode)
        {
            aje._Node* _Node = _Rootnode;
            if (*(sbyte*)((IntPtr)_Rootnode + 49) != 0)
                return;
            do
            {
                DestroyStdAimTree(e, *(aje._Node**)((IntPtr)_Node + 8));
                // The left link is read at offset 0 through the node pointer before that node is
                // deleted.
                _Node = *(aje._Node**)_Node;
                aiq* value = (aiq*)((IntPtr)_Rootnode + 12);
                DestroyAnsiString((NativeDiagnosticCode*)value);
                delete(_Rootnode);
                _Rootnode = _Node;
            } while (*(sbyte*)((IntPtr)_Node + 49) == 0);
        }

        internal static unsafe void InitializeReceiver(Receiver* e)
        {
        }

        internal static unsafe void ShutdownReceiver(Receiver* e)
        {
        }

        /// <summary>
        /// Receiver keeps its buffer at +8 and a presenter pointer at +36.
        /// </summary>
        internal static unsafe NativeDiagnosticCode* GetReceiverBuffer(Receiver* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 8);
        }

        internal static unsafe IPresenter* GetReceiverPresenter(Receiver* e)
        {
            return *(IPresenter**)((IntPtr)e + 36);
        }

        /// <summary>
        /// Stores r in the slot at +4 that GetPresenterReceiver reads; the service pointer sits
        /// next to it at +8.
        /// </summary>
        internal static unsafe void SetPresenterReceiver(UserFramework2.Presenter.PresenterBase* e, IReceiver* r)
        {
            *(IReceiver**)((IntPtr)e + 4) = r;
        }

        internal static unsafe IReceiver* GetPresenterReceiver(UserFramework2.Presenter.PresenterBase* e)
        {
            return *(IReceiver**)((IntPtr)e + 4);
        }

        internal static unsafe IService* GetPresenterService(UserFramework2.Presenter.PresenterBase* e)
        {
            return *(IService**)((IntPtr)e + 8);
        }

        /// <summary>
        /// Workspace layout: buffers at +32 and +60, window handle at +88, nested workspace pointer
        /// at +92.
        /// </summary>
        internal static unsafe IWorkspace* GetWorkspaceNestedWorkspace(Workspace* e)
        {
            return *(IWorkspace**)((IntPtr)e + 92);
        }

        internal static unsafe NativeDiagnosticCode* GetWorkspaceBuffer60(Workspace* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 60);
        }

        internal static unsafe NativeDiagnosticCode* GetWorkspaceBuffer32(Workspace* e)
        {
            return (NativeDiagnosticCode*)((IntPtr)e + 32);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool ShowWorkspaceDialog(Workspace* e)
        {
            // The word at +88 holds a GCHandle; when its target is not a WPF Window, the cast
            // gives null and the method returns false without showing anything.
            IntPtr handle = new IntPtr(*(int*)((IntPtr)e + 88));
            GCHandle gcHandle = (GCHandle)handle;
            System.Windows.Window window = gcHandle.Target as System.Windows.Window;
            if (null != window)
            {
                // An owner that is already set is kept. Otherwise the main window becomes the
                // owner only while it is visible; when it is hidden, Topmost is set so the dialog
                // cannot end up behind other windows.
                if (window.Owner == null)
                {
                    System.Windows.Application current = System.Windows.Application.Current;
                    if (current.MainWindow.IsVisible)
                    {
                        window.Owner = current.MainWindow;
                    }
                    else
                    {
                        window.Topmost = true;
                    }
                }
                // ShowDialog blocks until the window closes.
                window.ShowDialog();
                bool? dialogResult = window.DialogResult;
                // Only an explicit true result counts; false and an unset DialogResult both return
                // false.
                return dialogResult.HasValue && dialogResult.Value;
            }
            return false;
        }

        /// <summary>
        /// Searches the WPF logical tree from current depth-first, checking each node before its
        /// children, for the first ContentControl whose string content carries a tag equal to name;
        /// returns null when nothing matches.
        /// </summary>
        internal static unsafe System.Windows.Controls.ContentControl FindTaggedContentControl(Workspace* e, NativeDiagnosticCode* name, object current)
        {
            System.Windows.Controls.ContentControl contentControl = current as System.Windows.Controls.ContentControl;
            if (null != contentControl && contentControl.Content != null)
            {
                string content = contentControl.Content as string;
                // Contains is a case-sensitive ordinal check, so content with a lowercase marker
                // does not qualify.
                if (content != null && content.Contains("BC=") == true)
                {
                    // The content must split into exactly four non-empty parts, and the fourth is
                    // compared: "BC=Main;ID=Panel" gives BC, Main, ID, Panel and matches when name
                    // is "Panel", while "BC=Main" gives two parts and is skipped.
                    string[] parts = content.Split(new char[2]
          {
            ';',
            '='
          }, StringSplitOptions.RemoveEmptyEntries);
                    if (4 == parts.Length)
                    {
                        string tagValue = parts[3];
                        // name is rebuilt as a managed string on every comparison, and == compares
                        // ordinally and case-sensitively.
                        if (tagValue == new string(GetAnsiBegin(name)))
                            return contentControl;
                    }
                }
            }
            // Controls whose content did not match are still searched below; children that are not
            // DependencyObjects, such as plain strings, fail the checks above and return null.
            if (current is System.Windows.DependencyObject &&
                current as System.Windows.DependencyObject != null)
            {
                foreach (object child in System.Windows.LogicalTreeHelper.GetChildren((System.Windows.DependencyObject)current))
                {
                    // The first match in a child subtree is returned at once, so earlier siblings
                    // take precedence over later ones.
                    System.Windows.Controls.ContentControl found = FindTaggedContentControl(e, name, child);
                    if (null != found)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Same traversal as FindTaggedContentControl, but matches on the control's Name, compared
        /// case-sensitively with name; the first match found is returned, otherwise null.
        /// </summary>
        internal static unsafe System.Windows.Controls.ContentControl FindNamedContentControl(
          Workspace* e,
          NativeDiagnosticCode* name,
          object current)
        {
            System.Windows.Controls.ContentControl contentControl = current as System.Windows.Controls.ContentControl;
            if (null != contentControl && contentControl.Name != null && contentControl.Name == new string(GetAnsiBegin(name)))
                return contentControl;
            if (current as System.Windows.DependencyObject != null)
            {
                foreach (object child in System.Windows.LogicalTreeHelper.GetChildren((System.Windows.DependencyObject)current))
                {
                    System.Windows.Controls.ContentControl found = FindNamedContentControl(e, name, child);
                    if (null != found)
                        return found;
                }
            }
            return null;
        }
    }
}
