/*
 * USB key access layered on IHwHandler's pause and resume, offering a presence check, a read step,
 * separate getters for key fields and the whole IcsUSBKeyInfo.
 */
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Scomm.Hardware.Facade
{
    public interface IUSBKeyHandler : IHwHandler
    {
        bool IsOneKeyInserted();

        void ReadUsbKeyInfo();

        string GetKeyId();

        string GetUsbIxranoId();

        int GetUsbBatteryStatus();

        bool GetUsbActiveStatus();

        string GetUsbKeyTimeAndDate();

        int GetUsbKeyType();

        int GetUsbKeyVersion();

        IcsUSBKeyInfo GetUSBKeyInfo();
    }
}
