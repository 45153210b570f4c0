using Smapi.Errors;

using System;
using System.Runtime.InteropServices;

namespace Smapi.Types
{
	/// <summary>
	/// A fault to be stored in the EMC.
	/// </summary>
	public interface ICDtc
		: ICBaseInterface
	{
		/// <summary>
		/// The error code itself.
		/// </summary>
		Smapi.Types.ICDtc.ErrorCodeType Type { get; }

		/// <summary>
		/// A string representation of the error code (example "P1234").
		/// </summary>
		String TypeString { get; }

		/// <summary>
		/// The fault identifier (in hexadecimal, which has 32-bits max length).
		/// Must be used for inserting new faults in the EMC with the ICEcu::AddDtc method.
		/// </summary>
		UInt32 Identity { get; }

		/// <summary>
		/// A string representation of the identity.
		/// The identity (in hexadecimal, which has a maximum length of 32 bits).
		/// </summary>
		String IdentityString { get; }

		/// <summary>
		/// The fault severity classification.
		/// Must be used for inserting new faults in the EMC with the ICEcu::AddDtc method.
		/// </summary>
		UInt32 Severity { get; }

		/// <summary>
		/// String representation of the fault severity classification.
		/// </summary>
		String SeverityString { get; }

		/// <summary>
		/// A string description of the severity.
		/// </summary>
		String SeverityDescrString { get; }

		/// <summary>
		/// The fault error class.
		/// Must be used for inserting new faults in the EMC with the ICEcu::AddDtc method.
		/// </summary>
		UInt32 Class { get; }

		/// <summary>
		/// String representation of the error class.
		/// </summary>
		String ClassString { get; }

		/// <summary>
		/// String description of error class.
		/// </summary>
		String ClassDescrString { get; }

		/// <summary>
		/// StatusString gives the same value as text.
		/// </summary>
		UInt32 Status { get; }
		String StatusString { get; }

		/// <summary>
		/// Flags returned as one-byte bools.
		/// </summary>
		bool IsActive { [return: MarshalAs(UnmanagedType.U1)] get; }

		bool IsInActive { [return: MarshalAs(UnmanagedType.U1)] get; }

		bool IsPending { [return: MarshalAs(UnmanagedType.U1)] get; }

		bool IsPotential { [return: MarshalAs(UnmanagedType.U1)] get; }

		/// <summary>
		/// Signed 16 bits, so the count cannot go above 32767.
		/// </summary>
		Int16 OccurCount { get; }
		String OccurCountString { get; }
		/// <summary>
		/// Every field is returned as an Int16 through the out parameters, year included.
		/// </summary>
		ScommHResult GetTimeStamp(out Int16 hour, out Int16 minute, out Int16 second, out Int16 year, out Int16 month, out Int16 day);
		String TimeStamp { get; }

		/// <summary>
		/// The description of the the fault's origin (may be NULL).
		/// </summary>
		String Description { get; }

		/// <summary>
		/// Returns a separate ICDtc.
		/// </summary>
		Smapi.Types.ICDtc Clone();

		#region Value Type Enumeration

		/// <summary>
		/// Identifies the type of fault (the PID).
		/// - DTC is like P1234.
		/// - DEC is like 1234.
		/// - WWH_OBD (not used for earlier generation ECU's).
		/// </summary>
		public enum ErrorCodeType
			: Int32
		{
			/// <summary>
			/// Unknown is -1 so that it stays apart from the real codes, which start at 0.
			/// </summary>
			Unknown = -1,
			WWH_OBD = 2,
			DEC = 1,
			DTC = 0,
		}

		#endregion

		/// <summary>
		/// The unparsed bytes behind this fault.
		/// </summary>
		ScommHResult GetRawData(out Byte[] rawData);
	}
}
