// Stands for the C++ half of part 010 ECU (native ecu::ent engine, ecu::usr presenters and models,
// STL containers, the user framework, request broker, condition framework and the compiler-named
// helper records; not in the commit): opaque declarations of the native types the decompiled
// Module1 and the managed wrappers hold pointers to. Layouts are unknown; Module1 reads them at
// fixed 32-bit offsets.

internal struct ArrayBuffer { }
internal struct BagBase { }
internal struct BagKey { }
internal struct MemoryBlock { }
internal struct NativeAssigner { }
internal struct NativeCopier { }
internal struct NativeMover { }
internal struct NativeRecord { }
internal struct NativeReplacer { }
internal struct ParseDTC
{
    internal int _THandle;
}
internal struct ProxyPair { }
internal struct SortedBase { }
internal struct da { }
internal struct ea { }
internal struct fj { }
internal struct gs { }
internal struct EcuDescModelWrapperRoot { }
internal struct ElDtcModelWrapperRoot
{
    internal int _THandle;
}
internal struct kt
{
    internal int _THandle;
}
internal struct mc
{
    internal int _THandle;
}
internal struct EcuSpecDescModelWrapperRoot
{
    internal int _THandle;
}
internal struct mw { }
internal struct ne { }
internal struct MutexRoot { }
internal struct ReadStatusDtcModelWrapperRoot { }
internal struct EnterpriseServerRoot { }

namespace Ixrano.Sdp.ECU.User.Native
{
    internal struct ConditionListener
    {
        internal int _THandle;
    }
    internal struct IORecordListener
    {
        internal int _THandle;
    }
    internal struct ServerRequestListener
    {
        internal int _THandle;
    }
    internal struct StepRequestHandler
    {
        internal int _THandle;
        internal unsafe ecu.ent.StepRequestHandler* _StepRequestResult;
    }
}

namespace ScConditionFramework
{
    internal struct ICondition { }
    internal struct ISubscriptionHandler { }
}

namespace ch
{
    internal struct ICommand { }
    internal struct ICommunicationHandler { }
}

namespace ecu
{
    internal struct ECUFactory { }
    internal struct IBSECU { }
    internal struct IDiscreteVariable { }
    unsafe partial struct IDtc { }
    public struct IECU { }
    internal struct IECUFamily { }
    internal struct IECUId { }
    internal struct IIO { }
    internal struct IIOReader { }
    unsafe partial struct IServer { }
    public struct IServerType { }
    public struct ISpecificService { }
    internal struct IUSECU { }
}

namespace ecu.ent
{
    internal struct AbortType { }
    internal struct CalibrationType { }
    internal struct ClearType { }
    internal struct DTC { }
    internal struct DTCSetAlterator { }
    internal struct DTCSettingModeType { }
    internal struct DTCType { }
    internal struct ECU { }
    internal struct ECUEnterpriseException { }
    internal struct ECUFamily { }
    internal struct ECUListRequestHandler { }
    internal struct ECUMgr
    {
        internal struct GuidedMethods { }
    }
    internal struct ECUType
    {
        internal struct ProductIdentity { }
    }
    internal struct ECUTypeInitHandler { }
    internal struct ECUTypeInitRequest { }
    internal struct EcuIdentity { }
    public struct GuidedMethod { }
    internal struct GuidedMethodType { }
    internal struct IOCommand { }
    internal struct IOReader { }
    internal struct IORequest { }
    internal struct IOService { }
    internal struct IServerRequestListener { }
    internal struct ReadModeType { }
    internal struct ReadProgressType { }
    internal struct ReadResultType { }
    internal struct ResultInfoType { }
    public struct Server { }
    internal struct ServerBase { }
    internal struct ServerCommand { }
    internal struct ServerRequestHandler { }
    internal struct SpecificServiceType { }
    internal struct SpecificServiceTypeVisitor { }
    internal struct StaticDTC { }
    internal struct StepRequestHandler { }
    internal struct TestType { }
    internal struct WriteModeType { }
}

namespace ecu.usr
{
    internal struct AdjustECUModel { }
    internal struct AdjustECUPresenter { }
    internal struct CreateUserMgrFailedException { }
    internal struct ECUDescModel { }
    internal struct ECUDescPresenter { }
    internal struct ECUFamilyDescModel { }
    internal struct ECUFamilyDescPresenter { }
    internal struct ECUMgr
    {
        internal struct GuidedMethods { }
    }
    internal struct ECUSearchDTCModel
    {
        internal int _THandle;
    }
    internal struct ECUSearchDTCPresenter { }
    internal struct ECUSearchDTCVehicleModel { }
    internal struct ECUSearchDTCVehiclePresenter { }
    internal struct ECUSpecDescModel { }
    internal struct ECUSpecDescPresenter { }
    internal struct ElDTCModel
    {
        internal int _THandle;
        internal unsafe void* _StatusServer;
    }
    internal struct ElViewDTCPresenter { }
    internal struct FaultCodeModel { }
    internal struct FaultCodePresenter { }
    internal struct FingerPrintModel { }
    internal struct FingerPrintPresenter { }
    internal struct MenuSearchDTCModel { }
    internal struct MenuSearchDTCPresenter { }
    internal struct ReadIOModel
    {
        internal int _THandle;
    }
    internal struct ReadIOPresenter { }
    internal struct ReadStatusDTCModel { }
    internal struct ReadStatusDTCPresenter { }
    internal struct SearchCompleteCodeModel { }
    internal struct SearchCompleteCodePresenter { }
    internal struct ServerDescModel { }
    internal struct ServerDescPresenter { }
    internal struct ServerTestModel { }
    internal struct ServerTestPresenter { }
    internal struct StaticFaultCodePresenter { }
}

namespace eh
{
    internal struct BaseException { }
    internal struct IBaseException { }
}

namespace gm
{
    internal struct IGuidedMethodType { }
}

namespace mmt
{
    internal struct IMeasurement { }
}

namespace nfw { internal struct NamespaceMarker { } }

namespace rb
{
    internal struct IRequestBroker { }
    internal struct IRequestBrokerListener { }
    internal struct IRuleSet { }
}

namespace std
{
    internal struct ArrayBuffer { }
    internal struct BagBase
    {
        internal unsafe void* _Alval;
        internal struct BagKey { }
    }
    internal struct BufferAllocator { }
    internal struct ContainerAllocator { }
    internal struct DequeBufferHolder { }
    internal struct HashAllocator { }
    internal struct HashTree
    {
        internal struct const_iterator { }
    }
    internal struct HashValueBox { }
    internal struct ListAllocator { }
    internal struct ListBufferHolder { }
    internal struct ListContainerHolder { }
    internal struct MapAllocator { }
    internal struct MapBase
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct MapTree
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct MapValueBox { }
    internal struct MemberPair { }
    internal struct MemoryBlock { }
    internal struct MultiAllocator { }
    internal struct NativeAllocator { }
    unsafe partial struct NativeBlock
    {
        internal struct ng { }
    }
    internal struct NativeBuffer
    {
        internal struct lx
        {
            internal unsafe void* _Mycont;
            internal unsafe void* _Ptr;
        }
    }
    internal struct NativeCopier { }
    internal struct NativeCopyableFour { }
    internal struct NativeCopyableOne { }
    internal struct NativeCopyableThree { }
    internal struct NativeCopyableTwo { }
    internal struct NativeGuard { }
    internal struct NativeRecord
    {
        internal struct hn
        {
            internal unsafe void* _Mycont;
            internal unsafe void* _Ptr;
        }
    }
    internal struct NativeReplacer { }
    internal struct NodeValueBox { }
    internal struct OrderedBase
    {
        internal struct OrderedKey { }
    }
    internal struct QueueBufferHolder { }
    internal struct SequenceAltBase
    {
        internal struct SequenceAltConstIterator { }
        internal struct SequenceAltIterator { }
    }
    internal struct SequenceBase
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct SequenceBufferHolder { }
    internal struct SequenceContainerHolder { }
    internal struct SequenceValueBox { }
    internal struct SetAllocator { }
    internal struct SetBase
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct SetStore
    {
        internal struct SetStoreKey { }
    }
    internal struct SetTree
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct SetValueBox { }
    internal struct SortedBase { }
    internal struct StackBufferHolder { }
    internal struct StringBufferHolder { }
    internal struct TableAllocator { }
    internal struct TableBufferHolder { }
    internal struct TableContainerHolder { }
    internal struct TableKeyAllocator { }
    internal struct TableLeafAllocator { }
    internal struct TableMapAllocator { }
    internal struct TableSetAllocator { }
    internal struct TableValueBox { }
    internal struct TreeAllocator { }
    internal struct TreeBase
    {
        internal unsafe void* head;
        internal struct const_iterator
        {
            internal unsafe void* _Mycont;
            internal unsafe std.ji._Node* _Ptr;
        }
        internal struct iterator { }
    }
    internal struct TreeValueBox { }
    internal struct VectorBase
    {
        internal struct VectorIterator { }
    }
    internal struct VectorBufferHolder { }
    internal struct _Aux_cont { }
    internal struct bv
    {
        internal struct const_iterator { }
    }
    internal struct cl
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct cm { }
    internal struct cs { }
    internal struct ct
    {
        internal struct cu { }
    }
    internal struct cy { }
    internal struct cz { }
    internal struct de { }
    internal struct df { }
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
    internal struct dl { }
    internal struct dm { }
    internal struct ee
    {
        internal struct ef { }
        internal struct eg { }
    }
    internal struct ei
    {
        internal struct ProxyPair { }
    }
    internal struct el
    {
        internal struct em { }
        internal struct en { }
    }
    internal struct et { }
    internal struct ez { }
    internal struct fa
    {
        internal struct _Node { }
    }
    internal struct fb
    {
        internal struct _Node { }
    }
    internal struct fd { }
    internal struct fe { }
    internal struct forward_iterator_tag { }
    internal struct fq
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct fu { }
    internal struct fw
    {
        internal struct const_iterator { }
    }
    internal struct fx { }
    internal struct fy { }
    internal struct fz { }
    internal struct ga { }
    internal struct gf { }
    internal struct gg
    {
        internal struct _Node { }
    }
    internal struct gh
    {
        internal struct _Node { }
    }
    internal struct gi
    {
        internal struct _Node { }
    }
    internal struct gj { }
    internal struct gk { }
    internal struct gl { }
    internal struct gp
    {
        internal struct gq { }
    }
    internal struct gt { }
    internal struct gy { }
    internal struct gz
    {
        internal struct _Node { }
    }
    internal struct ha { }
    internal struct hc
    {
        internal struct jl
        {
            internal unsafe void* _Mycont;
            internal unsafe void* _Ptr;
        }
    }
    internal struct hj
    {
        internal struct hk
        {
            internal unsafe void* _Mycont;
            internal unsafe void* _Ptr;
        }
    }
    internal struct hp
    {
        internal struct const_iterator
        {
            internal unsafe void* _Mycont;
            internal unsafe void* _Ptr;
        }
    }
    internal struct hq
    {
        internal unsafe void* head;
        internal struct const_iterator
        {
            internal unsafe void* _Mycont;
            internal unsafe void* _Ptr;
        }
    }
    internal struct hr { }
    internal struct hs { }
    internal struct hu { }
    internal struct ih { }
    internal struct ii { }
    internal struct iq { }
    internal struct ir { }
    internal struct iu
    {
        internal struct _Node { }
    }
    internal struct iv
    {
        internal struct _Node { }
    }
    internal struct iw
    {
        internal struct _Node { }
    }
    internal struct ix
    {
        internal struct _Node { }
    }
    internal struct iy { }
    internal struct iz { }
    internal struct ja { }
    internal struct jb { }
    internal struct ji
    {
        internal struct _Node { }
    }
    internal struct jx
    {
        internal unsafe void* _Myptr;
    }
    internal struct jy
    {
        internal struct _Node { }
    }
    internal struct jz
    {
        internal struct _Node { }
    }
    internal struct ka { }
    internal struct kd { }
    internal struct kq { }
    internal struct kz
    {
        internal unsafe void* _Myptr;
    }
    internal struct lj
    {
        internal unsafe void* _Myptr;
    }
    /// <summary>
    /// In the C++ library std::locale is a handle to a shared, reference-counted set of facets;
    /// here it is an empty struct with no fields, so it has no size or layout to read.
    /// </summary>
    internal struct locale
    {
        /// <summary>
        /// The C++ std::locale::facet is a polymorphic class with a virtual destructor and a
        /// reference count set at construction; this stub is an empty struct with neither.
        /// </summary>
        internal struct facet { }
    }
    internal struct lp
    {
        internal unsafe void* _Myptr;
    }
    internal struct lq
    {
        internal struct _Node { }
    }
    internal struct lr
    {
        internal struct _Node { }
    }
    internal struct ls { }
    internal struct lt { }
    internal struct lu { }
    internal struct lz
    {
        internal unsafe void* _Myptr;
    }
    internal struct ma
    {
        internal struct _Node { }
    }
    internal struct mb { }
    internal struct mp
    {
        internal struct mq { }
    }
    internal struct mt { }
    internal struct mu
    {
        internal struct _Node { }
    }
    internal struct mv { }
    internal struct nh
    {
        internal struct nm { }
    }
    internal struct ni { }
    internal struct nj
    {
        internal struct _Node { }
    }
    internal struct nk
    {
        internal struct _Node { }
    }
    internal struct nl { }
    internal struct nq
    {
        internal struct const_iterator { }
    }
    internal struct nt
    {
        internal struct _Node { }
    }
    internal struct od
    {
        internal struct _Node { }
    }
    internal struct om { }
    internal struct ov
    {
        internal struct const_iterator { }
    }
    internal struct ow
    {
        internal struct ox { }
        internal struct oy { }
    }
    internal struct pa { }
    internal struct pb { }
    internal struct pd { }
    internal struct pe
    {
        internal struct _Node { }
    }
    internal struct ph { }
    internal struct pi
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct pk { }
    internal struct pl { }
    internal struct pm
    {
        internal struct _Node { }
    }
    internal struct po { }
    internal struct qi { }
    internal struct qk
    {
        internal struct ProxyIterator { }
        internal struct qm { }
    }
    internal struct ra
    {
        internal struct _Node { }
    }
    internal struct rc
    {
        internal struct _Node { }
    }
    internal struct re
    {
        internal struct _Node { }
    }
    internal struct rf
    {
        internal struct _Node { }
    }
    internal struct rg
    {
        internal struct _Node { }
    }
    internal struct sf
    {
        internal struct SequenceSlotConstIterator { }
        internal struct SequenceSlotIterator { }
    }
    internal struct tj
    {
        internal struct _Node { }
    }
    internal struct tk
    {
        internal struct _Node { }
    }
    internal struct tl
    {
        internal struct _Node { }
    }
    internal struct tm
    {
        internal struct _Node { }
    }
    internal struct tt { }
    internal struct ue { }
    internal struct uf { }
    internal struct ug { }
    internal struct ul { }
    internal struct um { }
    internal struct uq
    {
        internal struct ur { }
        internal struct us { }
    }
    internal struct uw { }
    internal struct vb { }
    internal struct vc { }
    internal struct vh { }
    internal struct vi
    {
        internal struct _Node { }
    }
    internal struct vj
    {
        internal struct _Node { }
    }
    internal struct vk { }
    internal struct vl { }
    internal struct vp { }
    internal struct vw { }
    internal struct vx { }
    internal struct vy { }
    internal struct vz { }
}

namespace ufw
{
    internal struct IBCUserService { }
    internal struct IPresenter { }
    internal struct IUSFactory { }
    internal struct Presenter { }
    internal struct SDP3String { }
}
