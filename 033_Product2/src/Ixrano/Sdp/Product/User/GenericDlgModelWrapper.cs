using System;
using System.Collections.ObjectModel;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// A step of a guided method shown as a dialog: its texts, up to three buttons and an icon. The
    /// view writes back which button was chosen.
    ///</summary>
    public class GenericDlgModelWrapper : ModelWrapper
    {
        private readonly ObservableCollection<string> _textBlocks = new ObservableCollection<string>();
        private readonly ObservableCollection<string> _buttonTexts = new ObservableCollection<string>();
        private string _dialogHeader;
        private string _iconType;
        private string _statusText;
        private IntPtr _step;

        /// <summary>Raised when a step asks for the dialog to be shown.</summary>
        public event EventHandler<EventArgs> OnOpenDialog;

        public ObservableCollection<string> TextBlocks
        {
            get { return _textBlocks; }
        }

        public ObservableCollection<string> ButtonTexts
        {
            get { return _buttonTexts; }
        }

        public string DialogHeader
        {
            get { return _dialogHeader; }
            set { _dialogHeader = value; }
        }

        /// <summary>Critical, Warning or Information.</summary>
        public string IconType
        {
            get { return _iconType; }
            set { _iconType = value; }
        }

        /// <summary>FIRST_SELECTION, SECOND_SELECTION or THIRD_SELECTION once a button is chosen.</summary>
        public string StatusText
        {
            get { return _statusText; }
            set
            {
                _statusText = value;
                NotifyPropertyChanged("StatusText");
            }
        }

        /// <summary>The guided method step the dialog is open for.</summary>
        public IntPtr Step
        {
            get { return _step; }
        }

        public unsafe void OpenDialog(gmf.Step* step)
        {
            _step = new IntPtr(step);
            _statusText = null;
            EventHandler<EventArgs> handler = OnOpenDialog;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
