/*
 * Gives derived classes change notification for data binding: NotifyPropertyChanged builds the
 * arguments and raise_PropertyChanged invokes subscribers.
 */
using System;
using System.ComponentModel;

namespace Ixrano.Sdp.UserFramework.User
{
    public class Notifiable : INotifyPropertyChanged
    {

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            // Copying to a local keeps an unsubscribe between the check and the call from invoking
            // null.
            PropertyChangedEventHandler propertyChangedEventHandler = this.PropertyChanged;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler(value0, value1);
            }
        }
        protected void NotifyPropertyChanged(String propertyName)
        {
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
