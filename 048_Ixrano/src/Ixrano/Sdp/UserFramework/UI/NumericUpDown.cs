namespace Ixrano.Sdp.UserFramework.UI
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>UpDown control, including our NumericUpDown control. Based on the .NET toolKit' gertic control.
    /// </summary>
    [TemplatePart(Name = "PART_DecrementButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_IncrementButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    public class NumericUpDown : GenericUpDown<double>
    {
        /// <summary>
        /// Every property is registered in this static constructor rather than in field
        /// initialisers, so the order is explicit: all properties exist before the style key
        /// override.
        /// </summary>
        static NumericUpDown()
        {
            MaxLengthProperty =
            DependencyProperty.Register(
            "MaxLength",
            typeof(int),
            typeof(NumericUpDown),
            new UIPropertyMetadata(0, OnMaxLengthPropertyChanged));

            MinimumProperty =
                DependencyProperty.Register("Minimum",
                    typeof(double),
                    typeof(NumericUpDown),
                    new UIPropertyMetadata(
                        0.0,
                        OnMinimumPropertyChanged,
                        CoerceMinimumProperty));

            MaximumProperty =
            DependencyProperty.Register("Maximum",
            typeof(double),
            typeof(NumericUpDown),
            new UIPropertyMetadata(
            100.0,
            OnMaximumPropertyChanged,
            CoerceMaximumProperty));

            IncrementProperty =
            DependencyProperty.Register("Increment",
            typeof(double),
            typeof(NumericUpDown),
            new UIPropertyMetadata(
            1.0,
            OnIncrementPropertyChanged,
            CoerceIncrementProperty));

            DecimalPlacesProperty =
                DependencyProperty.Register("DecimalPlaces",
                    typeof(int),
                    typeof(NumericUpDown),
                    new UIPropertyMetadata(
                    0,
                    OnDecimalPlacesPropertyChanged,
                    CoerceDecimalPlacesProperty));

            HexadecimalProperty =
                DependencyProperty.Register("Hexadecimal",
                    typeof(bool),
                    typeof(NumericUpDown),
                    new UIPropertyMetadata(
                    false,
                    OnHexadecimalPropertyChanged));

            IsEditingProperty =
                DependencyProperty.Register("IsEditing",
                    typeof(bool),
                    typeof(NumericUpDown),
                    new UIPropertyMetadata(OnIsEditingPropertyChanged));

            DefaultValueProperty =
            DependencyProperty.Register("DefaultValue",
            typeof(string),
            typeof(NumericUpDown),
            new UIPropertyMetadata(null, OnDefaultValuePropertyChanged));

            // Points the control at its own default style, which must supply PART_TextBox and the
            // two button parts named in the attributes.
            DefaultStyleKeyProperty.OverrideMetadata(
            typeof(NumericUpDown),
            new FrameworkPropertyMetadata(typeof(NumericUpDown)));
        }

        #region Initiation

        #region Variables
        private readonly NumberFormatInfo numberFormatInfo;
        private readonly NumberFormatInfo numberFormatInfoComma;
        private string formatString = "F0";
        /// <summary>
        /// Tested against each piece of typed input; IsMatch only needs one allowed character, and
        /// the '.' allowed in hex mode is never read by the hex parser.
        /// </summary>
        private readonly Regex hex = new Regex("[0-9a-fA-F.]");
        private readonly Regex dec = new Regex("[0-9.-]");
        #endregion

        #region Constructors
        /// <summary>Initializes a new instance of the NumericUpDown class.
        /// </summary>
        public NumericUpDown()
            : base()
        {
            // Both formats are built with a fixed separator so that text does not depend on the
            // user's culture; "1.5" means one and a half on every machine.
            this.numberFormatInfo = new NumberFormatInfo();
            this.numberFormatInfo.NumberDecimalSeparator = ".";
            this.numberFormatInfoComma = new NumberFormatInfo();
            this.numberFormatInfoComma.NumberDecimalSeparator = ",";

            // Starts empty so the first formatted text that differs is reported through
            // TextChanged.
            this.OldText = string.Empty;
        }
        #endregion

        #region Properties
        /// <summary>Gets or sets the old value shown in the text box.
        /// </summary>
        protected string OldText { get; set; }
        #endregion

        #region Dependency Properties

        #region MaxLength
        /// <summary>Identifies our <see cref="MaxLength"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty;
        #endregion

        #region Minimum
        /// <summary>Identifies our <see cref="Minimum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty;
        #endregion

        #region Maximum
        /// <summary>Identifies our <see cref="Maximum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty;
        #endregion

        #region Increment
        /// <summary>Identifies our <see cref="Increment"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty;
        #endregion

        #region DecimalPlaces
        /// <summary>Identifies our <see cref="DecimalPlaces"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DecimalPlacesProperty;
        #endregion

        #region Hex
        /// <summary>Identifies our <see cref="Hexadecimal"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HexadecimalProperty;
        #endregion

        #region IsEditing
        /// <summary>Identifies our <see cref="IsEditingProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty IsEditingProperty;
        #endregion

        #region DefaultValue
        private string _tmp;
        /// <summary>Identifies our <see cref="DefaultValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultValueProperty;
        #endregion
        #endregion
        #endregion

        #region Methods
        #region Internal
        #region ParseText/ConvertToText
        /// <summary>Parses a double object into a <see cref="string"/>.
        /// </summary>
        /// <param name="value">The value to be parsed.</param>
        /// <returns>The resulting <see cref="string"/> object.</returns>
        protected override string FormatValue(double value)
        {
            string returnValue;

            if (this.Hexadecimal)
            {
                // Reads the Value property rather than the value argument, and truncates to uint,
                // so 255.7 is shown as "FF".
                returnValue = ((uint)Value).ToString("X", this.numberFormatInfo);
            }
            else
            {
                if (DefaultValue != null)
                {
                    // DefaultValue must be a number in invariant form with '.' as the separator;
                    // any other text makes Double.Parse throw while formatting.
                    double dVal = Double.Parse(DefaultValue, this.numberFormatInfo);
                    if (value == dVal)
                    {
                        // A leading '*' marks the default; with DefaultValue "5" and F0, a value
                        // of 5 is shown as "*5". Round removes the mark before it parses the text.
                        returnValue = String.Format("*{0}", value.ToString(this.formatString, this.numberFormatInfo));
                    }
                    else
                    {
                        string s = value.ToString(this.formatString, this.numberFormatInfo);
                        returnValue = s;
                    }
                }
                else
                {
                    returnValue = value.ToString(this.formatString, this.numberFormatInfo);
                }
            }
            return returnValue;
        }

        /// <summary>Parses a string into a double object.
        /// </summary>
        /// <param name="value">The <see cref="string"/> to be parsed.</param>
        /// <returns>The resulting double object.</returns>
        protected override double ParseValue(string value)
        {
            try
            {
                if (null != value)
                {
                    if (this.Hexadecimal)
                    {
                        // Hex text is read as a signed 32-bit number, so "FFFFFFFF" becomes -1,
                        // and text that does not fit throws and is caught below.
                        return Convert.ToDouble(Convert.ToInt32(value, 16));
                    }
                    else
                    {
                        // NumberStyles.Float allows a sign, a '.' separator and an exponent but no
                        // group separators; a leading '*' fails and the catch keeps the current
                        // Value.
                        double temp = double.Parse(value, NumberStyles.Float, this.numberFormatInfo);
                        return temp;
                    }
                }
                else
                {
                    // When there is no text, or the parse fails, the current Value is returned, so
                    // bad input never changes the value.
                    return this.Value;
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("NumericUpDown.ParseText: " + e.Message);
                return this.Value;
            }
        }
        #endregion
        #endregion

        #region Protected
        #region UpdateTextBoxText
        /// <summary>Sets the text in the text box.
        /// </summary>
        /// <param name="value">The text to be shown.</param>
        protected override void SetTextBoxText(double value)
        {
            // Takes the box text before the base overwrites it, so a change can still be reported
            // when OldText already equals the new Text.
            string t = (null != this.TextBox) ? this.TextBox.Text : string.Empty;
            base.SetTextBoxText(value);
            if (null != this.TextChanged)
            {
                // OldText is only brought up to date while there are subscribers, so the first
                // event after someone subscribes compares against the text from the last event
                // that was raised.
                if (this.OldText != this.Text)
                {
                    this.TextChanged(this, new RoutedPropertyChangedEventArgs<string>(this.OldText, this.Text));
                }
                else
                {
                    if (t != Text)
                    {
                        this.TextChanged(this, new RoutedPropertyChangedEventArgs<string>(t, Text));
                    }
                }

                this.OldText = this.Text;
            }
        }
        #endregion

        #region RegionIncrement/Decrement
        /// <summary>Increments the value of the control.
        /// </summary>
        protected override void OnIncrement()
        {
            // The new value goes through CoerceValue, so stepping past Maximum stops at Maximum
            // instead of raising an error.
            this.Value += this.Increment;
        }

        /// <summary>Decrements the value of the control.
        /// </summary>
        protected override void OnDecrement()
        {
            this.Value -= this.Increment;
        }
        #endregion

        #region RegionOnTextChanged
        /// <summary>This method forces the register value to be between Min and Max values.
        /// </summary>
        /// <param name="value">The outer boundary value to check and check the Min value against.</param>
        /// <returns>Returns the checked and if needed changed value.</returns>
        protected override double CoerceValue(double value)
        {
            // Minimum wins over Maximum only if the two cross; the coercion of Minimum and Maximum
            // keeps Minimum <= Maximum.
            return Math.Min(Math.Max(this.Minimum, value), this.Maximum);
        }

        /// <summary>This method is triggered on the ValueProperty changed event. It changes the displayed value if the new value is inside the Min and Max values.
        /// </summary>
        /// <param name="newValue">The new value as double.</param>
        /// <param name="oldValue">The old value as double.</param>
        protected override void OnValueChanged(double newValue, double oldValue)
        {
            // Coercion has already clamped the value to the range, so this check only fails if the
            // limits have changed since then.
            if (newValue <= this.Maximum && newValue >= this.Minimum)
            {
                SetTextBoxText(newValue);
            }
        }
        #endregion

        #region RegionKeyEvents
        /// <summary>Checks the PreviewTextInput
        /// </summary>
        /// <param name="e"><see cref="TextCompositionEventArgs"/></param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            string v = e.Text;

            if (this.Hexadecimal)
            {
                // Typed text that does not match is marked handled, which stops it reaching the
                // TextBox.
                e.Handled = !this.hex.IsMatch(v);
            }
            else
            {
                e.Handled = !this.dec.IsMatch(v);
            }
        }

        /// <summary>Checks the KeyUp.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"><see cref="KeyEventArgs"/></param>
        protected override void OnTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Return))
            {
                e.Handled = true;
                // Enter commits the typed text in the same way as losing focus.
                this.Round();
            }
            else
            {
                if (e.Key == Key.Tab)
                {
                    e.Handled = true;
                }
            }
        }
        #endregion

        #region LostFocus
        private void Round()
        {            
            double retVal = 0.0;
            double conVal = Double.NaN;
            String txt = String.Empty;
            
            // Only the first character is dropped, which matches the single leading '*' that
            // FormatValue adds for the default.
            if (this.TextBox.Text.Contains("*"))
            {
                txt = this.TextBox.Text.Substring(1);
            }
            else
            {
                txt = this.TextBox.Text;
            }

            // In hex mode text such as "1F" fails this decimal check but still goes on to
            // ParseValue; in decimal mode bad text restores the box to the current Value.
            if (!Double.TryParse(txt, NumberStyles.Number, this.numberFormatInfo, out conVal) && !this.Hexadecimal)
            {
                this.SetTextBoxText(this.Value);
                return;
            }
            else
            {
                double temp = this.ParseValue(txt);

                // Steps above 1 are rounded on whole numbers; smaller steps are first scaled by
                // 10^DecimalPlaces, so with 2 places and a step of 0.05 the value 1.23 becomes 123
                // rounded to a step of 5.
                if (this.Increment > 1)
                {
                    retVal = this.CalculateRounding(temp, this.Increment);
                }
                else
                {
                    double power = Math.Pow(10, this.DecimalPlaces);
                    double bigOldValue = temp * power;
                    double bigIncrement = this.Increment * power;
                    retVal = CalculateRounding(bigOldValue, bigIncrement);
                    retVal /= power;
                }

                // The three branches clamp the rounded value by hand; a value equal to a limit is
                // caught by the first branch.
                if (retVal >= this.Minimum && retVal <= this.Maximum)
                {
                    this.Value = retVal;
                    this.SetTextBoxText(this.Value);
                }
                else if (retVal <= this.Minimum)
                {
                    this.Value = this.Minimum;
                    this.SetTextBoxText(this.Value);
                }
                else if (retVal >= this.Maximum)
                {
                    this.Value = this.Maximum;
                    this.SetTextBoxText(this.Value);
                }

                // Editing is only marked as finished when the text parsed; the early return leaves
                // IsEditing unchanged.
                this.IsEditing = false;
            }
        }

        /// <summary>
        /// Works in int, so the step is truncated and the value must fit in Int32 (its fraction
        /// counts in the half-step check); a step
        /// below 1 is treated as 1 so DivRem never divides by zero.
        /// </summary>
        private double CalculateRounding(double value, double increment)
        {
            int remainder;
            int inc = (int)increment;

            if (inc == 0)
            {
                inc = 1;
            }

            // Example with a step of 5 and 123: quotient 24 and remainder 3, then 24*5+6 = 126,
            // and 126 divided by 5 gives 25, so 125 is returned.
            int intValue = Math.DivRem((int)value, inc, out remainder);
            int inted = (int)(intValue * inc + (remainder + (value - (int)value)) * 2);
            int intRetVal = Math.DivRem(inted, inc, out remainder);
            value = intRetVal * inc;
            return value;
        }

        /// <summary>Event handler on the textbox lost focus event.
        /// </summary>
        /// <param name="sender">This UserControl.</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        protected override void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // The text is rounded and committed before the base handles the loss of focus.
            this.Round();
            base.OnTextBoxLostFocus(sender, e);
        }

        /// <summary>Event handler on the textbox got focus event.
        /// </summary>
        /// <param name="sender">This UserControl.</param>
        /// <param name="e"><see cref="RoutedEventArgs"/></param>
        protected override void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            // Selects the whole text on focus so that typing replaces the value instead of adding
            // to it.
            this.TextBox.SelectAll();
            base.OnTextBoxGotFocus(sender, e);
        }
        #endregion
        #endregion
        #endregion

        #region Dependency Properties

        #region MaxLength
        /// <summary>
        /// Gets or sets the <see cref="MaxLength"/> to display.
        /// </summary>
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        private static void OnMaxLengthPropertyChanged(DependencyObject d,
                                                           DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).OnMaxLengthChanged(
                (int)e.OldValue,
                (int)e.NewValue);
        }

        private void OnMaxLengthChanged(int oldValue, int newValue)
        {
            MaxLengthForTextBox = newValue;
        }
        #endregion

        #region Minimum
        /// <summary>
        /// Gets or sets the <see cref="Minimum"/> to display.
        /// </summary>
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        private static void OnMinimumPropertyChanged(DependencyObject d,
                                         DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).OnMinimumChanged(
                (double)e.NewValue,
                (double)e.OldValue);
        }

        private static object CoerceMinimumProperty(DependencyObject d, object value)
        {
            NumericUpDown ud = (NumericUpDown)d;
            return ud.CoerceMinimum((double)value);
        }

        /// <summary>This method is invoked whenever the <see cref="Minimum"/> property has changed.
        /// </summary>
        /// <param name="newValue">The new <see cref="Minimum"/>.</param>
        /// <param name="oldValue">The old <see cref="Minimum"/>.</param>
        protected virtual void OnMinimumChanged(double newValue, double oldValue)
        {
            // Raising Minimum can make the old Maximum invalid, so Maximum is coerced again before
            // Value is clamped against both limits.
            CoerceValue(MaximumProperty);
            CoerceValue(ValueProperty);
        }

        /// <summary>Returns the minimum change of the value.
        /// </summary>
        /// <param name="value">The maximum <see cref="Minimum"/> value.</param>
        /// <returns>The new <see cref="Minimum"/> value.</returns>
        protected virtual double CoerceMinimum(double value)
        {
            // Keeps Minimum at or below the current Maximum; setting Minimum above Maximum gives
            // Minimum equal to Maximum.
            return Math.Min(this.Maximum, value);
        }

        private bool IsMinMaxEqual
        {
            get
            {
                double min = (double)GetValue(MinimumProperty);
                double max = (double)GetValue(MaximumProperty);
                return min == max;
            }
        }
        #endregion

        #region Maximum
        /// <summary>
        /// Gets or sets the <see cref="Maximum"/> to display.
        /// </summary>
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        private static void OnMaximumPropertyChanged(DependencyObject d,
                                         DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).OnMaximumChanged(
                (double)e.NewValue,
                (double)e.OldValue);
        }

        private static object CoerceMaximumProperty(DependencyObject d, object value)
        {
            NumericUpDown ud = (NumericUpDown)d;
            return ud.CoerceMaximum((double)value);
        }

        /// <summary>This method is invoked whenever the <see cref="Maximum"/> property has changed.
        /// </summary>
        /// <param name="newValue">The new <see cref="Maximum"/>.</param>
        /// <param name="oldValue">The old <see cref="Maximum"/>.</param>
        protected virtual void OnMaximumChanged(double newValue, double oldValue)
        {
            // The mirror of OnMinimumChanged: Minimum is coerced again first, then Value is
            // clamped to the new range.
            CoerceValue(MinimumProperty);
            CoerceValue(ValueProperty);
        }

        /// <summary>Returns the maximum change of the value.
        /// </summary>
        /// <param name="value">The minimum <see cref="Maximum"/> value.</param>
        /// <returns>The new <see cref="Maximum"/> value.</returns>
        protected virtual double CoerceMaximum(double value)
        {
            return Math.Max(this.Minimum, value);
        }
        #endregion

        #region Increment
        /// <summary>
        /// Gets or sets the <see cref="Increment"/> to display.
        /// </summary>
        public double Increment
        {
            get { return (double)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        private static void OnIncrementPropertyChanged(DependencyObject d,
                                           DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).OnIncrementChanged(
                (double)e.NewValue,
                (double)e.OldValue);
        }

        private static object CoerceIncrementProperty(DependencyObject d, object value)
        {
            NumericUpDown ud = (NumericUpDown)d;
            return ud.CoerceIncrement((double)value);
        }

        /// <summary>This method is invoked whenever the <see cref="Increment"/> property has changed.
        /// </summary>
        /// <param name="newValue">The new <see cref="Increment"/>.</param>
        /// <param name="oldValue">The old <see cref="Increment"/>.</param>
        protected virtual void OnIncrementChanged(double newValue, double oldValue)
        {
        }

        /// <summary>Returns the increment.
        /// </summary>
        /// <param name="value">The minimum <see cref="Increment"/> value.</param>
        /// <returns>The new <see cref="Increment"/> value.</returns>
        protected virtual double CoerceIncrement(double value)
        {
            return value;
        }
        #endregion

        #region DecimalPlaces
        /// <summary>
        /// Gets or sets the <see cref="DecimalPlaces"/> to display.
        /// </summary>
        public int DecimalPlaces
        {
            get { return (int)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        private static void OnDecimalPlacesPropertyChanged(DependencyObject d,
                                                           DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).OnDecimalPlacesChanged(
                (int)e.NewValue,
                (int)e.OldValue);
        }

        private static object CoerceDecimalPlacesProperty(DependencyObject d, object value)
        {
            NumericUpDown ud = (NumericUpDown)d;
            return ud.CoerceDecimalPlaces((int)value);
        }

        /// <summary>This method is invoked whenever the <see cref="DecimalPlaces"/> property has changed.
        /// </summary>
        /// <param name="newValue">The new <see cref="DecimalPlaces"/>.</param>
        /// <param name="oldValue">The old <see cref="DecimalPlaces"/>.</param>
        protected virtual void OnDecimalPlacesChanged(int newValue, int oldValue)
        {
            // Builds the numeric format, so 2 places gives "F2" and a value of 3 is shown as
            // "3.00"; the text already shown stays as it is until the value is formatted again.
            this.formatString = string.Format("F{0:D}", newValue);
        }

        /// <summary>Returns the decimal places change of the value.
        /// </summary>
        /// <param name="value">The minimum <see cref="DecimalPlaces"/> value.</param>
        /// <returns>The new <see cref="DecimalPlaces"/> value.</returns>
        protected virtual int CoerceDecimalPlaces(int value)
        {
            return value;
        }
        #endregion

        #region Hexadecimal
        /// <summary>Gets or sets the <see cref="Hexadecimal"/> to display.
        /// </summary>
        public bool Hexadecimal
        {
            get { return (bool)GetValue(HexadecimalProperty); }
            set { SetValue(HexadecimalProperty, value); }
        }

        private static void OnHexadecimalPropertyChanged(DependencyObject d,
                                                         DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).OnHexadecimalChanged(
                (bool)e.NewValue,
                (bool)e.OldValue);
        }

        /// <summary>This method is invoked whenever the <see cref="Hexadecimal"/> property has changed.
        /// </summary>
        /// <param name="newValue">The new <see cref="Hexadecimal"/>.</param>
        /// <param name="oldValue">The old <see cref="Hexadecimal"/>.</param>
        protected virtual void OnHexadecimalChanged(bool newValue, bool oldValue)
        {
            if (newValue)
            {
                // Hex shows whole numbers only, so the step is forced to 1.
                this.Increment = 1.0;
            }
            else
            {
                // Leaving hex mode rebuilds the format from the current DecimalPlaces.
                this.OnDecimalPlacesChanged(this.DecimalPlaces, this.DecimalPlaces);
            }
        }
        #endregion

        #region IsEditing
        /// <summary>Gets or sets the <see cref="IsEditingProperty"/> to display.
        /// </summary>
        public bool IsEditing
        {
            get { return (bool)GetValue(IsEditingProperty); }
            set { SetValue(IsEditingProperty, value); }
        }

        private static void OnIsEditingPropertyChanged(DependencyObject d,
                                                       DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).OnIsEditingChanged(
                (bool)e.NewValue,
                (bool)e.OldValue);
        }

        /// <summary>This method is invoked whenever the <see cref="IsEditingProperty"/> property has changed.
        /// </summary>
        /// <param name="newValue">The new <see cref="IsEditingProperty"/>.</param>
        /// <param name="oldValue">The old <see cref="IsEditingProperty"/>.</param>
        private void OnIsEditingChanged(bool newValue, bool oldValue)
        {
        }
        #endregion

        #region DefaultValue
        /// <summary>Gets or sets the <see cref="DefaultValue"/> to display.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return (string)GetValue(DefaultValueProperty);
            }
            set
            {
                // Copies the value to a field, but only when set through this property; bindings
                // and styles set the dependency property and bypass it.
                this._tmp = value;
                SetValue(DefaultValueProperty, value);
            }
        }

        private static void OnDefaultValuePropertyChanged(DependencyObject d,
                                              DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion

        #region TextChanged

        #region Events
        /// <summary>
        /// TextChanged event handler.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> TextChanged;
        #endregion
        #endregion
        #endregion
    }
}
