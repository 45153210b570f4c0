namespace Ixrano.Sdp.Ecu.Enterprise
{
    using System.ComponentModel;

    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.LogHandler;
    using Ixrano.Sdp.ScommWrapper;

    /// <summary>
    /// Defines a decimale setting element. I.e. a variable that is stored on the ECU.
    /// </summary>
    /// <remarks> Created 2012-05-18 </remarks>
    internal class SdpFpDecimal : SdpFp, ISdpFpDecimal
    {
        /// <summary>
        /// The value.
        /// </summary>
        private decimal _value;

        /// <summary>
        /// Initializes a new instance of the FormattedParameter class.
        /// </summary>
        /// <param name="icsFp">
        /// The setting structure used in ICS library from Scomm.
        /// </param>
        /// <remarks> Created 2012-05-18 </remarks>
        public SdpFpDecimal(IcsFp icsFp)
            : base(icsFp)
        {
            // With no IcsFp every numeric property stays 0.
            if (IcsFp != null)
            {
                Value = SdpConvert.ToDecimal(IcsFp.Value);

                // Only a two-part range sets min and max; any other length leaves both at 0.
                if (Range != null && Range.Length == 2)
                {
                    MinValue = SdpConvert.ToDecimal(Range[0]);
                    MaxValue = SdpConvert.ToDecimal(Range[1]);
                }

                decimal val;

                // A default that does not parse leaves DefaultValue at 0.
                if (SdpConvert.ToDecimal(icsFp.DefaultValue, out val))
                {
                    DefaultValue = val;
                }

                Resolution = SdpConvert.ToDecimal(icsFp.Resolution);

                // Decimal places are derived from the resolution, so both must stay in step.
                DecimalPlaces = CalculateDecimalPlaces(Resolution);
            }
        }

        /// <summary>
        /// Gets the value. The value that is set in the ECU.
        /// </summary>
        /// <value> The value. </value>
        /// <remarks> Created 2012-05-12 </remarks>
        public decimal Value
        {
            get
            {
                return _value;
            }

            private set
            {
                _value = value;
                // Every set raises a change notice, including the one in ReIntialize.
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Gets the min value.
        /// </summary>
        /// <value> The minimum value. </value>
        /// <remarks> Created 2012-05-16 </remarks>
        public decimal MinValue { get; private set; }

        /// <summary>
        /// Gets the max value.
        /// </summary>
        /// <value> The maximum value. </value>
        /// <remarks> Created 2012-05-16 </remarks>
        public decimal MaxValue { get; private set; }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value> The default value. </value>
        /// <remarks> Created 2012-05-16 </remarks>
        public decimal DefaultValue { get; private set; }

        /// <summary>
        /// Gets the resolution value.
        /// </summary>
        /// <value> The resolution. </value>
        /// <remarks> Created 2012-05-16 </remarks>
        public decimal Resolution { get; private set; }

        /// <summary>
        /// Gets the decimal places.
        /// </summary>
        /// <value> The decimal places. </value>
        /// <remarks> Created 2012-05-16 </remarks>
        public long DecimalPlaces { get; internal set; }

        /// <summary>
        /// On a Tostring the object is displayed.
        /// e.g SdpFp_Normal:Enum 'PLC_PTOLEverEngaged': None, 
        /// e.g. SdpFp_Normal:Integer 'PLC_PTOMaxRemoteSpeed': 12000.
        /// </summary>
        /// <returns>
        /// String format of the object
        /// </returns>
        /// <remarks> Created 2012-05-16 </remarks>
        public override string ToString()
        {
            string format = "SdpFp{0}: {1} '{2}' Value: {3}";
            object[] args =
                { 
                     Type, 
                     Property.Resource.NamePresentation,
                     IcsFp.Name, 
                     Value
                };

            return string.Format(format, args);
        }

        /// <summary>
        /// Initialize is called after the constructor. Used for late initialization.
        /// </summary>
        /// <remarks> Created 2012-05-16 </remarks>
        internal override void Intialize()
        {
        }

        /// <summary>
        /// If there is a session change we have to reinitialize all settings. To them we get an 
        /// new icsFp we reinitlize them with this new swcomm object.
        /// </summary>
        /// <param name="icsFp">
        /// The new swcom object.
        /// </param>
        /// <remarks> Created 2012-07-09 </remarks>
        public override void ReIntialize(IcsFp icsFp)
        {
            IcsFp = icsFp;
            // Only Value is refreshed; range, default and resolution keep the values from the
            // first IcsFp.
            Value = SdpConvert.ToDecimal(IcsFp.Value);
            InvokeReIntializeChanged();
        }
    }
}
