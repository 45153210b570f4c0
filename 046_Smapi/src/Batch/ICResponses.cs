/*
 * Collection of ICResponse items, fetched by index through GetResponse, with a Size count and an
 * IsEmpty test.
 */
namespace Smapi.Batch
{
    using Smapi;
    using Smapi.Errors;
    using System.Runtime.InteropServices;

    public interface ICResponses : ICBaseInterface
    {
        ScommHResult GetResponse(int index, out ICResponse response);

        bool IsEmpty { get; }
        int Size { get; }
    }
}
