namespace Ixrano.Sdp.Scomm.Enterprise.Error
{
    using System;

    using Ixrano.Sdp.ScommWrapper;

    /// <summary>
    /// Holds all the error information such as error id, what and error group.
    /// </summary>
    public class ScommErrorInformation
    {
        /// <summary>
        /// Kept only so ToString can tell whether the information came from the wrapper.
        /// </summary>
        private readonly IcsError _icsError;

        /// <summary>
        /// Default ctor for creating an empty ScommErrorInformation.
        /// </summary>
        public ScommErrorInformation()
        {
            // Zero means no error, see HasError.
            ErrorCode = 0;
        }

        /// <summary>
        /// Ctor for creating an ScommErrorInformation.
        /// </summary>
        /// <param name="errorCode"></param>
        public ScommErrorInformation(int errorCode)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// The error structure that was received from the ScommWrapper.
        /// </summary>
        /// <param name="icsError"></param>
        public ScommErrorInformation(IcsError icsError)
        {
            _icsError = icsError;

            // A null icsError leaves ErrorCode at zero, so the result reads as no error.
            if (icsError != null)
            {
                ErrorCode = icsError.ErrorCode;
                What = icsError.What;
                ErrorGroup = (ErrorGroup)icsError.ErrorGroup;
                ErrorAction = (ErrorAction)icsError.ErrorAction;
                // Convert.ToByte throws OverflowException if the value is outside 0 to 255.
                NegativeResponse = Convert.ToByte(icsError.NegativeResponse);
            }
        }

        public int ErrorCode { get; protected set; }

        public string What { get; protected set; }

        public ErrorGroup ErrorGroup { get; protected set; }

        public ErrorAction ErrorAction { get; protected set; }

        public byte NegativeResponse { get; protected set; }

        public bool HasError
        {
            get
            {
                return ErrorCode != 0;
            }
        }

        /// <summary>
        /// The string representation of the error.
        /// </summary>
        /// <returns>A string representing the current error information.</returns>
        public override string ToString()
        {
            if (_icsError != null)
            {
                return string.Format(@"ErrorCode: {0} What: {1}", ErrorCode, What);
            }

            return @"ErrorCode: " + ErrorCode;
        }
    }
}
