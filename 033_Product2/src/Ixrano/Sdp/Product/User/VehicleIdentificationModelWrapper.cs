/*
 * Exposes a header navigation path and the current product's VIN to its view. HeaderNavigationPath
 * stores the path and raises a change notification, and PrintVehicleIdentification raises the
 * "Product.PrintInfo" event through the EventManager.
 */
using System;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The identification of the connected vehicle under a navigation path header.
    ///</summary>
    public class VehicleIdentificationModelWrapper : ModelWrapper
    {
        private string _navigationPath;

        public string NavigationPath
        {
            get { return _navigationPath; }
        }

        /// <summary>The vehicle identification number of the product.</summary>
        public string VehicleIdentificationNo
        {
            get
            {
                Ixrano.Sdp.Product.Facade.IProduct product = Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct();
                // Read fresh on each get, so it is empty without a product; this class raises no
                // change notification for it.
                return product == null ? string.Empty : product.VehicleIdentificationNo;
            }
        }

        public void HeaderNavigationPath(string path)
        {
            _navigationPath = path;
            NotifyPropertyChanged("NavigationPath");
        }

        public void PrintVehicleIdentification()
        {
            EventManager.Invoke("Product.PrintInfo", this, new EventArgs());
        }
    }
}
