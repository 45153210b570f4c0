/*
 * Holds a pending edit for a decimal parameter. NewValue starts at the stored value, and every
 * assignment sets the status to Changed or Unchanged by comparing it with the stored value.
 * SetValue writes only Changed edits, SetPropertyStatus then marks them Programmed, and Revert
 * copies the stored value back.
 */
namespace Ixrano.Sdp.ECU.UI
{
    using Ixrano.Sdp.Ecu.Facade;

    class SdpFpDecimal : SdpFp
    {
        #region Fields

        /// <summary>
        /// The edited value, kept apart from the stored value until SetValue writes it.
        /// </summary>
        decimal _newValue;

        #endregion

        #region Constructors

        public SdpFpDecimal(ISdpFp enterprise) :
            base(enterprise)
        {
            // Starting equal to the stored value means a new instance has no pending edit.
            this._newValue = ((ISdpFpDecimal)this.Enterprise).Value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read live from the enterprise parameter on every access, so it is never cached.
        /// </summary>
        public long DecimalPlaces
        {
            get { return ((ISdpFpDecimal)this.Enterprise).DecimalPlaces; }
        }

        public decimal NewValue
        {
            get { return this._newValue; }
            set
            {
                this._newValue = value;

                // Changed here marks an edit that differs from the stored value and still has to
                // be written.
                if (((ISdpFpDecimal)this.Enterprise).Value == this._newValue)
                {
                    this.PropertyStatus = PropertyStatus.Unchanged;
                    return;
                }

                this.PropertyStatus = PropertyStatus.Changed;
            }
        }

        #endregion

        #region Public methods

        public override void SetValue()
        {
            if (this.PropertyStatus == PropertyStatus.Changed)
            {
                // The value is formatted with NumInfo rather than the UI culture. After writing,
                // the status stays Changed until SetPropertyStatus runs.
                this.Enterprise.SetValue(this._newValue.ToString(NumInfo));
            }
        }

        public override void SetPropertyStatus()
        {
            // Setting Unchanged first makes sure Programmed raises a change notification.
            if (this.PropertyStatus == PropertyStatus.Changed)
            {
                this.PropertyStatus = PropertyStatus.Unchanged;
                this.PropertyStatus = PropertyStatus.Programmed;
            }
        }

        public override void Revert()
        {
            // Assigning through NewValue also resets the status to Unchanged.
            this.NewValue = ((ISdpFpDecimal)this.Enterprise).Value;
        }

        #endregion
    }
}
