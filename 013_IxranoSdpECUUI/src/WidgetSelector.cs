/*
 * Chooses data templates by item type: WidgetSelector uses ButtonKey for Calibration items and
 * NothingKey otherwise, and NameSelector uses BoldKey for PropertyGroup items and NormalKey
 * otherwise. Each key is resolved with FindResource from the container upward, which throws if no
 * resource matches, and the container must be a FrameworkElement.
 */
using System.Windows;
using System.Windows.Controls;

using Ixrano.Sdp.ECU.User;

namespace Ixrano.Sdp.ECU.UI
{
    public class WidgetSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            string key;

            if(item is Calibration)
            {
                key = "ButtonKey";
            }else
            {
                key = "NothingKey";
            }

            FrameworkElement elemnt = container as FrameworkElement;

            return elemnt.FindResource(key) as DataTemplate;
            
        }
    }

    public class NameSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            string key;

            if (item is PropertyGroup)
            {
                key = "BoldKey";
            }
            else
            {
                key = "NormalKey";
            }

            FrameworkElement element = container as FrameworkElement;

            return element.FindResource(key) as DataTemplate;

        }
    }
}
