/*
 * Defines the numeric values of a reconfiguration's Type and Status, and fills an IcsReconfig from
 * its native reconfiguration.
 */
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>Values of IcsReconfig.Type.</summary>
    public static class SCOMM_RECONFIG_PROP_TYPE
    {
        public const ushort SCOMM_RECONFIG_PROP_TYPE_DISCRETE = 0;
        public const ushort SCOMM_RECONFIG_PROP_TYPE_INTEGER = 1;
        public const ushort SCOMM_RECONFIG_PROP_TYPE_COMBINED_ONLY_ONE = 2;
        public const ushort SCOMM_RECONFIG_PROP_TYPE_COMBINED_ONE_OR_MORE = 3;
    }

    /// <summary>Values of IcsReconfig.Status.</summary>
    public static class SCOMM_RECONFIG_PROP_STATUS
    {
        public const ushort SCOMM_RECONFIG_PROP_STATUS_OK = 0;
        public const ushort SCOMM_RECONFIG_PROP_STATUS_ERROR = 1;
    }

    public partial class IcsReconfig
    {
        /// <summary>
        /// Reads every property from the native reconfiguration; the setters notify changes.
        /// </summary>
        private unsafe void InitFromSCOMM()
        {
            Reconfig reconfig = (Reconfig)Objects.Get(NativeReconfig);
            // reinitCount counts how many times this object has been filled from the native side.
            reinitCount++;
            Description = reconfig.Description;
            Id = reconfig.Id;
            Range = reconfig.Range;
            Resolution = reconfig.Resolution;
            Status = reconfig.Status;
            Type = reconfig.Type;
            Unit = reconfig.Unit;
            // _value is assigned to the field directly, unlike the others, which go through
            // property setters.
            _value = reconfig.Value;
        }
    }
}
