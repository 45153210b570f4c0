/*
 * Supplies static keys that XAML and code use to look up image and icon resources, each key
 * pairing the CustomResources type with a fixed string id.
 */
using System.Windows;

namespace Ixrano.Sdp.UserFramework.UI
{
    public class CustomResources
    {
        /// <summary>
        /// Each getter builds a new ComponentResourceKey, but keys with the same type and id
        /// compare equal, so a fresh instance still finds the resource stored under that key; the
        /// type also fixes which assembly's resources are searched.
        /// </summary>
        public static ComponentResourceKey ImageSourceExample
        {
            get { return new ComponentResourceKey(typeof(CustomResources), "ImageSourceExample"); }
        }

        public static ComponentResourceKey DefaultIcon
        { 
            get { return new ComponentResourceKey(typeof(CustomResources), "DefaultIcon"); }
        }

        public static ComponentResourceKey ActiveDTCsIcon
        { 
            get { return new ComponentResourceKey(typeof(CustomResources), "ActiveDTCsIcon"); }
        }

        public static ComponentResourceKey VehicleIcon
        {
            get { return new ComponentResourceKey(typeof(CustomResources), "VehicleIcon"); }
        }

        public static ComponentResourceKey ExclamationIcon
        {
            get { return new ComponentResourceKey(typeof(CustomResources), "ExclamationIcon"); }
        }

        public static ComponentResourceKey EmptyIcon
        {
            get { return new ComponentResourceKey(typeof(CustomResources), "EmptyIcon"); }
        }

        public static ComponentResourceKey UndefinedIcon
        {
            get { return new ComponentResourceKey(typeof(CustomResources), "UndefinedIcon"); }
        }
    }
}
