/*
 * Holds a batch of diagnostic requests. Each request is appended with a protocol, an address type
 * and a target given either as an EcuSystem or as a raw CAN address byte. Responses are appended
 * with an index, and stored requests are read back by index through GetRequest, with Size as the
 * count.
 */
namespace Smapi.Batch
{
    using Smapi;
    using Smapi.Ecus;
    using Smapi.Errors;

    public interface ICBatch : ICBaseInterface
    {
        ScommHResult AppendRequest(ProtocolType protocolType, AddressType addressType, EcuSystem ecuSystem, byte[] request);
        ScommHResult AppendRequest(ProtocolType protocolType, AddressType addressType, byte canAddress, byte[] request);
        ScommHResult AppendResponse(int index, EcuSystem ecuSystem, byte[] response, int resultCode);
        ScommHResult AppendResponse(int index, byte canAddress, byte[] response, int resultCode);
        ScommHResult GetRequest(int index, out ICRequest request);

        int Size { get; }
    }
}
