using System;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// Adjust and spare-part adaptation of the product: the view starts them, the model runs them
    /// and reports the progress here.
    ///</summary>
    public class AdjustablePropertiesModelWrapper : ModelWrapper
    {
        private int _progress;
        private string _progressStatus;
        private bool _adjustSuccessful;
        private bool _spaSuccessful;

        public event EventHandler<EventArgs> OnAdjustEcuFinished;

        public event EventHandler<EventArgs> OnSPAFinished;

        /// <summary>The view asks for the product to be adjusted; the model runs the sequence.</summary>
        public event EventHandler<EventArgs> AdjustRequested;

        /// <summary>The view asks for a spare-part adaptation; the model runs it.</summary>
        public event EventHandler<EventArgs> SparepartAdaptRequested;

        public int Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                NotifyPropertyChanged("Progress");
            }
        }

        public string ProgressStatus
        {
            get { return _progressStatus; }
            set
            {
                _progressStatus = value;
                NotifyPropertyChanged("ProgressStatus");
            }
        }

        public bool AdjustSuccessful
        {
            get { return _adjustSuccessful; }
        }

        public bool SpaSuccessful
        {
            get { return _spaSuccessful; }
        }

        public void Initialized()
        {
            Progress = 0;
        }

        public void AdjustProduct()
        {
            _adjustSuccessful = false;
            Raise(AdjustRequested);
        }

        public void SparepartAdapt()
        {
            _spaSuccessful = false;
            Raise(SparepartAdaptRequested);
        }

        public void AdjustFinished()
        {
            _adjustSuccessful = true;
            Raise(OnAdjustEcuFinished);
        }

        public void SparepartAdaptFinished(bool successful)
        {
            _spaSuccessful = successful;
            Raise(OnSPAFinished);
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
