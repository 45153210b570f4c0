/*
 * Wraps one reconfiguration property from the SCOMM wrapper (IcsReconfig) together with its
 * persisted resource record, and exposes it with change tracking. The base class takes id,
 * description, status, type and physical quantity from these two sources. LocalRebuildPropertyLong
 * adds a long value with range and resolution limits. Several values are read from the wrapper on
 * first access and cached in nullable or sentinel fields, so this object does not see later
 * wrapper changes. Writes go through WouldBeValidNewValue, which itself reads the current Value,
 * so the first write also loads the original value.
 */
using System;
using System.Linq.Expressions;
using Ixrano.Sdp.Measurement.Facade;
using Ixrano.Sdp.Measurement.Facade.Resource;
using Ixrano.Sdp.MVVMFramework.Model;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.Product.Resource;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Enterprise
{
    // This baseclass is generic for local rebuild properties.
    // As it is, it can only be used by local rebuild properties of unknown type.
    // To implement a specific local rebuild property (e.g. a property for contronling FET usage) see the derived classes in this class
    internal class LocalRebuildProperty : EnterpriseObjectBase
    {
        /// <summary>
        /// Cached after the first successful lookup in PhysicalQuantity; stays null while lookups
        /// fail.
        /// </summary>
        private IPhysicalQuantity _physicalQuantity;
        private IcsReconfig _icsWrapper;
        private Resource.LocalRebuildProperty _resource;
        /// <summary>
        /// NotSet marks that the status has not yet been taken from the wrapper; the Status getter
        /// replaces it on first read.
        /// </summary>
        private LocalRebuildPropertyStatus _status = LocalRebuildPropertyStatus.NotSet;

        /// <summary>
        /// The wrapper is checked before the persisted data, so when both are null the exception
        /// names icsreconfig.
        /// </summary>
        public LocalRebuildProperty(IcsReconfig icsreconfig, Resource.LocalRebuildProperty persistedData)
        {
            // parameter checks
            if (icsreconfig == null)
            {
                throw new ArgumentNullException("icsreconfig");
            }
            IcsWrapper = icsreconfig;

            if (persistedData == null)
            {
                throw new ArgumentNullException("persistedData");
            }
            Resource = persistedData;
        }

        /// Setter/Getter properties
        public Resource.LocalRebuildProperty Resource
        {
            get
            {
                using (GetPropertyTracker(() => Resource))
                {
                    return _resource;
                }
            }
            private set { SetValue(ref _resource, value, () => Resource); }
        }

        internal IcsReconfig IcsWrapper
        {
            get
            {
                using (GetPropertyTracker(() => IcsWrapper))
                {
                    return _icsWrapper;
                }
            }
            private set { SetValue(ref _icsWrapper, value, () => IcsWrapper); }
        }

        /// <summary>
        /// Read straight from the wrapper on every access and, unlike the other getters, not
        /// wrapped in a property tracker.
        /// </summary>
        public string Id
        {
            get { return IcsWrapper.Id; }
        }

        public string NativeDescription
        {
            get
            {
                using (GetPropertyTracker(() => NativeDescription))
                {
                    return IcsWrapper.Description;
                }
            }
        }

        /// <summary>
        /// The quantity is looked up by Resource.PhysicalQuantityRef through the measurement IBS
        /// manager. An unknown reference throws InvalidOperationException on every read until a
        /// lookup succeeds. Unit and the long Value conversion both depend on this lookup.
        /// </summary>
        public IPhysicalQuantity PhysicalQuantity
        {
            get
            {
                if (_physicalQuantity == null)
                {
                    _physicalQuantity = Measurement.Factory.GetIBSManager().GetPhysicalQuantity(Resource.PhysicalQuantityRef);
                    if (_physicalQuantity == null)
                    {
                        throw new InvalidOperationException("Unknown physical quantity encountered(" + Resource.PhysicalQuantityRef + "). Have PhysicalQuantites been initialized?");
                    }
                }
                return _physicalQuantity;
            }
        }

        public IUnit Unit
        {
            get { return PhysicalQuantity.StandardUnit; }
        }

        public LocalRebuildPropertyStatus Status
        {
            get
            {
                using (GetPropertyTracker(() => Status))
                {
                    // The wrapper status is mapped only while the field is still NotSet. The
                    // mapped value is assigned through the protected setter and SetValue, and
                    // later reads return it without asking the wrapper. If a derived class sets a
                    // status first, such as MetaDataMismatch in the discrete class, the wrapper
                    // status is never read.
                    if (_status == LocalRebuildPropertyStatus.NotSet)
                    {
                        switch (IcsWrapper.Status)
                        {
                            case SCOMM_RECONFIG_PROP_STATUS.SCOMM_RECONFIG_PROP_STATUS_OK:
                                {
                                    Status = LocalRebuildPropertyStatus.Ok;
                                    break;
                                }
                            case SCOMM_RECONFIG_PROP_STATUS.SCOMM_RECONFIG_PROP_STATUS_ERROR:
                                {
                                    Status = LocalRebuildPropertyStatus.Invalid;
                                    break;
                                }
                            default:
                                {
                                    // Any wrapper status other than OK or ERROR is reported as
                                    // UnknownToMiroto rather than failing.
                                    Status = LocalRebuildPropertyStatus.UnknownToMiroto;
                                    break;
                                }
                        }
                    }
                    return _status;
                }
            }
            protected set { SetValue(ref _status, value, () => Status); }
        }

        public LocalRebuildPropertyType Type
        {
            get
            {
                using (GetPropertyTracker(() => Type))
                {
                    // Type is not cached; each read asks the wrapper again. Discrete and integer
                    // map directly, both combined kinds throw NotImplementedException, and any
                    // other wrapper type falls through to UnknownToMiroto.
                    switch (IcsWrapper.Type)
                    {
                        case SCOMM_RECONFIG_PROP_TYPE.SCOMM_RECONFIG_PROP_TYPE_DISCRETE:
                            {
                                return LocalRebuildPropertyType.Discrete;
                            }
                        case SCOMM_RECONFIG_PROP_TYPE.SCOMM_RECONFIG_PROP_TYPE_INTEGER:
                            {
                                return LocalRebuildPropertyType.Integer;
                            }

                        case SCOMM_RECONFIG_PROP_TYPE.SCOMM_RECONFIG_PROP_TYPE_COMBINED_ONE_OR_MORE:
                            {
                                throw new NotImplementedException("Combined properties not yet implemented!");
                            }
                        case SCOMM_RECONFIG_PROP_TYPE.SCOMM_RECONFIG_PROP_TYPE_COMBINED_ONLY_ONE:
                            {
                                throw new NotImplementedException("Combined properties not yet implemented!");
                            }
                    }
                    return LocalRebuildPropertyType.UnknownToMiroto;
                }
            }
        }
    }

    // This class is the internal implementation of ILocalRebuildPropertyLong, implemented to enable read and write of local rebuild properties of type long. (e.g. voltages, electrical currents)
    internal class LocalRebuildPropertyLong : LocalRebuildProperty, ILocalRebuildPropertyLong
    {
        /// <summary>
        /// Null in these nullable fields means the value has not been loaded yet; each getter fills
        /// its field on first read.
        /// </summary>
        private long? _max;
        private long? _min;
        /// <summary>
        /// Set together with _value on the first load and never by the Value setter, so it keeps
        /// the value first read from the wrapper even after later writes.
        /// </summary>
        private long _originalValue;
        private long? _resolution;
        private long? _value;

        public LocalRebuildPropertyLong(IcsReconfig icsreconfig, Resource.LocalRebuildProperty dbInfo) : base(icsreconfig, dbInfo)
        {
        }

        public long Value
        {
            get
            {
                using (GetPropertyTracker(() => Value))
                {
                    // On first read the wrapper string is parsed as a long; null or empty becomes
                    // 0, and any other non-number throws. The wrapper's unit name must be a key in
                    // PhysicalQuantity.Units. The parsed number, the standard Unit and that
                    // wrapper unit are passed to Measurement.Factory.Convert, and the result is
                    // cached as both the current and the original value.
                    if (!_value.HasValue)
                    {
                        long parsedValue = 0;
                        if (string.IsNullOrEmpty(IcsWrapper.Value))
                        {
                            parsedValue = 0;
                        }
                        else if (!long.TryParse(IcsWrapper.Value, out parsedValue))
                        {
                            throw new InvalidCastException("Unexpected error occured. Reconfig property was expected to have an integer value!");
                        }
                        IUnit unit = null;
                        if (!PhysicalQuantity.Units.TryGetValue(IcsWrapper.Unit, out unit))
                        {
                            throw new InvalidOperationException("Unknown unit returned from SCOMM");
                        }
                        _value = Ixrano.Sdp.Measurement.Factory.Convert(parsedValue, Unit, unit);
                        _originalValue = _value.Value;
                    }
                    return _value.Value;
                }
            }
            // The new value is stored only if WouldBeValidNewValue returns true; otherwise the
            // message id of the failed check becomes the ApplicationException message. Validation
            // reads Value, so the wrapper value is loaded before the first write replaces it.
            set
            {
                string errorMessageId;
                if (WouldBeValidNewValue(value, out errorMessageId))
                {
                    SetValue(ref _value, value, () => Value);
                }
                else
                {
                    throw new ApplicationException(errorMessageId);
                }

            }
        }

        public long Min
        {
            get
            {
                using (GetPropertyTracker(() => Min))
                {
                    if (!_min.HasValue)
                    {
                        // The getter yields the persisted minimum; e.g. a stored
                        // MinValue of 0 gives Min 0.
                        var adjMin = Math.Max(long.MinValue, Resource.SpecifiedPropertyRange.MinValue);
                        _min = Convert.ToInt64(adjMin);
                    }
                    return _min.Value;
                }
            }
        }

        public long Max
        {
            get
            {
                using (GetPropertyTracker(() => Max))
                {
                    if (!_max.HasValue)
                    {
                        // The getter yields the persisted maximum; e.g. a stored
                        // MaxValue of 100 gives Max 100.
                        var adjMax = (long)Math.Min(long.MaxValue, Resource.SpecifiedPropertyRange.MaxValue);
                        _max = Convert.ToInt64(adjMax);
                    }
                    return _max.Value;
                }
            }
        }

        public long Resolution
        {
            get
            {
                using (GetPropertyTracker(() => Resolution))
                {
                    // The wrapper resolution must parse as a long. Unlike Value, an empty string
                    // is not treated as 0 and throws InvalidCastException.
                    if (!_resolution.HasValue)
                    {
                        long parsedResolution = 0;
                        if (!long.TryParse(IcsWrapper.Resolution, out parsedResolution))
                        {
                            throw new InvalidCastException("Unexpected error occured. Reconfig property was expected to have an integer resolution!");
                        }
                        // The larger of the wrapper resolution and the ceiling of the persisted
                        // resolution is used; e.g. persisted 2.3 and wrapper 2 give max(3, 2) = 3.
                        _resolution = Math.Max((long)Math.Ceiling(Resource.SpecifiedPropertyRange.Resolution), parsedResolution);
                    }
                }
                return _resolution.Value;
            }
        }

        public string CurrentValueAsString
        {
            get
            {
                using (GetPropertyTracker(() => CurrentValueAsString))
                {
                    return Value.ToString();
                }
            }
        }

        /// <summary>
        /// The checks run in order (minimum, maximum, resolution), and each failure overwrites the
        /// id, so the last failing check decides the message. The limits come straight from the
        /// persisted range, not from the cached Min and Max. The resolution rule rejects only
        /// non-zero steps smaller than Resolution: with Value 10 and Resolution 3, 11 fails, 13
        /// passes, and 10 passes because an unchanged value is allowed.
        /// </summary>
        public bool WouldBeValidNewValue(long newValue, out string errorMessageId)
        {
            errorMessageId = null;
            if (newValue < Resource.SpecifiedPropertyRange.MinValue)
            {
                errorMessageId = "ValueLessThanSpecifiedMin";
            }
            if (newValue > Resource.SpecifiedPropertyRange.MaxValue)
            {
                errorMessageId = "ValueGreatherThanSpecifiedMax";
            }
            if (Math.Abs(newValue - Value) < Resolution && Math.Abs(newValue - Value) > 0)
            {
                errorMessageId = "ValueChangeLessThanSpecifiedResolution";
            }
            return string.IsNullOrEmpty(errorMessageId);
        }

        /// <summary>
        /// Returns the first value loaded from the wrapper, or 0 if Value has never been read.
        /// </summary>
        public string OriginalValueAsString
        {
            get
            {
                using (GetPropertyTracker(() => OriginalValueAsString))
                {
                    return _originalValue.ToString();
                }
            }
        }
    }
}
