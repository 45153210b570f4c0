/*
 * Read-only view of one IO's user data: the underlying value, its read type, its supported
 * functions, and its error code and details.
 */
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpUserData
    {
        IcsUserData UserData { get; }
        ReadTypes Type { get; }

        bool IsRead { get; }
        bool IsControl { get; }
        bool IsWrite { get; }
        bool IsReset { get; }
        bool HasError{ get; }

        long ErrorCode { get; }
        IcsError Error { get; }

        string ToString();
    }
}
