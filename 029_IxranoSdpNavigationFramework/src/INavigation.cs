using System;

namespace Ixrano.Sdp.NavigationFramework
{
    /// <summary>
    /// A place to navigate to: an item (ID) of a service's screen.
    /// </summary>
    public interface INavigation
    {
        String NamePresentation { get; set; }

        String ServiceName { get; set; }

        String ID { get; set; }

        Object Tag { get; set; }

        IntPtr NativePtr { get; set; }

        INavigator Navigator { get; set; }
    }
}
