using System;

namespace Ixrano.Sdp.NavigationFramework
{
    /// <summary>
    /// Takes the user to a navigation's service.
    /// </summary>
    public interface INavigator
    {
        IntPtr NativePtr { get; set; }

        bool NavigateTo(INavigation navigation);

        bool HasService(String serviceName);
    }
}
