using System;

namespace Ixrano.Sdp.NavigationFramework
{
    /// <summary>
    /// A screen that a navigation can select an item in.
    /// </summary>
    public interface INavigationFind
    {
        void SelectControlItem(String name, String id);
    }
}
