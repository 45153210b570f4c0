/*
 * Wraps an inner slider and three labels in a control driven by its Decimals, MinValue, MaxValue
 * and Value dependency properties. Each property-changed callback copies the new value into the
 * inner slider where relevant, rebuilds the fixed-point format string and calls UpdateTexts to
 * relabel the minimum, maximum and current value. Value is coerced to Decimals places before it is
 * stored. When ValueChanged is called it raises SliderValueChanged, and the control's own
 * subscription to that event writes the rounded new value back into Value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace Ixrano.Sdp.UserFramework.UI
{
    public partial class SliderControl : UserControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty DecimalsValueProperty = DependencyProperty.Register(
            "Decimals",
            typeof(int),
            typeof(SliderControl),
            new UIPropertyMetadata(0, DecimalsPropertyChangedCallback)
        );

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue",
            typeof(double),
            typeof(SliderControl),
            new UIPropertyMetadata(10.0, MaxValuePropertyChangedCallback)
        );

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue",
            typeof(double),
            typeof(SliderControl),
            new UIPropertyMetadata(0.0, MinValuePropertyChangedCallback)
        );

        /// <summary>
        /// Coercion runs before the changed callback, so ValuePropertyChangedCallback receives the
        /// rounded number.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(double),
            typeof(SliderControl),
            new UIPropertyMetadata(0.0, ValuePropertyChangedCallback, ValueCoerceValueCallback)
        );

        #endregion

        #region Event Handler

        public delegate void SliderValueChangedHandler(object sender, RoutedPropertyChangedEventArgs<double> e);

        #endregion

        /// <summary>
        /// Matches the default Decimals of 0. Decimals 2 gives "F2", which shows 3.14159 as "3.14".
        /// </summary>
        private string formatString = "F0";
        /// <summary>
        /// The decimal separator is fixed to "." so labels read the same whatever the current
        /// culture.
        /// </summary>
        private NumberFormatInfo numberFormat = new NumberFormatInfo();
        private double value;

        public event SliderValueChangedHandler SliderValueChanged;

        public SliderControl()
        {
            this.InitializeComponent();
            this.numberFormat.NumberDecimalSeparator = ".";

            // Added in the constructor, so this handler runs before any handler attached later,
            // because multicast delegates are called in subscription order.
            this.SliderValueChanged += new SliderValueChangedHandler(SliderControl_SliderValueChanged);
        }

        private void SliderControl_SliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            var control = sender as SliderControl;
            if (control != null)
            {
                // Math.Round uses banker's rounding here: with Decimals 1, 2.25 becomes 2.2 and
                // 2.75 becomes 2.8.
                this.Value = Math.Round(e.NewValue, control.Decimals);
            }
        }

        #region Properties

        public int Decimals
        {
            get { return (int)GetValue(DecimalsValueProperty); }
            set { SetValue(DecimalsValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        #endregion

        #region Private Methods

        private static void DecimalsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as SliderControl;

            // Value itself is not re-rounded here; UpdateTexts rounds it for display with the new
            // Decimals.
            control.formatString = string.Format("F{0:D}", control.Decimals);

            control.UpdateTexts();
        }

        private static void MinValuePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as SliderControl;

            // Only the inner slider's range changes; Value on this control is not clamped to it.
            control._slider.Minimum = (double)e.NewValue;

            control.formatString = string.Format("F{0:D}", control.Decimals);

            control.UpdateTexts();
        }

        private static void MaxValuePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as SliderControl;

            control._slider.Maximum = (double)e.NewValue;

            control.formatString = string.Format("F{0:D}", control.Decimals);

            control.UpdateTexts();
        }

        private static void ValuePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as SliderControl;

            control.value = (double)e.NewValue;

            // Copies the value into the inner slider so its thumb follows a Value set on this
            // control.
            control._slider.Value = control.value;

            control.UpdateTexts();
        }

        private static object ValueCoerceValueCallback(DependencyObject d, object value)
        {
            try
            {
                // A boxed double unboxes into double?; any other type leaves doubleValue null, and
                // coercion returns null.
                var doubleValue = value as double?;
                if (doubleValue != null)
                {
                    var control = d as SliderControl;

                    var decimalValue = Math.Round((double)value, control.Decimals);

                    control.value = decimalValue;

                    return control.value;
                }
            }
            catch (Exception)
            {
            }

            // Also reached when Math.Round throws, as it does for Decimals outside 0 to 15.
            return null;
        }

        private void ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.SliderValueChanged != null)
            {
                this.SliderValueChanged(this, e);
            }
        }

        /// <summary>
        /// Each label is rounded to Decimals before formatting, so the defaults show "0", "10" and
        /// "0".
        /// </summary>
        private void UpdateTexts()
        {
            this._minValueLabel.Content = Math.Round(this.MinValue, this.Decimals).ToString(this.formatString, this.numberFormat);
            this._maxValueLabel.Content = Math.Round(this.MaxValue, this.Decimals).ToString(this.formatString, this.numberFormat);
            this._valueLabel.Content = Math.Round(this.Value, this.Decimals).ToString(this.formatString, this.numberFormat);
        }

        #endregion

        #region Event Registration

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Default property values never invoke the changed callbacks, so the labels are first
            // filled here.
            UpdateTexts();
        }

        #endregion
    }
}
