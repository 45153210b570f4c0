/*
 * Picks an input template for a specific service from its command argument: the NumericUpDown
 * template for continuous input, the combo box for discrete input, and the default template when
 * there is no input.
 */
using System.Windows;
using System.Windows.Controls;

using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class SpecificServiceReaderTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NumericUpDownInputTemplate { get; set; }

        public DataTemplate ComboBoxInputTemplate { get; set; }

        public DataTemplate DefaultTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            ISpecificService service = item as ISpecificService;

            if (service != null)
            {
                ICommandArgument input = service.Input;
                if (input != null)
                {
                    // IsContinuous wins when both flags are set; an input that is neither falls
                    // through to the base selector, which returns null, as it also does for items
                    // that are not services.
                    if( input.IsContinuous )
                    {
                        return NumericUpDownInputTemplate;
                    }
                    else if (input.IsDiscrete)
                    {
                        return ComboBoxInputTemplate;
                    }
                }
                else
                {
                    return DefaultTemplate;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
