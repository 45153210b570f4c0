/*
 * Constructors of a picture item. Each one stores an IO service with either an activatable or a
 * specific service, and optionally a measurement.
 */
using Ixrano.Sdp.ECU;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class StepPictureItem
    {
        /// <summary>
        /// Without a measurement argument, _measurement keeps its default value, as does any field
        /// a constructor leaves unset.
        /// </summary>
        public StepPictureItem(IActivatable activator, IIOService ioService)
        {
            _activator = activator;
            _ioService = ioService;
        }

        public StepPictureItem(IActivatable activator, IIOService ioService, IMeasurement measurement)
        {
            _activator = activator;
            _ioService = ioService;
            _measurement = measurement;
        }

        public StepPictureItem(ISpecificService specificService, IIOService ioService, IMeasurement measurement)
        {
            _specificService = specificService;
            _ioService = ioService;
            _measurement = measurement;
        }
    }
}
