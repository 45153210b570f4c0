/*
 * Turns a SCOMM result code into nothing for zero, or into an exception chosen by the code.
 * HandleReceivedError first drains the message, group and action queued through the base class
 * setters. When exceptions are disabled, it then throws NoException carrying the code. Otherwise
 * the switch picks a handler, and each shown handler builds and throws its own exception type
 * tagged with the calling method name.
 */
using System;

using Smapi.Errors;

using Smapi;

namespace Smapi.Utils
{
    /// <summary>
    /// Instance of this class deals with negative response codes issued by Ecu.
    /// </summary>
    internal class SimpleExceptionThrower : BaseExceptionThrower
    {
        public override void op_Assign(ScommHResult hr)
        {
            HandleReceivedError(hr);

            return;
        }

        public override void op_Assign(int hr)
        {
            HandleReceivedError((ScommHResult)hr);

            return;
        }

        protected override void HandleReceivedError(ScommHResult hr)
        {
            string message;
            ErrorGroup errorGroup;
            ErrorAction errorAction;
            byte negativeResponseCode;

            ApplicationException actualException = null;
            Exception genericException = null;

            try
            {
                //an error condition is recognized whenever the function does not return zero
                if ((int)hr != 0)
                {
                    //initialize for safety
                    message = string.Empty;
                    errorGroup = ErrorGroup.NotDefined;
                    errorAction = ErrorAction.NotDefined;
                    negativeResponseCode = 0;

                    // The pending details are consumed here and the base state cleared, so each
                    // assignment uses them at most once. The negative response code stays 0
                    // because the base version never sets it.
                    this.UpdateErrorInformation(hr, ref message, ref errorGroup, ref errorAction, ref negativeResponseCode);

                    this.HandleErrorWithoutException(hr, message);

                    // Example: SN_MISSING with an empty message becomes a MissingDataException
                    // reading "Requested data is missing.". Its source method comes from stack
                    // frame 4, which is the code that called op_Assign or CreateError.
                    switch (hr)
                    {
                        case ScommHResult.SN_FALSE:
                            //negative response code is available
                            this.HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode);
                            break;

                        case ScommHResult.SN_MISSING:
                            this.HandleMissingData(message, errorGroup, errorAction);
                            break;

                        case Errors.ScommHResult.SN_FUNCTION_ERROR:
                            {
                                this.HandleFunctionError(message, errorGroup, errorAction);
                                break;
                            }

                        case Errors.ScommHResult.SN_FUNCTION_FAILED_RESULT:
                            {
                                this.HandleFunctionFailedResultError(message, errorGroup, errorAction);
                                break;
                            }

                        default:
                            {
                                this.HandleHResultError(hr, message, errorGroup, errorAction);
                                break;
                            }
                    }// end of switch-block
                }    // end of if-block
            }        // End of try-block

            catch (ApplicationException smapiException)
            {
                actualException = smapiException;
                throw actualException;
            }
            catch (Exception otherException)
            {
                // Any other exception, including one raised while building the error, is wrapped
                // in an InvalidOperationException with the original as the inner exception.
                genericException = otherException;

                throw new InvalidOperationException("Exception thrower caused unknown exception: " + genericException.Message, genericException);
            }

            // A zero result returns here without touching the pending error details.
            return;
        }
    }    // end of class SimpleExceptionThrower 
}    // end namespace Smapi.Utils
