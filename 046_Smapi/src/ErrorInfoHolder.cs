/*
 * Holds a pending error record for a native-backed object: result code, message, negative-response
 * byte, error group and error action. Every part except the message is paired with a flag that
 * says whether it was supplied. ClearCreatedError puts every part back to its default, and each
 * Set method fills one part. The throwers in this code call the clear first and then copy in only
 * the parts the caller set.
 */
using Smapi.Errors;

namespace Smapi
{
	internal unsafe partial class ErrorInfoHolder : NativeInterfaceBase, ICBaseInterface
	{
		private ScommHResult _error;
		private bool _errorIsSet;
		/// <summary>
		/// Has no flag of its own; null stands for no message.
		/// </summary>
		private string _message;
		private byte _negativeResponse;
		private bool _negativeResponseIsSet;
		private ErrorGroup _errorGroup;
		private bool _groupIsSet;
		private ErrorAction _errorAction;
		private bool _actionIsSet;

		public ErrorInfoHolder(ICS_SCOMMConfigurationHandler* nativeInterface)
			: base(nativeInterface)
		{
		}

		internal void ClearCreatedError()
		{
			_error = ScommHResult.SN_OK;
			_errorIsSet = false;
			_message = null;
			_negativeResponse = 0;
			_negativeResponseIsSet = false;
			_errorGroup = ErrorGroup.NotDefined;
			_groupIsSet = false;
			_errorAction = ErrorAction.NotDefined;
			_actionIsSet = false;
		}

		internal void SetErrorInfoError(ScommHResult hr)
		{
			_error = hr;
			_errorIsSet = true;
		}

		internal void SetErrorInfoMessage(string message)
		{
			_message = message;
		}

		internal void SetErrorInfoNegativeResponse(byte negativeResponse)
		{
			_negativeResponse = negativeResponse;
			_negativeResponseIsSet = true;
		}

		internal void SetErrorInfoErrorGroup(ErrorGroup errorGroup)
		{
			_errorGroup = errorGroup;
			_groupIsSet = true;
		}

		internal void SetErrorInfoErrorAction(ErrorAction errorAction)
		{
			_errorAction = errorAction;
			_actionIsSet = true;
		}
	}
}
