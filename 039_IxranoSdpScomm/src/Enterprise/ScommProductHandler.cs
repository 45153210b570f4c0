/*
 * Wraps the lifecycle of the SCOMM product. The constructor reads the logging flags and the log
 * directory from the application config and subscribes to "Job.Demo". InitializeScomm builds the
 * product from a licence, hands its hardware interface to HwManager, disconnects network VCIs and
 * starts the SCOMM log files. Demo requests flow from DemoChanged through SetDemoFile, which
 * copies the file to a fixed temporary name, and then SetDemoMode. Every demo and log call goes
 * through Product, which only InitializeScomm assigns, and the restart, pause and resume calls
 * depend on _logFilesInitialized. ReleaseScomm and Dispose(true) undo the setup.
 */
using System;
using System.IO;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using Ixrano.Sdp.EnterpriseFramework;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Scomm.Hardware.Enterprise;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils;
using Ixrano.Sdp.Scomm.Enterprise.Error;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.CommunicationHandlerWrapper;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Scomm.Hardware.Enterprise;
using LogClass = Ixrano.Sdp.LogHandler.Log;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision;

namespace Ixrano.Sdp.Scomm.Enterprise
{
    /// <summary>
    /// A class handling the SCOMM product.
    /// </summary>
    public class ScommProductHandler : IDisposable
    {
        private const String Filename = "ScommProductHandler";
        /// <summary>
        /// Name of the temporary demo copy, appended directly to Tools.CommonDataPath and also
        /// passed to Product.SetDemoFile as the file name.
        /// </summary>
        private const String TempDemoFilename = "tmp";
        /// <summary>
        /// Hardware interface taken from the product in InitializeScomm; the same object is handed
        /// to HwManager.
        /// </summary>
        private IcsHardware _hardware;
        private Boolean _disposed;

        // Paths to all log files.
        private readonly String _scommLogFilePath;

        // Logging flags
        private readonly Boolean _applicationLayer;
        private readonly Boolean _transportationLayer;
        private readonly Boolean _dataLayer;
        /// <summary>
        /// Set only after ActLogFile has been called by InitializeSCOMMLogFiles;
        /// RestartSCOMMLogging, PauseSCOMMLogging and ResumeSCOMMLogging do nothing while it is
        /// false.
        /// </summary>
        private Boolean _logFilesInitialized;

        internal ScommProductHandler()
        {
            try
            {
                var sdp3Config = Ixrano.Sdp.ApplicationFramework.PropertiesHandler.CurrentSdp3ApplicationConfig;
                _applicationLayer = sdp3Config.IsTrue("SCOMM_ApplicationLayer");
                _transportationLayer =
                    sdp3Config.IsTrue("SCOMM_TransportationLayer");
                _dataLayer = sdp3Config.IsTrue("SCOMM_DataLayer");
                var temp = sdp3Config.Setting("LogFilePath");
                var extension = ConfigurationManager.AppSettings["logfileExtension"];
                // The configured LogFilePath is used only when the logfileExtension app setting is
                // also non-empty; if either is empty, the relative ".\log\" directory is used.
                if (!String.IsNullOrEmpty(temp) &&
                    !String.IsNullOrEmpty(extension))
                {
                    _scommLogFilePath = temp;
                }
                else
                {
                    _scommLogFilePath = @".\log\";
                }
            }
            catch (Exception ex)
            {
                var message = "Failed to set log paths: " + ex.Message;
                LogClass.WriteErrorLogEvent(message, Filename);
                // The new exception keeps only the message text, so callers do not get the
                // original exception type or its stack trace.
                throw new Exception(message);
            }
            // The subscription is made only after the config has been read without error, so a
            // failing constructor leaves no handler attached; Dispose(true) removes it.
            EventManager.Event<GenericEventArgs<String>>("Job.Demo").Activated += DemoChanged;
        }

        /// <summary>
        /// "Job.Demo": a demo file puts SCOMM into demo mode with that file, an empty text ends
        /// demo mode. Without a SCOMM product (its licence refused) demo mode cannot be set.
        /// </summary>
        private void DemoChanged(Object sender, GenericEventArgs<String> e)
        {
            // This guard is needed because SetDemoMode and SetDemoFile both dereference Product,
            // which exists only after InitializeScomm succeeds.
            if (!IsScommInitialized)
            {
                LogClass.WriteWarningLogEvent("Demo mode not set: SCOMM is not initialized.", Filename);
                return;
            }
            if (String.IsNullOrEmpty(e.Value))
            {
                SetDemoMode(false);
                return;
            }
            try
            {
                // A relative value is resolved against the current directory and then split into
                // directory and file name for SetDemoFile; no ECU simulation file is given.
                String demoFile = Path.GetFullPath(e.Value);
                // Demo mode is switched on only if SCOMM accepts the copied file; any other result
                // code is only logged.
                if (SetDemoFile(Path.GetDirectoryName(demoFile), Path.GetFileName(demoFile), null, null) == (Int32)ScommError.SCOMM_REQUEST_OK)
                    SetDemoMode(true);
                else
                    LogClass.WriteErrorLogEvent("SCOMM refused the demo file " + demoFile, Filename);
            }
            catch (Exception ex)
            {
                // Copy and delete failures rethrown by SetDemoFile end here, so a bad demo file
                // never propagates out of the event handler.
                LogClass.WriteErrorLogEvent("Demo mode not set: " + ex.Message, Filename);
            }
        }

        /// <summary>
        /// Tells if the SCOMM product is initialized or not.
        /// </summary>
        public Boolean IsScommInitialized { get; private set; }

        /// <summary>
        /// The SCOMM product.
        /// </summary>
        public IcsProduct Product { get; private set; }

        /// <summary>
        /// Initializes a connection with SCOMM and gets the SCOMM product.
        /// </summary>
        public SdpErrorInformation InitializeScomm(IcsLicense licenseToUse)
        {
            // Repeated calls are harmless: once initialized, OK is returned without touching SCOMM
            // again.
            if (IsScommInitialized == true)
                return SdpErrorInformation.OkSdpErrorInformation;

            LogClass.WriteDeveloperLogEvent("Initializing SCOMM!", Filename);

            if (licenseToUse == null)
            {
                LogClass.WriteFatalLogEvent("Trying to initialize SCOMM without a valid license!", Filename);
                throw new NullReferenceException("Trying to initialize SCOMM without a valid license!");
            }

            //Get the factory
            var productFactory = IcsProductFactory.GetManagedIcsProductFactory();
            if (productFactory == null)
            {
                LogClass.WriteFatalLogEvent("Could not get managed product factory!", Filename);
                throw new NullReferenceException("Could not get managed product factory!");
            }

            //Create the scomm instance
            Int32 error = 0;
            // The outcome is reported only through the ref error code; the factory is disposed
            // before that code is checked, whatever the result.
            productFactory.CreateInstanceExByLicense(licenseToUse, ref error);
            productFactory.Dispose();
            if (error != (Int32)ScommError.SCOMM_REQUEST_OK)
            {
                LogClass.WriteErrorLogEvent("Could not get managed scomm instance!", Filename);
                // On failure IsScommInitialized stays false, so InitializeScomm can be called
                // again later.
                return Manager.Instance.ErrorHandler.CheckError(error);
            }

            LogClass.WriteDeveloperLogEvent("Getting managed SCOMM product!", Filename);
            // Fetches the product instance that CreateInstanceExByLicense created, through a
            // separate static call.
            Product = IcsProductFactory.GetManagedProduct();

            if (Product == null)
            {
                LogClass.WriteFatalLogEvent("The product returned from SCOMM was null!", Filename);
                throw new Exception("The product returned from SCOMM was null!");
            }

            LogClass.WriteDeveloperLogEvent("Getting managed SCOMM hardware interface!", Filename);
            IcsHardware HW;
            Product.GetHardwareInterface(out HW);
            _hardware = HW;
            // HwManager must have IcsHardware set before the next line, because
            // GetVCIConnectWirelessHandler builds its HwHandler from it and throws
            // ApplicationException when it is unset.
            HwManager.Instance.IcsHardware = _hardware;

            LogClass.WriteDeveloperLogEvent("Disconnecting all connected network VCI:s...", Filename);
            var IError = HwManager.Instance.GetVCIConnectWirelessHandler().DisconnectNetworkVcis();
            // A failed disconnect is only warned about, and initialization goes on.
            if (IError != (Int64)Ixrano.Sdp.Scomm.Hardware.Enterprise.ScommError.SCOMM_REQUEST_OK)
            {
                LogClass.WriteWarningLogEvent("Could not disconnect network vci:s. Error: " + IError, Filename);
            }

            // This flag is set before the log files are started, and the log setup needs Product,
            // which is assigned by this point.
            IsScommInitialized = true;

            // Log setup is skipped when the log directory is not writable; _logFilesInitialized
            // then stays false, so restart, pause and resume have no effect.
            InitializeSCOMMLogFiles();
            return SdpErrorInformation.OkSdpErrorInformation;
        }

        /// <summary>
        /// Releases the scomm session and invalidates the product object.
        /// </summary>
        public void ReleaseScomm()
        {
            if (IsScommInitialized == false)
                return;

            LogClass.WriteDeveloperLogEvent("Releasing SCOMM!", Filename);
            // Disposing HwManager stops VCI supervision, disconnects network VCIs, disposes the
            // hardware and clears the singleton, so the next HwManager.Instance access builds a
            // fresh manager.
            HwManager.Instance.Dispose();
            Product.Dispose();
            IsScommInitialized = false;
        }

        /// <summary>
        /// Sets demo mode in SCOMM.
        /// </summary>
        /// <param name="mode"><c>True</c> to enable demo mode, otherwise <c>false</c>.</param>
        public Int64 SetDemoMode(Boolean mode)
        {
            LogClass.WriteDeveloperLogEvent("Setting demo mode in SCOMM.", Filename);
            // The CAN connection is dropped before the demo mode changes; a failure here is logged
            // but does not stop the switch.
            Int32 returnValue = Product.DisconnectFromCan();
            if(returnValue != (Int32)ScommError.SCOMM_REQUEST_OK)
            {
                LogClass.WriteErrorLogEvent("Could not disconnect from CAN!", Filename);
            }
            var demoModeValue = Product.SetDemoMode(mode);
            if (demoModeValue != (Int32)ScommError.SCOMM_REQUEST_OK)
            {
                LogClass.WriteErrorLogEvent("Could not set demo mode!", Filename);
            }
            else
            {
                // The flag follows SCOMM's answer, so it changes only when SCOMM reports success.
                IsInDemoMode = mode;
            }

            // The SCOMM result code is returned as is, widened from Int32 to Int64.
            return demoModeValue;
        }
        
        /// <summary>
        /// Indicates if SCOMM is in demo mode or not.
        /// </summary>
        public Boolean IsInDemoMode { get; private set; }

        /// <summary>
        /// Copies the demo vehicle file to a fixed temporary file and points SCOMM at that copy,
        /// returning SCOMM's result code.
        /// </summary>
        public Int32 SetDemoFile(String demoVehiclePath, String demoVehicleFileName, String ecuSimulationPath, String ecuSimulationFileName)
        {
            //demovehicle is set by vshow, but scomm has bug with unicode in demoequipment path, so copy to common/ralnotra/tmp instead
            String demoFile = demoVehiclePath + @"\" + demoVehicleFileName;
            // The path is built by plain concatenation, so Tools.CommonDataPath must end with a
            // separator for the file to land inside that directory.
            var temporaryDemoFilePath = new FileInfo(Tools.CommonDataPath + TempDemoFilename);
            if (temporaryDemoFilePath.Exists)
            {
                try
                {
                    // The read-only flag is cleared first because FileInfo.Delete fails on a
                    // read-only file.
                    temporaryDemoFilePath.IsReadOnly = false;
                    temporaryDemoFilePath.Delete();
                }
                catch (Exception ex)
                {
                    LogClass.WriteFatalLogEvent("Error deleting existing temporary demofile. Path: " + temporaryDemoFilePath);
                    LogClass.WriteDeveloperLogEvent("Error message: " + ex.Message + " \nStacktrace: " + ex.StackTrace);
                    // The exception is rethrown, so no copy is attempted when the old temporary
                    // file cannot be removed.
                    throw;
                }
            }

            var fileToCopy = new FileInfo(demoFile);
            try
            {
                LogClass.WriteDeveloperLogEvent("Copying demo file to temporary demo file to get around SCOMM:s Unicode problem.", Filename);
                // CopyTo does not overwrite; the delete above is what frees the target name.
                fileToCopy.CopyTo(temporaryDemoFilePath.FullName);

                return Product.SetDemoFile(temporaryDemoFilePath.DirectoryName, TempDemoFilename);
            }
            catch (Exception ex)
            {
                var message = "Failed to copy demo file to the default path: " + temporaryDemoFilePath + "\n";
                LogClass.WriteErrorLogEvent(message, Filename);
                // Copy failures and exceptions thrown by Product.SetDemoFile both arrive here and
                // are wrapped with the temporary path in the message.
                throw new Exception(message + ex.Message);
            }
        }

        public void InitializeSCOMMLogFiles()
        {
            if (_logFilesInitialized)
                return;

            // append: false leaves out the 0x10 bit, so logging starts with new log files rather
            // than appending.
            Int32 logConfiguration = LogConfigurationValue(append: false);

            if(logConfiguration > 0 && FileSystemUtilities.CheckWriteAccessToDirectory(_scommLogFilePath))
            {
                LogClass.WriteDeveloperLogEvent("Initializing SCOMM log files.", Filename);
                Product.ActLogFile(logConfiguration, "", _scommLogFilePath);
                _logFilesInitialized = true;
            }
        }

        /// <summary>
        /// Runs only after InitializeSCOMMLogFiles has succeeded, and calls ActLogFile again with
        /// the append bit set.
        /// </summary>
        public void RestartSCOMMLogging()
        {
            if (_logFilesInitialized == false)
                return;

            Int32 logConfiguration = LogConfigurationValue(append: true);

            if (logConfiguration > 0 && FileSystemUtilities.CheckWriteAccessToDirectory(_scommLogFilePath))
            {
                LogClass.WriteDeveloperLogEvent("Restarting SCOMM log files.", Filename);
                Product.ActLogFile(logConfiguration, "", _scommLogFilePath);
                _logFilesInitialized = true;
            }
        }

        /// <summary>
        /// Pauses the scomm log files.
        /// </summary>
        public Int64 PauseSCOMMLogging()
        {
            LogClass.WriteDeveloperLogEvent("Pausing SCOMM log files.", Filename);
            // Returns 0 without calling SCOMM when the log files were never started;
            // ResumeSCOMMLogging works the same way.
            if (_logFilesInitialized == true)
                return Product.SuspendLogFile();
            else
                return 0;
        }

        /// <summary>
        /// Resumes the scomm log files.
        /// </summary>
        public Int64 ResumeSCOMMLogging()
        {
            LogClass.WriteDeveloperLogEvent("Resuming SCOMM log files.", Filename);
            if (_logFilesInitialized == true)
                return Product.ResumeLogFile();
            else
                return 0;
        }

        /// <summary>
        /// Builds the ActLogFile bit mask from distinct bits, so the additions act like a bitwise
        /// OR. Data layer 0x1, transport 0x2, application 0x4 and append 0x10 are optional, and 0x8
        /// is always added. For example, data and application layers without append give 0x1 + 0x4
        /// + 0x8 = 13, and with append 29. The smallest possible result is 8.
        /// </summary>
        private Int32 LogConfigurationValue(Boolean append)
        {
            Int32 temp = 0;
            if (_dataLayer)
            {
                temp += 0x1;
            }
            if (_transportationLayer)
            {
                temp += 0x2;
            }
            if (_applicationLayer)
            {
                temp += 0x4;
            }
            if (append)
            {
                temp += 0x10;
            }
            temp += 0x8;
            return temp;
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~ScommProductHandler()
        {
            // The finalizer path only marks the object disposed; SCOMM is released and the event
            // handler removed only through Dispose().
            Dispose(false);
        }

        /// <summary>
        /// Release resources used and perform cleanup
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release resources used and perform cleanup
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(Boolean disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The handler is removed before SCOMM is released, so a demo event raised
                    // during teardown is no longer delivered to this object.
                    EventManager.Event<GenericEventArgs<String>>("Job.Demo").Activated -= DemoChanged;
                    ReleaseScomm();
                }
                _disposed = true;
            }
        }
    }
}
