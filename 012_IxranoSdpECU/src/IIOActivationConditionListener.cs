using System;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// Raised with a ConditionStateChangedEventArgs whenever the activation condition changes.
    /// </summary>
    public interface IIOActivationConditionListener
    {
        /// <summary>
        /// Occurs when [activation condition state changed].
        /// </summary>
        event EventHandler<ConditionStateChangedEventArgs> ActivationConditionStateChanged;
    }
}
