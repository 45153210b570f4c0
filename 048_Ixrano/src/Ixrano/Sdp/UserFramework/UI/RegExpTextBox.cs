/*
 * A WPF TextBox that filters each typed piece of text in PreviewTextInput, cancelling the input by
 * setting Handled to true when it fails the active rule. The rule is chosen in order: a non-empty
 * RegExp pattern first, then digit-only input if Min or Max is non-zero, then a fixed fallback
 * pattern. Public methods also check the whole current Text afterwards, against RegExp or against
 * integer, decimal, hex or letter-only rules, and empty text passes most of them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace Ixrano.Sdp.UserFramework.UI
{
    public class RegExpTextBox : TextBox
    {
        /// <summary>
        /// Pattern used both per keystroke and by the parameterless ValidateForRegExp for the whole
        /// Text.
        /// </summary>
        public static readonly DependencyProperty RegExpProperty
            = DependencyProperty.Register("RegExp", typeof(string), typeof(RegExpTextBox)
            , new UIPropertyMetadata(null));

        static RegExpTextBox()
        {
        }

        public RegExpTextBox ()
        {
            // Each instance filters its own input from construction on.
            this.PreviewTextInput += new TextCompositionEventHandler(RegExpTextBox_PreviewTextInput);
        }

        /// <summary>
        /// Min and Max are only tested for being non-zero in the shown code, to switch on
        /// digit-only input; no range comparison is made against them.
        /// </summary>
        public static readonly DependencyProperty MinProperty
            = DependencyProperty.Register("Min", typeof(double), typeof(RegExpTextBox)
            , new UIPropertyMetadata(null));

        public static readonly DependencyProperty MaxProperty
           = DependencyProperty.Register("Max", typeof(double), typeof(RegExpTextBox)
           , new UIPropertyMetadata(null));

        /// <summary>
        /// Setting e.Handled to true cancels the text before it reaches the box; false lets it
        /// through.
        /// </summary>
        private void RegExpTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            double minval = Min;
            double maxval = Max;

            if (RegExp != "")
            {
                if (ValidateForRegExp(RegExp, e.Text))
                    e.Handled = false;
                else
                    e.Handled = true;
            }
            else if (minval != 0 || maxval != 0)
            {
                // Unanchored, so the typed text passes if it contains at least one digit anywhere.
                Regex NumberRegex = new Regex("[0-9]");
                if (NumberRegex.IsMatch(e.Text))
                    e.Handled = false;
                else
                    e.Handled = true;
            }
            else
            {
                // The passed string only steers the length check; the pattern actually tested is
                // the RegExp property.
                if (ValidateForRegExp("A-Z.a-z.0-9", e.Text))
                    e.Handled = false;
                else
                    e.Handled = true;
            }
        }

        public string RegExp
        {
            get { return (string)GetValue(RegExpProperty); }
            set { SetValue(RegExpProperty, value); }
        }

        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        public bool ValidateForRegExp()
        {
            // Empty pattern or empty text counts as valid, so a cleared box always passes.
            if (RegExp.Length == 0)
                return true;

            if (this.Text.Length == 0)
                return true;

            // IsMatch is unanchored: a pattern without ^ and $ passes if any substring matches.
            Regex RegularEx = new Regex(RegExp);
            return RegularEx.IsMatch(this.Text);
        }

        public bool ValidateForRegExp(string regexp, string character)
        {
            if (regexp.Length == 0)
                return true;

            // The pattern is cut before its first "{" so a single typed character is tested
            // without the repeat count, e.g. "[0-9]{3}" becomes "[0-9]".
            string testRegExp = RegExp;
            if (testRegExp.Contains("{"))
            {
                testRegExp = testRegExp.Substring(0,testRegExp.IndexOf("{"));
            }

            Regex RegularEx = new Regex(testRegExp);
            return RegularEx.IsMatch(character);
        }

        public bool ValidateForInteger()
        {
            // Validates the whole Text, not just the last keystroke.
            string strNumber = this.Text;

            if (IsInteger(strNumber))
                return true;
            else
                return false;
        }

        public bool ValidateForNumber()
        {
            string strNumber = this.Text;

            if (IsNumber(strNumber))
                return true;
            else
                return false;
        }

        public bool ValidateForHexNumeric()
        {
            string strNumber = this.Text;

            if (IsHexNumeric(strNumber))
                return true;
            else
                return false;
        }

        public bool ValidateForAlpha()
        {
            string strNumber = this.Text;

            if (IsAlpha(strNumber))
                return true;
            else
                return false;
        }

        /// Function to test for Positive Integers or Negative Integers with minus sign.
        private bool IsInteger(string strNumber)
        {
            try
            {
                // Empty text is treated as a valid integer.
                if (strNumber.Length == 0)
                    return true;

                Regex objPositivePattern = new Regex("[^0-9-]");
                Regex objNegativePattern = new Regex("^-[0-9]+$|^[0-9]+$");
                // The first pattern rejects any character other than digits and minus; the second
                // requires one optional leading minus then digits, so "-42" passes and "4-2"
                // fails.
                return !objPositivePattern.IsMatch(strNumber) && objNegativePattern.IsMatch(strNumber);                

            }
            catch
            {
                return false;
            }
        }

        /// Function to test for Positive Integers or Negative Integers or Decimal Numbers (with or without minus sign) with both "," and "." as decimal separator.
        public bool IsNumber(string strNumber)
        {
            try
            {
                if (strNumber.Length == 0)
                    return true;

                // Any character outside digits, dot, comma and minus makes the text invalid.
                Regex objPositivePattern = new Regex("[^0-9.,-]");

                Regex objTwoDotPattern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
                Regex objTwoCommaPattern = new Regex("[0-9]*[,][0-9]*[,][0-9]*");
                Regex objDashPattern = new Regex("[0-9]*[-][0-9]*[-][0-9]*");

                Regex decimalPattern = new Regex("^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$");
                Regex decimalCommaPattern = new Regex("^([-]|[0-9])[0-9]*$");
                // Anchored only at the start, so partially typed values such as "12," or "-3."
                // match.
                Regex decimalCheckPattern = new Regex("^([-][0-9]*[.]|[0-9]*[.]|[-][0-9]*[,]|[0-9]*[,])");

                bool isPositive = !objPositivePattern.IsMatch(strNumber);
                bool isTwoDot = !objTwoDotPattern.IsMatch(strNumber);
                bool isTwoComma = !objTwoCommaPattern.IsMatch(strNumber);
                // Combined with OR, this flag is false only when the text has both two dots and
                // two commas.
                bool isTwoSeparator = (isTwoDot || isTwoComma);
                bool isDash = !objDashPattern.IsMatch(strNumber);

                bool decMatch = decimalPattern.IsMatch(strNumber);
                bool decCommaMatch = decimalCommaPattern.IsMatch(strNumber);
                bool decCheckMatch = decimalCheckPattern.IsMatch(strNumber);
                // For "1.5": no foreign characters, no repeated separators or dashes, and
                // decimalPattern matches "1", ".", "5", so the result is true.
                bool decimalMatch = (decMatch || decCommaMatch || decCheckMatch);

                return (isPositive && isTwoSeparator && isDash && decimalMatch);
            }
            catch
            {
                return false;
            }
        }

        public bool IsAlpha(string strToCheck)
        {
            try
            {
                // Matches any non-letter; the empty string has none and therefore passes.
                Regex objAlphaPattern = new Regex("[^a-zA-Z]");
                return !objAlphaPattern.IsMatch(strToCheck);
            }
            catch
            {
                return false;
            }
        }

        public bool IsHexNumeric(string strToCheck)
        {
            try
            {
                // Matches any character outside 0-9 and a-f in either case; empty text passes.
                Regex objHexPattern = new Regex("[^a-fA-F0-9]");
                return !objHexPattern.IsMatch(strToCheck);
            }
            catch
            {
                return false;
            }
        }
    }
}
