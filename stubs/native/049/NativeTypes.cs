// Stands for the C++ half of part 049 UserFunction (native user function models, UserFramework,
// STL containers and the lost compiler-named helper records; not in the commit): opaque
// declarations of the native types the decompiled Module1 holds pointers to. Layouts are unknown;
// Module1 reads them at fixed 32-bit offsets.

internal struct AlternativeBufferAllocator { }
internal struct AlternativeVectorAllocator { }
internal struct CountBufferHolder { }
internal struct GcHandleHolder { }
internal struct Handle
{
    internal struct bu { }
}
internal struct HandlerState
{
    internal struct ik { }
}
internal struct HashNodeAllocator { }
internal struct HashTreeNode
{
    internal struct _Node { }
}
internal struct MapHolderA { }
internal struct MapHolderB { }
internal struct MapHolderC { }
internal struct MapNodeAllocator { }
internal struct MapTreeBase { }
internal struct MapTreeNode
{
    internal struct _Node { }
}
internal struct MapValueHolder { }
internal struct MscBaseVector { }
internal struct MscInstanceVector { }
internal struct MscNode { }
internal struct MultiSequenceItemBufferAllocator { }
internal struct MultiSequenceItemVectorAllocator { }
internal struct NativeRecordQg { }
internal struct NativeRecordSk { }
internal struct NativeRecordSq { }
internal struct NativeRecordSw { }
internal struct OptionalBufferHolderA { }
internal struct PointerBlock { }
internal struct PointerHolderA { }
internal struct PointerHolderB { }
internal struct PointerHolderC { }
internal struct SequenceItemBufferAllocator { }
internal struct SequenceItemVectorAllocator { }
internal struct SetNodeAllocator { }
internal struct SetTreeBase { }
internal struct SetTreeNode
{
    internal struct _Node { }
}
internal struct SetValueHolder { }
internal struct StepTable
{
    internal struct lm { }
}
internal struct TextVector { }
internal struct TreeBase { }
internal struct TreeNodeAllocator
{
    internal struct _Node { }
}
internal struct TreeNodeAllocatorHolder { }
internal struct lk { }

namespace ConditionFrameworkWrapper.Adapter.Circuit
{
    internal struct ICircuit { }
}

namespace cf
{
    internal struct ICondition { }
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

namespace std
{
    internal struct NativeRecordTz { }
    internal struct NativeRecordUu { }
    internal struct NativeRecordWb { }
    internal struct NativeRecordWh { }
    internal struct NativeRecordXf { }
    internal struct NativeRecordXl { }
    internal struct NativeRecordXr { }
    internal struct NativeRecordXx { }
    internal struct NativeRecordYd { }
    internal struct NativeRecordYj { }
    internal struct NativeRecordYx { }
    internal struct StdBaseView { }
    internal struct StdStringView { }
    internal struct _Aux_cont { }
    internal struct bp { }
    internal struct bz
    {
        internal struct _Node { }
    }
    internal struct dd
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct de
    {
        internal struct dg { }
    }
    internal struct dh
    {
        internal struct const_iterator { }
    }
    internal struct dj { }
    internal struct ea { }
    internal struct eb { }
    internal struct el
    {
        internal struct _Node { }
    }
    internal struct em
    {
        internal struct _Node { }
    }
    internal struct eo { }
    internal struct et { }
    internal struct ev { }
    internal struct forward_iterator_tag { }
    internal struct gf
    {
        internal struct gg { }
    }
    internal struct gi { }
    internal struct gp { }
    internal struct ig
    {
        internal struct ih { }
    }
    internal struct im { }
    internal struct io { }
    internal struct iq { }
    internal struct iv
    {
        internal struct const_iterator { }
    }
    internal struct iw
    {
        internal struct const_iterator { }
    }
    internal struct ix { }
    internal struct jb { }
    internal struct jp { }
    internal struct ju { }
    internal struct jv { }
    internal struct ka { }
    internal struct kc
    {
        internal struct _Node { }
    }
    internal struct kd
    {
        internal struct _Node { }
    }
    internal struct ke
    {
        internal struct _Node { }
    }
    internal struct kf
    {
        internal struct _Node { }
    }
    internal struct kh
    {
        internal struct _Node { }
    }
    internal struct ki
    {
        internal struct _Node { }
    }
    internal struct kj
    {
        internal struct _Node { }
    }
    internal struct kk
    {
        internal struct _Node { }
    }
    internal struct kl { }
    internal struct km { }
    internal struct kn { }
    internal struct ko { }
    internal struct ku
    {
        internal struct kv { }
    }
    internal struct kx
    {
        internal struct ky { }
    }
    internal struct la
    {
        internal struct const_iterator { }
    }
    internal struct lb
    {
        internal struct const_iterator { }
    }
    internal struct lc { }
    internal struct ld { }
    internal struct lg { }
    internal struct lj { }
    internal struct lp { }
    internal struct lu { }
    internal struct lv { }
    internal struct lw { }
    internal struct lx { }
    internal struct mc { }
    internal struct md
    {
        internal struct _Node { }
    }
    internal struct me
    {
        internal struct _Node { }
    }
    internal struct mf
    {
        internal struct _Node { }
    }
    internal struct mg
    {
        internal struct _Node { }
    }
    internal struct mh
    {
        internal struct _Node { }
    }
    internal struct mi { }
    internal struct mj { }
    internal struct mk { }
    internal struct ml { }
    internal struct mn { }
    internal struct mo { }
    internal struct mp
    {
        internal struct mq { }
    }
    internal struct mw
    {
        internal struct mx { }
    }
    internal struct my
    {
        internal struct mz { }
    }
    internal struct na
    {
        internal struct nb { }
    }
    internal struct nc
    {
        internal struct nd { }
    }
    internal struct ne
    {
        internal struct nf { }
    }
    internal struct ng
    {
        internal struct nh { }
    }
    internal struct ni { }
    internal struct nl { }
    internal struct nm { }
    internal struct np { }
    internal struct nq { }
    internal struct ny { }
    internal struct nz { }
    internal struct oa { }
    internal struct ob
    {
        internal struct _Node { }
    }
    internal struct od
    {
        internal struct _Node { }
    }
    internal struct oe
    {
        internal struct _Node { }
    }
    internal struct of
    {
        internal struct _Node { }
    }
    internal struct og
    {
        internal struct _Node { }
    }
    internal struct oh
    {
        internal struct _Node { }
    }
    internal struct oi
    {
        internal struct _Node { }
    }
    internal struct oj { }
    internal struct ok { }
    internal struct ou { }
    internal struct qy
    {
        internal struct qz { }
    }
    internal struct rd
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct re
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct rf
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct rg
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct rh
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct rj
    {
        internal struct rk { }
    }
    internal struct rm { }
    internal struct rs { }
    internal struct rt { }
    internal struct sb { }
    internal struct sc { }
    internal struct sd { }
    internal struct se { }
    internal struct sf { }
    internal struct sg { }
    internal struct sh { }
    internal struct si { }
    internal struct sj { }
    internal struct sp { }
    internal struct sv { }
    internal struct tb { }
    internal struct tc { }
    internal struct td
    {
        internal struct _Node { }
    }
    internal struct te
    {
        internal struct _Node { }
    }
    internal struct tf
    {
        internal struct _Node { }
    }
    internal struct tg
    {
        internal struct _Node { }
    }
    internal struct th
    {
        internal struct _Node { }
    }
    internal struct ti
    {
        internal struct _Node { }
    }
    internal struct tj
    {
        internal struct _Node { }
    }
    internal struct tk { }
    internal struct tl { }
    internal struct to { }
    internal struct tq { }
    internal struct tr { }
    internal struct tt { }
    internal struct tv { }
    internal struct tw { }
    internal struct ui
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct uj
    {
        internal struct uk { }
    }
    internal struct up { }
    internal struct uq { }
    internal struct ut { }
    internal struct vc { }
    internal struct vd { }
    internal struct ve { }
    internal struct vf
    {
        internal struct _Node { }
    }
    internal struct vg
    {
        internal struct _Node { }
    }
    internal struct vh
    {
        internal struct _Node { }
    }
    internal struct vi { }
    internal struct vj { }
    internal struct vk { }
    internal struct vp
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct vr { }
    internal struct vs { }
    internal struct vt
    {
        internal struct _Node { }
    }
    internal struct vv { }
    internal struct vz { }
    internal struct wa { }
    internal struct wg { }
    internal struct wm { }
    internal struct wn { }
    internal struct wo { }
    internal struct wp { }
    internal struct wq { }
    internal struct wx { }
    internal struct xk { }
    internal struct xq { }
    internal struct xw { }
    internal struct yc { }
    internal struct yi { }
    internal struct yo { }
    internal struct yp
    {
        internal struct _Node { }
    }
    internal struct yq { }
    internal struct yr { }
    internal struct ys { }
    internal struct yt { }
    internal struct yu { }
    internal struct yv { }
    internal struct zc { }
    internal struct zd { }
}

namespace uf
{
    internal struct IBSUserFunction { }
    internal struct IUserFunction { }
    internal struct IUserFunctionCategory { }
    internal struct IUserFunctionType { }
    internal struct UserFunctionFactory { }
}

namespace uf.ent
{
    internal struct Alternative { }
    internal struct AlternativeGroup { }
    internal struct Event
    {
        internal enum EventVariant { }
    }
    internal struct FunctionMode { }
    internal struct FunctionModeHandler { }
    internal struct FunctionModeRequest { }
    internal struct GuidedMethod { }
    internal struct GuidedMethodType { }
    internal struct ImmoLASStatus { }
    internal struct ImmoReadLASStatus { }
    internal struct ImmoReadStatus { }
    internal struct ImmoStatus { }
    internal struct MscType { }
    internal struct Optional { }
    internal struct ServerContentCollection { }
    internal struct Timer { }
    internal struct UserFunction { }
    internal struct UserFunctionCategory { }
    internal struct UserFunctionCategoryType { }
    internal struct UserFunctionMgr { }
}

namespace uf.usr
{
    internal struct Adjustment { }
    internal struct AlternativeGroup
    {
        internal struct Alternative { }
    }
    internal struct FunctionAdjust { }
    internal struct FunctionAdjustModel { }
    internal struct FunctionAdjustPresenter { }
    internal struct FunctionTestModel { }
    internal struct FunctionTestPresenter { }
    internal struct FunctionalDiagramModel { }
    internal struct FunctionalDiagramPresenter { }
    internal struct IMscBase { }
    internal struct ImmoLAS2Model { }
    internal struct ImmoLASModelException { }
    internal struct ImmoLASPresenter { }
    internal struct ImmoModel { }
    internal struct ImmoModelException { }
    internal struct ImmoPresenter { }
    internal struct MscInstance { }
    internal struct MscModel { }
    internal struct MscPresenter { }
    internal struct MultiSequenceItem { }
    internal struct SequenceItem { }
    internal struct SequenceItemEvent
    {
        internal enum EventType { }
    }
    internal struct SequenceItemFunction { }
    internal struct SequenceItemReference { }
    internal struct Timer { }
    internal struct UfCategoryDescriptionPresenter { }
    internal struct UfDescriptionPresenter { }
    internal struct UserFunctionCategoryDescModel { }
    internal struct UserFunctionDTCPresenter { }
    internal struct UserFunctionDescModel { }
    internal struct UserFunctionMgr { }
    internal struct UserFunctionUserException { }
    internal struct ufDTCModel { }
}

namespace ufw
{
    internal struct IBCUserService { }
    internal struct IPresenter { }
    internal struct IUSFactory { }
    internal struct Presenter { }
    internal struct SDP3String { }
}
