/*
 * A numeric up-down that continues below its Minimum into a list of discrete items taken from
 * ItemsSource. When a value under Minimum is coerced, the control switches to discrete mode. In
 * that mode the text shows ItemsSource[index], and the up and down buttons move index instead of
 * Value; stepping up past the first item returns to numeric mode at Minimum. The discreteMode flag
 * and index are shared by CoerceValue, the button handlers, FormatValue and ParseValue, so both
 * must be set before text is formatted. SelectedValue mirrors the shown entry, and its coerce
 * callback works the other way, turning a string into text and Value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Globalization;
using System.Reflection;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// The template supplies these named parts; until it is applied the text box can be missing,
    /// which SetTextBoxText guards against.
    /// </summary>
    [TemplatePart(Name = "PART_DecrementButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_IncrementButton", Type = typeof(ButtonBase))]
    public class CompositeUpDown : NumericUpDown
    {
        /// <summary>
        /// True while list items are shown instead of a number; CoerceValue sets and clears it, and
        /// ParseValue and the SelectedValue coerce callback set it when given a non-numeric entry.
        /// </summary>
        private bool discreteMode;
        /// <summary>
        /// Position of the shown item in ItemsSource; 0 is the item just below Minimum, and larger
        /// indexes lie further down the list.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// Shared culture-independent format used for every parse and decimal conversion here, so
        /// whether text counts as a number does not depend on the current culture.
        /// </summary>
        private static NumberFormatInfo provider = new NumberFormatInfo();

        #region DependencyProperty

        /// <summary>
        /// List of values which should be presented in the NumericUpdown.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
                DependencyProperty.Register(nameof(ItemsSource), typeof(System.Collections.IList),
                typeof(CompositeUpDown), new UIPropertyMetadata(null, OnItemsSourcePropertyChanged));

        /// <summary>
        /// Name of the item property read by reflection to get an item's display text.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register(nameof(DisplayMemberPath), typeof(string), typeof(CompositeUpDown), new UIPropertyMetadata(String.Empty, null));

        /// <summary>
        /// String form of the shown value: the formatted number in numeric mode, or the item's
        /// SelectedValuePath value in discrete mode. Writes pass through
        /// CoerceSelectedValueProperty, which updates the text and may update Value.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(nameof(SelectedValue), typeof(string), typeof(CompositeUpDown),
            new UIPropertyMetadata(String.Empty, OnSelectedValuePropertyChanged, CoerceSelectedValueProperty));

        /// <summary>
        /// Name of the item property whose string value identifies an item, used to match
        /// SelectedValue and parsed text.
        /// </summary>
        public static readonly DependencyProperty SelectedValuePathProperty =
           DependencyProperty.Register(nameof(SelectedValuePath), typeof(string), typeof(CompositeUpDown), new UIPropertyMetadata(String.Empty, null));


        static CompositeUpDown()
        {
            // Points the default style key at this type, so the theme style for CompositeUpDown
            // supplies the template rather than the base style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CompositeUpDown), new FrameworkPropertyMetadata(typeof(CompositeUpDown)));
        }

        #endregion DependencyProperty
        #region Methods
        /// <summary>
        /// The value when user clicks up or equivalent button
        /// </summary>
        protected override void OnIncrement()
        {
            if (discreteMode)
            {
                // Up moves toward the top of the list, that is toward Minimum, so index falls.
                index--;

                // Stepping up from the first item (index 0 to -1) leaves the list and resumes
                // numeric values at Minimum.
                if (index < 0)
                {
                    index = 0;
                    // Cleared before the text is set, so Minimum is formatted as a number rather
                    // than as a list item.
                    discreteMode = false;

                    SetTextBoxText(Minimum);
                    Value = Minimum;
                }
                else
                {
                    // The 0 is not what is shown: in discrete mode FormatValue ignores its value
                    // argument and reads ItemsSource[index].
                    SetTextBoxText(0);
                }
            }
            else
            {
                base.OnIncrement();
            }
        }

        /// <summary>
        /// The value when user clicks down or equivalent button
        /// </summary>
        protected override void OnDecrement()
        {
            if (discreteMode)
            {
                index++;

                // Clamps at the last item. With 3 items, index 2 becomes 3 and is set back to 2,
                // so pressing down at the bottom keeps the last item.
                index = index >= ItemsSource.Count - 1 ? ItemsSource.Count - 1 : index;

                SetTextBoxText(0);
            }
            else
            {
                base.OnDecrement();
            }
        }

        /// <summary>
        /// Limits the value to the range between Minimum and Maximum. A value below Minimum switches to
        /// the list of discrete values when an ItemsSource is set.
        /// </summary>
        /// <param name="value">double - The value</param>
        /// <returns>double - A double with the new value</returns>
        protected override double CoerceValue(double value)
        {
            // Only the upper bound is applied here; the comparison with Minimum decides the mode.
            double returnValue = Math.Min(Maximum, value);

            // Example: with Minimum 0 and a non-empty list, a value of -1 enters the list and
            // returns 0. Without items, the same value is clamped to 0 below.
            if (returnValue < Minimum && ItemsSource != null && ItemsSource.Count > 0)
            {
                // index resets only when entering the mode, so a value coerced while already in
                // discrete mode keeps its current item.
                if (!discreteMode)
                {
                    discreteMode = true;
                    index = 0;
                }
                SetTextBoxText(0);

                // Value stays pinned at Minimum while list items are shown, so the list adds no
                // numeric values.
                return Minimum;
            }
            else
            {
                discreteMode = false;
            }

            // When Maximum equals Minimum the range is a single point, and Maximum is returned.
            if (returnValue >= Maximum || Maximum == Minimum)
            {
                return Maximum;
            }
            if (returnValue <= Minimum || Minimum == Maximum)
            {
                return Minimum;
            }

            return Math.Max(Minimum, returnValue);
        }

        /// <summary>
        /// Set component current value
        /// </summary>
        /// <param name="newValue">double - The new value</param>
        /// <param name="oldValue">double - The old value</param>
        protected override void OnValueChanged(double newValue, double oldValue)
        {
            // Every accepted Value change rewrites the text.
            SetTextBoxText(newValue);
        }

        /// <summary>
        /// Format the value constraints for display.
        /// </summary>
        /// <param name="value">double - The value value</param>
        /// <returns>string - The string</returns>
        protected override string FormatValue(double value)
        {
            string returnValue = string.Empty;

            if (discreteMode)
            {
                // With no display path, the item's own ToString text is shown and also used as
                // SelectedValue.
                if (DisplayMemberPath == null)
                {
                    returnValue = ItemsSource[index].ToString();
                    this.SetValue(SelectedValueProperty, returnValue.ToString());
                }
                else
                {
                    Type selectedObjectType = ItemsSource[index].GetType();

                    PropertyInfo pInfo = selectedObjectType.GetProperty(DisplayMemberPath);

                    if (pInfo != null)
                    {
                        // The as cast yields null for a non-string property, so such a property
                        // produces null text.
                        returnValue = pInfo.GetValue(ItemsSource[index], null) as string;
                    }
                    else
                    {
                        returnValue = ItemsSource[index].ToString();
                    }
                    //Used for comparison/ sending back values and switching through flip with UID as identifiers..
                    PropertyInfo pInfo2 = selectedObjectType.GetProperty(SelectedValuePath);

                    // SelectedValue changes only when the identifying property exists and holds a
                    // non-empty string; otherwise it keeps its previous content.
                    if (pInfo2 != null)
                    {
                        string value2SetSelectedValueProperty = pInfo2.GetValue(ItemsSource[index], null) as string;
                        if (!string.IsNullOrEmpty(value2SetSelectedValueProperty))
                        {
                            this.SetValue(SelectedValueProperty, value2SetSelectedValueProperty);
                        }
                    }
                }

                // An item whose text equals DefaultValue as a plain string is marked with a
                // leading asterisk.
                if (returnValue != DefaultValue)
                {
                    return returnValue;
                }
                else
                {
                    return string.Format("*{0}", returnValue);
                }
            }
            else
            {
                returnValue = base.FormatValue(value);
                // Setting SelectedValue runs OnCoerceSelectedValueProperty, which writes the text
                // box and may write Value.
                this.SetValue(SelectedValueProperty, returnValue.ToString());
                double result;
                if (double.TryParse(DefaultValue, NumberStyles.Number, provider, out result))
                {
                    // The values are compared as decimals, so differently written numbers match:
                    // DefaultValue "5" and formatted "5.00" both give 5, and "*5.00" is returned.
                    // A non-numeric DefaultValue never marks a number.
                    if (Convert.ToDecimal(returnValue, provider) == Convert.ToDecimal(DefaultValue, provider))
                        return string.Format("*{0}", returnValue);
                }
                return returnValue;

            }
        }

        protected override double ParseValue(string value)
        {
            try
            {
                double returnValue;

                // Numeric text goes to the base parser; only other text is looked up in the list.
                if (double.TryParse(value, NumberStyles.Number, provider, out returnValue))
                {
                    return base.ParseValue(value);
                }
                else
                {
                    if (ItemsSource != null && ItemsSource.Count > 0)
                    {
                        // The loop leaves index on the matching item. The value returned is not the
                        // item's position.
                        index = 0;
                        foreach (var element in ItemsSource)
                        {
                            Type selectedObjectType = element.GetType();

                            // pInfo is null when an item lacks the SelectedValuePath property; the
                            // GetValue call below then throws NullReferenceException, which is
                            // caught to return Minimum.
                            PropertyInfo pInfo = selectedObjectType.GetProperty(SelectedValuePath);
                            string selectedValue = pInfo.GetValue(element, null) as string;

                            if (selectedValue != null && selectedValue == value)
                            {
                                discreteMode = true;
                                // NegativeInfinity is below any finite Minimum, so CoerceValue
                                // treats it as a list value. Because discreteMode is already true,
                                // CoerceValue keeps the index found here instead of resetting it
                                // to 0.
                                return double.NegativeInfinity;
                            }
                            else
                            {
                                index++;
                            }
                        }
                    }
                }
            }
            catch (NullReferenceException)
            {
                return Minimum;
            }

            // Non-numeric text with no matching item, or with no items at all, falls back to
            // Minimum.
            return Minimum;
        }

        protected virtual void SetTextBoxText(string value)
        {
            // Text writes are dropped while no template text box is available.
            if (TextBox != null)
            {
                TextBox.Text = value;
            }
        }
        #endregion Methods
        #region Properties
        public IList ItemsSource
        {
            get
            {
                return (IList)GetValue(ItemsSourceProperty);

            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        public string SelectedValue
        {
            get
            {
                return (string)GetValue(SelectedValueProperty);
            }
            set
            {
                SetValue(SelectedValueProperty, value);
            }
        }

        private static void OnSelectedValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        private static object CoerceSelectedValueProperty(DependencyObject d, object value)
        {
            // d is the instance being coerced, so this and d refer to the same control in
            // OnCoerceSelectedValueProperty.
            return ((CompositeUpDown)d).OnCoerceSelectedValueProperty(d, value);
        }

        private object OnCoerceSelectedValueProperty(DependencyObject d, object value)
        {
            string newValue = value as string;
            CompositeUpDown upDownControl = (CompositeUpDown)d;

            double newValueAsDouble = Double.NaN;

            // Non-empty text that is not a number is taken to name a list entry.
            if (!String.IsNullOrEmpty(newValue) && !double.TryParse(newValue, NumberStyles.Number, provider, out newValueAsDouble))
            {
                ((CompositeUpDown)d).discreteMode = true;

                string selectedValue = SelectionValue(value) as string;

                // OldText receives the display text, including any asterisk added by
                // SelectionValue.
                this.OldText = selectedValue;

                ((CompositeUpDown)d).SetTextBoxText(selectedValue);
                // The identifier is returned unchanged, so SelectedValue keeps it rather than the
                // display text.
                return value;
            }

            if (!String.IsNullOrEmpty(newValue))
            {
                // This is a plain string comparison, unlike the decimal comparison in FormatValue,
                // so "5.0" against DefaultValue "5" is not starred.
                if (newValue != upDownControl.DefaultValue)
                {
                    ((CompositeUpDown)d).SetTextBoxText(newValue);
                }
                else
                {
                    ((CompositeUpDown)d).SetTextBoxText(string.Format("*{0}", newValue));
                }


                // Example: coercing "7" while Value is 3 sets Value to 7, which goes through
                // CoerceValue and OnValueChanged; the check skips the write when they already
                // match.
                if (this.Value != newValueAsDouble)
                {
                    this.Value = newValueAsDouble;
                }

            }
            // Null or empty input is accepted without touching the text or Value.
            return value;
        }

        private object SelectionValue(object value)
        {
            string valueString = value as string;

            // With a null display path, the item at the current index is used whatever value was
            // passed, and SelectedValue is set again from inside its own coercion.
            if ((DisplayMemberPath == null))
            {
                valueString = ItemsSource[index].ToString();
                this.SetValue(SelectedValueProperty, valueString.ToString());
            }
            else if (ItemsSource != null)
            {
                // Finds the first item whose SelectedValuePath string equals value and uses its
                // DisplayMemberPath property as the text, or empty text if that property is
                // missing. Items without the identifying property are skipped, and index is not
                // moved.
                foreach (var element in ItemsSource)
                {
                    Type selectedObjectType = element.GetType();

                    PropertyInfo pInfo = selectedObjectType.GetProperty(SelectedValuePath);
                    if (pInfo != null)
                    {
                        string selectedValue = pInfo.GetValue(element, null) as string;
                        if (selectedValue == value.ToString())
                        {
                            pInfo = selectedObjectType.GetProperty(DisplayMemberPath);
                            if (pInfo != null)
                            {
                                valueString = pInfo.GetValue(element, null) as string;
                            }
                            else
                            {
                                valueString = string.Empty;
                            }
                            break;
                        }
                    }
                }
            }
            // If no item matched, valueString is still the input, so the identifier itself is
            // shown.
            if (valueString != DefaultValue)
            {
                return valueString;
            }
            else
            {
                return string.Format("*{0}", valueString);
            }

        }

        public string SelectedValuePath
        {
            get { return (string)GetValue(SelectedValuePathProperty); }
            set { SetValue(SelectedValuePathProperty, value); }
        }
        #endregion Properties
    }
}
