/*
 * Holds one I/O service together with the values used to activate and deactivate it, and raises
 * PropertyChanged when most of them change so bound views refresh. One constructor targets a CAN
 * address and seeds the values from the service kind alone. The other takes a measurement and also
 * derives the deactivation value from it. Service kinds are checked in a fixed order: continuous,
 * then discrete, then Ixrano state, so the first matching flag decides.
 */
using System;
using System.ComponentModel;
using Ixrano.Sdp.Application;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.ECU.User;

namespace Ixrano.Sdp.ECU.User
{
    #region public interface

    public class Activatable : IActivatable, INotifyPropertyChanged
    {
        /// <summary>
        /// Continuous services start with "0" for both activation and deactivation. Discrete and
        /// Ixrano-state services take the ScommID of their first value and leave deactivation
        /// empty. With no matching kind, or an empty value list, both stay empty.
        /// </summary>
        public Activatable(IIOService s, string CANaddress)
        {
            _service = s;
            _measurement = null;
            _activationValue = string.Empty;
            _deactivationValue = string.Empty;

            // Set the initial activation values
            if (s.IsContinuous)
            {
                string stringkoll = "0";
                _deactivationValue = stringkoll;
                _activationValue = stringkoll;
            }
            else if (s.IsDiscrete && s.DiscreteValues.Count > 0)
            {
                _activationValue = s.DiscreteValues[0].ScommID;
            }
            else if (s.IsIxranoState && s.IxranoStateActivationValues.Count > 0)
            {
                _activationValue = s.IxranoStateActivationValues[0].ScommID;
            }
            this.CANaddress = CANaddress;
        }

        /// <summary>
        /// Continuous services take the measurement's text as activation value. Deactivation is
        /// left empty here so that the closing UpdateDeactivationValue call fills it from the
        /// measurement.
        /// </summary>
        public Activatable(IIOService s, IMeasurement m)
        {
            _service = s;
            _measurement = m;
            _activationValue = string.Empty;
            _deactivationValue = string.Empty;

            // Set the initial activation values
            if (s.IsContinuous)
            {
                _activationValue = m.ToString();
            }
            else if (s.IsDiscrete && s.DiscreteValues.Count > 0)
            {
                _activationValue = s.DiscreteValues[0].ScommID;
            }
            else if (s.IsIxranoState && s.IxranoStateActivationValues.Count > 0)
            {
                _activationValue = s.IxranoStateActivationValues[0].ScommID;
            }
            UpdateDeactivationValue();
        }

        public virtual IIOService IOService
        {
            get
            {
                return _service;
            }
            set
            {
                _service = value;
                NotifyPropertyChanged("IOService");
            }
        }

        public virtual IMeasurement Measurement
        {
            get
            {
                return _measurement;
            }
            set
            {
                _measurement = value;
                NotifyPropertyChanged("Measurement");
            }
        }

        public virtual string ActivationValue
        {
            get
            {
                return _activationValue;
            }
            set
            {
                _activationValue = value;
                NotifyPropertyChanged("ActivationValue");
            }
        }

        public virtual string DeactivationValue
        {
            get
            {
                return _deactivationValue;
            }
            set
            {
                _deactivationValue = value;
                NotifyPropertyChanged("DeactivationValue");
            }
        }

        /// <summary>
        /// Starts false; nothing in this class changes it except the setter.
        /// </summary>
        public virtual bool IsActivated
        {
            get
            {
                return _isActivated;
            }
            set
            {
                _isActivated = value;
                NotifyPropertyChanged("IsActivated");
            }
        }

        /// <summary>
        /// Unlike the other properties, setting this raises no PropertyChanged.
        /// </summary>
        public virtual string CANaddress
        {

            get
            {
                return _canAddress;
            }
            set
            {
                _canAddress = value;
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public virtual event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region private
        private IIOService _service;
        private IMeasurement _measurement;
        private string _activationValue;
        private string _deactivationValue;
        private bool _isActivated;
        private string _canAddress;
        #endregion
        /// <summary>
        /// Fills the deactivation value only when a measurement exists and the value is still
        /// empty, so a value already set is never overwritten. Discrete measurements prefer their
        /// Ixrano-state activation value and fall back to their text; other measurements use their
        /// text.
        /// </summary>
        public virtual void UpdateDeactivationValue()
        {
            if (null != _measurement && _deactivationValue == string.Empty)
            {
                if (MeasurementType.Discrete == _measurement.Type)
                {
                    IDiscreteMeasurement dm = _measurement as IDiscreteMeasurement;
                    if (!String.IsNullOrEmpty(dm.IxranoStateActivationValue))
                    {
                        _deactivationValue = dm.IxranoStateActivationValue;
                    }
                    else
                    {
                        _deactivationValue = dm.ToString();      
                    }
                }
                else
                {
                    _deactivationValue = _measurement.ToString();
                }
            }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
