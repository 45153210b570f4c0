using UF = Ixrano.Sdp.UserFramework;
using NU = Ixrano.Sdp.UserFramework.User;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Holds no state, and the constructor does nothing.
    /// </summary>
    public class SparePartAdapt
    {
        /// <summary> 
        /// Constructor for the SparePartAdapt
        /// </summary>
        public SparePartAdapt()
        {
        }

        /// <summary>
        /// Starts the native spare part adaption guide of the server.
        /// </summary>
        public unsafe void startSPAGuide(IServer server)
        {
            Module1.StartSpaGuide(server.NativePtr.ToPointer());
        }
    }
}
