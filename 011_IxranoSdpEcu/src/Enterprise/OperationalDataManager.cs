namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Using directives

    #region System

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    #endregion

    #region External references

    using Ecu;
    using Ecu.Facade;
    using Ecu.Facade.Resource;
    using LogHandler;
    using ResourceFramework;
    using ScommWrapper;

    #endregion
    #endregion

    /// <summary>
    /// Container class for operational data information that needs to be shared between this
    /// class and all synchronous tasks, instantiated per call to {@link OperationalDataManager#ReadStatistics}.
    /// </summary>
    internal class OperationalDataInfo : ServerInfo
    {
        /// <summary>
        /// Mappings from name to variable for all duty cycle variables that the server contains.
        /// </summary>
        public Dictionary<string, IcsDutyCycleVariable> DutyCycleVariables { get; internal set; }

        /// <summary>
        /// Mappings from name to variable for all {@link IOperationalDataVariable}s as defined in the engineering model.
        /// </summary>
        public Dictionary<string, Ecu.Facade.IOperationalDataVariable> OperationalDataVariables { get; internal set; }

        /// <summary>
        /// List of all {@link IOperationalDataGroup} that the controller is connected to.
        /// </summary>
        public ObservableCollection<Ecu.Facade.IOperationalDataGroup> OperationalDataGroups { get; internal set; }

        /// <summary>
        /// The task that this entire instance should be working with.
        /// </summary>
        public OperationalDataTaskData OperationalDataTask { get; set; }

        /// <summary>
        /// Initiates variables in this object.
        /// </summary>
        /// <param name="sdpServer">Parent sdp server.</param>
        public OperationalDataInfo(SdpServer sdpServer)
            : base(sdpServer)
        {
            // OperationalDataGroups and OperationalDataTask are not set here and stay null until a
            // caller assigns them.
            DutyCycleVariables = new Dictionary<string, IcsDutyCycleVariable>();
            OperationalDataVariables = new Dictionary<string, Ecu.Facade.IOperationalDataVariable>();
        }
    }

    /// <summary>
    /// Tells a task sharing an OperationalDataInfo which operation it is to perform.
    /// </summary>
    internal class OperationalDataTaskData
    {
        public enum TaskType
        {
            ReadStatistics,
            GetDutyCycleVariables,
            CreateVariables
        };

        public TaskType Task { get; set; }

        /// <summary>
        /// Default constructor if no extra data is needed.
        /// </summary>
        /// <param name="task">The task to be carried out.</param>
        public OperationalDataTaskData(TaskType task)
        {
            this.Task = task;
        }
    }
}
