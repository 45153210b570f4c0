using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for ECUSearchDTC.xaml
    /// </summary>
    public partial class ECUSearchDTC : Window, IView
    {
        /// <summary>
        /// Set once by Initialize; every handler that reads it assumes Initialize ran before the
        /// window was shown or closed.
        /// </summary>
        private ECUSearchDTCModelWrapper _wrapper;
        public ECUSearchDTC()
        {
            InitializeComponent();
            // Subscribed in the constructor and removed only in ViewClosing, so a window never
            // handed to the framework keeps this handler alive on the event broker.
            EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated += ECUSearchDTC_JobEnded;
            Owner = System.Windows.Application.Current.MainWindow;
            Title = Resources["TitleText"].ToString();
        }

        /// <summary>
        /// Disables the vehicle search menu item when a job ends, even while this window is open.
        /// </summary>
        void ECUSearchDTC_JobEnded(object sender, System.EventArgs e)
        {
            MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].IsEnabled = false;
        }

        /// <summary>
        /// Called by UserFramework to provide the view with a ModelWrapper.
        /// </summary>
        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as ECUSearchDTCModelWrapper;

            if (_wrapper == null)
            {
                // Thrown when the wrapper is null or of another type.
                throw new ArgumentNullException("ModelWrapper is not a type of ECUSearchDTCModelWrapper in ECUSearchDTC UI");
            }

            DataContext = _wrapper;

            // An empty property path sorts the items themselves, so the family names must be
            // comparable values such as strings.
            _familyNameComboBox.Items.SortDescriptions.Add(new SortDescription(string.Empty, ListSortDirection.Ascending));
        }

        /// <summary>
        /// A notification that the model was completely loaded.
        /// </summary>
        public void ModelLoaded()
        {
            
        }

        /// <summary>
        /// A notification that this view will be closed.
        /// </summary>
        public void ViewClosing()
        {
            EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated -= ECUSearchDTC_JobEnded;
        }

        /// <summary>
        /// Event handler when this view is closed.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            MenuEvents.MenuItems["MainMenuViewSearchDTC"].IsEnabled = true;
            // The vehicle search item is re-enabled only as the vehicle wrapper allows, not
            // unconditionally like the plain search item.
            MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].IsEnabled = ECUSearchDTCVehicleModelWrapper.IsMenuEnabled;
            _wrapper.SearchDialogClosed();
        }

        /// <summary>
        /// Event handler called when the article number selection is changed in the view.
        /// </summary>
        private void ArticleNumberSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly selected item is passed on; a selection that only removes items
            // is ignored.
            if (e.AddedItems.Count > 0)
            {
                _wrapper.ArticleNumberSelectionChanged(e.AddedItems[0] as string);
            }
        }

        /// <summary>
        /// Event handler called when the text changes in the search text box.
        /// </summary>
        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string searchString = string.Empty;

            if (tb != null)
            {
                // Upper-cased so hex digits reach the filter in one case whatever was typed.
                searchString = tb.Text.ToUpper();
            }

            // The space stripping runs only when whitespace is present, because it rewrites the
            // box text and moves the caret.
            if (Regex.IsMatch(searchString, @"\s+"))
            {
                searchString = removeSpacesFromSearchTextBox(searchString);
            }

            // Runs after space removal, so its caret adjustment works on the already shortened
            // text.
            searchString = removeNotAllowedCharactersFromSearchTextBox(searchString);

            // Published after both clean-ups, so subscribers only see digits, or hex digits when
            // Hex is checked.
            EventManager.Invoke("ECU.SearchFilterChanged", this, new GenericEventArgs<string>(searchString));
        }

        /// <summary>
        /// Removes spaces from the text in the search box
        /// </summary>
        /// <param name="searchString">String from the search box</param>
        /// <returns>Updated string without spaces</returns>
        private string removeSpacesFromSearchTextBox(string searchString)
        {
            // Caret rule: leading whitespace puts the caret at 0, trailing whitespace at the end
            // of the old text, otherwise one back from the caret to undo the removed character.
            int pos;
            Regex regexStart = new Regex(@"^[\s]+");
            Regex regexEnd = new Regex(@"[\s]$");

            if (regexStart.IsMatch(searchString))
            {
                pos = 0;
            }
            else if (regexEnd.IsMatch(searchString))
            {
                // The old text length may exceed the new text once spaces are gone.
                pos = _searchTextBox.Text.Length;
            }
            else
            {
                pos = _searchTextBox.CaretIndex;
                if (pos > 0)
                {
                    pos--;
                }
            }
            searchString = Regex.Replace(searchString, @"[\s]", string.Empty);
            // Setting Text raises TextChanged again; the nested call finds no spaces, so it does
            // not loop.
            _searchTextBox.Text = searchString;
            _searchTextBox.Select(pos, 0);
            return searchString;
        }

        /// <summary>
        /// Removes notallowed characters from the text in the search box
        /// </summary>
        /// <param name="searchString">String from the search box</param>
        /// <returns>Updated string without not allowed characters</returns>
        private string removeNotAllowedCharactersFromSearchTextBox(string searchString)
        {
            // The caret steps back one position on the assumption that a single bad character was
            // just typed before it.
            int pos = _searchTextBox.CaretIndex;
            bool result = false;
            if (_hexCheckBox.IsChecked == true)
            {
                result = Regex.IsMatch(searchString, @"^([a-fA-F]|[0-9])*$");
                if (!result)
                {
                    if (pos > 0)
                    {
                        pos--;
                    }
                    // Lower-case a-f is also kept, although input arriving from
                    // OnSearchTextChanged is already upper case.
                    searchString = Regex.Replace(searchString, @"[^a-fA-F0-9]", String.Empty);
                    _searchTextBox.Text = searchString;
                    _searchTextBox.Select(pos, 0);
                }
            }
            else
            {
                result = Regex.IsMatch(searchString, @"^[0-9]*$");
                if (!result)
                {
                    if (pos > 0)
                    {
                        pos--;
                    }
                    searchString = Regex.Replace(searchString, @"[^0-9]", String.Empty);
                    _searchTextBox.Text = searchString;
                    _searchTextBox.Select(pos, 0);
                }
            }

            return searchString;
        }

        private void OnHexCheckBoxClicked(object sender, RoutedEventArgs e)
        {
            if (_hexCheckBox.IsChecked.HasValue)
            {
                // Subscribers are told about the display mode before the box text is converted.
                EventManager.Invoke("ECU.ViewHexName", this, new GenericEventArgs<bool>(_hexCheckBox.IsChecked.Value));

                if (_hexCheckBox.IsChecked.Value)
                {
                    // Replacing the text raises TextChanged, so the converted value is filtered
                    // and published again.
                    _searchTextBox.Text = convertToHex(_searchTextBox.Text);

                }
                else
                {
                    _searchTextBox.Text = convertToDec(_searchTextBox.Text);
                }
            }
        }

        /// <summary>
        /// Converts the given decimal string to a hex string.
        /// Padded to 4 hex digits, or to 8 hex digits if the value is above 65535.
        /// Empty string is returned on conversion error
        /// </summary>
        private string convertToHex(string decStr)
        {   
            // Decimal to hex, e.g. "255" becomes "00FF" and "70000" becomes "00011170".
            string hexStr = "";
            try
            {
                if (!string.IsNullOrEmpty(decStr))
                {
                    // Only overflow is caught; a format error from Convert.ToInt32 propagates to
                    // the click handler.
                    int decInt = Convert.ToInt32(decStr);
                    int noOfDigits = 4;

                    // Values above 65535 need more than four hex digits, so they are padded to
                    // eight.
                    if (decInt > 65535)
                        noOfDigits = 8;

                    hexStr = decInt.ToString("X");
                    hexStr = hexStr.PadLeft(noOfDigits, '0');
                }
            }
            catch (OverflowException)
            {

            }
            return hexStr;
        }

        /// <summary>
        /// Converts the given hex string to a decimal string.
        /// Empty string is returned on conversion error
        /// </summary>
        private string convertToDec(string hexStr)
        {
            string decStr = "";
            try
            {
                if (!string.IsNullOrEmpty(hexStr))
                {
                    // HexNumber accepts up to eight digits; values of 80000000 and above parse as
                    // negative ints, so "FFFFFFFF" becomes "-1" and never overflows.
                    decStr = int.Parse(hexStr, System.Globalization.NumberStyles.HexNumber).ToString(); 
                }
            }
            catch (OverflowException)
            {
            }

            return decStr;
        }

        /// <summary>
        /// Rejects each typed character before it reaches the box; pasted text bypasses this and is
        /// handled by the TextChanged clean-up.
        /// </summary>
        private void SearchTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string oldUserInput = _searchTextBox.Text;
            bool isAllowedInput = false;

            // formats: hex
            if (_hexCheckBox.IsChecked.GetValueOrDefault() && _hexCheckBox.IsChecked.HasValue)
            {
                // Unanchored, so the match holds if any character of a multi-character composition
                // is allowed.
                isAllowedInput = Regex.IsMatch(e.Text, @"[a-fA-F]|[0-9]");
            }
            // formats: dec only
            else
            {
                isAllowedInput = Regex.IsMatch(e.Text, @"[0-9]");
            }

            if (isAllowedInput)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
                _searchTextBox.Text = oldUserInput;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Both search menu items stay disabled while the window is open; OnWindowClosed
            // restores them.
            MenuEvents.MenuItems["MainMenuViewSearchDTC"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].IsEnabled = false;
            if (_familyNameComboBox.Items.Count > 0)
            {
                // Selects the first family so the dependent lists start filled.
                _familyNameComboBox.SelectedIndex = 0;
            }
        }

        private void _exitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
