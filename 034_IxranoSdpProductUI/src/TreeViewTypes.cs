/*
 * Names two tree view kinds, ElView and UserFunctionView.
 */
namespace Ixrano.Sdp.Product.UI
{
    enum TreeViewTypes
    {
        ElView,
        UserFunctionView
    }
}
