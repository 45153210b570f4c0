/*
 * Gathers and raises error details for a CProduct target. UpdateErrorInformation resets the
 * outputs and the target's record, copies caller-set parts into the target, then reads the
 * target's error info into the ref outputs. The Handle methods build function exceptions and
 * always throw them. Unlike the ECU throwers, the product is treated as ICCommonEcu only if it
 * implements that interface.
 */
using Smapi.Errors;

namespace Smapi.Utils
{
	internal abstract class ProductErrorThrower : BaseExceptionThrower
	{
		private CProduct _target;

		protected ProductErrorThrower(CProduct target)
		{
			_target = target;
		}

		protected override void UpdateErrorInformation(ScommHResult hr, ref string message, ref ErrorGroup errorGroup, ref ErrorAction errorAction, ref byte negativeResponseCode)
		{
			ICErrorInfo pErrorInfo = null;

			// Set to default
			_target.ClearCreatedError();
			message = string.Empty;
			errorGroup = ErrorGroup.NotDefined;
			errorAction = ErrorAction.NotDefined;
			negativeResponseCode = 0;

			// Check if user has set parameters
			if (_errorIsCreated == true)
			{
				_target.SetErrorInfoError(hr);
				if (hr != ScommHResult.SN_FALSE)
				{
					// Always passes 0, the value assigned just above, not a negative response from
					// the caller.
					_target.SetErrorInfoNegativeResponse(negativeResponseCode);
				}
			}
			if (_message != null)
			{
				_target.SetErrorInfoMessage(_message);
			}
			if (_groupIsSet == true)
			{
				_target.SetErrorInfoErrorGroup(_errorGroup);
			}
			if (_actionIsSet == true)
			{
				_target.SetErrorInfoErrorAction(_errorAction);
			}

			// Get error information from scomm
			_target.GetErrorInfo(out pErrorInfo);

			// If we have error iformation
			if (pErrorInfo != null)
			{
				message = pErrorInfo.What;
				errorGroup = pErrorInfo.ErrorGroup;
				errorAction = pErrorInfo.ErrorAction;
				negativeResponseCode = pErrorInfo.NegativeResponse;
			}

			ClearErrorInfo();
		}

		protected override void HandleFunctionError(string message, ErrorGroup errorGroup, ErrorAction errorAction)
		{
			// message must not be null, because Equals is called on it.
			if (message.Equals(string.Empty) == true || message.Equals("No Info") == true)
			{
				message = "ECU-function indicates an error.";
			}

			FunctionErrorException e;
			// The as cast yields null when the product does not implement ICCommonEcu, and the
			// exception then lacks the last function error and its text.
			ICCommonEcu target = _target as ICCommonEcu;
			if (target != null)
			{
				e = new FunctionErrorException(message, errorGroup, errorAction, 
					target.LastErrorInFunction, target.LastErrorStringInFunction);
			}
			else
			{
				e = new FunctionErrorException(message, errorGroup, errorAction);
			}
			e.SourceMethod = this.GetCallingMethodName();

			throw e;
		}

		protected override void HandleFunctionFailedResultError(
			string message, ErrorGroup errorGroup, ErrorAction errorAction)
		{
			if (message.Equals(string.Empty) == true || message.Equals("No Info") == true)
			{
				message = "ECU-function failed with an available result.";
			}

			FunctionFailedResultException e;
			// Same cast; without ICCommonEcu the exception omits LastResultInFunction.
			ICCommonEcu target = this._target as ICCommonEcu;
			if (target != null)
			{
				e = new FunctionFailedResultException(message, errorGroup, errorAction, 
					target.LastResultInFunction);
			}
			else
			{
				e = new FunctionFailedResultException(message, errorGroup, errorAction);
			}
			e.SourceMethod = this.GetCallingMethodName();

			throw e;
		}
	}
}
