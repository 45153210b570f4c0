/*
 * Provides a selector whose template supplies up and down buttons and an editable text box. The
 * buttons and the Up and Down keys move SelectedIndex one step, never past either end. Typing into
 * the text box starts an edit that remembers the current index and filters Items to those whose
 * text-path property matches the typed text as a regular expression; Escape ends the edit, drops
 * the filter and restores the index. The parts are wired only after OnApplyTemplate runs, and the
 * search list is rebuilt whenever Items change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Custom selector control. Contains two buttons(up & down)
    /// </summary>
    [TemplatePart(Name = IncrementButtonName, Type = typeof(ButtonBase))]
    [TemplatePart(Name = DecrementButtonName, Type = typeof(ButtonBase))]
    public class UpDownSelector : Selector
    {
        /// <summary>
        /// These names must match the parts in the control template; OnApplyTemplate looks them up
        /// by these strings and leaves a property null when a part is absent or of another type.
        /// </summary>
        internal const string IncrementButtonName = "PART_IncrementButton";
        internal const string DecrementButtonName = "PART_DecrementButton";
        internal const string TextBoxName = "PART_EditableTextBox";

        #region Fields

        private ButtonBase _incrementButton;
        private ButtonBase _decrementButton;
        private TextBox _textBox;
        /// <summary>
        /// Rebuilt from Items by InitSearch each time the items change, with one entry per item
        /// whose type has the text-path property.
        /// </summary>
        private List<string> searchables;
        private Regex _regex;
        /// <summary>
        /// Index that was selected when the current edit began, restored on Escape.
        /// </summary>
        private int _prevSelected;
        
        #endregion

        #region Constructor

        /// <summary>
        /// static constructor
        /// </summary>
        static UpDownSelector()
        {
            IsEditingProperty = DependencyProperty.Register("IsEditing", typeof(bool), typeof(UpDownSelector), new UIPropertyMetadata(false));

            SearchResultProperty = DependencyProperty.Register("SearchResult", typeof(ICollection), typeof(UpDownSelector), new UIPropertyMetadata(null));

            // Points default style lookup at this type, so the theme style for UpDownSelector,
            // which supplies the template parts, is applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UpDownSelector), new FrameworkPropertyMetadata(typeof(UpDownSelector)));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public UpDownSelector()
        {
            searchables = new List<string>();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Override of OnApplyTemplate method. Init protected properties for accesing 
        /// to the main parts of the control.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            IncrementButton = this.GetTemplateChild(IncrementButtonName) as ButtonBase;
            DecrementButton = this.GetTemplateChild(DecrementButtonName) as ButtonBase;
            TextBox = this.GetTemplateChild(TextBoxName) as TextBox;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Get or sets increment button
        /// </summary>
        protected ButtonBase IncrementButton
        {
            get { return _incrementButton; }
            set
            {
                // Detaching from the previous button keeps a re-applied template from leaving the
                // old button wired to OnButtonClick.
                if (_incrementButton != null)
                {
                    _incrementButton.Click -= OnButtonClick;
                }

                _incrementButton = value;
                if (_incrementButton != null)
                {
                    _incrementButton.Click += new RoutedEventHandler(OnButtonClick);
                }
            }
        }

        /// <summary>
        /// Get or sets decrement button
        /// </summary>
        protected ButtonBase DecrementButton
        {
            get { return _decrementButton; }
            set
            {
                if (_decrementButton != null)
                {
                    _decrementButton.Click -= OnButtonClick;
                }

                _decrementButton = value;
                if (_decrementButton != null)
                {
                    _decrementButton.Click += new RoutedEventHandler(OnButtonClick);
                }
            }
        }

        /// <summary>
        /// Get or Sets TextBox
        /// </summary>
        protected TextBox TextBox
        {
            get { return _textBox; }
            set
            {
                _textBox = value;
                if (_textBox != null)
                {
                    _textBox.TextChanged += new TextChangedEventHandler(OnTextBoxTextChanged);
                    _textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
                    _textBox.GotFocus += new RoutedEventHandler(OnTextBoxGotFocus);
                    _textBox.PreviewKeyDown += new KeyEventHandler(OnTextBoxPreviewKeyDown);
                }
            }
        }
        #endregion

        #region Private Methods

        private void OnTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown tunnels before the text box handles the key, so IsEditing is already
            // true when the first typed character raises TextChanged; any key, not only
            // characters, starts an edit.
            if (!IsEditing)
            {
                IsEditing = true;
                // Only the index at the start of an edit is kept; later keys in the same edit do
                // not overwrite it.
                _prevSelected = SelectedIndex;
            }
        }
        private void InitSearch()
        {
            searchables.Clear();
            // The property name comes from the TextSearch.TextPath attached property on this
            // control and is resolved by reflection on each item's runtime type.
            var path = TextSearch.GetTextPath(this);
            foreach (var item in this.Items)
            {
                var pi = item.GetType().GetProperty(path);
                if (pi != null)
                {
                    // A property value that is not a string is added as null.
                    searchables.Add(pi.GetValue(item, null) as string);
                }
            }
        }

        /// <summary>
        /// Method run text got focus.
        /// </summary>
        /// <param name="sender">event caller</param>
        /// <param name="e">event argumanets</param>
        void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Method run when a key was pressed. 
        /// </summary>
        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Editing is switched off before the text is cleared, so the TextChanged raised by
                // clearing does not build a new filter.
                IsEditing = false;
                TextBox.Text = string.Empty;
                this.Items.Filter = null;
                // The filter is removed first so the restored index refers to the full, unfiltered
                // item list.
                this.SelectedIndex = _prevSelected;
            }
        }

        /// <summary>
        /// Method run when the selector textbox has changed. It start regex search in an
        /// user spesific property.
        /// </summary>
        /// <param name="sender">event caller</param>
        /// <param name="e">event argumanets</param>
        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsEditing)
            {
                try
                {
                    // The text is used as a regex pattern: typing "ab" keeps items whose value
                    // contains ab, and an empty box matches every item with a string value.
                    _regex = new Regex(TextBox.Text);
                }
                catch (ArgumentException)
                {
                    // An incomplete pattern such as "[" throws ArgumentException; returning here
                    // keeps whatever filter was last applied.
                    return;
                }
                // Assigning the filter makes the view re-evaluate every item against the new
                // regex.
                Items.Filter = SearchFilter;
            }
        }


        /// <summary>
        /// Filter for regex
        /// </summary>
        /// <param name="item">the current item in iteration</param>
        /// <returns>the item fits the rule.</returns>
        private bool SearchFilter(object item)
        {
            var path = TextSearch.GetTextPath(this);
            var pi = item.GetType().GetProperty(path);
            var value = pi != null ? pi.GetValue(item, null) as string : null;
            // Items lacking a public property of that name, or whose value is null or not a
            // string, are filtered out.
            return value != null && _regex.IsMatch(value);
        }

        /// <summary>
        /// Method run when a value changed.
        /// </summary>
        /// <param name="sender">event caller</param>
        /// <param name="e">event argumanets</param>
        void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Both buttons share this handler, so the sender decides which way to step.
            if (sender == IncrementButton)
            {
                this.SelectNext();
            }
            else if (sender == DecrementButton)
            {
                this.SelectePrev();
            }
        }


#region Selection
        private void SelectNext()
        {
            int cnt = this.Items.Count;
            int currInd = SelectedIndex;
            // With three items and index 2, 2 + 1 is not below 3, so nothing changes; with no
            // selection (index -1) the first item is selected.
            if (cnt > 0 && (currInd + 1) < cnt)
            {
                this.SelectedIndex++;
            }
        }

        private void SelectePrev()
        {
            int cnt = this.Items.Count;
            int currInd = SelectedIndex;
            // Stops at index 0; with no selection (index -1) the test fails and nothing gets
            // selected.
            if (cnt > 0 && (currInd - 1) >= 0)
            {
                this.SelectedIndex--;
            }
        }
#endregion

        #region Event

        /// <summary>
        /// It's a dependency property. IsEditing
        /// </summary>
        public static readonly DependencyProperty IsEditingProperty;

        //Is Editing 
        public bool IsEditing
        {
            get { return (bool)GetValue(IsEditingProperty); }
            set { SetValue(IsEditingProperty, value); }
        }

        public static readonly DependencyProperty SearchResultProperty;

        //Search results in case of search
        public ICollection SearchResult
        {
            get { return (ICollection)GetValue(SearchResultProperty); }
            set { SetValue(SearchResultProperty, value); }
        }

        #endregion
#endregion

        private void SelectedItemUpdated()
        {
            
        }

        #region Override Events

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys already handled by the base Selector are not acted on again; Up moves to the
            // next, higher index and Down to the previous one.
            if (!e.Handled)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        SelectNext();
                        break;
                    case Key.Down:
                        SelectePrev();
                        break;
                    case Key.Right:
                        break;
                }
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectedItemUpdated();
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // The search list is rebuilt after the base class has updated Items, so it reflects
            // additions and removals.
            InitSearch();
        }

        #endregion
    }
}
