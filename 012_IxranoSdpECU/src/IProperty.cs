/*
 * Declares a property that holds paired SOPS and ECU string values, a unit and server name, and
 * measurements for reading, writing and a default. It also holds a pending new value in discrete,
 * continuous and plain string form.
 */
using System;
using System.Runtime.InteropServices;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.ECU
{
    public interface IProperty
    {
        string Name { get; }
        string SOPSValue { get; set; }
        string ECUValue { get; set; }
        string Unit { get; set; }
        string ServerName { get; set; }
        string Type { get; }

        /// <summary>
        /// Both bool members marshal as one byte; IsContinuous can be set, while IsEnabled can only
        /// be read.
        /// </summary>
        bool IsContinuous { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        bool IsEnabled { [return: MarshalAs(UnmanagedType.U1)] get; }

        IMeasurement SopsMeasurement { get; set; }
        IMeasurement WriteMeasurement { get; set; }

        IMeasurement DefaultValue { get; set; }

        string NewDiscreteValue { get; set; }
        double NewContinuousValue { get; set; }
        string NewValue { get; set; }
        string StringDefaultValue { get; set; }

        IMeasurement WriteMeasurementExtra { get; set; }
        IMeasurement SopsMeasurementExtra { get; set; }
    }
}
