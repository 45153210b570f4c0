/*
 * Product root interface that groups the reconfig, properties and Sops services and holds the
 * evaluated Sops, product type and vehicle identification number as settable state.
 */
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Facade
{
    public interface IProduct
    {
        IReconfigServices ReconfigServices { get; }
        IPropertiesServices PropertiesServices { get; }

        Ixrano.Sdp.Product.Enterprise.ISopsServices SopsServices { get; }

        IcsSops EvaluatedSops { get; set; }

        ProductType ProductType { get; set; }

        string VehicleIdentificationNo { get; set; }
    }
}
