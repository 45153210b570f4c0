/*
 * Turns a ScommHResult status code into a thrown exception. A caller first sets Message,
 * ErrorGroup and ErrorAction on a thrower, then assigns HResult, whose setter runs
 * HandleReceivedError. In SimpleExceptionThrower that method takes the pending details once
 * through UpdateErrorInformation and picks one Handle method by code. Each Handle method fills in
 * a default message when none was given, records the calling method's name from the stack, and
 * throws. When Configuration.UsingExceptions is false, a NoException carrying the code and message
 * is thrown instead, and SN_OK throws nothing.
 */
using Smapi.Errors;
using Smapi.Libraries.Errors;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Security;

namespace Smapi.Libraries.Errors
{
    /// <summary>
    /// Signals that no real exception should be thrown. Used when working in 
    /// non-exception mode.
    /// </summary>
    internal class NoException : System.ApplicationException
    {
        /// <summary>
        /// Status code given at construction, readable and replaceable through the HResult property
        /// below.
        /// </summary>
        ScommHResult _hr;

        internal NoException(ScommHResult hr)
        {
            _hr = hr;
        }

        /// <summary>
        /// Form used by HandleErrorWithoutException, so the pending message becomes this
        /// exception's Message.
        /// </summary>
        internal NoException(string message, ScommHResult hr)
            : base(message)
        {
            _hr = hr;
        }

        internal ScommHResult HResult
        {
            get
            {
                return _hr;
            }
            set
            {
                _hr = value;
            }
        }
    }

    /// <summary>
    /// Provides common methods for all exception throwers.
    /// </summary>
    internal abstract class BaseExceptionThrower
    {
        /// <summary>
        /// Pending details stored before a code is reported; the IsSet flags record whether a group
        /// or action was actually given, since NotDefined is also the reset value.
        /// </summary>
        string _message;
        ErrorGroup _errorGroup;
        bool _groupIsSet;
        ErrorAction _errorAction;
        bool _actionIsSet;

        /// <summary>
        /// Restores the no-pending-details state, at construction and after every
        /// UpdateErrorInformation, so details set for one error never carry over to the next.
        /// </summary>
        void ClearErrorInfo()
        {
            _message = null;
            _errorGroup = ErrorGroup.NotDefined;
            _groupIsSet = false;
            _errorAction = ErrorAction.NotDefined;
            _actionIsSet = false;
        }

        internal BaseExceptionThrower()
        {
            ClearErrorInfo();
        }

        /// <summary>
        /// Write-only: assigning a code is how an error is reported, and the assignment itself may
        /// throw.
        /// </summary>
        internal virtual ScommHResult HResult
        {
            set { HandleReceivedError(value); }
        }

        /// <summary>
        /// Write-only; the text is held until the next UpdateErrorInformation takes it.
        /// </summary>
        internal string Message
        {
            set { _message = value; }
        }

        internal ErrorGroup ErrorGroup
        {
            set 
            {
                _errorGroup = value;
                _groupIsSet = true;
            }
        }

        internal ErrorAction ErrorAction
        {
            set 
            {
                _errorAction = value;
                _actionIsSet = true;
            }
        }

        internal virtual void CreateError(ScommHResult hr)
        {
            HandleReceivedError(hr);
        }

        /// <summary>
        /// In the base class this has no effect outside the method, because hr is a by-value
        /// parameter; SimpleExceptionThrower's override does the actual handling.
        /// </summary>
        internal virtual void HandleReceivedError(ScommHResult hr)
        {
            hr = 0;
        }

        /// <summary>
        /// Frame 0 is this method, 1 the Handle method, 2 HandleReceivedError, 3 the HResult setter
        /// or CreateError, so frame 4 is the code that reported the error.
        /// </summary>
        internal string GetCallingMethodName()
        {
            StackFrame myStackFrame = new StackFrame(4, false);
            MethodBase myMethod = myStackFrame.GetMethod();

            return myMethod.Name;
        }

        /// <summary>
        /// Hands the pending details out and clears them. Unset details come back as string.Empty
        /// and NotDefined, so message is never null when it reaches the Handle methods; hr is not
        /// read and negativeResponseCode stays 0.
        /// </summary>
        internal virtual void UpdateErrorInformation(ScommHResult hr, ref string message,
            ref ErrorGroup errorGroup, ref ErrorAction errorAction,
            ref byte negativeResponseCode)
        {
            message = string.Empty;
            errorGroup = ErrorGroup.NotDefined;
            errorAction = ErrorAction.NotDefined;
            negativeResponseCode = 0;

            if (_message != null)
            {
                message = _message;
                _message = null;
            }

            if (_groupIsSet)
            {
                errorGroup = _errorGroup;
                _groupIsSet = false;
            }

            if (_actionIsSet)
            {
                errorAction = _errorAction;
                _actionIsSet = false;
            }

            ClearErrorInfo();
        }

        /// <summary>
        /// Throws a NoException when exceptions are turned off; when they are on, it returns and
        /// the caller goes on to throw a typed exception.
        /// </summary>
        internal void HandleErrorWithoutException(ScommHResult hr, string message)
        {
            if (!Configuration.UsingExceptions)
            {
                throw new NoException(message, hr);
            }
        }

        /// <summary>
        /// Creates a negative response exception and throws it.
        /// </summary>
        /// <param name="message">Associated message.</param>
        /// <param name="negativeResponseCode">Received negative response code.</param>
        internal void HandleNegativeResponse(string message, ErrorGroup errorGroup,
            ErrorAction errorAction, byte negativeResponseCode)
        {
            // "No Info" counts as no message; unlike the other Handle methods, this one gives no
            // default text, so both cases end with an empty message.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = string.Empty;
            }

            HResultException e = null;
            // The negative response code is passed through unchanged; from HandleReceivedError it
            // is always 0.
            e = new NegativeResponseException(message, negativeResponseCode,
                errorGroup, errorAction);
            e.SourceMethod = GetCallingMethodName();

            throw e;
        }

        /// <summary>
        /// Creates a missing data exception and throws it.
        /// </summary>
        /// <param name="message">Associated message.</param>
        internal void HandleMissingData(string message, ErrorGroup errorGroup,
            ErrorAction errorAction)
        {
            // For example, SN_MISSING with no message set ends here with "Requested data is
            // missing.".
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "Requested data is missing.";
            }

            HResultException e = null;
            e = new MissingDataException(message, errorGroup, errorAction);
            e.SourceMethod = GetCallingMethodName();

            throw e;
        }
        /// <summary>
        /// Creates a function error exception and throws it.
        /// </summary>
        /// <param name="message">Associated message.</param>
        internal virtual void HandleFunctionError(string message, ErrorGroup errorGroup,
            ErrorAction errorAction)
        {
            // Virtual, so a derived thrower can replace the exception raised for
            // SN_FUNCTION_ERROR.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function indicates an error.";
            }

            HResultException e = null;
            e = new FunctionErrorException(message, errorGroup, errorAction);
            e.SourceMethod = GetCallingMethodName();

            throw e;
        }

        /// <summary>
        /// Creates a function failed result error exception and throws it.
        /// </summary>
        /// <param name="message">Associated message.</param>
        internal virtual void HandleFunctionFailedResultError(string message, ErrorGroup errorGroup,
            ErrorAction errorAction)
        {
            // Virtual like HandleFunctionError, for SN_FUNCTION_FAILED_RESULT.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function failed with an available result.";
            }

            HResultException e = null;
            e = new FunctionFailedResultException(message, errorGroup, errorAction);
            e.SourceMethod = GetCallingMethodName();

            throw e;
        }

        /// <summary>
        /// Creates a hresult exception and throws it.
        /// </summary>
        /// <param name="hr">The received HResult code.</param>
        /// <param name="message">Associated message.</param>
        internal void HandleHResultError(ScommHResult hr, string message,
            ErrorGroup errorGroup, ErrorAction errorAction)
        {
            // Catch-all for codes without a dedicated exception; the default text names the code
            // through its enum ToString, for example "HResult code SN_X received. No message
            // available." for a member named SN_X.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = string.Format("HResult code {0} received. No message available.",
                    hr.ToString());
            }

            HResultException e = null;
            e = new HResultException(message, hr, errorGroup, errorAction);
            e.SourceMethod = GetCallingMethodName();

            throw e;
        }
    }

    /// <summary>
    /// Thrower for the simple SCommer.
    /// </summary>
    internal class SimpleExceptionThrower : BaseExceptionThrower
    {
        internal SimpleExceptionThrower()
            : base()
        {
        }

        internal override ScommHResult HResult
        {
            set 
            { 
                // Same behaviour as the base setter: assigning SN_OK does nothing, and any other
                // code throws.
                HandleReceivedError(value); 
            }
        }

        /// <summary>
        /// Creates the appropriate exception based on the received HResult
        /// and throws it.
        /// </summary>
        /// <param name="hr">Received HResult code.</param>
        internal override void HandleReceivedError(ScommHResult hr)
        {
            try
            {
                if (hr != ScommHResult.SN_OK)
                {
                    // default values
                    string message = string.Empty;
                    ErrorGroup errorGroup = ErrorGroup.NotDefined;
                    ErrorAction errorAction = ErrorAction.NotDefined;
                    byte negativeResponseCode = 0;
                    // Runs before the non-exception check, so the pending details are taken and
                    // cleared in both modes.
                    UpdateErrorInformation(hr, ref message,
                        ref errorGroup, ref errorAction, ref negativeResponseCode);

                    // In non-exception mode this throws NoException, and the switch below is never
                    // reached.
                    HandleErrorWithoutException(hr, message);

                    // Each branch throws, so the break statements are never reached; SN_FALSE
                    // alone passes a negative response code.
                    switch (hr)
                    {
                        case ScommHResult.SN_FALSE:
                            HandleNegativeResponse(message, errorGroup,
                                errorAction, negativeResponseCode);
                            break;

                        case ScommHResult.SN_MISSING:
                            HandleMissingData(message, errorGroup, errorAction);
                            break;

                        case ScommHResult.SN_FUNCTION_ERROR:
                            HandleFunctionError(message, errorGroup, errorAction);
                            break;

                        case ScommHResult.SN_FUNCTION_FAILED_RESULT:
                            HandleFunctionFailedResultError(message, errorGroup, errorAction);
                            break;
                        default:
                            HandleHResultError(hr, message, errorGroup, errorAction);
                            break;
                    }
                }
            }
            catch (System.ApplicationException ae)
            {
                // Exceptions deriving from ApplicationException, NoException included, pass out
                // without wrapping.
                throw ae;
            }
            catch (System.Exception e)
            {
                // Any other exception raised during handling is wrapped in an
                // InvalidOperationException, with the original kept as the inner exception.
                throw new InvalidOperationException("Exception thrower caused unknown exception: " + 
                e.Message, e);
            }
        }
    }
}
