using System;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The FPCs related to the electrical navigator's selection.
    ///</summary>
    public class ElRelatedFpcModelWrapper : ModelWrapper
    {
        public void PrintElRelatedFpc()
        {
            EventManager.Invoke("Product.PrintInfo", this, new EventArgs());
        }
    }
}
