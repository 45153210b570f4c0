/*
 * Picks the editor template for a rebuild property row: a property whose measurement is discrete
 * gets the ComboBoxKey template and a continuous one gets SpinBoxKey. Anything else gets
 * NothingKey, including items that are not RebuildProperty, a null measurement or another
 * measurement type.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Product.User;

namespace Ixrano.Sdp.Product.UI
{
    public class AdjustWidgetSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            string resource = "NothingKey";

            if (item is RebuildProperty &&
                (item as RebuildProperty).Measurement != null &&
                (item as RebuildProperty).Measurement.Type == MeasurementType.Discrete)
            {
                resource = "ComboBoxKey";                
            }
            else if (item is RebuildProperty &&
                (item as RebuildProperty).Measurement != null &&
                (item as RebuildProperty).Measurement.Type == MeasurementType.Continuous)
            {                
                resource = "SpinBoxKey";                
            }

            FrameworkElement element = container as FrameworkElement;

            // The key is resolved through the container's resource lookup chain, so each of the
            // three templates must be defined where the list item can reach it.
            return element.FindResource(resource) as DataTemplate;
        }
    }
}
