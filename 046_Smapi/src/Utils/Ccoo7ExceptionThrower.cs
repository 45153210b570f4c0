/*
 * Adds the CCOO7-specific parts to the base exception thrower. UpdateErrorInformation copies the
 * base object's pending error state into the ECU's error record, reads the record back into the
 * caller's ref values, then clears the base state. HandleFunctionError and
 * HandleFunctionFailedResultError use those values to build and throw an exception. They add
 * function details from the ECU when _target implements ICCommonEcu.
 */
using System;

using Smapi.Ecus;
using Smapi.Errors;

namespace Smapi.Utils {
    /// <summary>
    /// Implemented as HRESULT template method, specialized for sw class.
    /// </summary>
    abstract class Ccoo7ExceptionThrower : BaseExceptionThrower {

        /// <summary>
        /// Assigned once by the constructor without a null check. A null value causes
        /// NullReferenceException on the first ClearCreatedError call.
        /// </summary>
        private Smapi.Ecus.CCOO7 _target = null;

        protected Ccoo7ExceptionThrower(Smapi.Ecus.CCOO7 target) {
            _target = target;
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
                                                        ref ErrorAction errorAction, ref Byte negativeResponseCode) {
            // obtain error information
            ICErrorInfo errorInfo = null;
            // The order is: clear the ECU's created error, write the base fields, read back, then
            // ClearErrorInfo on the base object.
            _target.ClearCreatedError();
            // The ref outputs are reset first. If GetErrorInfo returns null they come back as an
            // empty string, NotDefined, NotDefined and 0x00.
            message = String.Empty; errorGroup = ErrorGroup.NotDefined;
            errorAction = ErrorAction.NotDefined; negativeResponseCode = 0x00;
            if (_errorIsCreated) {
                _target.SetErrorInfoError(hr);
                // The negative response is written for every code except SN_FALSE, and its value
                // is the 0x00 set just above. Example: hr = SN_MISSING with _errorIsCreated true
                // writes SN_MISSING, then 0x00.
                if (hr != ScommHResult.SN_FALSE) {
                    _target.SetErrorInfoNegativeResponse(negativeResponseCode);
                }
            }
            // Each of message, group and action is written only when the base has it set. Fields
            // that are not set are not written here.
            if (_message != null) {
                _target.SetErrorInfoMessage(_message);
            }
            if (_groupIsSet) {
                _target.SetErrorInfoErrorGroup(_errorGroup);
            }
            if (_actionIsSet) {
                _target.SetErrorInfoErrorAction(_errorAction);
            }
            _target.GetErrorInfo(out errorInfo);
            if (errorInfo != null) {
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
        protected override void HandleFunctionError(string message, ErrorGroup errorGroup, ErrorAction errorAction) {
            // An empty or "No Info" message gets a generic text instead. A null message throws
            // NullReferenceException at Equals.
            if (message.Equals(String.Empty) || message.Equals("No Info")) {
                message = "ECU-function indicates an error.";
            }
            FunctionErrorException exception;
            ICCommonEcu ecu = _target as ICCommonEcu;
            // Without ICCommonEcu, the shorter constructor is used and no last-error code or
            // string is attached.
            if (ecu != null) {
                exception = new FunctionErrorException(message, 
                                                        errorGroup, 
                                                        errorAction, 
                                                        ecu.LastErrorInFunction,
                                                        ecu.LastErrorStringInFunction);
            } else {
                exception = new FunctionErrorException(message, errorGroup, errorAction);
            }
            // The caller name from the base is recorded before the throw, and this method never
            // returns normally.
            exception.SourceMethod = GetCallingMethodName();
            throw exception;
        }

        /// <summary>
        /// Throw a FunctionFailedResultException
        /// </summary>
        /// <param name="message">exception message</param>
        /// <param name="errorGroup">error group</param>
        /// <param name="errorAction">error action</param>
        protected override void HandleFunctionFailedResultError(String message, ErrorGroup errorGroup, ErrorAction errorAction) {
            // The defaulting is the same as for function errors, with its own text. Only
            // LastResultInFunction is attached from an ICCommonEcu target.
            if (message.Equals(String.Empty) || message.Equals("No Info")) {
                message = "ECU-function failed with an available result.";
            }
            FunctionFailedResultException exception;
            ICCommonEcu ecu = _target as ICCommonEcu;
            if (ecu != null) {
                exception = new FunctionFailedResultException(message, errorGroup, errorAction, ecu.LastResultInFunction);
            } else {
                exception = new FunctionFailedResultException(message, errorGroup, errorAction);
            }
            exception.SourceMethod = GetCallingMethodName();
            throw exception;
        }
        #endregion Wrapped Methods
        /////////////////////////////////////////////////////////////////////////

    } // Ccoo7ExceptionThrower
}
