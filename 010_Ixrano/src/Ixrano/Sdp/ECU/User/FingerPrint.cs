/*
 * Four text fields with change notification from the Notifiable base; Update copies another
 * fingerprint's values into this instance, so bound views see the change without the object being
 * swapped.
 */
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.ECU.User
{
    public class FingerPrint : Notifiable
    {
        /// <summary>
        /// Writes the fields directly and raises one notification right after each field. The
        /// argument must not be null, as its fields are read without a check.
        /// </summary>
        public void Update(FingerPrint fingerPrint)
        {
            this._usbKey = fingerPrint._usbKey;
            this.NotifyPropertyChanged("UsbKey");
            this._appId = fingerPrint._appId;
            this.NotifyPropertyChanged("AppId");
            this._appVersion = fingerPrint._appVersion;
            this.NotifyPropertyChanged("AppVersion");
            this._accessDate = fingerPrint._accessDate;
            this.NotifyPropertyChanged("AccessDate");
        }

        public string UsbKey
        {
            get { return _usbKey; }
            set 
            { 
                _usbKey = value;
                NotifyPropertyChanged("UsbKey");
            }
        }
        private string _usbKey;
        public string AppId
        {
            get { return _appId; }
            set 
            { 
                _appId = value;
                NotifyPropertyChanged("AppId");
            }
        }
        private string _appId;
        public string AppVersion
        {
            get { return _appVersion; }
            set
            {
                _appVersion = value;
                NotifyPropertyChanged("AppVersion");
            }
        }
        private string _appVersion;
        /// <summary>
        /// The access date is kept as text; no date parsing happens here.
        /// </summary>
        public string AccessDate
        {
            get { return _accessDate; }
            set
            {
                _accessDate = value;
                NotifyPropertyChanged("AccessDate");
            }
        }
        private string _accessDate;
    }

}
