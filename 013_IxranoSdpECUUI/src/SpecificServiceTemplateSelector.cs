using System.Windows;
using System.Windows.Controls;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Convenience class for combining several DataTemplates into a general DataTemplate  
    /// </summary>
    public class SpecificServiceTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the numeric up down input template.
        /// </summary>
        /// <value>The numeric up down input template.</value>
        public DataTemplate NumericUpDownInputTemplate { get; set; }

        /// <summary>
        /// Gets or sets the combo box input template.
        /// </summary>
        /// <value>The combo box input template.</value>
        public DataTemplate ComboBoxInputTemplate { get; set; }

        /// <summary>
        /// Gets or sets the text input template.
        /// </summary>
        /// <value>The text input template.</value>
        public DataTemplate TextInputTemplate { get; set; }

        /// <summary>
        /// Gets or sets the default template.
        /// </summary>
        /// <value>The default template.</value>
        public DataTemplate DefaultTemplate { get; set; }

        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Null and any item that is not an ISpecificService fall through to the base selector,
            // which returns null.
            if (item != null && item is ISpecificService)
            {
                var identificationService = item as ISpecificService;
                var input = identificationService.Input;

                // A missing Input gets DefaultTemplate. An Input with none of the three flags set
                // falls through to the base selector instead, so it gets no template rather than
                // the default.
                if (input != null)
                {
                    // Checks run in this order, so an input flagged as several kinds takes the
                    // first matching template. A template property left unset yields null for its
                    // kind.
                    if (input.IsContinuous)
                    {
                        return NumericUpDownInputTemplate;
                    }

                    if (input.IsDiscrete)
                    {
                        return ComboBoxInputTemplate;
                    }

                    if (input.IsText)
                    {
                        return TextInputTemplate;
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
