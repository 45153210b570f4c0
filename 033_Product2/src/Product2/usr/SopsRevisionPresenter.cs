/*
 * Only supplies new SopsRevisionModelWrapper instances and offers no receiver factory.
 */
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2.Presenter;

namespace Product2.usr
{
    public class SopsRevisionPresenter : PresenterBase
    {
        public IModelWrapper CreateSopsRevisionWrapper()
        {
            return new SopsRevisionModelWrapper();
        }
    }
}
