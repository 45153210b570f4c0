/*
 * Stores an error description beside an ICS_Product wrapper: an HResult, a message, a negative
 * response byte, an error group and an error action. Every setter except the message setter also
 * raises an IsSet flag, which separates a deliberately stored zero or NotDefined from an untouched
 * field. For the message, null means unset. ClearCreatedError returns every field to its unset
 * state.
 */
namespace Smapi
{
    using Smapi.Errors;

    internal partial class ProductErrorInfo : ProductWrapper, ICBaseInterface
    {
        private Smapi.Errors.ErrorAction _errorAction;
        private bool _actionIsSet;
        private string _message;
        private byte _negativeResponse;
        private bool _negativeResponseIsSet;
        private Smapi.Errors.ErrorGroup _errorGroup;
        private bool _groupIsSet;
        private Smapi.Errors.ScommHResult _error;
        private bool _errorIsSet;

        public unsafe ProductErrorInfo(ICS_Product* nativeInterface) : base(nativeInterface)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                return;
            }
            base.Dispose(false);
        }

        /// <summary>
        /// Restores SN_OK, a null message, a zero negative response, and NotDefined group and
        /// action, with all flags false. This keeps any field of an earlier error from being
        /// carried into the next one.
        /// </summary>
        internal void ClearCreatedError()
        {
            this._error = ScommHResult.SN_OK;
            this._errorIsSet = false;
            this._message = null;
            this._negativeResponse = 0;
            this._negativeResponseIsSet = false;
            this._errorGroup = Smapi.Errors.ErrorGroup.NotDefined;
            this._groupIsSet = false;
            this._errorAction = Smapi.Errors.ErrorAction.NotDefined;
            this._actionIsSet = false;
        }

        internal void SetErrorInfoError(Smapi.Errors.ScommHResult hr)
        {
            this._error = hr;
            this._errorIsSet = true;
        }

        internal void SetErrorInfoMessage(string message)
        {
            this._message = message;
        }

        internal void SetErrorInfoNegativeResponse(byte negativeResponse)
        {
            this._negativeResponse = negativeResponse;
            this._negativeResponseIsSet = true;
        }

        internal void SetErrorInfoErrorGroup(Smapi.Errors.ErrorGroup errorGroup)
        {
            this._errorGroup = errorGroup;
            this._groupIsSet = true;
        }

        internal void SetErrorInfoErrorAction(Smapi.Errors.ErrorAction errorAction)
        {
            this._errorAction = errorAction;
            this._actionIsSet = true;
        }
    }
}
