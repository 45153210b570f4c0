namespace Ixrano.Sdp.ResourceFramework
{
    /// <summary>
    /// The out forms of IPLC.GetAttribute that callers use beside the ref forms; a missing
    /// attribute gives NaN, an empty string or 0.
    /// </summary>
    public static class PlcExtensions
    {
        public static bool GetAttribute(this IPLC plc, string name, out double value)
        {
            value = double.NaN;
            return plc.GetAttribute(name, ref value);
        }

        public static bool GetAttribute(this IPLC plc, string name, out string value)
        {
            value = string.Empty;
            return plc.GetAttribute(name, ref value);
        }

        public static bool GetAttribute(this IPLC plc, string name, out int value)
        {
            value = 0;
            return plc.GetAttribute(name, ref value);
        }
    }
}
