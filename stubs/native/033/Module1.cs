// Stands for the C++ half of part 033 Product2 (not in the commit): the CRT and Windows calls the
// decompiled Module1 makes, its lost native globals, and declarations of the lost native functions
// (product manager and entity constructors, the request classes, std containers and the
// compiler-named helpers). The native library is absent: a call to a declared function ends in
// DllNotFoundException. The CRT heap calls work on the process heap; the string helpers copy the
// native text into managed strings.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal static unsafe partial class Module1
{
    private const string NativeLibrary = "Product2.Native.dll";

    /// <summary>The lazily made native product manager (a native global).</summary>
    private static Product2.ent.ProductMgr* djv;

    /// <summary>Native global switches of the product requests, read and set through Module1's Is/Set pairs.</summary>
    private static bool eac, ead, eba, ebb, ebq, ebr, eco, ecp, ecu;

    /// <summary>operator new.</summary>
    internal static void* @new(uint size)
    {
        // If the allocation fails, AllocHGlobal throws OutOfMemoryException. C++ operator new
        // throws std::bad_alloc instead. The requested size goes through an unchecked cast to int,
        // so sizes above int.MaxValue do not reach AllocHGlobal unchanged.
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    /// <summary>operator delete.</summary>
    internal static void delete(void* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>operator delete given the 32-bit address the decompiled code reads.</summary>
    internal static void delete(int p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    internal static void _invalid_parameter_noinfo()
    {
        // The CRT routine calls the invalid parameter handler, which by default ends the process.
        // This stub throws ArgumentException, so managed callers can catch it and carry on.
        throw new ArgumentException();
    }

    internal static void Sleep(uint milliseconds)
    {
        // The unchecked cast maps 0xFFFFFFFF to -1, which Thread.Sleep takes as Infinite, the same
        // as kernel32 Sleep(INFINITE). Any other value from 0x80000000 upward becomes a negative
        // int, and Thread.Sleep throws ArgumentOutOfRangeException for it. The Win32 Sleep takes
        // the full DWORD range and would simply wait.
        Thread.Sleep((int)milliseconds);
    }

    [DllImport("kernel32.dll")]
    internal static extern int MultiByteToWideChar(uint codePage, uint flags, sbyte* multiByte, int count, char* wide, int wideCount);

    /// <summary>Copies the ANSI characters from begin up to end into a managed string.</summary>
    internal static string AnsiRangeToString(sbyte* begin, sbyte* end)
    {
        return new string(begin, 0, (int)(end - begin));
    }

    internal static string ToManagedString(sbyte* begin, sbyte* end)
    {
        return AnsiRangeToString(begin, end);
    }

    internal static sbyte* GetBegin(Std.NativeDiagnosticCode* text)
    {
        return GetAnsiBegin(text);
    }

    internal static sbyte* GetEnd(Std.NativeDiagnosticCode* text)
    {
        return GetAnsiEnd(text);
    }

    internal static char* GetChars(Std.NativeString* text)
    {
        return GetWideChars(text);
    }

    internal static uint GetLength(Std.NativeString* text)
    {
        return GetWideLength(text);
    }

    [DllImport(NativeLibrary, EntryPoint = "pov")]
    internal static extern sbyte* GetAnsiBegin(Std.NativeDiagnosticCode* text);

    [DllImport(NativeLibrary, EntryPoint = "pow")]
    internal static extern sbyte* GetAnsiEnd(Std.NativeDiagnosticCode* text);

    [DllImport(NativeLibrary, EntryPoint = "AssignSdp3String")]
    internal static extern void AssignSdp3String(UserFramework2.SDP3String* a1, UserFramework2.SDP3String* a2);

    [DllImport(NativeLibrary, EntryPoint = "GetRebuildVersion")]
    internal static extern int GetRebuildVersion(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetTypeDescription")]
    internal static extern Std.NativeDiagnosticCode* GetTypeDescription(Product2.ent.ProductType* a1);

    [DllImport(NativeLibrary, EntryPoint = "hxz")]
    internal static extern void* GetUsProductInstance();

    [DllImport(NativeLibrary, EntryPoint = "hzt")]
    internal static extern void DecrementConstIterator(Std.dv.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "hzu")]
    internal static extern void IncrementConstIterator(Std.dv.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "iac")]
    internal static extern Product2.usr.SopsUtilityModel* ConstructSopsUtilityModel(void* a1, UserFramework2.IPresenter* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "iao")]
    internal static extern Product2.usr.ViewEmissionDTCModel* ConstructViewEmissionDTCModel(Product2.usr.ViewEmissionDTCModel* a1, UserFramework2.IPresenter* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ice")]
    internal static extern void ice(Std.NativeValueBlock* a1);

    [DllImport(NativeLibrary, EntryPoint = "idj")]
    internal static extern Product2.usr.ProductCreationModel* ConstructProductCreationModel(Product2.usr.ProductCreationModel* a1, UserFramework2.IPresenter* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "idn")]
    internal static extern void idn(Product2.usr.ProductCreationModel* a1, Std.NativeDiagnosticCode* a2);

    [DllImport(NativeLibrary, EntryPoint = "ids")]
    internal static extern void ids(Product2.usr.ProductCreationModel* a1);

    [DllImport(NativeLibrary, EntryPoint = "ifg")]
    internal static extern void ifg(Std.bp* a1);

    [DllImport(NativeLibrary, EntryPoint = "ifr")]
    internal static extern void InsertForwardRange(Std.NativeValueBlock* a1, Std.NativeValueBlock.bu a2, Std.NativeValueBlock.bu a3, Std.NativeValueBlock.bu a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "igc")]
    internal static extern Product2.usr.GenericDlgModel* ConstructGenericDlgModel(Product2.usr.GenericDlgModel* a1, UserFramework2.IPresenter* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "igw")]
    internal static extern Product2.usr.NavigationPathModel* ConstructNavigationPathModel(void* a1, UserFramework2.IPresenter* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ihq")]
    internal static extern Product2.usr.SpecificationNavigationPathModel* ConstructSpecificationNavigationPathModel(void* a1, UserFramework2.IPresenter* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "ijf")]
    internal static extern void ijf(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ikr")]
    internal static extern void ikr(Std.hr* a1);

    [DllImport(NativeLibrary, EntryPoint = "iku")]
    internal static extern void iku(Std.hu* a1);

    [DllImport(NativeLibrary, EntryPoint = "imk")]
    internal static extern void imk(Std.hx* a1, Std.hx* a2);

    [DllImport(NativeLibrary, EntryPoint = "iml")]
    internal static extern void iml(Std.hy* a1, Std.hy* a2);

    [DllImport(NativeLibrary, EntryPoint = "jcx")]
    internal static extern void jcx(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "jmb")]
    internal static extern Product2.usr.GuidedProgramRebuildModel* ConstructGuidedProgramRebuildModel(Product2.usr.GuidedProgramRebuildModel* a1, UserFramework2.IPresenter* a2, Ixrano.Sdp.UserFramework.IModelWrapper a3);

    [DllImport(NativeLibrary, EntryPoint = "jqe")]
    internal static extern void InsertForwardRange(Std.NativeRecord* a1, Std.NativeRecord.fa a2, Std.NativeRecord.fa a3, Std.NativeRecord.fa a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "jse")]
    internal static extern void jse(Product2.usr.FunctionalNavigatorModel* a1);

    [DllImport(NativeLibrary, EntryPoint = "jso")]
    internal static extern void jso(Product2.usr.FunctionalNavigatorModel* a1);

    [DllImport(NativeLibrary, EntryPoint = "jzi")]
    internal static extern void jzi(Std.oj.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "jzj")]
    internal static extern void jzj(Std.oj.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "jzk")]
    internal static extern void jzk(Std.ol.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "jzl")]
    internal static extern void jzl(Std.ol.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "jzm")]
    internal static extern void jzm(Std.om.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "jzn")]
    internal static extern void jzn(Std.om.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kav")]
    internal static extern void kav(Std.os.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kbd")]
    internal static extern void InsertForwardRange(Std.oo* a1, Std.oo.op a2, Std.oo.op a3, Std.oo.op a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "kbe")]
    internal static extern void InsertForwardRange(Std.oa* a1, Std.oa.ob a2, Std.oa.ob a3, Std.oa.ob a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "kbg")]
    internal static extern void InsertForwardRange(Std.od* a1, Std.od.oe a2, Std.od.oe a3, Std.od.oe a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "kck")]
    internal static extern void kck(Std.rh.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kjl")]
    internal static extern void kjl(Std.sh* a1);

    [DllImport(NativeLibrary, EntryPoint = "klf")]
    internal static extern void klf(Std.ro.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kpg")]
    internal static extern void kpg(Std.rh.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kph")]
    internal static extern void kph(Std.os.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kpm")]
    internal static extern void kpm(Std.rq.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kpn")]
    internal static extern void kpn(Std.rq.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kpo")]
    internal static extern void kpo(Std.ro.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kpp")]
    internal static extern void kpp(Std.sc.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kpq")]
    internal static extern void kpq(Std.rp.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kpr")]
    internal static extern void kpr(Std.rp.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kps")]
    internal static extern void kps(Std.rn.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kpt")]
    internal static extern void kpt(Std.rn.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "kqz")]
    internal static extern void InsertForwardRange(Std.bp* a1, Std.bp.bq a2, Std.bp.bq a3, Std.bp.bq a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "ktf")]
    internal static extern Product2.ProductFactory* GetProductFactoryInstance();

    [DllImport(NativeLibrary, EntryPoint = "ktt")]
    internal static extern Product2.ent.ProductMgr* ConstructProductMgr(Product2.ent.ProductMgr* a1);

    [DllImport(NativeLibrary, EntryPoint = "kwx")]
    internal static extern void InsertForwardRange(Std.sd* a1, Std.sd.se a2, Std.sd.se a3, Std.sd.se a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "laz")]
    internal static extern void SetSopsForHolder(Product2.ent.Product* a1, Product2.ent.ProductSpecification.SopsHolder a2, sops.ISops* a3);

    [DllImport(NativeLibrary, EntryPoint = "lbm")]
    internal static extern void lbm(Product2.ent.Product* a1, Std.uw* a2);

    [DllImport(NativeLibrary, EntryPoint = "lbr")]
    internal static extern Product2.ent.ECUSystem* GetEcuSystemAt(Product2.ent.Product* a1, int a2);

    [DllImport(NativeLibrary, EntryPoint = "lcb")]
    internal static extern void lcb(Product2.ent.Product* a1, Std.yo* a2, bool a3);

    [DllImport(NativeLibrary, EntryPoint = "lce")]
    internal static extern Diagnostics2.IECU* GetEcuForHolder(Product2.ent.Product* a1, Product2.ent.ProductSpecification.SopsHolder a2);

    [DllImport(NativeLibrary, EntryPoint = "lcq")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool lcq(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "lcr")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool lcr(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "lcs")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool lcs(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "ldc")]
    internal static extern void ldc(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "ldd")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ldd(Product2.ent.Product* a1, Diagnostics2.IServer* a2);

    [DllImport(NativeLibrary, EntryPoint = "lde")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool lde(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "ldi")]
    internal static extern void ldi(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "ldr")]
    internal static extern void ldr(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "lgj")]
    internal static extern void lgj(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "lgy")]
    internal static extern void ClearStringVector(Std.AnsiStringVector* a1);

    [DllImport(NativeLibrary, EntryPoint = "lht")]
    internal static extern void lht(Std.bs* a1, Std.bs* a2);

    [DllImport(NativeLibrary, EntryPoint = "ljn")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool AllocateStringVector(Std.AnsiStringVector* a1, uint a2);

    [DllImport(NativeLibrary, EntryPoint = "lob")]
    internal static extern void lob(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "log")]
    internal static extern Std.NativeDiagnosticCode* CopyStringRange(Std.NativeDiagnosticCode* a1, Std.NativeDiagnosticCode* a2, Std.NativeDiagnosticCode* a3);

    [DllImport(NativeLibrary, EntryPoint = "loh")]
    internal static extern Std.NativeDiagnosticCode* ConstructStringRange(Std.AnsiStringVector* a1, Std.NativeDiagnosticCode* a2, Std.NativeDiagnosticCode* a3, Std.NativeDiagnosticCode* a4);

    [DllImport(NativeLibrary, EntryPoint = "lun")]
    internal static extern void InsertForwardRange(Std.zd* a1, Std.zd.ze a2, Std.zd.ze a3, Std.zd.ze a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "luy")]
    internal static extern void luy(int a1, rb.IRequestBrokerListener* a2);

    [DllImport(NativeLibrary, EntryPoint = "lxw")]
    internal static extern void lxw(Product2.ent.OperationalDataReader* a1);

    [DllImport(NativeLibrary, EntryPoint = "mea")]
    internal static extern void mea(uint a1);

    [DllImport(NativeLibrary, EntryPoint = "meb")]
    internal static extern void meb(uint a1);

    [DllImport(NativeLibrary, EntryPoint = "mfb")]
    internal static extern void mfb(Product2.ent.ProductRequestHandler* a1, void* a2);

    [DllImport(NativeLibrary, EntryPoint = "mjm")]
    internal static extern void mjm(Product2.ent.ProductSpecificationsReader* a1);

    [DllImport(NativeLibrary, EntryPoint = "mmu")]
    internal static extern void InsertForwardRange(Std.abu* a1, Std.abu.abv a2, Std.abu.abv a3, Std.abu.abv a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "mpm")]
    internal static extern void mpm(Std.sj* a1);

    [DllImport(NativeLibrary, EntryPoint = "mrc")]
    internal static extern void mrc(Std.sc.const_iterator* a1);

    [DllImport(NativeLibrary, EntryPoint = "mrk")]
    internal static extern void InsertForwardRange(Std.acl* a1, Std.acl.acm a2, Std.acl.acm a3, Std.acl.acm a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "msy")]
    internal static extern int msy(int a1);

    [DllImport(NativeLibrary, EntryPoint = "mta")]
    internal static extern rfw.PLC* FindPlcByName(int a1, Std.NativeDiagnosticCode* a2);

    [DllImport(NativeLibrary, EntryPoint = "mtd")]
    internal static extern Std.tu* mtd(int a1, Std.NativeDiagnosticCode* a2);

    [DllImport(NativeLibrary, EntryPoint = "muf")]
    internal static extern Product2.ent.ExternalProductRebuild* ConstructExternalProductRebuild(Product2.ent.ExternalProductRebuild* a1, int a2);

    [DllImport(NativeLibrary, EntryPoint = "ndd")]
    internal static extern void ndd(Product2.ent.PhysicalProduct* a1);

    [DllImport(NativeLibrary, EntryPoint = "ndf")]
    internal static extern Std.yo* ndf(Product2.ent.PhysicalProduct* a1);

    [DllImport(NativeLibrary, EntryPoint = "ndl")]
    internal static extern void ndl(Product2.ent.PhysicalProduct* a1);

    [DllImport(NativeLibrary, EntryPoint = "nee")]
    internal static extern void nee(Product2.ent.ProductSpecification* a1);

    [DllImport(NativeLibrary, EntryPoint = "neg")]
    internal static extern sops.ISops* LoadSopsFromFile(Product2.ent.ProductSpecification* a1, Std.NativeDiagnosticCode* a2);

    [DllImport(NativeLibrary, EntryPoint = "neo")]
    internal static extern sops.ISops* neo(Product2.ent.ProductSpecification* a1);

    [DllImport(NativeLibrary, EntryPoint = "neu")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool neu(Product2.ent.ProductSpecification* a1, sops.ISops* a2, Diagnostics2.IECU* a3, Product2.ent.ProductSpecification.SopsContent a4);

    [DllImport(NativeLibrary, EntryPoint = "nev")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool nev(Product2.ent.ProductSpecification* a1, Diagnostics2.IECU* a2, sops.ISops* a3);

    [DllImport(NativeLibrary, EntryPoint = "nex")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool nex(Product2.ent.ProductSpecification* a1, Diagnostics2.IECU* a2);

    [DllImport(NativeLibrary, EntryPoint = "nhp")]
    internal static extern void nhp(int a1, Std.NativeRecord* a2, Product2.ent.IProductRequestListener* a3);

    [DllImport(NativeLibrary, EntryPoint = "njn")]
    internal static extern void InsertForwardRange(Std.mf* a1, Std.mf.mg a2, Std.mf.mg a3, Std.mf.mg a4, Std.forward_iterator_tag a5);

    [DllImport(NativeLibrary, EntryPoint = "nla")]
    internal static extern void nla(int a1, Product2.ent.IProductRequestListener* a2);

    [DllImport(NativeLibrary, EntryPoint = "nlr")]
    internal static extern Product2.ent.TimeDelayRequest* ConstructTimeDelayRequest(Product2.ent.TimeDelayRequest* a1, int a2);

    [DllImport(NativeLibrary, EntryPoint = "nqt")]
    internal static extern void nqt(Product2.ent.ReadProdSpecRequest* a1);

    [DllImport(NativeLibrary, EntryPoint = "osz")]
    internal static extern void osz(Product2.ent.ProductResultInterpreter* a1, int a2, ICS_Product* a3);

    [DllImport(NativeLibrary, EntryPoint = "oyp")]
    internal static extern void oyp(Product2.ent.ConsistencyCheckRequest* a1);

    [DllImport(NativeLibrary, EntryPoint = "ozo")]
    internal static extern void ozo(Product2.ent.CheckAnswerServerRequest* a1);

    [DllImport(NativeLibrary, EntryPoint = "par")]
    internal static extern void par(Product2.ent.EraseProdSpecRequest* a1);

    [DllImport(NativeLibrary, EntryPoint = "pgs")]
    internal static extern void pgs(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "por")]
    internal static extern void CopyConstructAnsiString(Std.NativeDiagnosticCode* a1, Std.NativeDiagnosticCode* a2);

    [DllImport(NativeLibrary, EntryPoint = "pot")]
    internal static extern void DestroyAnsiString(Std.NativeDiagnosticCode* a1);

    [DllImport(NativeLibrary, EntryPoint = "ppe")]
    internal static extern void DestroyBaseException(void* a1);

    [DllImport(NativeLibrary, EntryPoint = "ppf")]
    internal static extern char* GetWideChars(Std.NativeString* a1);

    [DllImport(NativeLibrary, EntryPoint = "ppg")]
    internal static extern uint GetWideLength(Std.NativeString* a1);

    [DllImport(NativeLibrary, EntryPoint = "ppj")]
    internal static extern void ppj(int a1, sbyte* a2, int a3);

    [DllImport(NativeLibrary, EntryPoint = "pps")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool pps(Std.NativeDiagnosticCode* a1, Std.NativeDiagnosticCode* a2);

    [DllImport(NativeLibrary, EntryPoint = "ppt")]
    internal static extern void CopyConstructWideString(Std.NativeString* a1, Std.NativeString* a2);

    [DllImport(NativeLibrary, EntryPoint = "ppw")]
    internal static extern void AssignAnsiString(Std.NativeDiagnosticCode* a1, Std.NativeDiagnosticCode* a2);

    [DllImport(NativeLibrary, EntryPoint = "pqq")]
    internal static extern void AssignWideString(Std.NativeString* a1, Std.NativeString* a2);

    [DllImport(NativeLibrary, EntryPoint = "pqt")]
    internal static extern void AppendWideString(Std.NativeString* a1, Std.NativeString* a2);

    [DllImport(NativeLibrary, EntryPoint = "prf")]
    internal static extern void CopyConstructGenericDataType(ctl.GenericDataType* a1, ctl.GenericDataType* a2);

    [DllImport(NativeLibrary, EntryPoint = "RestoreRebuild")]
    internal static extern void RestoreRebuild(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "GetOpenedRebuildVersion")]
    internal static extern int GetRebuildVersion(Product2.ent.Product* a1, sops.ISops* a2);

    [DllImport(NativeLibrary, EntryPoint = "lgl")]
    internal static extern int CheckIfProductIsTheSame(Product2.ent.Product* a1);

    [DllImport(NativeLibrary, EntryPoint = "UpdateLocalRebuildSpecification")]
    internal static extern void UpdateLocalRebuildSpecification(Product2.ent.Product* product);

    [DllImport(NativeLibrary, EntryPoint = "DownloadSops")]
    internal static extern sops.ISops* DownloadSops(Product2.ent.Product* product);

    [DllImport(NativeLibrary, EntryPoint = "ReadSopsFile", CharSet = CharSet.Unicode)]
    internal static extern sops.ISops* ReadSopsFile(string fileName);

    [DllImport(NativeLibrary, EntryPoint = "GetSopsChassiNo")]
    internal static extern Std.NativeString* GetSopsChassiNo(sops.ISops* sops);

    [DllImport(NativeLibrary, EntryPoint = "GetDownloadedSopsFilePath")]
    internal static extern Std.NativeString* GetDownloadedSopsFilePath(Product2.ent.Product* product);

    [DllImport(NativeLibrary, EntryPoint = "ReadConfirmedEmissionDtcs")]
    internal static extern void ReadConfirmedEmissionDtcs(Product2.ent.Product* product);
}
