using System.Runtime.InteropServices;
using System.Security;

namespace Ixrano.Sdp.BriraRen.Managed
{
	/// <summary>
	/// This class represents the data returned with request for ECU information using IBriraRen class.
	/// </summary>
	public class EcuInfo: IEcuInfo
	{
		private string _EcuFamily;
		private string _EcuAssy;
		private string _HwAssy;
		private string _ConversionPartNo;		
		private bool _InBoot;

		/// <summary>
		/// Parameter order differs from field order: ConversionPartNo comes third, HwAssy fourth,
		/// so callers must not swap them.
		/// </summary>
		public EcuInfo(string EcuFamily,string ecuAssy, string ConversionPartNo, string HwAssy, [MarshalAs(UnmanagedType.U1)] bool inBoot)
		{
			_EcuFamily = EcuFamily;
			_EcuAssy = ecuAssy;
			_HwAssy = HwAssy;
			_ConversionPartNo = ConversionPartNo;
			// The U1 attribute marshals the flag as a single byte, which matters when this
			// constructor is called across the native boundary.
			_InBoot = inBoot;
		}

		public EcuInfo(string EcuFamily,string ecuAssy, string HwAssy, [MarshalAs(UnmanagedType.U1)] bool inBoot)
		{
			_EcuFamily = EcuFamily;
			_EcuAssy = ecuAssy;
			_HwAssy = HwAssy;
			// Overloads without a conversion part number store an empty string rather than null,
			// so ConversionPartNo is non-null when built by these constructors.
			_ConversionPartNo = "";
			_InBoot = inBoot;
		}

		public EcuInfo(string EcuFamily,string ecuAssy, string HwAssy)
		{
			_EcuFamily = EcuFamily;
			_EcuAssy = ecuAssy;
			_HwAssy = HwAssy;
			_ConversionPartNo = "";
			// This overload always starts outside boot mode.
			_InBoot = false;
		}
		
		#region Members
		/// <summary>
		/// Provides reading and writing to the ECU Family (Ex:930 122)
		/// </summary>
		public virtual string EcuFamily
		{
			set
			{
				_EcuFamily = value;
			}
			get
			{
				return _EcuFamily;
			}
		}

		/// <summary>
		/// Provides reading and writing to the ECU Assembly (Ex:1850293)
		/// </summary>
		public virtual string EcuAssy
		{
			set
			{
				_EcuAssy = value;
			}
			get
			{
				return _EcuAssy;
			}
		}

		/// <summary>
		/// Provides reading and writing to the ECU Hardware Assembly (Ex:2247972)
		/// </summary>
		public virtual string HwAssy
		{
			set
			{
				_HwAssy = value;
			}
			get
			{
				return _HwAssy;
			}
		}

		/// <summary>
		/// Provides reading and writing to the ECU Conversion Part No
		/// </summary>
		public virtual string ConversionPartNo
		{
			set
			{
				_ConversionPartNo = value;
			}
			get{
				return _ConversionPartNo;
			}
		}

		/// <summary>
		/// Provides reading and writing to the value returned by ecuInfo, true if the ECU is in bootmode
		/// </summary>
		public virtual bool InBoot
		{
			// Both accessors marshal the flag as one byte so native callers see the same size in
			// each direction.
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_InBoot = value;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _InBoot;
			}
		}

		#endregion
	}
}
