/*
 * Code-behind for the immobilizer dialog. It binds a list of immobilizer properties from an
 * ImmoModelWrapper, shows an HTML description of the selected row in rowinfo, and forwards button
 * clicks to the wrapper as adjustments. Once the window has loaded, it also sizes two column
 * headers. Initialize must run before the buttons do anything, since it supplies both the wrapper
 * and the list source. Closing only hides the window, so the same instance can be shown again.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFunction.User;


namespace Ixrano.Sdp.UserFunction.UI
{
    /// <summary>
    /// Interaction logic for ImmobilizerMainDialog.xaml
    /// </summary>
    public partial class ImmobilizerMainDialog : Window, IView
    {
        ImmoModelWrapper _wrapper;
        int maxWidth;
        int colWidth;
        int aHeaderWidth;
        int bHeaderWidth;
        
        public ImmobilizerMainDialog()
        {
            InitializeComponent();
            // The converters receive this window's resources through static properties, so this
            // needs InitializeComponent to have run first; the last dialog constructed sets them
            // for every user.
            ImmoNameConverter.Resources = this.Resources;
            ImmoStatusConverter.Resources = this.Resources;
        }

        private void TopDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling and hiding keeps the window alive for reuse rather than letting it close.
            e.Cancel = true;
            this.Hide();
            /* Erase rowinfo! */
            rowinfo.TryParseHTML(" ", false);
        }


        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            // Any wrapper that is not an ImmoModelWrapper, null included, fails here with a
            // NullReferenceException.
            _wrapper = wrapper as ImmoModelWrapper;
            if(_wrapper == null)
                throw new NullReferenceException();
            ImmoView.ItemsSource = _wrapper.ImmoProperties;
            ShowInTaskbar = false;
        }

        public void ModelLoaded()
        {
            
        }

        public void ViewClosing()
        {
        }

        #endregion

        private void ImmoView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Only the first newly selected item is shown; a cleared selection leaves the previous
            // text in place.
            if (e.AddedItems.Count == 0)
                return;
            var all = (ImmoProperties)e.AddedItems[0];
            StringBuilder str = new StringBuilder();
            string stat = Resources[all.Status] as string;
            string desc = Resources[all.Description] as string;
            // Button rows show Name and Description as literal text. Other rows treat Status and
            // Description as resource keys; a missing key gives null, which formats as an empty
            // heading and appends nothing.
            if (all.IsVisibleButton)
            {
                stat = all.Name;
                str.Append(String.Format("<h1>{0}</h1>", stat));
                str.Append(all.Description);
            }
            else
            {

                str.Append(String.Format("<h1>{0}</h1>", stat));
                str.Append(desc);
            }
            rowinfo.TryParseHTML(str.ToString(), false);
        }


        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The button's Tag carries the adjustment name passed to the wrapper.
            var _button = (sender as Button);

            if (_wrapper != null && _button != null)
                _wrapper.PerformAdjustment(_button.Tag.ToString());

            _wrapper.UpdateView();
        }

        private void TopDialog_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            //The Width of each setting header
            aHeaderWidth = (int)header1.ActualWidth;
            // Read in Loaded because ActualWidth is only known after layout.
            bHeaderWidth = (int)header2.ActualWidth;
            //The total allowed width
            maxWidth = (int)Width - (int)header3.ActualWidth - 30;
            // Example: Width 830 and header3 200 give maxWidth 600 and colWidth 300.
            colWidth = maxWidth / 2;
            //If both headers are bigger than the allowed width
            if (aHeaderWidth > colWidth && bHeaderWidth > colWidth)
            {
                //Set each header to the same width and 
                header1.Width = colWidth;
                header2.Width = colWidth;
                // With headers 400 and 350, both exceed 300 and become 300. Their sum, 2 *
                // colWidth, can then never exceed maxWidth, so the next block is skipped.
                aHeaderWidth = colWidth;
                bHeaderWidth = colWidth;
            }
            //If the combined header widths is bigger than the allowed width
            if (aHeaderWidth + bHeaderWidth > maxWidth)
            {
                //Set the widest header to allow space for the other headerW
                if (aHeaderWidth > bHeaderWidth)
                {
                    // Example: headers 500 and 150 sum to 650 against 600, so header1 shrinks to
                    // 450 and header2 keeps 150.
                    header1.Width = maxWidth - bHeaderWidth;
                    header2.Width = bHeaderWidth;
                }
                else
                {
                    header2.Width = maxWidth - aHeaderWidth;
                    header1.Width = aHeaderWidth;
                }
            }
        }
    }
}
