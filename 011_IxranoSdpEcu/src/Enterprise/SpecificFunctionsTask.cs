namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// Holds a specific functions task.
    /// </summary>
    internal class SpecificFunctionsTask
    {
        /// <summary>
        /// The task type is fixed at construction.
        /// </summary>
        public SpecificFunctionsTask.TaskType Task { get; private set; }

        /// <summary>
        /// Initializes new instance of the <see cref="SpecificFunctionsTask"/> class
        /// </summary>
        /// <param name="taskType">The type of task.</param>
        public SpecificFunctionsTask(SpecificFunctionsTask.TaskType taskType)
        {
            this.Task = taskType;
        }

        /// <summary>
        /// The list of task type available.
        /// </summary>
        public enum TaskType
        {
            Abort,
            Calibrate,
            Clear,
            ReadMode,
            ReadProgress,
            ReadResult,
            Test,
            WriteMode
        }
    }
}
