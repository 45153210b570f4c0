// Stand-in for the native SCOMM library (the opaque ICS_*/sops.* types as 040 ScommWrapper and 046 Smapi spell them), not the product's code.
// A pointer of these types is an Objects handle to the simulation object behind it.

public struct ICS_ProductFactory { }
public struct ICS_Product { }
public struct ICS_Hardware { }
public struct ICS_NetworkVCI { }
public struct ICS_ErrorInfo { }
public struct ICS_DefaultECU { }
public struct ICS_CommonECU { }
public struct ICS_ECU { }
public struct ICS_ECU_ID { }
public struct ICS_Enum { }
public struct ICS_DutyCycleVariable { }
public struct ICS_UserData { }
public struct ICS_UserDataBlock { }
public struct IIxranoState { }
public struct ICS_License { }
public struct ICS_LicenseInUse { }
public struct ICS_Licenses { }
public struct ICS_LicenseUpdate { }
public struct ICS_LicenseHandler { }
public struct ICS_LicenseHandlerFactory { }
public struct ICS_SCOMMConfigurationHandler { }
public struct ICS_SCOMMConfigurationHandlerFactory { }

namespace sops
{
    public struct ISops { }
    public struct IXpc { }
    public struct IReconfig { }
    public struct IEcu
    {
        public struct IFp { }
    }
}
