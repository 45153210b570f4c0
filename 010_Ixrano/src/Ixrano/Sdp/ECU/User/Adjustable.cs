using System.ComponentModel;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Abstract base class for adjustments.
    /// </summary>
    public abstract class Adjustable : INotifyPropertyChanged
    {
        /// <summary>
        /// changed flag.
        /// </summary>
        private bool _changed;

        /// <summary>
        /// programmed flag.
        /// </summary>
        private bool _programmed;

        /// <summary>
        /// Constructs an instance of the Adjustable class.
        /// </summary>
        public Adjustable()
        {
            this._changed = false;
            this._programmed = false;
        }

        /// <summary>
        /// PropertyChanged event.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

         /// <summary>
        /// Gets or sets a value indicating whether Name.
        /// </summary>
        public abstract string Name
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether NamePresentation.
        /// </summary>
        public abstract string NamePresentation
        {
            get; set; 
        }

        /// <summary>
        /// Notifies that a property has changed.
        /// </summary>
        /// <param name="info">Name of property that has been changed.</param>
        public void NotifyPropertyChanged(string info)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsEnabled.
        /// </summary>
        public virtual bool IsEnabled
        {
            get 
            {
                // The base is always enabled.
                return true; 
            }
        }

        /// <summary>
        /// Gets or sets the Status of the property.
        /// </summary>
        public PropertyStatus Status
        {
            get
            {
                // Changed takes precedence over Programmed when both flags are set.
                if (this._changed)
                    return PropertyStatus.Changed;
                else if (this._programmed)
                    return PropertyStatus.Programmed;
                else
                    return PropertyStatus.Unchanged;
            }

            set
            {
                // Setting Unchanged clears only the changed flag, so an item that was programmed
                // then reads as Programmed, not Unchanged. Once set, Programmed is never cleared
                // here.
                if (value == PropertyStatus.Changed)
                    this._changed = true;
                else if (value == PropertyStatus.Programmed)
                    this._programmed = true;
                else if (value == PropertyStatus.Unchanged)
                    this._changed = false; // no special trigger for variable programming red/yellow/nothing colouring

                // The Status notification fires on every set, even if the status did not change.
                string info = "Status";
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
        }
    }
}
