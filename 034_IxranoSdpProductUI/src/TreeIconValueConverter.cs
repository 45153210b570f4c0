/*
 * Chooses the tree-node icon for an ECU or vehicle state in two steps. First it maps the state
 * string to a resource key through a fixed, case-sensitive table. Then it fetches the matching
 * bitmap from the application's resources as a ComponentResourceKey owned by CustomResources, so
 * the images must be declared under that type. The conversion works one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.Product.UI;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Converter class to set correct icon for the tree nodes depending on the state of the ECU.
    /// </summary>
    public class TreeIconValueConverter : IValueConverter
    {
        /// <summary>
        /// For example, "activeDTCs" becomes "ActiveDTCsIcon", and that key is resolved through
        /// Application.Current. The running WPF application must therefore have loaded the resource
        /// dictionary that defines it.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-string value becomes null here and falls to the default branch, which
            // gives the UndefinedIcon key.
            string stringValue = value as string;
            switch (stringValue)
            {
                case "Default":
                    stringValue = "DefaultIcon";
                    break;
                // This key is used as it stands, without the Icon suffix the other cases add, so
                // its resource must be declared under exactly this name.
                case "Info":
                    stringValue = "Info";
                    break;
                case "activeDTCs":
                    stringValue = "ActiveDTCsIcon";
                    break;
                case "activeDTCsInfo":
                    stringValue = "ActiveDTCsInfoIcon";
                    break;
                // Each case label must match the incoming state string exactly, including spelling
                // and capitalisation, or the node gets the undefined icon.
                case "Vechicle":
                    stringValue = "VehicleIcon";
                    break;
                case "Truck":
                    stringValue = "TruckIcon";
                    break;
                case "Bus":
                    stringValue = "BusIcon";
                    break;
                case "IM":
                    stringValue = "IMIcon";
                    break;
                case "Empty":
                    stringValue = "EmptyIcon";
                    break;
                case "specECUNoRespons":
                    stringValue = "SpecECUNoResponsIcon";
                    break;
                case "respondingECUNotSpec":
                    stringValue = "RespondingECUNotSpecIcon";
                    break;
                case "respondingECUNotSpecAndDTCs":
                    stringValue = "RespondingECUNotSpecAndDTCsIcon";
                    break;
                case "respondingECUNotSpecInfo":
                    stringValue = "RespondingECUNotSpecInfoIcon";
                    break;
                case "respondingECUNotSpecAndDTCsInfo":
                    stringValue = "RespondingECUNotSpecAndDTCsInfoIcon";
                    break;
                case ("noOrMultipleConfig"):
                    stringValue = "NoOrMultipleConfigIcon";
                    break;
                case ("noOrMultipleConfigInfo"):
                    stringValue = "NoOrMultipleConfigInfoIcon";
                    break;
                case ("noOrMultipleConfigAndDTCs"):
                    stringValue = "NoOrMultipleConfigAndDTCsIcon";
                    break;
                // Here the Info suffix comes after Icon, unlike in the other Info keys, so the
                // resource must be declared in this order.
                case ("noOrMultipleConfigAndDTCsInfo"):
                    stringValue = "NoOrMultipleConfigAndDTCsIconInfo";
                    break;
                case ("ecu_sops_VIN_differ"):
                    stringValue = "EcuSopsVINdifferIcon";
                    break;
                case ("ecu_sops_config_differ"):
                    stringValue = "EcuSopsConfigDifferIcon";
                    break;
                case ("ecu_sops_VIN_differAndDTCs"):
                    stringValue = "EcuSopsVINdifferAndDTCsIcon";
                    break;
                case ("ecu_sops_config_differAndDTCs"):
                    stringValue = "EcuSopsConfigDifferAndDTCsIcon";
                    break;
                case ("ecu_sops_VIN_differInfo"):
                    stringValue = "EcuSopsVINdifferInfoIcon";
                    break;
                case ("ecu_sops_config_differInfo"):
                    stringValue = "EcuSopsConfigDifferInfoIcon";
                    break;
                case ("ecu_sops_VIN_differAndDTCsInfo"):
                    stringValue = "EcuSopsVINdifferAndDTCsInfoIcon";
                    break;
                case ("ecu_sops_config_differAndDTCsInfo"):
                    stringValue = "EcuSopsConfigDifferAndDTCsInfoIcon";
                    break;
                case ("ecu_boot"):
                    stringValue = "EcuInBootIcon";
                    break;
                // Any unlisted state, including an empty string, ends here.
                default:
                    stringValue = "UndefinedIcon";
                    break;
            }

            // TryFindResource returns null instead of throwing when no resource has the key, and
            // the as cast also gives null when the resource is not a BitmapFrame. A missing image
            // therefore makes the converter return null and does not fail the binding.
            System.Windows.Media.Imaging.BitmapFrame bitmap = System.Windows.Application.Current.TryFindResource(
                                  new System.Windows.ComponentResourceKey(typeof(CustomResources), stringValue)) as System.Windows.Media.Imaging.BitmapFrame;

            if (bitmap != null)
                return bitmap;
            else
                return null;
        }

        /// <summary>
        /// Bindings that use this converter must be one-way, because writing back from the target
        /// throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
