/*
 * Shared SCOMM error logic built on BaseExceptionThrower. UpdateErrorInformation writes any
 * pending error values into the configuration target and then reads the merged details back. Each
 * of the two Handle methods builds and always throws an exception from those details.
 * HResultErrorThrower calls UpdateErrorInformation before either handler, so the handlers receive
 * the values read back.
 */
using System;
using Smapi.Errors;
namespace Smapi.Utils
{
    internal abstract class ScommErrorThrower : BaseExceptionThrower
    {
        /// <summary>
        /// Receives and reports error info. It is also tested at run time for ICCommonEcu to add
        /// per-function details.
        /// </summary>
        private Smapi.Config.CSCOMMConfiguration _target;

        protected ScommErrorThrower(Smapi.Config.CSCOMMConfiguration target) : base()
        {
            this._target = target;
        }

        protected override void UpdateErrorInformation(Smapi.Errors.ScommHResult hr, ref string message, ref Smapi.Errors.ErrorGroup errorGroup, ref Smapi.Errors.ErrorAction errorAction, ref byte negativeResponseCode)
        {
            Smapi.Errors.ICErrorInfo icErrorInfo = null;
            this._target.ClearCreatedError();
            // The outputs are reset first, so a null read-back leaves an empty message, NotDefined
            // group and action, and a 0 code.
            message = string.Empty;
            errorGroup = ErrorGroup.NotDefined;
            errorAction = ErrorAction.NotDefined;
            negativeResponseCode = 0;
            if (this._errorIsCreated)
            {
                this._target.SetErrorInfoError(hr);
                // negativeResponseCode is still 0 here, so every code except SN_FALSE writes 0 as
                // the negative response.
                if (hr != ScommHResult.SN_FALSE)
                {
                    this._target.SetErrorInfoNegativeResponse(negativeResponseCode);
                }
            }
            if (this._message != null)
            {
                this._target.SetErrorInfoMessage(this._message);
            }
            if (this._groupIsSet)
            {
                this._target.SetErrorInfoErrorGroup(this._errorGroup);
            }
            if (this._actionIsSet)
            {
                this._target.SetErrorInfoErrorAction(this._errorAction);
            }
            icErrorInfo = null;
            // Read back only after all the writes above, so the result includes them.
            this._target.GetErrorInfo(out icErrorInfo);
            if (icErrorInfo != null)
            {
                message = icErrorInfo.What;
                errorGroup = icErrorInfo.ErrorGroup;
                errorAction = icErrorInfo.ErrorAction;
                negativeResponseCode = icErrorInfo.NegativeResponse;
            }
            // Runs on every path, including a null read-back.
            this.ClearErrorInfo();
        }

        protected override void HandleFunctionError(string message, Smapi.Errors.ErrorGroup errorGroup, Smapi.Errors.ErrorAction errorAction)
        {
            // Placeholder text is replaced so the exception carries a readable message.
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function indicates an error.";
            }
            FunctionErrorException functionErrorException;
            // The cast through object lets the as test run against the runtime type. When that
            // type implements ICCommonEcu, the exception also gets LastErrorInFunction and its
            // string.
            ICCommonEcu iCCommonEcu = (object)this._target as ICCommonEcu;
            if (iCCommonEcu != null)
            {
                functionErrorException = new FunctionErrorException(message, errorGroup, errorAction, iCCommonEcu.LastErrorInFunction, iCCommonEcu.LastErrorStringInFunction);
            }
            else
            {
                functionErrorException = new FunctionErrorException(message, errorGroup, errorAction);
            }
            // Records the caller before the throw; this method never returns normally.
            functionErrorException.SourceMethod = base.GetCallingMethodName();
            throw functionErrorException;
        }

        protected override void HandleFunctionFailedResultError(string message, Smapi.Errors.ErrorGroup errorGroup, Smapi.Errors.ErrorAction errorAction)
        {
            if (message.Equals(string.Empty) || message.Equals("No Info"))
            {
                message = "ECU-function failed with an available result.";
            }
            FunctionFailedResultException functionFailedResultException;
            // Same pattern as HandleFunctionError, but the extra detail is LastResultInFunction
            // only.
            ICCommonEcu iCCommonEcu = (object)this._target as ICCommonEcu;
            if (iCCommonEcu != null)
            {
                functionFailedResultException = new FunctionFailedResultException(message, errorGroup, errorAction, iCCommonEcu.LastResultInFunction);
            }
            else
            {
                functionFailedResultException = new FunctionFailedResultException(message, errorGroup, errorAction);
            }
            functionFailedResultException.SourceMethod = base.GetCallingMethodName();
            throw functionFailedResultException;
        }
    }
}
