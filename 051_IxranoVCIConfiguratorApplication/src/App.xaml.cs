/*
 * Runs the configuration session: the constructor creates three view models, wires the save
 * handler and sets up language and logging, then OnStartup drives a loop of environment checks,
 * password check and the main settings window. Each step shows a modal GeneralWindow whose content
 * is one of the reused view models, and a step that is not confirmed ends the application. The
 * main window's dialog result is set from SaveSettings, which runs when the settings view model
 * raises OnContinueToSave. A true result restarts the loop and sets
 * _keepCurrentVCIConfigirationData, which is passed to the startup view model on later rounds.
 */
using System;
using System.Windows;
using Ixrano.Sdp.LogHandler;
using Ixrano.VCIConfigurator.Application.View;
using Ixrano.VCIConfigurator.Application.ViewModel;

namespace Ixrano.VCIConfigurator.Application
{
    /// <summary>
    /// Main application view.
    /// </summary>
    public partial class App
    {
        #region Private constants
        /// <summary>
        /// These three parts are joined with a timestamp folder in SetupEnvironment, so each run
        /// logs into its own folder below the root.
        /// </summary>
        private const string DefaultLogRootFolder = @".\Log\";
        private const string RelativeLogBaseFolder = @"VCIConfigurator\";
        private const string LogFileName = @"VCIConfigurator.log";
        #endregion
        #region Private fields
        /// <summary>
        /// Created once in the constructor and reused by every round of the configuration loop, so
        /// state held by these objects can carry over between rounds.
        /// </summary>
        private readonly InitialCheckViewModel _initialCheckViewModel;
        private readonly StartupViewModel _startupViewModel;
        private readonly SettingsMainViewModel _settingsMainViewModel;
        private Window _mainWindow;

        // Used to indicate when the sequence should restart (because user selected to configure other VCI) 
        private bool _keepCurrentVCIConfigirationData = false;
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor of the application.
        /// </summary>
        private App()
        {
            _initialCheckViewModel = new InitialCheckViewModel();
            _startupViewModel = new StartupViewModel();
            _settingsMainViewModel = new SettingsMainViewModel();
            // SaveSettings therefore runs while the main window is still open, and that window is
            // its Owner.
            _settingsMainViewModel.OnContinueToSave += SaveSettings;
            // Runs in the constructor, before OnStartup, so the UI culture and log path are set
            // before the first window or log entry.
            SetupEnvironment();
        }
        #endregion
        #region Protected methods
        /// <summary>
        /// Runs when the application starts. It creates the startup windows.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            try
            {
                // Retreive the MIROTO process Id
                int? sdp3ProcessId = Utils.GetSDP3ProcessId(e.Args);

                // Configuration loop, run until user doesn't select to configure a new VCI
                bool run = true;
                // Each pass clears the flag, and only a confirmed main window sets it again, so
                // any other outcome ends the loop.
                while (run == true)
                {
                    run = false;
                    Log.WriteDeveloperLogEvent("Perform initial checks (MIROTO not running, VCI connected)");
                    if (DoInitialChecks(sdp3ProcessId))
                    {
                        Log.WriteInfoLogEvent("Initial checks OK (MIROTO not running, one configurable VCI channel found)");
                    }
                    else
                    {
                        // The return still passes through the finally block, so Shutdown is called
                        // again there.
                        Shutdown();
                        return;
                    }

                    Log.WriteDeveloperLogEvent("Show startup window (password check + possibility to reset VCI)");
                    if (DoPasswordCheck())
                    {
                        Log.WriteInfoLogEvent("Configuration password check OK");
                    }
                    else
                    {
                        Shutdown();
                        return;
                    }

                    Log.WriteDeveloperLogEvent("Show main configuration window");
                    // True only when SaveSettings has set the main window's DialogResult to true
                    // after the connect-new-VCI dialog.
                    if (ConfigureVCIAndSaveSettings())
                    {
                        run = true;
                        Log.WriteDeveloperLogEvent("Restarting configuration sequence.");
                        _keepCurrentVCIConfigirationData = true;
                    }
                }
                Log.WriteDeveloperLogEvent("Main window closed, shutting down application.");
            }
            catch (Exception)
            {
                // Do not localize
                Log.WriteFatalLogEvent("Application exception caught.");

                ErrorWindow errorWindow = new ErrorWindow();
                errorWindow.ShowDialog();
            }
            finally
            {
                // Runs on every path, including the normal end of the loop and after the error
                // window closes.
                Shutdown();
            }
        }

        private void SetupEnvironment()
        {
            Sdp.ApplicationFramework.Properties appProps;
            try
            {
                // If the config cannot be read, the method returns here, leaving the default UI
                // culture and no log path set.
                appProps = Sdp.ApplicationFramework.PropertiesHandler.CurrentSdp3ApplicationConfig;
            }
            catch (Exception)
            {
                Log.WriteErrorLogEvent("Error opening SDP3Application config file. Will use default language and logging settings.");
                return;
            }
            
            // set language
            try
            {
                string sdp3language = appProps.Setting("SDP3Language");
                // An empty or unknown culture name throws, and the empty catch keeps the current
                // UI culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(sdp3language);
            }
            catch (Exception)
            {
            }

            // Setup logging
            string logRootFolder = DefaultLogRootFolder;
            try
            {
                if (!string.IsNullOrEmpty(appProps.Setting("LogFilePath")))
                {
                    logRootFolder = appProps.Setting("LogFilePath");
                }
            }
            catch (Exception)
            {
            }
            try
            {
                var timeString = DateTime.Now.ToString("yyyy-MM-dd-HHmmss");
                // With the default root this gives .\Log\VCIConfigurator\ followed by the
                // yyyy-MM-dd-HHmmss stamp, a backslash and VCIConfigurator.log; a configured
                // LogFilePath is joined without a separator, so it needs its own trailing
                // backslash.
                var completeLogPath = string.Format(@"{0}{1}{2}\{3}", logRootFolder, RelativeLogBaseFolder, timeString, LogFileName);
                Log.SetLogPath(completeLogPath);
                Log.RegisterLogEvents();
            }
            catch(Exception)
            {
                // No point in doing anything.
            }
        }

        private bool DoInitialChecks(int? pId)
        {
            bool? success = _initialCheckViewModel.Init(pId);
            // Null and false both count as failure; the same view model is then shown in a window,
            // and only a true dialog result lets startup continue.
            if (success == null || !((bool)success))
            {
                Log.WriteDeveloperLogEvent("Initial checks NOT OK (either MIROTO running or failed to find one configurable VCI channel");
                var errorWindow = new GeneralWindow { Content = _initialCheckViewModel, Title = Resources["WindowTitleInitialCheck"].ToString() };
                success = errorWindow.ShowDialog();
                if (success == null || !((bool)success))
                {
                    // user chose Cancel
                    ShutDown();
                    return false;
                }
            }

            return true;
        }

        private bool DoPasswordCheck()
        {
            var startupWindow = new GeneralWindow { Content = _startupViewModel, Title = Resources["WindowTitleStartup"].ToString() };
            // Init runs before ShowDialog, so the window opens on the state for this round,
            // keeping the current VCI data when the loop has restarted.
            _startupViewModel.Init(_keepCurrentVCIConfigirationData);
            bool? success = startupWindow.ShowDialog();
            return success != null && (bool)success;
        }

        private bool ConfigureVCIAndSaveSettings()
        {
            // Takes both the edited and the original configuration from the startup view model, so
            // the summary can compare them later.
            _settingsMainViewModel.Init(_startupViewModel.ConfigurationData, _startupViewModel.ConfigurationDataOriginal);
            string vciName = _settingsMainViewModel.VCIName;
            _mainWindow = new GeneralWindow { Content = _settingsMainViewModel, Title = Resources["WindowTitleMain"].ToString() + " - " + vciName };
            bool? success = _mainWindow.ShowDialog();
            return success != null && (bool)success;
        }

        private void ShutDown()
        {
            Log.WriteInfoLogEvent("Shutting down application.");
            Current.Shutdown();
        }
        #endregion

        private void SaveSettings(SummaryViewModel summaryViewModel)
        {
            var dialog = new GeneralWindow { Content = summaryViewModel, Title = Resources["WindowTitleSummary"].ToString(), Owner = _mainWindow };
            bool? success = dialog.ShowDialog();
            // A cancelled or closed summary returns here and leaves the main window open for more
            // edits.
            if (success == null || false == (bool)success)
            {
                // Save Settings Failed
                return;
            }

            var saveCompledDialog = new SaveCompletedDialog() { Owner = _mainWindow };
            success = saveCompledDialog.ShowDialog();
            // Only an explicit false closes the main window with a false result, which ends the
            // loop; a null result falls through to the connect-new-VCI dialog.
            if (success == false)
            {
                // Save completed dialog was cancelled
                _mainWindow.DialogResult = false;
                return;
            }

            var connectNewVCI = new ConnectNewVCIDialog() { Owner = _mainWindow };
            connectNewVCI.ShowDialog();

            // Setting DialogResult closes the modal main window, so ConfigureVCIAndSaveSettings
            // returns true and OnStartup restarts the sequence.
            _mainWindow.DialogResult = true;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            Log.WriteDeveloperLogEvent("Exiting...");
            base.OnExit(e);
        }

        private void UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Log.WriteFatalLogEvent("Unhandled exception - Exception handling needs improvement!  ");
            e.Handled = false;
        }
    }
}
