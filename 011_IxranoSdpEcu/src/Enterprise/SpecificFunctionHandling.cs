namespace Ixrano.Sdp.Ecu.Enterprise
{
    using System.Threading;

    using Ixrano.Sdp.Scomm.Enterprise.Error;

    /// <summary>
    /// Handles Specific Functions.
    /// </summary>
    /// <remarks> Created 2013-05-27 </remarks>
    public class SpecificFunctionHandling
    {
        /// <summary>
        /// The info.
        /// </summary>
        private readonly SpecificFunctionInfo _info;

        /// <summary>
        /// The lock for the read/write of the TaskInfo in the specific function info.
        /// </summary>
        private static readonly object _lockObject = new object();

        /// <summary>
        /// The auto reset event.
        /// </summary>
        private readonly AutoResetEvent _syncEvent = new AutoResetEvent(false);

        /// <summary>
        /// Initializes a new instance of the SpecificFunctionHandling class
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <remarks> Created 2013-05-29 </remarks>
        internal SpecificFunctionHandling(SpecificFunctionInfo info)
        {
            // SdpErrorInformation and ReadModeResult are read from this info, so they show the
            // latest finished task.
            _info = info;
        }

        /// <summary>
        /// Gets the SdpErrorInformation.
        /// </summary>
        /// <value>
        /// The SdpErrorInformation.
        /// </value>
        /// <remarks> Created 2013-05-29 </remarks>
        public SdpErrorInformation SdpErrorInformation
        {
            get
            {
                return _info.SdpErrorInformation;
            }
        }

        /// <summary>
        /// Performs the Read Mode. Reads the Modes And Functions config file from the ECU.
        /// </summary>
        /// <param name="functionName">
        /// Name of the function to read.
        /// </param>
        /// <param name="parameters">
        /// Parameters.
        /// </param>
        /// <remarks> Created 2013-05-29 </remarks>
        public void ReadMode(string functionName, string parameters)
        {
            // The lock is static, so only one ReadMode runs at a time across all instances.
            lock (_lockObject)
            {
                _info.ReadModeInfo.FunctionName = functionName;
                _info.ReadModeInfo.Parameters = parameters;

                // Setting the task hands the work to the instruction loop, which must later call
                // Callback; if it does not, this thread blocks forever while holding the lock.
                _info.SpecificFunctionsTask = new SpecificFunctionsTask(SpecificFunctionsTask.TaskType.ReadMode);

                // The auto reset event lets one waiting thread through for each Callback.
                _syncEvent.WaitOne();
            }
        }

        /// <summary>
        /// Gets the read mode callback result.
        /// </summary>
        /// <value>
        /// The ReadModeInfo object.
        /// </value>
        /// <remarks> Created 2013-05-29 </remarks>
        public ReadModeInfo ReadModeResult
        {
            get
            {
                return _info.ReadModeInfo;
            }
        }

        /// <summary>
        /// Called from the native instruction loop to release the lock.
        /// </summary>
        /// <remarks> Created 2013-05-29 </remarks>
        internal void Callback()
        {
            // Callback has been made, release the waithandle.
            _syncEvent.Set();
        }
    }
}
