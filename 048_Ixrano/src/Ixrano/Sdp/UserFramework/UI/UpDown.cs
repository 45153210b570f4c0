namespace Ixrano.Sdp.UserFramework.UI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using LogHandler = Ixrano.Sdp.LogHandler;

    /// <summary>
    /// Base class for controls that can increment and decrement values.
    /// </summary>
    [TemplatePart(Name = TextBoxName, Type = typeof(TextBox))]
    [TemplatePart(Name = IncrementButtonName, Type = typeof(ButtonBase))]
    [TemplatePart(Name = DecrementButtonName, Type = typeof(ButtonBase))]
    public abstract class UpDown : Control
    {
        #region Parts

        /// <summary>
        /// Text box part name
        /// </summary>
        internal const string TextBoxName = "PART_TextBox";

        /// <summary>
        /// Increment button part name
        /// </summary>
        internal const string IncrementButtonName = "PART_IncrementButton";

        /// <summary>
        /// Decrement button part name
        /// </summary>
        internal const string DecrementButtonName = "PART_DecrementButton";
        #endregion

        #region Fields
        /// <summary>
        /// Backing store for the TextBox property
        /// </summary>
        private TextBox _textBox;

        /// <summary>
        /// Backing store for the IncrementButton property
        /// </summary>
        private ButtonBase _incrementButton;

        /// <summary>
        /// Backing store for the DecrementButton property
        /// </summary>
        private ButtonBase _decrementButton;
        #endregion

        #region Abstract methods
        /// <summary>
        /// Call when the control should attempt to increment its value.
        /// </summary>
        protected abstract void OnIncrement();

        /// <summary>
        /// Call when the control should attempt to decrement its value.
        /// </summary>
        protected abstract void OnDecrement();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UpDown"/> class.
        /// </summary>
        public UpDown()
        {
            // By default, changes to the text box will trigger the event handler
            HandleTextBoxTextChanged = true;
        }
        #endregion

        #region Public overridden methods
        /// <summary>
        /// Build the control visual tree.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call runs first so that the template children exist before GetTemplateChild
            // looks them up.
            base.OnApplyTemplate();

            // The part lookup uses "as", so a template without a TextBox named PART_TextBox gives
            // null here. The MaxLength assignment on the next line then throws.
            TextBox = GetTemplateChild(TextBoxName) as TextBox;
            // If a subclass never sets MaxLengthForTextBox, it stays at 0, which a WPF TextBox
            // treats as no length limit.
            TextBox.MaxLength = MaxLengthForTextBox;

            // Templates may be applied more than once. The property setters below unhook the old
            // parts so that handlers are not attached twice.
            IncrementButton = GetTemplateChild(IncrementButtonName) as ButtonBase;
            DecrementButton = GetTemplateChild(DecrementButtonName) as ButtonBase;
        }
        #endregion

        #region Protected properties
        /// <summary>
        /// Gets or sets the maximum length for the text box.
        /// </summary>
        protected int MaxLengthForTextBox { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether handle the text box text changed event.
        /// </summary>
        protected bool HandleTextBoxTextChanged { get; set; }

        /// <summary>
        /// Gets or sets the TextBox part
        /// </summary>
        protected TextBox TextBox
        {
            get
            {
                return _textBox;
            }

            set
            {
                // Handlers are removed from the previous TextBox before it is replaced, so an old
                // template part no longer drives this control.
                if (_textBox != null)
                {
                    _textBox.KeyUp -= TextBoxKeyUp;
                    _textBox.PreviewKeyDown -= TextBoxPreviewKeyDown;
                    _textBox.GotFocus -= TextBoxGotFocus;
                    _textBox.LostFocus -= TextBoxLostFocus;
                    _textBox.TextChanged -= OnTextChanged;
                }

                _textBox = value;

                // A null value leaves the control with no TextBox and no handlers attached.
                if (_textBox != null)
                {
                    _textBox.KeyUp += TextBoxKeyUp;
                    _textBox.PreviewKeyDown += TextBoxPreviewKeyDown;
                    _textBox.GotFocus += TextBoxGotFocus;
                    _textBox.LostFocus += TextBoxLostFocus;
                    _textBox.TextChanged += OnTextChanged;
                }
            }
        }

        /// <summary>
        /// Gets or sets the IncrementButton part
        /// </summary>
        protected ButtonBase IncrementButton
        {
            get
            {
                return _incrementButton;
            }

            set
            {
                // The Click handler is removed from the previous button first, so reapplying the
                // template does not make one click fire twice.
                if (_incrementButton != null)
                {
                    _incrementButton.Click -= OnButtonClick;
                }

                _incrementButton = value;
                // Unlike the TextBox setter, this line is not guarded by a null check.
                _incrementButton.Click += OnButtonClick;
            }
        }

        /// <summary>
        /// Gets or sets the DecrementButton part
        /// </summary>
        protected ButtonBase DecrementButton
        {
            get
            {
                return _decrementButton;
            }

            set
            {
                if (_decrementButton != null)
                {
                    _decrementButton.Click -= OnButtonClick;
                }

                _decrementButton = value;
                _decrementButton.Click += OnButtonClick;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Routing for the TextBox.GotFocus event
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        private void TextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            OnTextBoxGotFocus(sender, e);
        }

        /// <summary>
        /// Routing for the TextBox.LostFocus event
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        private void TextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            OnTextBoxLostFocus(sender, e);
        }

        /// <summary>
        /// Routing for TextBox.KeyUp event
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        private void TextBoxKeyUp(object sender, KeyEventArgs e)
        {
            OnTextBoxKeyUp(sender, e);
        }

        /// <summary>
        /// Routing for TextBox.PreviewKeyDown event
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        private void TextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            OnTextBoxPreviewKeyDown(sender, e);
        }

        /// <summary>
        /// Routing for the TextChanged event
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // When a subclass sets HandleTextBoxTextChanged to false, text changes reach neither
            // OnTextBoxTextChanged nor any override of it, including changes made by the subclass
            // itself.
            if (HandleTextBoxTextChanged)
            {
                OnTextBoxTextChanged(sender, e);
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Handles the click event of the increment/decrement buttons.
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Increment and decrement share one handler and are told apart by reference equality
            // with the current parts. A click from a button that has since been replaced does
            // nothing.
            if (sender == IncrementButton)
            {
                OnIncrement();
            }
            else if (sender == DecrementButton)
            {
                OnDecrement();
            }
        }

        /// <summary>
        /// Called when the TextBox.GotFocus event occurs.
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        protected virtual void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Called when the TextBox.LostFocus event occurs.
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        protected virtual void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Called when the TextBox.KeyUp event occurs.
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        protected virtual void OnTextBoxKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Called when the TextBox.PreviewKeyDown event occurs.
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        protected virtual void OnTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Called when the TextChanged event occurs.
        /// </summary>
        /// <param name="sender">object where event handler is attached</param>
        /// <param name="e">event args</param>
        protected virtual void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
        }                
        #endregion
    }
}
