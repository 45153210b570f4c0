// Stands for the C++ half of part 006 Circuit (native circuit entities Circuit2::CircuitEntities,
// layout and routing Circuit2::User2, the native user framework UserFramework2 and the STL
// instantiations and compiler-named helper records; not in the commit): opaque declarations of the
// native types the decompiled Module1 holds pointers to. Layouts are unknown; Module1 reads them at
// fixed 32-bit offsets.

internal struct CircuitDiagramHandle { }
internal struct ColumnVectorHandle { }
internal struct DiagramHandle { }
internal struct GcHandleGb { }
internal struct GcHandleHj { }
internal struct GcHandleHolder2 { }
internal struct NativeHandle { }
internal struct RegistryHandle { }
internal struct SecondaryRegistryHandle { }
internal struct nx { }
internal struct wi { }

namespace Circuit2
{
    internal struct CircuitFactory { }
    internal struct IBSCircuit { }
    internal struct IComponent { }
    internal struct IComponentGroup { }
}

namespace Circuit2.CircuitEntities
{
    internal struct Circuit { }
    internal struct CircuitException { }
    internal struct CircuitMgr { }
    internal struct Component { }
    internal struct ComponentGroup { }
    internal struct ComponentGroupException { }
    internal struct Connection { }
    public struct ConnectionEnd { }
    internal struct Connector
    {
        internal enum ConnectorType { }
    }
    internal struct CreateEntMgrFailedException { }
    internal struct ECUComponent { }
    internal struct ElementNode { }
    internal struct FailedToCreateCircuitException { }
    internal struct FailedToCreateComponentException { }
    internal struct FailedToCreateConnectionException { }
    internal struct FailedToCreateConnectorException { }
    internal struct FailedToCreatePartException { }
    internal struct Overview { }
    internal struct Part { }
    internal struct Pin { }
    internal struct ResolveCircuitsException { }
    internal struct Symbol { }
}

namespace Circuit2.User2
{
    internal struct CircuitDescModel { }
    internal struct CircuitDescPresenter { }
    internal struct CircuitDiagramPlaceStrategy { }
    internal struct CircuitDiagramViewerModel { }
    internal struct CircuitDiagramViewerPresenter { }
    internal struct CircuitMgr { }
    internal struct CircuitUserException { }
    internal struct ComponentsPresenter { }
    internal struct ConnectionInfo { }
    internal struct Extent { }
    internal enum Hvd_dir { Hvd_None, Hvd_Horizontal, Hvd_Vertical, Hvd_Diagonal }
    internal struct LineList
    {
        internal struct LinePP { }
    }
    internal struct PhysicalLocationPresenter { }
    internal struct PinListDiagramViewerModel { }
    internal struct PinListDiagramViewerPresenter { }
    internal struct PinlistDiagramPlaceStrategy { }
    internal struct PlaceController { }
    public struct RectPair { }
    internal struct RectPairLayout { }
    internal struct RouterController { }
    internal struct SegmentPair { }
    internal struct rp { }
    internal struct rv { }
    internal struct ta { }
    internal struct tb { }
}

namespace Controls2
{
    internal struct GenericDataType { }
}

namespace ExceptionHandling
{
    internal struct BaseException { }
}

namespace Server
{
    internal struct IServer { }
}

namespace Standard
{
    internal struct AdrAllocator { }
    internal struct AdrBuffer { }
    internal struct AdsAllocator { }
    internal struct AdtBuffer { }
    internal struct AduAllocator { }
    internal struct AllocatorAk { }
    internal struct AllocatorCw { }
    internal struct AllocatorDr { }
    internal struct AllocatorDx { }
    internal struct AllocatorEd { }
    internal struct AllocatorEe { }
    internal struct AllocatorEf { }
    internal struct AllocatorEl { }
    internal struct AllocatorEm { }
    internal struct AllocatorEn { }
    internal struct AllocatorEs { }
    internal struct AllocatorFc { }
    internal struct AllocatorFd { }
    internal struct AllocatorFe { }
    internal struct AllocatorFf { }
    internal struct AllocatorFg { }
    internal struct AllocatorFh { }
    internal struct AllocatorFi { }
    internal struct AllocatorGh { }
    internal struct AllocatorGi { }
    internal struct AllocatorGq { }
    internal struct AllocatorStringRange { }
    internal struct AuxiliaryAllocator { }
    internal struct AuxiliaryStorage { }
    internal struct AuxiliaryStorageAllocator { }
    internal struct BufferAllocatorA { }
    internal struct BufferAllocatorArg { }
    internal struct BufferAllocatorArgB { }
    internal struct BufferHolder { }
    internal struct BufferStorage { }
    internal struct BufferStorageA { }
    internal struct BufferStorageB { }
    internal struct ConnectionAllocator { }
    public struct ConnectionLineSet { }
    internal struct ConnectionNodeAllocator { }
    internal struct ConnectionNodeList
    {
        internal struct _Node { }
    }
    internal struct ConnectionStorage { }
    internal struct Deque
    {
        internal struct DequeIterator { }
    }
    internal struct ElementPointerAllocator { }
    internal struct ElementPointerHandle { }
    internal struct ElementPointerSlot { }
    internal struct ElementPointerStore { }
    internal struct ElementVector { }
    internal struct FlagList
    {
        internal struct FlagIterator { }
    }
    internal struct GcHandleHolder { }
    internal struct GcHandleRef { }
    internal struct GcHandleValue { }
    internal struct HandleGd { }
    internal struct HandleGe { }
    internal struct HandleGo { }
    internal struct HandleWrapper { }
    internal struct IdHashSet { }
    internal struct IdHashSetBase { }
    internal struct IdMap
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct IdNodeTree
    {
        internal struct _Node { }
    }
    internal struct IdPointerAllocator { }
    internal struct IdSet
    {
        internal struct SetConstIterator { }
        internal struct SetIterator { }
    }
    internal struct IdTree
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct IntegerAllocator { }
    internal struct IntegerMap { }
    internal struct IntegerMapBase { }
    internal struct IntegerPointerAllocator { }
    internal struct IntegerSet { }
    internal struct IntegerSetBase { }
    internal struct IteratorHandle { }
    internal struct IteratorHl { }
    internal struct IteratorPair { }
    internal struct IteratorRange { }
    internal struct LinkNodeList
    {
        internal struct _Node { }
    }
    internal struct LinkedStorageA { }
    internal struct LinkedStorageB { }
    internal struct LinkedStorageC { }
    internal struct LinkedStorageD { }
    internal struct LinkedStorageE { }
    internal struct LinkedStorageF { }
    internal struct LinkedStorageG { }
    internal struct ListAllocator { }
    internal struct ListAllocatorBase { }
    internal struct ListCo
    {
        internal struct ListIterator { }
    }
    internal struct ListContainer
    {
        internal struct const_iterator { }
    }
    internal struct ListCr
    {
        internal struct const_iterator { }
    }
    internal struct ListId { }
    internal struct ListLink { }
    internal struct ListNodeAllocator { }
    internal struct ListNodeList
    {
        internal struct _Node { }
    }
    internal struct ListStorage { }
    internal struct MapAllocator { }
    internal struct MapContainer
    {
        internal struct const_iterator { }
    }
    internal struct MapGl
    {
        internal struct MapIterator { }
    }
    internal struct MapHolder { }
    internal struct MapNodeAllocator { }
    internal struct MapNodeTree
    {
        internal struct _Node { }
    }
    internal struct MapStorage { }
    internal struct MapValue { }
    internal struct NamespaceList
    {
        internal struct NamespaceIterator { }
    }
    internal struct NativeAllocHolder { }
    internal struct NativeAllocator { }
    internal struct NativeAllocatorQ { }
    internal struct NativeBlock
    {
        internal struct ListIterator { }
    }
    internal struct NativeDeque
    {
        internal struct const_iterator { }
    }
    internal struct NativeDisposerAG { }
    internal struct NativeDisposerAH { }
    internal struct NativeDisposerI { }
    internal struct NativeDisposerJ { }
    internal struct NativeDisposerL { }
    internal struct NativeDisposerM { }
    internal struct NativeDisposerN { }
    internal struct NativeDisposerO { }
    internal struct NativeDisposerQ { }
    internal struct NativeHashHeader { }
    internal struct NativeHashResult { }
    internal struct NativeHashTable
    {
        internal struct const_iterator { }
    }
    internal struct NativeLink
    {
        internal struct SequenceIterator { }
    }
    internal struct NativeList
    {
        internal struct const_iterator { }
    }
    internal struct NativeListNodeA { }
    internal struct NativeListNodeB { }
    internal struct NativeListNodeC { }
    internal struct NativeListNodeD { }
    internal struct NativeListNodeE { }
    internal struct NativeMap
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct NativeMapAllocator { }
    internal struct NativeMultiMap
    {
        internal struct const_iterator { }
    }
    internal struct NativeMultiSet
    {
        internal struct const_iterator { }
    }
    internal struct NativeOwnerA { }
    internal struct NativeOwnerAAA { }
    internal struct NativeOwnerAD { }
    internal struct NativeOwnerAE { }
    internal struct NativeOwnerB { }
    internal struct NativeOwnerC { }
    internal struct NativeOwnerN { }
    internal struct NativeOwnerO { }
    internal struct NativeOwnerP { }
    internal struct NativeOwnerY { }
    internal struct NativeOwnerZ { }
    internal struct NativeOwnerZZ { }
    internal struct NativePartList { }
    internal struct NativeRecord { }
    internal struct NativeRegistry
    {
        internal struct rr { }
    }
    internal struct NativeSet
    {
        internal struct NativeSetHeader { }
    }
    internal struct NativeSetAllocator { }
    internal struct NativeStringBuffer { }
    internal struct NativeTreeHeader { }
    internal struct NativeTreeOwner
    {
        internal struct const_iterator { }
    }
    internal struct NativeTreeRoot { }
    internal struct NativeTreeSet
    {
        internal struct const_iterator { }
    }
    internal struct NativeVector
    {
        internal struct NativeVectorIterator { }
        internal struct wm { }
    }
    internal struct NativeVectorHandle { }
    internal struct NodeAllocator { }
    internal struct NodeAllocatorZ { }
    internal struct NodeListHead { }
    internal struct NodesEt
    {
        internal struct _Node { }
    }
    internal struct NodesEu
    {
        internal struct _Node { }
    }
    internal struct NodesEv
    {
        internal struct _Node { }
    }
    internal struct NodesEw
    {
        internal struct _Node { }
    }
    internal struct NodesEx
    {
        internal struct _Node { }
    }
    internal struct NodesEy
    {
        internal struct _Node { }
    }
    internal struct NodesEz
    {
        internal struct _Node { }
    }
    internal struct NodesFa
    {
        internal struct _Node { }
    }
    internal struct NodesGf
    {
        internal struct _Node { }
    }
    internal struct NodesGp
    {
        internal struct _Node { }
    }
    internal struct PartNodeAllocator { }
    internal struct PartNodeList
    {
        internal struct _Node { }
    }
    internal struct PlaceStrategyBuffer { }
    internal struct ProxyCy { }
    internal struct RangeAssigner { }
    internal struct RangeBegin { }
    internal struct RangeCv { }
    internal struct RangeIteratorBase
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct Segment { }
    internal struct SetAllocator { }
    internal struct SetCi
    {
        internal struct SetIterator { }
    }
    internal struct SetCl
    {
        internal struct SetConstIterator { }
    }
    internal struct SetContainer
    {
        internal struct const_iterator { }
    }
    internal struct SmallTreeAllocator { }
    internal struct StorageAllocator { }
    internal struct StorageNodeAllocator { }
    internal struct StorageNodeList
    {
        internal struct _Node { }
    }
    internal struct StreamList
    {
        internal struct StreamIterator { }
    }
    internal struct StreamNodeAllocator { }
    internal struct StreamNodeList
    {
        internal struct _Node { }
    }
    internal struct StreamStore { }
    internal struct StringComparer { }
    internal struct StringFz { }
    internal struct StringGc { }
    internal struct StringRange { }
    internal struct StringStorage { }
    internal struct TreeAllocator { }
    internal struct TreeCa
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct TreeContainer
    {
        internal struct const_iterator { }
    }
    internal struct TreeCs
    {
        internal struct const_iterator { }
    }
    internal struct TreeNodeAllocator { }
    internal struct TreeNodeList
    {
        internal struct _Node { }
    }
    internal struct TreeStorageAllocator { }
    internal struct TreeValue { }
    internal struct UnsignedPointerAllocator { }
    internal struct ValueHolder { }
    internal struct ValueTreeAllocator { }
    internal struct WideTreeAllocator { }
    internal struct _Aux_cont { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Swap_move_tag { }
    internal struct aaf
    {
        internal struct _Node { }
    }
    internal struct abc
    {
        internal struct RangeIterator { }
    }
    internal struct abl
    {
        internal struct _Node { }
    }
    internal struct abm
    {
        internal struct _Node { }
    }
    internal struct abn
    {
        internal struct _Node { }
    }
    internal struct acu
    {
        internal struct _Node { }
    }
    internal struct acv
    {
        internal struct _Node { }
    }
    internal struct acw
    {
        internal struct _Node { }
    }
    internal struct adu
    {
        internal struct _Node { }
    }
    internal struct fb
    {
        internal struct _Node { }
    }
    internal struct forward_iterator_tag { }
    internal struct io
    {
        internal struct ip { }
    }
    internal struct iu
    {
        internal struct jx { }
    }
    internal struct jb { }
    internal struct kc
    {
        internal struct kd { }
    }
    internal struct kh { }
    internal struct kk { }
    internal struct ks
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct kt { }
    internal struct lx
    {
        internal struct _Node { }
    }
    internal struct ma { }
    internal struct nr
    {
        internal struct ns { }
    }
    internal struct nu { }
    internal struct pf { }
    internal struct pp
    {
        internal struct const_iterator { }
    }
    internal struct pr
    {
        internal struct _Node { }
    }
    internal struct ps
    {
        internal struct _Node { }
    }
    internal struct ExtentLess { }
    internal struct pu { }
    internal struct pv { }
    internal struct qa { }
    internal struct qb { }
    internal struct qd { }
    internal struct qg { }
    internal struct qh { }
    internal struct qi
    {
        internal struct _Node { }
    }
    internal struct qj { }
    internal struct qk { }
    internal struct qm
    {
        internal struct qn { }
    }
    internal struct qp { }
    internal struct qq { }
    internal struct qu
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct qv
    {
        internal struct qw { }
    }
    internal struct qy
    {
        internal struct const_iterator { }
    }
    internal struct IntLess { }
    internal struct random_access_iterator_tag { }
    internal struct rg { }
    internal struct ExtentVector { }
    internal struct rw { }
    internal struct sb { }
    internal struct sc { }
    internal struct sh { }
    internal struct si { }
    internal struct sj
    {
        internal struct _Node { }
    }
    internal struct sk
    {
        internal struct _Node { }
    }
    internal struct sl
    {
        internal struct _Node { }
    }
    internal struct sm { }
    internal struct sn { }
    internal struct ExtentAllocator { }
    internal struct sv { }
    internal struct sx { }
    internal struct sy { }
    internal struct tc { }
    internal struct tf { }
    internal struct tg { }
    internal struct tj { }
    internal struct tk { }
    internal struct tl { }
    internal struct tq { }
    internal struct tr { }
    internal struct ts
    {
        internal struct _Node { }
    }
    internal struct tt
    {
        internal struct _Node { }
    }
    internal struct tu
    {
        internal struct _Node { }
    }
    internal struct tw { }
    internal struct ug { }
    internal struct uh { }
    internal struct ui { }
    internal struct uk { }
    internal struct ul { }
    internal struct uq { }
    internal struct ur { }
    internal struct us
    {
        internal struct _Node { }
    }
    internal struct ut
    {
        internal struct _Node { }
    }
    internal struct uu { }
    internal struct uv { }
    internal struct uw { }
    internal struct ux
    {
        internal struct _Node { }
    }
    internal struct uy { }
    internal struct vc { }
    internal struct vo
    {
        internal struct vp { }
        internal struct vq { }
    }
    internal struct vs { }
    internal struct vt { }
    internal struct vv { }
    internal struct wa { }
    internal struct wb { }
    internal struct wc
    {
        internal struct _Node { }
    }
    internal struct we { }
    internal struct wf { }
    internal struct wv { }
    internal struct xc
    {
        internal struct _Node { }
    }
    internal struct xd
    {
        internal struct _Node { }
    }
    internal struct ym { }
    internal struct zd
    {
        internal struct _Node { }
    }
    internal struct ze
    {
        internal struct _Node { }
    }
    internal struct zf
    {
        internal struct _Node { }
    }
    internal struct zg
    {
        internal struct _Node { }
    }
    internal struct zh
    {
        internal struct _Node { }
    }
    internal struct zk
    {
        internal struct _Node { }
    }
    internal struct zp
    {
        internal struct _Node { }
    }
}

namespace UserFramework2
{
    internal struct IBCUserService { }
    internal struct IPresenter { }
    internal struct IReceiver { }
    internal struct IService { }
    internal struct IUSFactory { }
    internal struct IWorkspace { }
    internal struct Presenter { }
    internal struct Receiver { }
    internal struct SDP3String { }
    internal struct Service { }
    internal struct Workspace { }
    internal struct WorkspaceNameIs { }
}

namespace eh
{
    internal struct BaseException { }
}
