/*
 * Mirrors one fixed parameter of a SOPS control unit. InitIcsFpFromFp copies every property of the
 * native Parameter into fields, and SetValue writes through to the native object before copying
 * again.
 */
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsFp
    {
        private unsafe sops.IEcu.IFp* _fp;

        private unsafe void InitIcsFpFromFp(sops.IEcu.IFp* fp)
        {
            _fp = fp;
            Parameter native = (Parameter)Objects.Get(fp);
            _name = native.Name;
            _value = native.Value;
            _status = native.Status;
            _type = native.Type;
            _description = native.Description;
            _unit = native.Unit;
            _resolution = native.Resolution;
            _defaultValue = native.DefaultValue;
            _fingerPrint = native.FingerPrint;
            _range = native.Range;
            _isUpdated = native.Updated;
        }

        /// <summary>
        /// Sets the parameter's value in the SOPS; a value outside the range is refused with a non-zero code.
        /// </summary>
        public unsafe int SetValue(string value)
        {
            Parameter native = (Parameter)Objects.Get(_fp);
            // On refusal, neither the native parameter nor the cached fields change.
            if (!Sops.InRange(native.Range, value))
                return Result.InvalidArg;
            native.Value = value;
            native.Updated = true;
            // Copies again so the cached _value and _isUpdated match what was just written.
            InitIcsFpFromFp(_fp);
            return Result.Ok;
        }
    }
}
