/*
 * Shows a message window built from a wrapper: the header becomes the title, the text blocks fill
 * the list, an optional explanation is parsed as HTML, and each button text becomes one button. A
 * critical or warning icon also plays a sound. A click stores a selection string, chosen by the
 * button's position, in the wrapper's StatusText and then forces the window closed. Initialize
 * must run before any click, since the click handler reads the wrapper it stores.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Media;

using Ixrano.Sdp.Job;
using Ixrano.Sdp.Job.User;
using Ixrano.Sdp.UserFramework;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.SDP3Extensions;

namespace Ixrano.Sdp.Job.UI
{
    public partial class GenericDialog : Window, IView
    {
        private GenericDlgModelWrapper _wrapper;

        public GenericDialog()
        {
            InitializeComponent();
            // The window is marked not closable here; it is shut through ForceClose once a
            // recognised button has set StatusText.
            WindowBehaviours.SetCanClose(this, false);
        }

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as GenericDlgModelWrapper;
            _listBox.ItemsSource = _wrapper.TextBlocks;
            Title = _wrapper.DialogHeader;

            if (_wrapper.ExplanationText.Length > 0)
            {                
                ControlExtensions.TryParseHTML(_explanation, _wrapper.ExplanationText, false);
            }
            else
            {
                // An empty explanation gives up its space entirely, so the list and the buttons
                // close the gap.
                _explanation.Height = 0;
                _explanation.Visibility = Visibility.Collapsed;
            }

            int i = 0;
            Button button;
           
            foreach (string buttonText in _wrapper.ButtonTexts)
            {
                // Tag holds the button's position: three texts give tags 0, 1 and 2, which
                // ButtonClicked maps to the three selection strings.
                button = new Button {Width = 80, Content = buttonText, Tag = i++};
                button.Click += ButtonClicked;
                stackPanel.Children.Add(button);
            }

            PlayWarningSound();
        }

        public void ModelLoaded()
        {
        }
        public void ViewClosing() { }

        private void PlayWarningSound()
        {
            switch (_wrapper.IconType)
            {
                case "Critical":
                case "Warning":
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
                default:
                    break;
            }
        }
        
        private void ButtonClicked(Object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            int buttonNr = (int)button.Tag;

            //Be careful when switching these. This enumeration can't be blank, because Button index starts at 0
            switch (buttonNr)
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
                // A tag of 3 or more, from a fourth button text, lands here: the error is logged
                // and the window stays open with StatusText unchanged.
                default:
                Ixrano.Sdp.LogHandler.Log.WriteErrorLogEvent("Unexpected error: User clicked unregistered button. Window can not be safely closed!");
                return;
            }

            WindowExtensions.ForceClose(this);
        }
    }
}
