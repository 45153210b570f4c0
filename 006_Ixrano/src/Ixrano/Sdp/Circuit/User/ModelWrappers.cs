using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Circuit.User
{
    /// <summary>
    /// Model wrapper of the components view; the native presenter creates it.
    /// </summary>
    public class ComponentsModelWrapper : ModelWrapper
    {
    }

    /// <summary>
    /// Model wrapper of the physical location view; the native presenter creates it.
    /// </summary>
    public class PhysicalLocationModelWrapper : ModelWrapper
    {
    }

    /// <summary>
    /// Model wrapper of the pin list diagram view; the native presenter creates it.
    /// </summary>
    public class PinListDiagramViewerModelWrapper : ModelWrapper
    {
    }
}
