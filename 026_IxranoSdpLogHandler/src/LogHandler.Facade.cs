/*
 * Writes timestamped log lines to text files through a static, process-wide logger, alongside
 * helper types that own unmanaged memory or disposable objects and pointer-based value structs.
 * Callers first give Log the main log path with SetLogPath, then may register per-target file
 * names, which are resolved beside that main file. Every Write* overload funnels into one private
 * Write that picks the file, creates its folder when needed and appends one line. One unnamed
 * Mutex guards the path, the target table and each append, so all logging calls run one at a time.
 */
namespace Ixrano.Sdp.LogHandler {
    using lh;
    using std;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    
    
    /// <summary>
    /// Keys of the target table in Log; every level-named write method logs to SDP3Tool, and only
    /// WriteDeveloperLogEvent with a target argument reaches the other members.
    /// </summary>
    public enum LogTarget {
        
        SdpAppDeveloper = 8,
        
        DeveloperLogEventHandler = 7,
        
        Internal = 6,
        
        Server = 5,
        
        Navigation = 4,
        
        Communication = 3,
        
        RequestBroker = 2,
        
        CreateCircuits = 1,
        
        SDP3Tool = 0,
    }
    
    /// <summary>
    /// One entry of the target table: a file name that Write combines with the main log's folder,
    /// plus a flag Write checks before using that name.
    /// </summary>
    public class LogData {
        
        /// <summary>
        /// Write prints the member name, such as Warning, into each line, so renaming a member
        /// changes the log text.
        /// </summary>
        public enum LogLevel {
            
            Fatal = 0,
            
            Error = 1,
            
            Warning = 2,
            
            Info = 3,
            
            Developer = 4,
        }
        
        private unsafe ILogHandler* _logHandler;
        
        private string _logTarget;
        
        /// <summary>
        /// Both register methods set this to true; when it is false, Write falls back to the main
        /// log file.
        /// </summary>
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
        
        /// <summary>
        /// Unnamed, so it only serializes threads of this process; a Mutex also lets its owning
        /// thread re-enter, though the shown methods never nest.
        /// </summary>
        private static Mutex _mutex;
        
        /// <summary>
        /// Maps a target to its entry; registering the same target again replaces the earlier
        /// entry.
        /// </summary>
        private static Dictionary<Ixrano.Sdp.LogHandler.LogTarget, LogData> _logs;
        
        /// <summary>
        /// The complete path of the main log file; the files of the other targets lie beside it.
        /// </summary>
        private static string _logPath;
        
        /// <summary>
        /// Runs before Log is first used, so the mutex and table exist before any method takes the
        /// lock; _logPath stays null, which makes Write return without writing until SetLogPath
        /// runs.
        /// </summary>
        static Log() {
            _mutex = new Mutex();
            _logs = new Dictionary<Ixrano.Sdp.LogHandler.LogTarget, LogData>();
        }
        
        /// <summary>
        /// Stores the path as given; a later call moves the main log and the folder used for
        /// registered files, but not the name already stored for SDP3Tool.
        /// </summary>
        public static void SetLogPath(string logPath) {
            _mutex.WaitOne();
            try {
                _logPath = logPath;
            }
            finally {
                _mutex.ReleaseMutex();
            }
        }
        
        /// <summary>
        /// Registers the main log file (SDP3Tool) at the path given by SetLogPath.
        /// </summary>
        public static void RegisterLogEvents() {
            _mutex.WaitOne();
            try {
                // The file name is taken from _logPath at this moment, so SetLogPath must come
                // first; with a null path FileName returns null and the entry holds no name.
                // Example: logs\main.log gives main.log.
                _logs[Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool] = new LogData { LogTarget = FileName(_logPath), IsEnable = true };
            }
            finally {
                _mutex.ReleaseMutex();
            }
        }
        
        /// <summary>
        /// Registers a log file, placed beside the main log file, for the given target.
        /// </summary>
        public static void RegisterLogFile(string fileName, Ixrano.Sdp.LogHandler.LogTarget target) {
            _mutex.WaitOne();
            try {
                // The name is later joined with Path.Combine, so a rooted name replaces the
                // folder, and a name with subfolders gets them created on the next write.
                _logs[target] = new LogData { LogTarget = fileName, IsEnable = true };
            }
            finally {
                _mutex.ReleaseMutex();
            }
        }
        
        /// <summary>
        /// The message-only overloads pass null, so the line has no file part; the fileName
        /// overloads insert it after the level.
        /// </summary>
        public static void WriteFatalLogEvent(string message) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Fatal, message, null);
        }
        
        public static void WriteFatalLogEvent(string message, string fileName) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Fatal, message, fileName);
        }
        
        public static void WriteErrorLogEvent(string message) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Error, message, null);
        }
        
        public static void WriteErrorLogEvent(string message, string fileName) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Error, message, fileName);
        }
        
        public static void WriteWarningLogEvent(string message) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Warning, message, null);
        }
        
        public static void WriteWarningLogEvent(string message, string fileName) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Warning, message, fileName);
        }
        
        public static void WriteInfoLogEvent(string message) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Info, message, null);
        }
        
        public static void WriteInfoLogEvent(string message, string fileName) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Info, message, fileName);
        }
        
        /// <summary>
        /// Example: WriteInfoLogEvent("Application Info", "MIROTO:SystemInfo.cs", 0, "MIROTO").
        /// </summary>
        public static void WriteInfoLogEvent(string message, string fileName, int lineNumber, string application) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Info, message, application + " " + fileName + ":" + lineNumber);
        }
        
        public static void WriteDeveloperLogEvent(string message) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Developer, message, null);
        }
        
        public static void WriteDeveloperLogEvent(string message, string fileName) {
            Write(Ixrano.Sdp.LogHandler.LogTarget.SDP3Tool, LogData.LogLevel.Developer, message, fileName);
        }
        
        /// <summary>
        /// An unregistered or disabled target lands in the main log file.
        /// </summary>
        public static void WriteDeveloperLogEvent(Ixrano.Sdp.LogHandler.LogTarget target, string message) {
            Write(target, LogData.LogLevel.Developer, message, null);
        }
        
        /// <summary>
        /// Appends one line to the file of the target; a target without a registered file writes to
        /// the main log file. Nothing is written before SetLogPath.
        /// </summary>
        private static void Write(Ixrano.Sdp.LogHandler.LogTarget target, LogData.LogLevel level, string message, string fileName) {
            _mutex.WaitOne();
            try {
                // Returning inside try still runs finally, so the mutex is released.
                if (_logPath == null) {
                    return;
                }
                LogData logData;
                string path = _logPath;
                // Example: main path logs\main.log and an entry named net.log give the folder logs
                // combined with net.log.
                if (_logs.TryGetValue(target, out logData) && logData.IsEnable) {
                    path = Path.Combine(DirectoryName(_logPath), logData.LogTarget);
                }
                string directory = DirectoryName(path);
                // A bare file name has no separator, so directory is empty and the file is opened
                // relative to the working folder; CreateDirectory does nothing when the folder
                // already exists.
                if (directory.Length != 0) {
                    Directory.CreateDirectory(directory);
                }
                // Line shape: local time to milliseconds, managed thread id in brackets, level
                // name, optional file part, a colon, the message and a newline.
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + Thread.CurrentThread.ManagedThreadId + "] " + level
                    + (fileName != null ? " " + fileName : "") + ": " + message + Environment.NewLine;
                // AppendAllText creates the file if absent; any IO exception reaches the caller
                // after finally releases the mutex.
                File.AppendAllText(path, line);
            }
            finally {
                _mutex.ReleaseMutex();
            }
        }
        
        // The callers' paths use backslashes, so both separators are taken.
        private static string DirectoryName(string path) {
            // Example: logs\main.log gives logs; main.log has no separator and gives the empty
            // string.
            int index = path.LastIndexOfAny(new char[] { '\\', '/' });
            return index < 0 ? "" : path.Substring(0, index);
        }
        
        private static string FileName(string path) {
            // Drops the directory part and the separator after it: logs\main.log yields main.log,
            // and null passes through as null.
            return path == null ? null : path.Substring(DirectoryName(path).Length).TrimStart('\\', '/');
        }
    }
}

namespace msclr.interop {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Collects objects in _clean_up_list and disposes them together when the context is disposed.
    /// </summary>
    internal class marshal_context : IDisposable {
        
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();
        
        /// <summary>
        /// Walks the list front to back, disposing each element that implements IDisposable and
        /// skipping the others.
        /// </summary>
        private void __dtor() {
            LinkedList<object>.Enumerator list_enum = this._clean_up_list.GetEnumerator();
            if (list_enum.MoveNext()) {
                do {
                    IDisposable d = list_enum.Current as IDisposable;
                    if (d != null) {
                        d.Dispose();
                    }
                } while (list_enum.MoveNext());
            }
        }
        
        /// <summary>
        /// Only the disposing path releases anything; false returns without touching the list.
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
			System.GC.SuppressFinalize(this);
            return;
        }
        
    }
    
    internal class context_node_base {
        
        public static bool _Needs_Context = true;
    }
    
    /// <summary>
    /// On dispose, a non-null _ptr is passed to Module1.pk; both branches of Dispose(bool) do the
    /// same.
    /// </summary>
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
        /// Copies the string into unmanaged memory as null-terminated UTF-16 and writes its address
        /// into the caller's slot, valid until Dispose frees it. A null string yields IntPtr.Zero,
        /// so the slot gets null and nothing is freed later.
        /// </summary>
        public unsafe UnicodeStringHandle(char** _to_object, string _from_object) {
            this._ip = Marshal.StringToHGlobalUni(_from_object);
			*_to_object = (char*)this._ip.ToPointer();
        }
        
        private void __unsafe_dtor() {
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
    /// Sequential layout with a fixed size of 28 bytes; both helpers take pointers only and hand
    /// them on unchanged to Module1 routines.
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
    
    
    /// <summary>
    /// Copying works only through a pointer pair passed straight to Module1.oe.
    /// </summary>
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
    
    
    /// <summary>
    /// State is copied only through a pointer pair passed straight to Module1.pg.
    /// </summary>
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
