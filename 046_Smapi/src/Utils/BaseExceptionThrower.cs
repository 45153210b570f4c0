using System;
using System.Diagnostics;

using Smapi.Errors;
using Smapi.Utils;

namespace Smapi.Utils
{
    /// <summary>
    /// Base class that takes care of all exception-related activities necessary to
    /// communicate with an ECU. More precisely, every low-level access method should create
    /// an instance of a derived class and pass its return value to the instance, which
    /// will adapt the encapsulated HResult value to the current environment by throwing
    /// an exception or just passing it on (e.g. when not using exceptions at all).
    /// </summary>
    internal abstract class BaseExceptionThrower
    {
        /// <summary>
        /// This flag indicates whether an error has been set manually by calling the CreateError method
        /// or has been set implicitly by calling the assignment operator.
        /// It may be used to decide whether a 'No Info' string should be added or not.
        /// </summary>
        protected bool _errorIsCreated;
        /// <summary>
        /// This string may be set in order to add additional specific information to the automatically retrieved error description.
        /// </summary>
        protected string _message;
        /// <summary>
        /// This <see cref="ErrorGroup"/> value may be set to inform the caller about the reason of the exception.
        /// </summary>
        protected ErrorGroup _errorGroup;
        /// <summary>
        /// This flag indicates whether an _errorGroup value has been manually set.
        /// </summary>
        protected bool _groupIsSet;
        /// <summary>
        /// This <see cref="ErrorAction"/> value is supposed to help the caller to handle the exception.
        /// </summary>
        protected ErrorAction _errorAction;
        /// <summary>
        /// This flag indicates whether an _errorAction value has been manually set.
        /// </summary>
        protected bool _actionIsSet;

        /// <summary>
        /// This abstract method has to be implemented in all derived classes.
        /// It will be called by the assignment operator.
        /// </summary>
        /// <param name="hr">The <see cref="ScommHResult"/> value returned by the SCOMM API.</param>
        protected abstract void HandleReceivedError(ScommHResult hr);

        /// <summary>
        /// Resets every pending field and both "is set" flags, so data set for one call never leaks
        /// into the next.
        /// </summary>
        protected void ClearErrorInfo()
        {
            _errorIsCreated = false;
            _message = null;
            _errorGroup = ErrorGroup.NotDefined;
            _groupIsSet = false;
            _errorAction = ErrorAction.NotDefined;
            _actionIsSet = false;

            return;
        }

        public BaseExceptionThrower()
        {
            ClearErrorInfo();

            return;
        }

        /// <summary>
        /// Routes a returned result through the derived handler, which may throw instead of
        /// returning.
        /// </summary>
        public virtual void op_Assign(ScommHResult hr)
        {
            HandleReceivedError(hr);

            return;
        }

        /// <summary>
        /// Casts a raw integer result to ScommHResult without range checks, so unknown codes reach
        /// the handler as they are.
        /// </summary>
        public virtual void op_Assign(int hr)
        {
            HandleReceivedError((ScommHResult)hr);

            return;
        }

        /// <summary>
        /// Write-only; the value is consumed and cleared by UpdateErrorInformation on the next
        /// handled result.
        /// </summary>
        public string Message
        {
            set
            {
                this._message = value;

                return;
            }
        }

        /// <summary>
        /// Setting the group also marks it as set, so NotDefined passed explicitly still counts as
        /// set.
        /// </summary>
        public ErrorGroup ErrorGroup
        {
            set
            {
                this._errorGroup = value;
                this._groupIsSet = true;

                return;
            }
        }

        public ErrorAction ErrorAction
        {
            set
            {
                this._errorAction = value;
                this._actionIsSet = true;

                return;
            }
        }

        /// <summary>
        /// Marks the error as created by hand before handling, so handlers can tell it apart from
        /// an assigned result.
        /// </summary>
        public virtual void CreateError(ScommHResult hr)
        {
            this._errorIsCreated = true;
            this.HandleReceivedError(hr);

            return;
        }

        protected string GetCallingMethodName()
        {
            //Note that the constructed stack frame value 4 is the magic number here.
            //Therefore, do not use this method at any other place.
            StackFrame stackFrame = new StackFrame(4);

            // The frame depth of 4 counts the frames between this call and the caller of the
            // low-level access method. Adding or removing a wrapper between them changes which
            // method name is reported.
            return stackFrame.GetMethod().Name;
        }

        /// <summary>
        /// Update for the information from the recent SCOMM function call.
        /// This method is called by <see cref="HandleReceivedError"/> of an instance of a derived class.
        /// It forwards the data that was set by the <see cref="Message"/>, <see cref="ErrorGroup"/> and <see cref="ErrorAction"/>
        /// property accessors to the corresponding output parameters and resets the internal error data.
        /// Afterwards, its the responsibility of the caller to evaluate the <see cref="ScommHResult"/> parameter and to
        /// build a suitable exception.
        /// This method may be overloaded by a derived class that is which is capable of adding information that is specific
        /// to the respective connection type.
        /// If necessary, the derived class instance overloads the <see cref="UpdateErrorInformation"/> method
        /// in order to handle this type-specific data.
        /// </summary>
        protected virtual void UpdateErrorInformation(
            ScommHResult __unnamed000,
            ref string message,
            ref ErrorGroup errorGroup,
            ref ErrorAction errorAction,
            ref byte negativeResponseCode)
        {
            // Defaults are written first so every output is defined even when nothing was set.
            message = string.Empty;
            errorGroup = ErrorGroup.NotDefined;
            errorAction = ErrorAction.NotDefined;
            negativeResponseCode = 0;

            //check message
            if (_message != null)
            {
                // Consumes the message so it is used for one result only.
                message = _message;
                _message = null;
            }

            //check group
            if (_groupIsSet == true)
            {
                // Only a group set through the property is passed on; otherwise the NotDefined
                // default stays.
                errorGroup = _errorGroup;
                _groupIsSet = false;
            }

            //check action
            if (_actionIsSet == true)
            {
                // Only an action set through the property is passed on; otherwise the NotDefined
                // default stays.
                errorAction = _errorAction;
                _actionIsSet = false;
            }

            //negativeResponseCode is not set here in the base class.

            ClearErrorInfo();

            // After this, all pending data is cleared, including the created flag.
            return;
        }

        /// <summary>
        /// When exceptions are turned off, NoException carries the result up to HandleException,
        /// which turns it back into a return value.
        /// </summary>
        protected void HandleErrorWithoutException(ScommHResult hr, string message)
        {
            if (Configuration.UsingExceptions == false)
            {
                throw new NoException(message, hr);
            }
        }

        protected void HandleNegativeResponse(string message, ErrorGroup errorGroup, ErrorAction errorAction, byte negativeResponseCode)
        {
            // An empty message or "No Info" is treated as not specific. A null message would throw
            // here, so callers must pass a string.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                //current message is not specific, drop it
                message = string.Empty;
            }

            //convert  to exception object
            HResultException exception = new NegativeResponseException(message, negativeResponseCode, errorGroup, errorAction);

            // Set on the base type after construction; the name comes from the fixed frame depth
            // used by GetCallingMethodName.
            exception.SourceMethod = GetCallingMethodName();

            throw exception;
        }

        protected void HandleMissingData(string message, ErrorGroup errorGroup, ErrorAction errorAction)
        {
            // An unspecific message is replaced by a generic text.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                //current message is not specific, build new one
                message = "Requested data is missing.";
            }

            //convert  to exception object
            HResultException exception = new MissingDataException(message, errorGroup, errorAction);

            exception.SourceMethod = GetCallingMethodName();

            throw exception;
        }

        /// <summary>
        /// Virtual, so derived throwers can give function errors their own text or exception type.
        /// </summary>
        protected virtual void HandleFunctionError(string message, ErrorGroup errorGroup, ErrorAction errorAction)
        {
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function indicates an error.";
            }

            //convert  to exception object
            HResultException exception = new FunctionErrorException(message, errorGroup, errorAction);

            exception.SourceMethod = GetCallingMethodName();

            throw exception;
        }

        protected virtual void HandleFunctionFailedResultError(string message, ErrorGroup errorGroup, ErrorAction errorAction)
        {
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function failed with an available result.";
            }

            //convert  to exception object
            HResultException exception = new FunctionFailedResultException(message, errorGroup, errorAction);

            exception.SourceMethod = GetCallingMethodName();

            throw exception;
        }

        /// <summary>
        /// Fallback for every other nonzero code. The text names the code, for example "HResult
        /// code EN_FAIL received. No message available."
        /// </summary>
        protected void HandleHResultError(ScommHResult hr, string message, ErrorGroup errorGroup, ErrorAction errorAction)
        {
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                //current message is not specific, build new one
                message = string.Format("HResult code {0} received. No message available.", hr);
            }

            //convert  to exception object
            HResultException exception = new HResultException(message, hr, errorGroup, errorAction);

            exception.SourceMethod = GetCallingMethodName();

            throw exception;
        }
    }    // end of class BaseExceptionThrower 
}    // end of namespace Smapi.Utils
