/*
 * Exposes a native product manager and its product to callers through static accessors that read
 * and write fields at fixed byte offsets in raw memory. The manager is created lazily and cached
 * in djv. Its methods reach three objects: the snapshot control pointer at 0x5C, the handler slot
 * at 0x58 and the product pointer at 0x18. Product accessors forward to the specification at
 * offset 8, to the physical product at 20, or to a managed wrapper reached through a GCHandle
 * stored at 0x210. The remaining helpers build and compare container iterators, link containers to
 * proxies, copy-assign a vector of 28-byte string elements, and manage GCHandle holders, which
 * must be allocated before a target is set and freed once.
 */
using System;
using System.Runtime.InteropServices;
using Std;

internal partial class Module1
{
    internal static unsafe Product2.ent.ProductMgr* GetOrCreateProductManager()
    {
        if (djv == null)
        {
            // 0xBC is 188 bytes: the highest field touched here is the int at 0xB8, and 0xB8 + 4 =
            // 0xBC.
            Product2.ent.ProductMgr* allocated = (Product2.ent.ProductMgr*)@new(0xBCu);
            bool constructed = false;
            Product2.ent.ProductMgr* created = null;
            // constructed only turns true once ConstructProductMgr has returned. If the constructor throws, the
            // finally block frees the raw block, so no memory is held by a half-built manager.
            try
            {
                if (allocated != null)
                {
                    created = ConstructProductMgr(allocated);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(allocated);
                }
            }
            // djv is written only after the try/finally completes, so a throwing constructor
            // leaves the cache untouched.
            djv = created;
        }
        return djv;
    }
    internal static unsafe void ReleaseProductManager(Product2.ent.ProductMgr* manager)
    {
        return;
    }
    /// <summary>
    /// Any nonzero byte at offset 4 counts as set, not only the 1 that SetFlagSet4 writes.
    /// </summary>
    internal static unsafe bool IsFlagSet4(Product2.ent.ProductMgr* manager)
    {
        return *(sbyte*)((int)manager + 4) != (sbyte)0;
    }
    internal static unsafe void SetFlagSet4(Product2.ent.ProductMgr* manager)
    {
        *(sbyte*)((int)manager + 4) = (sbyte)1;
        // The byte is written before the snapshot control's flags are reset. The pointer at 0x5C
        // must already refer to a snapshot control.
        ResetFlags(*(Product2.ent.SnapshotContentControl**)((int)manager + 0x5Cu));
    }
    /// <summary>
    /// ClearFlag5, SetFlag5 and IsFlag5Set share the single byte at offset 5, next to the offset-4
    /// flag.
    /// </summary>
    internal static unsafe void ClearFlag5(Product2.ent.ProductMgr* manager)
    {
        *(sbyte*)((int)manager + 5) = (sbyte)0;
    }
    internal static unsafe void SetFlag5(Product2.ent.ProductMgr* manager)
    {
        *(sbyte*)((int)manager + 5) = (sbyte)1;
    }
    internal static unsafe bool IsFlag5Set(Product2.ent.ProductMgr* manager)
    {
        return *(sbyte*)((int)manager + 5) != (sbyte)0;
    }
    internal static unsafe void ReleaseHandler(Product2.ent.ProductMgr* manager)
    {
        // Reads the same 0x58 slot that SetHandler writes and skips the call when it is zero. The
        // slot is not cleared afterwards, so a repeated call passes the same value again.
        uint handler = *(uint*)((int)manager + 0x58u);
        if (handler != 0u)
            mea(handler);
    }
    internal static unsafe void ReleaseHandlerAlt(Product2.ent.ProductMgr* manager)
    {
        // Same slot and zero check as ReleaseHandler, but the value goes to meb instead of mea.
        uint handler = *(uint*)((int)manager + 0x58u);
        if (handler != 0u)
            meb(handler);
    }
    /// <summary>
    /// Overwrites the 0x58 slot without passing the previous value to mea or meb, so any release of
    /// the old handler has to happen before this call.
    /// </summary>
    internal static unsafe void SetHandler(Product2.ent.ProductMgr* manager, Product2.ent.VehicleStatusRequestHandler* handler)
    {
        *(void**)((int)manager + 0x58u) = handler;
    }
    /// <summary>
    /// StartRequests and StopRequests move the active count on the snapshot control at 0x5C up and
    /// down; HasPendingRequests reads that same count.
    /// </summary>
    internal static unsafe void StartRequests(Product2.ent.ProductMgr* manager)
    {
        IncrementActiveCount(*(Product2.ent.SnapshotContentControl**)((int)manager + 0x5Cu));
    }
    internal static unsafe void StopRequests(Product2.ent.ProductMgr* manager)
    {
        DecrementActiveCount(*(Product2.ent.SnapshotContentControl**)((int)manager + 0x5Cu));
    }
    internal static unsafe bool HasPendingRequests(Product2.ent.ProductMgr* manager)
    {
        // The test is strictly greater than zero. After more stops than starts the count is
        // negative, for example -1, and that reads as no pending requests.
        return GetActiveCount(*(Product2.ent.SnapshotContentControl**)((int)manager + 0x5Cu)) > 0;
    }
    internal static unsafe bool IsRequestComplete(Product2.ent.ProductMgr* manager)
    {
        // Completion and failure are separate flags on the snapshot control, so both can be read
        // independently after a request.
        return IsFlagFourteenSet(*(Product2.ent.SnapshotContentControl**)((int)manager + 0x5Cu));
    }
    internal static unsafe bool IsRequestFailed(Product2.ent.ProductMgr* manager)
    {
        return IsFlagSixteenSet(*(Product2.ent.SnapshotContentControl**)((int)manager + 0x5Cu));
    }
    internal static unsafe Product2.IProduct* GetCurrentProduct(Product2.ent.ProductMgr* manager)
    {
        // The pointer at 0x18 is handed out typed as the IProduct interface, while the accessors
        // below read the same slot as the native Product.
        return *(Product2.IProduct**)((int)manager + 0x18u);
    }
    internal static unsafe void SetComplNr(Product2.ent.ProductMgr* manager, Std.uw* ECUSys_ComplNr)
    {
        // SetComplNr and the three product tests forward the product at 0x18 unchanged; none of
        // them checks that a product is present.
        lbm(*(Product2.ent.Product**)((int)manager + 0x18u), ECUSys_ComplNr);
    }
    internal static unsafe bool IsProductLoaded(Product2.ent.ProductMgr* manager)
    {
        return lcq(*(Product2.ent.Product**)((int)manager + 0x18u));
    }
    internal static unsafe bool IsProductValid(Product2.ent.ProductMgr* manager)
    {
        return lcr(*(Product2.ent.Product**)((int)manager + 0x18u));
    }
    internal static unsafe bool IsProductReady(Product2.ent.ProductMgr* manager)
    {
        return lcs(*(Product2.ent.Product**)((int)manager + 0x18u));
    }
    internal static unsafe Std.od* GetProductList(Product2.ent.ProductMgr* manager)
    {
        // Resolves to an address inside the product, product + 52. For a product at P the caller
        // gets P + 52, which is a view into the product and is valid only as long as that product
        // is.
        return GetErrorList(*(Product2.ent.Product**)((int)manager + 0x18u));
    }
    internal static unsafe rfw.PLC* FindPlc(Product2.ent.ProductMgr* manager, Std.NativeDiagnosticCode* name)
    {
        // Uses the int stored at 0x14 rather than the product at 0x18. FindCondition and
        // GetOrCreateRebuild read the same 0x14 value.
        return FindPlcByName(*(int*)((int)manager + 0x14u), name);
    }
    internal static unsafe Std.jx* GetProductStrings(Product2.ent.ProductMgr* manager)
    {
        // Goes product at 0x18, then chassis specification at 0x1E4, then its ECU block list.
        return GetEcuBlockList(*(Product2.ent.Product**)((int)manager + 0x18u));
    }
    internal static unsafe Product2.ent.ExternalProductRebuild* GetOrCreateRebuild(Product2.ent.ProductMgr* manager)
    {
        // The rebuild object is created once per manager and cached at 0x54. If @new yields null,
        // the slot stays null and a later call retries.
        if (*(void**)((int)manager + 0x54u) == null)
        {
            Product2.ent.ExternalProductRebuild* allocated = (Product2.ent.ExternalProductRebuild*)@new(0x98u);
            bool constructed = false;
            Product2.ent.ExternalProductRebuild* created = null;
            try
            {
                if (allocated != null)
                {
                    // msy receives the int at 0x14, and its result is the second argument to the
                    // rebuild constructor.
                    created = ConstructExternalProductRebuild(allocated, msy(*(int*)((int)manager + 0x14u)));
                }
                // If ConstructExternalProductRebuild throws, constructed stays false and the finally block frees the block;
                // offset 0x54 is then left unchanged.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(allocated);
                }
            }
            *(Product2.ent.ExternalProductRebuild**)((int)manager + 0x54u) = created;
        }
        return *(Product2.ent.ExternalProductRebuild**)((int)manager + 0x54u);
    }
    internal static unsafe Product2.ent.SnapshotContentControl* GetSnapshotControl(Product2.ent.ProductMgr* manager)
    {
        // Returns the same snapshot control that the request and flag methods use, so callers act
        // on shared state and not on a copy.
        return *(Product2.ent.SnapshotContentControl**)((int)manager + 0x5Cu);
    }
    internal static unsafe Std.tu* FindCondition(Product2.ent.ProductMgr* manager, Std.NativeDiagnosticCode* conditionType)
    {
        return mtd(*(int*)((int)manager + 0x14u), conditionType);
    }
    /// <summary>
    /// The total at 0xB4 and the current step at 0xB8 are stored exactly as given. Nothing here
    /// keeps the step within the total or non-negative.
    /// </summary>
    internal static unsafe void SetSteps(Product2.ent.ProductMgr* manager, int steps)
    {
        *(int*)((int)manager + 0xB4u) = steps;
    }
    internal static unsafe void SetStep(Product2.ent.ProductMgr* manager, int step)
    {
        *(int*)((int)manager + 0xB8u) = step;
    }
    internal static unsafe int GetSteps(Product2.ent.ProductMgr* manager)
    {
        return *(int*)((int)manager + 0xB4u);
    }
    internal static unsafe int GetStep(Product2.ent.ProductMgr* manager)
    {
        return *(int*)((int)manager + 0xB8u);
    }
    internal static unsafe bool AreIteratorsEqual(Std.tq.tr* iterator, Std.tq.tr* _Right)
    {
        // The first word of an iterator identifies its container. _invalid_parameter_noinfo is
        // reached when the left iterator has none or when the two name different containers.
        uint container = *(uint*)iterator;
        if (container == 0u || container != *(uint*)_Right)
            _invalid_parameter_noinfo();
        // Compares the position words at offset 4. The result is true when they differ and false
        // when they match, so callers receive an inequality answer.
        return *(int*)((int)iterator + 4) != *(int*)((int)_Right + 4);
    }
    /// <summary>
    /// Same container check and position comparison as AreIteratorsEqual, for the tv iterator type.
    /// </summary>
    internal static unsafe bool AreTvIteratorsEqual(Std.tu.tv* iterator, Std.tu.tv* _Right)
    {
        uint container = *(uint*)iterator;
        if (container == 0u || container != *(uint*)_Right)
            _invalid_parameter_noinfo();
        return *(int*)((int)iterator + 4) != *(int*)((int)_Right + 4);
    }
    internal static unsafe void FreeProxy(Std.ug* owner)
    {
        // Each FreeProxy overload deletes the block whose pointer sits in the owner's first word
        // and leaves that word holding the old pointer.
        delete(*(void**)owner);
    }
    internal static unsafe void FreeProxy(Std.uh* owner)
    {
        delete(*(void**)owner);
    }
    internal static unsafe void FreeProxy(Std.un* owner)
    {
        delete(*(void**)owner);
    }
    internal static unsafe void FreeProxy(Std.uo* owner)
    {
        delete(*(void**)owner);
    }
    internal static unsafe Std.ug* AllocateProxy(Std.ug* owner, Std.ua* _Al)
    {
        // The proxy is a single 4-byte word that points back at its owner. Storing it in the
        // owner's first word afterwards makes the link run both ways.
        void* allocated = @new(0x4u);
        bool constructed = false;
        Std._Aux_cont* proxy = null;
        try
        {
            if (allocated != null)
            {
                *(void**)allocated = owner;
                proxy = (Std._Aux_cont*)allocated;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                // Only reached if the try block throws. The owner's first word has not been
                // written yet at that point, so the owner stays as it was.
                delete(allocated, allocated);
            }
        }
        *(Std._Aux_cont**)owner = proxy;
        // If @new yielded null, proxy stays null and the owner's first word is set to null.
        return owner;
    }
    internal static unsafe void FreeNode(Std.us* owner, Std.up._Node* _Ptr, uint count)
    {
        // The node block at _Ptr is released with a single delete.
        delete(_Ptr);
    }
    /// <summary>
    /// Identical to the ug overload apart from the owner and allocator types; the same link and
    /// cleanup rules apply.
    /// </summary>
    internal static unsafe Std.uh* AllocateProxy(Std.uh* owner, Std.mw* _Al)
    {
        void* allocated = @new(0x4u);
        bool constructed = false;
        Std._Aux_cont* proxy = null;
        try
        {
            if (allocated != null)
            {
                *(void**)allocated = owner;
                proxy = (Std._Aux_cont*)allocated;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(allocated, allocated);
            }
        }
        *(Std._Aux_cont**)owner = proxy;
        return owner;
    }
    internal static unsafe void FreeNode(Std.ut* owner, Std.uq._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    /// <summary>
    /// Third copy of the proxy allocation pattern, for the un owner type.
    /// </summary>
    internal static unsafe Std.un* AllocateProxy(Std.un* owner, Std.ui* _Al)
    {
        void* allocated = @new(0x4u);
        bool constructed = false;
        Std._Aux_cont* proxy = null;
        try
        {
            if (allocated != null)
            {
                *(void**)allocated = owner;
                proxy = (Std._Aux_cont*)allocated;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(allocated, allocated);
            }
        }
        *(Std._Aux_cont**)owner = proxy;
        return owner;
    }
    internal static unsafe void FreeNode(Std.uu* owner, Std.sz._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    internal static unsafe void InsertRange(Std.sd* list, Std.sd.se _Where, Std.sd.se _First, Std.sd.se _Last)
    {
        // The default forward_iterator_tag carries no data. It only selects the InsertForwardRange
        // overload that treats the range as forward iterators.
        Std.forward_iterator_tag tag = default(Std.forward_iterator_tag);
        InsertForwardRange(list, _Where, _First, _Last, tag);
    }
    internal static unsafe void ResetProduct(Product2.ent.Product* product)
    {
        return;
    }
    internal static unsafe void SetEvaluatedSops2(Product2.ent.Product* product, sops.ISops* sops)
    {
        // The native specification is updated first, then the managed wrapper. The wrapper is
        // reached by turning the int at 0x210 back into a GCHandle.
        SetPrimarySops(*(Product2.ent.ProductSpecification**)((int)product + 8), sops);
        // A zero or freed handle value throws on conversion. A target of any other type makes the
        // cast on the next line throw InvalidCastException.
        GCHandle wrapperHandle = (GCHandle)new IntPtr(*(int*)((int)product + 0x210u));
        ((Ixrano.Sdp.ProductWrapper.Enterprise.Product)wrapperHandle.Target).SetEvaluatedSops(sops);
    }
    internal static unsafe sops.ISops* GetSops(Product2.ent.Product* product)
    {
        return GetPrimarySops(*(Product2.ent.ProductSpecification**)((int)product + 8));
    }
    internal static unsafe bool HasSops(Product2.ent.Product* product)
    {
        // True exactly when the primary sops pointer held by the specification is non-null.
        return GetPrimarySops(*(Product2.ent.ProductSpecification**)((int)product + 8)) != null;
    }
    internal static unsafe sops.ISops* GetSopsByHolder(Product2.ent.Product* product, Product2.ent.ProductSpecification.SopsHolder primOrSec)
    {
        return GetSopsByHolder(*(Product2.ent.ProductSpecification**)((int)product + 8), primOrSec);
    }
    internal static unsafe sops.ISops* GetSecondarySops(Product2.ent.Product* product)
    {
        // Reads the secondary sops through neo on the specification at offset 8.
        return neo(*(Product2.ent.ProductSpecification**)((int)product + 8));
    }
    internal static unsafe bool HasSecondarySops(Product2.ent.Product* product)
    {
        // The answer comes from IsSpecificationLocked on the specification, not from a null test
        // on the secondary sops pointer.
        return IsSpecificationLocked(*(Product2.ent.ProductSpecification**)((int)product + 8));
    }
    internal static unsafe void SetBothSops(Product2.ent.Product* product, sops.ISops* sops)
    {
        // Primary is set before secondary, both with the same pointer. If the second call throws,
        // only the primary has changed.
        SetSopsForHolder(product, Product2.ent.ProductSpecification.SopsHolder.T_PRIMARY, sops);
        SetSopsForHolder(product, Product2.ent.ProductSpecification.SopsHolder.T_SECONDARY, sops);
    }
    [System.Runtime.CompilerServices.SpecialNameAttribute]
    internal static unsafe Std.dq* Assign(Std.dq* target, Std.dq* source)
    {
        // Both operands are reinterpreted as Std.bs for lht. Target is returned so assignments can
        // be chained.
        lht((Std.bs*)target, (Std.bs*)source);
        return target;
    }
    internal static unsafe Product2.ent.VariantClass* GetVariantClass(Product2.ent.Product* product)
    {
        // The variant class is a pointer field at 0x8C.
        return *(Product2.ent.VariantClass**)((int)product + 0x8Cu);
    }
    internal static unsafe Std.sd* GetEcuList(Product2.ent.Product* product)
    {
        // Returns the address of the list embedded at product + 24; nothing is copied.
        return (Std.sd*)((int)product + 24);
    }
    internal static unsafe int GetEcuCount(Product2.ent.Product* product)
    {
        // The count is a stored int at offset 48, read directly rather than counted from the list.
        return *(int*)((int)product + 48);
    }
    internal static unsafe Product2.IECUSystem* GetEcuSystem(Product2.ent.Product* product, int index)
    {
        // GetEcuSystemAt returns the native ECU system, which is handed out through the interface type.
        Product2.ent.ECUSystem* ecuSystem = GetEcuSystemAt(product, index);
        return (Product2.IECUSystem*)ecuSystem;
    }
    internal static unsafe Std.od* GetErrorList(Product2.ent.Product* product)
    {
        // Error list and rf list are also embedded, at product + 52 and product + 108.
        return (Std.od*)((int)product + 52);
    }
    internal static unsafe Std.rf* GetRfList(Product2.ent.Product* product)
    {
        return (Std.rf*)((int)product + 108);
    }
    internal static unsafe void DisposeProductData(Product2.ent.Product* product)
    {
        // DisposeProductData, ReleaseEcuData and GetEcuData all act on the physical product
        // pointer at offset 20.
        ndd(*(Product2.ent.PhysicalProduct**)((int)product + 20));
    }
    internal static unsafe void ReleaseServers(Product2.ent.Product* product, bool onlyActiveServers)
    {
        // The IBS manager is released before the server list is taken from the physical product.
        // The list and the flag then go to lcb, followed by lgj on the product.
        Ixrano.Sdp.Ecu.Factory.GetIBSManager().Release();
        Std.yo* servers = ndf(*(Product2.ent.PhysicalProduct**)((int)product + 20));
        lcb(product, servers, onlyActiveServers);
        lgj(product);
    }
    internal static unsafe bool IsSopsValid(Product2.ent.Product* product, sops.ISops* sops, Product2.ent.ProductSpecification.SopsHolder primOrSec, Product2.ent.ProductSpecification.SopsContent headerOrComplete)
    {
        // All three validity checks resolve the ECU for the requested holder first, then hand it
        // to the specification at offset 8 along with their other arguments.
        Diagnostics2.IECU* ecu = GetEcuForHolder(product, primOrSec);
        return neu(*(Product2.ent.ProductSpecification**)((int)product + 8), sops, ecu, headerOrComplete);
    }
    internal static unsafe bool ValidateSops(Product2.ent.Product* product, Product2.ent.ProductSpecification.SopsHolder primOrSec, sops.ISops* sops)
    {
        Diagnostics2.IECU* ecu = GetEcuForHolder(product, primOrSec);
        return nev(*(Product2.ent.ProductSpecification**)((int)product + 8), ecu, sops);
    }
    internal static unsafe bool IsHolderValid(Product2.ent.Product* product, Product2.ent.ProductSpecification.SopsHolder primOrSec)
    {
        Diagnostics2.IECU* ecu = GetEcuForHolder(product, primOrSec);
        return nex(*(Product2.ent.ProductSpecification**)((int)product + 8), ecu);
    }
    /// <summary>
    /// Stored as a bool at byte 180. IsServerNotContactable treats any nonzero byte as true.
    /// </summary>
    internal static unsafe void SetServerNotContactable(Product2.ent.Product* product, bool serverNotContactable)
    {
        *(bool*)((int)product + 180) = serverNotContactable;
    }
    internal static unsafe bool IsServerNotContactable(Product2.ent.Product* product)
    {
        return *(sbyte*)((int)product + 180) != (sbyte)0;
    }
    internal static unsafe void ClearCollection(Product2.ent.Product* product)
    {
        // ClearCollection and GetCollection address the same embedded object at product + 144
        // under different types.
        jcx((Std.lg*)((int)product + 144));
    }
    internal static unsafe Std.lz* GetCollection(Product2.ent.Product* product)
    {
        return (Std.lz*)((int)product + 144);
    }
    internal static unsafe Product2.ent.ExternalProductRebuild* GetRebuild(Product2.ent.Product* product)
    {
        // The product's rebuild pointer lives at 0xB0 on the product itself. It is a different
        // slot from the manager's 0x54 cache filled by GetOrCreateRebuild.
        return *(Product2.ent.ExternalProductRebuild**)((int)product + 0xB0u);
    }
    internal static unsafe void ClearFilesList(Product2.ent.Product* product)
    {
        // The files list at product + 184 is the same vector RequestProduct clears when lde
        // returns false.
        ClearStringVector((Std.AnsiStringVector*)((int)product + 184));
    }
    internal static unsafe void ClearPathList(Product2.ent.Product* product)
    {
        // The path list is embedded at product + 444 and is cleared through lob.
        lob((Std.vw*)((int)product + 444));
    }
    internal static unsafe void ResetSops(Product2.ent.Product* product)
    {
        // Resets the sops held by the specification at offset 8 through nee.
        nee(*(Product2.ent.ProductSpecification**)((int)product + 8));
    }
    internal static unsafe sops.ISops* GetSopsFromFile(Product2.ent.Product* product, Std.NativeDiagnosticCode* filename)
    {
        return LoadSopsFromFile(*(Product2.ent.ProductSpecification**)((int)product + 8), filename);
    }
    internal static unsafe void SaveSopsToFile(Product2.ent.Product* product, Std.NativeDiagnosticCode* filename)
    {
        // The save runs through the product returned by the enterprise manager singleton, not
        // through the native product pointer.
        Ixrano.Sdp.Product.Facade.IProduct currentProduct = Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct();
        // The ANSI filename is turned into a managed string from its begin and end pointers. The
        // file type passed is the enum's default value.
        string fullPath = AnsiRangeToString(GetAnsiBegin(filename), GetAnsiEnd(filename));
        currentProduct.SopsServices.SaveSopsToFile(fullPath, default(Ixrano.Sdp.Product.Facade.SopsFileType));
    }
    internal static unsafe bool LoadHelpSops(Product2.ent.Product* product, sops.ISops* helpDescSops)
    {
        // Same two-step update as SetEvaluatedSops2, with the help description sops, followed by
        // ldc on the product.
        SetPrimarySops(*(Product2.ent.ProductSpecification**)((int)product + 8), helpDescSops);
        GCHandle wrapperHandle = (GCHandle)new IntPtr(*(int*)((int)product + 0x210u));
        ((Ixrano.Sdp.ProductWrapper.Enterprise.Product)wrapperHandle.Target).SetEvaluatedSops(helpDescSops);
        ldc(product);
        // Returns true whenever the preceding calls return; failures surface only as exceptions.
        return true;
    }
    internal static unsafe bool RequestProduct(Product2.ent.Product* product, Product2.ent.IProductRequestListener* listener)
    {
        // When lde reports false, the files list at 184 is cleared and ldi runs. The listener is
        // never handed on and the method answers false.
        if (!lde(product))
        {
            ClearStringVector((Std.AnsiStringVector*)((int)product + 184));
            ldi(product);
            return false;
        }
        // On success the int at offset 16 and the listener go to nla, and the method reports true.
        nla(*(int*)((int)product + 16), listener);
        return true;
    }
    internal static unsafe void RequestServers(Product2.ent.Product* product, Std.NativeRecord* serverList, Product2.ent.IProductRequestListener* listener)
    {
        // The server request uses the int at offset 12, a different field from the one
        // RequestProduct passes to nla.
        nhp(*(int*)((int)product + 12), serverList, listener);
    }
    internal static unsafe Diagnostics2.IServer* GetActiveServer(Product2.ent.Product* product)
    {
        // Offset 240 is 0xF0, the same server slot that GetFirstServer and GetNextServer advance.
        return *(Diagnostics2.IServer**)((int)product + 240);
    }
    internal static unsafe bool IsSparePartAdapted(Product2.ent.Product* product)
    {
        // Spare-part adaptation is the byte at 244, written as a bool and read as any nonzero
        // byte.
        return *(sbyte*)((int)product + 244) != (sbyte)0;
    }
    internal static unsafe void SetSparePartAdapted(Product2.ent.Product* product, bool sparePartAdadpted)
    {
        *(bool*)((int)product + 244) = sparePartAdadpted;
    }
    internal static unsafe void SetMostSimilar(Product2.ent.Product* product, Product2.ent.ProductSpecification.SopsHolder mostSimilar)
    {
        // The most-similar holder and the holder preference below are separate settings on the
        // specification; setting one does not change the other.
        SetMostSimilarHolder(*(Product2.ent.ProductSpecification**)((int)product + 8), mostSimilar);
    }
    internal static unsafe Product2.ent.ProductSpecification.SopsHolder GetMostSimilar(Product2.ent.Product* product)
    {
        return GetMostSimilarHolder(*(Product2.ent.ProductSpecification**)((int)product + 8));
    }
    internal static unsafe void SetHolder(Product2.ent.Product* product, Product2.ent.ProductSpecification.SopsHolder holder)
    {
        SetSopsHolderPreference(*(Product2.ent.ProductSpecification**)((int)product + 8), holder);
    }
    internal static unsafe Product2.ent.ProductSpecification.SopsHolder GetHolder(Product2.ent.Product* product)
    {
        return GetSopsHolderPreference(*(Product2.ent.ProductSpecification**)((int)product + 8));
    }
    internal static unsafe void SetSpecificationPath(Product2.ent.Product* product, Std.NativeString* path)
    {
        // The specification path is copied into the wide string at product + 292 and the filename
        // into the one at + 264.
        AssignWideString((Std.NativeString*)((int)product + 292), path);
    }
    internal static unsafe void SetFilename(Product2.ent.Product* product, Std.NativeString* filename)
    {
        AssignWideString((Std.NativeString*)((int)product + 264), filename);
    }
    internal static unsafe Std.NativeString* GetFilenameBuffer(Product2.ent.Product* product)
    {
        // Returns the string embedded at product + 380. SetFilename writes + 264, so this buffer
        // is a different field.
        return (Std.NativeString*)((int)product + 380);
    }
    internal static unsafe sops.ISops* GetCurrentSops(Product2.ent.Product* product)
    {
        // The current sops pointer at 0x15C (348) is stored raw. Setting it does not touch the
        // specification's primary or secondary sops.
        return *(sops.ISops**)((int)product + 0x15Cu);
    }
    internal static unsafe void SetCurrentSops(Product2.ent.Product* product, sops.ISops* sops)
    {
        *(void**)((int)product + 0x15Cu) = sops;
    }
    internal static unsafe void SetStatus(Product2.ent.Product* product, Std.NativeDiagnosticCode* status)
    {
        // The status text is copied into the ANSI string at product + 408.
        AssignAnsiString((Std.NativeDiagnosticCode*)((int)product + 408), status);
    }
    internal static unsafe void SetIsSupported(Product2.ent.Product* product, bool isSupported)
    {
        *(bool*)((int)product + 436) = isSupported;
    }
    internal static unsafe bool IsSupported(Product2.ent.Product* product)
    {
        return *(sbyte*)((int)product + 436) != (sbyte)0;
    }
    internal static unsafe void SetSopsStatus(Product2.ent.Product* product, bool sopsStatus)
    {
        *(bool*)((int)product + 438) = sopsStatus;
    }
    internal static unsafe bool HasSopsStatus(Product2.ent.Product* product)
    {
        return *(sbyte*)((int)product + 438) != (sbyte)0;
    }
    internal static unsafe void SetServerAnswer(Product2.ent.Product* product, bool serverAnswer)
    {
        *(bool*)((int)product + 437) = serverAnswer;
    }
    internal static unsafe bool HasServerAnswer(Product2.ent.Product* product)
    {
        return *(sbyte*)((int)product + 437) != (sbyte)0;
    }
    internal static unsafe Diagnostics2.IServer* GetFirstServer(Product2.ent.Product* product)
    {
        // When the slot is already empty, the method returns null without calling ldr.
        Diagnostics2.IServer* server = *(Diagnostics2.IServer**)((int)product + 0xF0u);
        if (server != null)
        {
            // The loop always advances with ldr before testing, so the server held at entry is
            // never checked. For example, if the slot holds A and ldr moves it to B, B is returned
            // once ldd accepts B. The loop also ends when the slot becomes null.
            do
            {
                ldr(product);
                server = *(Diagnostics2.IServer**)((int)product + 0xF0u);
            }
            while (server != null && !ldd(product, server) && *(void**)((int)product + 0xF0u) != null);
        }
        return *(Diagnostics2.IServer**)((int)product + 0xF0u);
    }
    internal static unsafe Diagnostics2.IServer* GetNextServer(Product2.ent.Product* product)
    {
        Diagnostics2.IServer* server = *(Diagnostics2.IServer**)((int)product + 0xF0u);
        if (server != null)
        {
            // Same walk as GetFirstServer with the test reversed: it keeps advancing while ldd
            // accepts the server and stops on the first one ldd rejects, or when the slot empties.
            do
            {
                ldr(product);
                server = *(Diagnostics2.IServer**)((int)product + 0xF0u);
            }
            while (server != null && ldd(product, server) && *(void**)((int)product + 0xF0u) != null);
        }
        return *(Diagnostics2.IServer**)((int)product + 0xF0u);
    }
    internal static unsafe sops.ISops* GetLegacySops(Product2.ent.Product* product)
    {
        // Forwards to the GetSecondarySops overload that takes the specification, unlike
        // GetSecondarySops on the product, which goes through neo.
        return GetSecondarySops(*(Product2.ent.ProductSpecification**)((int)product + 8));
    }
    internal static unsafe bool IsFlag439Set(Product2.ent.Product* product)
    {
        return *(sbyte*)((int)product + 439) != (sbyte)0;
    }
    /// <summary>
    /// Byte 440 is set to 1 here. No method here clears it.
    /// </summary>
    internal static unsafe void SetFlag440(Product2.ent.Product* product)
    {
        *(sbyte*)((int)product + 440) = (sbyte)1;
    }
    internal static unsafe Product2.ent.ProductType* GetProductType(Product2.ent.Product* product)
    {
        // The product type pointer is at 0x100, and a double at 0x1F0 (496) is returned unchanged
        // by GetDoubleValue.
        return *(Product2.ent.ProductType**)((int)product + 0x100u);
    }
    internal static unsafe double GetDoubleValue(Product2.ent.Product* product)
    {
        return *(double*)((int)product + 0x1F0u);
    }
    internal static unsafe bool IsEcuBlockAdded(Product2.ent.Product* product)
    {
        // The ECU-block-added flag is the byte at 480, just before the chassis specification
        // pointer at 0x1E4 (484).
        return *(sbyte*)((int)product + 480) != (sbyte)0;
    }
    internal static unsafe void SetEcuBlockAdded(Product2.ent.Product* product, bool ECUBlockAdded)
    {
        *(bool*)((int)product + 480) = ECUBlockAdded;
    }
    internal static unsafe Std.jx* GetEcuBlockList(Product2.ent.Product* product)
    {
        return ChassiSpecificationData(*(Product2.ent.ChassiSpecification**)((int)product + 0x1E4u));
    }
    internal static unsafe void ReleaseEcuData(Product2.ent.Product* product)
    {
        ndl(*(Product2.ent.PhysicalProduct**)((int)product + 20));
    }
    internal static unsafe Std.ef* GetEcuData(Product2.ent.Product* product)
    {
        return GetPhysicalProductBase(*(Product2.ent.PhysicalProduct**)((int)product + 20));
    }
    internal static unsafe void ReadPropertiesFromAllServers2(Product2.ent.Product* product, rb.IRequestBrokerListener* callbackInstance)
    {
        // Reaches the managed wrapper through the GCHandle at 0x210, with the same conversion and
        // cast rules as SetEvaluatedSops2.
        GCHandle wrapperHandle = (GCHandle)new IntPtr(*(int*)((int)product + 0x210u));
        ((Ixrano.Sdp.ProductWrapper.Enterprise.Product)wrapperHandle.Target).ReadPropertiesFromAllServers(callbackInstance);
    }
    internal static unsafe Std.AnsiStringVector* AssignCollection(Std.AnsiStringVector* target, Std.AnsiStringVector* _Right)
    {
        // Self-assignment returns immediately. Elements are 28 bytes each, the first pointer sits
        // at +12, the last at +16 and the end of capacity at +20.
        if (target != _Right)
        {
            int rightLast = *(int*)((int)_Right + 16);
            int rightFirst = *(int*)((int)_Right + 12);
            // Element count is the byte distance divided by 28; for example, a span of 84 bytes is
            // 3 elements.
            int count = (rightLast - rightFirst) / 28;
            if (count == 0)
            {
                ClearStringVector(target);
            }
            else
            {
                int last = *(int*)((int)target + 16);
                int first = *(int*)((int)target + 12);
                int size = (last - first) / 28;
                // Enough live elements: the source is copied over the front and the leftovers are
                // destroyed. For example, with target size 5 and count 3, elements 3 and 4 are
                // destroyed and last becomes first + 84.
                if ((uint)count <= (uint)size)
                {
                    Std.NativeDiagnosticCode* copyEnd = CopyStringRange((Std.NativeDiagnosticCode*)rightFirst, (Std.NativeDiagnosticCode*)rightLast, (Std.NativeDiagnosticCode*)first);
                    Std.NativeDiagnosticCode* oldEnd = *(Std.NativeDiagnosticCode**)((int)target + 16);
                    Std.NativeDiagnosticCode* surplus = copyEnd;
                    if (surplus != oldEnd)
                    {
                        do
                        {
                            DestroyAnsiString(surplus);
                            surplus = (Std.NativeDiagnosticCode*)((int)surplus + 28);
                        }
                        while (surplus != oldEnd);
                    }
                    *(int*)((int)target + 16) = (*(int*)((int)_Right + 16) - *(int*)((int)_Right + 12)) / 28 * 28 + *(int*)((int)target + 12);
                }
                else
                {
                    int capacity;
                    if (first == 0)
                    {
                        capacity = 0;
                    }
                    else
                    {
                        // A null first pointer means there is no buffer, so capacity is 0 and
                        // control falls to the reallocation branch.
                        capacity = (*(int*)((int)target + 20) - first) / 28;
                    }
                    // Fits in capacity without reallocating. For example, with size 2, capacity 6
                    // and count 4, two elements are copied over and two are constructed at the old
                    // end, so last moves to first + 112.
                    if ((uint)count <= (uint)capacity)
                    {
                        int sourceFirst = *(int*)((int)_Right + 12);
                        // sourceMiddle marks where the existing target elements run out; ConstructStringRange
                        // constructs the source elements from that point on.
                        int sourceMiddle = size * 28 + sourceFirst;
                        CopyStringRange((Std.NativeDiagnosticCode*)sourceFirst, (Std.NativeDiagnosticCode*)sourceMiddle, (Std.NativeDiagnosticCode*)first);
                        *(Std.NativeDiagnosticCode**)((int)target + 16) = ConstructStringRange(target, (Std.NativeDiagnosticCode*)sourceMiddle, *(Std.NativeDiagnosticCode**)((int)_Right + 16), *(Std.NativeDiagnosticCode**)((int)target + 16));
                    }
                    else
                    {
                        // When there is no existing buffer, nothing is destroyed or freed before
                        // allocating.
                        if (first != 0)
                        {
                            Std.NativeDiagnosticCode* end = (Std.NativeDiagnosticCode*)last;
                            Std.NativeDiagnosticCode* element = (Std.NativeDiagnosticCode*)first;
                            if (element != end)
                            {
                                do
                                {
                                    DestroyAnsiString(element);
                                    element = (Std.NativeDiagnosticCode*)((int)element + 28);
                                }
                                while (element != end);
                            }
                            // Every old element is destroyed before the block is freed, so no
                            // string outlives its storage.
                            delete(*(void**)((int)target + 12));
                        }
                        uint newCount = (uint)((*(int*)((int)_Right + 16) - *(int*)((int)_Right + 12)) / 28);
                        // New elements are only constructed when AllocateStringVector succeeds in allocating room
                        // for newCount elements.
                        if (AllocateStringVector(target, newCount))
                        {
                            *(Std.NativeDiagnosticCode**)((int)target + 16) = ConstructStringRange(target, *(Std.NativeDiagnosticCode**)((int)_Right + 12), *(Std.NativeDiagnosticCode**)((int)_Right + 16), *(Std.NativeDiagnosticCode**)((int)target + 12));
                        }
                    }
                }
            }
        }
        // Target is returned so assignments can be chained.
        return target;
    }
    internal static unsafe Std.vb* GetBeginIterator(Std.AnsiStringVector* collection, Std.vb* result)
    {
        Std.NativeDiagnosticCode* first = *(Std.NativeDiagnosticCode**)((int)collection + 12);
        *(int*)result = 0;
        // The result's container word is zeroed before the check. The range check requires first
        // not to lie past last.
        if (!((uint)first <= (uint)(*(int*)((int)collection + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)collection;
        *(Std.NativeDiagnosticCode**)((int)result + 4) = first;
        return result;
    }
    /// <summary>
    /// Same as GetBeginIterator, producing a bo iterator instead.
    /// </summary>
    internal static unsafe Std.bo* GetBeginIteratorBo(Std.AnsiStringVector* collection, Std.bo* result)
    {
        Std.NativeDiagnosticCode* first = *(Std.NativeDiagnosticCode**)((int)collection + 12);
        *(int*)result = 0;
        if (!((uint)first <= (uint)(*(int*)((int)collection + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)collection;
        *(Std.NativeDiagnosticCode**)((int)result + 4) = first;
        return result;
    }
    internal static unsafe Std.bo* GetEndIterator(Std.AnsiStringVector* collection, Std.bo* result)
    {
        // The end iterator checks the same ordering and takes last as its position.
        Std.NativeDiagnosticCode* last = *(Std.NativeDiagnosticCode**)((int)collection + 16);
        *(int*)result = 0;
        if (!((uint)(*(int*)((int)collection + 12)) <= (uint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)collection;
        *(Std.NativeDiagnosticCode**)((int)result + 4) = last;
        return result;
    }
    internal static unsafe Std.vl.iterator* GetVlBegin(Std.vl* collection, Std.vl.iterator* result)
    {
        *(int*)((int)result + 4) = *(int*)((int)collection + 24);
        *(int*)result = *(int*)collection;
        return result;
    }
    internal static unsafe Std.vm.iterator* GetVmBegin(Std.vm* collection, Std.vm.iterator* result)
    {
        *(int*)((int)result + 4) = *(int*)((int)collection + 24);
        *(int*)result = *(int*)collection;
        return result;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe wc* AllocateHandle(wc* holder)
    {
        // The handle starts with a null target and keeps whatever target is set later reachable
        // until FreeHandle runs.
        IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
        *(void**)holder = handlePointer.ToPointer();
        return holder;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(wc* holder)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        // The word is zeroed after freeing, so a later conversion of this holder throws instead of
        // reusing a freed handle.
        handle.Free();
        *(int*)holder = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe wc* SetHandleTarget(wc* holder, Ixrano.Sdp.ProductWrapper.Enterprise.Product target)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        // Needs a holder already filled by AllocateHandle, and the old target is replaced.
        handle.Target = target;
        return holder;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeMutexHandle(wd* holder)
    {
        // Frees the mutex handle and zeroes the holder word, the same way FreeHandle does.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        handle.Free();
        *(int*)holder = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe wd* SetMutexHandleTarget(wd* holder, System.Threading.Mutex target)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
        // Replaces the mutex stored behind the holder's handle. The holder must contain a live
        // handle.
        handle.Target = target;
        return holder;
    }
    internal static unsafe Std.tu.tv* GetTuBegin(Std.tu* collection, Std.tu.tv* result)
    {
        *(int*)((int)result + 4) = *(int*)((int)collection + 20);
        *(int*)result = *(int*)collection;
        return result;
    }
    /// <summary>
    /// Same container check and inverted position result as the other iterator comparisons, here
    /// for vr iterators.
    /// </summary>
    internal static unsafe bool AreVrIteratorsEqual(Std.vq.vr* iterator, Std.vq.vr* _Right)
    {
        uint container = *(uint*)iterator;
        if (container == 0u || container != *(uint*)_Right)
            _invalid_parameter_noinfo();
        return *(int*)((int)iterator + 4) != *(int*)((int)_Right + 4);
    }
    /// <summary>
    /// Same container check and inverted position result again, for const iterators.
    /// </summary>
    internal static unsafe bool AreConstIteratorsEqual(Std.wg.const_iterator* iterator, Std.wg.const_iterator* _Right)
    {
        uint container = *(uint*)iterator;
        if (container == 0u || container != *(uint*)_Right)
            _invalid_parameter_noinfo();
        return *(int*)((int)iterator + 4) != *(int*)((int)_Right + 4);
    }
    internal static unsafe Std.wj* GetWiBegin(Std.wi* collection, Std.wj* result)
    {
        // Elements are IError pointers. The same first-not-after-last check applies before the
        // container word and position are set.
        sops.IError** first = *(sops.IError***)((int)collection + 12);
        *(int*)result = 0;
        if (!((uint)first <= (uint)(*(int*)((int)collection + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)collection;
        *(sops.IError***)((int)result + 4) = first;
        return result;
    }
}
