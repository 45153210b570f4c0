/*
 * Supplies the CLAS2-specific steps of the base exception thrower: syncing error details with the
 * ECU and building the two function-level exceptions. UpdateErrorInformation writes whatever error
 * state the base object holds into the ECU's error record. It then reads that record back into the
 * caller's ref parameters. HandleFunctionError and HandleFunctionFailedResultError wrap those
 * values in an exception and add the ECU's last function details when the target implements
 * ICCommonEcu.
 */
using System;

using Smapi.Ecus;
using Smapi.Errors;

namespace Smapi.Utils
{
    /// <summary>
    /// Implemented as HRESULT template method, specialized for sw class.
    /// </summary>
    abstract class Clas2ExceptionThrower : BaseExceptionThrower
    {
        /// <summary>
        /// Set only by the constructor, which does not check for null. A null target makes
        /// UpdateErrorInformation throw NullReferenceException at its first call.
        /// </summary>
        private Smapi.Ecus.CLAS2 target = null;

        protected Clas2ExceptionThrower(Smapi.Ecus.CLAS2 target)
        {
            this.target = target;
        }

        #region Template Methods
        /// <summary>
        /// Update Error Information in the target ECU and retrieve any new error information.
        /// </summary>
        /// <param name="hr">The HResult.</param>
        /// <param name="message">Message of the error.</param>
        /// <param name="errorGroup">The error group.</param>
        /// <param name="errorAction">The action that should performed upon the error type.</param>
        protected override void UpdateErrorInformation(ScommHResult hr, ref String message, ref ErrorGroup errorGroup,
                                                       ref ErrorAction errorAction, ref Byte negativeResponseCode)
        {
            // obtain error information
            ICErrorInfo errorInfo = null;
            // Steps run in a fixed order: clear the ECU's created error, write the base fields
            // into it, read the record back, then call ClearErrorInfo on the base.
            target.ClearCreatedError();
            // All four outputs are reset whatever the caller passed in. If GetErrorInfo yields
            // null, they stay an empty string, NotDefined, NotDefined and 0x00.
            message = String.Empty; errorGroup = ErrorGroup.NotDefined;
            errorAction = ErrorAction.NotDefined; negativeResponseCode = 0x00;
            if (_errorIsCreated)
            {
                target.SetErrorInfoError(hr);
                // For SN_FALSE only the error code is written. For any other code the negative
                // response is also written, as 0x00, because it was just reset. Example: hr =
                // SN_FUNCTION_ERROR with _errorIsCreated true calls
                // SetErrorInfoError(SN_FUNCTION_ERROR), then SetErrorInfoNegativeResponse(0x00).
                if (hr != ScommHResult.SN_FALSE)
                {
                    target.SetErrorInfoNegativeResponse(negativeResponseCode);
                }
            }
            // Message, group and action are written independently, each only when the base has it
            // set. A field that is not set is left untouched in the ECU by this method.
            if (_message != null)
            {
                target.SetErrorInfoMessage(_message);
            }
            if (_groupIsSet)
            {
                target.SetErrorInfoErrorGroup(_errorGroup);
            }
            if (_actionIsSet)
            {
                target.SetErrorInfoErrorAction(_errorAction);
            }
            target.GetErrorInfo(out errorInfo);
            if (errorInfo != null)
            {
                message = errorInfo.What;
                errorGroup = errorInfo.ErrorGroup;
                errorAction = errorInfo.ErrorAction;
                negativeResponseCode = errorInfo.NegativeResponse;
            }

            // clean up
            ClearErrorInfo();
        }
        #endregion Template Methods

        /////////////////////////////////////////////////////////////////////////
        #region Wrapped Methods
        /// <summary>
        /// Throw a FunctionErrorException
        /// </summary>
        /// <param name="message">exception message</param>
        /// <param name="errorGroup">error group</param>
        /// <param name="errorAction">error action</param>
        protected override void HandleFunctionError(string message, ErrorGroup errorGroup, ErrorAction errorAction)
        {
            // An empty or "No Info" message is replaced with generic text. A null message makes
            // Equals throw NullReferenceException.
            if (message.Equals(String.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function indicates an error.";
            }
            FunctionErrorException exception;
            // If the target is not an ICCommonEcu, the exception carries no last-error code or
            // string.
            ICCommonEcu ecu = target as ICCommonEcu;
            if (ecu != null)
            {
                exception = new FunctionErrorException(message,
                                                        errorGroup,
                                                        errorAction,
                                                        ecu.LastErrorInFunction,
                                                        ecu.LastErrorStringInFunction);
            }
            else
            {
                exception = new FunctionErrorException(message, errorGroup, errorAction);
            }
            // SourceMethod is taken from the base GetCallingMethodName, and the method then always
            // throws.
            exception.SourceMethod = GetCallingMethodName();
            throw exception;
        }

        /// <summary>
        /// Throw a FunctionFailedResultException
        /// </summary>
        /// <param name="message">exception message</param>
        /// <param name="errorGroup">error group</param>
        /// <param name="errorAction">error action</param>
        protected override void HandleFunctionFailedResultError(String message, ErrorGroup errorGroup, ErrorAction errorAction)
        {
            // The defaulting works as in HandleFunctionError, with different text. The ICCommonEcu
            // branch attaches LastResultInFunction instead of the error code and string.
            if (message.Equals(String.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function failed with an available result.";
            }
            FunctionFailedResultException exception;
            ICCommonEcu ecu = target as ICCommonEcu;
            if (ecu != null)
            {
                exception = new FunctionFailedResultException(message, errorGroup, errorAction, ecu.LastResultInFunction);
            }
            else
            {
                exception = new FunctionFailedResultException(message, errorGroup, errorAction);
            }
            exception.SourceMethod = GetCallingMethodName();
            throw exception;
        }
        #endregion Wrapped Methods
        /////////////////////////////////////////////////////////////////////////

    } // Clas2ExceptionThrower
}
