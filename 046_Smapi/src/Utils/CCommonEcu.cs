/*
 * Turns a ScommHResult from an ECU call into a thrown exception for a CCommonEcu target. Assigning
 * a result to CommonEcuErrorHandler through op_Assign calls HandleReceivedError, which does
 * nothing for zero. For any other code, UpdateErrorInformation first copies the thrower's pending
 * error details into the target. It then reads the target's error info back as message, group,
 * action and negative response code. The code then picks the handler: missing data, negative
 * response, function error, failed result, or generic HResult error. Any non-ApplicationException
 * raised along the way is rewrapped as InvalidOperationException.
 */
namespace Smapi.Utils
{
    using Smapi;
    using Smapi.Errors;
    using System;
    using System.Runtime.CompilerServices;

    internal abstract class CommonEcuExceptionThrower : BaseExceptionThrower
    {
        private Smapi.CCommonEcu _target;

        public CommonEcuExceptionThrower(Smapi.CCommonEcu target)
        {
            this._target = target;
        }

        protected override void HandleFunctionError(string message, Smapi.Errors.ErrorGroup errorGroup, Smapi.Errors.ErrorAction errorAction)
        {
            // An empty or "No Info" message is replaced with generic text, so the exception still
            // says what kind of failure occurred.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function indicates an error.";
            }

            ICCommonEcu target = this._target;
            FunctionErrorException exception;
            // When a target exists, the exception also carries the target's last function error
            // code and error string.
            if (target != null)
            {
                exception = new FunctionErrorException(message, errorGroup, errorAction, target.LastErrorInFunction, target.LastErrorStringInFunction);
            }
            else
            {
                exception = new FunctionErrorException(message, errorGroup, errorAction);
            }

            exception.SourceMethod = GetCallingMethodName();
            throw exception;
        }

        protected override void HandleFunctionFailedResultError(string message, Smapi.Errors.ErrorGroup errorGroup, Smapi.Errors.ErrorAction errorAction)
        {
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function failed with an available result.";
            }

            ICCommonEcu target = this._target;
            FunctionFailedResultException exception;
            if (target != null)
            {
                // For a failed result, only the target's LastResultInFunction is attached.
                exception = new FunctionFailedResultException(message, errorGroup, errorAction, target.LastResultInFunction);
            }
            else
            {
                exception = new FunctionFailedResultException(message, errorGroup, errorAction);
            }

            exception.SourceMethod = GetCallingMethodName();
            // Every path of this override throws, so a call to it never returns normally.
            throw exception;
        }

        protected override void UpdateErrorInformation(Smapi.Errors.ScommHResult hr, ref string message, ref Smapi.Errors.ErrorGroup errorGroup, ref Smapi.Errors.ErrorAction errorAction, ref byte negativeResponseCode)
        {
            ICErrorInfo errorInfoRef = null;
            // The target's stored error is reset first, so only details set during this call reach
            // its error info.
            this._target.ClearCreatedError();
            // The outputs are reset before use, so any values the caller passed in are discarded.
            message = string.Empty;
            errorGroup = Smapi.Errors.ErrorGroup.NotDefined;
            errorAction = Smapi.Errors.ErrorAction.NotDefined;

            negativeResponseCode = 0;

            if (_errorIsCreated)
            {
                this._target.SetErrorInfoError(hr);

                // An SN_FALSE result stores no negative response on the target.
                if (hr != Smapi.Errors.ScommHResult.SN_FALSE)
                {
                    this._target.SetErrorInfoNegativeResponse(negativeResponseCode);
                }
            }

            if (this._message != null)
            {
                this._target.SetErrorInfoMessage(this._message);
            }

            if (this._groupIsSet)
            {
                this._target.SetErrorInfoErrorGroup(this._errorGroup);
            }

            if (this._actionIsSet)
            {
                this._target.SetErrorInfoErrorAction(this._errorAction);
            }

            errorInfoRef = null;
            this._target.GetErrorInfo(out errorInfoRef);
            // If the target has no error info, the outputs stay as set above: an empty message,
            // NotDefined group and action, and a code of zero.
            if (errorInfoRef != null)
            {
                message = errorInfoRef.What;
                errorGroup = errorInfoRef.ErrorGroup;
                errorAction = errorInfoRef.ErrorAction;

                negativeResponseCode = errorInfoRef.NegativeResponse;
            }

            // Called last, after the target has taken the pending message, group and action.
            this.ClearErrorInfo();
        }
    }

    internal class CommonEcuErrorHandler : CommonEcuExceptionThrower
    {
        public CommonEcuErrorHandler(Smapi.CCommonEcu target) : base(target)
        {
        }

        [SpecialName]
        public override void op_Assign(Smapi.Errors.ScommHResult hr)
        {
            this.HandleReceivedError(hr);
        }

        [SpecialName]
        public override void op_Assign(int hr)
        {
            // The int overload casts straight to ScommHResult, so assigning an int 0 does nothing.
            this.HandleReceivedError((Smapi.Errors.ScommHResult) hr);
        }

        protected override void HandleReceivedError(Smapi.Errors.ScommHResult hr)
        {
            ApplicationException exception = null;
            Exception exception2 = null;
            try
            {
                // A zero result means success, and the method returns without touching the target.
                if (hr != 0)
                {
                    string message = string.Empty;
                    Smapi.Errors.ErrorGroup errorGroup = Smapi.Errors.ErrorGroup.NotDefined;
                    Smapi.Errors.ErrorAction action = Smapi.Errors.ErrorAction.NotDefined;
                    byte negativeResponseCode = 0;
                    base.UpdateErrorInformation(hr, ref message, ref errorGroup, ref action, ref negativeResponseCode);
                    base.HandleErrorWithoutException(hr, message);
                    switch (hr)
                    {
                        // SN_MISSING runs the missing-data handler and then the negative-response
                        // handler; if the first throws, the second is skipped.
                        case Smapi.Errors.ScommHResult.SN_MISSING:
                            base.HandleMissingData(message, errorGroup, action);
                            base.HandleNegativeResponse(message, errorGroup, action, negativeResponseCode);
                            break;

                        case Smapi.Errors.ScommHResult.SN_FALSE:
                            base.HandleNegativeResponse(message, errorGroup, action, negativeResponseCode);
                            break;

                        case Smapi.Errors.ScommHResult.SN_FUNCTION_ERROR:
                            base.HandleFunctionError(message, errorGroup, action);
                            break;

                        case Smapi.Errors.ScommHResult.SN_FUNCTION_FAILED_RESULT:
                            base.HandleFunctionFailedResultError(message, errorGroup, action);
                            break;

                        default:
                            // Every other nonzero code goes to the generic handler and then to
                            // HandleFunctionFailedResultError, which throws, so such a code always
                            // ends in an exception.
                            base.HandleHResultError(hr, message, errorGroup, action);
                            base.HandleFunctionFailedResultError(message, errorGroup, action);
                            break;
                    }
                }
            }
            catch (ApplicationException exception3)
            {
                // An ApplicationException leaves this method as it is, without wrapping.
                exception = exception3;
                throw exception;
            }
            catch (Exception exception4)
            {
                exception2 = exception4;
                // Any other exception is wrapped in InvalidOperationException, which keeps it as
                // the inner exception and repeats its message in the text.
                throw new InvalidOperationException("Exception thrower caused unknown exception: " + exception2.Message, exception2);
            }
        }
    }
}
