using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using ufw;
using Ixrano.Sdp.ApplicationFramework;
using System.Configuration;             //To open the configurationfile
using System.IO;
using Ixrano.Sdp.Application.User;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.UserFramework;


namespace Ixrano.Sdp.Application
{
    /// <summary>
    /// Reads skin, developer mode and log file settings from the application configuration.
    /// </summary>
    public class Starter
    {
        #region Types

        public enum ExecutionMode
        {
            /// <summary>Undefined Execution mode</summary>
            Undefined = 0,

            /// <summary>Normal execution mode</summary>
            Normal,

            /// <summary>Developer execution mode</summary>
            Development
        }

        /// <summary>
        /// Values are explicit so None stays 0, the enum's default value.
        /// </summary>
        public enum Skin
        {
            Undefined = -1,
            Normal = 1,
            None = 0
        }

        #endregion

        #region Data Members

        ApplicationFramework.Properties _appProp = null;

        string _errorMessage;

        string _logFilePath = string.Empty;

        /// <summary>Indicates that the topLevelServiceCall has been called</summary>
        bool _hasTopLevelServiceBeenCalled = false;

        /// <summary>Indicates that a DTC has been found </summary>
        bool _isDTCPresent;

        unsafe lh.ILogHandler* _lh;

        unsafe lh.LogHandlerFactory* _lhf;

        /// <summary>The model of the main window, created by Start</summary>
        ApplicationModelWrapper _applicationModelWrapper;

        /// <summary>The current execution mode</summary>
        int _mode = 0;

        /// <summary>List of the known business components</summary>
        string[] _knownBCs = new string[]
            {
                 "Application",
                 "Job",
                 "Product",
                 "UserFunction",
                 "Circuit",
                 "ECU",
                 "GuidedMethod",
                 "Measurement",
                 "Authorizer",
                 "BriraRen",
                 "SCOMM",
                 "Access",
                 "Print",
                 "Search",
                 "Locale",
                 "NavigationFramework",
                 "ConditionFramework",
                 "RequestBroker",
                 "CommunicationHandler",
                 "LogHandler"
            };

        #endregion

        #region Constructor

        public Starter()
        {            
            #region Get Properties

            // Settings are taken from the current application config once, at construction; later
            // properties read through this same object.
            _appProp = PropertiesHandler.CurrentSdp3ApplicationConfig;

            #endregion

            #region Configuring log file

            // Set the LogFilePath
            _logFilePath = _appProp.Setting("LogFilePath");

            #endregion
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts the log handler: the main log file named in LogHandler.config under "SDP3Tool" goes into
        /// the dated log folder (logfileExtension), or into LogFilePath when that is not set. Files for the
        /// other log targets named there are placed beside it.
        /// </summary>
        public void InitializeLogging()
        {
            ApplicationFramework.Properties logConfig = PropertiesHandler.LogHandlerConfig;
            string logFolder = LogfileExtension ?? _logFilePath;

            Log.SetLogPath(logFolder + logConfig.Setting(LogTarget.SDP3Tool.ToString()));
            Log.RegisterLogEvents();

            foreach (LogTarget target in Enum.GetValues(typeof(LogTarget)))
            {
                string fileName = logConfig.Setting(target.ToString());
                if (target != LogTarget.SDP3Tool && fileName.Length != 0)
                {
                    Log.RegisterLogFile(fileName, target);
                }
            }
        }

        /// <summary>
        /// Loads the business components found in root, creates the main window with its model, closes
        /// the splash screen and returns when the main window has closed.
        /// </summary>
        /// <returns>false when MIROTO could not be started; ErrorMessage then tells why</returns>
        public bool Start(string root, Window mainWindow, Window splash)
        {
            try
            {
                List<string> components = new List<string>();
                foreach (string bc in _knownBCs)
                {
                    if (File.Exists(Path.Combine(root, bc + ".dll")))
                    {
                        components.Add(bc);
                    }
                }
                FactoryManager.Initialize(root, components.ToArray());

                _applicationModelWrapper = new ApplicationModelWrapper();

                // The main window lives in the Application UI assembly, which is found by name
                Window window = (Window)Activator.CreateInstanceFrom(Path.Combine(root, "ApplicationUI.dll"),
                                                                     "Ixrano.Sdp.Application.UI.StartApplication").Unwrap();
                IView view = (IView)window;

                view.Initialize(_applicationModelWrapper);
                view.ModelLoaded();
                _hasTopLevelServiceBeenCalled = true;

                System.Windows.Application.Current.MainWindow = window;

                if (splash != null)
                {
                    splash.Close();
                }

                window.ShowDialog();

                view.ViewClosing();

                return true;
            }
            catch (Exception e)
            {
                _errorMessage = string.Format("{0} {1} {2}", e.Message, e.Source, e.StackTrace);
                Log.WriteErrorLogEvent(_errorMessage);
                return false;
            }
        }

        /// <summary>Releases the model of the main window, which stops following the Authorizer</summary>
        public void Exit()
        {
            if (_applicationModelWrapper != null)
            {
                _applicationModelWrapper.ViewClosing();
                _applicationModelWrapper.Dispose();
                _applicationModelWrapper = null;
            }
        }

        #endregion

        #region Properties

        /// <summary>Gets the default skin</summary>
        public Skin DefaultSkin
        {
            get 
            {
                // Only the exact, case-sensitive value "None" disables the skin; missing or any
                // other value gives Normal.
                return (_appProp.Setting("Skin") == "None")
                      ? Skin.None
                      : Skin.Normal ;
            }
            
        }

        /// <summary>Gets the current execution mode</summary>
        public ExecutionMode Mode
        {
            get
            {
                // Development mode is used only when DeveloperMode reads as true; anything else
                // falls back to Normal.
                return (!_appProp.IsTrue("DeveloperMode"))
                        ? ExecutionMode.Normal
                        : ExecutionMode.Development;
            }
        }

        /// <summary>Gets the path to the log file</summary>
        public string LogFilePath
        {
            // Captured in the constructor, so changes to the setting afterwards are not seen.
            get { return _logFilePath; }
        }

        /// <summary>Gets the  file extension for the file logger</summary>
        public string LogfileExtension
        {
            get
            {
                try
                {
                    // Reads the standard app.config appSettings rather than the application
                    // properties; a missing key returns null.
                    return ConfigurationManager.AppSettings["logfileExtension"];
                }
                catch (Exception e)
                {
                    // Any read failure is rethrown with the original exception kept as the inner
                    // exception.
                    throw new Exception("Could not load ResourceDictionary", e);
                }
            }
        }

        /// <summary>Gets the error message</summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        #endregion
    }
}
