using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.MVVMFramework.ViewModel;
using Ixrano.VCIConfigurator.Enterprise.Model;

namespace Ixrano.VCIConfigurator.Application.ViewModel
{
    /// <summary>
    /// Startup gate: waits for the MIROTO process to exit, takes the global MIROTO mutex, then looks
    /// for exactly one configurable VCI channel.
    /// </summary>
    public class InitialCheckViewModel
        : ViewModelBase
    {
        #region Public Types

        public enum InitialCheckResultEnum
        {
            Undefined,
            OK,
            Cancel,
            Error
        }

        public enum FindConfigurableVCIResultState
        {
            FoundOne,
            FoundNone,
            FoundMoreThanOne
        }

        public enum SDP3ApplicationExitState
        {
            Undefined,
            WaitingForExit,
            WaitTimeout,
            MutexConflict,
            Exited
        }

        #endregion

        #region Public Fields

        /// <summary>
        /// In seconds; multiplied by 1000 for Process.WaitForExit, so the wait is 10000 ms.
        /// </summary>
        public const int SDP3ProcessExitTimeout = 10;

        #endregion

        #region Private Fields

        private int? _sdp3ProcessId;
        private bool _sdp3IsNotRunning;
        /// <summary>
        /// Static, so all instances share one handle. It is created owned by the calling thread
        /// only when this call creates the named mutex.
        /// </summary>
        private static volatile Mutex _sdp3SyncMutex;
        /// <summary>
        /// Set through the out parameter of the Mutex constructor. Once true, later checks skip
        /// creating the mutex again.
        /// </summary>
        private bool _mutexInstantiated;

        private bool _isLoading;
        private bool? _success;

        private FindConfigurableVCIResultState _findConfigurableVCIResult;

        private SDP3ApplicationExitState _sdp3ApplicationExit;

        private RelayCommand _continueCommand;

        public delegate void VCIChannelFoundDelegate(short channelNumber);

        public event VCIChannelFoundDelegate VCIChannelFound;

        #endregion

        #region Public Properties

        public FindConfigurableVCIResultState FindConfigurableVCIResult
        {
            get { return _findConfigurableVCIResult; }
            set
            {
                _findConfigurableVCIResult = value;
                OnPropertyChanged(() => FindConfigurableVCIResult);
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            private set
            {
                _isLoading = value;
                OnPropertyChanged(() => IsLoading);
            }
        }

        public SDP3ApplicationExitState SDP3ApplicationExit
        {
            get { return _sdp3ApplicationExit; }
            set
            {
                _sdp3ApplicationExit = value;
                OnPropertyChanged(() => SDP3ApplicationExit);
            }
        }

        public short? VCIChannel { get; private set; }

        public InitialCheckResultEnum Result { get; private set; }

        public bool? Success
        {
            get { return _success; }
            set
            {
                _success = value;
                OnPropertyChanged("Success");
            }
        }

        #endregion

        #region Constructors

        public InitialCheckViewModel()
        {
            IsLoading = true;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true only when no MIROTO wait is pending, the mutex is held and exactly one
        /// channel was found. With a process id it returns false at once, and the background wait
        /// later continues through HandleCommitCommand.
        /// </summary>
        public bool Init(int? sdp3ProcessId = null)
        {
            _sdp3ProcessId = sdp3ProcessId;

            if (CanDetectSDP3SyncProblems())
                return false;

            if (ScanForVCI())
                return true;

            return false;
        }

        #endregion

        #region Command implementation

        public ICommand CommitCommand
        {
            get
            {
                return _continueCommand ?? (_continueCommand = new RelayCommand(param => HandleCommitCommand(), param => true));
            }
        }

        /// <summary>
        /// Retry entry for the UI, also invoked by the exit-check thread. Success is set only when
        /// exactly one channel is found.
        /// </summary>
        public void HandleCommitCommand()
        {
            if (CanDetectSDP3SyncProblems())
                return;

            if (ScanForVCI())
                Success = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// True if MIROTO has to be waited for, or if a mutex could not be created => means MIROTO is running or
        /// is configuring a VCI device right now. Otherwise, false is returned.
        /// </summary>
        /// <returns>True if MIROTO has to be waited for or a mutex could not be created, otherwise false.</returns>
        private bool CanDetectSDP3SyncProblems()
        {
            // After MIROTO is known to be gone, later calls go straight to the mutex check.
            // Otherwise a known process id starts the background wait, and the caller must stop.
            if (_sdp3IsNotRunning == false)
            {
                if (_sdp3ProcessId != null)
                {
                    StartSDP3ExitCheck();
                    SDP3ApplicationExit = SDP3ApplicationExitState.WaitingForExit;
                    IsLoading = true;
                    return true;
                }
                // No process id means MIROTO is treated as not running.
                _sdp3IsNotRunning = true;
            }

            // Skipped once owned. Constructing the named mutex again, even in this process, would
            // report it as not created and cause a false conflict on retry.
            if (!_mutexInstantiated)
            {
                if (TryCreateSDP3SyncMutex() == false)
                {
                    SDP3ApplicationExit = SDP3ApplicationExitState.MutexConflict;
                    IsLoading = false;
                    return true;
                }
            }

            return false;
        }

        private bool TryCreateSDP3SyncMutex()
        {
            var mutex = new Mutex(true, "GlobalSDP3ToolSDP3ConfiguratorMutex", out _mutexInstantiated);
            if (_mutexInstantiated)
                _sdp3SyncMutex = mutex;
            else
                mutex.Dispose();
            return _mutexInstantiated;
        }

        /// <summary>
        /// Starts a new thread waiting for the MIROTO process with the given id
        /// to exit. Afterwards the thread tries to create the global MIROTO mutex
        /// and, on success, continues the startup on the UI thread.
        /// </summary>
        private void StartSDP3ExitCheck()
        {
            Thread exitCheckThread = new Thread(() =>
            {
                // The field is read from this worker thread, so it is checked again here.
                if (!_sdp3ProcessId.HasValue)
                    return;

                Process sdp3Process;
                try
                {
                    // Throws ArgumentException when no process has this id; that case is treated
                    // as already exited.
                    sdp3Process = Process.GetProcessById(_sdp3ProcessId.Value);
                }
                catch (ArgumentException)
                {
                    Log.WriteInfoLogEvent("No (MIROTO) process found with id=" + _sdp3ProcessId + ", assuming it has stopped.");
                    sdp3Process = null;
                }

                if (sdp3Process != null)
                {
                    Log.WriteInfoLogEvent("Waiting (max " + SDP3ProcessExitTimeout + " seconds) for MIROTO to exit...");
                    if (!sdp3Process.WaitForExit(SDP3ProcessExitTimeout * 1000))
                    {
                        Log.WriteInfoLogEvent("The MIROTO process did not exit within " + SDP3ProcessExitTimeout +
                                              " seconds.");
                        SDP3ApplicationExit = SDP3ApplicationExitState.WaitTimeout;
                        IsLoading = false;
                        return;
                    }
                }

                // The mutex is only tried after MIROTO has exited or was not found, so a running
                // MIROTO never races this tool for it.
                if (TryCreateSDP3SyncMutex() == false)
                {
                    Log.WriteInfoLogEvent("The MIROTO process has exited, but the global MIROTO 'mutex' is still locking. Maybe SDP3Configurator is running?");
                    SDP3ApplicationExit = SDP3ApplicationExitState.MutexConflict;
                    IsLoading = false;
                    return;
                }

                Log.WriteInfoLogEvent("The MIROTO process has exited. Will now continue the application startup.");
                // Set before the UI-thread call below so that CanDetectSDP3SyncProblems does not
                // start a second wait.
                _sdp3IsNotRunning = true;
                SDP3ApplicationExit = SDP3ApplicationExitState.Exited;
                IsLoading = true;
                // Runs synchronously on the UI thread. The mutex is already owned, so that call
                // goes straight to the channel scan.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(HandleCommitCommand), null);
            });

            exitCheckThread.SetApartmentState(ApartmentState.STA);
            exitCheckThread.Start();
        }

        private bool ScanForVCI()
        {
            var channels = VCICommunicationTools.GetConfigurableVCIChannels();
            var channelCount = channels.Count;

            switch (channelCount)
            {
                case 0:
                    FindConfigurableVCIResult = FindConfigurableVCIResultState.FoundNone;
                    IsLoading = false;
                    break;
                case 1:
                    FindConfigurableVCIResult = FindConfigurableVCIResultState.FoundOne;

                    // Count is 1 here; the key of the only entry becomes the channel number.
                    foreach (var channel in channels)
                    {
                        VCIChannel = channel.Key;
                        break;
                    }

                    // IsLoading is left as is on success; only the none and many cases clear it.
                    return true;
                default:
                    FindConfigurableVCIResult = FindConfigurableVCIResultState.FoundMoreThanOne;
                    IsLoading = false;
                    break;
            }
            return false;
        }

        #endregion
    }
}
