using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Base wrapper class for Ecu specification setting. This class is a wrapper of the SdpFp class
    /// (i.e. SdpFpScalar inherits from SdpFp). Wrapper classes instantiates in Ecu structure model.
    /// </summary>
    public abstract class SdpFp : INotifyPropertyChanged
    {
        private bool _changed;

        private bool _programmed;

        /// <summary>
        /// Raised when the property changed.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Reviewed. Suppression is OK here.")]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="SdpFp"/> class.
        /// </summary>
        /// <param name="enterprise">The enterprise.</param>
        protected SdpFp(ISdpFp enterprise)
        {
            // Enterprise is not checked for null; subclasses cast it to their own interface in
            // their constructors.
            Enterprise = enterprise;
        }

        /// <summary>
        /// Gets/sets the SdpFp Artifact.
        /// </summary>
        /// <value>The enterprise.</value>
        public ISdpFp Enterprise { get; internal set; }

        /// <summary>
        /// Defines the status for the ProperytStatus.
        /// </summary>
        public PropertyStatus PropertyStatus
        {
            // Status is derived from two flags. Changed always wins, then Programmed, and
            // Unchanged applies when neither flag is set.
            get
            {
                if (_changed)
                {
                    return PropertyStatus.Changed;
                }

                if ((!_changed) && (_programmed))
                {
                    return PropertyStatus.Programmed;
                }
                
                if ((!_changed) && (!_programmed))
                {
                    return PropertyStatus.Unchanged;
                }

                return PropertyStatus.Unchanged;
            }

            set
            {
                // Each case touches one flag only. Unchanged clears _changed but never
                // _programmed, and nothing in this class clears _programmed, so once programmed, a
                // reset to Unchanged reads back as Programmed.
                switch (value)
                {
                    case PropertyStatus.Changed:
                        _changed = true;
                        break;
                    case PropertyStatus.Programmed:
                        _programmed = true;
                        break;
                    case PropertyStatus.Unchanged:
                        _changed = false;
                        break;
                }

                // Raised on every assignment, even when the derived status does not change.
                NotifyPropertyChanged("PropertyStatus");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is value out of precision.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is value out of precision; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsValueOutOfPrecision
        {
            // Subclasses override this; the base never reports a value as out of precision.
            get { return false; }
        }

        /// <summary>
        /// Numbers info.
        /// </summary>
        public static NumberFormatInfo NumInfo = new NumberFormatInfo { NumberDecimalSeparator = "." };

        /// <summary>
        /// Sets the value of XML input.
        /// </summary>
        public abstract void SetValue();

        /// <summary>
        /// Sets the property status of XML input.
        /// </summary>
        public abstract void SetPropertyStatus();

        /// <summary>
        /// Reverts.
        /// </summary>
        public abstract void Revert();

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="name">The name.</param>
        protected void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
