using System.Collections.Generic;
using Ixrano.Sdp.Scomm.Hardware.Facade;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision
{
    /// <summary>
    /// A queued unit of hardware work. It carries the task to run, its input values, a stop flag
    /// and a completion callback.
    /// </summary>
    internal class HardwareTask
    {
        /// <summary>
        /// HwInfo.TerminateTask compares this delegate to find the tasks that belong to one caller.
        /// </summary>
        public TaskCompletedDelegate TaskCompleted;

        public HardwareTask()
        {
            Terminate = false;
            InParameters = new List<object>();
        }

        public bool Terminate { get; set; }

        public TaskName TaskToPeform { get; set; }

        /// <summary>
        /// The setter is private, so callers add inputs to the list created in the constructor.
        /// </summary>
        public List<object> InParameters { get; private set; }
    }
}
