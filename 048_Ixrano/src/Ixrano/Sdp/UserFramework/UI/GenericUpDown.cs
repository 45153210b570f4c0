namespace Ixrano.Sdp.UserFramework.UI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// GenericUp- and down control, including updown buttons (as seen in for example the WPF Toolkit, Xceed, and 
    /// our NumericUpDown control.<br></br>
    /// Taken from the .NET Toolkit with some minor changes.
    /// </summary>
    [TemplatePart(Name = CONTROL_PART, Type = typeof(TextBox))]
    [TemplatePart(Name = INCREMENT_PART, Type = typeof(ButtonBase))]
    [TemplatePart(Name = DECREMENT_PART, Type = typeof(ButtonBase))]
    public abstract class GenericUpDown<T> : UpDown
    {
        #region Initiation
        #region Value
        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                typeof(T),
                typeof(GenericUpDown<T>),
                new UIPropertyMetadata(
                    default(T),
                    OnValuePropertyChanged,
                    CoerceValueProperty));

        #endregion

        #region Text
        /// <summary>Identifies our <see cref="Text"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text",
                typeof(string),
                typeof(GenericUpDown<T>),
                new UIPropertyMetadata(
                     string.Empty,
                     OnTextPropertyChanged,
                     CoerceTextProperty));
        #endregion
        #endregion
        #region Methods
        #region Methods

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Runs after the base has had its chance to pick up the template parts, so TextBox can
            // be non-null here and the current Value is shown as soon as the template is applied.
            base.OnApplyTemplate();
            SetTextBoxText(Value);
        }
        #endregion

        #region Value
        /// <summary>
        /// Gets or sets the <see cref="Value"/> to display.
        /// </summary>
        public T Value
        {
            get { return (T)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValuePropertyChanged(DependencyObject d,
                                                   DependencyPropertyChangedEventArgs e)
        {
            ((GenericUpDown<T>)d).OnValueChanged(
                (T)e.NewValue,
                (T)e.OldValue);
        }

        /// <summary>
        /// This method is invoked whenever the <see cref="Value"/> property has changed.
        /// </summary>
        /// <param name="newValue">The new <see cref="Value"/>.</param>
        /// <param name="oldValue">The old <see cref="Value"/>.</param>
        protected virtual void OnValueChanged(T newValue, T oldValue)
        {
            SetTextBoxText(newValue);
        }

        /// <summary>
        /// Hands coercion to the virtual CoerceValue, so a derived type can clamp Value before WPF
        /// stores it and before OnValuePropertyChanged runs.
        /// </summary>
        private static object CoerceValueProperty(DependencyObject d, object value)
        {
            return ((GenericUpDown<T>)d).CoerceValue((T)value);
        }

        /// <summary>
        /// This method checks the new <see cref="Value"/>, if it is valid, and constraints it to the max and min values if needed.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns>A value between min and max.</returns>
        protected virtual T CoerceValue(T value)
        {
            return value;
        }
        #endregion

        #region Text
        /// <summary>
        /// Gets or sets the <see cref="Text"/> to display.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void OnTextPropertyChanged(DependencyObject d,
                                                  DependencyPropertyChangedEventArgs e)
        {
            GenericUpDown<T> dep = d as GenericUpDown<T>;

            // Off only while SetTextBoxText writes the formatted text back into Text; without this
            // guard the write would parse the text again and set Value, which would format the
            // text again in a loop.
            if (dep.handleTextChanged)
            {
                dep.OnTextChanged(e.NewValue as string, e.OldValue as string);
            }
        }

        private static object CoerceTextProperty(DependencyObject d, object value)
        {
            return ((GenericUpDown<T>)d).CoerceText(value as string);
        }

        /// <summary>
        /// This method is invoked whenever the <see cref="Text"/> property has changed.
        /// </summary>
        /// <param name="newValue">The new <see cref="Text"/>.</param>
        /// <param name="oldValue">The old <see cref="Text"/>.</param>
        protected virtual void OnTextChanged(string newValue, string oldValue)
        {
            // Text typed or bound into Text is parsed and pushed into Value; the coercion of Value
            // still applies to the parsed result.
            SetValue(ValueProperty, ParseValue(newValue));
        }

        /// <summary>
        /// This method checks the new <see cref="Text"/>, if it is valid.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns>A value that ca be parsed to a <see cref="T"/> object.</returns>
        protected virtual string CoerceText(string value)
        {
            return value;
        }
        #endregion

        #region SetTextBoxText
        /// <summary>
        /// Changes the value in the textbox.
        /// </summary>
        /// <param name="value">The new value.</param>
        protected virtual void SetTextBoxText(T value)
        {
            // Before the template is applied there is no TextBox, so nothing is written, Text is
            // left as it was and Value is the only record.
            if (TextBox != null)
            {
                // Turns off the base reaction to TextBox edits while the formatted value is
                // written, so the control's own write is not taken as user input.
                HandleTextBoxTextChanged = false;
                TextBox.Text = FormatValue(value);

                // The caret moves to the end only when text exists; for empty text the selection
                // is left as it is.
                if (!string.IsNullOrEmpty(TextBox.Text))
                {
                    TextBox.SelectionStart = TextBox.Text.Length;
                }

                HandleTextBoxTextChanged = true;

                // Cache the new formatted value
                handleTextChanged = false;
                // Stores the formatted text in Text so that Text and the box always agree after
                // the control sets the value.
                SetValue(TextProperty, TextBox.Text);
                handleTextChanged = true;
            }
        }
        #endregion

        #region ConvertFrom/ConvertTo

        /// <summary>
        /// Formats the display of a value.
        /// </summary>
        /// <param name="value">The <see cref="Value"/>.</param>
        /// <returns>The formatted <see cref="string"/> representation.</returns>
        protected abstract string FormatValue(T value);

        /// <summary>
        /// Parses a <see cref="string"/> into a <see cref="Value"/>.
        /// </summary>
        /// <param name="value">The <see cref="string"/> representation of a <see cref="Value"/>.</param>
        /// <returns>A <see cref="Value"/>, or null if the <see cref="string"/> could not be converted.</returns>
        protected abstract T ParseValue(string value);
        #endregion

        #region Events
        /// <summary>
        /// Called when a key down event is fired
        /// </summary>
        /// <param name="e">Arguments used for the key event</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handler goes first; Up and Down only step the value when it has not already
            // marked the key as handled.
            base.OnKeyDown(e);

            if (!e.Handled)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        OnIncrement();
                        break;
                    case Key.Down:
                        OnDecrement();
                        break;
                }
            }
        }
        #endregion
        #endregion

        #region Initiation
        #region Variables
        private const string CONTROL_PART = "PART_TextBox";
        private const string INCREMENT_PART = "PART_IncrementButton";
        private const string DECREMENT_PART = "PART_DecrementButton";
        /// <summary>
        /// Cleared only around the write-back in SetTextBoxText; at all other times a change to
        /// Text goes through OnTextChanged.
        /// </summary>
        protected bool handleTextChanged = true;
        #endregion
        #endregion
    }
}
