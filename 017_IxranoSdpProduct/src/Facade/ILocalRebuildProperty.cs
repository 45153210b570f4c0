/*
 * Declares the model side of locally rebuildable properties: each exposes an id, quantity, unit,
 * kind, status, current and original values as strings, and its backing resource. The discrete and
 * long variants add a typed settable Value, a check that can be run before assigning it, and their
 * allowed values or range.
 */
using Ixrano.Sdp.Measurement.Facade.Resource;
using Ixrano.Sdp.MVVMFramework.Model;
using Ixrano.Sdp.Product.Resource;

namespace Ixrano.Sdp.Product.Facade
{

    public enum LocalRebuildPropertyType
    {
        Discrete,
        Integer,
        IntegerOrDiscrete,
        DecimalOrDiscrete,
        UnknownToMiroto
    }

    /// <summary>
    /// Validation state of a property; MetaDataMismatch and UnknownToMiroto are reported alongside Ok
    /// rather than as exceptions.
    /// </summary>
    public enum LocalRebuildPropertyStatus
    {
        Ok,
        Invalid,
        UnknownToMiroto,
        MetaDataMismatch,
        NotSet
    }

    public interface ILocalRebuildProperty : IModel
    {
        IPhysicalQuantity PhysicalQuantity { get; }
        IUnit Unit { get; }
        LocalRebuildPropertyType Type { get; }
        LocalRebuildPropertyStatus Status { get; }
        string Id { get; }
        string CurrentValueAsString { get; }
        string OriginalValueAsString { get; }
        string NativeDescription { get; }

        /// <summary>
        /// Unlike the other members, this returns the concrete resource-layer type rather than an
        /// interface or plain value.
        /// </summary>
        LocalRebuildProperty Resource { get; }
    }

    public interface ILocalRebuildPropertyDiscrete : ILocalRebuildProperty, IModel
    {
        SpecifiedDiscreteValue Value { get; set; }

        /// <summary>
        /// Answers whether a candidate is acceptable without assigning it, passing back a message
        /// id through the out parameter.
        /// </summary>
        bool WouldBeValidNewValue(SpecifiedDiscreteValue newValue,
                                  out string errorMessageId);

        System.Collections.Generic.ICollection<SpecifiedDiscreteValue> SupportedDiscreteValues { get; }
    }

    public interface ILocalRebuildPropertyLong : ILocalRebuildProperty, IModel
    {
        long Value { get; set; }

        bool WouldBeValidNewValue(long newValue, out string errorMessageId);

        long Resolution { get; }
        long Min { get; }
        long Max { get; }
    }
}
