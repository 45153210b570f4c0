// Stand-in for the native SCOMM library: the opaque ICS_*/sops.*/std.* types that only 046 Smapi spells, not the product's code.
// A pointer of these types is an Objects handle to the simulation object behind it.

public struct ICS_DTC { }
public struct ICS_FunctionalServices { }
public struct ICS_UserDataFactory { }
public struct ICS_UserBlockFactory { }
public struct ICS_Batch { }
public struct ICS_BatchFactory { }
public struct ICS_Request { }
public struct ICS_Response { }
public struct ICS_Responses { }
public struct ICS_SCOMM_SOPS_Factory { }
public struct ICS_A4 { }
public struct ICS_BCI1 { }
public struct ICS_BMU5 { }
public struct ICS_C200 { }
public struct ICS_TCO { }
public struct ICS_TCOSC1 { }
public struct ICS_TCOSC2 { }
public struct ICS_TEST { }
public struct ICS_TPM { }
public struct ICS_WTA { }
public struct ICS_ZF { }
public struct ICS_ZF3 { }

namespace sops
{
    public struct INativeEcu
    {
        public struct INativeFp { }
    }
    public struct INativeUfc
    {
        public struct INativeUc { }
    }
    public struct INativeFpc { }
    public struct INativeFpcEx { }
    public struct INativeRtd { }
    public struct INativeXpc { }
    public struct IFingerPrint { }
    public struct IServerInfo { }
    public struct IVersion { }
}

namespace std
{
    /// <summary>A native list of control-unit pointers (ICS_DefaultECU*).</summary>
    public struct cp { }
}
