// Stands for the C++ half of part 001 Access (the native access library access::usr/ent, the native
// user framework, the wa_acapi remote-access client types, STL containers, the C++/CLI runtime
// records and the lost compiler-named helper records; not in the commit): opaque declarations of
// the native types the decompiled Module1 and Main.cs hold pointers to. Layouts are unknown; Module1
// reads them at fixed 32-bit offsets.
namespace access
{
    /// <summary>
    /// These declarations have no fields, so a pointer to one carries only an address. sizeof gives
    /// 1 for each struct, and nothing of a native layout can be read through it.
    /// </summary>
    public struct IUSAccess { }
    public struct IRemoteTunnel { }
    public struct IBSAccess
    {
        public enum ConnectionError
        {
            CertificateMissing,
            InvalidCertificateSelected,
            InvalidCertificate
        }
    }
    internal struct AccessException { }
    internal struct AccessFactory { }
    namespace usr
    {
        internal struct AccessMgr { }
        internal struct ConnectionHandlerModel { }
        internal struct ConnectionHandlerPresenter { }
    }
    namespace ent
    {
        internal struct AccessMgr { }
        internal struct IRemoteConnectionListener { }
        internal struct RemoteConnectionHandler { }
        internal struct RemoteTunnel { }
    }
}

namespace ufw
{
    internal struct IBCUserService { }
    internal struct IPresenter { }
    internal struct IUSFactory { }
    internal struct ImplementInSubModelClassException { }
    internal struct Presenter { }
    internal struct Receiver { }
    internal struct Service { }
    internal struct Workspace { }
    internal struct WorkspaceNameIs { }
}

namespace wa
{
    namespace acapi
    {
        internal enum AuthenticationMethodType { CERTIFICATE }
        internal struct AuthenticationChallenge { }
        internal struct AuthenticationResponse { }
        internal struct CertificateAuthenticationMethod { }
        internal struct IAuthenticationMethod { }
        internal struct SpecificAuthResponse { }
    }
    namespace soft
    {
        internal struct MethodArray { }
        internal struct NameValueList { }
        internal struct NameValueStore { }
        internal struct String { }
        internal struct StringData { }
    }
}

namespace eh
{
    internal struct BaseException { }
    internal struct IBaseException { }
}

namespace CrtImplementation
{
    internal struct LanguageSupport { }
    internal struct Progress
    {
        internal enum State { Start }
    }
    internal class ThisModule { }
}

namespace std
{
    internal struct AuxTreeAllocator { }
    internal struct AuxTreeTypes { internal struct _Node { } }
    internal struct BufferNodeAllocator { }
    internal struct BufferNodeTypes { internal struct _Node { } }
    internal struct CertificateVector { }
    internal struct CharString { }
    internal struct ConstIteratorProxy { }
    internal struct Entry { }
    internal struct EntryIterator { }
    internal struct EntryProxy { }
    internal struct EntryVector { }
    internal struct HeapBlock { }
    internal struct InStream { }
    internal struct IosState { }
    internal struct IteratorProxy { }
    internal struct KeyString { }
    internal struct MappingNodeAllocator { }
    internal struct MappingNodeTypes { internal struct _Node { } }
    internal struct MappingProxy { }
    internal struct NameTree { internal struct const_iterator { } }
    internal struct NameTreeAllocator { }
    internal struct NameTreeTypes { internal struct _Node { } }
    internal struct NameTreeValue { }
    internal struct NativeBlock { }
    internal struct OutStream { }
    internal struct OwnedString { }
    internal struct ResourceList { internal struct _Node { } }
    internal struct ResourceListAllocator { }
    internal struct ResourceTree { internal struct const_iterator { } }
    internal struct ResourceTreeAllocator { }
    internal struct ResourceTreeTypes { internal struct _Node { } }
    internal struct ResourceTreeValue { }
    internal struct StreamBuffer { }
    internal struct StringBufferProxy { }
    internal struct StringMap { internal struct const_iterator { } }
    internal struct StringMapAllocator { }
    internal struct StringMapTypes { internal struct _Node { } }
    internal struct StringStream { }
    internal struct TreeProxy { }
    internal struct ValueString { }
    internal struct VectorNodeAllocator { }
    internal struct VectorNodeTypes { internal struct _Node { } }
    internal struct VectorProxy { }
    internal struct _Aux_cont { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Swap_move_tag { }
    internal struct exception { }
    internal struct ios_base { }
    internal struct random_access_iterator_tag { }
}

internal struct AuthChallengeHandle { }
internal struct AuthMethodPointer { }
internal struct ChallengeListHandle { }
internal struct ComponentRegistry { }
internal struct CountedAuthResponse { }
internal struct CountedPointer { }
internal struct CountedSpecificAuth { }
internal struct GcHandleRef { }
internal struct GcHandleRefFs { }
internal struct GcHandleRefFt { }
internal struct GcHandleRefFu { }
internal struct GcHandleRefHq { }
internal struct HINSTANCE__ { }
internal struct LoadFailedException { }
internal struct NativeBlockHandle { }
internal struct NativeCursor { }
internal struct NativeHandle { }
internal struct NativeHandleRef { }
internal struct NativeIterator { }
internal struct NativeListHead { }
internal struct NativeMapping { }
internal struct NativeStateBlock { }
internal struct NativeStringBuffer { }
internal struct NativeVector { }
internal struct _EXCEPTION_POINTERS { }
internal struct _s__ThrowInfo { }
