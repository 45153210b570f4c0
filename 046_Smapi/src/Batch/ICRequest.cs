/*
 * One batch request: its protocol, address type, address byte and request bytes, with responses
 * fetched by index through GetResponse.
 */
namespace Smapi.Batch
{
    using Smapi;
    using Smapi.Errors;

    public interface ICRequest : ICBaseInterface
    {
        ScommHResult GetResponse(int index, out ICResponse response);

        ProtocolType Protocol { get; }
        AddressType AddressType { get; }
        byte Address { get; }
        byte[] Request { get; }
        int Size { get; }
    }
}
