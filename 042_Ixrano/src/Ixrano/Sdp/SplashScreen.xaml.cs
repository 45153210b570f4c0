namespace Ixrano.Sdp
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        /// <summary>
        /// Initializes a new instance of the SplashScreen class.
        /// </summary>
        public SplashScreen()
        {
            // Loads the XAML layout. App_Startup shows this window only in Normal mode.
            this.InitializeComponent();
        }
    }
}
