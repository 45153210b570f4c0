using System;
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsError
    {
        /// <summary>
        /// Copies the native error, so the wrapper stays valid after the native object changes.
        /// </summary>
        public unsafe IcsError(ICS_ErrorInfo* errorInfo)
        {
            _errorInfo = errorInfo;
            ErrorInfo error = (ErrorInfo)Objects.Get(errorInfo);
            _errorCode = error.Code;
            _what = error.What;
            _errorGroup = (UInt32)error.Group;
            _errorAction = (UInt32)error.Action;
            _negativeResponse = error.NegativeResponse;
        }

        internal static unsafe IcsError From(ErrorSource source)
        {
            return new IcsError(Objects.New<ICS_ErrorInfo>(source.LastError));
        }
    }
}
