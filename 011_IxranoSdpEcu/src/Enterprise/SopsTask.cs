using Ixrano.Sdp.ScommWrapper;
namespace Ixrano.Sdp.Ecu.Enterprise
{
    using Ixrano.Sdp.ScommWrapper;

    /// <summary>
    /// Holds information a about Sops task object.
    /// </summary>
    internal class SopsTask
    {
        /// <summary>
        /// Initializes a new object of the Sops task class.
        /// </summary>
        public SopsTask(TaskType task, IcsSops icsSops)
        {
            // The task type and the SOPS frame are fixed at construction.
            Task = task;
            Sops = icsSops;
        }

        internal enum TaskType
        { Read, Write, Erase }

        public TaskType Task { get; private set; }

        public IcsSops Sops { get; private set; }
    }
}
