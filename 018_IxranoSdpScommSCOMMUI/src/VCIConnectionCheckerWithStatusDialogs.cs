namespace Ixrano.Sdp.Scomm.SCOMMUI
{
    /// <summary>
    /// Blocking check run before work that needs the VCI. A false result means a dialog has already
    /// told the user why.
    /// </summary>
    class VCIConnectionCheckerWithStatusDialogs : Facade.IVCIConnectionCheckerWithStatusDialogs
    {
        /// <summary>
        /// Checks that a VCI is connected to the pc and that 15 key is supplying the vci.
        /// If any check fails a message will be presented to the user.
        /// This method will block until the user resolves potential problem
        /// </summary>
        /// <returns>True if VCI is connected to the pc and 15 key is supplying the VCI.</returns>
        public bool CheckVCIConnectionAndShowWarningDialog()
        {
            Scomm.Hardware.Facade.IBSHardware bsHardware = Scomm.Hardware.Enterprise.HwManager.Instance;
            var isConnected = bsHardware.GetVCIConnectionChecker().IsVCIConnectedToPC();
            if (!isConnected)
            {
                // The dialog lets the user plug in the VCI. The connection is checked once more
                // after it is dismissed, with no further retry.
                MessageBoxes.ShowNoVCIDialog();

                // Check again if a VCI now is connected, after user has dismissed the dialog
                if (!bsHardware.GetVCIConnectionChecker().IsVCIConnectedToPC())
                {
                    return false;
                }
            }
            var isSupplied = false;
            try
            {
                // If the power query throws, the result stays false and is reported as no power.
                isSupplied = bsHardware.GetVCIHandler().IsCanPowerConnectedToVCI();
            }
            catch
            { 
                //Ignore exceptions
            }
            if (!isSupplied)
            {
                // Unlike the connection check, there is no recheck here after the dialog; the
                // method returns false at once.
                MessageBoxes.ShowNoCANPowerConnectToVCIDialog();
                return false;
            }
            return true;
        }
    }
}
