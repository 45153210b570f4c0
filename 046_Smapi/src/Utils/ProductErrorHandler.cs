/*
 * Converts a result code for a CProduct target into an exception. op_Assign takes either a
 * ScommHResult or a raw int cast to it and hands the code to HandleReceivedError, which gathers
 * details and switches on the code.
 */
using System;
using Smapi.Errors;

namespace Smapi.Utils
{
	internal class ProductErrorHandler : ProductErrorThrower
	{
		public ProductErrorHandler(CProduct target)
			: base(target)
		{
		}

		public override void op_Assign(ScommHResult hr)
		{
			HandleReceivedError(hr);
		}

		public override void op_Assign(int hr)
		{
			HandleReceivedError((ScommHResult)hr);
		}

		protected override void HandleReceivedError(ScommHResult hr)
		{
			try 
			{
				if (hr != ScommHResult.SN_OK)
				{
					string message = String.Empty;
					ErrorGroup errorGroup = ErrorGroup.NotDefined;
					ErrorAction errorAction = ErrorAction.NotDefined;
					byte nrc = 0;

					base.UpdateErrorInformation(hr, ref message, ref errorGroup, ref errorAction, ref nrc);

					HandleErrorWithoutException(hr, message);

					// SN_FUNCTION_ERROR, SN_FUNCTION_FAILED_RESULT and the default case all end in
					// a base handler that always throws. The default case first gives
					// HandleHResultError a chance with the exact code.
					switch (hr)
					{
					case ScommHResult.SN_FALSE:
						break;

					case ScommHResult.SN_MISSING:
						HandleMissingData(message, errorGroup, errorAction);
						break;

					case ScommHResult.SN_FUNCTION_ERROR:
						base.HandleFunctionError(message, errorGroup, errorAction);
						break;

					case ScommHResult.SN_FUNCTION_FAILED_RESULT:
						base.HandleFunctionFailedResultError(message, errorGroup, errorAction);
						break;

					default:
						HandleHResultError(hr, message, errorGroup, errorAction);
						base.HandleFunctionFailedResultError(message, errorGroup, errorAction);
						break;
					}

					HandleNegativeResponse(message, errorGroup, errorAction, nrc);
				}
			}
			catch (ApplicationException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new InvalidOperationException("Exception thrower caused unknown exception: " + e.Message, e);
			}
		}
	}
}
