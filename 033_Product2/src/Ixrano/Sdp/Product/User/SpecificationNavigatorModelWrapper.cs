using System;
using Ixrano.Sdp.EventBroker;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The tree of the specification navigator: the control units of the product.
    ///</summary>
    public partial class SpecificationNavigatorModelWrapper : NavigatorModelWrapper
    {
        public void SaveInfo()
        {
            EventManager.Invoke("Product.SaveInfo", this, new EventArgs());
        }

        public void PrintInfo()
        {
            EventManager.Invoke("Product.PrintInfo", this, new EventArgs());
        }
    }
}
