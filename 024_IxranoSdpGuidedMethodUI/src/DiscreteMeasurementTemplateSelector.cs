using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    /// <summary>
    /// Picks the inner view for a discrete reading. It needs an item that is both
    /// IDiscreteMeasurement and IMeasurement.
    /// </summary>
    public class DiscreteMeasurementTemplateSelector : DataTemplateSelector
    {
        #region DataTemplate properties

        public DataTemplate TextTemplate { get; set; }

        public DataTemplate TextAndUnitTemplate { get; set; }

        public DataTemplate ImageTemplate { get; set; }
        
        #endregion DataTemplate properties

        #region Selector function

        /// <summary>
        /// Select template to use for presenting the measurement
        /// </summary>
        /// <param name="item"> Measurement Object to present </param>
        /// <param name="container"> Element parent </param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                IDiscreteMeasurement discreteMeas = item as IDiscreteMeasurement;
                IMeasurement measurement = item as IMeasurement;
                if (discreteMeas == null || measurement == null)
                {
                    // Unlike the other fallbacks, this returns null directly rather than the base
                    // result.
                    return null;
                }

                // Check if unit shall be present
                if (measurement.PhysicalQuantity.ID != "Dimensionless")
                {
                    return TextAndUnitTemplate;
                }

                // If no image, present default TextBlock
                if (string.IsNullOrEmpty(discreteMeas.Value.ImagePath))
                {
                    return TextTemplate;
                }

                // Otherwise present the image
                return ImageTemplate;
            }
            catch (System.Exception)
            {
                return base.SelectTemplate(item, container);
            }
        }

        #endregion Selector function
    }
}
