/*
 * Runs a search window where the user picks a family and article number and types a DTC filter,
 * either in decimal digits or in hex. Every text change is cleaned of whitespace and disallowed
 * characters and published as the ECU.SearchFilterChanged event; toggling hex mode publishes
 * ECU.ViewHexName and converts the typed number between bases. The window is hidden rather than
 * closed, so one instance is reused, and while it is shown both search menu entries are disabled.
 * Initialize must run before the window is shown, because the closing and selection handlers call
 * the wrapper it stores.
 */
using System;
using System.Windows;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.EventBroker;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Windows.Controls.SDP3Extensions;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for ECUSearchDTCVehicle.xaml
    /// </summary>
    public partial class ECUSearchDTCVehicle : Window, IView
    {
        private User.ECUSearchDTCVehicleModelWrapper _wrapper;

        /// <summary>
        /// Set by the job-ended handler just before it closes the window, so WindowClosing keeps
        /// the menu state that handler set; cleared again after that one close.
        /// </summary>
        public bool JobEnded { get; set; }

        public ECUSearchDTCVehicle()
        {
            InitializeComponent();

            Owner = System.Windows.Application.Current.MainWindow;

            // Events
            Ixrano.Sdp.EventBroker.EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated += new EventHandler<EventArgs>(ECUSearchDTCVehicle_JobEnded);

        }

        #region IView Members

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as User.ECUSearchDTCVehicleModelWrapper;
            if (_wrapper == null)
            {
                throw new ArgumentNullException("Wrapper is not of type: " + typeof(User.ECUSearchDTCVehicleModelWrapper).ToString());
            }

            this.DataContext = _wrapper;

            // Add sorting last to not get performance issues.
            _familyNameComboBox.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription(string.Empty, System.ComponentModel.ListSortDirection.Ascending)); 
        }

        public void ModelLoaded()
        {
            // Not in use
        }

        public void ViewClosing()
        {
            // Not in use
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// When a job ends, the vehicle search entry stays disabled and the plain DTC search is
        /// enabled again.
        /// </summary>
        private void ECUSearchDTCVehicle_JobEnded(object sender, EventArgs e)
        {
            MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuViewSearchDTC"].IsEnabled = true;
            JobEnded = true;
            this.Close();
        }

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox searchTextBox = sender as TextBox;
            string searchString = string.Empty;
            if (searchTextBox != null)
            {
                // Upper-casing means hex letters are checked and published as A-F.
                searchString = searchTextBox.Text.ToUpper();
            }

            // Assigning the box's Text in the helpers below raises TextChanged again, so this
            // handler re-runs on the cleaned text before it finishes.
            Regex whitespaces = new Regex(@"\s+");
            if (whitespaces.IsMatch(searchString))
            {
                searchString = removeSpacesFromSearchTextBox(searchString);
            }

            searchString = removeNotAllowedCharactersFromSearchTextBox(searchString);

            Ixrano.Sdp.EventBroker.EventManager.Invoke("ECU.SearchFilterChanged", this, new Ixrano.Sdp.EventBroker.GenericEventArgs<string>(searchString)); 
        }

        private string removeSpacesFromSearchTextBox(string searchString)
        {
            #region set the caret index
            // Caret placement after removing whitespace: leading whitespace puts it at 0, trailing
            // whitespace at the end, and a space typed inside moves it back one place; e.g. "12 3"
            // with the caret at 3 becomes "123" with the caret at 2.
            int cursorPos;
            Regex beginningSpace = new Regex(@"^[\s]+");
            Regex endingSpace = new Regex(@"[\s]$");
            if (beginningSpace.IsMatch(searchString))
            {
                cursorPos = 0;
            }
            else if (endingSpace.IsMatch(searchString))
            {
                cursorPos = _searchTextBox.Text.Length;
            }
            else
            {
                cursorPos = _searchTextBox.CaretIndex;
                if (cursorPos > 0)
                {
                    cursorPos--;
                }
            }
            #endregion

            searchString = Regex.Replace(searchString, "[\\s]", "");
            _searchTextBox.Text = searchString;
            _searchTextBox.Select(cursorPos, 0);

            return searchString;
        }

        private string removeNotAllowedCharactersFromSearchTextBox(string searchString)
        {
            int cursorPos = _searchTextBox.CaretIndex;

            // The caret steps back one place, on the basis that a single disallowed character was
            // just typed; e.g. decimal "12X" with the caret at 3 becomes "12" with the caret at 2.
            bool IsMatch = false;
            if (_hexCheckBox.IsChecked == true && _hexCheckBox.IsChecked != null)
            {
                IsMatch = Regex.IsMatch(searchString, "^([a-fA-F]|[0-9])*$");
                if (!IsMatch)
                {
                    if (cursorPos > 0)
                    {
                        cursorPos--;
                    }
                    searchString = Regex.Replace(searchString, "[^a-fA-F0-9]", "");
                    _searchTextBox.Text = searchString;
                    _searchTextBox.Select(cursorPos, 0);
                }
            }
            else
            {
                IsMatch = Regex.IsMatch(searchString, "^[0-9]*$");
                if (!IsMatch)
                {
                    if (cursorPos > 0)
                    {
                        cursorPos--;
                    }
                    searchString = Regex.Replace(searchString, "[^0-9]", "");
                    _searchTextBox.Text = searchString;
                    _searchTextBox.Select(cursorPos, 0);
                }
            }

            return searchString;
        }

        /// <summary>
        /// A null state is ignored; otherwise the new mode is published before the text is
        /// converted, and that assignment re-runs the filter under the new mode.
        /// </summary>
        private void OnHexCheckBoxClicked(object sender, RoutedEventArgs e)
        {
            if (_hexCheckBox.IsChecked != null)
            {
                Ixrano.Sdp.EventBroker.EventManager.Invoke("ECU.ViewHexName", this, new Ixrano.Sdp.EventBroker.GenericEventArgs<bool>((bool)_hexCheckBox.IsChecked));

                if ((bool)_hexCheckBox.IsChecked)
                {
                    _searchTextBox.Text = convertToHex(_searchTextBox.Text);
                }
                else
                {
                    _searchTextBox.Text = convertToDec(_searchTextBox.Text);
                }
            }
        }

        /// <summary>
        /// Pads to four hex digits, or eight above 0xFFFF: "255" gives "FF" then "00FF", and
        /// "70000" gives "11170" then "00011170". Input beyond the int range gives an empty string.
        /// </summary>
        private string convertToHex(string decStr)
        {
            string hexStr = "";
            try
            {
                if (!string.IsNullOrEmpty(decStr))
                {
                    int valInInt = Convert.ToInt32(decStr);
                    int numOfBytes = 4;
                    if (valInInt > 0xFFFF)
                    {
                        numOfBytes = 8;
                    }
                    hexStr = valInInt.ToString("X");
                    hexStr = hexStr.PadLeft(numOfBytes, '0');
                }
            }
            catch (OverflowException)
            { }

            return hexStr;
        }

        /// <summary>
        /// Parses the text as hex and writes it in decimal, e.g. "00FF" gives "255"; a value too
        /// large for an int gives an empty string.
        /// </summary>
        private string convertToDec(string hexStr)
        {
            string decStr = "";
            try
            {
                if (!string.IsNullOrEmpty(hexStr))
                {
                    decStr = int.Parse(hexStr, System.Globalization.NumberStyles.HexNumber).ToString();
                }
            }
            catch (OverflowException)
            { }

            return decStr;
        }
        #endregion

        #region EventHandlers


        /// <summary>
        /// Cancelling the close and hiding keeps this instance for reuse. A user close re-enables
        /// both search menu entries and tells the wrapper; a close caused by a job end keeps that
        /// handler's menu state and only clears the flag.
        /// </summary>
        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();

            if(!JobEnded)
            {
                MenuEvents.MenuItems["MainMenuViewSearchDTC"].IsEnabled = true;
                MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].IsEnabled = true;
                _wrapper.SearchDialogClosed();
            }
            else
            {
                JobEnded = false;
            }
        }

        void OnExitButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only the first newly selected item is passed on; a change that only removes a selection
        /// is ignored.
        /// </summary>
        private void OnArticleNumberSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                _wrapper.ArticleNumberChanged(e.AddedItems[0] as string);
            }
        }

        /// <summary>
        /// Blocks typed input that holds no allowed character before it reaches the box; the match
        /// is unanchored, so a multi-character input with one allowed character passes and
        /// TextChanged strips the rest.
        /// </summary>
        private void SearchTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string originalString = _searchTextBox.Text;
            bool isMatch = false;
            if (_hexCheckBox.IsChecked == true && _hexCheckBox.IsChecked != null)
            {
                isMatch = Regex.IsMatch(e.Text, "[a-fA-F]|[0-9]");
            }
            else
            {
                isMatch = Regex.IsMatch(e.Text, "[0-9]");
            }

            if(isMatch)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
                _searchTextBox.Text = originalString;
            }
        }

        /// <summary>
        /// Selecting the first family gives the search a starting selection when the list is not
        /// empty.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MenuEvents.MenuItems["MainMenuViewSearchDTCVehicle"].IsEnabled = false;
            MenuEvents.MenuItems["MainMenuViewSearchDTC"].IsEnabled = false;

            if (_familyNameComboBox.Items.Count > 0)
            {
                _familyNameComboBox.SelectedIndex = 0;
            }

        }
        #endregion

    }    
}
