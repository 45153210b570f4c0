/*
 * Abstract base for model wrappers. It raises PropertyChanged for named properties and offers an
 * empty ViewClosing hook and an empty Dispose(bool) for subclasses to override. It also holds a
 * raw receiver pointer that this class never dereferences or frees.
 */
using Ixrano.Sdp.UserFramework.User;
using System;
using System.ComponentModel;

namespace Ixrano.Sdp.UserFramework.User
{
    public abstract class ModelWrapper : IModelWrapper, INotifyPropertyChanged, IDisposable
    {
        #region NotifyPropertyChanged

        public virtual event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String info)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion 
 
        public virtual void ViewClosing()
        {
        }

        unsafe protected ufw.IReceiver* _receiver;
        unsafe public ufw.IReceiver* Receiver
        {
            get { return _receiver; }
            set { _receiver = value; }
        }

        unsafe public ModelWrapper()
        {
            _receiver = null; // Note this is  default In C#,
                              // added as a precaution. 
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared here, so this call only matters for a subclass that adds
            // one.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
