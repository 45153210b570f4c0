using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Scomm.Enterprise.Error;

namespace Ixrano.Sdp.Product.Facade
{
    /// <summary>
    /// Progress interface, notifying the GUI of ongoing transaction
    /// </summary>
    public interface IProgress
    {
        /// <summary>
        /// Detailed error information
        /// </summary>
        SdpErrorInformation SdpErrorInformation { get; }

        /// <summary>
        /// Overall progress on end-to-end based process
        /// </summary>
        int OverallProgress { get; }

        /// <summary>
        /// Specific property progress step
        /// Reading, writing, adjusting or saving Sops
        /// </summary>
        PropertyProgressSteps ProgressStep { get; }

        /// <summary>
        /// Result of process step
        /// Pending, Succeeded or Failed
        /// </summary>
        PropertyResult Result { get; }

        /// <summary>
        /// The SDP server or Sops file being read, written or adjusted
        /// </summary>
        ISdpServer SdpServer { get; }
    }
}
