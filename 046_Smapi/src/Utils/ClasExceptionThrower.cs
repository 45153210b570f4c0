/*
 * Supplies the CLAS-specific steps of the base exception thrower: syncing error details with the
 * ECU and building the two function-level exceptions. UpdateErrorInformation writes whatever error
 * state the base object holds into the ECU's error record and reads it back into ref parameters.
 * The two handlers wrap those values in an exception and add the ECU's last function details when
 * the target implements ICCommonEcu.
 */
using System;

using Smapi.Ecus;
using Smapi.Errors;

namespace Smapi.Utils
{
    /// <summary>
    /// Implemented as HRESULT template method, specialized for sw class.
    /// </summary>
    abstract class ClasExceptionThrower : BaseExceptionThrower
    {
        /// <summary>
        /// Set only by the constructor, which does not check for null. A null target makes
        /// UpdateErrorInformation throw NullReferenceException.
        /// </summary>
        private Smapi.Ecus.CLAS target = null;

        protected ClasExceptionThrower(Smapi.Ecus.CLAS target)
        {
            this.target = target;
        }

        #region Template Methods
        /// <summary>
        /// Clears the ECU's created error, writes the base fields that are set, reads the ECU's
        /// error record back into the four ref outputs, then calls ClearErrorInfo on the base.
        /// </summary>
        protected override void UpdateErrorInformation(ScommHResult hr, ref String message, ref ErrorGroup errorGroup,
                                                       ref ErrorAction errorAction, ref Byte negativeResponseCode)
        {
            // obtain error information
            ICErrorInfo errorInfo = null;
            target.ClearCreatedError();
            // The outputs are reset first. If GetErrorInfo yields null, they stay an empty string,
            // NotDefined, NotDefined and 0x00.
            message = String.Empty; errorGroup = ErrorGroup.NotDefined;
            errorAction = ErrorAction.NotDefined; negativeResponseCode = 0x00;
            if (_errorIsCreated)
            {
                target.SetErrorInfoError(hr);
                // For every code except SN_FALSE the negative response is also written, as the
                // 0x00 just set. Example: hr = SN_MISSING with _errorIsCreated true writes
                // SN_MISSING, then 0x00.
                if (hr != ScommHResult.SN_FALSE)
                {
                    target.SetErrorInfoNegativeResponse(negativeResponseCode);
                }
            }
            // Message, group and action are each written only when the base has it set.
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
            // SourceMethod comes from the base GetCallingMethodName, and the method then always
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
            // branch attaches LastResultInFunction.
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

    } // ClasExceptionThrower
}
