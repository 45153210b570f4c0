using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// Interface to be used to set ECU input (IN-pin) activated
    /// or deactivated. The class that implements the interface
    /// should define the activation and deactivation value.
    /// </summary>
    public interface IActivatable
    {
        /// <summary>
        /// The IOService that should be activated or deactivated.
        /// </summary>
        IIOService IOService { get; }

        /// <summary>
        /// The measurement used for setting value for activation.
        /// The current value is the deactivation value.
        /// </summary>
        IMeasurement Measurement { get; set; }

        /// <summary>
        /// Both values are strings; the implementer defines what they mean for its pin.
        /// </summary>
        string ActivationValue { get; set; }
        string DeactivationValue { get; set; }

        bool IsActivated { get; set; }

        /// <summary>
        /// The CAN output pin assigned to this IO.
        /// </summary>
        string CANaddress { get; set; }

        /// <summary>
        /// Refreshes DeactivationValue, which per the Measurement summary is the measurement's
        /// current value.
        /// </summary>
        void UpdateDeactivationValue();
    }
}
