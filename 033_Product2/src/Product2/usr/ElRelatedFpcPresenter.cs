/*
 * Creates a fresh ElRelatedFpcModelWrapper and, from a given wrapper, a new ElRelatedFpcModel
 * bound to this presenter. Nothing is cached, so each call yields a separate model.
 */
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2;
using UserFramework2.Presenter;

namespace Product2.usr
{
    public class ElRelatedFpcPresenter : PresenterBase
    {
        public IReceiver CreateElRelatedFpcReceiver(IModelWrapper modelWrapper)
        {
            return new ElRelatedFpcModel(this, modelWrapper);
        }

        public IModelWrapper CreateElRelatedFpcWrapper()
        {
            return new ElRelatedFpcModelWrapper();
        }
    }
}
