using System;

namespace Ixrano.Sdp.NavigationFramework
{
    /// <summary>
    /// Found through 009 FactoryManager; turns native navigation pointers into managed objects.
    /// </summary>
    public interface INavigationFrameworkFactory
    {
        ToType Marshal<ToType>(IntPtr from);
    }
}
