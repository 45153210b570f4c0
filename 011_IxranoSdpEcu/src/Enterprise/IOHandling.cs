/*
 * Gives callers access to the IOs of one server through a shared IoInfo object. Callback
 * registrations, pending updates and resets are put into IoInfo's collections under their SyncRoot
 * locks, so any code that processes those collections must take the same locks. ReadIO is
 * synchronous: it writes the wanted name into IoInfo.ReadIo and blocks until SetReadIOSyncEvent is
 * called, then returns the entry from the Io dictionary. The methods that check for a missing
 * IoInfo return quietly when it is null.
 */
namespace Ixrano.Sdp.Ecu.Enterprise {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Threading;

    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.LogHandler;

    internal class IOHandling : IIOHandling, INotifyPropertyChanged {
        private readonly IoInfo _ioInfo;

        /// <summary>
        /// Auto-reset: each Set releases one waiting ReadIO, and if Set comes while nobody waits,
        /// the next WaitOne returns at once.
        /// </summary>
        private readonly AutoResetEvent _readIOSyncEvent = new AutoResetEvent(false);

        /// <summary>
        /// Serializes ReadIO callers, because IoInfo.ReadIo holds only one name and the event
        /// releases only one waiter.
        /// </summary>
        private readonly object _readIoLock = new object();

        public IOHandling(IoInfo ioInfo) {
            _ioInfo = ioInfo;
        }

        /// <summary>
        /// Backed by IoInfo, so replacing the collection through the internal setter also changes
        /// what IoInfo holds, and it raises PropertyChanged for "Ios".
        /// </summary>
        public ObservableCollection<IIO> Ios {
            get { return _ioInfo.Ios; }
            internal set {
                _ioInfo.Ios = value;
                if(PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Ios"));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Reads an IO on the server</summary>
        /// <param name="ioName">The IO to read</param>
        /// <param name="asyncMethodCaller">AsyncMethodCaller is used to register a function that will be called when IO is read</param>
        public void BeginReadIO(string ioName, IOAsyncMethodCaller asyncMethodCaller) {
            if(_ioInfo == null) {
                return;
            }

            if(asyncMethodCaller == null) {
                throw new ArgumentNullException("asyncMethodCaller", "The parameter AsyncMethodCaller could not be null reference");
            }

            // An unknown name is only logged: nothing is registered and no exception is thrown.
            if(!_ioInfo.Io.ContainsKey(ioName)) {
                LogHandler.Log.WriteDeveloperLogEvent(LogTarget.Internal, "The IoName: " + ioName + " is missng the EnterPrise.Io dictionary");
                return;
            }

            // A name's list is created on its first registration. A caller already in the list is
            // not added again, so registering the same caller twice leaves one entry.
            lock(((ICollection)_ioInfo.BeginReadIoDict).SyncRoot) {
                List<IODelegateInfo> diList = null;
                if(!_ioInfo.BeginReadIoDict.TryGetValue(ioName, out diList)) {
                    diList = new List<IODelegateInfo>();
                    _ioInfo.BeginReadIoDict.Add(ioName, diList);
                    LogHandler.Log.WriteDeveloperLogEvent(LogTarget.Internal, ioName + " added for reading on " + _ioInfo.SdpServer);
                }

                // Add an IO to read
                if(!Find(asyncMethodCaller, diList)) {
                    diList.Add(new IODelegateInfo(asyncMethodCaller, null));
                }
            }
        }

        /// <summary>Reads an IO. The callee will be suspended until the IO is read</summary>
        /// <param name="ioName">The IO to read</param>
        /// <returns>Returns an IO class which contains all value the IO could include</returns>
        public IIO ReadIO(string ioName) {
            if(_ioInfo == null) {
                return null;
            }

            lock(_readIoLock) {
                // First make sure the IO exist
                if(!_ioInfo.Io.ContainsKey(ioName)) {
                    LogHandler.Log.WriteDeveloperLogEvent(LogTarget.Internal, "Could not find any match in IoDict dict with name: " + ioName);
                    return null;
                }

                _ioInfo.ReadIo = ioName;
                // Waits with no timeout. The value returned is whatever the Io dictionary holds
                // for the name once the event is set.
                _readIOSyncEvent.WaitOne();
                return _ioInfo.Io[ioName];
            }
        }

        public void EndReadIO(string ioName, IOAsyncMethodCaller asyncMethodCaller) {
            if(_ioInfo == null) {
                return;
            }

            if(asyncMethodCaller == null) {
                throw new ArgumentNullException("asyncMethodCaller", "The parameter AsyncMethodCaller could not be null reference. Has to be the same as in the BeginReadIO function");
            }

            List<IODelegateInfo> diList = null;
            lock(((ICollection)_ioInfo.BeginReadIoDict).SyncRoot) {
                if(!_ioInfo.BeginReadIoDict.TryGetValue(ioName, out diList)) {
                    return;
                }

                // Removing from a List invalidates its enumerator, so after each removal the scan
                // restarts from the beginning. This removes every entry for the caller, not just
                // the first.
                var enumerator = diList.GetEnumerator();
                while(enumerator.MoveNext()) {
                    if(enumerator.Current.IOAsyncMethodCaller == asyncMethodCaller) {
                        diList.Remove(enumerator.Current);
                        enumerator = diList.GetEnumerator();
                    }
                }

                // When the last caller is gone, the name is dropped from BeginReadIoDict, which
                // matches how BeginReadIO creates it.
                if(diList.Count == 0) {
                    _ioInfo.BeginReadIoDict.Remove(ioName);
                    LogHandler.Log.WriteDeveloperLogEvent(LogTarget.Internal, ioName + " removed reading on " + _ioInfo.SdpServer);
                }
            }
        }

        public void UpdateIO(string ioName, string value) {
            if(_ioInfo == null) {
                return;
            }

            lock(((ICollection)_ioInfo.UpdateIoDict).SyncRoot) {
                // Only the first pending value per name is kept. While the name is queued, later
                // values for it are ignored.
                if(!_ioInfo.UpdateIoDict.ContainsKey(ioName))
                    _ioInfo.UpdateIoDict.Add(ioName, value);
            }
        }

        public void ResetIO(string ioName) {
            if(_ioInfo == null) {
                return;
            }
            lock(((ICollection)_ioInfo.ResetIoList).SyncRoot) {
                // There is no duplicate check, so resetting the same name twice queues it twice.
                _ioInfo.ResetIoList.Add(ioName);
                LogHandler.Log.WriteDeveloperLogEvent(LogTarget.Internal, "Reset IO: " + ioName + " on " + _ioInfo.SdpServer);
            }
        }

        public void ResetAllIO() {
            if(_ioInfo == null) {
                return;
            }
            // The flag is set without taking a lock, unlike the per-name requests.
            _ioInfo.ResetAllIO = true;
            LogHandler.Log.WriteDeveloperLogEvent(LogTarget.Internal, "Reset All IO on " + _ioInfo.SdpServer);
        }

        /// <summary>
        /// Returns null when the Io dictionary is missing or lacks the name. Only a successful
        /// lookup is logged.
        /// </summary>
        public IIO GetIO(string ioName) {
            if(_ioInfo.Io == null)
                return null;

            IIO io;
            if(!_ioInfo.Io.TryGetValue(ioName, out io))
                return null;

            LogHandler.Log.WriteDeveloperLogEvent(LogTarget.Internal, "Get IO:" + ioName + " on " + _ioInfo.SdpServer);
            return io;
        }

        /// <summary>
        /// The answer comes from the IO's SdpUserData flags. A missing IO, missing user data or an
        /// unlisted function value all give false.
        /// </summary>
        public bool ExistIo(string ioName, IoFunctions function) {
            IIO io;
            if(_ioInfo.Io == null || !_ioInfo.Io.TryGetValue(ioName, out io))
                return false;

            if(io.SdpUserData == null) {
                LogHandler.Log.WriteDeveloperLogEvent(LogTarget.Internal, "Could not find any userdata for IO: " + ioName);
                return false;
            }

            switch(function) {
                case IoFunctions.Read:
                    return io.SdpUserData.IsRead;
                case IoFunctions.Control:
                    return io.SdpUserData.IsControl;
                case IoFunctions.Reset:
                    return io.SdpUserData.IsReset;
                case IoFunctions.Write:
                    return io.SdpUserData.IsWrite;
                default:
                    LogHandler.Log.WriteDeveloperLogEvent(LogTarget.Internal, "Could not find any userdata for IO: " + ioName);
                    return false;
            }
        }

        public void SetReadIOSyncEvent() {
            _readIOSyncEvent.Set();
        }

        /// <summary>
        /// Scans the list in order, comparing each stored caller with ==. An empty list gives
        /// false.
        /// </summary>
        private bool Find(IOAsyncMethodCaller amc, ICollection<IODelegateInfo> diList) {
            if(diList.Count > 0) {
                foreach(IODelegateInfo dinfo in diList) {
                    if(dinfo.IOAsyncMethodCaller == amc) {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
