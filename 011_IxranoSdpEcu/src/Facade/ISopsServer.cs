using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Facade
{
    /// <summary>
    /// Raised when the server must be reinitialized; carries no data beyond the standard event
    /// arguments.
    /// </summary>
    public delegate void ReIntializeEventHandler(object sender, System.EventArgs args);
    public delegate void PropertiesRemovedHandler(object sender, PropertiesRemovedHandlerArgs args);
    public delegate void WorkerReadyEventHandler(object sender, EventArgs e);
    /// <summary>
    /// Takes no arguments and returns nothing, so any result of the asynchronous property work must
    /// reach the caller by other means.
    /// </summary>
    public delegate void PropetiesAsyncMethodCaller();

    /// <summary>
    /// Defines the enum containing the Ioservices Function AccessTypes
    /// </summary>
    public enum IoFunctions
    {
        /// <summary>
        /// The Io Service Should be readable
        /// </summary>
        Read = 0,
        /// <summary>
        /// The Service Should be controlled
        /// </summary>
        Control = 1,
        /// <summary>
        /// The service Should be Writable
        /// </summary>
        Write = 2,
        /// <summary>
        /// The Service Should be resetable
        /// </summary>
        Reset = 3
    }

    /// <summary>
    /// Defines the reset types
    /// </summary>
    public enum ResetTypes
    {
        /// <summary>
        /// The power on state of the ecu
        /// </summary>
        PowerOn = 0,
        /// <summary>
        /// The key on state of the ecu
        /// </summary>
        KeyOn = 1,
        /// <summary>
        /// A software reset of the ecu
        /// </summary>
        SoftwareReset = 2,
    }

    /// <summary>
    /// Defines the Read Values: ReadIO to get the IO and ReadValue to get the Measured values
    /// </summary>
    public enum ReadTypes { ReadIO, ReadValue };

    /// <summary>
    /// Defines the different Properties status
    /// </summary>
    public enum PropertyStatus : ushort
    {
        /// <summary>
        /// The ecu has been changed by the user
        /// </summary>
        Changed,
        /// <summary>
        /// The ecu is unchanged
        /// </summary>
        Unchanged,
        /// <summary>
        /// The ecu has been Programmed
        /// </summary>
        Programmed
    };

    /// <summary>
    /// Defines the different ecu that accesses the properties
    /// </summary>
    public enum SopsHolder
    {
        /// <summary>
        /// Cab Ecu's
        /// </summary>
        COO,
        /// <summary>
        /// Rcv Ecu's
        /// </summary>
        ICL,
        /// <summary>
        /// Vehicle Ecu's
        /// </summary>
        EMS
    }

    /// <summary>
    /// Gives one control unit's identity and its properties, keyed by logical name, for the rest of
    /// the tool to read.
    /// </summary>
    public interface ISopsServer
    {
        /// <summary>
        /// The resource description of the control unit that these properties come from.
        /// </summary>
        IServer Resource
        {
            get;
        }

        /// <summary>
        /// Identifying strings of the control unit, shown to the user and used for lookup.
        /// </summary>
        string CompleteNumber
        {
            get;
        }

        string EcuName
        {
            get;
        }

        string EcuFamilyName
        {
            get;
        }

        /// <summary>
        /// Properties that are available for the Ecu
        /// Including Group Properties
        /// </summary>
        Dictionary<string, IProperty> Properties
        {
            get;
        }

        /// <summary>
        /// Property groups keyed by group name; each group lists member properties by logical name,
        /// which should be keys in Properties.
        /// </summary>
        Dictionary<string, IPropertyGroup> PropertyGroups
        {
            get;
        }
    }
}
