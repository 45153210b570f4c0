// Stands for the native navigation framework (nfw) headers: opaque declarations of the native
// navigation and navigator objects whose pointers 029 wraps. Public because 029's public
// Marshal overloads take them.
namespace nfw
{
    public struct INavigation
    {
    }

    public struct INavigator
    {
    }
}
