namespace Ixrano.Sdp.ECU.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Ixrano.Sdp.Measurement;

    /// <summary>
    /// The Template selector class for the measurement data item.
    /// </summary>
    public class FreezeFrameTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// When overridden in a derived class, returns a System.Windows.DataTemplate based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a System.Windows.DataTemplate or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not IMeasurement, and null items, end up with no template and fall
            // back to the list's default rendering.
            IMeasurement v = item as IMeasurement;
            string keyTemplate = null;

            if (v != null)
            {
                switch (v.Type)
                {
                    case MeasurementType.Continuous:

                        // These physical quantity IDs are matched exactly and case-sensitively. A
                        // Real measurement with any other ID is shown as plain text.
                        if (v.PhysicalQuantity.ID == "Voltage" ||
                            v.PhysicalQuantity.ID == "Temperature" ||
                            v.PhysicalQuantity.ID == "Current" ||
                            v.PhysicalQuantity.ID == "Percent" ||
                            v.PhysicalQuantity.ID == "Length_mm" ||
                            v.PhysicalQuantity.ID == "Pressure" ||
                            v.PhysicalQuantity.ID == "SignalStrength"
                        )
                        {
                            keyTemplate = "BarGraphTemplateKey";
                        }
                        else
                        {
                            keyTemplate = "TextBlockTemplateKey";
                        }

                        break;

                    // Every measurement type other than Real uses the label template, whatever its
                    // physical quantity.
                    default:
                        keyTemplate = "LabelTemplateKey";
                        break;
                }
            }

            if (keyTemplate == null)
            {
                return null;
            }

            FrameworkElement frameworkElement = container as FrameworkElement;

            // FindResource searches upward from the item container, so the three keys must be
            // defined in the window's resources or in an enclosing scope; if a key is missing,
            // FindResource throws.
            return frameworkElement.FindResource(keyTemplate) as DataTemplate;
        }
    }
}
