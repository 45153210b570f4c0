namespace Ixrano.Sdp.UserFramework.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media.Animation;
    using System.Windows.SDP3Extensions;
    using System.Windows.Threading;
    using System.Threading;

    /// <summary>
    /// Interaction logic for NightRiderDialog.xaml
    /// </summary>
    public partial class NightRiderDialog : Window
    {
        #region Dependency Properties

        /// <summary>
        /// Progress DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(double), typeof(NightRiderDialog), new PropertyMetadata(0.0, OnProgressChanged));

        /// <summary>
        /// StatusText DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty StatusTextProperty =
            DependencyProperty.Register("StatusText", typeof(string), typeof(NightRiderDialog), new PropertyMetadata(""));

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NightRiderDialog"/> class.
        /// </summary>
        public NightRiderDialog()
        {
            this.InitializeComponent();
            // Binds Progress and StatusText in the XAML to this dialog's own properties.
            this.DataContext = this;

            this.IsCloseable = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsCloseable.
        /// </summary>
        /// <value>
        /// IsCloseable indicating whether the dialog is closable. 
        /// </value>
        public bool IsCloseable
        {
            get
            {
                return WindowBehaviours.GetCanClose(this);
            }

            set
            {
                // Setting the value from another thread goes through Invoke, which blocks the
                // caller until the UI thread has applied it.
                if (this.Dispatcher.Thread == Thread.CurrentThread)
                {
                    WindowBehaviours.SetCanClose(this, value);
                }
                else
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { WindowBehaviours.SetCanClose(this, value); }));
                }
            }
        }
        #endregion

        #region Window functions

        /// <summary>
        /// Shows this instance.
        /// </summary>
        //Call Show method of window
        new public void Show()
        {
            // Dispatch the work for next dispatcher callback
            if (!Application.Current.CheckAccess())
            {
                // A call from another thread runs this method again on the application dispatcher
                // and waits for it.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { Show(); }));

                return;
            }

            // Check active window
            var activeWindow = ActiveWindow();
            if (activeWindow != null)
            {
                this.Owner = activeWindow;
            }
            
            base.Show();
        }

        /// <summary>
        /// Show as dialog box.
        /// </summary>
        /// <returns>
        /// Handled result type
        /// </returns>
        //Call ShowDialog method of window
        new public bool? ShowDialog()
        {
            // Dispatch the work for next dispatcher callback
            if (this.Dispatcher.Thread == Thread.CurrentThread)
            {
                // Check active window
                var activeWindow = ActiveWindow();
                if (activeWindow != null)
                {
                    this.Owner = activeWindow;
                }

                return base.ShowDialog();
            }
            else
            {
                // From another thread the modal dialog runs inside Invoke, so the caller stays
                // blocked until it closes. Its result is discarded and null is returned.
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => 
                    {
                        // Check active window
                        var activeWindow = ActiveWindow();
                        if (activeWindow != null)
                        {
                            this.Owner = activeWindow;
                        }

                        base.ShowDialog();
                    }));
                return null;
            }
        }

        /// <summary>
        /// Forces the dialog to close.
        /// </summary>
        /// <returns>
        /// Bool can be null if an error occurred otherwise bool true or false.
        /// </returns>
        new public bool? Close()
        {
            // Returns false when closing throws, including exceptions passed back through Invoke,
            // and true otherwise.
            try
            {
                // Dispatch the work for next dispatcher callback
                if (this.Dispatcher.Thread == Thread.CurrentThread)
                {
                    base.Close();
                }
                else
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { base.Close(); }));
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Active windows
        /// </summary>
        /// <returns>Returns window</returns>
        private Window ActiveWindow()
        {
            try
            {
                // Check active window
                foreach (var w in Application.Current.Windows)
                {
                    if (((Window)w).IsActive)
                    {
                        return w as Window;
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        #endregion

        #region Dependency Property Callbacks

        /// <summary>
        /// Method that is called to set the progress.
        /// </summary>
        /// <param name="element">Sender whom calls.</param>
        /// <param name="args">Event arguments.</param>
        private static void OnProgressChanged(DependencyObject element, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// StartProgress 
        /// </summary>
        private void StartProgress()
        {
            // Runs Value from its current value to 100 every 10 seconds, forever, and switches the
            // bar to indeterminate. The animation overrides the bound Progress value.
            Duration duration = new Duration(TimeSpan.FromSeconds(10));
            DoubleAnimation da = new DoubleAnimation(100, duration) { RepeatBehavior = RepeatBehavior.Forever };

            _ProgressBar.BeginAnimation(ProgressBar.ValueProperty, da);
            _ProgressBar.IsIndeterminate = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsProgressDialog.
        /// </summary>
        public bool IsProgressDialog { get; set; }

        /// <summary>
        /// Gets or sets StatusText.
        /// </summary>
        public string StatusText
        {
            get { return (string)GetValue(NightRiderDialog.StatusTextProperty); }
            set { SetValue(NightRiderDialog.StatusTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets ButtonText.
        /// </summary>
        public string ButtonText
        {
            get
            {
                return ((_CancelButton.Content) as string);
            }

            set
            {
                _CancelButton.Content = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether HasButton.
        /// </summary>
        public bool HasButton
        {
            get
            {
                if (_CancelButton.Content == null)
                {
                    return false;
                }

                string txt = (_CancelButton.Content) as string;
                // Content that is not a string reads as null here, not empty, so any other
                // non-null content counts as a button.
                if (txt == string.Empty)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets or sets Progress.
        /// </summary>
        public double Progress
        {
            get { return (double)GetValue(NightRiderDialog.ProgressProperty); }
            set 
            { 
                SetValue(NightRiderDialog.ProgressProperty, value);

                // Reaching exactly Maximum (100) switches to the endless animation. A value such
                // as 99.99 does not.
                if (_ProgressBar.Maximum == value)
                {
                    StartProgress();
                }
            }
        }
        #endregion

        #region UI functions

        /// <summary>
        /// Call OnLoaded event.
        /// </summary>
        /// <param name="sender">Sender whom calls.</param>
        /// <param name="e">Routed event arguments.</param>
        private void _root_Loaded(object sender, RoutedEventArgs e)
        {
            // Checked only once on Loaded. Setting ButtonText or StatusText later does not bring
            // collapsed elements back.
            if (!this.HasButton)
            {
                _CancelButton.Visibility = Visibility.Collapsed;
            }

            if (this.StatusText == string.Empty && BindingOperations.GetBinding(this, NightRiderDialog.StatusTextProperty) == null)
            {
                _StatusText.Visibility = Visibility.Collapsed;
            }
            
            // A dialog that is neither a progress dialog nor bound to Progress hides the
            // percentage and only animates.
            if (!this.IsProgressDialog &&
                BindingOperations.GetBinding(this, NightRiderDialog.ProgressProperty) == null)
            {
                _ProgressText.Visibility = Visibility.Collapsed;
                StartProgress();
            }
        }
        #endregion
    }
}
