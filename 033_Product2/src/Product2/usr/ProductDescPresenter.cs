/*
 * Supplies new ProductDesc wrappers and a single cached receiver per presenter.
 */
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2;
using UserFramework2.Presenter;

namespace Product2.usr
{
    partial class ProductDescPresenter : PresenterBase
    {
        public IReceiver GetOrCreateProductDescReceiver(IModelWrapper modelWrapper)
        {
            // The model is created only once. A later call with a different wrapper still returns
            // the first model, which stays bound to the first wrapper.
            if (productDescModel == null)
            {
                productDescModel = new ProductDescModel(this, modelWrapper);
            }
            return productDescModel;
        }

        public IModelWrapper CreateProductDescWrapper()
        {
            return new ProductDescModelWrapper();
        }
    }
}
