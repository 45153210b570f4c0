namespace Smapi.Batch
{
    using Smapi;
    using Smapi.Errors;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Size gives the count for GetResponse indexes, and IsEmpty is a one-byte boolean.
    /// </summary>
    public interface ICResponses : ICBaseInterface
    {
        ScommHResult GetResponse(int index, out ICResponse response);

        [MarshalAs(UnmanagedType.U1)]
        bool IsEmpty { get; }
        int Size { get; }
    }
}
