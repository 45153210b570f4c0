using System;
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Picks a bar graph for continuous measurements of the listed physical quantities, text for
    /// other continuous ones, and the discrete template for discrete ones.
    /// </summary>
    public class MeasurementTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Get or set BarGraphMeasurementTemplate in xaml
        /// </summary>
        public DataTemplate BarGraphMeasurementTemplate { get; set; }
        /// <summary>
        /// Get or set TextBlockMeasurementTemplate in xaml
        /// </summary>
        public DataTemplate TextBlockMeasurementTemplate { get; set; }
        /// <summary>
        /// Get or set DiscreteMeasurementTemplate in xaml
        /// </summary>
        public DataTemplate DiscreteMeasurementTemplate { get; set; }

        /// <summary>
        /// Override SelectTemplate method and judge measurement type to select template
        /// </summary>
        /// <param name="item">the measurement </param>
        /// <param name="container">ContentPresenter</param>
        /// <returns>return template</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                IMeasurement measurement = item as IMeasurement;
                if (measurement == null)
                {
                    return base.SelectTemplate(item, container);
                }

                // IDs are matched case-sensitively as exact strings.
                if (measurement.Type == MeasurementType.Continuous)
                {
                    //Choosing template for STATUS
                    if (measurement.PhysicalQuantity.ID == "Voltage" 
                        || measurement.PhysicalQuantity.ID == "Temperature"
                        || measurement.PhysicalQuantity.ID == "Current"
                        || measurement.PhysicalQuantity.ID == "Percent"
                        || measurement.PhysicalQuantity.ID == "Length_mm"
                        || measurement.PhysicalQuantity.ID == "Pressure"
                        || measurement.PhysicalQuantity.ID == "SignalStrength")
                    {
                        return BarGraphMeasurementTemplate;
                    }
                    else
                    {
                        return TextBlockMeasurementTemplate;
                    }
                }
                else if (MeasurementType.Discrete == measurement.Type)
                {
                    return DiscreteMeasurementTemplate;
                }

                // Measurement types other than Continuous and Discrete use the default selection.
                return base.SelectTemplate(item, container);
            }
            catch (Exception)
            {
                //Cathes the exception and returns
                return base.SelectTemplate(item, container);
            }
        }
    }
}
