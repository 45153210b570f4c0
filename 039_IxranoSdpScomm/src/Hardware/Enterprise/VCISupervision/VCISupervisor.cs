/*
 * Runs a state machine on its own background thread that finds a VCI channel, checks the link
 * about every 300 ms, and on a failure stops communication, reconnects and then resumes
 * communication. DoWork handles one state per iteration and then runs the HwWorker task. Other
 * threads steer the loop only by writing the shared _supervisionState under a static lock, through
 * the Start, Stop, Pause, Resume and RecoverVCIError calls. Changes in VCI presence, vehicle (CAN)
 * power, wireless quality and VCI or product identity are posted as named events to the dispatcher
 * captured in the constructor, which passes them on to EventManager. The constructor must run on
 * the thread that should receive those events, and StartVCISupervision must be called before Pause
 * or RecoverVCIError can succeed.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.Scomm.Enterprise;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.ScommWrapper;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision
{
    /// <summary>
    /// Owns the worker thread and all VCI link state. Only the worker thread moves the state
    /// machine forward, and public callers only request a state. Both lock objects are static, so
    /// every instance in the process shares them.
    /// </summary>
    internal class VCISupervisor : IVCISupervisor, IDisposable
    {
        #region Constants

        private const int LoopTime = 300;    // Delay between two iterations in the loop used in DoWork
        private const int MaxTimeForStopCommunication = 5000;        // Max duration for StopCommunication call (approximated from measurements)
        private const int DurationOfBreakInStopCommunication = 1000; // Resume communication to SCOMM for this amount of time when there's a break in StopCommunication
        /// <summary>
        /// Threshold for the raw ChannelQuality value read from the handler, not the converted
        /// value sent in the signal quality event. For example, a reading of 12 also triggers the
        /// poor signal warning, while 20 only updates the quality.
        /// </summary>
        private const int ChannelQualityLowLimit = 15;
        /// <summary>
        /// Source tag passed to most log calls in this class.
        /// </summary>
        private const string FILENAME = "VCISupervisor";

        #endregion Constants

        #region Data members

        /// <summary>
        /// Guards writes to _supervisionState and _lastSupervisionState that come from both the
        /// worker thread and caller threads.
        /// </summary>
        private static readonly object _supervisionStateLock = new object();
        /// <summary>
        /// Guards the pause handshake flag that the worker sets once it has really entered the
        /// Pause state.
        /// </summary>
        private static readonly object _isPausedLock = new object();

        private readonly Stopwatch _loopTimer = new Stopwatch();  // Used for timing of "DoWork" events

        /// <summary>
        /// Created in the constructor with DoWork as its body. As a background thread it does not
        /// keep the process alive on its own.
        /// </summary>
        private readonly Thread _workerThread;

        /// <summary>
        /// Makes repeated Start or Stop calls no-ops while the supervisor is already in that state.
        /// </summary>
        private bool _isStarted;
        /// <summary>
        /// Checked only at the end of each DoWork iteration, so a stop takes effect after the
        /// current state handler and its sleep have finished.
        /// </summary>
        private bool _terminateThread;

        /// <summary>
        /// Set by the worker inside the Pause state. PauseVCISupervision waits for it so that the
        /// caller knows the loop is parked.
        /// </summary>
        private bool _isPaused;
        private SupervisionState _supervisionState;
        /// <summary>
        /// State saved by PauseVCISupervision and restored by ResumeVCISupervision. It is set to
        /// Undefined once it has been restored.
        /// </summary>
        private SupervisionState _lastSupervisionState;
        /// <summary>
        /// Baseline from the last successful check. AssertCommunication compares each new snapshot
        /// against it to decide which events to raise.
        /// </summary>
        private VCIConnectionState _vciLatestConnectedState;
        /// <summary>
        /// Most recent snapshot from AssertCommunication. The wireless ping decision reads it
        /// before it is refreshed, so that decision uses the previous iteration's values.
        /// </summary>
        private VCIConnectionState _vciCurrentState;

        /// <summary>
        /// Runs from the moment an error is detected until the link is recovered. It is
        /// deliberately not reset during the recovery breaks.
        /// </summary>
        private readonly Stopwatch _connectionLostTimer = new Stopwatch();
        /// <summary>
        /// Measures how long the current recovery attempt has run. When it passes
        /// MaxTimeForStopCommunication, a break is inserted and the timer restarts.
        /// </summary>
        private readonly Stopwatch _connectionRecoverTimer = new Stopwatch();
        /// <summary>
        /// Identity of the last connected VCI. Recovery compares against it to detect that a
        /// different unit was plugged in. Its IsConnected flag is what RecoverVCIError polls from
        /// the caller's thread.
        /// </summary>
        private VCIIdentification _vciIdentification;

        private readonly IVCIHandler _vciHandler;

        /// <summary>
        /// Wraps the worker thread. Starting and ending the thread go through it rather than
        /// through the Thread object directly.
        /// </summary>
        private ThreadSupervision _threadSupervision;

        private readonly HwWorker _hwWorker;

        /// <summary>
        /// The dispatcher of the thread that created the supervisor (the main window's UI
        /// thread); the hardware events are marshalled to it.
        /// </summary>
        private static Dispatcher _uiDispatcher;

        #endregion Data members

        #region Constructor/Destructor

        /// <summary>
        /// Captures the calling thread's dispatcher into a static field, so the most recently
        /// constructed supervisor decides where all events are posted. The thread is only created
        /// here and does not run until StartVCISupervision is called.
        /// </summary>
        public VCISupervisor()
        {
            // The handler comes from the HwManager singleton and is used for every VCI query in
            // this class.
            _vciHandler = HwManager.Instance.GetVCIHandler();
            _uiDispatcher = Dispatcher.CurrentDispatcher;
            _vciCurrentState = new VCIConnectionState();
            _vciIdentification = new VCIIdentification();

            _workerThread = new Thread(DoWork)
            {
                Priority = ThreadPriority.Normal,
                IsBackground = true,
                Name = string.Format("VCI Supervisor"),
                ApartmentState = ApartmentState.STA,
            };

            // The managed id of the created thread, exposed as UID. It is assigned before the
            // thread starts.
            UID = _workerThread.ManagedThreadId;

            _threadSupervision = new ThreadSupervision(_workerThread);
                _hwWorker = new HwWorker();
        }

        /// <summary>
        /// Stops supervision only when the worker thread is still alive. StopVCISupervision itself
        /// also does nothing unless supervision was started.
        /// </summary>
        public void Dispose()
        {
            if (_workerThread.IsAlive)
            {
                Log.WriteInfoLogEvent("VCISupervisor worker thread not stopped. Stopping...", FILENAME);
                StopVCISupervision();
            }
        }

        #endregion Constructor/Destructor

        #region IVCISupervision

        /// <summary>
        /// While true, reconnects and state changes compare the connected product against the job's
        /// product identifier. It is cleared when recovery finds a VCI with a different serial
        /// number.
        /// </summary>
        public bool IsSdp3InJob { get; set; }

        /// <summary>
        /// Puts the state machine into Startup before the thread starts, so the first DoWork
        /// iteration runs CheckVCIConnectionAtStartup.
        /// </summary>
        public void StartVCISupervision()
        {
            if (_isStarted == false)
            {
                _supervisionState = SupervisionState.Startup;
                _threadSupervision.StartVCISupervisorThread();
                _isStarted = true;
            }
        }

        public void StopVCISupervision()
        {
            if (_isStarted)
            {
                // The flag is set before the thread is ended, so a loop that is still running
                // exits after its current iteration.
                _terminateThread = true;
                _threadSupervision.EndVCISupervisorThread();
                _isStarted = false;
            }
        }

        /// <summary>
        /// Blocks the caller until the worker has parked in the Pause state. Calling it while
        /// supervision is already paused returns at once without overwriting the saved state.
        /// </summary>
        public void PauseVCISupervision()
        {
            lock (_supervisionStateLock)
            {
                if (_supervisionState == SupervisionState.Pause)
                {
                    return;
                }

                // Saved before switching, so that Resume can continue from the state that was
                // interrupted.
                _lastSupervisionState = _supervisionState;
            }

            // Pause is written again every 10 ms, because a state handler on the worker can
            // overwrite the state before the loop reaches the Pause case. The loop ends only after
            // the worker sets _isPaused.
            while (!_isPaused)
            {
                lock (_supervisionStateLock)
                {
                    _supervisionState = SupervisionState.Pause;
                }

                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Does nothing unless supervision is paused. It restores the interrupted state, and the
        /// worker's wait loop leaves Pause as soon as it sees the state change.
        /// </summary>
        public void ResumeVCISupervision()
        {
            lock (_supervisionStateLock)
            {
                if (_supervisionState != SupervisionState.Pause)
                {
                    return;
                }

                _supervisionState = _lastSupervisionState;
                _lastSupervisionState = SupervisionState.Undefined;
            }

            lock (_isPausedLock)
            {
                // Cleared so that a later PauseVCISupervision waits for a fresh handshake instead
                // of seeing the old flag.
                _isPaused = false;
            }
        }

        /// <summary>
        /// Asks the worker to check the link and then polls every 5 ms until the VCI is marked
        /// connected or the timeout in milliseconds runs out. If the VCI is still marked connected,
        /// for example after a ping shows a false alarm, the first check returns true at once. With
        /// a timeout of 0, the method sleeps 5 ms once and then returns false unless the VCI is
        /// connected.
        /// </summary>
        public bool RecoverVCIError(uint timeout)
        {
            Log.WriteInfoLogEvent("Method RecoverVCIError called from extenally.", FILENAME);

            Stopwatch timer = new Stopwatch();
            timer.Start();

            //Trigger VCI recovery by emulating an error that the HW supervisor knows about
            if (_supervisionState != SupervisionState.TryingToRecoverLostVCIConnection && _supervisionState != SupervisionState.VCIErrorDetected)
            {
                // Skipped while an error is already detected or a recovery is running, so an
                // ongoing recovery is not restarted.
                ChangeStateToVCIErrorDetectedExternally();
            }

            //Wait for recover to be complete (and timeout)
            while (true)
            {
                // Set by StoreVCIIdentification on the worker thread after a successful reconnect.
                if (_vciIdentification.IsConnected)
                {
                    timer.Stop();
                    return true;
                }

                Thread.Sleep(5);

                // Checked after the sleep, so the method always waits at least one 5 ms step when
                // the VCI is not connected.
                if (timer.ElapsedMilliseconds >= timeout)
                {
                    break;
                }
            }

            timer.Stop();
            return false;
        }

        public int UID { get; private set; }

        #endregion IVCISupervision

        #region Main loop and state handling methods

        /// <summary>
        /// Each iteration restarts _loopTimer, handles exactly one state and then runs the hardware
        /// worker task. The sleep helpers pad each iteration to LoopTime. Any exception that
        /// escapes a handler is logged as fatal and rethrown, which ends the loop.
        /// </summary>
        private void DoWork()
        {
            do
            {
                _loopTimer.Reset();
                _loopTimer.Start();

                try
                {
                    // Transitions are Startup to Monitoring or Searching, Searching to Monitoring,
                    // Monitoring to ErrorDetected, ErrorDetected to TryingToRecover,
                    // TryingToRecover to Recovered, and Recovered back to Monitoring. The
                    // externally detected error state and Pause are entered from other threads.
                    switch (_supervisionState)
                    {
                        case SupervisionState.Startup:
                            CheckVCIConnectionAtStartup();
                            break;

                        case SupervisionState.SearchingForVCIChannel:
                            // When a channel is found, the info must be read and the identity
                            // stored before monitoring starts. If either step fails, the full
                            // error path runs, which also raises the connection lost events.
                            if (FindAndConnectToVCIChannel())
                            {
                                if (!ReadAndLogVCIInformation())
                                {
                                    Log.WriteDeveloperLogEvent("Could not read complete VCI info from SCOMM. Will handle the situation as a detected VCI connection error.");
                                    ChangeStateToVCIErrorDetected();
                                }
                                else if (!StoreVCIIdentification())
                                {
                                    Log.WriteDeveloperLogEvent("Could not read VCI info from SCOMM to store VCI identification. Will handle the situation as a detected VCI connection error.");
                                    ChangeStateToVCIErrorDetected();
                                }
                                else
                                {
                                    ChangeStateToMonitoringVCI();
                                }
                            }
                            else
                            {
                                // This reinitialises the library before the next scan and then
                                // waits out the rest of the 300 ms period. A failed reinit
                                // is logged and tried again on the next scan.
                                try
                                {
                                    ReinitVCILibrary();
                                }
                                catch (HwException)
                                {
                                }
                                SleepUntilLoopEnd();
                            }

                            break;

                        // AssertCommunication also raises status, vehicle, quality and product
                        // events when the link has changed.
                        case SupervisionState.MonitoringVCI:
                            if (AssertCommunication())  // Possible state change in communication error
                            {
                                // Returns early when another thread changes the state, for example
                                // to the externally detected error state or to Pause, so the next
                                // iteration handles it without waiting out the rest of the 300 ms.
                                SleepUntilLoopEndOrVCIErrorIsDetectedExternally();
                            }
                            else
                            {
                                ChangeStateToVCIErrorDetected();
                            }

                            break;

                        case SupervisionState.VCIErrorDetectedExternally:
                            // A ping that fails twice confirms the reported error, and the full
                            // recovery path then runs. A reply sends the loop back to monitoring
                            // without any events.
                            if (!CanPingVCI())
                            {
                                ChangeStateToVCIErrorDetected();
                            }
                            else
                            {
                                Log.WriteInfoLogEvent("VCI is reachable by PING (false alarm), resuming normal VCI monitoring mode.", FILENAME);
                                ChangeStateToMonitoringVCI();
                            }

                            break;

                        case SupervisionState.VCIErrorDetected:
                            // Communication is stopped before the first reconnect attempt. The
                            // timers for this recovery were already started in
                            // ChangeStateToVCIErrorDetected.
                            StopCommunicationAndDisconnectFromCan();
                            ChangeStateToVCIConnectionRecovery();
                            break;

                        case SupervisionState.TryingToRecoverLostVCIConnection:
                            // For example, if an attempt has been running for 5200 ms,
                            // communication is resumed for 1000 ms and then stopped again. The
                            // recover timer then restarts, so the next break comes no sooner than
                            // about 5 s later.
                            if (_connectionRecoverTimer.ElapsedMilliseconds > MaxTimeForStopCommunication)
                            {
                                // StopCommunication in RecoverLostVCIConnection (RecoverVCIConnection in ICS) can sometime take extremly long time 
                                // (at least in some situations when there's USB disturbance) and can actually prevent 
                                // USB communication to work again until it's finished, wich can take many minutes.
                                // Thus an idea is to try breaking the ongoing "hanging" call by resuming communication for a while,
                                // and then continue with VCI recovery.
                                //
                                // This should be ok, as long as StopCommunication has no effect on broken hardware links 
                                // (which seems to be the case during tests made with the Scomm.Simulator).
                                // Also, the timer for VCI reconnection is *not* reset, so this doesn't postpone electrical safety mechanisms.

                                PausVCIConnectionRecovery();

                                _connectionRecoverTimer.Reset();   // Set base time for comparison
                                _connectionRecoverTimer.Start();
                            }

                            // Each call reinitialises the library and scans all channels again. On
                            // failure the state stays the same and the next iteration tries again.
                            if (RecoverLostVCIConnection())
                            {
                                ChangeStateToVCIErrorRecovered();
                            }

                            SleepUntilLoopEnd();

                            break;

                        case SupervisionState.VCIErrorRecovered:
                            // CAN is connected first and communication is then restarted, in that
                            // order, before the product identity is checked again.
                            ConnectToCanAndResumeCommunication();
                            CheckIfProductIsTheSameAndInvokeEventIfNot();
                            ChangeStateToMonitoringVCI();

                            break;

                        case SupervisionState.Pause:
                            // Setting this flag under its lock is what lets the waiting
                            // PauseVCISupervision call return.
                            lock (_isPausedLock)
                            {
                                _isPaused = true;
                            }

                            Log.WriteInfoLogEvent("VCISupervisor is paused.");

                            // Blocks here until ResumeVCISupervision writes a state other than
                            // Pause. The loop then continues with the restored state on its next
                            // iteration.
                            SleepUntilVCISupervisionIsResumed();

                            Log.WriteInfoLogEvent("VCISupervisor is resumed.");

                            _isPaused = false;
                            break;

                        default:
                            Log.WriteErrorLogEvent("Detected illegal VCISupervision state: " + _supervisionState, FILENAME);
                            throw new ApplicationException("Unknown supervision state");
                    }

                    // Runs after every handled state, including the sleep and pause paths, using
                    // the shared hardware info from HwManager.
                    _hwWorker.DoTask(HwManager.HwInfo);   // Monitors HW-related events and communicates with CAN bus if needed
                }
                catch (Exception e)
                {
                    Log.WriteFatalLogEvent("Fatal error in VCISupervisor. \nMessage: " + e.Message + "\nStacktrace: " + e.StackTrace, FILENAME);
                    // Rethrowing lets the exception leave DoWork, so the supervision loop does not
                    // continue after a fatal error.
                    throw;
                }
            }
            while (!_terminateThread);
        }


        /*
         * Used at component startup. Try once to connect to VCI channel at startup. Move on to VCI monitoring state if VCI is connected,
         * or to search for VCI channel state if there isn't any VCI yet connected.
         */
        private void CheckVCIConnectionAtStartup()
        {
            // Defaults to searching. Only a Local or Remote connection that passes IsIxranoVCI
            // switches the state to monitoring.
            SupervisionState newState = SupervisionState.SearchingForVCIChannel;

            try
            {
                ConnectionType vciConnectionType = _vciHandler.GetConnectionType();
                if (vciConnectionType == ConnectionType.Local || vciConnectionType == ConnectionType.Remote)
                {
                    if (_vciHandler.IsIxranoVCI())
                    {
                        newState = SupervisionState.MonitoringVCI;
                        // Records the identity directly, without StoreVCIIdentification, so later
                        // recoveries can compare serial numbers against it.
                        _vciIdentification.ConnectionType = vciConnectionType;
                        _vciIdentification.Id = _vciHandler.GetSerialNumber();
                        _vciIdentification.IsConnected = true;

                        ReadAndLogVCIInformation();
                        // This first snapshot becomes the baseline, so the first
                        // AssertCommunication raises events only for values that differ from it.
                        _vciLatestConnectedState = GetCurrentVCIConnectionState();

                        VCIConnectionType connectionType = (_vciLatestConnectedState.ConnectionType == ConnectionType.Remote) ? VCIConnectionType.Wireless : VCIConnectionType.Usb;
                        // Remote connections are reported as Wireless, and every other connection
                        // type is reported as Usb.
                        FireVCIConnectionStatusEvent(connectionType, _vciLatestConnectedState.ConfiguredName, _vciHandler.IsVCIFirmwareUpdated());
                        FireVehicleConnectionStatusEvent(_vciLatestConnectedState.CanCommunicateWithCAN);
                    }
                }
            }
            catch (HwException)
            {
                // Not connected to VCI channel at startup, continue searching at VCIErrorRecovery state
            }

            // The state is written once at the end, so an HwException from any step above leaves
            // the supervisor in SearchingForVCIChannel.
            lock (_supervisionStateLock)
            {
                _supervisionState = newState;
                Log.WriteDeveloperLogEvent("Changed VCISupervisor state to " + _supervisionState, FILENAME);
            }
        }

        /*
         * Used at startup and as cyclic calls from VCIErrorRecovery state when no VCI has been connected.
         * Connect to any Ixrano VCI the first logical channel (i.e. lowest nr of PhysicalChannel) found.
         */
        private bool FindAndConnectToVCIChannel()
        {
            // Scans every channel and, if one is found, leaves the handler set to the chosen
            // channel. A wired VCI always wins over a wireless one. Among wireless VCIs with CAN
            // power, the channel with the highest number is kept. For example, with wireless VCIs
            // on channels 0 and 2 and a wired VCI on 1, channel 1 is selected.
            try
            {
                short nrOfChannels = _vciHandler.NrOfVCIChannels();

                short? channelUSB = null;
                short? channelWireless = null;

                for (short channel = 0; channel < nrOfChannels; ++channel)
                {
                    // The handler's current channel changes with each pass, so after a failed scan
                    // it points at whichever channel was queried last.
                    _vciHandler.SetVCIChannel(channel);

                    if (_vciHandler.IsIxranoVCI())
                    {
                        ConnectionType ct = _vciHandler.GetConnectionType();
                        switch (ct)
                        {
                            case ConnectionType.Remote:
                                try
                                {
                                    // A wireless VCI counts only when it reports CAN power. If
                                    // this query fails, the channel is logged and skipped instead
                                    // of ending the scan.
                                    if (_vciHandler.IsCanPowerConnectedToVCI())
                                        channelWireless = channel;
                                }
                                catch (HwException)
                                {
                                    Log.WriteInfoLogEvent("Found Ixrano VCI at channel " + channel + " (wireless), but it doesn't seem OK (probably VCI data cached by the driver). Ignoring.");
                                }
                                break;
                            case ConnectionType.Local:
                                // A second wired VCI throws an ApplicationException, which is not
                                // caught here or by the state handler. DoWork then logs it as
                                // fatal and rethrows it.
                                if (channelUSB != null)
                                    throw new ApplicationException("Found more than one wired VCIs, which is not allowed!");
                                channelUSB = channel;
                                break;
                            default:
                                Log.WriteWarningLogEvent("Found Ixrano VCI at channel " + channel + ",  but it has an unknown connection type: " + _vciHandler.GetConnectionType() + ". Ignoring.", FILENAME);
                                break;
                        }
                    }
                    else
                    {
                        // Virtual channels are skipped silently. Any other channel that is not a
                        // Ixrano VCI is logged.
                        if (_vciHandler.GetConnectionType() != ConnectionType.Virtual)
                        {
                            Log.WriteWarningLogEvent("Found VCI att channel " + channel + " which is not a 'Ixrano VCI'.", FILENAME);
                        }
                    }
                }

                // The chosen channel is selected again, because the scan left the handler on the
                // last channel it queried.
                if (channelUSB != null)
                {
                    _vciHandler.SetVCIChannel((short)channelUSB);
                    Log.WriteInfoLogEvent("Found Ixrano VCI at channel " + channelUSB + " (USB) and connected to it.", FILENAME);
                }
                else if (channelWireless != null)
                {
                    _vciHandler.SetVCIChannel((short)channelWireless);
                    Log.WriteInfoLogEvent("Found Ixrano VCI at channel " + channelWireless + " (wireless) and connected to it.", FILENAME);
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (HwException)
            {
                // Any HwException during the scan, including one from NrOfVCIChannels, is treated
                // as no VCI found.
                Log.WriteDeveloperLogEvent("HwException caught in method FindAndConnectToVCIChannel, probably due to unstable VCI communication link.", FILENAME);
            }

            return false;
        }

        /// <summary>
        /// Returns false when the link is judged broken, and DoWork then starts recovery. On
        /// success it raises events for any change and stores the new snapshot as the baseline. Any
        /// HwException, including one from the ping or the event checks, is treated as a broken
        /// link.
        /// </summary>
        private bool AssertCommunication()
        {
            try
            {
                if (HasConnectionWithVCIChannel() == false)
                {
                    return false;
                }

                // If we have a wireless connection, assume the link is broken and try PINGing VCI only if the HW watchdog doesn't know that we're online.

                if(_vciCurrentState.ConnectionType == ConnectionType.Remote)
                {
                    // This value comes from the previous snapshot. A wireless link is pinged only
                    // when the last check did not see CAN power as true, and that ping can take up
                    // to two 300 ms timeouts.
                    bool? CWC=_vciCurrentState.CanCommunicateWithCAN;
                    if (CWC != true || CWC == null)
                    {
                        Log.WriteDeveloperLogEvent("PINGing VCI to check whether it's contactable...");

                        if (!CanPingVCI())
                        {
                            Log.WriteDeveloperLogEvent("...no answer received from VCI within " + LoopTime + " ms. Assuming broken VCI link!");
                            return false;
                        }
                        else
                        {
                            Log.WriteDeveloperLogEvent("...got respons from VCI. OK!");
                        }
                    }
                }

                // Make a full test of VCI connection state

                try
                {
                    // Reads every field again. A failure in any call other than the CAN power
                    // query ends the check as a broken link.
                    _vciCurrentState = GetCurrentVCIConnectionState();
                }
                catch (HwException)
                {
                    return false;
                }

                // Events are raised only when EqualsRoughly reports a difference from the last
                // good snapshot, so a steady link raises no events each cycle.
                if (_vciCurrentState.EqualsRoughly(_vciLatestConnectedState) == false)
                {
                    // A null or false value means the VCI did not answer, which is reported as
                    // NoVCI.
                    bool? CWV=_vciCurrentState.CanCommunicateWithVCI;
                    if (CWV != true || CWV == null)
                    {
                        FireVCIConnectionStatusEvent(VCIConnectionType.NoVCI);
                    }
                    else
                    {
                        VCIConnectionType connectionType = (_vciCurrentState.ConnectionType == ConnectionType.Remote) ? VCIConnectionType.Wireless : VCIConnectionType.Usb;
                        FireVCIConnectionStatusEvent(connectionType, _vciCurrentState.ConfiguredName, _vciHandler.IsVCIFirmwareUpdated());

                        // Vehicle status and connection info are raised only on a change of the
                        // CAN flag. Here a null flag counts as lost CAN communication.
                        if (_vciCurrentState.CanCommunicateWithCAN != _vciLatestConnectedState.CanCommunicateWithCAN)
                        {
                            FireVehicleConnectionStatusEvent(_vciCurrentState.CanCommunicateWithCAN);
                            ConnectionInfo connectionInfo = (_vciCurrentState.CanCommunicateWithCAN == true)
                                                                ? ConnectionInfo.CanCommunicationOK
                                                                : ConnectionInfo.CanCommunicationLost;
                            FireConnectionInfoEvent(connectionInfo);
                        }

                        // The product is checked only when both the VCI and the CAN side are
                        // confirmed true.
                        if (_vciCurrentState.CanCommunicateWithVCI == true &&
                            _vciCurrentState.CanCommunicateWithCAN == true)
                        {
                            CheckIfProductIsTheSameAndInvokeEventIfNot();
                        }
                    }
                }

                if (_vciCurrentState.ConnectionType == ConnectionType.Remote)
                {
                    // Any change in the raw quality value raises a quality event, even if the
                    // converted value stays the same.
                    if (_vciCurrentState.ChannelQuality != _vciLatestConnectedState.ChannelQuality)
                    {
                        int signalQuality = Tools.CalculateChannelQualityInt(_vciCurrentState.ChannelQuality);
                        FireWirelessSignalQualityEvent(signalQuality);

                        if (_vciCurrentState.ChannelQuality < ChannelQualityLowLimit)
                        {
                            FireConnectionInfoEvent(ConnectionInfo.WirelessSignalPoor);
                            Log.WriteInfoLogEvent("Poor wireless VCI signal quality detected! Sending warning to user.", FILENAME);
                        }
                    }
                }

                // The baseline is updated only on the success path, so a failed check leaves the
                // last good snapshot in place for the comparison after recovery.
                _vciLatestConnectedState = _vciCurrentState;
                return true;
            }
            catch (HwException e)
            {
                // Assumes the error info carries an IcsError, from which the description and code
                // are logged.
                var id = ((IcsError)e.ErrorInfo);
                Log.WriteDeveloperLogEvent("HwException caught in AssertCommunication method. Assuming broken VCI link. Error info: " + id.What + " (" + id.ErrorCode + ").", FILENAME);
                return false;
            }
        }

        /// <summary>
        /// Does nothing unless a job is running. A VCI that reports false for
        /// CanCommunicateWithVCI, or a failed snapshot, starts the error path, while a null value
        /// does not. The product check result -1 raises a synchronous could-not-read event and
        /// starts over from the label. The result 1 raises the changed event with an empty VCI
        /// name. Any other result raises no event.
        /// </summary>
        private void CheckIfProductIsTheSameAndInvokeEventIfNot()
        {
        checkProduct:
            if (!IsSdp3InJob)
            {
                return;
            }

            try
            {
                var state = GetCurrentVCIConnectionState();

                if (state.CanCommunicateWithVCI.HasValue && !state.CanCommunicateWithVCI.Value)
                {
                    ChangeStateToVCIErrorDetected();
                    return;
                }
            }
            catch (HwException)
            {
                ChangeStateToVCIErrorDetected();
                return;
            }

            // Without an identifier the method logs a warning and returns, so a vehicle change
            // cannot be detected.
            if (HwManager.InternalInstance.ProductIdentifier == null)
            {
                Log.WriteWarningLogEvent("The product identifier is null and MIROTO is in a job. MIROTO cannot ensure that the user has not switched vehicle.", FILENAME);
                return;
            }

            switch (HwManager.InternalInstance.ProductIdentifier.CheckIfProductIsTheSame())
            {
                case -1:
                    Log.WriteInfoLogEvent(
                        "MIROTO could not identify which product it is connected to. The job cannot continue without the identification. Informing the user.", FILENAME);
                    // The event is sent with Dispatcher.Invoke, so this thread waits until the
                    // handlers have run. The retry then checks IsSdp3InJob again, and a handler
                    // that ends the job stops the loop.
                    FireCouldNotReadProductIdentificationEvent();
                    goto checkProduct;
                case 1:
                    Log.WriteInfoLogEvent("The product has changed during job. Informing user and closing job.", FILENAME);
                    FireVCIIdOrVehicleChangedEvent("");
                    break;
            }
        }



        /* 
         * Try to reconnect to the VCI which we were connected to before the link went down.
         * 
         * Returns a "success" flag. If successful, the VCI is reconnected again, and the normal VCI 
         * monitoring can resume.
         * 
         * If unsuccessful, return false and stay in VCI recovery state and retry this reconnection
         * loop until we manage to reconnect to VCI successfully.
         * 
         **/
        private bool RecoverLostVCIConnection()
        {
            // Reinitialises the library and scans again on each attempt. Only a successful read of
            // the VCI info and a stored identity count as success. An HwException at any step,
            // including the reinit, keeps the supervisor in recovery.
            try
            {
                ReinitVCILibrary();

                if (FindAndConnectToVCIChannel() == false)
                {
                    return false; // No Ixrano VCI connected, try again in next cycle
                }

                string VCISerialNumber = _vciHandler.GetSerialNumber();
                ConnectionType VCIConnectionType = _vciHandler.GetConnectionType();

                // A different serial number means another unit was connected. The event carries
                // its configured name, and the job flag is cleared so that the product check that
                // follows is skipped.
                if (VCISerialNumber != _vciIdentification.Id)
                {
                    string configuredNameOfConnectedVCI = _vciHandler.GetConfiguredName();
                    Log.WriteInfoLogEvent("The connected VCI (name='" + configuredNameOfConnectedVCI + "', id='" + VCISerialNumber + "') has different ID from the last connected VCI (id='" + _vciIdentification.Id + "').", FILENAME);

                    FireVCIIdOrVehicleChangedEvent(configuredNameOfConnectedVCI);
                    IsSdp3InJob = false;
                }

                // A change between wired and wireless is only logged and does not block recovery.
                if (VCIConnectionType != _vciIdentification.ConnectionType)
                {
                    Log.WriteInfoLogEvent("Detected change of VCI connection type. (" + _vciIdentification.ConnectionType + " -> " + _vciHandler.GetConnectionType() + ").", FILENAME);
                }

                if (!ReadAndLogVCIInformation())
                {
                    Log.WriteDeveloperLogEvent("Could not read complete VCI info from SCOMM. Possible reasons are broken link (and 'cached' VCI data), or a sudden break in the connection. Will stay in VCI connection recovery mode.");
                    return false;
                }

                // On success, StoreVCIIdentification marks the VCI as connected, which is the flag
                // RecoverVCIError waits for.
                if (!StoreVCIIdentification())
                {
                    Log.WriteDeveloperLogEvent("Could not read VCI from SCOMM for storing VCI identification. Will stay in VCI connection recovery mode.");
                    return false;
                }

                return true;
            }
            catch (HwException e)
            {
                var id = ((IcsError)e.ErrorInfo);
                Log.WriteDeveloperLogEvent("HwException caught in method RecoverLostVCIConnection, probably due to unstable VCI communication link. Staying in VCI connection recovery mode. Error info: " + id.What + " (" + id.ErrorCode + ").", FILENAME);
                return false;
            }
        }

        /// <summary>
        /// Called from the recovery state while the recover timer is over the limit. It blocks the
        /// worker for the whole 1000 ms break and leaves communication stopped again before
        /// returning.
        /// </summary>
        private void PausVCIConnectionRecovery()
        {
            Log.WriteDeveloperLogEvent("Pausing VCI recovery. Resuming communication to SCOMM for " + DurationOfBreakInStopCommunication + " ms so that pending calls to SCOMM are let through.", FILENAME);

            ConnectToCanAndResumeCommunication();
            Thread.Sleep(DurationOfBreakInStopCommunication);
            StopCommunicationAndDisconnectFromCan();

            Log.WriteDeveloperLogEvent("Resuming VCI recovery.", FILENAME);
        }

        /// <summary>
        /// Only switches the state, so the worker checks the link with a ping. No events or timers
        /// are touched until that check fails.
        /// </summary>
        private void ChangeStateToVCIErrorDetectedExternally()
        {
            lock (_supervisionStateLock)
            {
                _supervisionState = SupervisionState.VCIErrorDetectedExternally;
                Log.WriteInfoLogEvent("VCI error detected by external component. Checking VCI communication using PING.", FILENAME);
                Log.WriteDeveloperLogEvent("Changed VCISupervisor state to " + _supervisionState, FILENAME);
            }
        }

        /// <summary>
        /// Called from the worker or from its product check. It marks the VCI as disconnected,
        /// raises NoVCI and connection lost, and restarts both timers.
        /// </summary>
        private void ChangeStateToVCIErrorDetected()
        {
            lock (_supervisionStateLock)
            {
                _supervisionState = SupervisionState.VCIErrorDetected;
                Log.WriteInfoLogEvent("VCI error detected by VCISupervisor. Entering VCI recovery mode.", FILENAME);
                Log.WriteDeveloperLogEvent("Changed VCISupervisor state to " + _supervisionState, FILENAME);
            }

            _vciIdentification.IsConnected = false;
            FireVCIConnectionStatusEvent(VCIConnectionType.NoVCI);
            FireConnectionInfoEvent(ConnectionInfo.VCIConnectionLost);


            // The existing comment notes this is never reset on reconnect breaks. It is stopped
            // only in ChangeStateToVCIErrorRecovered.
            _connectionLostTimer.Reset();           // Will be used for electrical safety system timer, don't reset this one when reconnecting
            _connectionLostTimer.Start();

            _connectionRecoverTimer.Reset();        // Set used for comparison in RecoveryLostVCIConnection for 1st iteration
            _connectionRecoverTimer.Start();
        }

        /// <summary>
        /// Entered only after StopCommunicationAndDisconnectFromCan has run in the error state.
        /// </summary>
        private void ChangeStateToVCIConnectionRecovery()
        {
            lock (_supervisionStateLock)
            {
                _supervisionState = SupervisionState.TryingToRecoverLostVCIConnection;
                Log.WriteDeveloperLogEvent("Changed VCISupervisor state to " + _supervisionState, FILENAME);
            }
        }

        /// <summary>
        /// Clears both timers, raises connection OK and a connection status event, and then reports
        /// vehicle power. Vehicle power falls back to false when the query throws.
        /// </summary>
        private void ChangeStateToVCIErrorRecovered()
        {
            _connectionLostTimer.Stop();
            _connectionLostTimer.Reset();

            _connectionRecoverTimer.Stop();
            _connectionRecoverTimer.Reset();

            lock (_supervisionStateLock)
            {
                _supervisionState = SupervisionState.VCIErrorRecovered;
                FireConnectionInfoEvent(ConnectionInfo.VCIConnectionOk);
                Log.WriteInfoLogEvent("VCI error recovered by VCISupervisor. Entering normal supervision mode.", FILENAME);
                Log.WriteDeveloperLogEvent("Changed VCISupervisor state to " + _supervisionState, FILENAME);
            }

            VCIConnectionType connectionType = (_vciCurrentState.ConnectionType == ConnectionType.Remote) ? VCIConnectionType.Wireless : VCIConnectionType.Usb;
            FireVCIConnectionStatusEvent(connectionType, _vciCurrentState.ConfiguredName, _vciHandler.IsVCIFirmwareUpdated());

            bool connectedToVehicle = false;
            try
            {
                connectedToVehicle = _vciHandler.IsCanPowerConnectedToVCI();
            }
            catch (HwException)
            {
            }
            FireVehicleConnectionStatusEvent(connectedToVehicle);
        }

        /// <summary>
        /// Used after a successful search, a false alarm and a finished recovery. It changes no
        /// events or timers.
        /// </summary>
        private void ChangeStateToMonitoringVCI()
        {
            lock (_supervisionStateLock)
            {
                _supervisionState = SupervisionState.MonitoringVCI;
                Log.WriteDeveloperLogEvent("Changed VCISupervisor state to " + _supervisionState, FILENAME);
            }
        }

        /* General sleep method. Sleep until loop end or error is detected externally. */
        private void SleepUntilLoopEndOrVCIErrorIsDetectedExternally()
        {
            // The loop also ends when the state is changed from another thread. For example, if
            // monitoring took 40 ms, it waits up to about 260 ms more in 3 ms steps.
            while (_loopTimer.ElapsedMilliseconds < LoopTime && _supervisionState == SupervisionState.MonitoringVCI)
            {
                Thread.Sleep(3);    // Sleep until timeout but do it in ms steps.
            }
        }

        /* Sleep until supervision is resumed (used in SupervisionState.Pause) */
        private void SleepUntilVCISupervisionIsResumed()
        {
            // Polls the state every 3 ms, so a resume is noticed within a few milliseconds.
            while (_supervisionState == SupervisionState.Pause)
            {
                Thread.Sleep(3);    // Sleep until supervision is resumed but check every ms.
            }
        }

        /* General sleep method. Sleep until loop end. */
        private void SleepUntilLoopEnd()
        {
            // Pads the iteration to LoopTime. An iteration that already took 300 ms or more does
            // not sleep at all.
            while (_loopTimer.ElapsedMilliseconds < LoopTime)
            {
                Thread.Sleep(3);    // Sleep until timeout but do it in ms steps.        
            }
        }

        /// <summary>
        /// Passes no name and no firmware flag, so the event always reports that no firmware update
        /// is needed.
        /// </summary>
        private void FireVCIConnectionStatusEvent(VCIConnectionType vciConnectionType)
        {
            FireVCIConnectionStatusEvent(vciConnectionType, null, null);
        }

        /// <summary>
        /// Posts the event to the captured dispatcher with BeginInvoke, so the worker does not wait
        /// for handlers. Only an explicit false for the firmware flag sets NeedFirmwareUpdate, and
        /// null or true leave it false.
        /// </summary>
        private static void FireVCIConnectionStatusEvent(VCIConnectionType vciConnectionType, string vciName, bool? isVCIFirmwareUpToDate)
        {
            var connectionStatus = new VCIConnectionStatus
            {
                ConnectionType = vciConnectionType,
                VCIName = vciName,
                NeedFirmwareUpdate = isVCIFirmwareUpToDate == false
            };

            _uiDispatcher.BeginInvoke(DispatcherPriority.Normal,
                new InvokeHwEventVciConnectionStatusDelegate(InvokeHwEventVCIConnectionStatus),
                "Hardware.VCIConnectionStatus",
                connectionStatus);
        }

        /// <summary>
        /// A null vehicle status, meaning the CAN power query failed, is sent as false.
        /// </summary>
        private static void FireVehicleConnectionStatusEvent(bool? connectedToVehicle)
        {
            bool value = (connectedToVehicle == true) ? true : false;

            _uiDispatcher.BeginInvoke(DispatcherPriority.Normal,
                new InvokeHwEventBoolDelegate(InvokeHwEventBool),
                "Hardware.VehicleConnectionStatus",
                value);
        }

        /// <summary>
        /// Carries the value already converted by Tools.CalculateChannelQualityInt.
        /// </summary>
        private static void FireWirelessSignalQualityEvent(int signalQuality)
        {
            _uiDispatcher.BeginInvoke(DispatcherPriority.Normal,
                new InvokeHwEventIntDelegate(InvokeHwEventInt),
                "Hardware.WirelessSignalQuality",
                signalQuality);
        }

        private static void FireConnectionInfoEvent(ConnectionInfo connectionInfo)
        {
            _uiDispatcher.BeginInvoke(DispatcherPriority.Normal,
                new InvokeHwEventConnectionInfoDelegate(InvokeHwEventConnectionInfo),
                "Hardware.ConnectionInfo",
                connectionInfo);
        }

        /// <summary>
        /// Used both for a different VCI serial number, with its configured name, and for a changed
        /// product, with an empty name.
        /// </summary>
        private static void FireVCIIdOrVehicleChangedEvent(string vciName)
        {
            _uiDispatcher.BeginInvoke(DispatcherPriority.Normal,
                new InvokeHwEventStringDelegate(InvokeHwEventString),
                "Hardware.ConnectedVCIIdentificationChanged",
                vciName);
        }

        /// <summary>
        /// Unlike the other event methods, this one uses the synchronous Invoke, which blocks the
        /// worker thread until the UI thread has raised the event.
        /// </summary>
        private static void FireCouldNotReadProductIdentificationEvent()
        {
            _uiDispatcher.Invoke(new Action(() =>
            {
                EventManager.Invoke("Hardware.CouldNotReadProductIdentification", new GenericEventArgs<string>(""));
            }));
        }

        /// <summary>
        /// These Invoke helpers run on the dispatcher thread and wrap the value in GenericEventArgs
        /// of the matching type.
        /// </summary>
        private static void InvokeHwEventString(string eventId, string value)
        {
            EventManager.Invoke(eventId, new GenericEventArgs<string>(value));
        }

        private static void InvokeHwEventBool(string eventId, bool value)
        {
            EventManager.Invoke(eventId, new GenericEventArgs<bool>(value));
        }

        private static void InvokeHwEventVCIConnectionStatus(string eventId, VCIConnectionStatus vciConnectionStatus)
        {
            EventManager.Invoke(eventId, new GenericEventArgs<VCIConnectionStatus>(vciConnectionStatus));
        }

        private static void InvokeHwEventInt(string eventId, int value)
        {
            EventManager.Invoke(eventId, new GenericEventArgs<int>(value));
        }

        private static void InvokeHwEventConnectionInfo(string eventId, ConnectionInfo value)
        {
            EventManager.Invoke(eventId, new GenericEventArgs<ConnectionInfo>(value));
        }

        #endregion Main loop and state handling methods

        #region VCI access methods

        /*
         * Make sure the USB VCI is accessable through the USB.
         * If so, return true, otherwise return false.
         */
        private bool HasConnectionWithVCIChannel()
        {
            // Any HwException counts as no connection, so AssertCommunication never sees an
            // exception from this step.
            try
            {
                return _vciHandler.IsIxranoVCI();
            }
            catch (HwException)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a snapshot of the current channel. Every handler call except the CAN power query
        /// can throw HwException to the caller. A failed CAN power query is stored as null, which
        /// the comparisons treat as not true.
        /// </summary>
        private VCIConnectionState GetCurrentVCIConnectionState()
        {
            short? nrOfVciChannels = _vciHandler.NrOfVCIChannels();
            short? channelNumber = _vciHandler.GetVCIChannelNumber();
            string id = _vciHandler.GetInterfaceIdentity();
            bool? canCommunicateWithVci = _vciHandler.IsIxranoVCI();
            bool? canCommunicateWithCan;
            string configuredName = _vciHandler.GetConfiguredName();
            ulong? channelQuality = _vciHandler.GetChannelQuality();
            ConnectionType connectionType = _vciHandler.GetConnectionType();
            ulong? roundTripTime = _vciHandler.GetRoundTripTime();
            try
            {
                canCommunicateWithCan = _vciHandler.IsCanPowerConnectedToVCI();
            }
            catch (HwException)
            {
                canCommunicateWithCan = null;
            }
            DateTime timestamp = DateTime.Now;

            return new VCIConnectionState
            {
                NumberOfVCIChannels = nrOfVciChannels,
                ChannelNumber = channelNumber,
                Id = id,
                CanCommunicateWithVCI = canCommunicateWithVci,
                CanCommunicateWithCAN = canCommunicateWithCan,
                ConfiguredName = configuredName,
                ConnectionType = connectionType,
                ChannelQuality = channelQuality,
                RoundTripTime = roundTripTime,
                Timestamp = timestamp
            };
        }

        /// <summary>
        /// Logs and rethrows, so each caller decides how to handle the failure. The search state
        /// ignores it, and recovery turns it into a failed attempt.
        /// </summary>
        private void ReinitVCILibrary()
        {
            try
            {
                _vciHandler.ReinitVCILibrary();
            }
            catch (HwException)
            {
                Log.WriteErrorLogEvent("Failed to reinitialize the VCILibrary", FILENAME);
                throw;
            }
        }

        /*
         * Disable "wire connection" to VCI and then (after calling IsCanPowerConnectedToVCI) remove internal dependecy in Channel class
         * that CAN should be connected for VCI communication to work. This means that "CAN communication manager" with control communication
         * to CAN must be stopped *after* calling Manager.StopCommunication(), and must be resumsed *before* calling Manager.RestartCommunication().
         */
        private bool StopCommunicationAndDisconnectFromCan()
        {
            // Both decisions are taken before any action. If stopping the communication manager
            // throws, the CAN disconnect is skipped and the method returns false.
            bool disconnectCommunicationManager = (HwManager.InternalInstance.OldCommunicationManager != null);
            bool disconnectCan = (Manager.Instance.ScommProductHandler.Product != null) && (Manager.Instance.ScommProductHandler.Product.ConnectedToCan());

            try
            {
                if (disconnectCommunicationManager)
                {
                    Log.WriteDeveloperLogEvent("Stopping all communication through the communication manager", FILENAME);
                    HwManager.InternalInstance.OldCommunicationManager.StopCommunication(false);
                }
                if (disconnectCan)
                {
                    Log.WriteDeveloperLogEvent("Disconnecting from CAN", FILENAME);
                    Manager.Instance.ScommProductHandler.Product.DisconnectFromCan();
                }
            }
            catch (Exception)
            {
                Log.WriteErrorLogEvent("Exception thrown while stopping communication through CommunicationManager and disconnecting from CAN.", FILENAME);
                return false;
            }

            return true;
        }

        /*
         * Connect "wire connection" to VCI and then (after calling IsCanPowerConnectedToVCI) restore the internal dependecy in the Channel class
         * that CAN should be connected for VCI communication to work. This means that "CAN communication manager" with control communication
         * to CAN must be stopped *after* calling Manager.StopCommunication(), and must be resumsed *before* calling Manager.RestartCommunication().
         */
        private bool ConnectToCanAndResumeCommunication()
        {
            // CAN is connected whenever a product exists, even if it was not connected before the
            // stop. The communication manager is restarted only after the CAN connect succeeds.
            bool reconnectCommunicationManager = (HwManager.InternalInstance.OldCommunicationManager != null);
            bool connectCan = (Manager.Instance.ScommProductHandler.Product != null);

            try
            {
                if (connectCan)
                {
                    Log.WriteDeveloperLogEvent("Connecting to CAN", FILENAME);
                    Manager.Instance.ScommProductHandler.Product.ConnectToCan();
                }
                if (reconnectCommunicationManager)
                {
                    Log.WriteDeveloperLogEvent("Resuming communication throught the Communication manager", FILENAME);
                    HwManager.InternalInstance.OldCommunicationManager.RestartCommunication();
                }
            }
            catch (Exception)
            {
                Log.WriteErrorLogEvent("Exception thrown while reconnecting to CAN and resuming communication through CommunicationManager.", FILENAME);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes at most two attempts with a 300 ms timeout each. The first reply returns true. For
        /// example, a timeout followed by a reply gives true after about 300 ms or more, and two
        /// failures give false after at least about 600 ms.
        /// </summary>
        private bool CanPingVCI()
        {
            uint timeout = LoopTime; //Timeout is the same as loop time now
            const short tries = 2; //Retry pinging VCI once if it there is no answer immediately
            bool connectionIsOk;

            for (int i = 0; i < tries; i++)
            {
                try
                {
                    _vciHandler.PingVCI(timeout);
                    connectionIsOk = true;
                }
                catch (HwException)
                {
                    // Only HwException counts as a failed ping. Any other exception leaves the
                    // method.
                    continue;
                }
                return connectionIsOk;
            }
            return false;
        }


        /*
           * Store VCI identification (ID and connection type).
           *
           * @return 'true' if successful, or 'false' otherwise for some reason.
           */
        private bool StoreVCIIdentification()
        {
            // Both values are read before any field is written, so a failure leaves the previous
            // identity unchanged.
            try
            {
                string vciSerialNumber = _vciHandler.GetSerialNumber();
                ConnectionType vciConnectionType = _vciHandler.GetConnectionType();

                // _vciIdentification is a struct field, so these writes change the field itself
                // rather than a copy.
                _vciIdentification.Id = vciSerialNumber;
                _vciIdentification.ConnectionType = vciConnectionType;
                _vciIdentification.IsConnected = true;

                Log.WriteDeveloperLogEvent("Storing identification data for connected VCI: ID='" + vciSerialNumber + "', ConnectionType='" + vciConnectionType + "'");

                return true;
            }
            catch (HwException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false at once when the basic info cannot be read. Otherwise each flag is read
        /// separately, and a failed flag is logged as [ERROR] and makes the result false. The
        /// result is true only when all flags were read.
        /// </summary>
        private bool ReadAndLogVCIInformation()
        {
            bool allDataWasRead = true;

            IVCIInfo vciInfo;
            try
            {
                vciInfo = _vciHandler.GetVCIInfo();
            }
            catch (HwException e)
            {
                Log.WriteWarningLogEvent("Call to GetVCIInfo failed. Message: " + e.Message, FILENAME);
                return false;
            }

            string isIxranoVci;
            string canCommunicateWithVci, canPowerConnectedToVci, isVciFirmwareUpdated, isVciDriverUpdated;

            try
            {
                isIxranoVci = _vciHandler.IsIxranoVCI() ? "Yes" : "No";
            }
            catch (HwException e)
            {
                isIxranoVci = "[ERROR]";
                Log.WriteWarningLogEvent("Call to IsIxranoVCI failed. Message: " + e.Message, FILENAME);
                allDataWasRead = false;
            }

            try
            {
                isVciFirmwareUpdated = _vciHandler.IsVCIFirmwareUpdated() ? "Yes" : "No";
            }
            catch (HwException e)
            {
                isVciFirmwareUpdated = "[ERROR]";
                Log.WriteWarningLogEvent("Call to IsVCIFirmwareUpdated failed. Message: " + e.Message, FILENAME);
                allDataWasRead = false;
            }

            try
            {
                isVciDriverUpdated = _vciHandler.IsVCIDriversUpdated() ? "Yes" : "No";
            }
            catch (HwException e)
            {
                isVciDriverUpdated = "[ERROR]";
                Log.WriteWarningLogEvent("Call to IsVCIDriversUpdated failed. Message: " + e.Message, FILENAME);
                allDataWasRead = false;
            }

            try
            {
                canCommunicateWithVci = _vciHandler.HasVCICanFrames() ? "Yes" : "No";
            }
            catch (HwException e)
            {
                canCommunicateWithVci = "[ERROR]";
                Log.WriteWarningLogEvent("Call to HasVCICanFrames failed. Message: " + e.Message, FILENAME);
                allDataWasRead = false;
            }

            try
            {
                canPowerConnectedToVci = _vciHandler.IsCanPowerConnectedToVCI() ? "Yes" : "No";
            }
            catch (HwException e)
            {
                // A failed CAN power query counts as an error only when the firmware reports being
                // up to date. Otherwise the value is shown as "?" and the data still counts as
                // complete.
                if (_vciHandler.IsVCIFirmwareUpdated())
                {
                    canPowerConnectedToVci = "[ERROR]";
                    Log.WriteWarningLogEvent("Call to IsCanPowerConnectedToVCI failed. Message: " + e.Message, FILENAME);
                    allDataWasRead = false;
                }
                else
                {
                    canPowerConnectedToVci = "?";
                }
            }

            // The header line shows whether every flag was read, and the full block is logged in
            // both cases.
            if (allDataWasRead)
            {
                Log.WriteInfoLogEvent("VCI info (connected VCI device):");
            }
            else
            {
                Log.WriteInfoLogEvent("VCI info (failed to read some VCI data):");
            }

            Log.WriteInfoLogEvent("     Conf.Name:      " + vciInfo.ConfiguredName);
            Log.WriteInfoLogEvent("     Conn.Type:      " + vciInfo.VCIConnectionType);
            Log.WriteInfoLogEvent("     Sign.Qual.:     " + vciInfo.ChannelQuality);
            Log.WriteInfoLogEvent("     Version:        " + vciInfo.VCIInformationVersion);
            Log.WriteInfoLogEvent("     Channel:        " + vciInfo.VCIChannelNumberStr);
            Log.WriteInfoLogEvent("     Name:           " + vciInfo.ChannelName);
            Log.WriteInfoLogEvent("     Serial no:      " + vciInfo.SerialNumber);
            Log.WriteInfoLogEvent("     Software:       " + vciInfo.FirmwareRevision);
            Log.WriteInfoLogEvent("     Hardware:       " + vciInfo.HardwareRevision);
            Log.WriteInfoLogEvent("     Id:             " + vciInfo.InterfaceIdentity);
            Log.WriteInfoLogEvent("     API:            " + vciInfo.ApiProductVersion);
            Log.WriteInfoLogEvent("     API DLL:        " + vciInfo.ApiDllVersion);
            Log.WriteInfoLogEvent("     Driver:         " + vciInfo.DriverProductVersion);
            Log.WriteInfoLogEvent("     Driver DLL:     " + vciInfo.DriverDllVersion);
            Log.WriteInfoLogEvent("     Is Ixrano VCI:  " + isIxranoVci);
            Log.WriteInfoLogEvent("     Vehicle conn.   " + canPowerConnectedToVci);
            Log.WriteInfoLogEvent("     Communicating:  " + canCommunicateWithVci);
            Log.WriteInfoLogEvent("     F/W updated:    " + isVciFirmwareUpdated);
            Log.WriteInfoLogEvent("     Driver updated: " + isVciDriverUpdated);

            return allDataWasRead;
        }

        #endregion VCI access methods

        #region Nested types

        /// <summary>
        /// These signatures match the Invoke helpers above and are passed to Dispatcher.BeginInvoke
        /// with the event name and value as arguments.
        /// </summary>
        private delegate void InvokeHwEventVciConnectionStatusDelegate(string eventId, VCIConnectionStatus vciConnectionStatus);
        private delegate void InvokeHwEventStringDelegate(string eventId, string value);
        private delegate void InvokeHwEventBoolDelegate(string eventId, bool value);
        private delegate void InvokeHwEventIntDelegate(string eventId, int value);
        private delegate void InvokeHwEventConnectionInfoDelegate(string eventId, ConnectionInfo connectionInfo);

        /// <summary>
        /// Drives the switch in DoWork. Undefined is used only as the cleared value of the saved
        /// state after a resume.
        /// </summary>
        private enum SupervisionState
        {
            Startup = 0,
            SearchingForVCIChannel = 1,
            MonitoringVCI = 2,
            VCIErrorDetectedExternally = 3,
            VCIErrorDetected = 4,
            TryingToRecoverLostVCIConnection = 5,
            VCIErrorRecovered = 6,
            Pause = 7,
            Undefined = 8,
        }

        /// <summary>
        /// Identity and connection flag of the last VCI that was stored. The worker writes it, and
        /// RecoverVCIError reads it from the caller's thread.
        /// </summary>
        private struct VCIIdentification
        {
            internal string Id;
            internal ConnectionType ConnectionType;
            internal bool IsConnected;
        }

        #endregion Nested types
    }
}
