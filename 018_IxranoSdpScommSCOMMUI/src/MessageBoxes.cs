/*
 * Builds and shows the modal message boxes of the VCI user interface. ShowVciInfo reads the VCI
 * description and several status checks from the hardware layer's VCI handler. It turns each one
 * into text from the Authorizer resource set through Utils.GetTextAuthorizer and lays the lines
 * out in a FlowDocument. When the firmware check is not true, the dialog gets a second button that
 * hands off to VCIFirmwareUpdate.UpdateVCIFirmware. The other methods are thin wrappers that
 * create a new ExtendedMessageBox per call with a fixed button set and icon; the three
 * Show...Dialog methods fetch a header and message key pair before calling one of them.
 */
using System;
using System.Windows.Documents;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.Scomm.SCOMMUI
{
    internal class MessageBoxes
    {
        /// <summary>
        /// Separates one status line or label/value pair from the next in the VCI info text;
        /// ThreeNewLines ends each of the first two groups of lines.
        /// </summary>
        private static readonly string TwoNewLines = Environment.NewLine + Environment.NewLine;
        private static readonly string ThreeNewLines = Environment.NewLine + Environment.NewLine + Environment.NewLine;
        /// <summary>
        /// Source name passed with each info log entry written when a VCI status query throws.
        /// </summary>
        private static string FILENAME = "SCOMMUI.MessageBoxs";

        /// <summary>
        /// The GetVCIInfo call and the property reads are not guarded, so an exception there leaves
        /// the method before any dialog appears; each later status query is guarded on its own.
        /// </summary>
        public static void ShowVciInfo()
        {
            var vciHandler = Scomm.Hardware.Enterprise.HwManager.Instance.GetVCIHandler();
            var vciInfo = vciHandler.GetVCIInfo();
            var infoVersion = vciInfo.VCIInformationVersion;
            var channels = vciInfo.VCIChannelNumberStr;
            var name = vciInfo.ChannelName;
            var serialNo = vciInfo.SerialNumber;
            var fwNo = vciInfo.FirmwareRevision;
            var hwNo = vciInfo.HardwareRevision;
            var id = vciInfo.InterfaceIdentity;
            var apiProdVersion = vciInfo.ApiProductVersion;
            var apiDllVersion = vciInfo.ApiDllVersion;
            var driverProdVersion = vciInfo.DriverProductVersion;
            var driverDllVersion = vciInfo.DriverDllVersion;
            var configuredName = vciInfo.ConfiguredName;
            var signalQualityString = vciInfo.ChannelQualityStr;

            // Each status query below starts at false and stays false if the call throws, so a
            // failed read shows the negative text rather than stopping the dialog; the failure is
            // only logged at info level.
            var isIxranoVci = false;
            try
            {
                isIxranoVci = vciHandler.IsIxranoVCI();
            }
            catch
            { 
                Log.WriteInfoLogEvent("Error reading vci info: isIxranoVCI", FILENAME);   
            }
            
            var strIsIxranoVCI = Utils.GetTextAuthorizer(isIxranoVci ? "IsIxranoVCI" : "IsNotIxranoVCI");

            var isConnToCan = false;
            try
            {
                isConnToCan = vciHandler.IsCanPowerConnectedToVCI();
            }
            catch
            {
                Log.WriteInfoLogEvent("Error reading vci info: isCanPowerConnectToVci", FILENAME);
            }
            var strIsConnected = Utils.GetTextAuthorizer(isConnToCan ? "IsConnected" : "IsNotConnected");

            var hasCanFrames = false;
            try
            {
                hasCanFrames = vciHandler.HasVCICanFrames();
            }
            catch
            {
                Log.WriteInfoLogEvent("Error reading vci info: isCanPowerConnectToVci", FILENAME);
            }
            var strHasFrames = Utils.GetTextAuthorizer(hasCanFrames ? "HasCommunicaton" : "HasNotCommunicaton");


            // A false here, including one left by a thrown query, also makes the dialog below
            // offer the firmware update button.
            var vciFirmwareIsUpdated = false;
            try
            {
                vciFirmwareIsUpdated = vciHandler.IsVCIFirmwareUpdated();
            }
            catch (Exception)
            {
                Log.WriteInfoLogEvent("Error reading vci info: isCanPowerConnectToVci", FILENAME);
            }
            var strFirmwareUpdated = "";
            if (vciFirmwareIsUpdated)
            {
                strFirmwareUpdated = Utils.GetTextAuthorizer("VCIFirmwareIsUpToDate");
            }
            else
            {
                strFirmwareUpdated = Utils.GetTextAuthorizer("VCIFirmwareIsNotUpToDate");
            }

            var vciDriversIsUpdated = false;
            try
            {
                vciDriversIsUpdated = vciHandler.IsVCIDriversUpdated();
            }
            catch (Exception)
            {
                Log.WriteInfoLogEvent("Error reading vci info: IsVCIDriversUpdated", FILENAME);
            }
            var strVciDrivesUpdated = "";
            if (vciDriversIsUpdated)
            {
                strVciDrivesUpdated = Utils.GetTextAuthorizer("VCIDriversIsUpToDate");
            }
            else
            {
                strVciDrivesUpdated = Utils.GetTextAuthorizer("VCIDriversIsNotUpToDate");
            }


            // Starts at Undefined so that a failed query falls through to the unknown-type text in
            // the switch.
            var connType = Ixrano.Sdp.Scomm.Hardware.Facade.ConnectionType.Undefined;
            try
            {
                connType = vciHandler.GetConnectionType();
            }
            catch (Exception)
            {
                Log.WriteInfoLogEvent("Error reading vci info: GetConnectionType", FILENAME);
            }
            string connectionType = "";
            // Maps the hardware connection type to display text: Local is shown with the cable
            // text and Remote with the wireless text. A value outside these four cases leaves
            // connectionType as an empty string.
            switch (connType)
            {
                case Ixrano.Sdp.Scomm.Hardware.Facade.ConnectionType.Virtual:
                    connectionType = Utils.GetTextAuthorizer("VCIConnectionTypeVirtual");
                    break;
                case Ixrano.Sdp.Scomm.Hardware.Facade.ConnectionType.Local:
                    connectionType = Utils.GetTextAuthorizer("VCIConnectionTypeCable");
                    break;
                case Ixrano.Sdp.Scomm.Hardware.Facade.ConnectionType.Remote:
                    connectionType = Utils.GetTextAuthorizer("VCIConnectionTypeWireless");
                    break;
                case Ixrano.Sdp.Scomm.Hardware.Facade.ConnectionType.Undefined:
                    connectionType = Utils.GetTextAuthorizer("VCIConnectionTypeUnknown");
                    break;
            }

            // Labels and button captions also come from the Authorizer resource set;
            // Utils.GetTextAuthorizer returns an empty string for a missing key or a failed
            // lookup, so an absent entry shows as a blank label rather than an error.
            var header = Utils.GetTextAuthorizer("VciInfoHdr");
            var okBtnTxt = Utils.GetTextAuthorizer("OkButtonText");
            var updateVciBtnTxt = Utils.GetTextAuthorizer("UpdateVCIButtonText");

            var versionTxt = Utils.GetTextAuthorizer("VciVersion");
            var channelsTxt = Utils.GetTextAuthorizer("VciChannels");
            var nameTxt = Utils.GetTextAuthorizer("VciName");
            var serialTxt = Utils.GetTextAuthorizer("VciSerialNo");
            var fwTxt = Utils.GetTextAuthorizer("VciFWNo");
            var hwTxt = Utils.GetTextAuthorizer("VciHWNo");
            var idTxt = Utils.GetTextAuthorizer("VciId");
            var apiProdTxt = Utils.GetTextAuthorizer("ApiProductVersion");
            var apiDllTxt = Utils.GetTextAuthorizer("ApiDllVersion");
            var driverProdTxt = Utils.GetTextAuthorizer("DriverProductVersion");
            var driverDllTxt = Utils.GetTextAuthorizer("DriverDllVersion");
            var configuredNameTxt = Utils.GetTextAuthorizer("VCIConfiguredName");
            var connectionTypeTxt = Utils.GetTextAuthorizer("VCIConnectionType");
            var signalQualityTxt = Utils.GetTextAuthorizer("VCISignalQuality");

            // All text goes into one Paragraph as plain inlines, with spacing made of newline
            // characters rather than separate blocks. The order is five status lines, then
            // configured name, connection type and signal quality, then eleven label and value
            // pairs from the VCI info object.
            var p = new Paragraph();
            p.Inlines.Add(strIsIxranoVCI + TwoNewLines);
            p.Inlines.Add(strIsConnected + TwoNewLines);
            p.Inlines.Add(strHasFrames + TwoNewLines);
            p.Inlines.Add(strFirmwareUpdated + TwoNewLines);
            p.Inlines.Add(strVciDrivesUpdated + ThreeNewLines);

            p.Inlines.Add(configuredNameTxt + " ");
            p.Inlines.Add(configuredName + TwoNewLines);
            p.Inlines.Add(connectionTypeTxt + " ");
            p.Inlines.Add(connectionType + TwoNewLines); 
            p.Inlines.Add(signalQualityTxt + " ");
            p.Inlines.Add(signalQualityString + ThreeNewLines); 

            p.Inlines.Add(versionTxt + " ");
            p.Inlines.Add(infoVersion + TwoNewLines);
            p.Inlines.Add(channelsTxt + " ");
            p.Inlines.Add(channels + TwoNewLines);
            p.Inlines.Add(nameTxt + " ");
            p.Inlines.Add(name + TwoNewLines);
            p.Inlines.Add(serialTxt + " ");
            p.Inlines.Add(serialNo + TwoNewLines);
            p.Inlines.Add(fwTxt + " ");
            p.Inlines.Add(fwNo + TwoNewLines);
            p.Inlines.Add(hwTxt + " ");
            p.Inlines.Add(hwNo + TwoNewLines);
            p.Inlines.Add(idTxt + " ");
            p.Inlines.Add(id + TwoNewLines);
            p.Inlines.Add(apiProdTxt + " ");
            p.Inlines.Add(apiProdVersion + TwoNewLines);
            p.Inlines.Add(apiDllTxt + " ");
            p.Inlines.Add(apiDllVersion + TwoNewLines);
            p.Inlines.Add(driverProdTxt + " ");
            p.Inlines.Add(driverProdVersion + TwoNewLines);
            p.Inlines.Add(driverDllTxt + " ");
            p.Inlines.Add(driverDllVersion + TwoNewLines);



            // ExtendedMessageBox.Show is given a whole FlowDocument here, so the paragraph is
            // wrapped in a Section and then in a document.
            Section section = new Section();
            section.Blocks.Add(p);

            FlowDocument doc = new FlowDocument();
            doc.Blocks.Add(section);

            var msgBox = new ExtendedMessageBox();
            // With the firmware reported up to date, only the OK button is shown. Otherwise the
            // update button is added, and choosing it starts the reinstall, which keeps this call
            // blocked while its modal progress dialog is open.
            if (vciFirmwareIsUpdated)
            {
                msgBox.Show(doc, header, okBtnTxt);
            }
            else
            {                   
                var result = msgBox.Show(doc, header, okBtnTxt, updateVciBtnTxt);
                // Second is the result returned for the second, custom button
                // (updateVciBtnTxt).
                if (result == ExtendedMessageBoxResult.Second)
                {    
                    VCIFirmwareUpdate.UpdateVCIFirmware();
                }
            }

        }

        /// <summary>
        /// Returns the user's choice so callers can branch on it; VCIFirmwareUpdate treats anything
        /// but OK as a refusal.
        /// </summary>
        public static ExtendedMessageBoxResult ShowWarningDialogOkCancel(string header, string msg)
        {
            var msgBox = new ExtendedMessageBox();
            return msgBox.Show(msg, header, ExtendedMessageBoxButton.OkCancel, ExtendedMessageBoxImage.Warning);
        }


        /// <summary>
        /// Information icon and a single OK button; the result is discarded.
        /// </summary>
        public static void ShowInformationDialog(string header, string msg)
        {
            var msgBox = new ExtendedMessageBox();
            msgBox.Show(msg, header, ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Information);
        }


        /// <summary>
        /// Same as ShowInformationDialog but with the warning icon.
        /// </summary>
        public static void ShowWarningDialogOk(string header, string msg)
        {
            var msgBox = new ExtendedMessageBox();
            msgBox.Show(msg, header, ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Warning);
        }

        
        public static void ShowUnknownVCIDialog()
        {
            var msg = Utils.GetTextAuthorizer("UnknownVCI");
            var header = Utils.GetTextAuthorizer("UnknownVCIHdr");
            ShowWarningDialogOk(header, msg);
        }

        public static void ShowNoVCIDialog()
        {
            var msg = Utils.GetTextAuthorizer("NoVCI");
            var header = Utils.GetTextAuthorizer("NoVCIHdr");
            ShowWarningDialogOk(header, msg);
        }
        
        /// <summary>
        /// Uses the information icon, unlike the two warnings above;
        /// VCIConnectionCheckerWithStatusDialogs shows it when the CAN power check is false or
        /// throws.
        /// </summary>
        public static void ShowNoCANPowerConnectToVCIDialog()
        {
            var msg = Utils.GetTextAuthorizer("No15SupplyKey");
            var header = Utils.GetTextAuthorizer("No15SupplyHeader");
            ShowInformationDialog(header, msg);
        }
    }
}
