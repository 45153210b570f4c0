/*
 * Builds managed error objects from the native library's error state and merges them with error
 * values set on the managed side. CErrorInfo.Create is where they meet: each GetErrorInfo here
 * finds the ErrorSource of its native interface and passes in its own flag-and-value fields.
 * Create reads that source's LastError, returns null when there is nothing to report, and
 * otherwise lays the set values over a new object built from the native error. The file also holds
 * the NegativeResponseException constructor, the ManagedEcu pointer setup and SmapiTracer's
 * level-filtered, time-stamped trace output.
 */
using System;
using System.Diagnostics;
using System.Text;
using ScommNative;
using Smapi.Errors;

namespace Smapi.Errors
{
    partial class CErrorInfo
    {
        /// <summary>
        /// Copies the error the native object reports.
        /// </summary>
        public unsafe CErrorInfo(ICS_ErrorInfo* nativeInterface) : base(nativeInterface)
        {
            // The native code, group and action are cast to the managed enums with no range check,
            // so an unknown number passes through as an unnamed enum value.
            ScommNative.ErrorInfo native = Objects.Get<ScommNative.ErrorInfo>(nativeInterface);
            _classType = "CS_ErrorInfo";
            _error = (ScommHResult)native.Code;
            _what = native.What;
            _negativeResponse = native.NegativeResponse;
            _errorGroup = (ErrorGroup)native.Group;
            _errorAction = (ErrorAction)native.Action;
        }

        /// <summary>
        /// The error of a native object with the values created on the managed side laid over it;
        /// null when neither holds an error.
        /// </summary>
        internal static unsafe ICErrorInfo Create(ErrorSource source, bool errorIsSet, ScommHResult error, string message,
            bool negativeResponseIsSet, byte negativeResponse, bool groupIsSet, ErrorGroup errorGroup, bool actionIsSet, ErrorAction errorAction)
        {
            ScommNative.ErrorInfo native = source == null ? ScommNative.ErrorInfo.None : source.LastError;
            // Only errorIsSet keeps an Ok native error from giving null. When the native code is
            // Ok and only a message, negative response, group or action was set, those values are
            // dropped and null comes back.
            if (native.Code == Result.Ok && !errorIsSet)
            {
                return null;
            }
            // The native error is wrapped first, then each managed value that was set replaces its
            // field. For example, a native error with a text plus errorIsSet with code X gives
            // code X and keeps the native text, because message is null and so does not replace
            // it.
            CErrorInfo errorInfo = new CErrorInfo(Objects.New<ICS_ErrorInfo>(native));
            if (errorIsSet) errorInfo.SetError(error);
            if (message != null) errorInfo.SetMessage(message);
            if (negativeResponseIsSet) errorInfo.SetNegativeResponse(negativeResponse);
            if (groupIsSet) errorInfo.SetErrorGroup(errorGroup);
            if (actionIsSet) errorInfo.SetErrorAction(errorAction);
            return errorInfo;
        }
    }

    partial class NegativeResponseException
    {
        public NegativeResponseException(string message, byte negativeResponseCode, ErrorGroup errorGroup, ErrorAction errorAction)
            : base(message, ScommHResult.SN_FALSE, errorGroup, errorAction)
        {
            // The HResult is always SN_FALSE; the negative response code is kept apart in
            // ResponseCode, and the received response starts as an empty array, not null.
            ResponseCode = negativeResponseCode;
            _receivedResponse = new byte[0];
        }

        private static string ByteArrayToString(byte[] data)
        {
            // BitConverter.ToString gives hex pairs joined by dashes, such as 01-A2-FF, and the
            // dashes become spaces, giving 01 A2 FF; an empty array gives an empty string.
            return BitConverter.ToString(data).Replace('-', ' ');
        }
    }
}

namespace Smapi
{
    partial class ErrorInfo
    {
        public unsafe ErrorInfo(ICS_Hardware* nativeInterface) : base(nativeInterface) { }

        public virtual unsafe void GetErrorInfo(out ICErrorInfo errorInfo)
        {
            // Objects.Get looks up the ErrorSource behind the pointer on each call, so the result
            // reflects the native last error at the moment GetErrorInfo runs.
            errorInfo = CErrorInfo.Create(Objects.Get<ErrorSource>(_nativeInterface), _errorIsSet, _error, _message,
                _negativeResponseIsSet, _negativeResponse, _groupIsSet, _errorGroup, _actionIsSet, _errorAction);
        }
    }

    partial class ProductErrorInfo
    {
        public virtual unsafe void GetErrorInfo(out ICErrorInfo errorInfo)
        {
            errorInfo = CErrorInfo.Create(Objects.Get<ErrorSource>(_nativeInterface), _errorIsSet, _error, _message,
                _negativeResponseIsSet, _negativeResponse, _groupIsSet, _errorGroup, _actionIsSet, _errorAction);
        }
    }

    partial class CreatedErrorState
    {
        public unsafe CreatedErrorState(ICS_DefaultECU* nativeInterface) : base(nativeInterface) { }

        public virtual unsafe void GetErrorInfo(out ICErrorInfo errorInfo)
        {
            errorInfo = CErrorInfo.Create(Objects.Get<ErrorSource>(_nativeInterface), _errorIsSet, _error, _message,
                _negativeResponseIsSet, _negativeResponse, _groupIsSet, _errorGroup, _actionIsSet, _errorAction);
        }
    }

    partial class ErrorInfoHolder
    {
        public virtual unsafe void GetErrorInfo(out ICErrorInfo errorInfo)
        {
            errorInfo = CErrorInfo.Create(Objects.Get<ErrorSource>(_nativeInterface), _errorIsSet, _error, _message,
                _negativeResponseIsSet, _negativeResponse, _groupIsSet, _errorGroup, _actionIsSet, _errorAction);
        }
    }

    partial class NativeErrorObject
    {
        public unsafe NativeErrorObject(ICS_FunctionalServices* nativeInterface) : base(nativeInterface) { }

        public virtual unsafe void GetErrorInfo(out ICErrorInfo errorInfo)
        {
            errorInfo = CErrorInfo.Create(Objects.Get<ErrorSource>(_nativeInterface), _errorIsSet, _error, _message,
                _negativeResponseIsSet, _negativeResponse, _groupIsSet, _errorGroup, _actionIsSet, _errorAction);
        }
    }

    partial class ManagedEcu
    {
        public unsafe ManagedEcu(ICS_DefaultECU* ecu)
        {
            _ecuPointer = ecu;
            // A null pointer marks the object as disposed from the start, so a ManagedEcu made
            // from null counts as disposed without any call to Release.
            _disposed = ecu == null;
        }
    }
}

namespace Smapi.Utils
{
    partial class SmapiTracer
    {
        private void InternalTraceOut(TraceLevel level, string message)
        {
            // Off is never written. Any other level is written when it is at or below the switch
            // level, in the order Off 0, Error 1, Warning 2, Info 3, Verbose 4: with the switch at
            // Warning, Error and Warning are written and Info is not.
            if (level != TraceLevel.Off && level <= _traceSwitch.Level)
            {
                Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + level + ": " + message);
            }
        }

        private void InternalTraceOut(TraceLevel level, string format, object obj)
        {
            // string.Format runs before the level test, so the text is built, and a bad format
            // throws FormatException, even when the message is then dropped.
            InternalTraceOut(level, string.Format(format, obj));
        }

        private void InternalTraceOut(TraceLevel level, string format, object obj1, object obj2)
        {
            InternalTraceOut(level, string.Format(format, obj1, obj2));
        }
    }

    partial class BaseFuncServicesExceptionThrower
    {
        protected BaseFuncServicesExceptionThrower(FuncServices.CFuncServices target)
        {
            _target = target;
        }
    }
}
