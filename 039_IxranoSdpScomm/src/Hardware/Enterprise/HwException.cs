using System;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise
{
    /// <summary>
    /// Used to throw for all exceptions within the HardwareManager.
    /// </summary>
    public class HwException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HwException"/> class.
        /// </summary>
        /// <param name="resultCode">The result code.</param>
        public HwException(int resultCode)
        {
            // This constructor passes no message, so Message is the default Exception text;
            // HwWorker logs Message, so the log then carries no specific detail.
            ReturnCode = resultCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HwException"/> class.
        /// </summary>
        /// <param name="resultCode">The result code.</param>
        /// <param name="message">The message.</param>
        public HwException(int resultCode, String message) :
            base(message)
        {
            ReturnCode = resultCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HwException"/> class.
        /// </summary>
        /// <param name="resultCode">The result code.</param>
        /// <param name="errorInfo">The error information.</param>
        public HwException(int resultCode, object errorInfo)        
        {
            // ErrorInfo is kept as a plain object; callers must cast it themselves, and the other
            // constructors leave it null.
            this.ReturnCode = resultCode;
            this.ErrorInfo = errorInfo;
        }

        /// <summary>
        /// Gets or sets the return code.
        /// </summary>
        /// <value>
        /// The return code.
        /// </value>
        public int ReturnCode { get; internal set; }

        /// <summary>
        /// Gets or sets the error information.
        /// </summary>
        /// <value>
        /// The error information.
        /// </value>
        public object ErrorInfo { get; internal set; }
    }
}
