using System;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The model wrapper of the ProductDesc view: the description of the connected product.
    ///</summary>
    public class ProductDescModelWrapper : ModelWrapper
    {
        /// <summary>The product's type and VIN as HTML; empty without a product.</summary>
        public string Description
        {
            get { return Describe(Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct()); }
        }

        internal static string Describe(IProduct product)
        {
            return product == null ? string.Empty : string.Format("<h1>{0}</h1><p>{1}</p>", product.ProductType, product.VehicleIdentificationNo);
        }
    }
}
