// Stand-in for the native SCOMM library (ICS_License*/ICS_LicenseHandler and ICS_ProductFactory: licence handling, which always refuses), not the product's code.
using System.Collections.Generic;

namespace ScommNative
{
    public class License
    {
        public string Name;
        public License(string name) { Name = name; }
    }

    /// <summary>Knows no valid licence: every check refuses.</summary>
    public class LicenseHandler : ErrorSource
    {
        public readonly List<License> Licenses = new List<License>();

        public int Check(License license)
        {
            return Error(Result.LicenseNotUsable, "No valid SCOMM licence", ErrorGroup.Scomm, ErrorAction.NoAction);
        }
    }

    public class ProductFactory : ErrorSource
    {
        public static readonly ProductFactory Instance = new ProductFactory();
        public readonly LicenseHandler LicenseHandler = new LicenseHandler();
        /// <summary>The product the last successful creation made; stays null while licences are refused.</summary>
        public Product Product;

        public int CreateInstanceExByLicense(License license)
        {
            int result = LicenseHandler.Check(license);
            if (result != Result.Ok)
                return Error(result, LicenseHandler.LastError.What, ErrorGroup.Scomm, ErrorAction.NoAction);
            Product = Product.CreateDefault();
            return Ok();
        }
    }
}
