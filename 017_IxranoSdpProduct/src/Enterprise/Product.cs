/*
 * Holds one product's SCOMM handle and type, and creates its service objects on demand, passing
 * itself to the properties and SOPS services. The evaluated SOPS is the shared state. Setting it
 * publishes it to the ECU IBS manager and to the reconfiguration services, which stop their
 * workers and drop loaded properties. ProductType, None by default, decides on the first read of
 * EvaluatedSops whether a SOPS is created.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Enterprise
{
    // This is the internal implementation of IProduct
    internal class Product : IProduct
    {
        private readonly IcsProduct _icsProduct;
        private IReconfigServices _reconfigServices;
        private IPropertiesServices _propertiesServices;
        private ISopsServices _sopsServices;
        private IcsSops _evaluatedSops;

        public Product(IcsProduct icsProduct)
        {
            _icsProduct = icsProduct;
            _reconfigServices = new ReconfigServices();

            ProductType = ProductType.None;
        }

        /// <summary>
        /// A new list is built on each read. Truck and Bus give COO and ICL, IM_With_Sops gives
        /// EMS, and IM and None give an empty list.
        /// </summary>
        internal List<SopsHolder> SopsHolders
        {
            get
            {
                switch (ProductType)
                {
                    case ProductType.Truck:
                    case ProductType.Bus:
                        return new List<SopsHolder>
                            {
                                SopsHolder.COO,
                                SopsHolder.ICL
                            };
                    case ProductType.IM_With_Sops:
                        return new List<SopsHolder>
                            {
                                SopsHolder.EMS
                            };
                    case ProductType.IM:
                    case ProductType.None:
                        return new List<SopsHolder>();
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public IReconfigServices ReconfigServices
        {
            get
            {
                if (_reconfigServices == null)
                {
                    _reconfigServices = new ReconfigServices();
                }
                return _reconfigServices;
            }
        }

        public IPropertiesServices PropertiesServices
        {
            get
            {
                if (_propertiesServices == null)
                {
                    _propertiesServices = new PropertiesServices(this);
                }
                return _propertiesServices;
            }
        }

        public ISopsServices SopsServices
        {
            get { return _sopsServices ?? (_sopsServices = new SopsServices(this)); }
        }

        public IcsSops EvaluatedSops
        {
            get
            {
                // Only IM and None products create a SOPS on demand, and they do it through the
                // setter so it is also published. For other types the getter returns null until a
                // SOPS is assigned.
                if (_evaluatedSops == null)
                {
                    if (ProductType == ProductType.IM || ProductType == ProductType.None)
                    {
                        EvaluatedSops = _icsProduct.CreateSopsProduct();
                    }
                }
                return _evaluatedSops;
            }
            // The reconfiguration services are updated only if they exist; assigning there stops
            // their running workers and clears their property list.
            set
            {
                _evaluatedSops = value;
                Ecu.Factory.GetIBSManager().EcuSops = _evaluatedSops;
                if (_reconfigServices != null)
                {
                    _reconfigServices.EvaluatedSops = value;
                }
            }
        }

        public ProductType ProductType { get; set; }

        public string VehicleIdentificationNo { get; set; }
    }
}
