using Ixrano.Sdp.ECU;
using Ixrano.Sdp.UserFramework.User;
using Ixrano.Sdp.Measurement;
using System.Text;

namespace Ixrano.Sdp.GuidedMethod.User
{    
    /// <summary>
    /// Represents a picture item which is a combination of power supply and IO service when 
    /// a step has picture items.
    /// </summary>
    public partial class StepPictureItem : Notifiable
    {
        private ISpecificService _specificService;
        private IIOService _ioService;
        private IMeasurement _measurement;
        private IActivatable _activator;

        /// <summary>
        /// Gets or sets the specific service which is part of the step picture item.
        /// </summary>
        public ISpecificService SpecificService
        {
            get
            {
                return _specificService;
            }
            set
            {
                _specificService = value;
                // The property name passed here must match the property exactly, or bound views
                // will not refresh.
                NotifyPropertyChanged("SpecificService");
            }
        }

        /// <summary>
        /// Gets or sets the IO service which is part of the item.
        /// </summary>
        public IIOService IOService
        {
            get
            {
                return _ioService;
            }
            set
            {
                _ioService = value;
                NotifyPropertyChanged("IOService");
            }
        }

        /// <summary>
        /// Gets or sets the measurement which is part of the step picture item.
        /// </summary>
        public IMeasurement Measurement
        {
            get
            {
                return _measurement;
            }
            set
            {
                _measurement = value;
                NotifyPropertyChanged("Measurement");
            }
        }

        /// <summary>
        /// Gets or sets the activator.
        /// </summary>
        public IActivatable Activator
        {
            get
            {
                return _activator;
            }

            set
            {
                _activator = value;
                NotifyPropertyChanged("Activator");
            }
        }

        /// <summary>
        /// Returns a text describing the IO service and the specific service of this item.
        /// </summary>
        /// <returns>The step picture item as a string.</returns>
        public override string ToString()
        {
            // Only the IO service and the specific service appear in the text; the measurement and
            // the activator are left out.
            var sb = new StringBuilder();

            sb.Append("IOService {");
            // A missing service prints as "Null" so the text can still be built when only one of
            // the two services is set.
            sb.Append(_ioService != null ? _ioService.ToString() : "Null");
            sb.Append("}");

            sb.Append("SpecificService {");
            sb.Append(_specificService != null ? _specificService.ToString() : "Null");
            sb.Append("}");

            return sb.ToString();
        }
    }
}
