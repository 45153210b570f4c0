// Stands for the C++ half of part 023 GuidedMethod (native guide engine GuidedMethods/GmFramework,
// native user framework ufw, ecu interfaces, request broker, STL containers and the lost
// compiler-named helper records; not in the commit): opaque declarations of the native types the
// decompiled Module1 holds pointers to. Layouts are unknown; Module1 reads them at fixed 32-bit
// offsets.

namespace BlockContainer
{
    internal struct _Node { }
}
namespace Controls
{
    internal struct GenericDataType { }
}
internal struct ConvertDataHandleSlot { }
namespace Deque
{
    internal struct DequeIterator { }
}
namespace DequeNodes
{
    internal struct _Node { }
}
namespace DescriptorT
{
    internal unsafe struct Iterator
    {
        internal void* _Myblock;
        internal std.DynamicServiceNodes._Node* _Mynode;
    }
    internal struct NativeIterator { }
    internal struct NativeRange { }
    internal struct PointerTag { }
}
namespace DynamicServiceList
{
    internal unsafe struct ConstIterator
    {
        internal void* _Myblock;
        internal void* _Mynode;
    }
    internal unsafe struct Iterator
    {
        internal void* _Myblock;
        internal std.DynamicServiceNodes._Node* _Mynode;
    }
}
namespace DynamicServiceNodes
{
    internal unsafe struct _Node
    {
        internal void* _Myval;
        internal void* _Next;
        internal void* _Prev;
    }
}
namespace Ecu2
{
    internal struct IDiscreteValue { }
    internal struct IECU { }
    internal struct IIOReader { }
    internal struct IServer { }
    internal struct ISpecificService { }
}
internal struct ElementHandle { }
namespace Entities
{
    internal struct IORecordMgr { }
}
namespace ErrorHandling
{
    internal struct IBaseException { }
}
namespace Errors
{
    internal struct IBaseException { }
}
namespace ExceptionList
{
    internal unsafe struct Iterator
    {
        internal void* _Myblock;
        internal std.DynamicServiceNodes._Node* _Mynode;
    }
}
namespace ExceptionNodes
{
    internal unsafe struct _Node
    {
        internal void* _Myval;
        internal void* _Next;
    }
}
namespace Framework
{
    internal struct IBCUserService { }
    public struct IFunctor { }
    internal struct IReceiver { }
    internal struct Workspace { }
}
internal struct FunctorHandleSlot { }
namespace GmFramework
{
    public struct GuidedMethod { }
    internal struct IAction { }
    internal struct IActionFactory { }
    internal struct IStepActionListener { }
    internal struct IStepContentFactory { }
}
internal struct GroupHandle { }
namespace GuidedMethods
{
    namespace Entities
    {
        internal struct AccelerationTest { }
        internal unsafe struct ActionHandler
        {
            internal struct StoredVariablePair { }
            internal struct StoredVariableVectorElement { }
        }
        internal struct AdjustableProperty { }
        internal struct ContinuousVariableDefinition { }
        internal struct DiscreteValue { }
        internal struct DiscreteVariableDefinition { }
        internal struct DynamicPicture { }
        internal struct DynamicServiceRef { }
        internal struct GuidedMethodEnterpriseException { }
        internal struct GuidedMethodMgr { }
        internal struct GuidedMethodType { }
        internal struct HillTest { }
        internal struct IOPosition { }
        internal struct IORecord { }
        internal struct IORecordValue { }
        internal unsafe struct ISimulation
        {
            internal struct simulationDataType { }
        }
        internal struct ReadProgressDefinition { }
        internal struct RecordSession { }
        internal struct ScopMgr { }
        internal struct ServerContentCollection { }
        internal struct ServiceRef { }
        internal struct SortedReadResult { }
        internal struct SparePartAdapt { }
        internal struct StepContent { }
        internal struct StepPicture { }
        internal struct UserInput { }
        internal struct VariableDefinition { }
        internal struct VariablePresentation { }
    }
    internal struct GuidedMethodFactory { }
    internal struct IBSGuidedMethod { }
    internal struct IGuidedMethodType { }
    internal struct IUSGuidedMethod { }
    internal unsafe struct UserGuidedMethods
    {
        internal struct GuidedMethodMgr { }
        internal struct GuidedMethodModel { }
    }
    internal unsafe struct res
    {
        internal struct GuidedMethodMgr { }
    }
    internal unsafe struct usr
    {
        internal struct GuidedMethodModel { }
        internal struct GuidedMethodPresenter { }
    }
}
internal struct HandleSlot { }
internal struct HasReferenceToStoredVariable { }
namespace HeadContainer
{
    internal struct _Node { }
}
internal struct InVariablesHandleSlot { }
namespace JnContainer
{
    internal struct jo { }
    internal struct jp { }
}
namespace JtContainer
{
    internal struct JtIterator { }
}
namespace JxContainer
{
    internal struct const_iterator { }
    internal struct iterator { }
}
namespace JyContainer
{
    internal struct const_iterator { }
    internal struct iterator { }
}
namespace KeyList
{
    internal unsafe struct _Node
    {
        internal std.ComparableKey _Myval;
        internal std.KeyList._Node* _Next;
    }
}
internal struct LabelHandle { }
namespace ListContainer
{
    internal struct ListIteratorA { }
    internal struct ListIteratorB { }
    internal struct ListIteratorC { }
    internal struct ListIteratorD { }
}
internal unsafe struct ListHandleSlot
{
    internal void* value;
}
namespace ListHead
{
    internal unsafe struct CheckedConstIterator
    {
        internal void* _Myblock;
        internal std.DynamicServiceNodes._Node* _Mynode;
    }
    internal unsafe struct CheckedIterator
    {
        internal void* _Myblock;
        internal std.DynamicServiceNodes._Node* _Mynode;
    }
    internal unsafe struct ListConstIterator
    {
        internal std.DynamicServiceNodes._Node* _Mynode;
    }
    internal unsafe struct ListIterator
    {
        internal std.DynamicServiceNodes._Node* _Mynode;
    }
    internal struct RangeSlot { }
}
namespace ListStorage
{
    internal unsafe struct _Node
    {
        internal void* _Next;
    }
}
namespace ListStorage2
{
    internal struct _Node { }
}
namespace Map
{
    internal struct const_iterator { }
    internal struct iterator { }
}
namespace MapStorage
{
    internal struct _Node { }
}
namespace Measurements
{
    internal struct IMeasurement { }
}
internal struct ModelHandle { }
namespace NativeBlock28
{
    internal unsafe struct MapIterator
    {
        internal void* _Myblock;
        internal void* _Mynode;
    }
    internal unsafe struct SetIterator
    {
        internal void* _Myblock;
        internal void* _Mynode;
    }
    internal struct dy { }
}
namespace NativeEcuList
{
    internal struct NativeEcuListIterator { }
    internal struct xz { }
}
namespace NativeEcuTree
{
    internal struct _Node { }
}
namespace NativeList
{
    internal struct NativeListConstIterator { }
    internal struct NativeListIterator { }
    internal struct NativeListNodeSlot { }
    internal struct NativeListReverseIterator { }
}
namespace NativeListBase
{
    internal struct _Node { }
}
namespace NativeMap
{
    internal struct const_iterator { }
    internal struct iterator { }
}
namespace NativeMapBase
{
    internal struct _Node { }
}
namespace NativeNodeAllocator
{
    internal struct _Node { }
}
namespace NativeRecord
{
    internal struct jr { }
    internal struct js { }
}
namespace NativeSet
{
    internal struct NativeSetIterator { }
}
namespace NativeSetNodes
{
    internal struct _Node { }
}
namespace NativeTree
{
    internal struct NativeTreeIterator { }
    internal struct aad { }
}
namespace NodeContainerAuu
{
    internal struct _Node { }
}
namespace NodeContainerVo
{
    internal struct _Node { }
}
namespace NodeHandleM
{
    internal struct _Node { }
}
namespace NodeHandleN
{
    internal struct _Node { }
}
namespace NodeHandleO
{
    internal struct _Node { }
}
namespace NodeList
{
    internal struct NodeListIterator { }
    internal struct NodeListLink { }
}
namespace NodeRoot
{
    internal struct _Node { }
}
namespace NodeTree
{
    internal struct _Node { }
}
internal unsafe struct NumberFormatHandle
{
    internal void* value;
}
internal unsafe struct ObjectHandleSlot
{
    internal void* value;
}
namespace RangeList
{
    internal struct RangeConstIterator { }
    internal struct RangeIterator { }
}
internal struct ServerContentCollection { }
namespace ServerList
{
    internal unsafe struct _Node
    {
        internal void* _Myval;
        internal void* _Next;
        internal void* _Prev;
    }
}
namespace Set
{
    internal struct SetIterator { }
}
namespace SetNodes
{
    internal struct _Node { }
}
namespace Tree
{
    internal struct TreeIterator { }
}
namespace TreeContainer
{
    internal struct _Node { }
}
namespace UserFramework
{
    internal struct IBCUserService { }
    internal struct IUSFactory { }
}
namespace Vector
{
    internal struct VectorIterator { }
}
namespace VectorContainer
{
    internal struct VectorHeadHandle { }
    internal struct VectorIteratorC { }
    internal struct VectorIteratorD { }
}
namespace VectorNodes
{
    internal struct _Node { }
}
namespace VectorStorage
{
    internal struct const_iterator { }
    internal struct iterator { }
}
internal struct ViewHandle { }
/// <summary>
/// Empty in this stub, unlike the Win32 SYSTEMTIME, which holds eight 16-bit fields (year, month,
/// day of week, day, hour, minute, second, milliseconds) in 16 bytes. No part of a date or time can
/// be read or written through a pointer to this type.
/// </summary>
internal struct _SYSTEMTIME { }
namespace aae
{
    internal struct aaf { }
    internal struct aag { }
}
namespace aaj
{
    internal struct aak { }
}
namespace abr
{
    internal struct _Node { }
}
namespace adc
{
    internal struct ade { }
    internal struct adf { }
}
namespace adg
{
    internal struct adh { }
    internal struct adi { }
}
namespace adj
{
    internal struct adk { }
    internal struct adl { }
}
namespace adm
{
    internal struct adn { }
    internal struct ado { }
}
namespace afe
{
    internal struct _Node { }
}
namespace aff
{
    internal struct _Node { }
}
namespace afg
{
    internal struct _Node { }
}
namespace afh
{
    internal struct _Node { }
}
namespace afi
{
    internal struct _Node { }
}
namespace ajl
{
    internal struct const_iterator { }
    internal struct iterator { }
}
namespace ajm
{
    internal struct ajn { }
    internal struct ajo { }
}
internal struct ajr { }
namespace akc
{
    internal struct _Node { }
}
namespace akd
{
    internal struct _Node { }
}
internal struct akx { }
namespace aky
{
    internal struct akz { }
    internal struct ala { }
}
namespace alk
{
    internal struct _Node { }
}
namespace az
{
    internal struct sentry { }
}
namespace ba
{
    internal struct sentry { }
}
namespace cf
{
    internal struct IVariable { }
}
namespace ctl
{
    internal struct GenericDataType { }
}
namespace details
{
    internal unsafe struct AddStringToCollection
    {
        internal void* value;
    }
    internal unsafe struct AddToList
    {
        internal void* value;
    }
    internal unsafe struct AddWStringToList
    {
        internal void* value;
    }
}
namespace ee
{
    internal struct _Node { }
}
internal unsafe struct eh
{
    internal struct BaseException { }
}
internal struct he { }
namespace im
{
    internal struct _Node { }
}
namespace md
{
    internal struct _Node { }
}
namespace me
{
    internal struct _Node { }
}
namespace mf
{
    internal struct _Node { }
}
namespace mg
{
    internal struct _Node { }
}
namespace mh
{
    internal struct _Node { }
}
namespace mmt
{
    internal struct IMeasurement { }
}
namespace msclr
{
    namespace interop
    {
        internal unsafe struct details
        {
            internal unsafe struct AddStringToCollection
            {
                internal void* value;
            }
            internal unsafe struct AddToList
            {
                internal void* value;
            }
            internal unsafe struct AddWStringToList
            {
                internal void* value;
            }
        }
    }
}
namespace rb
{
    internal struct IRequest { }
}
namespace rfw
{
    internal struct PLC { }
}
namespace sb
{
    internal struct const_iterator { }
    internal struct iterator { }
}
namespace si
{
    internal struct _Node { }
}
namespace std
{
    internal unsafe struct ActionHandleA
    {
        internal char* _Ptr;
    }
    internal unsafe struct ActionHandleB
    {
        internal sbyte* _Ptr;
    }
    internal unsafe struct ActionHandleC
    {
        internal sbyte* _Ptr;
    }
    internal unsafe struct ActionHandleD
    {
        internal char* _Ptr;
    }
    internal struct Allocator { }
    internal struct AllocatorAug { }
    internal struct AllocatorAum { }
    internal struct AllocatorBlockD { }
    internal struct AllocatorBlockG { }
    internal struct AllocatorBlockR { }
    internal struct AllocatorBlockY { }
    internal struct AllocatorBlockZ { }
    internal struct AllocatorTag { }
    internal unsafe struct BlockContainer
    {
        internal struct _Node { }
    }
    internal struct BlockHolderL { }
    internal struct BufferStorage { }
    internal struct ComparableKey { }
    internal struct ContainerHandleL { }
    internal struct ContainerHandleR { }
    internal struct ContainerHandleS { }
    internal struct ContainerHandleT { }
    internal struct ContainerHandleV { }
    internal struct ContainerHandleVa { }
    internal struct ContainerHandleVb { }
    internal struct ContainerHandleVc { }
    internal struct ContainerHandleW { }
    internal struct ContainerHandleX { }
    internal struct ContainerHandleY { }
    internal struct ContainerHandleZ { }
    internal struct ContainerIterator { }
    internal struct ContainerPointerA { }
    internal struct ContainerPointerQ { }
    internal struct CopyHandle { }
    internal struct CountHolder { }
    internal struct Cursor { }
    internal unsafe struct Deque
    {
        internal struct DequeIterator { }
    }
    internal struct DequeAllocator { }
    internal struct DequeLinkHolder { }
    internal struct DequeMarker { }
    internal unsafe struct DequeNodes
    {
        internal struct _Node { }
    }
    internal struct DequeOwner { }
    internal struct DequeSizeHolder { }
    internal struct DequeWrapper { }
    internal unsafe struct DescriptorT
    {
        internal void* _Myhead;
        internal void* _Myproxy;
        internal unsafe struct Iterator
        {
            internal void* _Myblock;
            internal void* _Mynode;
        }
        internal struct NativeIterator { }
        internal struct NativeRange { }
        internal struct PointerTag { }
    }
    internal struct DynamicServiceAllocator { }
    internal unsafe struct DynamicServiceList
    {
        internal std.DynamicServiceNodes._Node* _Myhead;
        internal void* _Myproxy;
        internal unsafe struct ConstIterator
        {
            internal void* _Myblock;
            internal void* _Mynode;
        }
        internal unsafe struct Iterator
        {
            internal void* _Myblock;
            internal std.DynamicServiceNodes._Node* _Mynode;
        }
    }
    internal struct DynamicServiceNodeAllocator { }
    internal struct DynamicServiceNodePointerAllocator { }
    internal unsafe struct DynamicServiceNodes
    {
        internal void* _Ptr;
        internal unsafe struct _Node
        {
            internal GuidedMethods.Entities.DynamicServiceRef* _Myval;
            internal std.DynamicServiceNodes._Node* _Next;
            internal std.DynamicServiceNodes._Node* _Prev;
        }
    }
    internal struct ElementHolder { }
    internal unsafe struct ExceptionList
    {
        internal void* _Myhead;
        internal void* _Myproxy;
        internal unsafe struct Iterator
        {
            internal void* _Myblock;
            internal void* _Mynode;
        }
    }
    internal unsafe struct ExceptionNodes
    {
        internal unsafe struct _Node
        {
            internal ErrorHandling.IBaseException* _Myval;
            internal std.ExceptionNodes._Node* _Next;
        }
    }
    internal struct Handle { }
    internal struct HandleH { }
    internal struct HandleJ { }
    internal struct HandleK { }
    internal struct HandleL { }
    internal struct HandleM { }
    internal struct HandleN { }
    internal unsafe struct HeadContainer
    {
        internal struct _Node { }
    }
    internal struct IoReaderAllocator { }
    internal struct IoReaderIteratorBase { }
    internal struct IoRecordAllocator { }
    internal struct IoRecordVector { }
    internal struct IoState { }
    internal struct IpState { }
    internal struct IteratorWrapper { }
    internal unsafe struct JnContainer
    {
        internal struct jo { }
        internal struct jp { }
    }
    internal unsafe struct JtContainer
    {
        internal struct JtIterator { }
    }
    internal unsafe struct JxContainer
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal unsafe struct JyContainer
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct KeyHolder { }
    internal unsafe struct KeyList
    {
        internal unsafe struct _Node
        {
            internal std.ComparableKey _Myval;
            internal std.KeyList._Node* _Next;
        }
    }
    internal struct KuStorage { }
    internal struct LargeBlockHolder { }
    internal unsafe struct ListContainer
    {
        internal struct ListIteratorA { }
        internal struct ListIteratorB { }
        internal struct ListIteratorC { }
        internal struct ListIteratorD { }
    }
    internal unsafe struct ListHead
    {
        internal std.DynamicServiceNodes._Node* _Myhead;
        internal void* _Myproxy;
        internal uint _Mysize;
        internal unsafe struct CheckedConstIterator
        {
            internal void* _Myblock;
            internal void* _Mynode;
        }
        internal unsafe struct CheckedIterator
        {
            internal void* _Myblock;
            internal void* _Mynode;
        }
        internal unsafe struct ListConstIterator
        {
            internal void* _Mynode;
        }
        internal unsafe struct ListIterator
        {
            internal void* _Mynode;
        }
        internal struct RangeSlot { }
    }
    internal unsafe struct ListStorage
    {
        internal unsafe struct _Node
        {
            internal std.ListStorage._Node* _Next;
        }
    }
    internal unsafe struct ListStorage2
    {
        internal struct _Node { }
    }
    internal unsafe struct Map
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct MapHolder { }
    internal struct MapLinkHolder { }
    internal struct MapNodeDeleter { }
    internal struct MapNodeLinks { }
    internal struct MapNodeStorage { }
    internal unsafe struct MapStorage
    {
        internal struct _Node { }
    }
    internal struct MapValue { }
    internal struct MappedValueHolder { }
    internal struct MeasurementIteratorBase { }
    internal struct MediumBlockHolder { }
    internal struct NameHandle { }
    internal unsafe struct NarrowPointer
    {
        internal sbyte* _Ptr;
    }
    internal struct NativeAllocator { }
    internal unsafe struct NativeBlock28
    {
        internal void* _Myhead;
        internal void* _Myproxy;
        internal unsafe struct MapIterator
        {
            internal void* _Myblock;
            internal void* _Mynode;
        }
        internal unsafe struct SetIterator
        {
            internal void* _Myblock;
            internal void* _Mynode;
        }
        internal struct dy { }
    }
    internal struct NativeBuffer { }
    internal struct NativeCursor { }
    internal struct NativeEcuBuffer { }
    internal struct NativeEcuCounter { }
    internal struct NativeEcuFlag { }
    internal unsafe struct NativeEcuList
    {
        internal struct NativeEcuListIterator { }
        internal struct xz { }
    }
    internal struct NativeEcuNodeAllocator { }
    internal struct NativeEcuNodeCollection { }
    internal struct NativeEcuSlot { }
    internal struct NativeEcuTable { }
    internal unsafe struct NativeEcuTree
    {
        internal struct _Node { }
    }
    internal struct NativeFacade { }
    internal struct NativeHandle { }
    internal struct NativeIntHolderO { }
    internal struct NativeIntHolderP { }
    internal unsafe struct NativeList
    {
        internal struct NativeListConstIterator { }
        internal struct NativeListIterator { }
        internal struct NativeListNodeSlot { }
        internal struct NativeListReverseIterator { }
    }
    internal struct NativeListAllocator { }
    internal unsafe struct NativeListBase
    {
        internal struct _Node { }
    }
    internal unsafe struct NativeMap
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal unsafe struct NativeMapBase
    {
        internal struct _Node { }
    }
    internal struct NativeMapNodeAllocator { }
    internal struct NativeMapValueAllocator { }
    internal struct NativeMarker { }
    internal unsafe struct NativeNodeAllocator
    {
        internal struct _Node { }
    }
    internal struct NativePair { }
    internal struct NativePointerHolderA { }
    internal struct NativePointerHolderC { }
    internal struct NativePointerHolderK { }
    internal struct NativePointerHolderZ { }
    internal unsafe struct NativeRecord
    {
        internal struct jr { }
        internal struct js { }
    }
    internal struct NativeSequence { }
    internal unsafe struct NativeSet
    {
        internal struct NativeSetIterator { }
    }
    internal unsafe struct NativeSetNodes
    {
        internal struct _Node { }
    }
    internal struct NativeSlot { }
    internal struct NativeStringHolder { }
    internal struct NativeTextBuffer { }
    internal unsafe struct NativeTree
    {
        internal struct NativeTreeIterator { }
        internal struct aad { }
    }
    internal struct NativeVector { }
    internal struct NativeVectorHolderE { }
    internal struct NativeVectorHolderF { }
    internal struct NativeWrapper { }
    internal struct NodeAllocator { }
    internal struct NodeAllocator2 { }
    internal unsafe struct NodeContainerAuu
    {
        internal struct _Node { }
    }
    internal unsafe struct NodeContainerVo
    {
        internal struct _Node { }
    }
    internal struct NodeDeallocator { }
    internal struct NodeDeleter { }
    internal struct NodeHandle { }
    internal unsafe struct NodeHandleM
    {
        internal struct _Node { }
    }
    internal unsafe struct NodeHandleN
    {
        internal struct _Node { }
    }
    internal unsafe struct NodeHandleO
    {
        internal struct _Node { }
    }
    internal struct NodeLinkAllocator { }
    internal unsafe struct NodeList
    {
        internal struct NodeListIterator { }
        internal struct NodeListLink { }
    }
    internal struct NodeListHandle { }
    internal struct NodePayloadV { }
    internal struct NodePayloadX { }
    internal struct NodePointerHolder { }
    internal unsafe struct NodeRoot
    {
        internal struct _Node { }
    }
    internal struct NodeSlotAccessor { }
    internal struct NodeSlotN { }
    internal struct NodeSlotO { }
    internal struct NodeSlotP { }
    internal struct NodeSlotQ { }
    internal unsafe struct NodeTree
    {
        internal struct _Node { }
    }
    internal struct NodeVectorHandle { }
    internal unsafe struct OwnedHandleA
    {
        internal void* _Ptr;
    }
    internal unsafe struct OwnedHandleB
    {
        internal void* _Ptr;
    }
    internal unsafe struct OwnedHandleC
    {
        internal void* _Ptr;
    }
    internal unsafe struct OwnedHandleD
    {
        internal void* _Ptr;
    }
    internal unsafe struct OwnedHandleG
    {
        internal void* _Ptr;
    }
    internal unsafe struct OwnedHandleI
    {
        internal void* _Ptr;
    }
    internal unsafe struct OwnedHandleJ
    {
        internal void* _Ptr;
    }
    internal unsafe struct OwnedHandleQ
    {
        internal void* _Ptr;
    }
    internal unsafe struct OwnedHandleT
    {
        internal void* _Ptr;
    }
    internal struct PairHolder { }
    internal unsafe struct ProxyOwnerA
    {
        internal void* _Ptr;
    }
    internal unsafe struct ProxyOwnerB
    {
        internal void* _Ptr;
    }
    internal unsafe struct ProxyOwnerC
    {
        internal void* _Ptr;
    }
    internal unsafe struct RangeList
    {
        internal struct RangeConstIterator { }
        internal struct RangeIterator { }
    }
    internal struct Rebinder { }
    internal struct RecordIterator { }
    internal struct RecordList { }
    internal struct RecordValueStorage { }
    internal struct RootBlockHolder { }
    internal unsafe struct ServerList
    {
        internal void* _Ptr;
        internal unsafe struct _Node
        {
            internal Ecu2.IServer* _Myval;
            internal std.ServerList._Node* _Next;
            internal std.ServerList._Node* _Prev;
        }
    }
    internal struct ServerNodeAllocator { }
    internal struct ServerNodePointerAllocator { }
    internal unsafe struct Set
    {
        internal struct SetIterator { }
    }
    internal struct SetAllocator { }
    internal struct SetHolder { }
    internal struct SetHolder2 { }
    internal unsafe struct SetNodes
    {
        internal struct _Node { }
    }
    internal struct SetStorage { }
    internal struct SetValue { }
    internal struct SizeHolder { }
    internal struct SmallBlockHolder { }
    internal unsafe struct Tree
    {
        internal struct TreeIterator { }
    }
    internal unsafe struct TreeContainer
    {
        internal struct _Node { }
    }
    internal struct ValueAllocator { }
    internal struct ValueBuffer { }
    internal struct ValueHandle { }
    internal struct ValueIterator { }
    internal struct ValueRangeBase { }
    internal unsafe struct Vector
    {
        internal struct VectorIterator { }
    }
    internal struct VectorConstIterator { }
    internal unsafe struct VectorContainer
    {
        internal struct VectorHeadHandle { }
        internal struct VectorIteratorC { }
        internal struct VectorIteratorD { }
    }
    internal struct VectorElement { }
    internal struct VectorHolder { }
    internal struct VectorIterator { }
    internal struct VectorNodeStorage { }
    internal unsafe struct VectorNodes
    {
        internal struct _Node { }
    }
    internal struct VectorOwner { }
    internal unsafe struct VectorStorage
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal unsafe struct WidePointer
    {
        internal char* _Ptr;
    }
    internal unsafe struct _Aux_cont
    {
        internal std._Container_base_aux* _Mycont;
    }
    internal unsafe struct _Container_base_aux
    {
        internal void* _Myproxy;
    }
    internal struct _Different_checked_iterator_base_type_tag { }
    internal unsafe struct _Iterator_base_aux
    {
        internal void* _Myproxy;
    }
    internal struct _Nonscalar_ptr_iterator_tag { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct _Swap_move_tag { }
    internal struct _Unchanged_checked_iterator_base_type_tag { }
    internal struct _Undefined_move_tag { }
    internal unsafe struct aae
    {
        internal struct aaf { }
        internal struct aag { }
    }
    internal unsafe struct aaj
    {
        internal struct aak { }
    }
    internal struct aam { }
    internal struct aas { }
    internal struct aay { }
    internal struct abe { }
    internal unsafe struct abr
    {
        internal struct _Node { }
    }
    internal struct abt { }
    internal struct acf { }
    internal struct ack { }
    internal struct acq { }
    internal unsafe struct adc
    {
        internal struct ade { }
        internal struct adf { }
    }
    internal unsafe struct adg
    {
        internal struct adh { }
        internal struct adi { }
    }
    internal unsafe struct adj
    {
        internal struct adk { }
        internal struct adl { }
    }
    internal unsafe struct adm
    {
        internal struct adn { }
        internal struct ado { }
    }
    internal struct adq { }
    internal struct adv { }
    internal struct adw { }
    internal struct aeb { }
    internal struct aec { }
    internal struct aeh { }
    internal struct aei { }
    internal struct aen { }
    internal struct aeo { }
    internal struct aet { }
    internal struct aeu { }
    internal struct aev { }
    internal struct aew { }
    internal struct aex { }
    internal struct aey { }
    internal struct aez { }
    internal struct afa { }
    internal struct afb { }
    internal struct afc { }
    internal struct afd { }
    internal unsafe struct afe
    {
        internal struct _Node { }
    }
    internal unsafe struct aff
    {
        internal struct _Node { }
    }
    internal unsafe struct afg
    {
        internal struct _Node { }
    }
    internal unsafe struct afh
    {
        internal struct _Node { }
    }
    internal unsafe struct afi
    {
        internal struct _Node { }
    }
    internal struct afj { }
    internal struct afk { }
    internal struct afl { }
    internal struct afm { }
    internal struct afn { }
    internal struct afo { }
    internal struct afp { }
    internal struct afq { }
    internal struct afr { }
    internal struct afs { }
    internal struct aft { }
    internal struct afu { }
    internal struct afv { }
    internal struct afw { }
    internal struct afx { }
    internal struct afy { }
    internal struct afz { }
    internal unsafe struct ajl
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal unsafe struct ajm
    {
        internal struct ajn { }
        internal struct ajo { }
    }
    internal struct ajp { }
    internal struct ajq { }
    internal struct ajs { }
    internal struct ajt { }
    internal struct aju { }
    internal struct ajz { }
    internal struct aka { }
    internal struct akb { }
    internal unsafe struct akc
    {
        internal struct _Node { }
    }
    internal unsafe struct akd
    {
        internal struct _Node { }
    }
    internal struct ake { }
    internal struct akf { }
    internal struct akm { }
    internal struct akn { }
    internal struct ako { }
    internal struct akq { }
    internal struct akr { }
    internal struct aks { }
    internal struct akt { }
    internal struct aku { }
    internal struct akv { }
    internal struct akw { }
    internal unsafe struct aky
    {
        internal struct akz { }
        internal struct ala { }
    }
    internal struct alb { }
    internal struct alg { }
    internal struct alh { }
    internal struct ali { }
    internal struct alj { }
    internal unsafe struct alk
    {
        internal struct _Node { }
    }
    internal struct all { }
    internal struct alm { }
    internal struct aln { }
    internal unsafe struct az
    {
        internal struct sentry { }
    }
    internal unsafe struct ba
    {
        internal struct sentry { }
    }
    /// <summary>
    /// A standalone empty struct in this stub. In the C++ standard library,
    /// bidirectional_iterator_tag derives from forward_iterator_tag, so a bidirectional tag
    /// converts to a forward or input tag. C# structs cannot inherit, so no such conversion exists
    /// here.
    /// </summary>
    internal struct bidirectional_iterator_tag { }
    internal struct eb { }
    internal struct ed { }
    internal unsafe struct ee
    {
        internal struct _Node { }
    }
    internal struct eg { }
    internal struct el { }
    internal struct em { }
    internal struct fc { }
    internal struct fi { }
    internal struct fj { }
    /// <summary>
    /// A standalone empty struct in this stub. In the C++ standard library, forward_iterator_tag
    /// derives from input_iterator_tag, and the bidirectional and random-access tags derive from it
    /// in turn.
    /// </summary>
    internal struct forward_iterator_tag { }
    internal unsafe struct im
    {
        internal struct _Node { }
    }
    /// <summary>
    /// Also a standalone empty struct. In the C++ standard library it is the base of the forward,
    /// bidirectional and random-access tags, so any of those converts to it; none of these stub
    /// tags converts to another.
    /// </summary>
    internal struct input_iterator_tag { }
    internal struct iz { }
    internal struct kc { }
    internal struct kf { }
    internal struct kg { }
    internal struct la { }
    internal struct lg { }
    internal struct li { }
    internal struct lj { }
    internal struct lk { }
    /// <summary>
    /// Holds only a what-text pointer in this stub. The standard std::logic_error derives from
    /// std::exception and carries a virtual what() and destructor. Here there is no base, no
    /// virtual table word and no what(), so its layout and behaviour do not match the library
    /// class.
    /// </summary>
    internal unsafe struct logic_error
    {
        internal void* _Mywhat;
    }
    internal struct lq { }
    internal struct lr { }
    internal struct lv { }
    internal struct lw { }
    internal struct lx { }
    internal struct ly { }
    internal struct lz { }
    internal struct ma { }
    internal struct mb { }
    internal struct mc { }
    internal unsafe struct md
    {
        internal struct _Node { }
    }
    internal unsafe struct me
    {
        internal struct _Node { }
    }
    internal unsafe struct mf
    {
        internal struct _Node { }
    }
    internal unsafe struct mg
    {
        internal struct _Node { }
    }
    internal unsafe struct mh
    {
        internal struct _Node { }
    }
    internal struct mi { }
    internal struct mj { }
    internal struct mk { }
    internal struct mm { }
    internal struct mn { }
    internal struct mv { }
    internal struct nd { }
    internal struct ne { }
    internal struct nf { }
    internal struct ng { }
    internal struct nh { }
    internal struct ni { }
    internal struct nj { }
    internal struct nk { }
    /// <summary>
    /// A standalone empty struct in this stub. In the C++ standard library,
    /// random_access_iterator_tag derives from bidirectional_iterator_tag and, through it, from the
    /// forward and input tags.
    /// </summary>
    internal struct random_access_iterator_tag { }
    /// <summary>
    /// Holds only a what-text pointer in this stub. The standard std::runtime_error derives from
    /// std::exception and has a virtual what() and destructor. This struct has no base, no virtual
    /// table word and no what() call.
    /// </summary>
    internal unsafe struct runtime_error
    {
        internal void* _Mywhat;
    }
    internal unsafe struct sb
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct sc { }
    internal struct sd { }
    internal unsafe struct si
    {
        internal struct _Node { }
    }
    internal struct sj { }
    internal struct sk { }
    internal struct sl { }
    internal struct sm { }
    internal struct su { }
    internal struct sw { }
    internal unsafe struct sx
    {
        internal struct _Node { }
    }
    internal unsafe struct uj
    {
        internal struct aac { }
    }
    internal unsafe struct yr
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct ys { }
    internal struct yu { }
    internal struct yw { }
    internal struct yx { }
    internal struct yy { }
    internal struct zd { }
    internal struct zk { }
    internal struct zl { }
    internal unsafe struct zm
    {
        internal struct _Node { }
    }
    internal struct zn { }
    internal struct zo { }
    internal struct zv { }
    internal struct zx { }
    internal struct zy { }
}
namespace sx
{
    internal struct _Node { }
}
namespace ufw
{
    internal struct CreateParameters { }
    internal struct DetachChildWorkspaceFrom { }
    internal struct IBCUserService { }
    internal struct IPresenter { }
    internal struct ImplementInSubModelClassException { }
    internal struct Presenter { }
    internal struct Receiver { }
    internal struct ReleaseService { }
    internal struct Service { }
    internal struct UserServicePackage { }
    internal struct Workspace { }
    internal struct WorkspaceElement { }
    internal struct WorkspaceNameIs { }
    internal struct WorkspacePtrIs { }
}
namespace uj
{
    internal struct aac { }
}
namespace yr
{
    internal struct const_iterator { }
    internal struct iterator { }
}
namespace zm
{
    internal struct _Node { }
}
