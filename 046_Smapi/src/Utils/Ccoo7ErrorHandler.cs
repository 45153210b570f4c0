/*
 * Maps the status code of a CCOO7 ECU call to a normal return on SN_OK or to an exception. Both
 * op_Assign overloads call HandleReceivedError. That method fetches the ECU's error details
 * through Ccoo7ExceptionThrower.UpdateErrorInformation and calls HandleErrorWithoutException. It
 * then dispatches on the code to the negative-response, missing-data, function-error or
 * failed-result handlers.
 */
using Smapi.Errors;
using Smapi.Ecus;

using System;

namespace Smapi.Utils {

    /// <summary>
    /// CCOO7 target
    /// </summary>
    internal class Ccoo7ErrorHandler : Ccoo7ExceptionThrower {
        /// <summary>Stand alone constructor.</summary>
        /// <param name="target">Reference to the ECU.</param>
        public Ccoo7ErrorHandler(Smapi.Ecus.CCOO7 target)
            : base(target) {
                // do nothing
        }

        #region Operator Overload
        /// <summary>Converts a ScommHResult to a ExceptionThrower.</summary>
        /// <param name="hr">ScommHResult to convert</param>
        public override void op_Assign(ScommHResult hr) {
            HandleReceivedError(hr);
        }

        /// <summary>
        /// A raw integer is cast unchecked, so a value that matches no named case lands in the
        /// default branch.
        /// </summary>
        public override void op_Assign(Int32 hr) {
            HandleReceivedError((ScommHResult)hr);
        }
        #endregion Operator Overload

        /////////////////////////////////////////////////////////////////////////
        #region Template Methods
        /// <summary>
        /// Perform test and assign if false, throw an exception, else throw a ECUException
        /// </summary>
        /// <param name="hr">HResult received.</param>
        protected override void HandleReceivedError(ScommHResult hr) {
            String message = null; ErrorAction errorAction; ErrorGroup errorGroup;
            Exception exception = null;
            try {
                // Only a non-OK code causes work; SN_OK returns with no ECU access.
                if (hr != ScommHResult.SN_OK) {
                    message = String.Empty; errorGroup = ErrorGroup.NotDefined; errorAction = ErrorAction.NotDefined;
                    Byte negativeResponseCode = 0x00;
                    // These starting values are replaced by the ECU's error record when one is
                    // available; otherwise they are reset to the same empty defaults.
                    UpdateErrorInformation(hr, ref message, ref errorGroup, ref errorAction, ref negativeResponseCode);
                    HandleErrorWithoutException(hr, message);
                    switch (hr) {
                        case ScommHResult.SN_FALSE: HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode); break;
                        // HandleNegativeResponse is reached for SN_MISSING only if
                        // HandleMissingData returns.
                        case ScommHResult.SN_MISSING: HandleMissingData(message, errorGroup, errorAction);
                                                      HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode); break;
                        case ScommHResult.SN_FUNCTION_ERROR: HandleFunctionError(message, errorGroup, errorAction); break;
                        case ScommHResult.SN_FUNCTION_FAILED_RESULT: HandleFunctionFailedResultError(message, errorGroup, errorAction); break;
                        // If HandleHResultError returns, the Ccoo7ExceptionThrower failed-result
                        // handler runs and always throws. An unrecognised code therefore never
                        // exits normally.
                        default: HandleHResultError(hr, message, errorGroup, errorAction);
                                 HandleFunctionFailedResultError(message, errorGroup, errorAction); break;
                    }
                }
            } catch (ApplicationException) {
                // ApplicationException types are rethrown as they are, with their stack trace
                // kept.
                throw;
            } catch (Exception e) {
                exception = e;
                // Anything else, such as a NullReferenceException from a null message, becomes an
                // InvalidOperationException carrying the original as InnerException.
                throw new InvalidOperationException("Exception thrower caused unknown exception: " +
                                                     exception.Message, exception);
            }
        }
        #endregion Template Methods
        /////////////////////////////////////////////////////////////////////////
    } // Ccoo7ErrorHandler
}
