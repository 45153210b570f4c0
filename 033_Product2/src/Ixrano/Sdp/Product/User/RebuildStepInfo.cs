using System;

namespace Ixrano.Sdp.Product.User
{
    /// <summary>
    /// Object that represent a step in a multi-step guided method.
    /// </summary>
    public class RebuildStepInfo : System.ComponentModel.INotifyPropertyChanged
    {
        #region Member Variables

        // Name of the step
        private string _stepName;

        /// <summary>
        /// Virtual so that a derived class can replace how handlers are stored.
        /// </summary>
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // File path of the icon for the step
        private string _stepIcon;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stepName">Text of the step name.</param>
        public RebuildStepInfo(string stepName)
        {
            // The field is set directly, so no change notification is raised while the object is
            // being built.
            _stepName = stepName;
            _stepIcon = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Triggers a property changed event for the property that changed.
        /// </summary>
        /// <param name="info">String containing the name of the property that has changed.</param>
        public void NotifyPropertyChanged(string info)
        {
            // Trigger event only if some has subscribed to event
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;

            // Copying the delegate first guards against a handler being removed between the null
            // check and the call.
            if (handler != null)
                 handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The text of the step name to display.
        /// </summary>
        public string StepName
        {
            get { return this._stepName; }
            set
            {
                this._stepName = value;
                // The notification is raised even when the value did not change.
                NotifyPropertyChanged("StepName");
            }
        }

        /// <summary>
        /// The icon to display.
        /// </summary>
        public string StepIcon
        {
            get { return this._stepIcon; }
            set
            {
                this._stepIcon = value;
                // The view binds the icon path; null clears the icon.
                NotifyPropertyChanged("StepIcon");
            }
        }

        #endregion
    }
}
