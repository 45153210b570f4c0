namespace Ixrano.Sdp.LogHandler {
    using lh;
    using std;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    
    
    /// <summary>
    /// Each value is set explicitly, so adding or reordering members does not shift the existing
    /// numbers.
    /// </summary>
    public enum LogTarget {
        
        Server = 5,
        
        Navigation = 4,
        
        Communication = 3,
        
        RequestBroker = 2,
        
        CreateCircuits = 1,
        
        SDP3Tool = 0,
    }
    
    internal class LogData {
        
        private unsafe ILogHandler* _logHandler;
        
        private string _logTarget;
        
        private bool _isEnable;
        
        internal unsafe ILogHandler* LogHandler {
            get {
                return this._logHandler;
            }
            set {
                this._logHandler = value;
            }
        }
        
        internal string LogTarget {
            get {
                return this._logTarget;
            }
            set {
                this._logTarget = value;
            }
        }
        
        internal bool IsEnable {
            // U1 makes the flag cross the native boundary as a single byte, like a C++ bool rather
            // than a 4-byte BOOL.
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return this._isEnable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                this._isEnable = value;
            }
        }
    }
    
    public class Log {
        
        private unsafe static LogHandlerFactory* _lhf;
        
        private unsafe static ILogHandler* _lh;
        
        private static Mutex _mutex;
        
        /// <summary>
        /// Keyed by LogTarget, so each target has at most one LogData.
        /// </summary>
        private static Dictionary<Ixrano.Sdp.LogHandler.LogTarget, LogData> _logs;
    }
}

namespace msclr.interop {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    
    internal class marshal_context : IDisposable {
        
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();
        
        private void __dtor() {
            LinkedList<object>.Enumerator list_enum = this._clean_up_list.GetEnumerator();
            if (list_enum.MoveNext()) {
                do {
                    // Entries that are not IDisposable are skipped, and disposal follows insertion
                    // order; an empty list does nothing.
                    IDisposable d = list_enum.Current as IDisposable;
                    if (d != null) {
                        d.Dispose();
                    }
                } while (list_enum.MoveNext());
            }
        }
        
        /// <summary>
        /// The list is released only on the disposing path, because during finalization the listed
        /// objects may already have been finalized.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.__dtor();
                return;
            }
        }
        
        public void Dispose() 
        {
            Dispose(true);
			// Called after the release, so finalization is suppressed only once cleanup has run
			// without throwing.
			System.GC.SuppressFinalize(this);
            return;
        }
        
    }
    
    internal class context_node_base {
        
        public static bool _Needs_Context = true;
    }
    
    internal class AnsiStringHandle : context_node_base, IDisposable {
        
        private unsafe sbyte* _ptr;
        
        private unsafe void __unsafe_dtor() {
            void* toDispose = this._ptr;
            if (toDispose != null) {
                Module1.pk(toDispose);
            }
        }
        
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                // Both paths release _ptr the same way, and a null pointer is left alone.
                void* toDispose = this._ptr;
                if (toDispose != null) {
                    Module1.pk(toDispose);
                }
                return;
            }
            this.__unsafe_dtor();
        }
        
        public void Dispose() 
        {
            Dispose(true);
			System.GC.SuppressFinalize(this);
            return;
        }
        
    }
    
    internal class UnicodeStringHandle : context_node_base, IDisposable {
        
        private IntPtr _ip;
        
        /// <summary>
        /// The caller's pointer stays valid only until this handle is disposed. A null string gives
        /// IntPtr.Zero, so the caller receives a null pointer.
        /// </summary>
        public unsafe UnicodeStringHandle(char** _to_object, string _from_object) {
            this._ip = Marshal.StringToHGlobalUni(_from_object);
			*_to_object = (char*)this._ip.ToPointer();
        }
        
        private void __unsafe_dtor() {
            // The zero check keeps a handle built from a null string from freeing anything.
            if (this._ip != IntPtr.Zero) {
                Marshal.FreeHGlobal(this._ip);
            }
        }
        
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                if (this._ip != IntPtr.Zero) {
                    Marshal.FreeHGlobal(this._ip);
                }
                return;
            }
            this.__unsafe_dtor();
        }
        
        public void Dispose() 
        {
            Dispose(true);
			System.GC.SuppressFinalize(this);
            return;
        }
    }
}

namespace std {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Microsoft.VisualC;
    
    
    /// <summary>
    /// The 28-byte size must match the native object so that copies made through CopyValue cover
    /// all of it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=28)]
    [NativeCppClass]
    [DebugInfoInPDB()]
    [UnsafeValueType]
    [MiscellaneousBits(64)]
    internal struct NativeValueWithDestructor {
        
		[System.Runtime.CompilerServices.SpecialName]
        public static unsafe void CopyValue(NativeValueWithDestructor* _Left, NativeValueWithDestructor* _Right) {
			Module1.ox(_Left, _Right);
        }
        
		[System.Runtime.CompilerServices.SpecialName]
        public static unsafe void DestroyValue(NativeValueWithDestructor* _Left) {
			Module1.oy(_Left);
        }
    }
    
    
    [NativeCppClass]
    [DebugInfoInPDB()]
    [MiscellaneousBits(64)]
    internal struct NativeCopyValue {
        
		[System.Runtime.CompilerServices.SpecialName]
        public static unsafe void CopyValue(NativeCopyValue* _Left, NativeCopyValue* _Right) 
        {
			Module1.oe(_Left, _Right);
            return;
        }
    }
    
    
    [DebugInfoInPDB()]
    [MiscellaneousBits(64)]
    [NativeCppClass]
    internal struct NativeCopyState {
        
		[System.Runtime.CompilerServices.SpecialName]
        public static unsafe void CopyState(NativeCopyState* _Left, NativeCopyState* _Right) 
        {
			Module1.pg(_Left, _Right);
            return;
        }
    }
}
