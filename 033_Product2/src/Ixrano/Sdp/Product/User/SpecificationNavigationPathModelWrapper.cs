using System;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The navigation path of the specification navigator.
    ///</summary>
    public class SpecificationNavigationPathModelWrapper : NavigationPathModelWrapper
    {
    }
}
