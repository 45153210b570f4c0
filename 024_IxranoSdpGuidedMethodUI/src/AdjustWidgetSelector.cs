/*
 * Picks the editing widget template for an ECU property: the property's enabled flag, Type string
 * and IsContinuous flag choose a resource key, and the template stored under that key is then
 * looked up through the container's resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Ixrano.Sdp.ECU;


namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class AdjustWidgetSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            IProperty property = item as ECU.IProperty;
            string key;
            // Null items, disabled properties and unrecognised Type strings all map to NothingKey.
            if(property == null)
            {
                key = "NothingKey";
            }
            else if(!property.IsEnabled)
            {
                key = "NothingKey";
            }
            else if(property.Type == "CombinedProperty") 
            {
                if (property.IsContinuous)
                {
                    key = "SpinBoxKeyWithExtraValue";
                }
                else
                {
                    key = "ComboBoxKey";
                }
            }
            else if(property.Type == "SimpleProperty")
            {
                if (property.IsContinuous)
                {
                    key = "SpinBoxKey";
                }
                else
                {
                    key = "ComboBoxKey";
                }
            }
            else
            {
                key = "NothingKey";
            }
            
            FrameworkElement element = container as FrameworkElement;
            return element.FindResource(key) as DataTemplate;
            
        }      
    }
}
