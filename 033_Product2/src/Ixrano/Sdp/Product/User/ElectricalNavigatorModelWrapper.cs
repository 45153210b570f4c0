namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The tree of the electrical navigator.
    ///</summary>
    public partial class ElectricalNavigatorModelWrapper : NavigatorModelWrapper
    {
    }
}
