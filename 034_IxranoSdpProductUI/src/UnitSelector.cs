/*
 * Chooses whether a rebuild property row shows a unit. Items that are not RebuildProperty, and
 * measurements whose standard unit has an empty presentation name, get NothingKey; all others get
 * UnitKey, including a property with a null measurement.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.Product.User;



namespace Ixrano.Sdp.Product.UI
{
    public class UnitSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            string result;
            if (!(item is RebuildProperty))
            {
                result = "NothingKey";
            }
            else if ((item as RebuildProperty).Measurement != null && (item as RebuildProperty).Measurement.PhysicalQuantity.StandardUnit.NamePresentation == "")
            {
                result = "NothingKey";
            }
            else
            {
                result = "UnitKey";
            }
                        

            FrameworkElement element = container as FrameworkElement;

            // The key is resolved through the container's resource lookup chain.
            return element.FindResource(result) as DataTemplate;
        }
    }
}
