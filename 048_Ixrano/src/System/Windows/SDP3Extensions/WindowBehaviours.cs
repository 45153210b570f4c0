/*
 * Two attached boolean properties give any Window control over closing without subclassing. The
 * property-changed callbacks wire static handlers onto the window's Closing and PreviewKeyDown
 * events, and the handlers read the current property values on each event, so no per-window state
 * is kept besides the properties. CanClose defaults to true and the panic key to false.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace System.Windows.SDP3Extensions
{
    /// <summary>
    /// Attached behaviours of windows: CanClose blocks closing the window (Alt+F4, the close button, Close())
    /// while it is false; CanForceCloseWithPanicKey lets Ctrl+Shift+F4 close the window anyway.
    /// </summary>
    public static class WindowBehaviours
    {
        public static readonly DependencyProperty CanCloseProperty =
            DependencyProperty.RegisterAttached("CanClose", typeof(bool), typeof(WindowBehaviours), new PropertyMetadata(true, OnCanCloseChanged));

        public static readonly DependencyProperty CanForceCloseWithPanicKeyProperty =
            DependencyProperty.RegisterAttached("CanForceCloseWithPanicKey", typeof(bool), typeof(WindowBehaviours), new PropertyMetadata(false, OnCanForceCloseWithPanicKeyChanged));

        public static bool GetCanClose(Window window)
        {
            return (bool)window.GetValue(CanCloseProperty);
        }

        public static void SetCanClose(Window window, bool canClose)
        {
            window.SetValue(CanCloseProperty, canClose);
        }

        public static bool GetCanForceCloseWithPanicKey(Window window)
        {
            return (bool)window.GetValue(CanForceCloseWithPanicKeyProperty);
        }

        public static void SetCanForceCloseWithPanicKey(Window window, bool canForceClose)
        {
            window.SetValue(CanForceCloseWithPanicKeyProperty, canForceClose);
        }

        private static void OnCanCloseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;
            if (window != null)
            {
                // The callback runs only when the value changes, so the handler is first wired
                // when CanClose leaves its default; removing before adding keeps a single
                // subscription however often it toggles. It stays attached after CanClose returns
                // to true and then lets closing proceed.
                window.Closing -= OnWindowClosing;
                window.Closing += OnWindowClosing;
            }
        }

        private static void OnWindowClosing(object sender, CancelEventArgs e)
        {
            if (!GetCanClose((Window)sender))
            {
                e.Cancel = true;
            }
        }

        private static void OnCanForceCloseWithPanicKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;
            if (window != null)
            {
                // Unhooked on every change and re-hooked only for true, so turning the option off
                // removes the handler.
                window.PreviewKeyDown -= OnWindowPreviewKeyDown;
                if ((bool)e.NewValue)
                {
                    window.PreviewKeyDown += OnWindowPreviewKeyDown;
                }
            }
        }

        private static void OnWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Exactly Ctrl+Shift: with Alt also held the test fails. Preview handling sees the key
            // before focused child controls, and Handled stops further routing.
            if (e.Key == Key.F4 && Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift))
            {
                ((Window)sender).ForceClose();
                e.Handled = true;
            }
        }
    }
}
