/*
 * Activation presenter for the local spec rebuild, based on
 * PpiActivationPresenterWithOutRebuildText. It builds a new SpecViewLocalRebuildModel for each
 * given wrapper and a fresh SpecViewLocalRebuildModelWrapper, caching neither.
 */
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2;
using UserFramework2.Presenter;

namespace Product2.usr
{
    /// <summary>
    /// UI logic class for the SpecView local rebuild.
    /// </summary>
    class SpecViewLocalRebuildPresenter : PpiActivationPresenterWithOutRebuildText
    {
        public IReceiver CreateSpecViewRebuildReceiver(IModelWrapper modelWrapper)
        {
            return new SpecViewLocalRebuildModel(this, modelWrapper);
        }

        public IModelWrapper CreateSpecViewRebuildWrapper()
        {
            return new SpecViewLocalRebuildModelWrapper();
        }
    }
}
