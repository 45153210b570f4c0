/*
 * Fills the current product identification through a ref string with a bool success result, and
 * returns the stored identification.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IScommMgr
    {
        bool GetCurrentProductIdentification(ref string vinNumber);

        string GetStoredProductIdentification();
    }
}
