/*
 * Implements a local rebuild property whose value is one of a fixed set of named resource values.
 * SupportedDiscreteValues is built once from the wrapper's range and keeps only names that the
 * persisted range also defines. Value matches the wrapper's current string against that list, and
 * the setter accepts only entries from it. Both the current and the original value are resolved on
 * the first read of Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.Product.Resource;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Enterprise
{
    // This class is the internal implementation of ILocalRebuildPropertyDiscrete, implemented to enable read and write of local rebuild properties of type discrete. (e.g. activation of FET modules)
    internal class LocalRebuildPropertyDiscrete : LocalRebuildProperty, ILocalRebuildPropertyDiscrete
    {
        private ICollection<SpecifiedDiscreteValue> _supportedDiscreteValues;
        private SpecifiedDiscreteValue _value;
        private SpecifiedDiscreteValue _originalValue;

        public LocalRebuildPropertyDiscrete(IcsReconfig icsreconfig, Resource.LocalRebuildProperty dbInfo) : base(icsreconfig, dbInfo)
        {

        }

        public SpecifiedDiscreteValue Value
        {
            get
            {
                using (GetPropertyTracker(() => Value))
                {
                    // An empty wrapper value leaves _value null and caches nothing, so the lookup
                    // is retried on every read. A non-empty value with no matching Name sets
                    // Status to MetaDataMismatch and leaves both fields null, so each later read
                    // scans again and sets the status again.
                    if (_value == null)
                    {
                        var currentSOPSValue = IcsWrapper.Value;
                        if (!string.IsNullOrEmpty(currentSOPSValue))
                        {
                            foreach (var val in SupportedDiscreteValues)
                            {
                                if (val.Name == currentSOPSValue)
                                {
                                    _value = val;
                                    break;
                                }
                            }
                            if (_value == null)
                            {
                                //Something is really wrong but we only need to raise a yellow flag
                                Status = LocalRebuildPropertyStatus.MetaDataMismatch;
                            }
                            _originalValue = _value;
                        }
                    }
                    return _value;
                }
            }
            set
            {
                string errorMessageId;
                if (WouldBeValidNewValue(value, out errorMessageId))
                {
                    SetValue(ref _value, value, () => Value);
                }
                else
                {
                    throw new InvalidOperationException(errorMessageId);
                }
            }
        }

        /// <summary>
        /// A value is accepted only when == matches it to an entry of SupportedDiscreteValues, so a
        /// value taken from that collection passes. Otherwise the id is UnsupportedDiscreteValue.
        /// </summary>
        public bool WouldBeValidNewValue(SpecifiedDiscreteValue newValue, out string errorMessageId)
        {
            errorMessageId = string.Empty;
            if (!SupportedDiscreteValues.Any(val => val == newValue))
            {
                errorMessageId = "UnsupportedDiscreteValue";
                return false;
            }
            return true;
        }

        public ICollection<SpecifiedDiscreteValue> SupportedDiscreteValues
        {
            get
            {
                using (GetPropertyTracker(() => SupportedDiscreteValues))
                {
                    // The list follows the order of the wrapper's range, skips null or empty
                    // entries, and drops names missing from the persisted SortedDiscreteValues.
                    // For example, a wrapper range of On, Off and Boost with only On and Off
                    // persisted gives two entries.
                    if (_supportedDiscreteValues == null)
                    {
                        _supportedDiscreteValues = new List<SpecifiedDiscreteValue>();
                        foreach (var scommDiscreteValue in IcsWrapper.Range.Where(scommDiscreteValue => !string.IsNullOrEmpty(scommDiscreteValue)))
                        {
                            SpecifiedDiscreteValue mappedRes;
                            if (Resource.SpecifiedPropertyRange.SortedDiscreteValues.TryGetValue(scommDiscreteValue, out mappedRes))
                            {
                                _supportedDiscreteValues.Add(mappedRes);
                            }
                        }
                    }
                    return _supportedDiscreteValues;
                }
            }
        }

        public string CurrentValueAsString
        {
            get
            {
                using (GetPropertyTracker(() => CurrentValueAsString))
                {
                    var current = Value;
                    return current == null ? string.Empty : current.Name;
                }
            }
        }

        public string OriginalValueAsString
        {
            get
            {
                using (GetPropertyTracker(() => OriginalValueAsString))
                {
                    // Reading Value first triggers the lazy load that sets _originalValue. This
                    // returns NamePresentation, while CurrentValueAsString returns Name, and it is
                    // empty while Value is null.
                    if (Value == null || _originalValue == null)
                    {
                        return string.Empty;
                    }
                    return _originalValue.NamePresentation;
                }
            }
        }
    }
}
