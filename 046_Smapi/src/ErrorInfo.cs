using System;

using Smapi.Errors;
using Smapi.Hardware;
using Smapi.Utils;

namespace Smapi
{
    /// <summary>
    /// Keeps the last error reported to the caller, together with its message, negative response
    /// byte, group and action. Each value apart from the message has a flag that records whether it
    /// was set explicitly.
    /// </summary>
    internal partial class ErrorInfo : NativeHardwareObject, ICBaseInterface
    {
        private ScommHResult _error;
        private bool _errorIsSet;
        private string _message;
        private byte _negativeResponse;
        private bool _negativeResponseIsSet;
        private ErrorGroup _errorGroup;
        private bool _groupIsSet;
        private ErrorAction _errorAction;
        private bool _actionIsSet;

        #region Methods

        //=================================================================================================

        /// <summary>
        /// Dispose the object. If explicitDisposing is false the Finalize method has been called.
        /// This method is the real implementation of the IDisposable interface.
        /// The class that implements IDisposable should override this method.
        /// </summary>
        /// <param name="explicitDisposing">True if Dispose method was explicitly called, false if Finalize has been called.</param>
        protected override void Dispose(bool explicitDisposing)
        {
            if (explicitDisposing)
            {
                // Call the base class Dispose function with the explicitDisposing argument set to 'true'.
                base.Dispose(true);
            }
            else
            {
                // Call the base class Dispose function with the explicitDisposing argument set to 'false'.
                base.Dispose(false);
            }
        }
        //=================================================================================================

        internal void ClearCreatedError()
        {
            // Puts every field back to its not-set state, so a later error cannot inherit a group,
            // action or negative response left over from an earlier one.
            _error = ScommHResult.SN_OK;
            _errorIsSet = false;
            _message = null;
            _negativeResponse = 0;
            _negativeResponseIsSet = false;
            _errorGroup = ErrorGroup.NotDefined;
            _groupIsSet = false;
            _errorAction = ErrorAction.NotDefined;
            _actionIsSet = false;
        }

        /// <summary>
        /// Records the result code and marks it as set. The other error fields are left unchanged.
        /// </summary>
        internal void SetErrorInfoError(ScommHResult hr)
        {
            _error = hr;
            _errorIsSet = true;
        }

        /// <summary>
        /// The message has no is-set flag, so a null message is the only sign that none was given.
        /// </summary>
        internal void SetErrorInfoMessage(string message)
        {
            _message = message;
        }

        /// <summary>
        /// The flag is needed because zero is also a valid byte. Without it, a stored zero could
        /// not be told apart from "no negative response".
        /// </summary>
        internal void SetErrorInfoNegativeResponse(byte negativeResponse)
        {
            _negativeResponse = negativeResponse;
            _negativeResponseIsSet = true;
        }

        internal void SetErrorInfoErrorGroup(ErrorGroup errorGroup)
        {
            _errorGroup = errorGroup;
            _groupIsSet = true;
        }

        internal void SetErrorInfoErrorAction(ErrorAction errorAction)
        {
            _errorAction = errorAction;
            _actionIsSet = true;
        }
        //=================================================================================================
        #endregion
    }
}
