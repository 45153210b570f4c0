/*
 * Turns a SCOMM result code into an exception. Both op_Assign overloads pass the code to
 * HandleReceivedError, which ignores 0. For any other code it fills in the error details from the
 * configuration target, reports the code through HandleErrorWithoutException, then picks a handler
 * by code. The SN_FUNCTION_ERROR, SN_FUNCTION_FAILED_RESULT and default branches end in
 * ScommErrorThrower handlers that always throw.
 */
using Smapi.Config;
using Smapi.Errors;
using System.Runtime.CompilerServices;
using System;

namespace Smapi.Utils
{
	/// <summary>
	/// Class for throwing exceptions based on SCOMM result codes.
	/// </summary>
	internal class HResultErrorThrower : ScommErrorThrower
	{
		/// <summary>
		/// For throwing exceptions based on SCOMM result codes.
		/// </summary>
		/// <param name="target">Instance of CSCOMMConfiguration with error information.</param>
		public HResultErrorThrower(Smapi.Config.CSCOMMConfiguration target) : base(target)
		{
		}
		
		[SpecialName]
		public override void op_Assign(ScommHResult hr)
		{
			this.HandleReceivedError(hr);
		}

		[SpecialName]
		public override void op_Assign(int hr)
		{
			// There is no range check, so any int that matches no case reaches the default branch.
			this.HandleReceivedError((ScommHResult)hr);
		}

		protected override void HandleReceivedError(ScommHResult hr)
		{
			try
			{
				if ((int)hr != 0)
				{
					string message = string.Empty;
					ErrorGroup errorGroup = ErrorGroup.NotDefined;
					ErrorAction errorAction = ErrorAction.NotDefined;
					byte negativeResponseCode = 0;
					this.UpdateErrorInformation(hr, ref message, ref errorGroup, ref errorAction, ref negativeResponseCode);
					this.HandleErrorWithoutException(hr, message);
					switch (hr)
					{
						// HandleNegativeResponse runs only if HandleMissingData returns without
						// throwing.
						case ScommHResult.SN_MISSING:
						{
							this.HandleMissingData(message, errorGroup, errorAction);
							this.HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode);
							break;
						}
						case ScommHResult.SN_FUNCTION_ERROR:
						{
							this.HandleFunctionError(message, errorGroup, errorAction);
							break;
						}
						case ScommHResult.SN_FUNCTION_FAILED_RESULT:
						{
							this.HandleFunctionFailedResultError(message, errorGroup, errorAction);
							break;
						}
						case ScommHResult.SN_FALSE:
						{
							this.HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode);
							break;
						}
						default:
						{
							this.HandleHResultError(hr, message, errorGroup, errorAction);
							this.HandleFunctionFailedResultError(message, errorGroup, errorAction);
							break;
						}
					}
				}
			}
			catch (ApplicationException applicationException)
			{
				throw applicationException;
			}
			catch (Exception exception)
			{
				// Any exception that does not derive from ApplicationException is wrapped here,
				// with the original kept as the inner exception.
				throw new InvalidOperationException("Exception thrower caused unknown exception: " + exception.Message, exception);
			}
		}
	}
}
