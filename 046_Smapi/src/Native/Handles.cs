/*
 * Gives each native wrapper class a Release that drops its pointer to the native object and marks
 * the wrapper disposed, with no call into the library. After Release the pointer field reads null
 * and the disposed flag reads true, which is the state any later use of the wrapper meets.
 * ManagedEcu and SopsFactory do the same with their own pointer fields. SopsFactory's creation of
 * the native factory gives null on every call.
 */
namespace Smapi
{
    // Release of the native objects: the library keeps its objects, a wrapper only gives its
    // pointer back and counts as disposed from then on.
    partial class EcuHandleBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class DisposableHardwareObject { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class DisposableNativeObject { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class ErrorInfoHandleBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeEnumBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeDtcBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeUserDataBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeBlockBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeBatchBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeBatchFactoryWrapper { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeBlockFactoryWrapper { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeDutyCycleVariableBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeHandle { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeObjectBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeProductBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeProductFactoryWrapper { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeRequestBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeResponseBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeResponsesBase { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeUserDataFactoryWrapper { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeWrapper { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class NativeSopsHandle { protected virtual unsafe void Release() { _nativeInterface = null; _disposed = true; } }
    partial class ManagedEcu { private unsafe void Release() { _ecuPointer = null; _disposed = true; } }
}

namespace Smapi.Sops
{
    partial class SopsFactory
    {
        /// <summary>
        /// SopsFactory clears _nativeSopsFactory in the same way and sets its own disposed flag.
        /// </summary>
        private unsafe void Release() { _nativeSopsFactory = null; _disposed = true; }

        /// <summary>The export of the SOPS library; no SOPS library is present, so there is no factory.</summary>
        private static unsafe ICS_SCOMM_SOPS_Factory* m8UU_SAPI_SOPS_Factory_Create() { return null; }
    }
}
