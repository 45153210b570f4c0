using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// Simple pair of ECU framework IIOService and Measurement Framework IMeasurement.
    /// </summary>
    public interface IIOMeasurement
    {
        /// <summary>
        /// Same pairing as ReadRequestEventArgs, but both members can be set.
        /// </summary>
        IIOService IOService { get; set; }

        IMeasurement Measurement { get; set; }
    }
}
