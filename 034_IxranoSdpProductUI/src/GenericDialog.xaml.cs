/*
 * Shows a message window filled from a GenericDlgModelWrapper: its text blocks fill the list, its
 * header becomes the title, and each button text becomes a button tagged with its position.
 * Initialize must run before any button is clicked, because the sound, icon and click handler all
 * read the stored wrapper. A click turns the button's position into a selection string in the
 * wrapper's StatusText and then closes the window.
 */
using System;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.SDP3Extensions;

using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.LogHandler;


namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Interaction logic for GenericDialog.xaml
    /// </summary>
    public partial class GenericDialog : Window, IView
    {
        private GenericDlgModelWrapper _wrapper;


        public GenericDialog()
        {
            this.InitializeComponent();
            WindowBehaviours.SetCanClose(this, canClose: false);
            this.DataContext = this;
        }

        public void Initialize(IModelWrapper wrapper)
        {
            // Initialize expects a GenericDlgModelWrapper; any other type leaves _wrapper null and
            // the next line throws.
            _wrapper = wrapper as GenericDlgModelWrapper;
            _listBox.ItemsSource = _wrapper.TextBlocks;

            Title = _wrapper.DialogHeader;
  
            int i = 0; 
            foreach (String btnText in _wrapper.ButtonTexts)
            {            
                // Tag holds the zero-based position, so the second text gets Tag 1, which
                // ButtonClicked maps to SECOND_SELECTION.
                Button btn = new Button {MinWidth = 80, Content = btnText, Tag = i++};
                btn.Click += ButtonClicked; 
                stackPanel.Children.Add(btn);
            }

            PlayWarningSound();
            SetImage();
        }

        public void ViewClosing()
        {
        }

        public void ModelLoaded()
        {
        }

        private void SetImage()
        {
            String path = "";
            // Icon types are matched as exact, case-sensitive strings; any other value leaves path
            // empty and the image untouched.
            if (_wrapper.IconType == "Critical") { path = "Resources/Error.png"; }
            if (_wrapper.IconType == "Warning") { path = "Resources/Warning.png"; }
            if (_wrapper.IconType == "Information") { path = "Resources/Information.png"; }
            
            if (path != "")
            {                
                IconImage.Visibility = Visibility.Visible;
                Uri src = new Uri(path, System.UriKind.RelativeOrAbsolute);
                BitmapImage img = new BitmapImage(src);     
                IconImage.Source = img; 
            }   
        }

        private void PlayWarningSound()
        {
            // Information shows its icon without a sound.
            if (_wrapper.IconType == "Critical" || _wrapper.IconType == "Warning")
            {
                SystemSounds.Exclamation.Play();
            }
        }

        private void ButtonClicked(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button; 
            int i = (int) btn.Tag;
            switch (i)
            {
                case 0:
                    _wrapper.StatusText = "FIRST_SELECTION";
                    break;
                case 1:
                    _wrapper.StatusText = "SECOND_SELECTION";
                    break;
                case 2:
                    _wrapper.StatusText = "THIRD_SELECTION";
                    break;
                // A fourth or later button lands here: the error is logged, StatusText keeps its
                // value and the window stays open.
                default:
                    Log.WriteErrorLogEvent("Unexpected error: User clicked unregistered button. Window can not be safely closed!");
                    return; 
            }    
            this.ForceClose();
        }
    }
}
