/*
 * Turns a ScommHResult from an ECU call into a thrown exception for a CDefaultEcu target.
 * Assigning a result to DefaultEcuErrorHandler through op_Assign calls HandleReceivedError, which
 * does nothing for zero. For any other code, UpdateErrorInformation first pushes the thrower's
 * pending error details into the target. It then reads back the target's message, group, action
 * and negative response code. The code then picks the missing-data, negative-response,
 * function-error, failed-result or generic handler. Anything other than an ApplicationException is
 * rewrapped as InvalidOperationException.
 */
namespace Smapi.Utils
{
    using Smapi;
    using Smapi.Errors;
    using System;
    using System.Runtime.CompilerServices;

    internal abstract class DefaultEcuExceptionThrower : BaseExceptionThrower
    {
        private Smapi.CDefaultEcu _target;

        public DefaultEcuExceptionThrower(Smapi.CDefaultEcu target)
        {
            this._target = target;
        }

        protected override void HandleFunctionError(string message, Smapi.Errors.ErrorGroup errorGroup, Smapi.Errors.ErrorAction errorAction)
        {
            // An empty or "No Info" message is replaced with generic text, so the exception still
            // names the kind of failure.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function indicates an error.";
            }

            // The target is read through ICCommonEcu. If it is null or does not implement that
            // interface, the exception is built without the last error code and string.
            ICCommonEcu target = this._target as ICCommonEcu;
            FunctionErrorException exception;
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

            // The same cast decides whether LastResultInFunction can be attached to the exception.
            ICCommonEcu target = this._target as ICCommonEcu;
            FunctionFailedResultException exception;
            if (target != null)
            {
                exception = new FunctionFailedResultException(message, errorGroup, errorAction, target.LastResultInFunction);
            }
            else
            {
                exception = new FunctionFailedResultException(message, errorGroup, errorAction);
            }

            exception.SourceMethod = GetCallingMethodName();
            // This override throws on every path and never returns normally.
            throw exception;
        }

        protected override void UpdateErrorInformation(ScommHResult hr, ref string message, ref ErrorGroup errorGroup, ref ErrorAction errorAction, ref byte negativeResponseCode)
        {
            ICErrorInfo errorInfoRef = null;
            // The target's stored error is cleared first, so only details set during this call
            // reach its error info.
            this._target.ClearCreatedError();
            // The outputs are reset before use, so any values the caller passed in are discarded.
            message = string.Empty;
            errorGroup = ErrorGroup.NotDefined;
            errorAction = ErrorAction.NotDefined;

            negativeResponseCode = 0;

            if (_errorIsCreated)
            {
                this._target.SetErrorInfoError(hr);

                // An SN_FALSE result stores no negative response on the target.
                if (hr != ScommHResult.SN_FALSE)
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
            // When the target has no error info, the outputs keep the empty message, NotDefined
            // group and action, and zero code set above.
            if (errorInfoRef != null)
            {
                message = errorInfoRef.What;
                errorGroup = errorInfoRef.ErrorGroup;
                errorAction = errorInfoRef.ErrorAction;
                negativeResponseCode = errorInfoRef.NegativeResponse;
            }

            // Runs only after the target has taken the pending message, group and action.
            this.ClearErrorInfo();
        }
    }

    internal class DefaultEcuErrorHandler : DefaultEcuExceptionThrower
    {
        public DefaultEcuErrorHandler(Smapi.CDefaultEcu target) : base(target)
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
            // The int is cast directly to ScommHResult, so an int 0 passes through as success and
            // does nothing.
            this.HandleReceivedError((Smapi.Errors.ScommHResult) hr);
        }

        protected override void HandleReceivedError(ScommHResult hr)
        {
            ApplicationException exception = null;
            Exception exception2 = null;
            try
            {
                // A zero result is success and leaves the target untouched.
                if (hr != 0)
                {
                    string message = string.Empty;
                    ErrorGroup errorGroup = ErrorGroup.NotDefined;
                    ErrorAction action = ErrorAction.NotDefined;
                    byte negativeResponseCode = 0;

                    base.UpdateErrorInformation(hr, ref message, ref errorGroup, ref action, ref negativeResponseCode);
                    base.HandleErrorWithoutException(hr, message);
                    switch (hr)
                    {
                        // SN_MISSING runs the missing-data handler and then the negative-response
                        // handler; the second is reached only if the first returns.
                        case ScommHResult.SN_MISSING:
                            base.HandleMissingData(message, errorGroup, action);
                            base.HandleNegativeResponse(message, errorGroup, action, negativeResponseCode);
                            break;

                        case ScommHResult.SN_FALSE:
                            base.HandleNegativeResponse(message, errorGroup, action, negativeResponseCode);
                            break;

                        case ScommHResult.SN_FUNCTION_ERROR:
                            base.HandleFunctionError(message, errorGroup, action);
                            break;

                        case ScommHResult.SN_FUNCTION_FAILED_RESULT:
                            base.HandleFunctionFailedResultError(message, errorGroup, action);
                            break;

                        default:
                            // Unlisted nonzero codes go to the generic handler and then to
                            // HandleFunctionFailedResultError, whose throw ensures an exception
                            // even if the generic handler returns.
                            base.HandleHResultError(hr, message, errorGroup, action);
                            base.HandleFunctionFailedResultError(message, errorGroup, action);
                            break;
                    }
                }
            }
            catch (ApplicationException exception3)
            {
                // An ApplicationException propagates without wrapping.
                exception = exception3;
                throw exception;
            }
            catch (Exception exception4)
            {
                exception2 = exception4;
                // Any other exception becomes an InvalidOperationException whose inner exception
                // and message text keep the original.
                throw new InvalidOperationException("Exception thrower caused unknown exception: " + exception2.Message, exception2);
            }
        }
    }
}
