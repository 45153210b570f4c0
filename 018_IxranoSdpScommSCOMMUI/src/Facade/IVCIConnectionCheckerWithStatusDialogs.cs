namespace Ixrano.Sdp.Scomm.SCOMMUI.Facade
{
    /// <summary>
    /// Lets callers guard an action on a live VCI connection, leaving the user-facing warning to
    /// the implementation.
    /// </summary>
    public interface IVCIConnectionCheckerWithStatusDialogs
    {
        /// <summary>
        /// Checks if there is a valid connection between the
        /// PC and VCI. If not, it shows a warning dialog and
        /// returns false; otherwise, it returns true.
        /// </summary>
        bool CheckVCIConnectionAndShowWarningDialog();
    }
}
