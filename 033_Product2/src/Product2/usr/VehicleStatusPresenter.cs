/*
 * Sets up the vehicle status presenter. A static factory builds the presenter from its name,
 * bcName and service name, and an instance method creates a fresh VehicleStatusModelWrapper on
 * each call.
 */
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2;
using UserFramework2.Presenter;

namespace Product2.usr
{
    /// <summary>
    /// UI logic class for the Vehicle status.
    /// </summary>
    public partial class VehicleStatusPresenter : PresenterBase
    {
        public static IPresenter CreateVehicleStatusPresenter(string name, string bcName, string serviceName)
        {
            return new VehicleStatusPresenter(name, bcName, serviceName);
        }

        public IModelWrapper CreateVehicleStatusWrapper()
        {
            return new VehicleStatusModelWrapper();
        }
    }
}
