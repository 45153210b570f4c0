/*
 * Base for the view models: it raises property changes for bound views, gives views a closing hook
 * and follows the usual Dispose pattern.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.Sdp.UserFramework.User
{
    /// <summary>
    /// Class for holding shared methods for model wrapper 
    /// and it's boolean value
    /// </summary>
    public abstract class ModelWrapper : IModelWrapper, INotifyPropertyChanged, IDisposable
    {
        unsafe protected ufw.IReceiver* _receiver = null;

        #region INotifyPropertyChanged Members
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips raising when nothing is subscribed, so models may set properties before any view
        /// binds.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        public virtual void ViewClosing()
        {
        }

        unsafe public ufw.IReceiver* Receiver
        {
            get { return _receiver; }
            set { _receiver = value; }
        }

        #region IDisposable Members
        protected virtual void Dispose(bool disposing)
        {
        }
        /// <summary>
        /// Runs the subclass cleanup with disposing true, then tells the GC not to finalize this
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
