/*
 * Keeps a text field's content a decimal number from 0 to 255: text that doesn't parse is cleared,
 * values above 255 become 255 and leading zeros are dropped. The field also selects all its text
 * whenever it gains focus. When the field is focused and full to MaxLength with the caret at the
 * end, it raises ChangeFocus with Direction.Forward so a listener can move on to the next field.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.VCIConfigurator.Application.Controls
{
    /// <summary>
    /// Contains code that allows the IPAddressField to behave like a normal IP address field
    /// Known limitations - does not support copy-paste with ctrl+v
    /// </summary>
    public partial class IPAddressField
    {
        #region Parts/Constants

        public delegate void ChangeFocusArgument(IPAddressField sender, Direction direction);

        public event ChangeFocusArgument ChangeFocus;

        const int RangeLower = 0;
        const int RangeUpper = 255;

        #endregion

        #region Constructors


        public IPAddressField()
        {
            InitializeComponent();
            GotFocus += FieldGotFocus;
            // Focus by keyboard or by mouse selects the whole text, so the next keystroke replaces
            // the old value instead of adding to it.
            GotMouseCapture += FieldGotFocus;
            GotKeyboardFocus += FieldGotFocus;
        }

        #endregion

        #region Event Handling

        private void FieldGotFocus(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// This method handles when the text has been modified
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (!Blank)
            {
                int input;
                // Text that doesn't parse as an int, such as a lone "-", is cleared rather than
                // kept.
                if (!int.TryParse(Text, out input))
                {
                    Text = string.Empty;
                }
                else
                {
                    if (input > RangeUpper)
                    {
                        // The caret goes to index 3, after the last digit of "255".
                        Text = RangeUpper.ToString(CultureInfo.InvariantCulture);
                        SelectionStart = 3;
                    }
                    else if (TextLength == MaxLength && input < 0)
                    {
                        // A negative value is reset to 0 only once the field is full; a shorter
                        // negative text such as "-5" goes on to the last branch.
                        Text = RangeLower.ToString(CultureInfo.InvariantCulture);
                        SelectionStart = 3;
                    }
                    else
                    {
                        // Rewriting the parsed value drops leading zeros. For example, "007" with
                        // the caret at 3 becomes "7": the length falls by 2, so the caret moves
                        // back to 1.
                        int oldLength = TextLength;
                        int oldSelection = SelectionStart;

                        Text = input.ToString(CultureInfo.InvariantCulture);

                        if (TextLength < oldLength)
                        {
                            oldSelection -= oldLength - TextLength;
                            SelectionStart = Math.Max(0, oldSelection);
                        }
                    }
                }
            }

            // The forward focus event also fires after the clamps above if they leave the field
            // full with the caret at its end.
            if (TextLength == MaxLength && IsFocused && SelectionStart == TextLength)
                FireChangeFocusEvent(Direction.Forward);
        }

        #endregion

        #region Properties

        public bool Blank
        {
            get { return TextLength == 0; }
        }

        public int TextLength
        {
            get { return Text.Length; }
        }

        #endregion

        #region Cont/Event/Delegate Wrappers

        private void FireChangeFocusEvent(Direction direction)
        {
            if (ChangeFocus != null)
                ChangeFocus(this, direction);
        }

        #endregion
    }
}
