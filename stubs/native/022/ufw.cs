// Stands for the native user framework (ufw, C++ half of the C++/CLI parts, not in the commit):
// opaque declarations of the types the managed halves hold pointers to. Shared by every part that
// references Application (022).
namespace ufw
{
    public struct IReceiver { }

    public struct IService { }

    public struct IWorkspace { }
}
