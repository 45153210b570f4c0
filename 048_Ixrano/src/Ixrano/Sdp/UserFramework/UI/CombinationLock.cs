/*
 * A user control wrapping one TextBox whose text lives in the Text dependency property, which
 * binds two-way by default. Every edit in the box, and every set of Text from code or a binding,
 * ends in a bubbling TextChanged routed event carrying the old and new strings.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Text input for a code of several characters; raises TextChanged with the old and new text.
    /// </summary>
    public class CombinationLock : UserControl
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(CombinationLock), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        public static readonly RoutedEvent TextChangedEvent =
            EventManager.RegisterRoutedEvent("TextChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(CombinationLock));

        public CombinationLock()
        {
            TextBox textBox = new TextBox { MinWidth = 100 };
            // UpdateSourceTrigger.PropertyChanged pushes each keystroke into Text at once instead
            // of on focus loss, so TextChanged fires per character.
            textBox.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("Text") { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay, UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
            Content = textBox;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<string> TextChanged
        {
            add { AddHandler(TextChangedEvent, value); }
            remove { RemoveHandler(TextChangedEvent, value); }
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so setting the same text again
        /// raises no event.
        /// </summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CombinationLock combinationLock = (CombinationLock)d;
            combinationLock.RaiseEvent(new RoutedPropertyChangedEventArgs<string>((string)e.OldValue, (string)e.NewValue, TextChangedEvent));
        }
    }
}
