using System;

namespace Smapi.Utils
{
	/// <summary>
	/// Utility functions for SCOMM response codes.
	/// </summary>
    internal class CScommUtilities
	{
		#region Implementation of eChangeDataFormatType to ICD formats

		/// <summary>
		/// Get negative response defined code definition.
		/// </summary>
		/// <param name="responseCode">
		/// Id response code.
		/// </param>
		/// <returns>
		///		Negative response code definition.
		/// </returns>
		public static System.String GetNegativeResponseDefinition(System.Byte responseCode)
		{
			// The response byte is compared against ResponseCode values cast to byte; every value
			// in the enum is below 256, so the casts lose nothing.
			switch(responseCode)
			{										// NOTE! returns exact text string from CATEL dll
			// The texts must match the native library's strings exactly, so callers can compare
			// them; change the wording only together with it.
			case (Byte) ResponseCode.ServiceNotSupported:	// 17 -> "Service not supported."
				return "Service not supported.";
			case (Byte) ResponseCode.BusyRepeatRequest:	// 33 -> "Busy - repeat request."
				return "Busy - repeat request.";
			case (Byte) ResponseCode.RC_CNCORSE:// 34 -> "Condition not correct or request sequence error."
				return "Condition not correct or request sequence error.";
			case (Byte) ResponseCode.RC_ROOR:	// 49 -> "Request out of range."
				return "Request out of range.";
			case (Byte) ResponseCode.SecurityAccessDeniedSecurityAccessRequested:// 51 -> "Security access denied - security access requested."
				return "Security access denied - security access requested.";
			case (Byte) ResponseCode.GeneralReject:		// 16 -> "General reject."
				return "General reject.";
			case (Byte) ResponseCode.SubfunctionNotSupportedInvalidFormat:// 18 -> "Subfunction not supported - invalid format."
				return "Subfunction not supported - invalid format.";
			// The closing parenthesis in this text is part of the exact string and must stay.
			case (Byte) ResponseCode.RequestCorrectlyReceivedResponsePending:	// 120 -> "Request correctly received - response pending)."
				return "Request correctly received - response pending).";
			case (Byte) ResponseCode.RoutineNotComplete:	// 35 -> "Routine not complete or service in progress."
				return "Routine not complete or service in progress.";
			case (Byte) ResponseCode.InvalidKey:		// 53 -> "Invalid key."
				return "Invalid key.";
			case (Byte) ResponseCode.RC_ENOA:	// 54 -> "Exceeded number of attempts."
				return "Exceeded number of attempts.";
			case (Byte) ResponseCode.RequiredTimeDelayNotExpired:	// 55 -> "Required time delay not expired."
				return "Required time delay not expired.";
			case (Byte) ResponseCode.CannotDownloadNumberOfBytesRequested:// 67 -> "Cannot download number of bytes requested."
				return "Cannot download number of bytes requested.";
			case (Byte) ResponseCode.IncorrectByteCountDuringBlockTransfer:	// 121 -> "Incorrect byte count during block transfer."
				return "Incorrect byte count during block transfer.";
			case (Byte) ResponseCode.BlockTransferDataChecksumError:	// 119 -> "Block transfer data checksum error."
				return "Block transfer data checksum error.";
			case (Byte) ResponseCode.DownloadNotAccepted:	// 64 -> "Download not accepted."
				return "Download not accepted.";
			case (Byte) ResponseCode.ImproperDownloadType:	// 65 -> "Improper download type."
				return "Improper download type.";
			case (Byte) ResponseCode.CannotDownloadToSpecifiedAddress:	// 66 -> "Cannot download to specified address."
				return "Cannot download to specified address.";
			case (Byte) ResponseCode.RC_CNUNOBR:// 83 -> "Cannot upload number of bytes requested."
				return "Cannot upload number of bytes requested.";
			case (Byte) ResponseCode.UploadNotAccepted:	// 80 -> "Upload not accepted."
				return "Upload not accepted.";
			case (Byte) ResponseCode.ImproperUploadType:	// 81 -> "Improper upload type."
				return "Improper upload type.";
			case (Byte) ResponseCode.CannotUploadFromSpecifiedAddress:	// 82 -> "Cannot upload from specified address."
				return "Cannot upload from specified address.";
			case (Byte) ResponseCode.TransferSuspended:		// 113 -> "Transfer suspended."
				return "Transfer suspended.";
			case (Byte) ResponseCode.TransferAborted:		// 114 -> "Transfer aborted."
				return "Transfer aborted.";
			case (Byte) ResponseCode.RC_IAIBT:	// 116 -> "Illegal address in block transfer."
				return "Illegal address in block transfer.";
			case (Byte) ResponseCode.IllegalByteCountInBlockTransfer:	// 117 -> "Illegal byte count in block transfer."
				return "Illegal byte count in block transfer.";
			case (Byte) ResponseCode.RC_IBTT:	// 118 -> "Illegal block transfer type."
				return "Illegal block transfer type.";
			case (Byte) ResponseCode.RC_SNSIADS:// 128 -> "Service not supported in active diagnostic session."
				return "Service not supported in active diagnostic session.";
			case (Byte) ResponseCode.PeripheralConditionNotFulfilled:	// 144 -> "Peripheral condition not fulfilled."
				return "Peripheral condition not fulfilled.";
			// Any code not listed is shown as two hex digits, for example 0x12 gives "Not defined:
			// 0x12.".
			default:
				byte b = responseCode;
				return "Not defined: 0x" + b.ToString("X2") + ".";
			}
		}

		#endregion

		/// <summary>
		/// ResponseCode enumeration.
		/// </summary>
		public enum ResponseCode : short
		{
			/// <summary>
			/// The enum is declared as short but the values are used as bytes; a new value must
			/// stay at or below 255 to fit the switch above.
			/// </summary>
			PeripheralConditionNotFulfilled				= 144,
			RC_SNSIADS									= 128,
			IncorrectByteCountDuringBlockTransfer		= 121,
			RequestCorrectlyReceivedResponsePending		= 120,
			BlockTransferDataChecksumError				= 119,
			RC_IBTT										= 118,
			IllegalByteCountInBlockTransfer				= 117,
			RC_IAIBT									= 116,
			TransferAborted								= 114,
			TransferSuspended							= 113,
			RC_CNUNOBR									= 83,
			CannotUploadFromSpecifiedAddress			= 82,
			ImproperUploadType							= 81,
			UploadNotAccepted							= 80,
			CannotDownloadNumberOfBytesRequested		= 67,
			CannotDownloadToSpecifiedAddress			= 66,
			ImproperDownloadType						= 65,
			DownloadNotAccepted							= 64,
			RequiredTimeDelayNotExpired					= 55,
			RC_ENOA										= 54,
			InvalidKey									= 53,
			SecurityAccessDeniedSecurityAccessRequested	= 51,
			RC_ROOR										= 49,
			RoutineNotComplete							= 35,
			RC_CNCORSE									= 34,
			BusyRepeatRequest							= 33,
			SubfunctionNotSupportedInvalidFormat		= 18,
			ServiceNotSupported							= 17,
			GeneralReject								= 16
		}
	}
}
