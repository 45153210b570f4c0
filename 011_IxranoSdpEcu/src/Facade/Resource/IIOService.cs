using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Resource;
using Ixrano.Sdp.Scomm.Resource;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// Defines a type of iOService
    /// </summary>
    public enum IOServiceType
    {
        /// <summary>
        /// The value is returned as a State with unit is ixrano
        /// </summary>
        IxranoState,
        /// <summary>
        /// The Io service is discrete
        /// </summary>
        Discrete,
        /// <summary>
        /// The Io service is Continuos
        /// </summary>
        Continuous,
        /// <summary>
        /// The Io service is Textual
        /// </summary>
        Text,
        /// <summary>
        /// The Io service is Undefined
        /// </summary>
        Undefined
    }

    /// <summary>
    /// Provides the base interface for IO Function component.
    /// </summary>
    public interface IIOService
    {
        /// <summary>
        /// string name of the IOService.
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Specifies the name presentation of the IOService.
        /// </summary>
        string NamePresentation { get; }

        /// <summary>
        /// Specifies the specificPresenter of the IOService.
        /// </summary>
        string SpecificPresenter { get; }

        /// <summary>
        /// Specifies the command type of the IOService.
        /// </summary>
        string CommandType { get; }

        /// <summary>
        /// Specifies the commandId of the IOService.
        /// </summary>
        string CommandId { get; }

        /// <summary>
        /// Specifies the description of the IOService.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Specifies the time limit for the IOService.
        /// </summary>
        double TimeLimit { get; }

        /// <summary>
        /// Attribute denotes whether the IOService has a time limit.
        /// </summary>
        bool HasTimeLimit { get; }

        /// <summary>
        /// Specifies the minimum value of the IOService.
        /// </summary>
        double MinValue { get; }

        /// <summary>
        /// Specifies the maximum value of the IOService.
        /// </summary>
        double MaxValue { get; }

        /// <summary>
        /// Specifies the minimum recommended value of the IOService.
        /// </summary>
        double MinRecommended { get; }

        /// <summary>
        /// Specifies the maximum recommended value of the IOService.
        /// </summary>
        double MaxRecommended { get; }

        /// <summary>
        /// Specifies if the IoServices should be logged or not.
        /// </summary>
        bool ShowLogging { get; }

        /// <summary>
        /// Specifies the number of decimal places of the IOService value.
        /// </summary>
        int DecimalPlaces { get; }

        /// <summary>
        /// Specifies the minimum change of the value in the IOService.
        /// </summary>
        double Resolution { get; }
        /// <summary>
        /// Returns the IO component to which the IOService belongs to.
        /// </summary>
        IIO IO { get; }

        /// <summary>
        /// Returns the discreteValueList of the IOService.
        /// </summary>
        ICollection<DiscreteValue> DiscreteValueList { get; }

        /// <summary>
        /// Returns the variableList of the IOService.
        /// </summary>
        ICollection<DiscreteValue> DiscreteVariableList { get; }

        /// <summary>
        /// Returns the type of the IOService.
        /// </summary>
        IOServiceType Type { get; }
        /// <summary>
        /// Native handle of the service; the interface does not say who owns it or when it stops
        /// being valid.
        /// </summary>
        IntPtr IoServiceNative { get;}
    }    
}
