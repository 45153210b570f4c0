// Stands for the C++ half of part 033 Product2 (native product entities and presenters, UserFramework2,
// Diagnostics2, gmf, sops, rb, STL containers and compiler-named records; not in the commit): opaque
// declarations of the native types the decompiled Module1 holds pointers to. Layouts are unknown;
// Module1 reads them at fixed 32-bit offsets.

internal struct Diagnostics2
{
    /// <summary>
    /// Every type in this file is an empty struct, so sizeof gives 1 and pointer arithmetic on
    /// these pointer types steps one byte at a time. The native classes have real sizes and members
    /// that are not carried over, so field access must go through byte offsets that callers compute
    /// themselves.
    /// </summary>
    internal struct DataElementIdentifierCollection { }
    internal struct IDiagnosticCommandException { }
    internal struct IECU { }
    internal struct IServer { }
    internal struct Requests { }
    internal struct RoutineIdentifierCollection { }
}
internal struct FunctionalNavigatorHandle { }
internal struct IOperationalData { }
internal struct NativeRecord
{
    internal struct fa { }
    internal struct fb { }
}
internal struct NativeValueBlock
{
    internal struct bu { }
}
internal struct OperationalDataHandle { }
internal struct OperationalDataModelHandle { }
namespace Product2
{
    internal struct IBSProduct { }
    internal struct IECUSystem { }
    public struct IProduct { }
    internal struct IUSProduct { }
    internal struct ProductFactory { }
    namespace ent
    {
        internal struct ActiveDTCsReviewer { }
        internal struct AllFreezeFramesReader { }
        internal struct AllIOsReader { }
        internal struct AllReadModeReader { }
        internal struct AllStoredDTCsReader { }
        internal struct AnsweringServerReviewer { }
        internal struct ChassiSpecification { }
        internal struct ChassiSpecificationException { }
        internal struct CheckAnswerServerRequest { }
        internal struct CheckEcusInBoot { }
        internal struct CheckEcusMissingCompleteNo { }
        internal struct CircuitIndividualizer { }
        internal struct ConfigurationReader { }
        internal struct ConnectToIxrano { }
        internal struct ConnectToIxranoRequest { }
        internal struct ConnectToProductRequest { }
        internal struct ConsistencyCheckRequest { }
        internal struct ConsistencyReviewer { }
        internal struct ContactableECUsInProductReader { }
        internal struct CooStatusHandler { }
        internal struct CooStatusRequest { }
        internal struct CreateECUSystemConfigRequest { }
        internal struct CreateEntMgrFailedException { }
        internal struct CreateUserFunctionRequest { }
        internal struct CreateVariantClassRequest { }
        internal struct DiagnosticCommandException { }
        internal struct DiscreteValue { }
        internal struct DynamicDescription { }
        internal struct ECUSystem
        {
            /// <summary>
            /// With no members declared, a value that comes back from a native call still passes
            /// through as the underlying int. Only the names of the native values are absent in
            /// this stub.
            /// </summary>
            internal enum ConfigCreateStatus { }
        }
        internal struct ECUSystemConfig { }
        internal struct ECUSystemConfigCreator { }
        internal struct ECUSystemException { }
        public struct EmissionDTC { }
        internal struct EraseProdSpecRequest { }
        internal struct ExternalProductRebuild { }
        internal struct FailedToCreateDiscreteValueException { }
        internal struct GetAndReadIORequest { }
        internal struct ICS_DTCList { }
        internal struct ICommand { }
        internal struct IProductRequestListener { }
        internal struct ImmobiliserStatusHandler { }
        internal struct ImmobiliserStatusRequest { }
        internal struct IndividualizeCircuitsRequest { }
        internal struct InitializeLocalRebuildRequest { }
        internal struct LocalProductRebuild { }
        internal struct LocalRebuildInitializer { }
        internal struct NoActionSnapshotRequest { }
        internal struct OneContactableECUInProductReader { }
        internal struct OperationalDataReader { }
        internal struct OperationalDataRequest { }
        internal struct OperationalDataSubmitter { }
        internal struct OperationalDataSubmitterRequest { }
        internal struct Persistence { }
        internal struct PhysicalProduct { }
        internal struct Product { }
        internal struct ProductCommand { }
        internal struct ProductConnector { }
        internal struct ProductCreationException { }
        internal struct ProductEnterpriseException { }
        internal struct ProductIO { }
        internal struct ProductMgr { }
        internal struct ProductRebuild
        {
            /// <summary>
            /// By declaration order the members get 0 and 1. Any other value that native code
            /// returns still fits in this enum type but has no name here.
            /// </summary>
            internal enum RebuildType { REBUILD_MAIN, LocalProductRebuild }
        }
        internal struct ProductRebuildException { }
        internal struct ProductRequestHandler { }
        internal struct ProductResultInterpreter { }
        internal struct ProductSnapshotHandler { }
        internal struct ProductSnapshotRequest { }
        internal struct ProductSpecification
        {
            /// <summary>
            /// This enum declares no members, so every SopsContent value passed to or from native
            /// calls is just an unnamed int.
            /// </summary>
            internal enum SopsContent { }
            internal enum SopsHolder { T_PRIMARY, T_SECONDARY }
        }
        internal struct ProductSpecificationsComplementer { }
        internal struct ProductSpecificationsEraser { }
        internal struct ProductSpecificationsReader { }
        internal struct ProductSpecificationsReviewer { }
        internal struct ProductSpecificationsWriter { }
        internal struct ProductType { }
        internal struct ProductTypeInitializer { }
        internal struct ProductVariable { }
        internal struct ReadAffectedECU { }
        internal struct ReadAllStoredDTCsRequest { }
        internal struct ReadConfirmedEmissionDTCCmd { }
        internal struct ReadConfirmedEmissionDTCRequest { }
        internal struct ReadContactableECUsInProductCmd { }
        internal struct ReadContactableECUsInProductRequest { }
        internal struct ReadFreezeFrameRequest { }
        internal struct ReadOneContactableECUInProductRequest { }
        internal struct ReadProdSpecRequest { }
        internal struct ReadReadModeRequest { }
        internal struct ReadUnAffectedECU { }
        internal struct RebuildServerReviewer { }
        internal struct SOPSInspector { }
        internal struct ServerConfig { }
        internal struct SnapshotContentControl { }
        internal struct SopsFileOperationException { }
        internal struct SparePartAdapter { }
        internal struct SpeedReviewer { }
        internal struct StepContent { }
        internal struct TimeDelayRequest { }
        internal struct TransferServerInfoFromOldSOPS { }
        internal struct UseNotRecommendedSops { }
        internal struct UseRecommendedSops { }
        internal struct UserFunctionCreator { }
        internal struct VCIRequestHandler { }
        internal struct VariantClass { }
        internal struct VariantClassCreator { }
        internal struct VariantException { }
        internal struct VariantExecution { }
        internal struct VariantFamily { }
        internal struct VehicleStatusRequest { }
        internal struct VehicleStatusRequestHandler { }
        internal struct WorkspaceNameIs { }
        internal struct WriteProdSpecRequest { }
        internal struct WriteProductSpecToEMS { }
        internal struct WriteProductSpecToPRIM { }
        internal struct WriteProductSpecToSEC { }
        internal struct WriteToAffectedECU { }
        internal struct agu
        {
            internal struct const_iterator { }
        }
        internal struct agz
        {
            internal struct const_iterator { }
        }
        internal struct ahb { }
        internal struct ahd { }
        internal struct ahe
        {
            internal struct _Node { }
        }
        internal struct ahf { }
        internal struct ahu { }
        internal struct ahz { }
        internal struct aia { }
        internal struct aif { }
        internal struct aig
        {
            internal struct _Node { }
        }
        internal struct aih { }
        internal struct aii { }
        internal struct aim
        {
            internal struct const_iterator { }
        }
        internal struct ain
        {
            internal struct const_iterator { }
        }
        internal struct aiq { }
        internal struct ais { }
        internal struct aiv { }
        internal struct aiw { }
        internal struct aix { }
        internal struct ajc { }
        internal struct ajd
        {
            internal struct _Node { }
        }
        internal struct aje
        {
            internal struct _Node { }
        }
        internal struct ajf
        {
            internal struct _Node { }
        }
        internal struct ajg { }
        internal struct ajh { }
        internal struct aji { }
        internal struct da { }
        internal struct di
        {
            internal struct _Node { }
        }
        internal struct vy { }
        internal struct wk
        {
            internal struct const_iterator { }
        }
        internal struct zu { }
    }
    namespace usr
    {
        internal struct ElectricalNavigatorModel { }
        internal struct ElectricalNavigatorPresenter { }
        internal struct FunctionalNavigatorModel { }
        internal struct FunctionalNavigatorPresenter { }
        internal struct GenericDlgModel { }
        internal struct GenericDlgPresenter { }
        internal struct NavigationPathModel { }
        internal struct NavigationPathPresenter { }
        internal struct OperationalDataModel { }
        internal struct OperationalDataPresenter { }
        internal struct ProductCreationModel { }
        internal struct ProductCreationPresenter { }
        internal struct ProductMgr { }
        internal struct SPAModel { }
        internal struct SPAPresenter { }
        internal struct SopsUtilityModel { }
        internal struct SopsUtilityPresenter { }
        internal struct SpecificationNavigationPathModel { }
        internal struct SpecificationNavigationPathPresenter { }
        internal struct SpecificationNavigatorModel { }
        internal struct SpecificationNavigatorPresenter { }
        internal struct ViewEmissionDTCModel { }
        internal struct ViewEmissionDTCPresenter { }
    }
}
internal struct SpaModelHandle { }
namespace Std
{
    internal struct NativeDiagnosticCode { }
    internal struct NativeRecord
    {
        internal struct fa { }
        internal struct fb { }
    }
    public struct NativeString { }
    internal struct NativeTrivialFour { }
    internal struct NativeTrivialOne { }
    internal struct NativeTrivialThree { }
    internal struct NativeTrivialTwo { }
    internal struct NativeValueBlock
    {
        internal struct bu { }
    }
    internal struct NativeValueOne { }
    internal struct NativeValueThree { }
    internal struct NativeValueTwo { }
    internal struct _Aux_cont { }
    internal struct aad { }
    internal struct aae { }
    internal struct aai
    {
        internal struct const_iterator { }
    }
    internal struct aan { }
    internal struct aao
    {
        internal struct _Node { }
    }
    internal struct aaq { }
    internal struct aat { }
    internal struct aay { }
    internal struct aaz { }
    internal struct abe { }
    internal struct abf
    {
        internal struct _Node { }
    }
    internal struct abg { }
    internal struct abh { }
    internal struct abq
    {
        internal struct const_iterator { }
    }
    internal struct abr { }
    internal struct abs
    {
        internal struct _Node { }
    }
    internal struct abt { }
    internal struct abu
    {
        internal struct abv { }
    }
    internal struct abx { }
    internal struct acc { }
    internal struct acd
    {
        internal struct _Node { }
    }
    internal struct ace { }
    internal struct acf
    {
        internal struct acg { }
        internal struct ach { }
    }
    internal struct acl
    {
        internal struct acm { }
    }
    internal struct aco
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct acs { }
    internal struct act { }
    internal struct acu { }
    internal struct acz { }
    internal struct ad { }
    internal struct ada { }
    internal struct adg { }
    internal struct adh { }
    internal struct adm { }
    internal struct adn
    {
        internal struct _Node { }
    }
    internal struct ado
    {
        internal struct _Node { }
    }
    internal struct adp
    {
        internal struct _Node { }
    }
    internal struct adq
    {
        internal struct _Node { }
    }
    internal struct adt { }
    internal struct adu { }
    internal struct adv { }
    internal struct adw { }
    internal struct adx { }
    internal struct aed { }
    internal struct aei { }
    internal struct aej
    {
        internal struct _Node { }
    }
    internal struct aek { }
    internal struct ael
    {
        internal struct const_iterator { }
    }
    internal struct aep { }
    internal struct aeq
    {
        internal struct _Node { }
    }
    internal struct aer { }
    internal struct afa { }
    internal struct aff { }
    internal struct afg { }
    internal struct afl { }
    internal struct afm
    {
        internal struct _Node { }
    }
    internal struct afn
    {
        internal struct _Node { }
    }
    internal struct afo { }
    internal struct afp { }
    internal struct afr { }
    internal struct aft { }
    internal struct afu { }
    internal struct afw { }
    internal struct afy { }
    internal struct afz { }
    internal struct age { }
    internal struct agf { }
    internal struct agk { }
    internal struct agl
    {
        internal struct _Node { }
    }
    internal struct agm { }
    internal struct bo { }
    internal struct bp
    {
        internal struct bq { }
        internal struct ey { }
    }
    internal struct bs
    {
        internal struct const_iterator { }
    }
    internal struct AnsiStringVector { }
    internal struct df
    {
        internal struct _Node { }
    }
    internal struct dg
    {
        internal struct _Node { }
    }
    internal struct dh
    {
        internal struct _Node { }
    }
    internal struct dk { }
    internal struct dq { }
    internal struct dr { }
    internal struct dv
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct dw { }
    internal struct dy { }
    internal struct dz { }
    internal struct ea
    {
        internal struct _Node { }
    }
    internal struct ec { }
    internal struct ef
    {
        internal struct eg { }
    }
    internal struct ep { }
    internal struct eq
    {
        internal struct _Node { }
    }
    internal struct er { }
    internal struct ew { }
    internal struct ex { }
    internal struct forward_iterator_tag { }
    internal struct ge { }
    internal struct gq { }
    internal struct gr { }
    internal struct gs
    {
        internal struct _Node { }
    }
    internal struct gt
    {
        internal struct _Node { }
    }
    internal struct gu { }
    internal struct gv
    {
        internal struct _Node { }
    }
    internal struct gw { }
    internal struct gx { }
    internal struct hr { }
    internal struct hu { }
    internal struct hx
    {
        internal struct const_iterator { }
    }
    internal struct hy
    {
        internal struct const_iterator { }
    }
    internal struct hz { }
    internal struct ic { }
    internal struct ig { }
    internal struct ik { }
    internal struct ir { }
    internal struct iu { }
    internal struct iz { }
    internal struct ja { }
    internal struct jb { }
    internal struct jc
    {
        internal struct _Node { }
    }
    internal struct jd
    {
        internal struct _Node { }
    }
    internal struct je
    {
        internal struct _Node { }
    }
    internal struct jf
    {
        internal struct _Node { }
    }
    internal struct jg { }
    internal struct jh { }
    internal struct ji { }
    internal struct jj { }
    internal struct jx { }
    internal struct kz { }
    internal struct lg { }
    internal struct lz { }
    internal struct mf
    {
        internal struct mg { }
    }
    internal struct mu
    {
        internal struct _Node { }
    }
    internal struct mw { }
    internal struct oa
    {
        internal struct ob { }
    }
    internal struct od
    {
        internal struct oe { }
    }
    internal struct og
    {
        internal struct _Node { }
    }
    internal struct oh
    {
        internal struct _Node { }
    }
    internal struct oj
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct ol
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct om
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct oo
    {
        internal struct op { }
    }
    internal struct os
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct oy { }
    internal struct pd
    {
        internal struct pe { }
    }
    internal struct pf { }
    internal struct pg { }
    internal struct ph { }
    internal struct pj { }
    internal struct pk { }
    internal struct pl { }
    internal struct pm { }
    internal struct ps { }
    internal struct py { }
    internal struct qe { }
    internal struct qf { }
    internal struct qg { }
    internal struct qh
    {
        internal struct _Node { }
    }
    internal struct qi
    {
        internal struct _Node { }
    }
    internal struct qj
    {
        internal struct _Node { }
    }
    internal struct qk
    {
        internal struct _Node { }
    }
    internal struct ql
    {
        internal struct _Node { }
    }
    internal struct qm
    {
        internal struct _Node { }
    }
    internal struct qn { }
    internal struct qo { }
    internal struct qp
    {
        internal struct _Node { }
    }
    internal struct qr { }
    internal struct qt { }
    internal struct qv { }
    internal struct qx { }
    internal struct qy { }
    internal struct qz { }
    internal struct ra { }
    internal struct rc { }
    internal struct rf { }
    internal struct rh
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct ri { }
    internal struct rj { }
    internal struct rk
    {
        internal struct _Node { }
    }
    internal struct rl { }
    internal struct rn
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct ro
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct rp
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct rq
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct rr
    {
        internal struct const_iterator { }
    }
    internal struct rs
    {
        internal struct const_iterator { }
    }
    internal struct sc
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct sd
    {
        internal struct se { }
    }
    internal struct sf { }
    internal struct sh { }
    internal struct si { }
    internal struct sj { }
    internal struct sk { }
    internal struct sl { }
    internal struct sm { }
    internal struct sn { }
    internal struct so { }
    internal struct sp { }
    internal struct sq { }
    internal struct sr { }
    internal struct ss
    {
        internal struct _Node { }
    }
    internal struct st
    {
        internal struct _Node { }
    }
    internal struct su
    {
        internal struct _Node { }
    }
    internal struct sv
    {
        internal struct _Node { }
    }
    internal struct sw
    {
        internal struct _Node { }
    }
    internal struct sx
    {
        internal struct _Node { }
    }
    internal struct sy
    {
        internal struct _Node { }
    }
    internal struct sz
    {
        internal struct _Node { }
    }
    internal struct tc { }
    internal struct te { }
    internal struct tg { }
    internal struct tj { }
    internal struct tk { }
    internal struct tl { }
    internal struct tm { }
    internal struct tq
    {
        internal struct tr { }
    }
    internal struct tu
    {
        internal struct tv { }
    }
    internal struct ua { }
    internal struct ug { }
    internal struct uh { }
    internal struct ui { }
    internal struct un { }
    internal struct uo { }
    internal struct up
    {
        internal struct _Node { }
    }
    internal struct uq
    {
        internal struct _Node { }
    }
    internal struct us { }
    internal struct ut { }
    internal struct uu { }
    internal struct uw { }
    internal struct vb { }
    internal struct vl
    {
        internal struct iterator { }
    }
    internal struct vm
    {
        internal struct iterator { }
    }
    internal struct vq
    {
        internal struct vr { }
    }
    internal struct vw { }
    internal struct wg
    {
        internal struct const_iterator { }
    }
    internal struct wi { }
    internal struct wj { }
    internal struct yo { }
    internal struct zd
    {
        internal struct ze { }
    }
    internal struct zj { }
    internal struct zp
    {
        internal struct _Node { }
    }
    internal struct zv { }
    internal struct zy { }
}
namespace UserFramework
{
    namespace Enterprise
    {
        public struct IUseCase { }
        public struct IUserFunction { }
        public struct IUserFunctionCategory { }
    }
}
namespace UserFramework2
{
    internal struct IBCUserService { }
    internal struct IService { }
    internal struct IUSFactory { }
    namespace PPI
    {
    }
    internal struct Receiver { }
    internal struct SDP3String { }
    internal struct Service { }
    internal struct Workspace { }
}
internal struct aai
{
    internal struct const_iterator { }
}
internal struct aao
{
    internal struct _Node { }
}
internal struct abf
{
    internal struct _Node { }
}
internal struct abq
{
    internal struct const_iterator { }
}
internal struct abs
{
    internal struct _Node { }
}
internal struct abu
{
    internal struct abv { }
}
internal struct acd
{
    internal struct _Node { }
}
internal struct acf
{
    internal struct acg { }
    internal struct ach { }
}
internal struct acl
{
    internal struct acm { }
}
internal struct aco
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct adn
{
    internal struct _Node { }
}
internal struct ado
{
    internal struct _Node { }
}
internal struct adp
{
    internal struct _Node { }
}
internal struct adq
{
    internal struct _Node { }
}
internal struct aej
{
    internal struct _Node { }
}
internal struct ael
{
    internal struct const_iterator { }
}
internal struct aeq
{
    internal struct _Node { }
}
internal struct afm
{
    internal struct _Node { }
}
internal struct afn
{
    internal struct _Node { }
}
internal struct agl
{
    internal struct _Node { }
}
internal struct agu
{
    internal struct const_iterator { }
}
internal struct agz
{
    internal struct const_iterator { }
}
internal struct ahe
{
    internal struct _Node { }
}
internal struct aig
{
    internal struct _Node { }
}
internal struct aim
{
    internal struct const_iterator { }
}
internal struct ain
{
    internal struct const_iterator { }
}
internal struct ajd
{
    internal struct _Node { }
}
internal struct aje
{
    internal struct _Node { }
}
internal struct ajf
{
    internal struct _Node { }
}
internal struct bp
{
    internal struct bq { }
    internal struct ey { }
}
internal struct bs
{
    internal struct const_iterator { }
}
internal struct circ
{
    internal struct IBSCircuit
    {
        internal enum CreateConnectionsStatus { }
    }
}
internal struct ctl
{
    internal struct GenericDataType { }
}
internal struct db { }
internal struct df
{
    internal struct _Node { }
}
internal struct dg
{
    internal struct _Node { }
}
internal struct dh
{
    internal struct _Node { }
}
internal struct di
{
    internal struct _Node { }
}
internal struct dv
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct ea
{
    internal struct _Node { }
}
internal struct ef
{
    internal struct eg { }
}
namespace eh
{
    internal struct BaseException { }
    internal struct IBaseException { }
}
internal struct ej { }
internal struct eq
{
    internal struct _Node { }
}
internal struct ft { }
public struct gmf
{
    public struct GuidedMethod { }
    internal struct IStepActionListener { }
    public struct Step { }
}
internal struct gs
{
    internal struct _Node { }
}
internal struct gt
{
    internal struct _Node { }
}
internal struct gv
{
    internal struct _Node { }
}
internal struct hj { }
internal struct hm { }
internal struct hx
{
    internal struct const_iterator { }
}
internal struct hy
{
    internal struct const_iterator { }
}
internal struct ih { }
internal struct jc
{
    internal struct _Node { }
}
internal struct jd
{
    internal struct _Node { }
}
internal struct je
{
    internal struct _Node { }
}
internal struct jf
{
    internal struct _Node { }
}
internal struct mf
{
    internal struct mg { }
}
internal struct mmt
{
    internal struct IMeasurement { }
}
internal struct mu
{
    internal struct _Node { }
}
internal struct oa
{
    internal struct ob { }
}
internal struct od
{
    internal struct oe { }
}
internal struct og
{
    internal struct _Node { }
}
internal struct oh
{
    internal struct _Node { }
}
internal struct oj
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct ol
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct om
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct oo
{
    internal struct op { }
}
internal struct os
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct pd
{
    internal struct pe { }
}
internal struct qh
{
    internal struct _Node { }
}
internal struct qi
{
    internal struct _Node { }
}
internal struct qj
{
    internal struct _Node { }
}
internal struct qk
{
    internal struct _Node { }
}
internal struct ql
{
    internal struct _Node { }
}
internal struct qm
{
    internal struct _Node { }
}
internal struct qp
{
    internal struct _Node { }
}
internal struct rb
{
    internal struct IRequest { }
    internal struct IRequestBroker { }
    internal struct IRequestBrokerListener { }
    internal struct IRuleSet { }
}
internal struct rfw
{
    internal struct PLC { }
}
internal struct rh
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct rk
{
    internal struct _Node { }
}
internal struct rn
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct ro
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct rp
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct rq
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct rr
{
    internal struct const_iterator { }
}
internal struct rs
{
    internal struct const_iterator { }
}
internal struct sb { }
internal struct sc
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct scomm
{
    internal struct DiagnosticServiceStatus
    {
        internal enum ReturnCode { }
    }
}
internal struct sd
{
    internal struct se { }
}
namespace sops
{
    internal struct IError { }
}
internal struct ss
{
    internal struct _Node { }
}
internal struct st
{
    internal struct _Node { }
}
internal struct su
{
    internal struct _Node { }
}
internal struct sv
{
    internal struct _Node { }
}
internal struct sw
{
    internal struct _Node { }
}
internal struct sx
{
    internal struct _Node { }
}
internal struct sy
{
    internal struct _Node { }
}
internal struct sz
{
    internal struct _Node { }
}
internal struct to { }
internal struct tq
{
    internal struct tr { }
}
internal struct tu
{
    internal struct tv { }
}
internal struct up
{
    internal struct _Node { }
}
internal struct uq
{
    internal struct _Node { }
}
internal struct vl
{
    internal struct iterator { }
}
internal struct vm
{
    internal struct iterator { }
}
internal struct vq
{
    internal struct vr { }
}
internal struct wc { }
internal struct wd { }
internal struct wg
{
    internal struct const_iterator { }
}
internal struct wk
{
    internal struct const_iterator { }
}
internal struct zd
{
    internal struct ze { }
}
internal struct zp
{
    internal struct _Node { }
}
