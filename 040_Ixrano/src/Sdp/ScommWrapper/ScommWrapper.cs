/*
 * Turns native device, key, license and reconfiguration data from the sops types into managed
 * objects. IcsVCIInfo and IcsUSBKeyInfo copy a native struct into read-only properties once, at
 * construction, and print them as tab-aligned text. The other classes keep a raw native pointer
 * instead. IcsLicenseInUse and IcsReconfig share one lifetime pattern. Their constructor sets a
 * flag only after its own setup succeeds, and a finally block disposes the base object if the flag
 * stayed false. Their Dispose override runs its own cleanup first, then base Dispose from a
 * finally block. The static Marshal methods convert an IntPtr into a wrapper.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using sops;

namespace Ixrano.Sdp.ScommWrapper
{
	/// <summary>
	/// Immutable snapshot of one native VCI info record. Every field is filled once by a
	/// constructor and is exposed only through getters.
	/// </summary>
	public class IcsVCIInfo
	{
		private UInt32 _version;
		/// <summary>
		/// Signed 16-bit, matching the native channel field directly, so it is stored without a
		/// cast.
		/// </summary>
		private Int16 _channel;
		private String _name;
		private String _serialNo;
		private String _firmwareRevision;
		private String _hardwareRevision;
		private String _id;
		private String _apiProductVersion;
		private String _apiDllVersion;
		private String _driverProductVersion;
		private String _driverDllVersion;
		private String _manufacturerName;
		private String _deviceDescription;
		private String _secondDriverProductVersion;
		private String _secondDriverDllVersion;
		private String _secondDriverDllType;
		private String _devicePhysicalPosition;
		private String _configuredName;
		private UInt32 _connectionType;
		private UInt32 _channelQuality;
		private UInt32 _roundTripTime;

		/// <summary>
		/// Empty record: version 3, every string empty and every number zero. Readers and ToString
		/// get empty text rather than null for a record never read from native memory.
		/// </summary>
		public IcsVCIInfo()
		{
			this._version = 3;
			this._channel = 0;
			this._name = string.Empty;
			this._serialNo = string.Empty;
			this._firmwareRevision = string.Empty;
			this._hardwareRevision = string.Empty;
			this._id = string.Empty;
			this._apiProductVersion = string.Empty;
			this._apiDllVersion = string.Empty;
			this._driverProductVersion = string.Empty;
			this._driverDllVersion = string.Empty;
			this._manufacturerName = string.Empty;
			this._deviceDescription = string.Empty;
			this._secondDriverProductVersion = string.Empty;
			this._secondDriverDllVersion = string.Empty;
			this._secondDriverDllType = string.Empty;
			this._devicePhysicalPosition = string.Empty;
			this._configuredName = string.Empty;
			this._connectionType = 0;
			this._channelQuality = 0;
			this._roundTripTime = 0;
		}

		/// <summary>
		/// Precondition: vciInfo points to a live native struct, and each string member points to
		/// null-terminated ANSI text. PtrToStringAnsi copies each string up to its terminator, so
		/// the object no longer depends on the native memory once this constructor returns.
		/// </summary>
		public unsafe IcsVCIInfo(_SC_VCIInfo *vciInfo)
		{
			// The native version, connection type, quality and round-trip fields are cast to
			// UInt32 to fit the unsigned managed fields.
			this._version = (UInt32)vciInfo->version;
			this._channel = vciInfo->channel;
			this._name = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->name));
			this._serialNo = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->serialNo));
			this._firmwareRevision = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->firmwareRevision));
			this._hardwareRevision = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->hardwareRevision));
			this._id = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->id));
			this._apiProductVersion = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->apiProductVersion));
			this._apiDllVersion = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->apiDllVersion));
			this._driverProductVersion = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->driverProductVersion));
			this._driverDllVersion = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->driverDllVersion));
			this._manufacturerName = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->manufacturerName));
			this._deviceDescription = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->deviceDescription));
			this._secondDriverProductVersion = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->secondDriverProductVersion));
			this._secondDriverDllVersion = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->secondDriverDllVersion));
			this._secondDriverDllType = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->secondDriverDllType));
			this._devicePhysicalPosition = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->devicePhysicalPosition));
			this._configuredName = Marshal.PtrToStringAnsi(new IntPtr(vciInfo->configuredName));
			this._connectionType = (UInt32)vciInfo->connectionType;
			this._channelQuality = (UInt32)vciInfo->channelQuality;
			this._roundTripTime = (UInt32)vciInfo->roundTripTime;
		}

		public UInt32 Version { get { return this._version; } }
		public Int16 Channel { get { return this._channel; } }
		public String Name { get { return this._name; } }
		public String SerialNo { get { return this._serialNo; } }
		public String FirmwareRevision { get { return this._firmwareRevision; } }
		public String HardwareRevision { get { return this._hardwareRevision; } }
		public String Id { get { return this._id; } }
		public String ApiProductVersion { get { return this._apiProductVersion; } }
		public String ApiDllVersion { get { return this._apiDllVersion; } }
		public String DriverProductVersion { get { return this._driverProductVersion; } }
		public String DriverDllVersion { get { return this._driverDllVersion; } }
		public String ManufacturerName { get { return this._manufacturerName; } }
		public String DeviceDescription { get { return this._deviceDescription; } }
		public String SecondDriverProductVersion { get { return this._secondDriverProductVersion; } }
		public String SecondDriverDllVersion { get { return this._secondDriverDllVersion; } }
		public String SecondDriverDllType { get { return this._secondDriverDllType; } }
		public String DevicePhysicalPosition { get { return this._devicePhysicalPosition; } }
		public String ConfiguredName { get { return this._configuredName; } }
		public UInt32 ConnectionType { get { return this._connectionType; } }
		public UInt32 ChannelQuality { get { return this._channelQuality; } }
		public UInt32 RoundTripTime { get { return this._roundTripTime; } }

		/// <summary>
		/// Builds one "Label : value" line per field, joined by CRLF. Tabs after each label line up
		/// the colons in fixed-width output. The driver product and DLL versions are printed under
		/// the kernel-driver labels.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			
			UInt32 version = this._version;
			// The first line has no leading CRLF, so the text neither starts nor ends with a line
			// break.
			sb.AppendFormat("Version\t\t\t\t: {0}", version.ToString());
			sb.AppendFormat("\r\nChannel\t\t\t\t: {0}", this._channel);
			sb.AppendFormat("\r\nManufacturerName\t\t: {0}", this._manufacturerName);
			sb.AppendFormat("\r\nName\t\t\t\t: {0}", this._name);
			sb.AppendFormat("\r\nDeviceDescription\t\t: {0}", this._deviceDescription);
			sb.AppendFormat("\r\nSerialNo\t\t\t: {0}", this._serialNo);
			sb.AppendFormat("\r\nFirmwareRevision\t\t: {0}", this._firmwareRevision);
			sb.AppendFormat("\r\nHardwareRevision\t\t: {0}", this._hardwareRevision);
			sb.AppendFormat("\r\nId\t\t\t\t: {0}", this._id);
			sb.AppendFormat("\r\nApiProductVersion\t\t: {0}", this._apiProductVersion);
			sb.AppendFormat("\r\nApiDllVersion\t\t\t: {0}", this._apiDllVersion);
			sb.AppendFormat("\r\nSecondDriverProductVersion\t: {0}", this._secondDriverProductVersion);
			sb.AppendFormat("\r\nSecondDriverDllVersion\t\t: {0}", this._secondDriverDllVersion);
			sb.AppendFormat("\r\nSecondDriverDllType\t\t: {0}", this._secondDriverDllType);
			sb.AppendFormat("\r\nKernalDriverProductVersion\t: {0}", this._driverProductVersion);
			sb.AppendFormat("\r\nKernelDriverDllVersion\t\t: {0}", this._driverDllVersion);
			sb.AppendFormat("\r\nDevicePhysicalPosition\t\t: {0}", this._devicePhysicalPosition);
			sb.AppendFormat("\r\nConfiguredName\t\t: {0}", this._configuredName);
			UInt32 connectionType = this._connectionType;
			sb.AppendFormat("\r\nConnectionType\t\t: {0}", connectionType.ToString());
			UInt32 channelQuality = this._channelQuality;
			sb.AppendFormat("\r\nChannelQuality (%)\t\t: {0}", channelQuality.ToString());
			UInt32 roundTrip = this._roundTripTime;
			sb.AppendFormat("\r\nRoundTripTime (ms)\t\t: {0}", roundTrip.ToString());

			return sb.ToString();
		}
	}

	/// <summary>
	/// Snapshot of one native USB key record, copied at construction like IcsVCIInfo.
	/// </summary>
	public class IcsUSBKeyInfo
	{
		private UInt32 _version;
		private String _serialNo;
		private String _ixranoNo;
		private Int32 _rights;
		private Int32 _keyVersion;
		private Int32 _keyActive;
		private Int32 _batteryStatus;
		private String _dateTime;

		/// <summary>
		/// Default record: version 3, empty strings and zero counters.
		/// </summary>
		public IcsUSBKeyInfo()
		{
			this._version = 3;
			this._serialNo = string.Empty;
			this._ixranoNo = string.Empty;
			this._rights = 0;
			this._keyVersion = 0;
			this._keyActive = 0;
			this._batteryStatus = 0;
			this._dateTime = string.Empty;
		}

		/// <summary>
		/// Precondition: usbKeyInfo points to a valid struct whose serial number, number and date
		/// members point to null-terminated ANSI text. Those are copied into managed strings; the
		/// integer members are assigned as they are.
		/// </summary>
		public unsafe IcsUSBKeyInfo(_SC_UsbKeyInfo *usbKeyInfo)
		{
			this._version = (UInt32)usbKeyInfo->version;
			this._serialNo = Marshal.PtrToStringAnsi(new IntPtr(usbKeyInfo->serialNo));
			this._ixranoNo = Marshal.PtrToStringAnsi(new IntPtr(usbKeyInfo->ixranoNo));
			this._rights = usbKeyInfo->rights;
			this._keyVersion = usbKeyInfo->keyVersion;
			this._keyActive = usbKeyInfo->keyActive;
			this._batteryStatus = usbKeyInfo->batteryStatus;
			this._dateTime = Marshal.PtrToStringAnsi(new IntPtr(usbKeyInfo->dateTime));
		}

		public UInt32 Version { get { return this._version; } }
		public String SerialNo { get { return this._serialNo; } }
		public String IxranoNo { get { return this._ixranoNo; } }
		public String DateTime { get { return this._dateTime; } }
		public Int32 KeyVersion { get { return this._keyVersion; } }
		public Int32 KeyActive { get { return this._keyActive; } }
		public Int32 BatteryStatus { get { return this._batteryStatus; } }

		/// <summary>
		/// Prints only the version and serial number, as two CRLF-separated, tab-aligned lines; the
		/// other fields do not appear.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			UInt32 version = this._version;
			sb.AppendFormat("Version\t\t\t\t: {0}", version.ToString());
			sb.AppendFormat("\r\nSerialNo\t\t\t: {0}", this._serialNo);

			return sb.ToString();
		}
	}
	
	public partial class IcsLicenseInUse : IcsLicense
	{
		/// <summary>
		/// Native record this wrapper was built from. The same address is handed to the base class
		/// as an ICS_License*.
		/// </summary>
		unsafe private ICS_LicenseInUse* _licenseInUse;

		/// <summary>
		/// Reinterprets the raw address as an ICS_LicenseInUse pointer. The caller must pass a
		/// pointer to that struct, because no type check is possible here.
		/// </summary>
		public static unsafe IcsLicenseInUse Marshal(IntPtr from)
		{
			return new IcsLicenseInUse((ICS_LicenseInUse*)from.ToPointer());
		}
		
		/// <summary>
		/// doThrow becomes true only after the field is set. If anything in the try block throws,
		/// the finally block sees false and disposes the base object, so a half-built instance does
		/// not keep base resources.
		/// </summary>
		public unsafe IcsLicenseInUse(ICS_LicenseInUse* licenseInUse)
			: base((ICS_License*)licenseInUse)
		{
			bool doThrow = false;
			try
			{
				this._licenseInUse = licenseInUse;
				doThrow = true;
			}
			finally
			{
				if (doThrow == false)
				{
					base.Dispose(true);
				}
			}
		}

		private void TheActualDestructorCode_Mine()
		{
			this.FinalizeCode_Mine();
		}

		/// <summary>
		/// Both paths run FinalizeCode_Mine: directly when finalizing, or through
		/// TheActualDestructorCode_Mine when disposing. The base Dispose call sits in finally, so
		/// base cleanup still runs with the matching flag if the derived cleanup throws.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.TheActualDestructorCode_Mine();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					this.FinalizeCode_Mine();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}

	/// <summary>
	/// Holds a native IIxranoState pointer together with an integer value and its text form.
	/// </summary>
	public class IxranoState
	{
		unsafe private IIxranoState* _ixranoState;
		/// <summary>
		/// Starts at -1 and an empty string until something assigns them.
		/// </summary>
		int _value = -1;
		string _valueAsString = String.Empty;

		public unsafe IxranoState(IIxranoState* ixranoState)
		{
			this._ixranoState = ixranoState;
		}

		/// <summary>
		/// Returns the stored text field directly; it does not query the native pointer.
		/// </summary>
		public string SignalStausAsString()
		{
			return _valueAsString;
		}
	}
}

namespace Ixrano.Sdp.ScommWrapper
{
	/// <summary>
	/// Keeps the native IXpc pointer it is given; nothing else in this class reads or frees it.
	/// </summary>
	public class IcsXpc
	{
		unsafe private sops.IXpc *_xpc;

		public unsafe IcsXpc(sops.IXpc *xpc)
		{
			this._xpc = xpc;
		}
	}

	public partial class IcsReconfig : ReconfigBase
	{
		/// <summary>
		/// Set to zero in the constructor before InitFromSCOMM runs, so initialization starts from
		/// a known count.
		/// </summary>
		private int reinitCount;

		private string _description;
		private string _id;
		private string[] _range;
		private String _resolution;
		private UInt16 _status;
		private UInt16 _type;
		private String _unit;
		private String _value;

		/// <summary>
		/// Same guard as IcsLicenseInUse: if reinitCount setup or InitFromSCOMM throws, doThrow
		/// stays false and the finally block disposes the base object.
		/// </summary>
		public unsafe IcsReconfig(sops.IReconfig *ireconfig)
			: base(ireconfig)
		{
			bool doThrow = false;
			try
			{
				this.reinitCount = 0;
				this.InitFromSCOMM();
				doThrow = true;
			}
			finally
			{
				if (doThrow == false)
					base.Dispose(true);
			}
		}

		private void TheActualDestructorCode_Mine()
		{
		}

		/// <summary>
		/// The caller must pass the address of a native IReconfig. The pointer is cast and wrapped,
		/// and the new instance loads its values through the constructor.
		/// </summary>
		public static unsafe IcsReconfig Marshal(IntPtr from)
		{
			return new IcsReconfig((sops.IReconfig *)from.ToPointer());
		}

		public String Description
		{
			get
			{
				// The getter calls GetPropertyTracker with the property name before returning the
				// cached field.
				this.GetPropertyTracker("Description");
                return _description;
			}

			private set
			{
				this.SetValue(ref _description, value, "Description");
			}
		}
		public String Id
		{
			get
			{
				this.GetPropertyTracker("Id");
				return this._id;
			}

			private set
			{
				// Null is rejected with ArgumentNullException before SetValue runs, so the Id
				// field can never be set to null through this setter.
				if (value == null)
				{
					throw new System.ArgumentNullException("IcsReconfig::Id: Value can not be null");
				}

				this.SetValue(ref this._id, value, "Id");
			}
		}
		public String[] Range
		{
			get
			{
				this.GetPropertyTracker("Range");
				return this._range;
			}

			private set
			{
				// The first check is a reference comparison; content equality is decided below.
				if (this._range != value)
				{
					//  Array largest than 0. eg. not an empty array
					if ((this._range != null) && (value != null))
					{
						// Two non-empty arrays of the same length are compared element by element
						// with string equality. For example, replacing {"0","10"} with a new
						// {"0","10"} array returns early, and SetValue is not called. Empty
						// arrays, null on either side, or a different length always go through
						// SetValue.
						if (this._range.Length == value.Length && this._range.Length > 0)
						{
							bool equalArrays = true;
							for (int i = 0; i < this._range.Length; ++i)
							{
								if (this._range[i] != value[i])
								{
									equalArrays = false;
									break;
								}
							}

							if (equalArrays == true)
								return;
						}
					}

					this.SetValue(ref this._range, value, "Range");
				}
			}
		}
		/// <summary>
		/// These setters store the value and raise OnPropertyChanged only when it differs. Strings
		/// are compared by content, so assigning equal text raises no notification. Unlike
		/// Description, Id and Range, their getters do not call GetPropertyTracker.
		/// </summary>
		public String Resolution { get { return this._resolution; } private set { if (this._resolution != value) { this._resolution = value; this.OnPropertyChanged("Resolution"); } } }
		public UInt16 Status { get { return this._status; } private set { if (this._status != value) { this._status = value; this.OnPropertyChanged("Status"); } } }
		public UInt16 Type { get { return this._type; } private set { if (this._type != value) { this._type = value; this.OnPropertyChanged("Type"); } } }
		public String Unit { get { return this._unit; } private set { if (this._unit != value) { this._unit = value; this.OnPropertyChanged("Unit"); } } }
		/// <summary>
		/// Read-only, with no tracker call; the field can only be assigned from inside the class.
		/// </summary>
		public String Value { get { return this._value; } }

		/// <summary>
		/// When disposing, the local cleanup runs first, then base Dispose(true) from finally. When
		/// finalizing, the local cleanup is skipped and the base class is told it is not disposing.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.TheActualDestructorCode_Mine();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
