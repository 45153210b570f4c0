/*
 * Runs one background thread per server that repeatedly drives five workers over the server's info
 * objects: properties, IO, SOPs, operational data and specific functions, in that order each
 * round. On the first run for a server, the IO user data is created, the observable Ios list is
 * filled and OnWorkerReady is raised. Suspend, resume and terminate are requested through shared
 * flags that the loop checks after each round. The thread is registered with the supervision
 * manager so it can be restarted.
 */
namespace Ixrano.Sdp.Ecu.Enterprise {
    using System;
    using System.Threading;

    using Ixrano.Sdp.EnterpriseFramework.ThreadHandling;
    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.LogHandler;

    /// <summary>Creates and updates all servers with IOs that everybody requests.</summary>
    internal class ServerWorker : ISupervisable {
        readonly private object _lockObject = new Object();

        private Thread _thread;
        private bool _terminateThread;
        private bool _suspendThread;
        private bool _threadStopped;

        private readonly IOWorker _ioWorker;
        private readonly PropertiesWorker _propertiesWorker;
        private readonly SopsWorker _sopsWorker;
        private readonly OperationalDataWorker _operationalDataWorker;
        private readonly SpecificFunctionWorker _specificFunctionWorker;

        private SdpServer _sdpServer;

        public ServerWorker() {
            _ioWorker = new IOWorker();
            _propertiesWorker = new PropertiesWorker();
            _sopsWorker = new SopsWorker();
            _operationalDataWorker = new OperationalDataWorker();
            _specificFunctionWorker = new SpecificFunctionWorker();
        }

        public void StartServerThread(SdpServer sdpServer) {
            _sdpServer = sdpServer;

            // The name is the ECU name plus the CAN address prefixed with 0x; for example, "X" and
            // "1A" give "X 0x1A".
            _thread = new Thread(Worker) {
                Priority = ThreadPriority.BelowNormal,
                IsBackground = true,
                Name = String.Format("{0} 0x{1}", sdpServer.IcsCommonEcu.EcuName, sdpServer.IcsCommonEcu.CanAddress)
            };

            // If the thread cannot be set to STA, it is not started.
            if(_thread.TrySetApartmentState(ApartmentState.STA))
                _thread.Start(sdpServer);
        }

        /// <summary>
        /// Drops this worker from supervision before starting a fresh thread for the same server;
        /// Worker adds it again.
        /// </summary>
        public void RestartThread() {
            Manager.Supervision.RemoveThreadFromSupervision(this);
            StartServerThread(_sdpServer);

            Log.WriteDeveloperLogEvent("Thread restarted: " + _thread.Name);
        }

        public void TerminateThread() {
            if(_thread == null) {
                return;
            }

            Manager.Supervision.RemoveThreadFromSupervision(this);

            // Join returns once the loop sees the flag, which ends both the park loop and the main
            // loop after the current round.
            _terminateThread = true;
            _thread.Join();

            Log.WriteDeveloperLogEvent("Terminate thread: " + _thread.Name);

            _thread = null;
        }

        public void ResumeThread() {
            lock(_lockObject) {
                _suspendThread = false;
                if(_thread != null)
                    Log.WriteDeveloperLogEvent("Resume thread: " + _thread.Name);
            }
        }

        public void SuspendThread() {
            lock(_lockObject) {
                _suspendThread = true;
                // Waits, polling every millisecond, until the worker reports it has parked;
                // terminating, or a worker thread that is not running, also ends the wait, so no
                // caller hangs.
                Thread thread = _thread;
                while(!_threadStopped && !_terminateThread && thread != null && thread.IsAlive)
                    Thread.Sleep(1);

                if(_thread != null)
                    Log.WriteDeveloperLogEvent("Done suspending thread: " + _thread.Name);
            }
        }

        private void Worker(object stateObject) {
            try {
                SdpServer sdpServer = stateObject as SdpServer;
                if(sdpServer == null) {
                    return;
                }

                Log.WriteDeveloperLogEvent("Thread started: " + _thread.Name);
                Manager.Supervision.AddThreadToSupervise(_thread, this);
                Manager.Supervision.StartSupervision();

                // Guarded by IsInitializationDone, so a restarted thread for the same server skips
                // the setup and the ready event.
                if(!sdpServer.IoInfo.IsInitializationDone) {
                    _ioWorker.CreateUserDataForIO(sdpServer.IoInfo);
                    _ioWorker.CreateUserDataForValue(sdpServer.IoInfo);
                    ((IOHandling)sdpServer.IOHandling).Ios = new System.Collections.ObjectModel.ObservableCollection<IIO>(sdpServer.IoInfo.Io.Values);
                    sdpServer.IoInfo.IsInitializationDone = true;
                    sdpServer.OnWorkerReady(new System.EventArgs());
                }

                Log.WriteDeveloperLogEvent("Done create user data for thread: " + _thread.Name);

                do {
                    _propertiesWorker.DoTask(sdpServer.PropertiesInfo);
                    _ioWorker.DoTask(sdpServer.IoInfo);
                    _sopsWorker.DoTask(sdpServer.SopsInfo);
                    _operationalDataWorker.DoTask(sdpServer.OperationalDataInfo);
                    _specificFunctionWorker.DoTask(sdpServer.SpecificFunctionInfo);

                    // The thread parks here only between rounds, so SuspendThread returns after
                    // the round in progress has finished. _threadStopped is the signal it waits
                    // for.
                    while(_suspendThread && !_terminateThread) {
                        _threadStopped = true;
                        Thread.Sleep(2);
                    }

                    // Cleared so that a later suspend waits for a fresh park. The 2 ms sleep when
                    // IoInfo is empty keeps the loop from spinning at full speed.
                    _threadStopped = false;
                    if(sdpServer.IoInfo.IsEmpty)
                        Thread.Sleep(2);
                } while(!_terminateThread);

                Log.WriteDeveloperLogEvent("Thread terminated: " + _thread.Name);
            }
            catch(Exception exc) {
                Console.WriteLine(exc.Message);
                Log.WriteDeveloperLogEvent("Exception in thread: " + _thread.Name + " " + exc.Message);
            }
        }
    }
}
