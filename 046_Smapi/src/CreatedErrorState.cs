/*
 * Holds error details set by hand for an ECU wrapper: a result code, message, negative response
 * byte, error group and action. Each value has an is-set flag except the message, where null means
 * unset. ClearCreatedError returns all of them to the unset state.
 */
using System.Runtime.InteropServices;

using Smapi.Errors;

namespace Smapi
{
	/// <summary>
	/// Keeps error information that has been created manually for an ECU.
	/// </summary>
	internal partial class CreatedErrorState : EcuHandle, ICBaseInterface
	{
		/// <summary>
		/// Each value field is paired with a flag so that a value equal to its default, such as a
		/// negative response of 0, can still be told apart from one that was never set.
		/// </summary>
		private ScommHResult _error;
		private bool _errorIsSet;
		private string _message;
		private byte _negativeResponse;
		private bool _negativeResponseIsSet;
		private ErrorGroup _errorGroup;
		private bool _groupIsSet;
		private ErrorAction _errorAction;
		private bool _actionIsSet;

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

			return;
		}

		internal void SetErrorInfoError(ScommHResult hr)
		{
			_error = hr;
			_errorIsSet = true;

			return;
		}

		internal void SetErrorInfoMessage(string message)
		{
			_message = message;

			return;
		}

		internal void SetErrorInfoNegativeResponse(byte negativeResponse)
		{
			_negativeResponse = negativeResponse;
			_negativeResponseIsSet = true;

			return;
		}

		internal void SetErrorInfoErrorGroup(ErrorGroup errorGroup)
		{
			_errorGroup = errorGroup;
			_groupIsSet = true;

			return;
		}

		internal void SetErrorInfoErrorAction(ErrorAction errorAction)
		{
			_errorAction = errorAction;
			_actionIsSet = true;

			return;
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			base.Dispose(disposing);

			return;
		}
	} //End of class CreatedErrorState.
} //End of namespace Smapi.
