/*
 * Exposes the network part of the same VCIConfigurationData object to the view, converting its
 * enums to numbers for bound selectors. It listens to the parent's PropertyChanged, re-raises each
 * name on itself, and reacts to network-type changes by updating DHCP availability, switching a
 * DHCP assignment to Static under Infrastructure, and recomputing whether a channel can be picked.
 * Region changes recompute the channel count and clamp the channel. Data is null until Init is
 * called, which the parent does in its own Init.
 */
using System.ComponentModel;
using Ixrano.Sdp.MVVMFramework.ViewModel;
using Ixrano.VCIConfigurator.Enterprise.Model;

namespace Ixrano.VCIConfigurator.Application.ViewModel
{
    internal class SettingsNetworkViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Kept only to subscribe to the parent's notifications; network type is read from the
        /// shared Data instead.
        /// </summary>
        private readonly SettingsMainViewModel _settingsMainViewModel;
        public VCIConfigurationData Data { get; set; }
        private bool _dhcpAllowed;
        private bool _has13Channels;
        private bool _selectChannelAllowed;

        public SettingsNetworkViewModel(SettingsMainViewModel settingsMainViewModel)
        {
            _settingsMainViewModel = settingsMainViewModel;
            // Subscribing here, before Init, means the handler can fire only once Data is set,
            // since the parent raises notifications from its Init after calling this Init.
            _settingsMainViewModel.PropertyChanged += MainViewModelPropertyChanged;
            // Defaults that hold until Init and the first network-type change recompute them.
            SelectChannelAllowed = true;
            Has13Channels = true;
        }

        public void Init(VCIConfigurationData data)
        {
            Data = data;
            // Applies the loaded region's channel count and may clamp a loaded channel above 11.
            UpdateAvailableChannels();
        }

        /// <summary>
        /// Read-only here: the parent owns this value, and its notification is re-raised under the
        /// same name so bindings to this property refresh.
        /// </summary>
        public int VCINetworkType
        {
            get { return (int) Data.VCINetworkType; }
        }

        public string SSID
        {
            get { return Data.SSID; }
            set
            {
                Data.SSID = value;
                OnPropertyChanged(() => SSID);
            }
        }

        public ushort Region
        {
            get { return (ushort)Data.GeographicalRegion; }
            set
            {
                // A ushort cannot be negative, so only the upper bound is checked; 5 throws before
                // the data is touched.
                if (value > 4)
                {
                    throw new System.IndexOutOfRangeException("Valid range is 0-4.");
                }
                Data.GeographicalRegion = (VCIConfigurationData.Region)value;
                // Must follow the region write, since it reads the new region to decide the
                // channel count.
                UpdateAvailableChannels();
                OnPropertyChanged(() => Region);
            }
        }

        public ushort ChannelIndex
        {
            // Data.Channel counts from 1 while the selector index counts from 0: channel 1 is
            // index 0, channel 13 is index 12.
            get { return (ushort)(Data.Channel - 1); }
            set
            {
                Data.Channel = (ushort)(value + 1);
                OnPropertyChanged(() => ChannelIndex);
            }
        }

        public bool SearchAllChannels
        {
            get { return Data.SearchAllChannels; }
            set
            {
                Data.SearchAllChannels = value;
                OnPropertyChanged(() => SearchAllChannels);

                // In AdHoc mode, searching all channels disables manual channel choice.
                UpdateSelectChannelAllowed();
            }
        }

        public bool SelectChannelAllowed
        {
            get
            {
                return _selectChannelAllowed;
            }
            set
            {
                _selectChannelAllowed = value;
                OnPropertyChanged(() => SelectChannelAllowed);
            }
        }

        public ushort IPAssignment
        {
            get { return (ushort)Data.IPAssignment; }
            set
            {
                Data.IPAssignment = (VCIConfigurationData.IPAssignmentType)value;
                OnPropertyChanged(() => IPAssignment);
            }
        }

        public string IPAddress
        {
            get { return Data.IPAddress; }
            set
            {
                Data.IPAddress = value;
                OnPropertyChanged(() => IPAssignment);
            }
        }

        public string IPNetmask
        {
            get { return Data.IPNetmask; }
            set
            {
                Data.IPNetmask = value;
                OnPropertyChanged(() => IPNetmask);
            }
        }

        public string IPGateway
        {
            get { return Data.IPGateway; }
            set
            {
                Data.IPGateway = value;
                OnPropertyChanged(() => IPGateway);
            }
        }

        public bool DHCPAllowed
        {
            get { return _dhcpAllowed; }
            set
            {
                _dhcpAllowed = value;
                OnPropertyChanged(() => DHCPAllowed);
            }
        }

        public bool Has13Channels
        {
            get { return _has13Channels; }
            set
            {
                _has13Channels = value;
                OnPropertyChanged(() => Has13Channels);
            }
        }

        private void MainViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwarding each name lets bindings on this view model that share a parent property
            // name refresh.
            OnPropertyChanged(e.PropertyName);

            switch (e.PropertyName)
            {
                case ("VCINetworkType"):
                    // DHCP is refused exactly when the network type is Infrastructure.
                    DHCPAllowed = Data.VCINetworkType != VCIConfigurationData.NetworkType.Infrastructure;
                    //Ensure that the IPAssignemt is something that is allowed, if not select a valid alternative
                    if(!DHCPAllowed && Data.IPAssignment == VCIConfigurationData.IPAssignmentType.DHCP)
                    {
                        // Writing Data directly skips the IPAssignment setter, so the notification
                        // is raised by hand.
                        Data.IPAssignment = VCIConfigurationData.IPAssignmentType.Static;
                        OnPropertyChanged(() => IPAssignment);
                    }
                    OnPropertyChanged(() => DHCPAllowed);

                    UpdateSelectChannelAllowed();
                    break;
            }
        }

        /// <summary>
        /// Only AdHoc ties channel choice to SearchAllChannels; every other type always allows
        /// picking a channel.
        /// </summary>
        private void UpdateSelectChannelAllowed()
        {
            switch (Data.VCINetworkType)
            {
                case VCIConfigurationData.NetworkType.AdHoc:
                    SelectChannelAllowed = !Data.SearchAllChannels;
                    break;
                default:
                    SelectChannelAllowed = true;
                    break;
            }
        }

        /// <summary>
        /// Only World and NorthAmerica keep 13 channels; other regions allow 11, so an index above
        /// 10 is clamped to 10, which is channel 11.
        /// </summary>
        private void UpdateAvailableChannels()
        {
            switch (Data.GeographicalRegion)
            {
                case VCIConfigurationData.Region.World:
                case VCIConfigurationData.Region.NorthAmerica:
                    Has13Channels = true;
                    break;
                default:
                    Has13Channels = false;
                    // Regions having 11 channels fall back to channel 11 when a higher channel is selected
                    if (ChannelIndex > 10)
                    {
                        // Going through the setter raises ChannelIndex's notification; e.g. index
                        // 12 (channel 13) becomes 10, stored as channel 11.
                        ChannelIndex = 10;
                    }
                    break;
            }
        }

        /// <summary>
        /// Validation messages come from the shared data object, the same source the parent uses.
        /// </summary>
        public string this[string propertyName]
        {
            get { return Data[propertyName]; }
        }

        public string Error
        {
            get { return Data.Error; }
        }
    }
}
