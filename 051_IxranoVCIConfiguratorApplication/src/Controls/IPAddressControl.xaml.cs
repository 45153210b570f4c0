using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.VCIConfigurator.Application.Controls
{
    /// <summary>
    /// The direction a field asks focus to move in.
    /// </summary>
    public enum Direction
    {
        Forward,
        Backward
    }

    /// <summary>
    /// Interaction logic for IPAddressControl.xaml
    /// </summary>
    public partial class IPAddressControl : UserControl
    {
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register("Address", typeof(string), typeof(IPAddressControl));

        /// <summary>
        /// Keyed 0 to 3 in visual order, so the separator TextBlocks do not shift the field
        /// indexes.
        /// </summary>
        private Dictionary<uint, IPAddressField> _fieldControls;

        public IPAddressControl()
        {
            InitializeComponent();
            Loaded += FinishedLoaded;
            // Runs after InitializeComponent because FieldContainer only exists once the XAML is
            // loaded.
            GetFieldControls();
        }

        /// <summary>
        /// Finishes setup after the dependencyproperties have been set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FinishedLoaded(object sender, RoutedEventArgs e)
        {
            // This need to be after the Loaded event because Address needs
            // to be set before the fieldControls are updated with the correct
            // value
            if (!string.IsNullOrEmpty(Address))
            {
                uint[] address = ParseAddressString(Address);
                UpdateFieldControls(address);
            }

            // Listeners are attached only after the initial values are written. Otherwise each
            // field's TextChanged would rebuild Address from partly filled fields.
            AttachEventListeners();
        }

        /// <summary>
        /// Attaches event listeners to the inner ipaddress fields
        /// </summary>
        private void AttachEventListeners()
        {
            foreach (IPAddressField ipaField in _fieldControls.Values)
            {
                ipaField.ChangeFocus += ChangeFieldControlFocus;
                ipaField.TextChanged += FieldControlTextChanged;
            }
        }

        /// <summary>
        /// Updates the address dependency property when all four fields
        /// have been updated with ipaddress digits
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FieldControlTextChanged(object sender, TextChangedEventArgs e)
        {
            var sb = new StringBuilder();
            string val;

            for (uint i = 0; i < 4; i++)
            {
                IPAddressField field = _fieldControls[i];
                val = (string.IsNullOrEmpty(field.Text)) ? "0" : field.Text;
                sb.Append(val + ".");
            }

            // This runs once per field edit and goes through the setter, which parses the text
            // back into the fields.
            Address = sb.ToString().TrimEnd('.');
        }

        /// <summary>
        /// Handles the GotFocus request from the different fields
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="direction">The direction to move focus</param>
        private void ChangeFieldControlFocus(IPAddressField sender, Direction direction)
        {
        }

        /// <summary>
        /// Finds the IPAddressField controls in the fieldcontainter
        /// It's saved in a dictionary so that we can insert "." and ":"
        /// between them on the graphical interface without afffecting the
        /// order of the field controls
        /// </summary>
        private void GetFieldControls()
        {
            _fieldControls = new Dictionary<uint, IPAddressField>();
            UIElementCollection children = FieldContainer.Children;
            uint i = 0;

            foreach (object child in children)
            {
                var fieldControl = child as IPAddressField;

                if (fieldControl != null)
                {
                    _fieldControls.Add(i, fieldControl);
                    i++;
                }
            }
        }

        /// <summary>
        /// Sets the address
        /// </summary>
        public string Address
        {
            // Bindings that write the dependency property directly bypass this setter, so they do
            // not update the fields.
            get { return (string) GetValue(AddressProperty); }
            set
            {
                // Null is rejected because parsing would fail on it. An empty string passes
                // through to parsing.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                SetValue(AddressProperty, value);

                // Malformed input is still stored in the property but leaves the fields unchanged,
                // because the exception from ParseAddressString is swallowed.
                try
                {
                    uint[] addressArray = ParseAddressString(value);
                    UpdateFieldControls(addressArray);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Parses an address string and creates an uint array
        /// from a input like "255.X.Y.Z"
        /// The item at index 0 will take the first value and
        /// so on
        /// If value is unparsable we will use 0 as value
        /// </summary>
        /// <param name="addressString">The address we want to set</param>
        /// <returns>addressarray</returns>
        private uint[] ParseAddressString(string addressString)
        {
            string[] addressParts = addressString.Split('.');
            var addressArray = new uint[4];

            // Exactly four dot-separated parts are required, otherwise this throws. Callers either
            // catch the exception or check for empty first.
            if (addressParts.Length != 4)
            {
                throw new IndexOutOfRangeException("String must be on the format 'nnn.xxx.yyy.zzz'");
            }

            for (uint i = 0; i < 4; i++)
            {
                uint result;
                // Non-numeric and negative parts become 0, and values above 255 are clamped. For
                // example, "300.a.-1.7" gives 255, 0, 0, 7.
                if (!uint.TryParse(addressParts[i], out result))
                {
                    result = 0;
                }

                if (result > 255)
                {
                    result = 255;
                }

                addressArray[i] = result;
            }

            return addressArray;
        }

        /// <summary>
        /// Updates the fieldcontrols with new data
        /// </summary>
        /// <param name="addressArray"></param>
        private void UpdateFieldControls(uint[] addressArray)
        {
            for (uint i = 0; i < 4; i++)
            {
                _fieldControls[i].Text = addressArray[i].ToString();
            }
        }
    }
}
