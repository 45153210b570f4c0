namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// Holds information about an SDP specificfunctions object.
    /// </summary>
    internal class SpecificFunctionInfo : ServerInfo
    {
        /// <summary>
        /// Initializes a new object of the specificfunctions information class.
        /// </summary>
        /// <param name="sdpServer">The SDP Server object.</param>
        public SpecificFunctionInfo(SdpServer sdpServer) : base(sdpServer)
        {
            // ReadModeInfo is never null after construction. SpecificFunctionsTask stays null
            // until a task is assigned.
            ReadModeInfo = new ReadModeInfo();
        }

        public ReadModeInfo ReadModeInfo { get; set; }

        public SpecificFunctionsTask SpecificFunctionsTask { get; set; }
    }

    /// <summary>
    ///     Holds information of type of Read Mode.
    /// </summary>
    public class ReadModeInfo
    {
        public string FunctionName { get; set; }
        public string Parameters { get; set; }
        /// <summary>
        /// Only code in this assembly can set the result.
        /// </summary>
        public string Result { get; internal set; }
    }
}
