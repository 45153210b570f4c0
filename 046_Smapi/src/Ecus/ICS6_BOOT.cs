/*
 * Same two download calls as ICOPC4_BOOT, with identical signatures, for this boot ECU type.
 */
namespace Smapi.Ecus
{
    using Smapi.Errors;

    public interface ICS6_BOOT : ICCommonEcu
    {
        ScommHResult RequestHighSpeedDownload(uint address, byte numberOfBytes, byte[] data, out byte checkSum);
        ScommHResult RequestHighSpeedDownloadParallel(uint address, ushort enabledBlocks, byte[] data, out byte checkSum);
    }
}
