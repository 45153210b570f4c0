/*
 * Creates a new VehicleIdentificationModel bound to this presenter and a passed wrapper, and a
 * fresh VehicleIdentificationModelWrapper. Each call returns a separate instance and nothing is
 * cached.
 */
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2;
using UserFramework2.Presenter;

namespace Product2.usr
{
    public class VehicleIdentificationPresenter : PresenterBase
    {
        public IReceiver CreateVehicleIdentificationReceiver(IModelWrapper modelWrapper)
        {
            return new VehicleIdentificationModel(this, modelWrapper);
        }

        public IModelWrapper CreateVehicleIdentificationWrapper()
        {
            return new VehicleIdentificationModelWrapper();
        }
    }
}
