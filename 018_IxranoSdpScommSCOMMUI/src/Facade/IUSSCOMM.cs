using System;

namespace Ixrano.Sdp.Scomm.SCOMMUI.Facade
{
    /// <summary>
    /// UI facade for the PC-to-VCI connection dialogs; both Open and Show members have
    /// event-handler signatures so they can be wired directly to UI events.
    /// </summary>
    public interface IUSSCOMM
    {
        /// <summary>
        /// Shows the Connection Dialog between the PC and  the VCI.
        /// </summary>
        void OpenVCIConnectionWindow(object sender, EventArgs e);

        /// <summary>
        /// Shows Vci Info Window.
        /// </summary>
        void ShowVciInfoWindow(object sender, EventArgs e);

        /// <summary>
        /// Gets the vci connection checker.
        /// </summary>
        IVCIConnectionCheckerWithStatusDialogs GetVCIConnectionChecker();
    }
}
