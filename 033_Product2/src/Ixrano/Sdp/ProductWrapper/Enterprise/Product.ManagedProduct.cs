using System.Collections.Generic;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.ProductWrapper.Enterprise
{
    public partial class Product
    {
        /// <summary>
        /// Wraps the product of the connected vehicle: the product services (017) create its
        /// managed half from the SCOMM product, and the vehicle's SOPS identifies it: its chassis
        /// number is the VIN, and a vehicle with a VIN is a truck.
        /// </summary>
        public Product(IcsProduct icsProduct)
        {
            _managedProduct = Ixrano.Sdp.Product.Enterprise.Manager.Instance.CreateProduct(icsProduct);
            IDictionary<string, IcsReconfig> reconfigs;
            IDictionary<string, string> info;
            string vin;
            _managedProduct.EvaluatedSops.GetReconfigurations(out reconfigs, out info);
            if (info.TryGetValue("ChassisNo", out vin) && !string.IsNullOrEmpty(vin))
            {
                _managedProduct.VehicleIdentificationNo = vin;
                _managedProduct.ProductType = ProductType.Truck;
            }
            Ixrano.Sdp.EcuWrapper.Enterprise.Server.CreateServers(icsProduct);
            _instance = this;
        }

        /// <summary>The managed half of the product.</summary>
        public IProduct ManagedProduct
        {
            get { return _managedProduct; }
        }

        public static Product Instance
        {
            get { return _instance; }
        }

        /// <summary>Runs on the WPF thread: the progress of the rebuild becomes the current one.</summary>
        public static void RebuildProductInGuiThread(IProgress progress)
        {
            Progress = progress;
        }

        /// <summary>
        /// Reads the properties of every server of the product; the native listener is kept for
        /// the answer and each progress step is handed to the WPF thread.
        /// </summary>
        internal unsafe void ReadPropertiesFromAllServers(rb.IRequestBrokerListener* callbackInstance)
        {
            _spaListener = callbackInstance;
            _managedProduct.PropertiesServices.ReadPropertiesFromAllServers(RebuildProductCallback);
        }
    }
}
