using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// MIROTO Fp Enumeration
    /// </summary>
    public class SdpFpEnum : SdpFp
    {
        private Ecu.Facade.Resource.IDiscreteValue _newValue;

        public SdpFpEnum(ISdpFp enterprise)
            : base(enterprise)
        {
            // Starts with the unit's current value, so a fresh parameter is unchanged and keeps
            // its initial status.
            _newValue = ((ISdpFpEnum)Enterprise).CurrentValue;
        }

        /// <summary>
        /// Value that can be selected by the user
        /// </summary>
        public Ecu.Facade.Resource.IDiscreteValue NewValue
        {
            get
            {
                return _newValue;
            }

            // A null selection is stored but leaves the status untouched.
            set
            {
                _newValue = value;

                if (_newValue == null)
                {
                    return;
                }

                // Compared by presentation name, not by identity; two values sharing a name count
                // as unchanged.
                if (((ISdpFpEnum)Enterprise).CurrentValue.NamePresentation == _newValue.NamePresentation)
                {
                    PropertyStatus = PropertyStatus.Unchanged;
                }
                else
                {
                    // Changed here marks an edited value that differs from the unit, which is what
                    // SetValue later writes.
                    PropertyStatus = PropertyStatus.Changed;
                }
            }
        }

        /// <summary>
        /// Set the value to server.
        /// </summary>
        public override void SetValue()
        {
            // Only edited values are written; unchanged ones send nothing to the server.
            if (PropertyStatus == PropertyStatus.Changed)
            {
                Enterprise.SetValue(_newValue.ScommId);
            }
        }

        public override void SetPropertyStatus()
        {
            if (PropertyStatus == PropertyStatus.Changed)
            {
                // Setting Unchanged then Programmed makes sure a change notification fires for each step
                // rather than jumping straight from Changed.
                PropertyStatus = PropertyStatus.Unchanged;
                PropertyStatus = PropertyStatus.Programmed;
            }
        }

        public override void Revert()
        {
            NewValue = ((ISdpFpEnum)Enterprise).CurrentValue;
        }
    }
}
