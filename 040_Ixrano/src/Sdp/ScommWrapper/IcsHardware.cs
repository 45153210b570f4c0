/*
 * Wraps a native ICS_Hardware pointer, keeps an integer result code, and reports changes through
 * INotifyPropertyChanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsHardware : INotifyPropertyChanged, IDisposable
    {
        public static unsafe IcsHardware Marshal(IntPtr from)
        {
            return new IcsHardware((ICS_Hardware*)from.ToPointer());
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(value0, value1);
            }
        }

        public unsafe IcsHardware(ICS_Hardware* icsHardware)
        {
            _result = 0;
            _errorStatus = 0;
            _ICSHardware = icsHardware;
        }
        
        private unsafe ICS_Hardware* _ICSHardware;

        private void ReleaseManagedResources()
        {
        }

        public int GetResultCode()
        {
            return _result;
        }

        /// <summary>
        /// Blocks the calling thread for one second and then resets the result code to 0.
        /// </summary>
        public void TimeConsumingTestMethod()
        {
            Thread.Sleep(1000);
            _result = 0;
        }

        private int _result;
        private int _errorStatus;

        /// <summary>
        /// Accepts any property name without checking that such a property exists.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
