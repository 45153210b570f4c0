/*
 * Shows the adjustable function properties that a FunctionAdjustModelWrapper supplies, and
 * forwards the user's choices back to it. Initialize must run first, because every handler goes
 * through the wrapper. ModelLoaded then subscribes to three named selection events on the shared
 * EventManager, and each event passes its pointer payload to the matching wrapper call.
 * ViewClosing detaches those handlers again. Selecting a list item renders its HTML description,
 * and clicking a button runs an adjustment. FunctionNameConverter maps property names to display
 * text from this control's resources.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Data;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.UserFunction.User;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.UserFunction.UI
{
    /// <summary>
    /// Interaction logic for FunctionAdjust.xaml
    /// </summary>

    public partial class FunctionAdjust : UserControl, IView
    {
        private FunctionAdjustModelWrapper _wrapper;

        public FunctionAdjust()
        {
            InitializeComponent(); 
            // Resources is static, so it is shared by all converter uses; the most recently
            // constructed control's resources win.
            FunctionNameConverter.Resources = Resources; 
        }

        /// <summary>
        /// Must be paired with UnsubscribeForExternalEvents, since the event registry outlives this
        /// control and would otherwise keep calling its handlers.
        /// </summary>
        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>
                ("Product.UserFunction.UserFunctionSelectionChanged")
                .Activated += ShowFunctionAdjust_Activated;

            EventManager.Event<GenericEventArgs<IntPtr>>
                ("Product.UserFunction.UserFunctionCategorySelectionChanged")
                .Activated += ShowUserFunctionCategoryAdjust_Activated;

            EventManager.Event<GenericEventArgs<IntPtr>>
                ("Product.UserFunction.ProductSelectionChanged")
                .Activated += ShowProductFunctionAdjust_Activated;
        }

        private void UnsubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>
                ("Product.UserFunction.UserFunctionSelectionChanged")
                .Activated -= ShowFunctionAdjust_Activated;

            EventManager.Event<GenericEventArgs<IntPtr>>
                ("Product.UserFunction.UserFunctionCategorySelectionChanged")
                .Activated -= ShowUserFunctionCategoryAdjust_Activated;

            EventManager.Event<GenericEventArgs<IntPtr>>
                ("Product.UserFunction.ProductSelectionChanged")
                .Activated -= ShowProductFunctionAdjust_Activated;
        }

        /// <summary>
        /// The event's IntPtr value is passed to the wrapper without being checked.
        /// </summary>
        private void ShowProductFunctionAdjust_Activated(object sender, GenericEventArgs<IntPtr> e)
        {
            _wrapper.ShowProductFunctionAdjustFor(e.Value);
        }

        private void ShowFunctionAdjust_Activated(object sender, GenericEventArgs<IntPtr> e)
        {
            _wrapper.ShowFunctionAdjustFor(e.Value);
        }

        private void ShowUserFunctionCategoryAdjust_Activated(object sender, GenericEventArgs<IntPtr> e)
        {
            _wrapper.ShowUserFunctionCategoryAdjustFor(e.Value);
        }

        public void Initialize(IModelWrapper wrapper)
        {
            // Any wrapper that is not a FunctionAdjustModelWrapper, including null, ends in the
            // exception below.
            this._wrapper = wrapper as FunctionAdjustModelWrapper;
            if (_wrapper == null)
                throw new NullReferenceException();

            FunctionAdjustView.ItemsSource = _wrapper.FunctionAdjustProperties;
        }

        #region public IView Members

        public void ModelLoaded()
        {
            SubscribeForExternalEvents();
        }

        public void ViewClosing()
        {
            UnsubscribeForExternalEvents(); 
        }

        #endregion

        private void FunctionAdjustView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly selected property is shown. An empty selection clears the text.
            if (e.AddedItems.Count != 0)
            {
                FunctionAdjustProperty property = (FunctionAdjustProperty)e.AddedItems[0];
                StringBuilder toView = new StringBuilder();

                // append view encoding
                string encoding = UIResources.Get<string>("UserFunction",
                                                               "HtmlEncoding");
                toView.Append(encoding);

                // append description
                string description = property.Description;
                toView.Append(description);

                // Adds a bold heading, taken from this control's FunctionalModes resource, before
                // the status only when function modes are available.
                if (property.IsFunctionModeAvailable)
                {
                    string txt = Resources["FunctionalModes"] as string;
                    toView.Append("<b>" + txt + "</b><br/>");
                    toView.Append(property.Status);
                }

                FunctionAdjustText.TryParseHTML(toView.ToString(), false);  
            }
            else
                FunctionAdjustText.TryParseHTML("", false);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag must be set, because its string form is the adjustment passed to
            // the wrapper.
            Button btn = (Button)sender;
            _wrapper.PerformAdjustment(btn.Tag.ToString());
        }
    }

    /// <summary>
    /// One-way converter from a FunctionAdjustProperty to its display name. Other values are
    /// returned unchanged.
    /// </summary>
    public class FunctionNameConverter : IValueConverter
    {
        public static ResourceDictionary Resources { get; set; }

        public object Convert(object value, Type targetType,
                              object parameter,
                              System.Globalization.CultureInfo culture)
        {
            if (value != null && value is FunctionAdjustProperty)
            {
                // re-maps the function names to the display names
                // held in the resources.
                FunctionAdjustProperty property = value as FunctionAdjustProperty;
                // Resources must be set before binding, which the FunctionAdjust constructor does.
                // A missing key falls back to the property name.
                string retVal = Resources[property.Name] as string;
                if (retVal != null)
                    return retVal;
                else
                    return property.Name;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // Conversion back is unsupported, so bindings using this converter must be one-way.
            throw new NotSupportedException();
        }
    }
}
