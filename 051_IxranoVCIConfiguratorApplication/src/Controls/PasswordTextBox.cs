/*
 * A TextBox that keeps the real value in the Password dependency property and shows it in Text.
 * Changing IsPassword or Password calls ShowPassword, which rewrites Text as bullets or as plain
 * text. Typing goes the other way: OnTextChanged rebuilds Password from the text changes when
 * masked, or copies Text when not. The _showing flag keeps ShowPassword's own Text writes from
 * being read back as typing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ixrano.VCIConfigurator.Application.Controls
{
    /// <summary>
    /// A TextBox whose value is Password; while IsPassword is set it shows one bullet per character.
    /// </summary>
    public class PasswordTextBox : TextBox
    {
        private const char MaskChar = '\u25CF';

        /// <summary>
        /// The default is true, so a new box starts masked.
        /// </summary>
        public static readonly DependencyProperty IsPasswordProperty =
            DependencyProperty.Register("IsPassword", typeof(bool), typeof(PasswordTextBox),
                                        new PropertyMetadata(true, (d, e) => ((PasswordTextBox)d).ShowPassword()));

        /// <summary>
        /// Binds two-way by default, and pushes to its source only when the box loses focus.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register("Password", typeof(string), typeof(PasswordTextBox),
                                        new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      (d, e) => ((PasswordTextBox)d).ShowPassword())
                                        { DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus });

        private bool _showing;

        public bool IsPassword
        {
            get { return (bool)GetValue(IsPasswordProperty); }
            set { SetValue(IsPasswordProperty, value); }
        }

        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        private void ShowPassword()
        {
            string password = Password ?? string.Empty;
            string text = IsPassword ? new string(MaskChar, password.Length) : password;
            // Returning early skips a Text write, which would raise TextChanged and move the caret
            // for no change.
            if (Text == text)
                return;
            int caret = CaretIndex;
            _showing = true;
            Text = text;
            _showing = false;
            // The caret is clamped to the new text. For example, a caret at 5 in a text now 3 long
            // moves to 3.
            CaretIndex = System.Math.Min(caret, text.Length);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_showing)
                return;
            if (!IsPassword)
            {
                Password = Text;
                return;
            }
            // The shown text is bullets only, so the typed characters are taken from each change.
            string password = Password ?? string.Empty;
            foreach (TextChange change in e.Changes)
            {
                // Example: Password is "abc" and the user types "x" at offset 1, so Offset=1,
                // RemovedLength=0, AddedLength=1, and Text is "●x●●". The password becomes "axbc",
                // and setting it redraws the text as "●●●●".
                password = password.Remove(change.Offset, System.Math.Min(change.RemovedLength, password.Length - change.Offset))
                                   .Insert(change.Offset, Text.Substring(change.Offset, change.AddedLength));
            }
            Password = password;
        }
    }
}
