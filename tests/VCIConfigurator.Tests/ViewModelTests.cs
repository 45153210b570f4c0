using System.Linq;
using System.Threading;
using Ixrano.VCIConfigurator.Application.ViewModel;
using Ixrano.VCIConfigurator.Enterprise.Model;
using Xunit;

namespace VCIConfigurator.Tests
{
    // The view models run here without WPF: none of them is shown, and the settings main view model
    // is never initialised, since its change handler asks WPF's CommandManager to requery.
    public class ViewModelTests
    {
        [Fact]
        public void StartupCheckFindsTheUsbVciAndASecondInstanceIsRefusedByTheMutex()
        {
            var check = new InitialCheckViewModel();
            Assert.True(check.Init(null));
            Assert.Equal(InitialCheckViewModel.FindConfigurableVCIResultState.FoundOne, check.FindConfigurableVCIResult);
            Assert.Equal((short)0, check.VCIChannel);

            // MIROTO takes the same named mutex, so while one holder has it nobody else may start.
            var second = new InitialCheckViewModel();
            Assert.False(second.Init(null));
            Assert.Equal(InitialCheckViewModel.SDP3ApplicationExitState.MutexConflict, second.SDP3ApplicationExit);
        }

        [Fact]
        public void NetworkSettingsRejectATooLongSsid()
        {
            VCIConfigurationData data;
            VCIConfigurationData.ReadVCIConfigurationData("", out data);
            var network = new SettingsNetworkViewModel(new SettingsMainViewModel());
            network.Init(data);
            string before = network.SSID;

            network.SSID = new string('x', 33);

            Assert.NotEmpty(network["SSID"]);
            Assert.False(data.IsValid);
            Assert.Equal(before, data.SSID);
        }

        [Fact]
        public void AConfigurationPasswordRepeatNotYetEnteredIsAnError()
        {
            VCIConfigurationData data;
            VCIConfigurationData.ReadVCIConfigurationData("", out data);

            Assert.NotEmpty(data["ConfigurationPasswordRepeat"]);
        }

        [Fact]
        public void ChangingTheSsidMakesTheWpaKeyForTheNewSsid()
        {
            VCIConfigurationData data;
            VCIConfigurationData.ReadVCIConfigurationData("", out data);
            // The main view model's own panels would ask WPF to requery; these are outside it.
            var main = new SettingsMainViewModel();
            var network = main.SettingsNetworkVM = new SettingsNetworkViewModel(main);
            var encryption = new SettingsEncryptionViewModel(main);
            network.Init(data);
            encryption.Init(data);
            encryption.EncryptionMode = (ushort)VCIConfigurationData.EncryptionModeType.WPAEncryption;
            encryption.PassPhrase = "password";

            network.SSID = "IEEE";

            // The IEEE 802.11i test vector of the pre-shared key for this passphrase and SSID.
            Assert.Equal("F42C6FC52DF0EBEF9EBB4B90B38A5F902E83FE1B135A70E23AED762E9710A12E", data.WPA);
        }

        [Fact]
        public void SummaryListsWhatChangedAndWritesItToTheVci()
        {
            // The password step reads the configuration twice: the original and the copy to edit.
            var startup = new StartupViewModel();
            startup.Password = "";
            startup.CommitCommand.Execute(null);
            WaitFor(() => startup.Success == true);
            VCIConfigurationData newData = startup.ConfigurationData;
            newData.VCIName = startup.ConfigurationDataOriginal.VCIName + "7";

            var summary = new SummaryViewModel(startup.ConfigurationDataOriginal, newData);

            VCIConfigurationProperty name = summary.PropertyList.Single(p => p.PropertyId == "VCIName");
            Assert.True(name.PropertyChanged);
            Assert.Equal(newData.VCIName, name.PropertyValue);
            Assert.False(summary.PropertyList.Single(p => p.PropertyId == "SSID").PropertyChanged);

            summary.SaveVCIConfigurationDataCommand.Execute(null);
            WaitFor(() => summary.Success == true);
            VCIConfigurationData written;
            VCIConfigurationData.ReadVCIConfigurationData("", out written);
            Assert.Equal(newData.VCIName, written.VCIName);
        }

        // The view models finish their reads and writes on a BackgroundWorker.
        private static void WaitFor(System.Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(done());
        }
    }
}
