using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2.Presenter;

namespace Product2.usr
{
    /// <summary>
    /// UI logic class for the Specification Overview.
    /// </summary>
    public class SpecificationOverviewPresenter : PresenterBase
    {
        /// <summary>
        /// Returns a fresh overview wrapper on every call.
        /// </summary>
        public IModelWrapper CreateSpecOverviewWrapper()
        {
            return new SpecificationOverviewModelWrapper();
        }
    }
}
