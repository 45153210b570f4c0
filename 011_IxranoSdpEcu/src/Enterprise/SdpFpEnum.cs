namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using Ecu.Facade;
    using Ecu.Facade.Resource;
    using Ecu.Resource;
    using ScommWrapper;

    #endregion

    /// <summary>
    /// SdpFpEnum that handles enum specific attributes.
    /// </summary>
    public class SdpFpEnum : SdpFp, ISdpFpEnum
    {
        private Dictionary<string, IDiscreteValue> _validDiscreteValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="SdpFpEnum"/> class.
        /// </summary>
        /// <param name="icsFp">Fingerprint repensentation.</param>
        public SdpFpEnum(IcsFp icsFp)
            : base(icsFp)
        {
            // Stays empty until Intialize or ReIntialize finds a matching default in the valid
            // values.
            DefaultValue = string.Empty;
        }

        /// Returns the value of the ICS fingerprint.
        public string Value
        {
            get
            {
                return IcsFp.Value;
            }
        }
        
        /// {@inheritDoc}
        public IDiscreteValue CurrentValue { get; private set; }

        /// {@inheritDoc}
        public string DefaultValue  { get; private set; }

        /// <summary>
        /// Gets the discrete values valid for the range of the enum.
        /// </summary>
        public ICollection<IDiscreteValue> ValidDiscreteValues
        {
            get
            {
                if (_validDiscreteValues == null)
                {
                    // Null until Intialize has run, which tells this state apart from an empty
                    // range.
                    return null;
                }

                return _validDiscreteValues.Values;
            }
        }

        internal override void Intialize()
        {
            InitValidValues();
        }

        ///<inheritdoc/>
        public override string ToString()
        {
            if (CurrentValue != null)
            {
                return string.Format(
                    "SdpFp{0}: {1} '{2}' Value: {3} : {4}",
                    Type,
                    this.Property.Resource.NamePresentation,
                    IcsFp.Name,
                    Value,
                    CurrentValue.NamePresentation);
            }

            return base.ToString();
        }

        /// <summary>
        /// Initializes the valid values structure in this class.
        /// </summary>
        private void InitValidValues()
        {
            // Guards against building the values twice; a repeated Intialize keeps the first
            // result.
            if (_validDiscreteValues != null)
            {
                return;
            }

            _validDiscreteValues = new Dictionary<string, IDiscreteValue>();

            // Entries in Range with no matching discrete value are left out, and the dictionary
            // follows the order of Range. A duplicate value in Range throws on Add.
            foreach (string validValue in Range)
            {
                ICollection<IDiscreteValue> discretValues = (Property.Resource as Ixrano.Sdp.Ecu.Resource.SimpleProperty).DiscreteValues;

                foreach (IDiscreteValue discretValue in discretValues)
                {
                    if (discretValue.ScommId == validValue)
                    {
                        _validDiscreteValues.Add(discretValue.ScommId, discretValue);
                        break;
                    }
                }
            }

            UpdateCurrentValue();
            UpdateDefaultValue();
        }

        /// <summary>
        /// Sets the current value in this instance based on the current value in the ECU and the specification.
        /// </summary>
        private void UpdateCurrentValue()
        {
            if (_validDiscreteValues.Count == 0)
            {
                CurrentValue = null;
            }

            // A value that is not valid leaves the earlier CurrentValue unchanged instead of
            // clearing it.
            if (_validDiscreteValues.ContainsKey(Value))
            {
                CurrentValue = _validDiscreteValues[Value];
            }
        }

        /// <summary>
        /// Sets the default value in this instance based on default value in the specification.
        /// </summary>
        private void UpdateDefaultValue()
        {
            if (_validDiscreteValues.Count == 0)
            {
                DefaultValue = string.Empty;
            }

            // An unmatched default leaves the previous DefaultValue in place.
            if (_validDiscreteValues.ContainsKey(IcsFp.DefaultValue))
            {
                DefaultValue = _validDiscreteValues[IcsFp.DefaultValue].NamePresentation;
            }
        }

        /// <summary>
        /// Reinitialize the SdpFp.
        /// </summary>
        /// <param name="icsFp">the new data that should be used to reinitialize the SdpFp from</param>
        public override void ReIntialize(IcsFp icsFp)
        {
            // The valid values are not rebuilt here; only the current and default values are
            // looked up again against the existing range.
            IcsFp = icsFp;
            UpdateCurrentValue();
            UpdateDefaultValue();

            InvokeReIntializeChanged();
        }
    }
}
