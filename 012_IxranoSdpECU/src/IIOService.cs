/*
 * Declares the contract for an input/output service. It holds identifying and presentation texts,
 * a command ID, and value limits with resolution and decimal places. It also has a time limit,
 * lists of discrete and activation values, a linked IIO, and an IOServiceType with read-only flags
 * for each kind.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.Measurement;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// The explicit numbers fix each member's underlying integer, so a default-initialized
    /// IOServiceType is IxranoState (0), not Undefined (4).
    /// </summary>
    public enum IOServiceType
    {
        IxranoState = 0,
        Discrete = 1,
        Continuous = 2,
        Text = 3,
        Undefined = 4
    }
    
    public interface IIOService
    {
        string Name { get; set; }
        string NamePresentation { get; set; }
        string SpecificPresenter { get; set; }
        string Description { get; set; }
        string IOCommandID { get; set; }
        double TimeLimit { get; set; }
        double MinValue { get; set; }
        double MinRecommended { get; set; }
        double MaxRecommended { get; set; }
        double MaxValue { get; set; }
        double Resolution { get; set; }

        /// <summary>
        /// U1 marshals this bool as a one-byte value when it crosses to native code; the other bool
        /// members carry the same attribute.
        /// </summary>
        bool ShowLogging { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        int DecimalPlaces { get; set; }

        bool HasTimeLimit { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool IsContinuous { [return: MarshalAs(UnmanagedType.U1)] get; }

        bool IsText { [return: MarshalAs(UnmanagedType.U1)] get; }
        
        bool IsDiscrete { [return: MarshalAs(UnmanagedType.U1)] get; }

        bool IsIxranoState { [return: MarshalAs(UnmanagedType.U1)] get; }

        bool IsActivatable { [return: MarshalAs(UnmanagedType.U1)] get; }

        IList<IDiscreteValue> DiscreteValues { get; set; }
        IList<IDiscreteValue> IxranoStateActivationValues { get; set; }

        IIO IO { get; set; }
        IOServiceType Type { get; set; }
    }
}
