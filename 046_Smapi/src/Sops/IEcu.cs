using System;
using System.Collections.Generic;
using Smapi.Errors;

namespace Smapi.Sops
{
	/// <summary>
	/// Interface to the Sops ECU node.
	/// </summary>
	public interface IEcu
		: ICBase
	{
		/// <summary>
		/// Adds a fault parameter to the ECU node.
		/// </summary>
		/// <param name="name">The name of the fault parameter.</param>
		/// <param name="value">The value of the fault parameter.</param>
		/// <returns>A HRESULT indicating success or failure.</returns>
		ScommHResult AddFp(String name, String value);

		/// <summary>
		/// Removes the specified fault parameter from the ECU node.
		/// </summary>
		/// <param name="name">The name of the fault parameter to remove.</param>
		/// <returns>A HRESULT indicating success or failure.</returns>
		ScommHResult RemoveFp(String name);

		/// <summary>
		/// Gets the specified fault parameter from the ECU node.
		/// </summary>
		/// <param name="name">The name of the fault parameter to retrieve.</param>
		/// <param name="fp">The IEcuParameter interface of the specified fault parameter.</param>
		/// <returns>A HRESULT indicating success or failure.</returns>
		ScommHResult GetFp(String name, out IEcuParameter fp);

		/// <summary>
		/// Gets a dictionary containing all the fault parameters in the ECU node.
		/// </summary>
		/// <param name="fps">The dictionary containing all fault parameters in the ECU node.</param>
		/// <returns>A HRESULT indicating success or failure.</returns>
		ScommHResult GetFps(out Dictionary<String, IEcuParameter> fps);

		/// <summary>
		/// The ECU's CAN address.
		/// </summary>
		Byte Address { get; }

		/// <summary>
		/// The name of the ECU (e.g. GEM16).
		/// </summary>
		String EcuName { get; }

		/// <summary>
		/// The ECU's family (e.g. BEGEM).
		/// </summary>
		String EcuFamily { get; }

		/// <summary>
		/// The checksum of the ECU's configuration.
		/// </summary>
		uint ConfigChecksum { get; set; }

		/// <summary>
		/// The vehicle specific part number.
		/// </summary>
		String CplNo { get; }

		#region Fault Parameter Interface

		/// <summary>
		/// Interface to the ECU node's fault parameters.
		/// </summary>
		public interface IEcuParameter : ICBase
		{
			/// <summary>
			/// The name of the fault parameter.
			/// </summary>
			String Name { get; }

			/// <summary>
			/// The value of the fault parameter.
			/// </summary>
			String Value { get; }

			/// <summary>
			/// Sets the value of this fault parameter.
			/// </summary>
			/// <param name="value">The new value.</param>
			/// <returns>A HRESULT indicating success or failure.</returns>
			ScommHResult SetValue(String value);

			/// <summary>
			/// Raw status code of the value; StatusAsEnum gives the same value as a StatusEnum.
			/// </summary>
			UInt16 Status { get; }

			/// <summary>
			/// Values with no StatusEnum member still cast without error, so callers should handle
			/// unnamed values.
			/// </summary>
			StatusEnum StatusAsEnum { get; }
			UInt16 Type { get; }
			String Description { get; }
			String Unit { get; }
			/// <summary>
			/// Range is returned through an out array so that failure can be reported in the result
			/// code.
			/// </summary>
			ScommHResult GetRange(out string[] range);
			String Resolution { get; }
			String DefaultValue { get; }
			/// <summary>
			/// Kept as a string; ICFingerPrint gives the structured fields.
			/// </summary>
			String FingerPrint { get; }
			#region Value Status Enumeration
			/// <summary>
			/// FP Status indicating whether the FP value is
			/// faulty or not.
			/// SERVICE_DATA_READ_ONLY		0x0004 
			/// SERVICE_DATA_SCN_VALUE		0x0003     
			///	SERVICE_DATA_VALUE_OUT_OF_RANGE	0x0002
			/// SERVICE_DATA_VALUE_NOT_VALID	0x0001 
			///	OK						0x0000 
			///	SERVICE_DATA_UNKNOWN_VERSION, (ERROR) 
			/// </summary>
			public enum StatusEnum : ushort
			{
				/// <summary>
				/// The numeric values mirror the native status codes listed above, so they must not
				/// be renumbered.
				/// </summary>
				ReadOnly = 4,
				ValueUndefined = 3,
				ValueOutOfRange = 2,
				NotValid = 1,
				OK = 0,
				/// <summary>
				/// ushort.MaxValue marks that no status could be read, as distinct from any real
				/// native code.
				/// </summary>
				InformationNotAvailable = ushort.MaxValue
			}
			#endregion
		}

		#endregion
	}
}
