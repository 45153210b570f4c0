// Stand-in for the native SCOMM library (the VCI and USB key info records it fills in), not the product's code.

/// <summary>VCI identity as the library copies it out; strings are zero-terminated ANSI.</summary>
public unsafe struct _SC_VCIInfo
{
    public int version;
    public short channel;
    public fixed sbyte name[64];
    public fixed sbyte serialNo[64];
    public fixed sbyte firmwareRevision[64];
    public fixed sbyte hardwareRevision[64];
    public fixed sbyte id[64];
    public fixed sbyte apiProductVersion[64];
    public fixed sbyte apiDllVersion[64];
    public fixed sbyte driverProductVersion[64];
    public fixed sbyte driverDllVersion[64];
    public fixed sbyte manufacturerName[64];
    public fixed sbyte deviceDescription[128];
    public fixed sbyte secondDriverProductVersion[64];
    public fixed sbyte secondDriverDllVersion[64];
    public fixed sbyte secondDriverDllType[64];
    public fixed sbyte devicePhysicalPosition[64];
    public fixed sbyte configuredName[64];
    public int connectionType;
    public int channelQuality;
    public int roundTripTime;
}

/// <summary>USB licence key record.</summary>
public unsafe struct _SC_UsbKeyInfo
{
    public int version;
    public fixed sbyte serialNo[64];
    public fixed sbyte ixranoNo[64];
    public int rights;
    public int keyVersion;
    public int keyActive;
    public int batteryStatus;
    public fixed sbyte dateTime[64];
}

namespace ScommNative
{
    public static unsafe class Text
    {
        /// <summary>Copies a string into a fixed ANSI buffer, cut to fit, zero-terminated.</summary>
        public static void Copy(string value, sbyte* buffer, int size)
        {
            int i = 0;
            if (value != null)
                for (; i < value.Length && i < size - 1; i++)
                    buffer[i] = (sbyte)(value[i] < 128 ? value[i] : '?');
            buffer[i] = 0;
        }
    }
}
