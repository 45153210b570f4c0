using System;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.NavigationFramework
{
    /// <summary>
    /// Factory class is used to create objects.
    /// </summary>
    public class ManagedFactory : INavigationFrameworkFactory
    {
        public ManagedFactory()
        {
        }


        #region INavigationFrameworkFactory Members

        /// <summary>
        /// Marshal a INavigator from a native pointer
        /// </summary>
        /// <param name="n">Native pointer, nfw::INavigator*</param>
        public unsafe INavigator Marshal(nfw.INavigator* n)
        {
            return Navigator.Marshal(n);
        }

        /// <summary>
        /// Marshal a INavigation from a native pointer
        /// </summary>
        /// <param name="n">Native pointer, nfw::INavigation*</param>
        public unsafe INavigation Marshal(nfw.INavigation* n)
        {
            return Navigation.Marshal(n);
        }

        /// <summary>
        /// Convert a IntPtr to a .net type.
        /// </summary>
        /// <param name="from">Native pointer</param>
        public virtual unsafe ToType Marshal<ToType>(IntPtr from)
        {
            Type type_i = typeof(ToType);

            try
            {
                // Only an exact match on INavigation or INavigator is accepted. Any other type
                // argument, including a class that implements one of them, falls through to the
                // exception below.
                if (typeof(INavigation) == type_i)
                {
                    nfw.INavigation* navig = (nfw.INavigation*)from.ToPointer();
                    // The cast goes through object because the compiler cannot convert an
                    // interface result straight to the open type parameter ToType.
                    return (ToType)(object)Marshal(navig);
                }
                if (typeof(INavigator) == type_i)
                {

                    nfw.INavigator* nav = (nfw.INavigator*)from.ToPointer();
                    return (ToType)(object)Marshal(nav);

                }
            }
            catch (AccessViolationException)
            {
                // The access violation is replaced by a plain Exception, so callers cannot catch
                // it by its original type.
                throw new System.Exception("NavigationFrameworkFactory failed to convert void pointer");
            }
            throw new System.Exception("NavigationFrameworkFactory can't create type: " + type_i.ToString());

        }

        #endregion
    }
}
