using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using ufw;
using Ixrano.Sdp.ApplicationFramework;
using System.Configuration;             //To open the configurationfile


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
