/*
 * Gives view models an unmanaged receiver pointer and property-change notification. Subclasses
 * call NotifyPropertyChanged with a property name, which goes through the overridable
 * raise_PropertyChanged to every subscribed handler. Subscription changes are serialized by
 * synchronized accessors. Dispose follows the standard pattern and leaves cleanup to an override
 * of Dispose(bool).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixrano.Sdp.UserFramework.User {

    public abstract class ModelWrapper : IModelWrapper, System.ComponentModel.INotifyPropertyChanged, IDisposable {

        private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        unsafe protected ufw.IReceiver* _receiver;

        unsafe public ModelWrapper() {
            this._receiver = null;
        }

        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {

            // Synchronized locks the instance, so concurrent adds and removes cannot overwrite
            // each other's Combine or Remove result.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add {
                this._propertyChanged = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(this._propertyChanged, value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove {
                this._propertyChanged = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(this._propertyChanged, value);
            }
        }

        protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // Copying the field first means a handler removed on another thread between the null
            // check and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = this._propertyChanged;
            if (handler != null) {
                handler(sender, e);
            }
        }

        protected void NotifyPropertyChanged(string info) {
            this.raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        public virtual void ViewClosing() {
        }

        unsafe public ufw.IReceiver* Receiver {
            get {
                return this._receiver;
            }
            set {
                this._receiver = value;
            }
        }

        protected virtual void Dispose(bool disposing) {
        }

        public void Dispose() {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

    }

}
