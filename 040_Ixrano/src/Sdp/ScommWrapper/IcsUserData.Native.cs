using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsUserData
    {
        public unsafe IcsUserData(ICS_UserData* userData)
        {
            _userData = userData;
            Refresh();
        }

        internal UserData Native
        {
            get { unsafe { return (UserData)Objects.Get(_userData); } }
        }

        /// <summary>
        /// Copies the native record into this object; Value notifies when it changed.
        /// </summary>
        internal unsafe void Refresh()
        {
            UserData native = Native;
            _name = native.Name;
            _unit = native.Unit;
            _description = native.Description;
            _dataType = native.DataType;
            _status = native.Status;
            _rawData = native.RawData;
            _icEnum = native.Enum == null ? null : new IcsEnum(Objects.New<ICS_Enum>(native.Enum));
            Value = native.Value;
        }

        /// <summary>
        /// Hands the value set here to the native record before it is written to the control unit.
        /// </summary>
        internal void Store()
        {
            Native.Value = _value;
        }

        public void SetValue(string value)
        {
            Value = value;
        }
    }
}
