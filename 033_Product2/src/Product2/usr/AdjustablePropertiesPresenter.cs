/*
 * Pairs an AdjustablePropertiesModel with this presenter and a wrapper. Each call returns a new
 * instance, so the receiver's model updates whichever wrapper it is given.
 */
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2;
using UserFramework2.Presenter;

namespace Product2.usr
{
    public class AdjustablePropertiesPresenter : PresenterBase
    {
        public IReceiver CreateAdjustPropertiesReceiver(IModelWrapper modelWrapper)
        {
            return new AdjustablePropertiesModel(this, modelWrapper);
        }

        public IModelWrapper CreateAdjustPropertiesWrapper()
        {
            return new AdjustablePropertiesModelWrapper();
        }
    }
}
