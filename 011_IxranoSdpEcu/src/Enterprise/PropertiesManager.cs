namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Using directives

    #region System

    using System.Collections.Generic;

    #endregion

    #region External references

    using Ecu;
    using Ecu.Facade;
    using Ecu.Facade.Resource;
    using Ecu.Resource;
    using LogHandler;
    using Measurement;
    using ResourceFramework;
    using ScommWrapper;

    #endregion

    #endregion

    /// <summary>
    /// Holds the shared state for one properties operation. Fingerprints is not created here and
    /// stays null until it is assigned.
    /// </summary>
    internal class PropertiesInfo : ServerInfo
    {
        /// <summary>
        /// Mappings from name to properties.
        /// </summary>
        public Dictionary<string, Ecu.Facade.IProperty> Properties { get; internal set; }

        /// <summary>
        /// Mappings from name to property groups.
        /// </summary>
        public Dictionary<string, Ecu.Facade.IPropertyGroup> PropertyGroups { get; internal set; }
        
        /// <summary>
        /// The task that this entire instance should be working with.
        /// </summary>
        public PropertiesTaskData PropertiesTask { get; set; }

        /// <summary>
        /// Mappings from name to fingerprints.
        /// </summary>
        public Dictionary<string, Ecu.Facade.IFingerPrint> Fingerprints { get; internal set; }

        #region Constructors

        /// <summary>
        /// Initiates variables in this object.
        /// </summary>
        /// <param name="sdpServer">Parent sdp server.</param>
        public PropertiesInfo(SdpServer sdpServer)
            : base(sdpServer)
        {
            Properties = new Dictionary<string, Ecu.Facade.IProperty>();
            PropertyGroups = new Dictionary<string, Ecu.Facade.IPropertyGroup>();
        }

        #endregion
    }

    internal class PropertiesTaskData
    {
        public enum TaskType
        {
            Read,
            Adjust,
            Write,
            Remove
        }

        public enum WritePropertiesMode
        {
            Eol,
            SparePart
        }

        public TaskType Task { get; set; }

        public WritePropertiesMode PropertiesMode { get; private set; }

        /// <summary>
        /// Default constructor if no extra data is needed.
        /// </summary>
        /// <param name="task">The task to be carried out.</param>
        public PropertiesTaskData(TaskType task)
        {
            // PropertiesMode stays at its default, Eol, when this constructor is used.
            this.Task = task;
        }

        /// <summary>
        /// Constructor used when writing.
        /// </summary>
        /// <param name="task">The task to be carried out.</param>
        /// <param name="mode">The mode to use when writing the properties.</param>
        public PropertiesTaskData(TaskType task, WritePropertiesMode mode)
        {
            this.Task = task;
            this.PropertiesMode = mode;
        }
    }
}
