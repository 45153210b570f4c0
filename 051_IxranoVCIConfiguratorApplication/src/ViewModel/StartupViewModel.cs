/*
 * View model for the startup step: it identifies the connected VCI, reads its configuration with a
 * password the user enters, or resets the VCI. Each command sets status flags and starts a
 * BackgroundWorker. The worker's DoWork calls the enterprise layer off the calling thread, and its
 * completion handler turns the result into flags the view can bind to. IsLoading is derived from
 * the reading and resetting flags, and their setters raise its change notification. Init can be
 * called again to reset the state, optionally keeping ConfigurationData from an earlier read.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Ixrano.Sdp.MVVMFramework.ViewModel;
using Ixrano.Sdp.LogHandler;
using Ixrano.VCIConfigurator.Enterprise;
using Ixrano.VCIConfigurator.Enterprise.Model;

namespace Ixrano.VCIConfigurator.Application.ViewModel
{
	class StartupViewModel : ViewModelBase
	{
		#region Private properties

		private RelayCommand _continueCommand;
		private RelayCommand _resetVCICommand;

		private bool _isReadingConfiguration;
		private bool _isResettingVCI;
		private bool _resetVCIFinished;
		private bool _resetVCIError;
		private bool _wrongPassword;
		private bool _unknownError;
		private bool? _success;
		private string _password;
		private string _vciIdentificationString;
		/// <summary>
		/// When true, a successful password check keeps the existing ConfigurationData instead of
		/// reading it again.
		/// </summary>
		private bool _keepNewVCIConfigurationData;
		#endregion Private properties

		#region Public properties

		/// <summary>
		/// Initializes a new instance of the StartupViewModel class.
		/// </summary>
		public StartupViewModel()
		{
			// A new instance always starts in the mode where ConfigurationData is read fresh.
			Init(false);
		}

		/// <summary>
		/// Clears the password and every status flag, then asks for the connected VCI's identity.
		/// For configured name "Lab" and serial "123" the string becomes "Lab (123)". If the lookup
		/// fails, VCIIdentificationString keeps its previous value.
		/// </summary>
		public void Init(bool keepNewVCIConfigurationData)
		{
			Password = string.Empty;
			Success = null;
			IsReadingConfiguration = false;
			IsResettingVCI = false;
			ResetVCIFinished = false;
			ResetVCIError = false;
			WrongPassword = false;
			UnknownError = false;
			_keepNewVCIConfigurationData = keepNewVCIConfigurationData;

			string configuredName;
			string id;
			string logicalName;
			string serialNo;
			var status = GetVCINameAndId(out configuredName, out id, out logicalName, out serialNo);
			if (status == true)
				VCIIdentificationString = configuredName + " (" + serialNo + ")";
		}

		public string VCIIdentificationString
		{
			get { return _vciIdentificationString; }

			private set
			{
				_vciIdentificationString = value;
				OnPropertyChanged("VCIIdentificationString");
			}
		}

		/// <summary>
		/// Has no field of its own. The two setters it depends on raise its change notification.
		/// </summary>
		public bool IsLoading { get { return IsReadingConfiguration || IsResettingVCI; } }

		public bool IsReadingConfiguration
		{
			get { return _isReadingConfiguration; }
			private set
			{
				_isReadingConfiguration = value;
				OnPropertyChanged("IsReadingConfiguration");
				OnPropertyChanged("IsLoading");
			}
		}

		public bool IsResettingVCI
		{
			get { return _isResettingVCI; }
			private set
			{
				_isResettingVCI = value;
				OnPropertyChanged("IsResettingVCI");
				OnPropertyChanged("IsLoading");
			}
		}

		public bool ResetVCIFinished
		{
			get { return _resetVCIFinished; }
			private set
			{
				_resetVCIFinished = value;
				OnPropertyChanged("ResetVCIFinished");
			}
		}

		public bool ResetVCIError
		{
			get { return _resetVCIError; }
			private set
			{
				_resetVCIError = value;
				OnPropertyChanged("ResetVCIError");
			}
		}

		public bool WrongPassword
		{
			get { return _wrongPassword; }
			private set
			{
				_wrongPassword = value;
				OnPropertyChanged("WrongPassword");
			}
		}

		public bool UnknownError
		{
			get { return _unknownError; }
			private set
			{
				_unknownError = value;
				OnPropertyChanged("UnknownError");
			}
		}

		public string Password
		{
			get { return _password; }
			set
			{
				_password = value;
				OnPropertyChanged("Password");
			}
		}

		public VCIConfigurationData ConfigurationData { get; private set; }
		public VCIConfigurationData ConfigurationDataOriginal { get; private set; }

		public bool? Success
		{
			get { return _success; }
			set
			{
				_success = value;
				OnPropertyChanged("Success");
			}
		}

		#endregion Public properties

		#region Event Handling

		public event EventHandler OnResetVCI;

		#endregion Event Handling

		#region Command properties

		/// <summary>
		/// CommitCommand
		/// </summary>
		public ICommand CommitCommand
		{
			get
			{
				// Both commands are created once, on first access, and can always execute.
				return _continueCommand ?? (_continueCommand = new RelayCommand(param => HandleCommitCommand(), param => true));
			}
		}

		/// <summary>
		/// ResetVCICommand
		/// </summary>
		public ICommand ResetVCICommand
		{
			get
			{
				return _resetVCICommand ?? (_resetVCICommand = new RelayCommand(param => HandleResetVCICommand(), param => true));
			}
		}

		#endregion Command properties

		#region Private methods

		/// <summary>
		/// Handles the command CommitCommand
		/// </summary>
		public void HandleCommitCommand()
		{
			// Clears any earlier error and reset outcome, so only the result of this attempt is
			// shown.
			IsReadingConfiguration = true;
			IsResettingVCI = false;
			WrongPassword = false;
			UnknownError = false;
			ResetVCIError = false;
			ResetVCIFinished = false;

			StartLoadingVCIConfigurationData(Password);
		}

		private void HandleResetVCICommand()
		{
			IsResettingVCI = true;
			WrongPassword = false;
			UnknownError = false;
			ResetVCIError = false;
			ResetVCIFinished = false;

			StartResettingVCI();
		}

		private bool GetVCINameAndId(out string configuredName, out string id, out string logicalName, out string serialNo)
		{
			var status = VCICommunicationTools.GetNameAndIdOfConnectedVCI(out configuredName, out id, out logicalName, out serialNo);
			return status;
		}

		private void StartLoadingVCIConfigurationData(string password)
		{
			var bgWorker = new BackgroundWorker();
			bgWorker.DoWork += ReadVCIConfigDataWorkerDoWork;
			bgWorker.RunWorkerCompleted += ReadVCIConfigDataWorkerRunWorkerCompleted;
			bgWorker.RunWorkerAsync(password);
		}

		private void ReadVCIConfigDataWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			// The password reaches the worker through RunWorkerAsync's argument, not by reading
			// the property on the worker thread.
			var password = e.Argument as string;

			VCIConfigurationResult result;
			VCIConfigurationData configurationDataOriginal;
			// The first read keeps an unchanged copy. The second read below fills
			// ConfigurationData with a separate instance that can then be edited.
			result = VCIConfigurationData.ReadVCIConfigurationData(password, out configurationDataOriginal);
			ConfigurationDataOriginal = configurationDataOriginal;

			if (result.Success == true)
			{
				if (_keepNewVCIConfigurationData == false)
				{
					VCIConfigurationData configurationData;
					result = VCIConfigurationData.ReadVCIConfigurationData(password, out configurationData);
					ConfigurationData = configurationData;
				}
				else
				{
					// This branch relies on ConfigurationData already being set by an earlier
					// load. It only records the password that was just checked.
					ConfigurationData.OriginalConfigurationPassword = password;
				}
			}

			// When the second read runs, its result replaces the first result, so the reported
			// outcome comes from the later read.
			e.Result = result;
		}

		private void ReadVCIConfigDataWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// e.Result is only read when DoWork finished without an exception; otherwise the
			// failure is shown as an unknown error and loading stops.
			if (e.Error != null)
			{
				UnknownError = true;
				IsReadingConfiguration = false;
				return;
			}

			// The cast expects DoWork to have stored a VCIConfigurationResult.
			var result = (VCIConfigurationResult)e.Result;

			// On success IsReadingConfiguration stays true, so IsLoading stays true; only failures
			// clear it.
			if (result.Success == true)
			{
				Success = true;
			}
			else
			{
				// Codes other than these two stop loading without raising any error flag.
				switch (result.Code)
				{
					case ResultCode.WrongConfigurationPassword:
						WrongPassword = true;
						break;
					case ResultCode.UnknownError:
						UnknownError = true;
						break;
					default:
						break;
				}

				IsReadingConfiguration = false;
			}
		}

		private void StartResettingVCI()
		{
			var bgWorker = new BackgroundWorker();
			bgWorker.DoWork += ResetVCIWorkerDoWork;
			bgWorker.RunWorkerCompleted += ResetVCIWorkerRunWorkerCompleted;
			bgWorker.RunWorkerAsync();
		}

		private void ResetVCIWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			var success = VCIConfigurationData.ResetVCIConfiguration();
			e.Result = success;
		}

		private void ResetVCIWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The short-circuit means e.Result is not unboxed when the worker threw. In that case
			// the reset counts as failed.
			var success = e.Error == null && (bool)e.Result;
			IsResettingVCI = false;
			// Exactly one of ResetVCIFinished and ResetVCIError ends up true after each reset.
			ResetVCIFinished = success;
			ResetVCIError = !success;
		}		
		#endregion Private methods
	}
}
