/*
 * Turns the status code of a CCOO6 ECU call into either a normal return on SN_OK or an exception.
 * Both op_Assign overloads feed HandleReceivedError. That method first has the base thrower's
 * UpdateErrorInformation sync and read back the ECU's error record. It then calls
 * HandleErrorWithoutException and picks a handler by code. The function-level handlers it reaches
 * come from Ccoo6ExceptionThrower.
 */
using Smapi.Errors;
using Smapi.Ecus;

using System;

namespace Smapi.Utils
{

    /// <summary>
    /// CCOO6 target
    /// </summary>
    internal class Ccoo6ErrorHandler : Ccoo6ExceptionThrower
    {
        /// <summary>Stand alone constructor.</summary>
        /// <param name="target">Reference to the ECU.</param>
        public Ccoo6ErrorHandler(Smapi.Ecus.CCOO6 target)
            : base(target)
        {
        }

        #region Operator Overload
        /// <summary>Converts a ScommHResult to a ExceptionThrower.</summary>
        /// <param name="hr">ScommHResult to convert</param>
        public override void op_Assign(ScommHResult hr)
        {
            HandleReceivedError(hr);
        }

        /// <summary>
        /// The Int32 overload casts the raw value to ScommHResult without checking it, so an
        /// integer that matches no named case ends up in the default branch of the switch.
        /// </summary>
        public override void op_Assign(Int32 hr)
        {
            HandleReceivedError((ScommHResult)hr);
        }
        #endregion Operator Overload

        /////////////////////////////////////////////////////////////////////////
        #region Template Methods
        /// <summary>
        /// Perform test and assign if false, throw an exception, else throw a ECUException
        /// </summary>
        /// <param name="hr">HResult received.</param>
        protected override void HandleReceivedError(ScommHResult hr)
        {
            String message = null; ErrorAction errorAction; ErrorGroup errorGroup;
            Exception exception = null;
            try
            {
                // On SN_OK nothing else runs and the method returns normally; any other code goes
                // through lookup and dispatch.
                if (hr != ScommHResult.SN_OK)
                {
                    message = String.Empty; errorGroup = ErrorGroup.NotDefined; errorAction = ErrorAction.NotDefined;
                    Byte negativeResponseCode = 0x00;
                    // The defaults above are overwritten. UpdateErrorInformation resets all four
                    // values and fills them from the ECU's error record when one exists, so the
                    // switch uses the ECU's message, group, action and negative-response byte.
                    UpdateErrorInformation(hr, ref message, ref errorGroup, ref errorAction, ref negativeResponseCode);
                    HandleErrorWithoutException(hr, message);
                    switch (hr)
                    {
                        case ScommHResult.SN_FALSE: HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode); break;
                        // For SN_MISSING, HandleNegativeResponse runs with the same values only if
                        // HandleMissingData returns.
                        case ScommHResult.SN_MISSING: HandleMissingData(message, errorGroup, errorAction);
                                                      HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode); break;
                        case ScommHResult.SN_FUNCTION_ERROR: HandleFunctionError(message, errorGroup, errorAction); break;
                        case ScommHResult.SN_FUNCTION_FAILED_RESULT: HandleFunctionFailedResultError(message, errorGroup, errorAction); break;
                        // If HandleHResultError returns, HandleFunctionFailedResultError runs
                        // next, and the Ccoo6ExceptionThrower version always throws. So this
                        // branch never finishes without an exception.
                        default: HandleHResultError(hr, message, errorGroup, errorAction);
                                 HandleFunctionFailedResultError(message, errorGroup, errorAction); break;
                    }
                }
            }
            catch (ApplicationException)
            {
                // ApplicationException and its subclasses leave unchanged, and the bare throw
                // keeps their stack trace.
                throw;
            }
            catch (Exception e)
            {
                exception = e;
                // Any other exception is wrapped, with its message appended and the original kept
                // as InnerException. One example is a NullReferenceException raised by a null
                // message.
                throw new InvalidOperationException("Exception thrower caused unknown exception: " +
                                                     exception.Message, exception);
            }
        }
        #endregion Template Methods
        /////////////////////////////////////////////////////////////////////////
    } // Ccoo6ErrorHandler
}
