/*
 * Reads the VCI configuration through VCIConfigurationData, changes it, writes it back and checks
 * the result through VCICommunicationTools and through the stored configuration that ScommManager
 * reads. The same first argument is used for every read and write. Values written in one test stay
 * in place for the next, so each test reads the current data before changing it.
 */
using System.Collections.Generic;
using Ixrano.VCIConfigurator.Enterprise;
using Ixrano.VCIConfigurator.Enterprise.Model;
using Smapi.Errors;
using Smapi.Hardware.VCIConfiguration;
using Xunit;

namespace Smapi.Tests
{
    public class VciConfigurationTests
    {
        [Fact]
        public void ReadsTheVciConfigurationAndWritesAChangedName()
        {
            // Only the USB VCI can be configured; the wireless one is not connected.
            Dictionary<short, string> channels = VCICommunicationTools.GetConfigurableVCIChannels();
            // Only channel 0 is listed as configurable.
            Assert.Equal(new short[] { 0 }, channels.Keys);

            VCIConfigurationData data;
            Assert.Equal(ResultCode.OK, VCIConfigurationData.ReadVCIConfigurationData("", out data).Code);
            data.VCIName = "Workshop 3";
            // The write returns true on success, and the re-read below shows that the new name was
            // stored.
            Assert.True(VCIConfigurationData.WriteVCIConfigurationData(data));

            VCIConfigurationData.ReadVCIConfigurationData("", out data);
            Assert.Equal("Workshop 3", data.VCIName);
            string configuredName, id, logicalName, serialNo;
            Assert.True(VCICommunicationTools.GetNameAndIdOfConnectedVCI(out configuredName, out id, out logicalName, out serialNo));
            // The connected VCI reports the new name as its configured name.
            Assert.Equal("Workshop 3", configuredName);
        }

        [Fact]
        public void WritesTheFourWepKeysIntoTheirOwnSlots()
        {
            VCIConfigurationData data;
            VCIConfigurationData.ReadVCIConfigurationData("", out data);
            data.EncryptionMode = VCIConfigurationData.EncryptionModeType.WEP64Encryption;
            data.WEP1 = "1111111111";
            data.WEP2 = "2222222222";
            data.WEP3 = "3333333333";
            data.WEP4 = "4444444444";
            // ChangeEncryptionKeys is set together with the four keys before the write.
            data.ChangeEncryptionKeys = true;
            Assert.True(VCIConfigurationData.WriteVCIConfigurationData(data));

            ICVCIConfiguration stored;
            ScommHResult result;
            string xml;
            Assert.True(ScommManager.Instance.ReadVCIConfiguration("", out stored, out result));
            ((CVCIConfiguration)stored).WriteToXml(out xml);
            // Each key is checked in its own slot. For key 3, '0' + 3 is '3', repeated 10 times,
            // so key3="3333333333" must appear.
            for (int key = 1; key <= 4; key++)
                Assert.Contains("key" + key + "=\"" + new string((char)('0' + key), 10) + "\"", xml);
        }

        [Fact]
        public void RejectsAnIpAddressOutOfRange()
        {
            VCIConfigurationData data;
            VCIConfigurationData.ReadVCIConfigurationData("", out data);
            // Static assignment is selected before an address is set.
            data.IPAssignment = VCIConfigurationData.IPAssignmentType.Static;
            string before = data.IPAddress;

            // The last octet, 256, is beyond 255.
            data.IPAddress = "192.168.1.256";

            // The indexer returns the error text for the named property, so a non-empty text marks
            // IPAddress as invalid.
            Assert.NotEmpty(data["IPAddress"]);
            Assert.False(data.IsValid);
            // The rejected address is not kept, and the earlier value stays in place.
            Assert.Equal(before, data.IPAddress);
        }
    }
}
