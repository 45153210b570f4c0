namespace Ixrano.Sdp.Ecu.Enterprise
{
    using System.Threading;

    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.Scomm.Enterprise.Error;
    using Ixrano.Sdp.LogHandler;
    using Ixrano.Sdp.ScommWrapper;

    /// <summary>
    /// Defines the <see cref="SopsHandling" />
    /// </summary>
    /// <remarks> Created 2014-01-13 </remarks>
    internal class SopsHandling : ISopsHandling
    {
        /// <summary>
        /// The sops info object.
        /// </summary>
        private readonly SopsInfo _sopsInfo;

        /// <summary>
        /// The lock object used for the waithandle.
        /// </summary>
        private readonly object _lockObject = new object();

        /// <summary>
        /// The wait handle.
        /// </summary>
        private readonly AutoResetEvent _syncEvent = new AutoResetEvent(false);

        /// <summary>
        /// Initializes a new instance of the <see cref="SopsHandling" /> class.
        /// </summary>
        /// <param name="sopsInfo">The sopsInfo structure.</param>
        /// <remarks> Created 2014-01-14 </remarks>
        public SopsHandling(SopsInfo sopsInfo)
        {
            _sopsInfo = sopsInfo;
        }

        /// <summary>
        /// Reads the Sops data from ECU.
        /// </summary>
        /// <param name="icsSops">
        /// The IcsSops object with the extended data.
        /// </param>
        /// <remarks> Created 2014-04-25 </remarks>
        public void ReadSopsData(IcsSops icsSops)
        {
            // The lock belongs to this instance and keeps one Sops task at a time; if SetSyncEvent
            // is never called, the caller blocks forever while holding the lock.
            lock (_lockObject)
            {
                // Setting the task hands the work to the worker, which must call SetSyncEvent when
                // it is done.
                _sopsInfo.SopsTask = new SopsTask(SopsTask.TaskType.Read, icsSops);
                _syncEvent.WaitOne();
            }
        }

        /// <summary>
        /// Writes the Sops data to ECU.
        /// </summary>
        /// <param name="icsSops">
        /// The IcsSops object with the extended data.
        /// </param>
        /// <remarks> Created 2014-04-25 </remarks>
        public void WriteSopsData(IcsSops icsSops)
        {
            lock (_lockObject)
            {
                _sopsInfo.SopsTask = new SopsTask(SopsTask.TaskType.Write, icsSops);
                _syncEvent.WaitOne();
            }
        }

        /// <summary>
        /// Erases the Sops data.
        /// </summary>
        /// <remarks> Created 2014-04-25 </remarks>
        public void EraseSopsData()
        {
            lock (_lockObject)
            {
                // Erase carries no IcsSops data.
                _sopsInfo.SopsTask = new SopsTask(SopsTask.TaskType.Erase, null);
                _syncEvent.WaitOne();
            }
        }

        /// <summary>
        /// Gets the SDP_ERROR_INFORMATION from this task.
        /// </summary>
        /// <value>The SDP_ERROR_INFORMATION value.</value>
        /// <remarks> Created 2014-01-17 </remarks>
        public SdpErrorInformation SdpErrorInformation
        {
            get
            {
                // This is valid only after the last task has finished and SetSyncEvent has
                // released the wait.
                return _sopsInfo.SdpErrorInformation;
            }
        }

        /// <summary>
        /// Sets the event making the task complete.
        /// </summary>
        /// <remarks> Created 2014-01-17 </remarks>
        public void SetSyncEvent()
        {
            _syncEvent.Set();
        }
    }
}
