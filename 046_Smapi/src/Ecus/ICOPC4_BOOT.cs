/*
 * Boot ECU interface with two download calls to a uint address, each returning a one-byte
 * checksum. The parallel form takes a ushort enabledBlocks value instead of a byte count.
 */
namespace Smapi.Ecus
{
    using Smapi.Errors;

    public interface ICOPC4_BOOT : ICCommonEcu
    {
        ScommHResult RequestHighSpeedDownload(uint address, byte numberOfBytes, byte[] data, out byte checkSum);
        ScommHResult RequestHighSpeedDownloadParallel(uint address, ushort enabledBlocks, byte[] data, out byte checkSum);
    }
}
