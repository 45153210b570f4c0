/*
 * Chooses how a node of operational data is shown: variables by their Dimension, groups by name,
 * and anything else, including null, with the empty-value template. The four templates are plain
 * settable properties, and an unset one comes back as null.
 */
using System.Windows;
using System.Windows.Controls;

using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class OperationalDataDimensionSelector : DataTemplateSelector
    {
        public DataTemplate ScalarPresentationTemplate { get; set; }

        public DataTemplate ChartPresentationTemplate { get; set; }

        public DataTemplate GroupNamePresentationTemplate { get; set; }

        public DataTemplate EmptyValuePresentationTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            IOperationalDataVariable variable = item as IOperationalDataVariable;

            // Variables are checked before groups, so an item implementing both gets a variable
            // template. Dimension 1 is a scalar, 2 and 3 share the chart template, and any other
            // value, such as 0, gets the empty template.
            if (variable != null)
            {
                switch (variable.Dimension)
                {
                    case 1: 
                        return ScalarPresentationTemplate;
                    case 2:
                        return ChartPresentationTemplate;
                    case 3:
                        return ChartPresentationTemplate;
                    default:
                        return EmptyValuePresentationTemplate;
                }
            }
            
            IOperationalDataGroup group = item as IOperationalDataGroup;

            if (group != null)
            {
                return GroupNamePresentationTemplate;
            }

            return EmptyValuePresentationTemplate;
        }
    }
}
