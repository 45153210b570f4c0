using System;

namespace Ixrano.Sdp.Product.User
{
    /// <summary>
    /// Object that represent a step in a multi-step guided method.
    /// </summary>
    public class ConnectionStepInfo : System.ComponentModel.INotifyPropertyChanged
    {
        #region Member Variables

        // Name of the step
        private string _stepName;

        /// <summary>
        /// Virtual so a derived class can replace the handler storage.
        /// </summary>
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // File path of the icon for the step
        private string _stepIcon;

        // Time for the step execution
        private string _stepTime;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stepName">Text of the step name.</param>
        public ConnectionStepInfo(string stepName)
        {
            _stepName = stepName;
            // While the constructor runs there can be no subscriber yet, so these notifications
            // never reach anyone.
            this.NotifyPropertyChanged("StepName");
            _stepIcon = null;
            this.NotifyPropertyChanged("StepIcon");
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

            // The delegate is copied before the null check so that removing a handler at the same
            // moment cannot cause a null call.
            if (handler != null)
                 handler(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The icon to display.
        /// </summary>
        public string StepIcon
        {
            get { return this._stepIcon; }
            set
            {
                this._stepIcon = value;
                NotifyPropertyChanged("StepIcon");
            }
        }

        /// <summary>
        /// The text of the step name to display.
        /// </summary>
        public string StepName
        {
            get { return this._stepName; }
            set
            {
                this._stepName = value;
                NotifyPropertyChanged("StepName");
            }
        }

        /// <summary>
        /// The time the step did take to execute
        /// </summary>
        public string StepTime
        {
            // Already formatted text; the model does no time formatting.
            get { return this._stepTime; }
            set
            {
                this._stepTime = value;
                NotifyPropertyChanged("StepTime");
            }
        }
        #endregion
    }
}
