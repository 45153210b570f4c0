using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsReconfig
    {
        /// <summary>
        /// Reads every property from the native reconfiguration; the setters notify changes.
        /// </summary>
        private unsafe void InitFromSCOMM()
        {
            Reconfig reconfig = (Reconfig)Objects.Get(NativeReconfig);
            reinitCount++;
            Description = reconfig.Description;
            Id = reconfig.Id;
            Range = reconfig.Range;
            Resolution = reconfig.Resolution;
            Status = reconfig.Status;
            Type = reconfig.Type;
            Unit = reconfig.Unit;
            _value = reconfig.Value;
        }
    }
}
