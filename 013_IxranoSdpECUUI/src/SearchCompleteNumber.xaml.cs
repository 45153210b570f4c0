using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for SearchCompleteNumber.xaml
    /// </summary>
    public partial class SearchCompleteNumber : IView
    {
        private List<SearchCompleteCodeEcuItem> articleCollection;
        /// <summary>
        /// Creates an instance of SearchCompleteCode dialog box
        /// </summary>
        public SearchCompleteNumber()
        {
            InitializeComponent();
            // Puts the caret in the search box so a number can be typed straight away.
            tbSearchNumber.Focus();
        }

        /// <summary>
        /// Gets or sets the wrapper.
        /// </summary>
        /// <value>The wrapper.</value>
        public SearchCompleteCodeModelWrapper Wrapper { get; set; }

        /// <summary>
        /// Btns the close click.
        /// </summary>
        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Btns the search click.
        /// </summary>
        private void BtnSearchClick(object sender, RoutedEventArgs e)
        {   
            // The input and paste filters keep the text to digits. SingleOrDefault throws if two
            // items share the article number, and the match is exact, so leading zeros count.
            var itemFound = articleCollection.SingleOrDefault(s => s.ArticleNumber == tbSearchNumber.Text.Trim());

            if (itemFound != null)
            {
                // The family is selected first: its SelectionChanged handler swaps the list source
                // to that family, so the item is present before it is selected and scrolled to.
                // SelectedValue matches by FamilyName.
                cmbEcuSystem.SelectedValue = itemFound.FamilyName;
                SearchListView.SelectedItem = itemFound;
                SearchListView.ScrollIntoView(itemFound);
            }
            else
            {
                // Resets to the None entry, which filters the list to items whose FamilyName
                // equals the None text.
                cmbEcuSystem.SelectedIndex = 0;                    
                var titleText = FindResource("MessageBoxTitleText").ToString();
                var messageText = FindResource("MessageBoxMessageText").ToString();
                var searchMessageBox = new ExtendedMessageBox();
                searchMessageBox.Show(
                    messageText, titleText, ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the tbsearchNumber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void TbSearchNumberPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled stops the typed text reaching the box, so only digit input
            // gets through.
            e.Handled = !IsTextAllowed(e.Text);
        }

        /// <summary>
        /// Handles the data allowed for the input searchbox.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>True if text is allowed in the InputBox; false otherwise</returns>  
        private static bool IsTextAllowed(String text)
        {
            // Any character outside ASCII 0-9 fails: "123" passes, "12a" and "1 2" do not. Empty
            // text passes.
            var regex = new Regex("[^0-9]");
            return !regex.IsMatch(text);
        }

        /// <summary>
        /// Pastings the handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DataObjectPastingEventArgs"/> instance containing the event data.</param>
        private void PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            // Pasting is cancelled for non-text data and for text with any non-digit, such as
            // "123-4"; the whole paste is dropped, not just the bad characters.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                var text = (String)e.DataObject.GetData(typeof(String));
                if (!IsTextAllowed(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        #region IView implementation

        /// <summary>
        /// Initialize ModelWrapper 
        /// </summary>
        /// <param name="wrapper"> Model Wrapper object </param>
        public void Initialize(IModelWrapper wrapper)
        {
            // Anything other than a SearchCompleteCodeModelWrapper, including null, throws before
            // the combo box is filled.
            Wrapper = wrapper as SearchCompleteCodeModelWrapper;
            
            if (Wrapper != null)
            {
                articleCollection = Wrapper.SearchCompleteCodeEcuItemList;
            }
            else
            {
                throw new ArgumentException("Wrapper");
            }              

            // Create a new list with the ECU system names
            // Not the cleanest way
            var ecuSystemCollection =
                articleCollection.GroupBy(item => item.FamilyName)
                                 .Select(g => g.First()).OrderBy(o => o.FamilyName).ToList();

            // Each family is represented by its first item and sorted by name. The None entry is
            // inserted after sorting so it always stays at index 0, which BtnSearchClick relies on
            // when a search misses.
            var none = cmbEcuSystem.FindResource("NoneEcuSelectedText").ToString();
            var ecuSystem = new SearchCompleteCodeEcuItem { ArticleNumber = none, FamilyName = none };
            
            ecuSystemCollection.Insert(0, ecuSystem);
            cmbEcuSystem.ItemsSource = ecuSystemCollection;
            // Selecting index 0 raises SelectionChanged, which fills the list for the None entry.
            cmbEcuSystem.SelectedIndex = 0;
        }

        /// <summary>
        /// Not used yet
        /// </summary>
        public void ModelLoaded()
        {
        }

        /// <summary>
        /// Not Used
        /// </summary>
        public void ViewClosing()
        {
        }

        #endregion

        /// <summary>
        /// Handles the SelectionChanged event of the cmbEcuSystem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void CmbEcuSystemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only handles a change that adds a selection; AddedItems is empty when the selection
            // is only cleared.
            var selectedEcu = e.AddedItems[0] as SearchCompleteCodeEcuItem;

            if (selectedEcu != null)
            {
                // Where is lazy, so the filter runs each time the ListView enumerates its source.
                SearchListView.ItemsSource = articleCollection.Where(w => w.FamilyName == selectedEcu.FamilyName);
            }
        }

        /// <summary>
        /// Event Handler for TextBox.TextChanged. Sets the Search button visibility.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void TbSearchNumberTextChanged(object sender, TextChangedEventArgs e)
        {
            // Search stays disabled while the box is empty, so Enter through IsDefault does
            // nothing until a digit is entered.
            btnSearch.IsEnabled = !string.IsNullOrEmpty(tbSearchNumber.Text);
        }
    }
}
