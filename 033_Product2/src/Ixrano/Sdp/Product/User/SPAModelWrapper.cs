using System;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The model wrapper of the SPA view; its native model fills the view.
    ///</summary>
    public class SPAModelWrapper : ModelWrapper
    {
    }
}
