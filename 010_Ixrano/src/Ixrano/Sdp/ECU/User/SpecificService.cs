using System;
using System.Collections.Generic;
using System.Windows; 
using System.ComponentModel;
using System.Text.RegularExpressions;


internal delegate void PerformInvoke(string id, object sender, EventArgs e);
namespace Ixrano.Sdp.ECU.User
{

    /// <summary>
	/// ECU specific class for the ISpecificService interface.
	/// </summary>
    public partial class SpecificService : DependencyObject, ISpecificService, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// RequestName and IOName both read this field, so IOName always follows RequestName and
        /// has no setter of its own.
        /// </summary>
        private string _requestName;
        private List<ICommandArgument> _inputs;
        private List<ICommandArgument> _outputs;
        /// <summary>
        /// NativePtr hands this pointer out as an IntPtr; a null pointer comes out as IntPtr.Zero.
        /// </summary>
        private unsafe ecu.ISpecificService* _native;
        private string _value;

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only Value raises this event here; InputValue changes go through the dependency property
        /// callback instead.
        /// </summary>
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
          if (PropertyChanged != null)
            PropertyChanged(sender, e);
        }

        /// <summary>
        /// DependencyProperty
        /// </summary>
        public static DependencyProperty InputValueProperty =
          DependencyProperty.Register("InputValue", typeof(string), typeof(SpecificService), new PropertyMetadata("0", InputValueChanged));

        /// <summary>
        /// Gets and sets RequestName
        /// </summary>
		public virtual string RequestName
        {
            get { return _requestName; }
            set
            {
                // The field is set before SetRequestName runs, so RequestName and IOName already
                // return the new name during that call.
                _requestName = value;
                SetRequestName(value);
            } // Fires the request
        }
        /// <summary>
        /// Gets IOName, which should be the same as the RequestName
        /// </summary>
        public virtual string IOName
        {
            get { return _requestName; }
        }
        /// <summary>
        /// Gets and sets Type
        /// </summary>
        public virtual string Type { get; set; }
        /// <summary>
        /// Gets and sets NamePresentation
        /// </summary>
        public virtual string NamePresentation { get; set; }
        /// <summary>
        /// Gets and sets PhysicalQuantity
        /// </summary>
        public virtual string PhysicalQuantity { get; set; }
        /// <summary>
        /// Gets and sets IsOmittedForDemo
        /// </summary>
        public virtual bool IsOmittedForDemo { get; set; }
        /// <summary>
        /// Gets and sets InputValue
        /// </summary>
        public virtual string InputValue
        {
            // The dependency property defaults to the string "0", and every change runs
            // InputValueChanged, which passes the new text to SetInputValue.
            get { return (string)GetValue(InputValueProperty); }
            set { SetValue(InputValueProperty, value); }
        }
        /// <summary>
        /// Gets and sets Value
        /// </summary>
        public virtual string Value
        {
            get { return _value; }
            set
            {
                // Null is stored as an empty string, so Value returns null only before its first
                // assignment.
                _value = (value != null ? value : String.Empty);
                raise_PropertyChanged(this, new PropertyChangedEventArgs("Value"));
            }
        }
        /// <summary>
        /// Gets and sets Inputs
        /// </summary
        public virtual ICollection<ICommandArgument> Inputs
        {
            get { return _inputs; }
            set
            {
                // Copies the items into a new list, so later changes to the passed collection are
                // not seen; null gives an empty list.
                _inputs = new List<ICommandArgument>();
                if (null != value)
                {
                    foreach (ICommandArgument input in value)
                    {
                        _inputs.Add(input);
                    }
                }
            }
        }
        /// <summary>
        /// Gets first element of Inputs
        /// </summary>
        public virtual ICommandArgument Input
        {
            get
            {
                // Returns null when Inputs was never set or is empty.
                if (_inputs != null && _inputs.Count > 0)
                {
                    return _inputs[0];
                }
                else return null;
            }
        }
        /// <summary>
        /// Gets and sets Outputs
        /// </summary>
        public virtual ICollection<ICommandArgument> Outputs
        {
            get { return _outputs; }
            set
            {
                _outputs = new List<ICommandArgument>();
                if (null != value)
                {
                    foreach (ICommandArgument output in value)
                    {
                        _outputs.Add(output);
                    }
                }
            }
        }
        /// <summary>
        /// Gets highest "max" value among Outputs
        /// </summary>
        public virtual double HighestOutputMaxValue
        {
            get
            {
                // Empty Outputs yield negative infinity. The loop has no null guard, so Outputs
                // must be set first. Maxima 5 and 12 give 12.
                double result = Double.NegativeInfinity;
                foreach (ICommandArgument output in Outputs)
                {
                    result = Math.Max(result, output.Max);
                }
                return result;
            }
        }
        /// <summary>
        /// Gets lowest "min" value among Outputs
        /// </summary>
        public virtual double LowestOutputMinValue
        {
            get
            {
                // Empty Outputs yield positive infinity. Minima -3 and 0 give -3.
                double result = Double.PositiveInfinity;
                foreach (ICommandArgument output in Outputs)
                {
                    result = Math.Min(result, output.Min);
                }
                return result;
            }
        }
        /// <summary>
        /// Gets first element of Outputs
        /// </summary>
        public virtual ICommandArgument Output
        {
            get
            {
                if (_outputs != null && _outputs.Count > 0)
                {
                    return _outputs[0];
                }
                else return null;
            }
        }
        /// <summary>
        /// Gets unmanaged object native pointer
        /// </summary>
		public virtual unsafe IntPtr NativePtr
		{
			get
			{
				return new IntPtr(_native);
			}
		}
        /// <summary>
        /// Gets Error
        /// </summary>
        public virtual string Error { get { return null; } }
        /// <summary>
        /// Gets the value of the property by name
        /// </summary>
        public virtual string this[string propertyName]
        {
            get
            {
                // Only InputValue is validated, and only when the first input is text; null means
                // no error.
                if (propertyName != "InputValue") return null;
                if (Input == null) return null;
                if (!Input.IsText) return null;
                return ValidateTextValue();
            }
        }
        /// <summary>
        /// Converts this instance to a String
        /// </summary>
        /// <returns>Returns a string</returns>
        public override string ToString()
        {
            return String.Format("PresentationName: {0}, Type: {1}, RequestName: {2}", NamePresentation, Type, RequestName);
        }

        public static void InputValueChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
          SpecificService specificService = (SpecificService)dp;
          specificService.SetInputValue((string)(e.NewValue));
        }

        #region TextValidation
        private string ValidateTextValue()
        {
            if (InputValue != null)
            {
                // Regex.Match succeeds on a match anywhere in the text, so the pattern itself must
                // be anchored to require the whole value to fit.
                Match match = Regex.Match(InputValue, Input.TextValueRegExp);
                return match.Success ? null : "RegularExpression Error";
            }
            // A null InputValue counts as a validation error.
            return "RegularExpression Error";
        }
        #endregion
    }

}
