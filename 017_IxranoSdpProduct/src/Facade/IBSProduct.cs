/*
 * Declares access to a product: its IO services, the current product, creating one from an
 * IcsProduct, and disposal.
 */
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Facade
{
    public interface IBSProduct
    {
        IIOServices GetIOServices();

        void Dispose();

        void Release();

        IProduct GetProduct();

        IProduct CreateProduct(IcsProduct iprod);
    }
}
