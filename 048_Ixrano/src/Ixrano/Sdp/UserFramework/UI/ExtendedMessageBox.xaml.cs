namespace Ixrano.Sdp.UserFramework.UI
{
    using System;
    using System.Media;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Media;
    using LogHandler = Ixrano.Sdp.LogHandler;

    /// <summary>
    /// The ExtendedMessageBox may be used to display a message box similar to the default MessageBox.
    /// The ExtendedMessageBox has two advantages comparing with the MessageBox:
    /// 1. It supports internationalization and lets the user customize 
    ///    the text (the default value is English) of the message box's buttons.
    /// 2. It supports a message box look-and-feel similar to InTouch's.
    /// </summary>
    /// <remarks>
    /// To use this ExtendedMessageBox to replace MessageBox in C#,
    /// you have to add the ExtendedMessageBox Markup to the target window's .xaml file,
    /// and do a little revision on the target window's CS file.
    /// 
    /// Note that the customized messages are defined in the language-specific resource files.
    /// Examine UIResources.lg.xml for the available translations.
    /// You may also add a custom.lg.xml resource file to modify the message button name
    /// (Please refer to the "How to localize text" section in the UserFramework help file)
    /// </remarks>
    public partial class ExtendedMessageBox : Window
    {
        /// <summary>
        /// Indicates whether the buttons of the ExtendedMessageBox have already been configured
        /// </summary>
        bool isButtonsConfigured;

        /// <summary>
        /// Initialize the message box. The default message box type is OK.
        /// </summary>
        public ExtendedMessageBox()
        {
            // The Closed handler is attached here, before any Show overload can run, because it is
            // what turns the clicked button into the value that Show returns.
            InitializeComponent();
            this.Closed += new EventHandler(this.ExtendedMessageBox_Closed);

            try
            {
                // ActiveWindow swallows its own exceptions and returns null when no window is
                // active, so the else branch also covers startup and background situations.
                Window window = this.ActiveWindow();

                // Set the ExtendedMessageBox's owner as the active window.
                // Without an active window the box is displayed topmost in the center of the screen.
                if (window != null)
                {
                    this.Owner = window;
                }
                else
                {
                    // With no owner the box would otherwise open at the default position and could
                    // end up behind other windows, so it is centred on the screen and kept
                    // topmost.
                    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    this.Topmost = true;
                    this.Owner = null;
                }
            }
            catch (Exception)
            {
                // Do not care about the exception.
                this.Owner = null;
            }
        }

        /// <summary>
        /// Initialize the message box with the desired button and image.
        /// The image parameter can be set to ExtendedMessageBoxImage.None to 
        /// display a message box without any bitmap at all.
        /// </summary>
        public ExtendedMessageBox(ExtendedMessageBoxButton extButton, ExtendedMessageBoxImage icon)
            : this()
        {
            // The button set is stored by enum name; ExtendedMessageBox_Closed compares against
            // these names to decide the result.
            this.currentButtonConfig = extButton.ToString();
            switch (extButton)
            {
                case ExtendedMessageBoxButton.OK:
                    this.secondBtn.Visibility = Visibility.Collapsed;
                    this.thirdBtn.Visibility = Visibility.Collapsed;
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "OkButtonText");
                    break;
                case ExtendedMessageBoxButton.FirstSecond:
                    this.thirdBtn.Visibility = Visibility.Collapsed;
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "FirstButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "SecondButtonText");
                    break;
                case ExtendedMessageBoxButton.OkCancel:
                    this.thirdBtn.Visibility = Visibility.Collapsed;
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "OkButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "CancelButtonText");
                    break;
                case ExtendedMessageBoxButton.YesNo:
                    this.thirdBtn.Visibility = Visibility.Collapsed;
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "YesButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "NoButtonText");
                    break;
                case ExtendedMessageBoxButton.YesNoCancel:
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "YesButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "NoButtonText");
                    thirdBtn.Content = UIResources.Get<string>("UserFramework", "CancelButtonText");
                    break;
                case ExtendedMessageBoxButton.FirstSecondThird:
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "FirstButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "SecondButtonText");
                    thirdBtn.Content = UIResources.Get<string>("UserFramework", "ThirdButtonText");
                    break;
            }

            // This flag stops Show(FlowDocument) from resetting the buttons to a single OK button.
            this.isButtonsConfigured = true;

            // Only the matching icon is made visible. ExtendedMessageBoxImage.None and any other
            // value leave all four icons collapsed.
            switch (icon)
            {
                case ExtendedMessageBoxImage.Error:
                    ErrorIcon.Visibility = Visibility.Visible;
                    break;
                case ExtendedMessageBoxImage.Information:
                    InformationIcon.Visibility = Visibility.Visible;
                    break;
                case ExtendedMessageBoxImage.Question:
                    QuestionIcon.Visibility = Visibility.Visible;
                    break;
                case ExtendedMessageBoxImage.Warning:
                    WarningIcon.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows a message box that has a message and that returns a result.
        /// This especial method may be used in situations where the client application
        /// might have difficult to access correctly the dispatcher thread without deadlocks.
        /// </summary>
        public static ExtendedMessageBoxResult SafeShow(string message)
        {
            // A null message shows nothing and returns OK, so callers get the same result as an
            // acknowledged box.
            if (message == null)
            {
                return ExtendedMessageBoxResult.OK;
            }
            else if (!Application.Current.Dispatcher.CheckAccess())
            {
                Func<ExtendedMessageBoxResult> showBoxDelegate =
                    () => { return ExtendedMessageBox.InternalShow(message); };

                return (ExtendedMessageBoxResult)Application.Current.Dispatcher.Invoke(showBoxDelegate);
            }
            else
            {
                // The caller is already on the dispatcher thread, so the box is shown directly and
                // no second marshalling step happens.
                return ExtendedMessageBox.InternalShow(message);
            }
        }

        /// <summary>
        /// Shows a message box that has a message, title bar caption, 
        /// button, and icon; and that returns a result.
        /// This especial method may be used in situations where the client application
        /// might have difficult to access correctly the dispatcher thread without deadlocks.
        /// </summary>
        public static ExtendedMessageBoxResult SafeShow(
            string message,
            string title,
            ExtendedMessageBoxButton extButton,
            ExtendedMessageBoxImage icon)
        {
            // A null message returns OK without showing anything, just as in the single-argument
            // overload. A null title is not checked here.
            if (message == null)
            {
                return ExtendedMessageBoxResult.OK;
            }
            else if (!Application.Current.Dispatcher.CheckAccess())
            {
                Func<ExtendedMessageBoxResult> showBoxDelegate =
                    () => { return ExtendedMessageBox.InternalShow(message, title, extButton, icon); };

                return (ExtendedMessageBoxResult)Application.Current.Dispatcher.Invoke(showBoxDelegate);
            }
            else
            {
                return ExtendedMessageBox.InternalShow(message, title, extButton, icon);
            }
        }

        /// <summary>
        /// A delegate to access the Message Dialog Box to solve the thread's lock problem.
        /// </summary>
        private delegate ExtendedMessageBoxResult ShowDialogDelegate(string message);

        /// <summary>
        /// Shows a message box that has a message, title bar caption, button,
        /// and icon; and that returns a result.
        /// We need this static method to accesses the dispatcher thread's main window 
        /// using WPF method to open a dialog window.
        /// </summary>
        public static ExtendedMessageBoxResult InternalShow(string message)
        {
            // The constructor may have picked the active window as owner; the next two lines
            // replace it with the application's main window, centred on it.
            ExtendedMessageBox extBox = new ExtendedMessageBox();
            extBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            extBox.Owner = Application.Current.MainWindow;

            return extBox.Show(message);
        }

        /// <summary>
        /// Shows a message box that has a message, title bar caption, button,
        /// and icon; and that returns a result.
        /// We need this static method to accesses the dispatcher thread's main window 
        /// using WPF method to open a dialog window.
        /// </summary>
        public static ExtendedMessageBoxResult InternalShow(
            string message,
            string title,
            ExtendedMessageBoxButton extButton,
            ExtendedMessageBoxImage icon)
        {
            // This overrides the owner chosen in the constructor, so the box always centres on the
            // main window.
            ExtendedMessageBox extBox = new ExtendedMessageBox();
            extBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            extBox.Owner = Application.Current.MainWindow;

            return extBox.Show(message, title, extButton, icon);
        }

        #region Show methods

        /// <summary>
        /// Show a message box that has a message.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message)
        {
            // The plain string is wrapped in a single-paragraph FlowDocument so that text and
            // rich-document overloads share one display path.
            var flowDocument = new FlowDocument();
            flowDocument.Blocks.Add(new Paragraph(new Run(message)));
            richTextBox.Document = flowDocument;
            return Show(flowDocument);
        }

        /// <summary>
        /// Show a message box that has a message.
        /// </summary>
        public ExtendedMessageBoxResult Show(FlowDocument document)
        {
            // A box whose buttons were never configured falls back to a single OK button.
            // currentButtonConfig stays empty, and ExtendedMessageBox_Closed still returns OK
            // because the second button is collapsed.
            if (!isButtonsConfigured)
            {
                thirdBtn.Visibility = Visibility.Collapsed;
                secondBtn.Visibility = Visibility.Collapsed;
                firstBtn.Content = UIResources.Get<string>("UserFramework", "OkButtonText");
            }

            richTextBox.Document = document;
            // The sound must come after the icon has been made visible, since it is chosen from
            // icon visibility. Every icon overload calls MakeIconVisible before it reaches this
            // point.
            PlayWarningSound();
            // ShowDialog blocks until the window closes. The Closed handler runs before it
            // returns, so currentResult is already set on the next line.
            ShowDialog();

            return this.currentResult;
        }

        /// <summary>
        /// Show a message box that has a message and title bar caption.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title)
        {
            // The title is set on the window before delegating; the message-only Show never
            // touches it.
            this.Title = title;
            return this.Show(message);
        }

        /// <summary>
        /// Show a message box that has a message and title bar caption.
        /// </summary>
        public ExtendedMessageBoxResult Show(FlowDocument document, string title)
        {
            this.Title = title;
            return this.Show(document);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and button.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, ExtendedMessageBoxButton extButton)
        {
            // This is the same button mapping as the two-argument constructor. It stays on the
            // instance, so it wins over any earlier configuration.
            this.currentButtonConfig = extButton.ToString();
            switch (extButton)
            {
                case ExtendedMessageBoxButton.OK:
                    this.secondBtn.Visibility = Visibility.Collapsed;
                    this.thirdBtn.Visibility = Visibility.Collapsed;
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "OkButtonText");
                    break;
                case ExtendedMessageBoxButton.FirstSecond:
                    this.thirdBtn.Visibility = Visibility.Collapsed;
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "FirstButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "SecondButtonText");
                    break;
                case ExtendedMessageBoxButton.OkCancel:
                    this.thirdBtn.Visibility = Visibility.Collapsed;
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "OkButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "CancelButtonText");
                    break;
                case ExtendedMessageBoxButton.YesNo:
                    this.thirdBtn.Visibility = Visibility.Collapsed;
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "YesButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "NoButtonText");
                    break;
                case ExtendedMessageBoxButton.YesNoCancel:
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "YesButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "NoButtonText");
                    thirdBtn.Content = UIResources.Get<string>("UserFramework", "CancelButtonText");
                    break;
                case ExtendedMessageBoxButton.FirstSecondThird:
                    firstBtn.Content = UIResources.Get<string>("UserFramework", "FirstButtonText");
                    secondBtn.Content = UIResources.Get<string>("UserFramework", "SecondButtonText");
                    thirdBtn.Content = UIResources.Get<string>("UserFramework", "ThirdButtonText");
                    break;
            }
            this.isButtonsConfigured = true;
            return Show(message, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, button, and icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, ExtendedMessageBoxButton extButton, ExtendedMessageBoxImage icon)
        {
            // The icon is made visible first, so PlayWarningSound sees it when the dialog is shown
            // further down the chain.
            MakeIconVisible(icon);
            return Show(message, title, extButton);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and a custom single button.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, string singleButtonText)
        {
            this.firstBtn.Content = singleButtonText;
            this.secondBtn.Visibility = Visibility.Collapsed;
            this.thirdBtn.Visibility = Visibility.Collapsed;
            // A custom single button is recorded as an OK configuration; because the second button
            // is collapsed, the result is always OK.
            this.currentButtonConfig = ExtendedMessageBoxButton.OK.ToString();
            this.isButtonsConfigured = true;
            return Show(message, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and a custom single button.
        /// </summary>
        public ExtendedMessageBoxResult Show(FlowDocument document, string title, string singleButtonText)
        {
            this.firstBtn.Content = singleButtonText;
            this.secondBtn.Visibility = Visibility.Collapsed;
            this.thirdBtn.Visibility = Visibility.Collapsed;
            this.currentButtonConfig = ExtendedMessageBoxButton.OK.ToString();
            this.isButtonsConfigured = true;
            return Show(document, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and two custom buttons.
        /// </summary>
        public ExtendedMessageBoxResult Show(FlowDocument document, string title, string leftButtonText, string rightButtonText)
        {
            this.firstBtn.Content = leftButtonText;
            this.secondBtn.Content = rightButtonText;
            this.thirdBtn.Visibility = Visibility.Collapsed;
            // Custom two-button boxes are recorded as FirstSecond, so the caller gets First or
            // Second rather than Yes/No or OK/Cancel.
            this.currentButtonConfig = ExtendedMessageBoxButton.FirstSecond.ToString();
            this.isButtonsConfigured = true;
            return Show(document, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, icon and a custom single button.
        /// </summary>
        public ExtendedMessageBoxResult Show(FlowDocument document, string title, string singleButtonText, ExtendedMessageBoxImage icon)
        {
            MakeIconVisible(icon);
            this.firstBtn.Content = singleButtonText;
            this.secondBtn.Visibility = Visibility.Collapsed;
            this.thirdBtn.Visibility = Visibility.Collapsed;
            this.currentButtonConfig = ExtendedMessageBoxButton.OK.ToString();
            this.isButtonsConfigured = true;
            return Show(document, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and a custom single button.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, string singleButtonText, ExtendedMessageBoxImage icon)
        {
            MakeIconVisible(icon);
            this.firstBtn.Content = singleButtonText;
            this.secondBtn.Visibility = Visibility.Collapsed;
            this.thirdBtn.Visibility = Visibility.Collapsed;
            this.currentButtonConfig = ExtendedMessageBoxButton.OK.ToString();
            this.isButtonsConfigured = true;
            return Show(message, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and two custom buttons.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, string leftButtonText, string rightButtonText)
        {
            firstBtn.Content = leftButtonText;
            secondBtn.Content = rightButtonText;
            this.thirdBtn.Visibility = Visibility.Collapsed;
            // Whatever the button texts say, the result is First, Second, or Cancel when the
            // window is closed without a click.
            this.currentButtonConfig = ExtendedMessageBoxButton.FirstSecond.ToString();
            this.isButtonsConfigured = true;
            return Show(message, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and three custom buttons.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, string leftButtonText, string middleButtonText, string rightButtonText)
        {
            firstBtn.Content = leftButtonText;
            secondBtn.Content = middleButtonText;
            thirdBtn.Content = rightButtonText;
            // A three-button custom box is recorded as FirstSecondThird, so a click maps to First,
            // Second or Third.
            this.currentButtonConfig = ExtendedMessageBoxButton.FirstSecondThird.ToString();
            this.isButtonsConfigured = true;
            return Show(message, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and two custom buttons, with a custom icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, string leftButtonText, string rightButtonText, ExtendedMessageBoxImage icon)
        {
            MakeIconVisible(icon);
            return Show(message, title, leftButtonText, rightButtonText);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and three custom buttons, with a custom icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, string leftButtonText, string middleButtonText, string rightButtonText, ExtendedMessageBoxImage icon)
        {
            MakeIconVisible(icon);
            return Show(message, title, leftButtonText, middleButtonText, rightButtonText);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and two custom buttons.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, TextBlock leftButtonText, TextBlock rightButtonText)
        {
            // Button content here is a TextBlock rather than a string, so callers can pass
            // formatted or wrapped labels. The result mapping is the same as for string labels.
            this.thirdBtn.Visibility = Visibility.Collapsed;
            firstBtn.Content = leftButtonText;
            secondBtn.Content = rightButtonText;
            this.currentButtonConfig = ExtendedMessageBoxButton.FirstSecond.ToString();
            this.isButtonsConfigured = true;
            return Show(message, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and three custom buttons.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, TextBlock leftButtonText, TextBlock middleButtonText, TextBlock rightButtonText)
        {
            firstBtn.Content = leftButtonText;
            secondBtn.Content = middleButtonText;
            thirdBtn.Content = rightButtonText;
            this.currentButtonConfig = ExtendedMessageBoxButton.FirstSecondThird.ToString();
            this.isButtonsConfigured = true;
            return Show(message, title);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and two custom buttons, with a custom icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, TextBlock leftButtonText, TextBlock rightButtonText, ExtendedMessageBoxImage icon)
        {
            MakeIconVisible(icon);
            return Show(message, title, leftButtonText, rightButtonText);
        }

        /// <summary>
        /// Show a message box that has a message, title bar caption, and three custom buttons, with a custom icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(string message, string title, TextBlock leftButtonText, TextBlock middleButtonText, TextBlock rightButtonText, ExtendedMessageBoxImage icon)
        {
            MakeIconVisible(icon);
            return Show(message, title, leftButtonText, middleButtonText, rightButtonText);
        }

        /// <summary>
        /// Show a message box that has a message and parent window.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message)
        {
            // Setting Owner replaces whatever the constructor chose from the active window.
            this.Owner = parent;
            return this.Show(message);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, and title bar caption.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title)
        {
            this.Owner = parent;
            return Show(message, title);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and button.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, ExtendedMessageBoxButton extButton)
        {
            this.Owner = parent;
            return Show(message, title, extButton);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, button, and icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, ExtendedMessageBoxButton extButton, ExtendedMessageBoxImage icon)
        {
            this.Owner = parent;
            return Show(message, title, extButton, icon);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and a custom button.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, string singleButtonText)
        {
            this.Owner = parent;
            return Show(message, title, singleButtonText);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and a custom button.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, string singleButtonText, ExtendedMessageBoxImage icon)
        {
            this.Owner = parent;
            return Show(message, title, singleButtonText, icon);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and two custom buttons.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, string leftButtonText, string rightButtonText)
        {
            this.Owner = parent;
            return Show(message, title, leftButtonText, rightButtonText);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and three custom buttons.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, string leftButtonText, string middleButtonText, string rightButtonText)
        {
            this.Owner = parent;
            return Show(message, title, leftButtonText, middleButtonText, rightButtonText);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and two custom buttons, with a custom icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, string leftButtonText, string rightButtonText, ExtendedMessageBoxImage icon)
        {
            this.Owner = parent;
            return Show(message, title, leftButtonText, rightButtonText, icon);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and three custom buttons, with a custom icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, string leftButtonText, string middleButtonText, string rightButtonText, ExtendedMessageBoxImage icon)
        {
            this.Owner = parent;
            return Show(message, title, leftButtonText, middleButtonText, rightButtonText, icon);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and two custom buttons.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, TextBlock leftButtonText, TextBlock rightButtonText)
        {
            this.Owner = parent;
            return Show(message, title, leftButtonText, rightButtonText);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and three custom buttons.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, TextBlock leftButtonText, TextBlock middleButtonText, TextBlock rightButtonText)
        {
            this.Owner = parent;
            return Show(message, title, leftButtonText, middleButtonText, rightButtonText);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and two custom buttons, with a custom icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, TextBlock leftButtonText, TextBlock rightButtonText, ExtendedMessageBoxImage icon)
        {
            this.Owner = parent;
            return Show(message, title, leftButtonText, rightButtonText, icon);
        }

        /// <summary>
        /// Show a message box that has a message, parent window, title bar caption, and three custom buttons, with a custom icon.
        /// </summary>
        public ExtendedMessageBoxResult Show(Window parent, string message, string title, TextBlock leftButtonText, TextBlock middleButtonText, TextBlock rightButtonText, ExtendedMessageBoxImage icon)
        {
            this.Owner = parent;
            return Show(message, title, leftButtonText, middleButtonText, rightButtonText, icon);
        }
        #endregion

        /// <summary>
        /// Get the current active window.
        /// </summary>
        private Window ActiveWindow()
        {
            try
            {
                // The first active window found wins. Any exception during enumeration is treated
                // the same as having no active window.
                foreach (Window w in Application.Current.Windows)
                {
                    if (w.IsActive)
                    {
                        return w;
                    }
                }
            }
            catch (Exception)
            {
                // Do not care about the exception.
            }

            return null;
        }

        /// <summary>
        /// Change the ExtendedMessageBox's window background color.
        /// </summary>
        public void SetTextBackgroundColor(Brush color)
        {
            // The colour goes to the window background while the message area is always set to
            // light grey, whatever colour is passed.
            Background = color;
            richTextBox.Background = Brushes.LightGray;
        }

        /// <summary>
        /// Change the ExtendedMessageBox's buttons background color.
        /// </summary>
        public void SetButtonBackgroundColor(Brush color)
        {
            firstBtn.Background = color;
            secondBtn.Background = color;
            thirdBtn.Background = color;
        }

        /// <summary>
        /// Make the supplied icon visible.
        /// </summary>
        private void MakeIconVisible(ExtendedMessageBoxImage icon)
        {
            // This method only switches icons on and never collapses one that is already visible.
            switch (icon)
            {
                case ExtendedMessageBoxImage.Error:
                    ErrorIcon.Visibility = Visibility.Visible;
                    break;
                case ExtendedMessageBoxImage.Information:
                    InformationIcon.Visibility = Visibility.Visible;
                    break;
                case ExtendedMessageBoxImage.Question:
                    QuestionIcon.Visibility = Visibility.Visible;
                    break;
                case ExtendedMessageBoxImage.Warning:
                    WarningIcon.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Plays the warning sound when the error or the warning icon is visible.
        /// </summary>
        private void PlayWarningSound()
        {
            // Only the error and warning icons trigger the sound; information and question boxes
            // show silently.
            if (this.ErrorIcon.Visibility == Visibility.Visible ||
                this.WarningIcon.Visibility == Visibility.Visible)
            {
                // The default warning sound
                SystemSounds.Exclamation.Play();
            }
        }
        #region Message return result

        /// <summary>
        /// Stores the current button configuration of the ExtendedMessageBox.
        /// </summary>
        private string currentButtonConfig = "";

        /// <summary>
        /// Stores which button was the last to be clicked in the ExtendedMessageBox.
        /// </summary>
        private string currentButtonClick = "";

        /// <summary>
        /// Stores the result of the last message box interaction.
        /// </summary>
        private ExtendedMessageBoxResult currentResult = ExtendedMessageBoxResult.None;

        /// <summary>
        /// Determines the result of the message box from the button configuration and the clicked button
        /// when the window is closed.
        /// </summary>
        private void ExtendedMessageBox_Closed(object sender, EventArgs e)
        {
            // When the second button is collapsed (OK or a single custom button), the result is OK
            // whatever happened, including closing from the title bar.
            if (this.secondBtn.Visibility == Visibility.Visible)
            {
                // A click is identified by comparing the stored sender name with the x:Name of
                // each button in the XAML, so renaming a button in the markup changes this
                // mapping.
                if (this.currentButtonConfig == ExtendedMessageBoxButton.FirstSecond.ToString() ||
                    this.currentButtonConfig == ExtendedMessageBoxButton.FirstSecondThird.ToString())
                {
                    if (this.currentButtonClick == this.firstBtn.Name)
                    {
                        this.currentResult = ExtendedMessageBoxResult.First;
                    }
                    else if (this.currentButtonClick == this.secondBtn.Name)
                    {
                        this.currentResult = ExtendedMessageBoxResult.Second;
                    }
                    else if (this.currentButtonClick == this.thirdBtn.Name)
                    {
                        this.currentResult = ExtendedMessageBoxResult.Third;
                    }
                    else
                    {
                        // No recognised click means the window was closed some other way, such as
                        // the title-bar close button; this is reported as Cancel.
                        this.currentResult = ExtendedMessageBoxResult.Cancel;
                    }
                }
                else if (this.currentButtonConfig == ExtendedMessageBoxButton.YesNo.ToString() ||
                        this.currentButtonConfig == ExtendedMessageBoxButton.YesNoCancel.ToString())
                {
                    if (this.currentButtonClick == this.firstBtn.Name)
                    {
                        this.currentResult = ExtendedMessageBoxResult.Yes;
                    }
                    else if (this.currentButtonClick == this.secondBtn.Name)
                    {
                        this.currentResult = ExtendedMessageBoxResult.No;
                    }
                    else if (this.currentButtonClick == "" &&
                            this.currentButtonConfig != ExtendedMessageBoxButton.YesNoCancel.ToString())
                    {
                        this.currentResult = ExtendedMessageBoxResult.No;
                    }
                    else
                    {
                        this.currentResult = ExtendedMessageBoxResult.Cancel;
                    }
                }
                else if (this.currentButtonConfig == ExtendedMessageBoxButton.OkCancel.ToString())
                {
                    // For OK/Cancel, anything other than a click on the first button, including
                    // closing the window, gives Cancel.
                    if (this.currentButtonClick == this.firstBtn.Name)
                    {
                        this.currentResult = ExtendedMessageBoxResult.OK;
                    }
                    else
                    {
                        this.currentResult = ExtendedMessageBoxResult.Cancel;
                    }
                }
            }
            else
            {
                this.currentResult = ExtendedMessageBoxResult.OK;
            }
        }

        /// <summary>
        /// Event triggered by the leftmost button.
        /// </summary>
        private void firstBtn_Click(object sender, RoutedEventArgs e)
        {
            // The sender's name is stored before Close, because Close raises Closed synchronously
            // and the handler reads this field.
            this.currentButtonClick = ((Button)sender).Name;
            this.Close();
        }

        /// <summary>
        /// Event triggered by the second button.
        /// </summary>
        private void secondBtn_Click(object sender, RoutedEventArgs e)
        {
            this.currentButtonClick = ((Button)sender).Name;
            this.Close();
        }

        /// <summary>
        /// Event triggered by the rightmost button.
        /// </summary>
        private void thirdBtn_Click(object sender, RoutedEventArgs e)
        {
            this.currentButtonClick = ((Button)sender).Name;
            this.Close();
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Gets the width of the ExtendedMessageBox based on resolution of the screen.
        /// </summary>
        public double MonitorDependentWidth
        {
            get
            {
                // This is half the width of the monitor showing the main window; for example, a
                // 1920-pixel-wide screen gives 960.
                return WindowHelper.GetScreenResolutionOfCurrentMonitor(Application.Current.MainWindow).Width * 0.5;
            }
        }
    }
}
