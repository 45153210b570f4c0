/*
 * One response entry: protocol, address type, address byte, raw response bytes, an integer result,
 * a What text and a negative response code.
 */
namespace Smapi.Batch
{
    using Smapi;

    public interface ICResponse : ICBaseInterface
    {
        ProtocolType Protocol { get; }
        AddressType AddressType { get; }
        byte Address { get; }
        byte[] Response { get; }
        int Result { get; }
        string What { get; }
        byte NegativeResponseCode { get; }
    }
}
