/*
 * Boots the WPF application and routes every startup failure to a user-facing message. The
 * constructor creates the Starter, records its execution mode in the application properties and
 * sets the UI culture from configuration. App_Startup then runs a fixed sequence: named-mutex
 * single-instance check, optional splash screen, version number, log folder setup and rotation,
 * data source, skin, bootstrapper, and finally Starter.Start. The string in _startingMode decides
 * how errors look: "Development" shows exception details in a scrollable window, while other modes
 * show a short message box. App_Exit and the dispatcher's unhandled-exception handler close down
 * through the same Starter and error dialog.
 */
namespace Ixrano.Sdp
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Security;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Error message used in program errors
        /// </summary>
        private const string _incorrectInstallationErrorMessage = "An unexpected program error occured.\n" +
                                                     "The problem may be due to an incorrect installation." +
                                                     "Please, do the the following in the given order:\n" +
                                                     "1. Save a backup of current MIROTO log fil\n" +
                                                     "2. Reinstall MIROTO\n" +
                                                     "3. If problem remains, please contact Help Desk";

        /// <summary>
        /// General Error message used for program errore
        /// </summary>
        private const string _generalErrorMessage = "Failed to start MIROTO.\n" +
                                                      "Please, do the the following in the given order:\n" +
                                                      "1. Save a backup of current MIROTO log file before restarting\n" +
                                                      "2. Restart MIROTO\n" +
                                                      "3. If problem remains, please contact Help Desk";
        /// <summary>
        /// Error message used for uncaught exceptions
        /// </summary>
        private const string _unexpectedExceptionMessage = "An unexpected program error occured.\n" +
                                                      "Please, do the the following in the given order:\n" +
                                                      "1. Save a backup of current MIROTO log file before restarting\n" +
                                                      "2. Restart MIROTO\n" +
                                                      "3. If problem remains, please contact Help Desk";
        /// <summary>
        /// Error message used for ConfigurationErrorException
        /// </summary>
        private const string _configurationErrorsExceptionMessage = "Unable to open the configuration file.\n" +
                                                                    "Try to change the encoding of the SDP3Application.config file to UTF-8\n\n" +
                                                                    "Restart MIROTO\n" +
                                                                    "If problem remains, please contact Help Desk";
        /// <summary>
        /// Error message used when another instance is already running
        /// </summary>
        private const string _sdp3IsAlreadyStarted = "You can have either MIROTO Configurator or MIROTO running. Only one program can be used at a time.";

        /// <summary>
        /// Name of the mutex acquired by the program
        /// </summary>
        private const string finalMutexName = "GlobalSDP3ToolSDP3ConfiguratorMutex";

        /// <summary>
        /// Culture used in development mode
        /// </summary>
        private const string _invariantCulture = "";

        /// <summary>
        /// Holds resources for current theme
        /// </summary>
        private ResourceDictionary _skinResourceDictionary;

       /// <summary>
       /// Holds the mutex
       /// </summary>
       private Mutex _mutex;

        /// <summary>
        /// Holds the current UI culture name
        /// </summary>
        private string _currentCulture;

        /// <summary>
        /// Used to startup the application
        /// </summary>
        private Ixrano.Sdp.Application.Starter _starter;

        /// <summary>
        /// Configuration accessor assigned in the constructor; SetLocalizedText,
        /// SetSDP3VersionNumber and ConfigureDataSource read named settings through its Setting
        /// method, so it must be set before any of them runs.
        /// </summary>
        private Ixrano.Sdp.ApplicationFramework.Properties SDP3AppSettings;

        /// <summary>
        /// The result of the execution of MIROTO is stored here
        /// </summary>
        private bool _result;

        /// <summary>
        /// Holds the message to show to the user
        /// </summary>
        private string _exceptionMessage;

        /// <summary>
        /// Bootstrapper used to initialize the application
        /// </summary>
        private readonly BootStrapper _bootStrapper = new BootStrapper();

        /// <summary>
        /// Default is Normal Mode
        /// This member is used to hold the starting mode
        /// </summary>
        private string _startingMode = "Normal";

        /// <summary>
        /// Initializes a new instance of the App class
        /// </summary>
        public App()
        {
            // If anything here throws, _startingMode may still hold its "Normal" default, so the
            // error is shown in the short message-box form.
            try
            {
                // The Starter is created first because its Mode supplies the execution mode and it
                // is also needed later by App_Startup and App_Exit.
                this._starter = new Ixrano.Sdp.Application.Starter();

                // Properties.Add is used rather than the indexer, so adding the same key twice
                // throws; that would be caught by the general handler below.
                Current.Properties.Add(
                    "ExecutionMode",
                      this._starter.Mode.ToString());

                // The mode is read back as a string, and later code compares it against "Normal"
                // and "Development".
                this._startingMode = Current.Properties["ExecutionMode"].ToString();

                // Must be assigned before SetLocalizedText, which reads the language setting
                // through it.
                this.SDP3AppSettings = ApplicationFramework.PropertiesHandler.CurrentSdp3ApplicationConfig;

                // Runs last so that both _startingMode and SDP3AppSettings are available.
                this.SetLocalizedText();
            }
            catch (ConfigurationErrorsException exception)
            {
                // The configuration hint is followed by the exception's own message, separated by
                // a blank line.
                string message = string.Format("{0}\n\n{1}", _configurationErrorsExceptionMessage, exception.Message);

                LogHandler.Log.WriteErrorLogEvent(string.Format("{0} {1} {2}", exception.Message, exception.Source, exception.StackTrace));

                // The error is shown before Shutdown is requested, so the user sees the message
                // while the application is still running.
                this.ShowProgramError(message, exception);
                this.Shutdown();
            }
            catch (Exception exception)
            {
                // Any other construction failure is logged with message, source and stack trace
                // before the generic message is shown.
                LogHandler.Log.WriteErrorLogEvent(string.Format("{0} {1} {2}", exception.Message, exception.Source, exception.StackTrace));

                this.ShowProgramError(_unexpectedExceptionMessage, exception);
                this.Shutdown();
            }
        }

        #region Events

        /// <summary>
        /// Setup default objects and try to start MIROTO
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            // Declared outside the try so that the finally block can close the splash screen on
            // every path, including early returns and exceptions.
            Window splash = null;

            try
            {
                // Create the mutex and check whether another instance already holds it
                bool mutexIsAvailable = false;
                // The out value is true only when this call created the named mutex. The field
                // keeps a reference to the mutex for the lifetime of the App, so a second process
                // calling this gets false.
                this._mutex = new Mutex(false, finalMutexName, out mutexIsAvailable);

                // Explicit shutdown mode stops the application from ending when message boxes or
                // the splash window close before the main window exists.
                Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

                // Set the environment current directory to SDP folder
                string fileName = Environment.GetCommandLineArgs()[0];
                // The first command-line argument is the executable path, so its parent directory
                // becomes the working directory for relative paths used later.
                DirectoryInfo directory = Directory.GetParent(fileName);
                Environment.CurrentDirectory = directory.FullName;
                // Added to the properties with Add, so this key is expected only once per run.
                Current.Properties.Add("WorkingDirectory",
                                                      Environment.CurrentDirectory);
                Thread.CurrentThread.SetApartmentState(ApartmentState.STA);

                // Startup arguments are parsed in every mode, but parse problems are reported only
                // in Development mode, through the check below.
                MIROTO.ParseArgumentHandler.Instance.ParseStartupParameters(new System.Collections.Generic.List<string>(e.Args));

                if (_startingMode == "Development" && !MIROTO.ParseArgumentHandler.Instance.IsSuccessfulledParsed)
                {
                    MessageBox.Show(MIROTO.ParseArgumentHandler.Instance.DisplayText, "Parse of startup parameters");
                }

                // The single-instance check and the splash screen apply only in Normal mode, so
                // other modes can run alongside another instance.
                if (_startingMode == "Normal")
                {
                    LogHandler.Log.WriteInfoLogEvent(string.Format("Running MIROTO in Normal Mode."));

                    if (!mutexIsAvailable)
                    {
                        MessageBox.Show(_sdp3IsAlreadyStarted,
                                        "MIROTO",
                                        System.Windows.MessageBoxButton.OK,
                                        MessageBoxImage.Hand);

                        // The return still passes through the finally block, which calls Shutdown
                        // again.
                        this.Shutdown();

                        return;
                    }

                    splash = new SplashScreen();
                    splash.Show();
                }

                // Throws an ApplicationException on failure, which the final catch logs and
                // reports.
                this.SetSDP3VersionNumber();

                // Must run before InitializeLogging: it writes the timestamped folder into the
                // logfileExtension setting, and LogfilePush then prunes the older timestamped
                // folders.
                this.AddLogfileExtension();
                this._starter.InitializeLogging();
                this.LogfilePush();
                this.ConfigureDataSource();
                this.ApplySkin(this._starter.DefaultSkin);

                // Logg system information
                this._bootStrapper.LogSystemInfo();

                // Initialize Application
                this._bootStrapper.InitializeApplication();
                // if you shutdown the Application from the initializaion, then exit from app.cs
                if (_bootStrapper.IsApplicationShuttingDown)
                {                    
                    // Returning here still runs the finally block, so any splash is closed and
                    // Shutdown is called.
                    return;
                }

               
                // Switched just before Start so that, from here on, closing the main window ends
                // the application.
                this.ShutdownMode = ShutdownMode.OnMainWindowClose;

                // Passes the working directory, the current MainWindow and the splash (null
                // outside Normal mode); a false result means startup failed without throwing.
                this._result = this._starter.Start(Environment.CurrentDirectory,
                                                   this.MainWindow,
                                                   splash);

                // Start MIROTO
                if (!this._result)
                {
                    // Stored in a field so that the TargetInvocationException handler can show the
                    // same text if displaying it fails.
                    this._exceptionMessage = _unexpectedExceptionMessage;

                    if (this._startingMode == "Development")
                    {
                        // In Development mode the Starter's own error text is appended after a
                        // blank line.
                        this._exceptionMessage = this._exceptionMessage + Environment.NewLine + Environment.NewLine;
                        this._exceptionMessage += this._starter.ErrorMessage;
                    }

                    // No exception is passed, so even Development mode shows only the message
                    // text; a TargetInvocationException raised while showing it is rethrown by
                    // ShowProgramError and lands in the handler below.
                    this.ShowProgramError(this._exceptionMessage, null);
                }

            }
            catch (ConfigurationErrorsException exception)
            {
                // Same message layout as in the constructor: configuration hint, blank line, then
                // the exception's message.
                string message = string.Format("{0}\n\n{1}", _configurationErrorsExceptionMessage, exception.Message);

                LogHandler.Log.WriteErrorLogEvent(string.Format("{0} {1} {2}", exception.Message, exception.Source, exception.StackTrace));

                this.ShowProgramError(message, exception);
            }
            catch (TargetInvocationException)
            {
                // Some exception is thrown in another applictation domain
                // If the application is started in Development mode , the user should be notified. 
                if (_startingMode == "Development")
                {
                    // Show the user whats wrong
                    var popUp = new Window();
                    // Mirrors the Development dialog in ShowProgramError, but shows only
                    // _exceptionMessage, which is assigned only after Start returns false.
                    var textBox = new TextBox();
                    ScrollViewer.SetVerticalScrollBarVisibility(textBox, ScrollBarVisibility.Auto);
                    textBox.TextWrapping = TextWrapping.Wrap;
                    textBox.Text = _exceptionMessage;

                    popUp.Content = textBox;
                    popUp.Height = 400;
                    popUp.Width = 600;

                    // Owned by MainWindow so that the dialog is tied to it while shown modally.
                    popUp.Owner = MainWindow;

                    popUp.ShowDialog();
                }
                else
                {
                    // The user is informed about general error
                    this.ShowProgramError(_unexpectedExceptionMessage, null);
                }
            }
            catch (Exception exception)
            {
                // Catches everything else, including the ApplicationException wrapped by
                // SetSDP3VersionNumber.
                LogHandler.Log.WriteErrorLogEvent(string.Format("{0} {1} {2}", exception.Message, exception.Source, exception.StackTrace));
                this.ShowProgramError(_unexpectedExceptionMessage, exception);
            }
            finally
            {
                if (splash != null)
                {
                    splash.Close();
                }

                // Runs on every path, so App_Startup always ends by requesting shutdown, including
                // after Start returns successfully.
                this.Shutdown();
            }
        }

        /// <summary>
        /// Clean up the application when the program is shutting down
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
       private void App_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                // _starter is null when the Starter constructor itself threw, so Exit is skipped
                // in that case.
                if (this._starter != null)
                {
                    this._starter.Exit();
                }
            }
            catch (Exception exception)
            {
                // A failure during cleanup is shown with the general message and shutdown is
                // requested again.
                this.ShowProgramError(_generalErrorMessage, exception);
                this.Shutdown();
            }
        }

      /// <summary>
      /// Catch unhandled exceptions
      /// </summary>
      /// <param name="sender">Not used</param>
      /// <param name="e">Not used</param>
      private void ApplicationDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
      {
          // Prevent program from crash
          this.ShowProgramError(_unexpectedExceptionMessage, e.Exception);
          // Marking the exception handled stops WPF's default crash behavior; the application then
          // closes through an orderly Shutdown.
          e.Handled = true;
          this.Shutdown();
      }

        #region Functions

       /// <summary>
       /// Override resource dictionary to apply a skin
       /// </summary>
       /// <param name="skin">Skin to apply</param>
      private void ApplySkin(Ixrano.Sdp.Application.Starter.Skin skin)
      {
          try
          {
              // Undefined leaves the merged resources unchanged, so the application keeps the
              // resources it already has.
              if (skin == Ixrano.Sdp.Application.Starter.Skin.Undefined)
              {
                  // No skin , display the defalt skin
                  return;
              }

              // The enum name forms the file name: a skin value X resolves to Themes/X.xaml in the
              // Skin assembly.
              Uri uri = new Uri("pack://application:,,,/Skin;component/Themes/" + skin
                                   + ".xaml");

              // Assigning Source loads the dictionary at this point, so a missing theme throws
              // here, before the current skin is removed.
              var dictionary = new ResourceDictionary { Source = uri };

              // Free memory
              if (this._skinResourceDictionary != null)
              {
                  // The previous skin dictionary is removed before the new one is added, so at
                  // most one skin dictionary is merged at a time.
                  Current.Resources.MergedDictionaries.Remove(this._skinResourceDictionary);
                  this._skinResourceDictionary = null;
              }

              this._skinResourceDictionary = dictionary;

              Current.Resources.MergedDictionaries.Add(this._skinResourceDictionary);
          }
          catch (Exception exception)
          {
              // A theme that fails to load is treated as an installation problem.
              LogHandler.Log.WriteErrorLogEvent(string.Format("{0} {1} {2}", exception.Message, exception.Source, exception.StackTrace));
              this.ShowProgramError(_incorrectInstallationErrorMessage, exception);
          }
      }

        /// <summary>
        /// Stting the correct localized text to be passed onto the framework layer
        /// </summary>
        private void SetLocalizedText()
        {
            try
            {
                // The culture is resolved only once; after that _currentCulture is reused.
                if (this._currentCulture == null && this._startingMode == "Normal")
                {
                   
                    // Get Language from config file
                    this._currentCulture = SDP3AppSettings.Setting("SDP3Language");
                }
                else if (_currentCulture == null && _startingMode == "Development")
                {
                    // Development mode ignores the language setting and uses the _invariantCulture
                    // constant.
                    this._currentCulture = _invariantCulture;
                }

                // Only the UI culture of the current thread is changed, which controls resource
                // lookup rather than number or date formatting.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(this._currentCulture);
            }
            catch (Exception exception)
            {
                // A bad or unknown culture name ends startup with this message and a shutdown
                // request.
                string errorMessage = "Failed to start MIROTO. MIROTO may have to be re-installed, problem with configuration";
                this.ShowProgramError(errorMessage, exception);
                this.Shutdown();
            }
        }

        /// <summary>
        /// Read the MIROTO version number from the application settings and store it in the application properties
        /// </summary>
        private void SetSDP3VersionNumber()
        {
            try
            {
                string sdp3Version = string.Format("{0}.{1}.{2}.{3}",
                                                   SDP3AppSettings.Setting("MajorVersion"),
                                                   SDP3AppSettings.Setting("MinorVersion"),
                                                   SDP3AppSettings.Setting("Revision"),
                                                   SDP3AppSettings.Setting("Build"));

                // Add throws if SDP3Version is already present; any failure here is rewrapped
                // below.
                System.Windows.Application.Current.Properties.Add("SDP3Version",
                                                                    sdp3Version);
            }
            catch (Exception exception)
            {
                // Wrapping the exception keeps the original as InnerException, which
                // ShowProgramError prints in Development mode.
                throw new ApplicationException("Exception in SDP3VersionNumber", exception);
            }
        }

        /// <summary>
        /// Set the Datasource
        /// </summary>
        private void ConfigureDataSource()
        {
            // Local config
            string dataSource = SDP3AppSettings.Setting("Datasource");

            // The factory is called only for settings that come back non-null; an absent setting
            // leaves the factory unchanged.
            if (dataSource != null)
            {
                ResourceFrameworkWrapper.FactoryWrapper.SetDataSource(dataSource);
            }

            // Shared config
            string dataSourceRootPath = SDP3AppSettings.Setting("DataSourceRootPath");

            if (dataSourceRootPath != null)
            {
                // Set separately from the data source, so either one can be configured without the
                // other.
                ResourceFrameworkWrapper.FactoryWrapper.SetDataSourceRootPath(dataSourceRootPath);
            }
        }

        /// <summary>
        /// Display the error in the right message box
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="e">Thrown exception</param>
        private void ShowProgramError(string message, Exception e)
        {
            // The header is used only by the message boxes; the Development window shows no title.
            string header = "MIROTO Program Error";
            string expandedMessage = message;

            // Created before the try so that the finally block can close it; outside Development
            // mode it is never shown.
            var popUp = new Window();

            try
            {
                if (this._startingMode == "Development")
                {
                    if (e != null)
                    {
                        // Display more information to the user in development mode
                        expandedMessage += Environment.NewLine;

                        // Appends message, source and stack trace, each followed by a newline;
                        // only one level of inner exception is added below.
                        expandedMessage += string.Format("Message:{0}{1}Source:{2}{3}Stacktrace:{4}{5}",
                                                         e.Message,
                                                         Environment.NewLine,
                                                         e.Source,
                                                         Environment.NewLine,
                                                         e.StackTrace,
                                                         Environment.NewLine);

                        if (e.InnerException != null)
                        {
                            expandedMessage += string.Format("   Inner exception{0}", Environment.NewLine);

                            expandedMessage += string.Format("   Message:{0}{1}",
                                                             e.InnerException.Message,
                                                             Environment.NewLine);

                            expandedMessage += string.Format("   Source:{0}{1}",
                                                             e.InnerException.Source,
                                                             Environment.NewLine);

                            expandedMessage += string.Format("   Stacktrace:{0}{1}",
                                                             e.InnerException.StackTrace,
                                                             Environment.NewLine);
                        }
                    }

                    // A wrapping, scrollable text box lets long stack traces be read and copied
                    // from a 600 by 400 window.
                    var textBox = new TextBox();
                    ScrollViewer.SetVerticalScrollBarVisibility(textBox, ScrollBarVisibility.Auto);

                    textBox.TextWrapping = TextWrapping.Wrap;
                    textBox.Text = expandedMessage;

                    popUp.Content = textBox;
                    popUp.Height = 400;
                    popUp.Width = 600;
                    popUp.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    // Topmost keeps the dialog above the splash screen and other windows during
                    // startup.
                    popUp.Topmost = true;

                    popUp.ShowDialog();
                }
                else
                {
                    // Informing the user through GUI
                    MessageBox.Show(expandedMessage,
                    header,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                }
            }
            catch (TargetInvocationException)
            {
                // Rethrown unchanged so that App_Startup's TargetInvocationException handler
                // decides how to report it.
                throw;
            }
            catch (Exception)
            {
                // In release mode, the user should be informed.
                if (this._startingMode != "Development")
                {
                    // Any other failure while showing the error is replaced by the installation
                    // message outside Development mode; in Development mode it is swallowed.
                    MessageBox.Show(_incorrectInstallationErrorMessage,
                    header,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                }
            }
            finally
            {
                // Closing here releases the dialog window on every path, whether or not it was
                // shown.
                popUp.Close();
            }
        }

      /// <summary>
      /// Add new logfile extension to the config file
      /// </summary>
        private void AddLogfileExtension()
        {
            try
            {
                // Opens the executable's own configuration file so that logfileExtension can be
                // rewritten for this run.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                config.AppSettings.Settings.Remove("logfileExtension");

                DateTime currentTime = DateTime.Now;

                // The date and time parts together give a folder name of the form
                // yyyy-MM-dd-HHmmss, the same format LogfilePush parses; the sv-SE culture fixes
                // the calendar and digits used.
                string date = currentTime.ToString("yyyy-MM-dd", new CultureInfo("sv-SE", true));
                string time = currentTime.ToString("HHmmss", new CultureInfo("sv-SE", true));

                // The result has the form LogFilePath + latest\ + date-time + \, so each run gets
                // its own folder under latest.
                config.AppSettings.Settings.Add("logfileExtension", string.Format("{0}latest\\{1}-{2}\\", this._starter.LogFilePath, date, time));

                config.Save(ConfigurationSaveMode.Modified);
                // Refreshing the section makes later ConfigurationManager reads in this process
                // see the saved value instead of the cached one.
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception)
            {
                // This will create a new log file
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // If anything fails, the run falls back to writing directly into the latest
                // folder, with no timestamped subfolder.
                config.AppSettings.Settings.Add("logfileExtension", string.Format("{0}latest\\", this._starter.LogFilePath));
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

      /// <summary>
      /// Deletes old logfiles
      /// </summary>
        private void LogfilePush()
        {
            try
            {
                ArrayList arrayList = new ArrayList();

                // The latest folder holds one timestamped subfolder per run, as written by
                // AddLogfileExtension.
                DirectoryInfo latestDirectory = new DirectoryInfo(this._starter.LogFilePath + @"latest\");

                if (!latestDirectory.Exists)
                {
                    return;
                }

                //Get all directories in the latest
                DirectoryInfo[] directories = latestDirectory.GetDirectories();

                // Pruning starts only when there are more than four subfolders.
                if (directories.Length > 4)
                {
                    //Make a date array with the folders to be able to sort the dates
                    foreach (DirectoryInfo dir in directories)
                    {
                        try
                        {
                            // Subfolder names that do not match yyyy-MM-dd-HHmmss are skipped, so
                            // they are never deleted.
                            DateTime local = DateTime.ParseExact(dir.Name, "yyyy-MM-dd-HHmmss", new CultureInfo("sv-SE", true));
                            arrayList.Add(local);
                        }
                        catch (FormatException)
                        {
                            //Do nothing
                        }
                    }

                    //sort the dates
                    arrayList.Sort(new DateTimeComparer(false));

                    // Only keep the five newest ones
                    arrayList.RemoveRange(arrayList.Count - 5, 5);

                    //Make a new file array consisting of the date strings
                    foreach (DateTime date in arrayList)
                    {
                        // Reconfigure the sorted datetimes back to original format
                        string directoryString = date.ToString("yyyy-MM-dd-HHmmss", new CultureInfo("sv-SE", true));
                        
                        //make sure we have a up to date list
                        directories = latestDirectory.GetDirectories();

                        // Each remaining date is turned back into a name and matched exactly; the
                        // folder is deleted with its contents and the search stops at the first
                        // match.
                        foreach (DirectoryInfo dir in directories)
                        {
                            if (dir.Name == directoryString)
                            {
                                dir.Delete(true);
                                break;
                            }
                        }
                    }
                }
            }
            catch (IOException exception)
            {
                // Each failure type is only logged as information, so startup continues even when
                // old logs remain.
                string messageInfo = "The log file could not be deleted 'System::IO::IOException' occured " + exception.Message;
                LogHandler.Log.WriteInfoLogEvent(messageInfo);
            }
            catch (SecurityException exception)
            {
                string messageInfo = "The log file could not be deleted 'SecurityException' occured " + exception.Message;
                LogHandler.Log.WriteInfoLogEvent(messageInfo);
            }
            catch (FormatException exception)
            {
                string messageInfo = "The log file could not be deleted 'FormatException' occured " + exception.Message;
                // Reached only by FormatExceptions not already caught inside the parse loop.
                LogHandler.Log.WriteInfoLogEvent(messageInfo);
            }
            catch (Exception exception)
            {
                // Also catches the ArgumentException from RemoveRange when fewer than five folder
                // names parse, for example five folders with one non-matching name, in which case
                // nothing is deleted.
                string messageInfo = "The log file could not be deleted 'Exception' occured " + exception.Message;
                LogHandler.Log.WriteInfoLogEvent(messageInfo);
            }
        }
      

        #endregion
        #endregion
    }
}
