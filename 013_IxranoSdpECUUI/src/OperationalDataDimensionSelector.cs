/*
 * Chooses how an operational data row is drawn. A variable gets the scalar template for dimension
 * 1, the chart template for 2 or 3, and the empty template for any other dimension; a group gets
 * the group-name template; anything else, null included, gets the empty template. The variable
 * test runs first, so an item that is both kinds is drawn as a variable.
 */
using Ixrano.Sdp.Ecu.Facade;
using System.Windows.Controls;
using System.Windows;

namespace Ixrano.Sdp.ECU.UI
{
    public class OperationalDataDimensionSelector : DataTemplateSelector
    {
        public DataTemplate ScalarPresentationTemplate { get; set; }

        public DataTemplate ChartPresentationTemplate { get; set; }

        public DataTemplate GroupNamePresentationTemplate { get; set; }

        public DataTemplate EmptyValuePresentationTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            IOperationalDataVariable ecuItem = item as IOperationalDataVariable;
            if (ecuItem != null)
            {
                switch (ecuItem.Dimension)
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

            IOperationalDataGroup operationGroup = item as IOperationalDataGroup;
            if (operationGroup != null)
            {
                return GroupNamePresentationTemplate;
            }

            return EmptyValuePresentationTemplate;
        }
    }
}
