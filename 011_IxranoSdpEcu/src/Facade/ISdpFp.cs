/*
 * Common contract of the typed ISdpFp interfaces: name, state flags, status, type, raw value and
 * unit, units, fingerprint, and SetValue taking the new value as text.
 */
using System;
using Ixrano.Sdp.Measurement.Facade.Resource;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Scomm.Enterprise;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFp
    {
        /// <summary>
        /// Obsolete with its error flag true makes any use of IcsFp a compile error, while Range
        /// below only produces a warning.
        /// </summary>
        [Obsolete("This property is only intended to be used by ScommApp test application", true)]
        IcsFp IcsFp { get; }
      
        string Name{ get; }
        bool CanChange{ get; }
        bool IsReadOnly { get; }
        bool IsNotValid{ get; }
        [Obsolete("This property is only intended to be used by ScommApp test application", false)]
        string[] Range { get; }

        FpStatus Status { get; }
        FpType Type { get; }

        bool IsUpdated { get; set; }

        string RawValue { get; }
        string RawUnit { get; }

        IFingerPrint FingerPrint { get; }
        IPhysicalQuantity PhysicalQuantity { get; }
        IUnit ScommUnit { get; }
        IUnit Unit { get; }

        string ToString();
        void SetValue(string value);

        event ReIntializeEventHandler ReIntializeChanged;
    }
}
