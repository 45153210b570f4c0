/*
 * Turns a nonzero ScommHResult into a thrown exception after collecting the error details. Each
 * thrower's op_Assign takes an HResult, as an enum or an int, and calls HandleReceivedError. That
 * method ignores zero and fills the message, group, action and negative response code through
 * UpdateErrorInformation. It then calls HandleErrorWithoutException and picks a handler by code.
 * SopsExceptionThrower sends unmatched codes to HandleSopsError, which reads the target's error
 * list and clears it. The function-services throwers read details back from a CFuncServices
 * target. Exceptions derived from ApplicationException pass through, and any other exception is
 * wrapped in InvalidOperationException.
 */
using Smapi.Errors;
using Smapi.Sops;
using System;
using System.Text;
namespace Smapi.Utils
{
    internal class SopsExceptionThrower : BaseExceptionThrower
    {
        private ICSops _target;
        public override void op_Assign(ScommHResult hr)
        {
            this.HandleReceivedError(hr);
        }
        /// <summary>
        /// The int is cast without a range check, so a value with no matching case still reaches
        /// the switch and lands in the default branch.
        /// </summary>
        public override void op_Assign(int hr)
        {
            this.HandleReceivedError((ScommHResult)hr);
        }
        protected void HandleSopsError(ScommHResult hr, string message, ErrorGroup errorGroup, ErrorAction errorAction)
        {
            // The list is read before ClearErrors, so the thrown SopsException still carries these
            // errors after ClearErrors runs.
            ICSopsError[] errors = this._target.Errors;
            // An empty or "No Info" message is replaced. With two errors it becomes a line break
            // before each error's ToString. With a null or empty list it becomes the generic text
            // naming hr.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                if (errors != null && errors.Length > 0)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (ICSopsError sopsError in errors)
                    {
                        stringBuilder.AppendFormat("\r\n{0}", sopsError.ToString());
                    }
                    message = stringBuilder.ToString();
                }
                else
                {
                    message = string.Format("HResult code {0} received. No message available.", hr.ToString());
                }
            }
            this._target.ClearErrors();
            // Every path through this method ends in a throw, so callers never get control back
            // from it.
            HResultException exception = new SopsException(message, hr, errors, errorGroup, errorAction);
            exception.SourceMethod = base.GetCallingMethodName();
            throw exception;
        }
        protected override void HandleReceivedError(ScommHResult hr)
        {
            string message = null;
            ApplicationException ex = null;
            Exception ex2 = null;
            try
            {
                // Zero counts as success, and the method returns without reading error information
                // or throwing.
                if (hr != 0)
                {
                    message = string.Empty;
                    ErrorGroup errorGroup = ErrorGroup.NotDefined;
                    ErrorAction errorAction = ErrorAction.NotDefined;
                    byte negativeResponseCode = 0;
                    // Fills the four locals before any handler sees them, and every branch below
                    // uses these values.
                    this.UpdateErrorInformation(hr, ref message, ref errorGroup, ref errorAction, ref negativeResponseCode);
                    this.HandleErrorWithoutException(hr, message);
                    switch (hr)
                    {
                        case ScommHResult.SN_FALSE:
                            this.HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode);
                            break;
                        // HandleNegativeResponse is reached only if HandleMissingData returns
                        // instead of throwing.
                        case ScommHResult.SN_MISSING:
                            this.HandleMissingData(message, errorGroup, errorAction);
                            this.HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode);
                            break;
                        case ScommHResult.SN_FUNCTION_ERROR:
                            this.HandleFunctionError(message, errorGroup, errorAction);
                            break;
                        case ScommHResult.SN_FUNCTION_FAILED_RESULT:
                            this.HandleFunctionFailedResultError(message, errorGroup, errorAction);
                            break;
                        default:
                            // Codes not listed above go to HandleSopsError, which always throws a
                            // SopsException.
                            this.HandleSopsError(hr, message, errorGroup, errorAction);
                            break;
                    }
                }
            }
            catch (ApplicationException ex3)
            {
                // Exceptions derived from ApplicationException are rethrown as they are, so
                // handler exceptions of that kind reach the caller unwrapped.
                ex = ex3;
                throw ex;
            }
            catch (Exception ex4)
            {
                ex2 = ex4;
                // Any other exception is wrapped, with the original kept as InnerException and its
                // message included in the new text.
                throw new InvalidOperationException("Exception thrower caused unknown exception: " + ex2.Message, ex2);
            }
        }
    }
}
namespace Smapi.Utils
{
    internal abstract partial class BaseFuncServicesExceptionThrower : BaseExceptionThrower
    {
        private FuncServices.CFuncServices _target;
        /// <summary>
        /// Pushes this thrower's stored fields onto the target's error info, reads the result back,
        /// and then calls ClearErrorInfo. The outputs are first reset to empty, NotDefined and 0.
        /// They stay that way when GetErrorInfo yields null.
        /// </summary>
        protected override void UpdateErrorInformation(ScommHResult hr, ref string message, ref ErrorGroup errorGroup, ref ErrorAction errorAction, ref byte negativeResponseCode)
        {
            ICErrorInfo icerrorInfo = null;
            this._target.ClearCreatedError();
            message = string.Empty;
            errorGroup = ErrorGroup.NotDefined;
            errorAction = ErrorAction.NotDefined;
            negativeResponseCode = 0;
            bool errorIsCreated = this._errorIsCreated;
            if (errorIsCreated)
            {
                this._target.SetErrorInfoError(hr);
                // For codes other than SN_FALSE, the negative response passed is the 0 assigned
                // above. For SN_FALSE this call is skipped.
                if (hr != ScommHResult.SN_FALSE)
                {
                    this._target.SetErrorInfoNegativeResponse(negativeResponseCode);
                }
            }
            if (this._message != null)
            {
                this._target.SetErrorInfoMessage(this._message);
            }
            bool groupIsSet = this._groupIsSet;
            if (groupIsSet)
            {
                this._target.SetErrorInfoErrorGroup(this._errorGroup);
            }
            bool actionIsSet = this._actionIsSet;
            if (actionIsSet)
            {
                this._target.SetErrorInfoErrorAction(this._errorAction);
            }
            icerrorInfo = null;
            // The outputs come from the target's error info and not directly from this thrower's
            // fields. A null result leaves them at their reset values.
            this._target.GetErrorInfo(out icerrorInfo);
            if (icerrorInfo != null)
            {
                message = icerrorInfo.What;
                errorGroup = icerrorInfo.ErrorGroup;
                errorAction = icerrorInfo.ErrorAction;
                negativeResponseCode = icerrorInfo.NegativeResponse;
            }
            this.ClearErrorInfo();
        }
        /// <summary>
        /// Always throws a FunctionErrorException. When the target implements ICCommonEcu, the
        /// exception also carries its last function error code and text.
        /// </summary>
        protected override void HandleFunctionError(string message, ErrorGroup errorGroup, ErrorAction errorAction)
        {
            // An empty or "No Info" message gets a fixed default text instead.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function indicates an error.";
            }
            ICCommonEcu iccommonEcu = this._target as ICCommonEcu;
            Errors.FunctionErrorException ex;
            if (iccommonEcu != null)
            {
                ex = new Errors.FunctionErrorException(message, errorGroup, errorAction, iccommonEcu.LastErrorInFunction, iccommonEcu.LastErrorStringInFunction);
            }
            else
            {
                ex = new Errors.FunctionErrorException(message, errorGroup, errorAction);
            }
            ex.SourceMethod = base.GetCallingMethodName();
            throw ex;
        }
        /// <summary>
        /// Always throws a FunctionFailedResultException, and adds LastResultInFunction when the
        /// target implements ICCommonEcu.
        /// </summary>
        protected override void HandleFunctionFailedResultError(string message, ErrorGroup errorGroup, ErrorAction errorAction)
        {
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function failed with an available result.";
            }
            ICCommonEcu iccommonEcu = this._target as ICCommonEcu;
            Errors.FunctionFailedResultException ex;
            if (iccommonEcu != null)
            {
                ex = new Errors.FunctionFailedResultException(message, errorGroup, errorAction, iccommonEcu.LastResultInFunction);
            }
            else
            {
                ex = new Errors.FunctionFailedResultException(message, errorGroup, errorAction);
            }
            ex.SourceMethod = base.GetCallingMethodName();
            throw ex;
        }
    }
    internal class FuncServicesExceptionThrower : BaseFuncServicesExceptionThrower
    {
        public FuncServicesExceptionThrower(FuncServices.CFuncServices target) : base(target)
        {
        }
        public override void op_Assign(ScommHResult hr)
        {
            this.HandleReceivedError(hr);
        }
        public override void op_Assign(int hr)
        {
            this.HandleReceivedError((ScommHResult)hr);
        }
        /// <summary>
        /// Follows the same steps as SopsExceptionThrower.HandleReceivedError except in the default
        /// branch.
        /// </summary>
        protected override void HandleReceivedError(ScommHResult hr)
        {
            string message = null;
            ApplicationException ex = null;
            Exception ex2 = null;
            try
            {
                if (hr != 0)
                {
                    message = string.Empty;
                    ErrorGroup errorGroup = ErrorGroup.NotDefined;
                    ErrorAction errorAction = ErrorAction.NotDefined;
                    byte negativeResponseCode = 0;
                    this.UpdateErrorInformation(hr, ref message, ref errorGroup, ref errorAction, ref negativeResponseCode);
                    this.HandleErrorWithoutException(hr, message);
                    switch (hr)
                    {
                        case ScommHResult.SN_FALSE:
                            this.HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode);
                            break;
                        case ScommHResult.SN_MISSING:
                            this.HandleMissingData(message, errorGroup, errorAction);
                            this.HandleNegativeResponse(message, errorGroup, errorAction, negativeResponseCode);
                            break;
                        case ScommHResult.SN_FUNCTION_ERROR:
                            this.HandleFunctionError(message, errorGroup, errorAction);
                            break;
                        case ScommHResult.SN_FUNCTION_FAILED_RESULT:
                            this.HandleFunctionFailedResultError(message, errorGroup, errorAction);
                            break;
                        default:
                            // HandleFunctionFailedResultError always throws. So if
                            // HandleHResultError returns, an unmatched code still ends as a
                            // FunctionFailedResultException.
                            this.HandleHResultError(hr, message, errorGroup, errorAction);
                            this.HandleFunctionFailedResultError(message, errorGroup, errorAction);
                            break;
                    }
                }
            }
            catch (ApplicationException ex3)
            {
                ex = ex3;
                throw ex;
            }
            catch (Exception ex4)
            {
                ex2 = ex4;
                throw new InvalidOperationException("Exception thrower caused unknown exception: " + ex2.Message, ex2);
            }
        }
    }
}
