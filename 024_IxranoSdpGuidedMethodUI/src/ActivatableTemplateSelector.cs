/*
 * Chooses the WPF data template for an activatable item from the kind of IO service it exposes. It
 * returns one of four templates assigned through its public properties. Only items that implement
 * IActivatable and whose service reports IsActivatable are matched; everything else goes to the
 * base selector.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class ActivatableTemplateSelector : DataTemplateSelector
    {
        #region DataTemplate properties

        /// <summary>
        /// Any of these may be left unset, and SelectTemplate then returns null for that kind
        /// instead of falling back to the base selector.
        /// </summary>
        public DataTemplate ContinuousIOActivationTemplate { get; set; }        
        public DataTemplate DiscreteIOActivationTemplate { get; set; }        
        public DataTemplate IxranoStateIOActivationTemplate { get; set; }        
        public DataTemplate TextValueActivationTemplate { get; set; }

        #endregion DataTemplate properties

        #region Selector function

        /// <summary>
        /// Select a DataTemplate according to the activatable type
        /// </summary>
        /// <param name="item">A continuosIO, discreteIO, IxranoIO or TextIO activatable object</param>
        /// <param name="container">The parent window</param>
        /// <returns>DataTemplate</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var activatable = item as IActivatable;
            // The kind flags are tested in a fixed order, so a service that reports more than one
            // kind, say both IsContinuous and IsDiscrete, gets the first match: the continuous
            // template.
            if (activatable != null && activatable.IOService.IsActivatable)
            {
                if (activatable.IOService.IsContinuous)
                {
                    return ContinuousIOActivationTemplate;
                }
                else if (activatable.IOService.IsDiscrete)
                {
                    return DiscreteIOActivationTemplate;
                }
                else if (activatable.IOService.IsIxranoState)
                {
                    return IxranoStateIOActivationTemplate;
                }
                else if (activatable.IOService.IsText)
                {
                    return TextValueActivationTemplate;
                }
            }
            // Reached for items that are not activatable and for activatable services that report
            // none of the four kinds.
            return base.SelectTemplate(item, container);
        }

        #endregion Selector function
    }
}
