using System.Collections.Generic;
using Ixrano.VCIConfigurator.Enterprise;
using Ixrano.VCIConfigurator.Enterprise.Model;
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
            Assert.Equal(new short[] { 0 }, channels.Keys);

            VCIConfigurationData data;
            Assert.Equal(ResultCode.OK, VCIConfigurationData.ReadVCIConfigurationData("", out data).Code);
            data.VCIName = "Workshop 3";
            Assert.True(VCIConfigurationData.WriteVCIConfigurationData(data));

            VCIConfigurationData.ReadVCIConfigurationData("", out data);
            Assert.Equal("Workshop 3", data.VCIName);
            string configuredName, id, logicalName, serialNo;
            Assert.True(VCICommunicationTools.GetNameAndIdOfConnectedVCI(out configuredName, out id, out logicalName, out serialNo));
            Assert.Equal("Workshop 3", configuredName);
        }

        [Fact]
        public void RejectsAnIpAddressOutOfRange()
        {
            VCIConfigurationData data;
            VCIConfigurationData.ReadVCIConfigurationData("", out data);
            data.IPAssignment = VCIConfigurationData.IPAssignmentType.Static;
            string before = data.IPAddress;

            data.IPAddress = "192.168.1.256";

            Assert.NotEmpty(data["IPAddress"]);
            Assert.False(data.IsValid);
            Assert.Equal(before, data.IPAddress);
        }
    }
}
