using System;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// Saves the SOPS of the product to a file (menu "Save SOPS").
    ///</summary>
    public class SopsUtilityModelWrapper : ModelWrapper
    {
        /// <summary>The native product the rebuild version is read from, set by the native model.</summary>
        unsafe Product2.ent.Product* _product;

        private IProduct ManagedProduct
        {
            get { return Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct(); }
        }

        public string GetVinNo()
        {
            return ManagedProduct == null ? string.Empty : ManagedProduct.VehicleIdentificationNo ?? string.Empty;
        }

        /// <summary>The chassis number: the last six characters of the vehicle identification number.</summary>
        public string GetChassiNo()
        {
            string vin = GetVinNo();
            return vin.Length > 6 ? vin.Substring(vin.Length - 6) : vin;
        }

        public unsafe int GetLatestRebuildVersion()
        {
            return Module1.GetRebuildVersion(_product);
        }

        public void SaveSops(string fileName)
        {
            ManagedProduct.SopsServices.SaveSopsToFile(fileName, SopsFileType.Crypto);
        }
    }
}
