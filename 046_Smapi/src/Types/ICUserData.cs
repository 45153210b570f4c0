using Smapi.Errors;

using System;

namespace Smapi.Types
{
	/// <summary>
	/// BaseType interface for SMAPI User Data class.
	/// </summary>
	public interface ICUserData
		: ICBaseInterface
	{
		/// <summary>
		/// The unit of the data, such as "mph" (empty if not supported).
		/// </summary>
		String Unit { get; }

		/// <summary>
		/// The name of the data, such as "Brake".
		/// </summary>
		String Name { get; }

		/// <summary>
		/// The description of the data, like "Brake pedal con-nected".
		/// </summary>
		String Description { get; }

		/// <summary>
		/// The type of data, like "String", "Short" or "ByteVector".
		/// </summary>
		String DataType { get; }

		/// <summary>
		/// An enumeration of UserDataType to be used for retrieving the
		/// data value in a "non-string" mode for optimal performance.
		/// </summary>
		UserDataType DataTypeAsEnum { get; }

		/// <summary>
		/// The data's value in string format.
		/// </summary>
		String Value { get; }

		/// <summary>
		/// numberOfDigits sets how many digits the value text has.
		/// </summary>
		String GetValue(Int32 numberOfDigits);

		/// <summary>
		/// Sets the value of the data.
		/// </summary>
		ScommHResult SetValue(String value);

		/// <summary>
		/// The raw data stored in ICUserData.
		/// </summary>
		/// <returns>The raw data.</returns>
		ScommHResult GetRawData(out Byte[] rawData);

		/// <summary>
		/// Sets the raw data of ICUserData.
		/// </summary>
		/// <param name="rawData">The raw data to set.</param>
		/// <returns>Returns a HRESULT indicating success or failure.</returns>
		ScommHResult SetRawData(Byte[] rawData);

		/// <summary>
		/// The status of the data.
		/// </summary>
		UserDataStatus Status { get; }

		/// <summary>
		/// Returns a separate ICUserData.
		/// </summary>
		ICUserData Clone();

		/// <summary>
		/// Sets the descriptive fields only, not the value.
		/// </summary>
		void SetDataInfo(String name, String unit, String description);

		/// <summary>
		/// Accessors for the value seen as state or enum data.
		/// </summary>
		ICIxranoState GetStateInterface();
		ICEnum GetEnumInterface();

		#region Value Type Enumeration

		/// <summary>
		/// Error is 0, so a zero value counts as Error.
		/// </summary>
		public enum UserDataType
			: Int32
		{
			Error,
			String,
			ByteVector,
			IxranoState,
			Enum,
			Float,
			Double,
			Short,
			Int,
			Long,
			Bool,
			UShort,
			UInt,
			ULong
		}
		#endregion

		#region Status Enumeration
		public enum UserDataStatus
			: Int32
		{

			/// <summary>
			/// 0x80070057 is the standard E_INVALIDARG HRESULT, cast unchecked because it does not
			/// fit a positive Int32.
			/// </summary>
			InvalidArg = unchecked((Int32)0x80070057),
			NotValidData = 17,
			ErrorData = 16,
			OK = 0
		}
		#endregion
	}
}
