/*
 * Exception for hardware-related failures; each constructor passes its arguments unchanged to
 * HResultException and adds no state.
 */
using System;

namespace Smapi.Errors {

public class HardwareErrorException : HResultException {

    public HardwareErrorException(string message, ScommHResult hr, ErrorGroup errorGroup, ErrorAction errorAction) : base(message, hr, errorGroup, errorAction) { }

    public HardwareErrorException(string message, ScommHResult hr) : base(message, hr) { }

    public HardwareErrorException(string message, Exception innerException) : base(message, innerException) { }
    public HardwareErrorException(string message) : base(message) { }
    /// <summary>
    /// Without a message, this and the parameterless form fall back to one fixed generic text.
    /// </summary>
    public HardwareErrorException(Exception innerException) : base("Hardware related error occurred.", innerException) { }
    public HardwareErrorException() : base("Hardware related error occurred.") { }
}
}
