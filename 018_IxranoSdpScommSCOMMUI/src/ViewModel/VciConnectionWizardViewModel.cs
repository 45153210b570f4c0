/*
 * Drives the VCI connection wizard. On construction it disconnects network VCIs, and each time
 * IsEnabled is set to true it starts a discovery through the wireless handler. Discovery repeats
 * from its completion callback while nothing is found and the user has not cancelled. Once VCIs
 * arrive, ShowLogic sets visibility from the favorites and used settings in IConnectWindowSettings
 * and replaces the list with a reordered copy. The list view model and its items call back here
 * for refresh state, connecting state and re-filtering.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.MVVMFramework.ViewModel;
using Ixrano.Sdp.Scomm.Hardware.Facade;

namespace Ixrano.Sdp.Scomm.SCOMMUI.ViewModel
{
    public class VciConnectionWizardViewModel : ViewModelBase, INotifyPropertyChanged
    {
        private const string FILENAME = "VciConnectionWizardViewModel";

        private RelayCommand _refreshCommand;
        private RelayCommand _cancelRefreshCommand;

        private readonly IVCIConnectWirelessHandler _wirelessHandler;
        /// <summary>
        /// Set by CancelRefresh, read when a search round completes, and cleared only by a refresh
        /// the user starts.
        /// </summary>
        private bool _cancelRefresh;
        private bool _refreshing;
        /// <summary>
        /// True while searches repeat automatically after empty results.
        /// </summary>
        private bool _stillRefreshing;
        private NetworkVciListViewModel _nVciList;
        private bool _isConnecting;
        private bool _isEnabled;
        private IConnectWindowSettings _windowSettings;

        public VciConnectionWizardViewModel(IConnectWindowSettings settings)
        {
            _wirelessHandler = Factory.GetHardwareManager().GetVCIConnectWirelessHandler();

            // disconnect to configured network vci
            try
            {
                // An HwException here is swallowed so the wizard still opens; other exceptions
                // propagate.
                _wirelessHandler.DisconnectNetworkVcis();
            }
            catch (Hardware.Enterprise.HwException)
            {
                // ignored
            }

            // An empty list first, so bindings have an object before the first search completes.
            NetworkVciList = new NetworkVciListViewModel(new ObservableCollection<NetworkVciViewModel>(), this);
            // Settings must be in place before IsEnabled = true starts the first search, whose
            // completion reads them in ShowLogic.
            WindowsSettings = settings;
            IsEnabled = true;
        }

        ~VciConnectionWizardViewModel()
        {
        }

        public bool IsRefreshing
        {
            get { return _refreshing; }
            set
            {
                _refreshing = value;
                OnPropertyChanged();
            }
        }

        public bool StillRefreshing
        {
            get { return _stillRefreshing; }
            set
            {
                _stillRefreshing = value;
                OnPropertyChanged();
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                // Logged on each read of the property, not on each execution.
                Log.WriteInfoLogEvent("Refresh command invoked.", FILENAME);

                return _refreshCommand ??
                       (_refreshCommand = new RelayCommand(param => Refresh(false), param => true));
            }
        }

        public ICommand CancelRefreshCommand
        {
            get
            {
                return _cancelRefreshCommand ??
                       (
                           _cancelRefreshCommand = new RelayCommand(param => CancelRefresh(), param => true)
                       );
            }
        }

        /// <summary>
        /// Callers pass force = true to retry from RefreshCompleted, where IsRefreshing is still
        /// true; this skips the one-search guard and keeps a pending cancel flag.
        /// </summary>
        private void Refresh(bool force)
        {
            // only allow one refresh at a time
            if (!force && IsRefreshing)
            {
                return;
            }

            if (!force)
            {
                _cancelRefresh = false;
            }

            IsRefreshing = true;
            // The cursor is set through the dispatcher because Refresh also runs from the
            // discovery callback.
            Application.Current.Dispatcher.Invoke(new Action(
                () =>
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                }));

            _wirelessHandler.DiscoverNetworkVcisPlusFavoritesAsync(RefreshCompleted);
        }

        private void RefreshCompleted(object e)
        {
            // A result that is not a List<INetworkVci> becomes null, which the list constructor
            // turns into an empty list.
            NetworkVciList = new NetworkVciListViewModel(e as List<INetworkVci>, this);

            // still going?
            if (NetworkVciList.VciList.Count == 0 && !_cancelRefresh)
            {
                Log.WriteDeveloperLogEvent("No network VCIs found. Keep searching...", FILENAME);
                StillRefreshing = true;
                Refresh(true);
                return;
            }

            IsRefreshing = false;
            StillRefreshing = false;

            // After a cancel ShowLogic is skipped, so the entries keep their default visibility
            // and discovery order.
            if (_cancelRefresh)
            {
                Log.WriteDeveloperLogEvent("VCI search aborted by user.", FILENAME);
            }
            else
            {
                Log.WriteDeveloperLogEvent("Found " + NetworkVciList.VciList.Count + " VCIs on the network.", FILENAME);

                ShowLogic(true);
            }
            Application.Current.Dispatcher.Invoke(new Action(
                () =>
                {
                    Mouse.OverrideCursor = null;
                }));
        }

        private void CancelRefresh()
        {
            // Only checked when a search round finishes, so cancelling stops the loop after the
            // current round rather than immediately. The flag is cleared when a new search is
            // started by the user.
            _cancelRefresh = true;
        }

        /// <summary>
        /// Applies the favourites and used filters to the current list and, when sortList is true,
        /// replaces the list with a reordered copy and selects its first entry.
        /// </summary>
        public void ShowLogic(bool sortList)
        {
            Log.WriteInfoLogEvent("Sorting list of network vci:s.", FILENAME);

            // Does nothing without a list; with sortList false it only updates visibility in
            // place.
            if (_nVciList != null && _nVciList.VciList != null)
            {
                // mark all hidden
                if (ShowOnlyFavorites)
                {
                    // Only favorites stay visible, and used favorites only if ShowUsed is on. For
                    // example, a used favorite with ShowUsed off is hidden.
                    foreach (var vci in _nVciList.VciList)
                    {
                        vci.IsVisible = false;

                        // mark all favorites visible, used ones only when ShowUsed is on.
                        if (vci.IsFavorite && (ShowUsed || !vci.StatusUsed))
                        {
                            vci.IsVisible = true;
                        }
                    }
                }

                // mark all visible
                if (!ShowOnlyFavorites)
                {
                    foreach (var vci in _nVciList.VciList)
                    {
                        // Every entry is visible unless it is used and ShowUsed is off.
                        vci.IsVisible = ShowUsed || !vci.StatusUsed;
                    }
                }

                if (sortList)
                {
                    // sort all favourite and active vcis at the beginning of the list
                    var favoriteList = new List<NetworkVciViewModel>();
                    var unFavoriteList = new List<NetworkVciViewModel>();
                    var favoriteListUsed = new List<NetworkVciViewModel>();
                    var unFavoriteListUsed = new List<NetworkVciViewModel>();
                    var nonActiveList = new List<NetworkVciViewModel>();

                    // Order is free favorites, free others, used favorites, used others, then
                    // inactive favorites. Inactive non-favorites fit no bucket and are left out.
                    // For example, free favorite A, used non-favorite B and inactive non-favorite
                    // C give A, B.
                    foreach (var vci in _nVciList.VciList)
                    {
                        
                        if (vci.IsFavorite && vci.IsActive && !vci.StatusUsed)
                        {
                            favoriteList.Add(vci);
                            continue;
                        }
                        if (!vci.IsFavorite && vci.IsActive && !vci.StatusUsed)
                        {
                            unFavoriteList.Add(vci);
                            continue;
                        }
                        if (vci.IsFavorite && vci.IsActive && vci.StatusUsed)
                        {

                            favoriteListUsed.Add(vci);
                            continue;
                        }
                        if (!vci.IsFavorite && vci.IsActive && vci.StatusUsed)
                        {

                            unFavoriteListUsed.Add(vci);
                            continue;
                        }
                        if (vci.IsFavorite && !vci.IsActive)
                        {

                            nonActiveList.Add(vci);
                        }

                    }

                    var finalList = new List<NetworkVciViewModel>();

                    finalList.AddRange(favoriteList);
                    finalList.AddRange(unFavoriteList);
                    finalList.AddRange(favoriteListUsed);
                    finalList.AddRange(unFavoriteListUsed);
                    finalList.AddRange(nonActiveList);
                    
                    var sortedList = new ObservableCollection<NetworkVciViewModel>(finalList);

                    if (sortedList.Count > 0)
                    {
                        // This sets the item's own IsSelected flag; SelectedVci on the new list
                        // stays null.
                        sortedList[0].IsSelected = true;
                    }
                    
                    // Replacing the list view model raises NetworkVciList's change, so the view
                    // rebinds to the sorted list.
                    NetworkVciList = new NetworkVciListViewModel(sortedList, this);
                }
            }
        }

        public NetworkVciListViewModel NetworkVciList
        {
            get { return _nVciList; }
            set
            {
                _nVciList = value;
                OnPropertyChanged();
            }
        }

        public bool IsConnecting
        {
            get { return _isConnecting; }
            set
            {
                _isConnecting = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting true, even when already true, calls Refresh(false), which is ignored while a
        /// search is running. Setting false doesn't stop a search.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged();

                if (_isEnabled)
                {
                    Refresh(false);
                }
            }
        }

        public IConnectWindowSettings WindowsSettings
        {
            get { return _windowSettings; }
            set
            {
                _windowSettings = value;
                OnPropertyChanged();
            }
        }

        public bool ShowOnlyFavorites
        {
            // Read and written through the settings object, so the choice stays with
            // WindowsSettings; a change reapplies the filters without reordering.
            get { return WindowsSettings.ShowOnlyFavorites; }
            set
            {
                WindowsSettings.ShowOnlyFavorites = value;
                OnPropertyChanged();
                ShowLogic(false);
            }
        }

        public bool ShowUsed
        {
            get { return WindowsSettings.ShowUsedVcisToo; }
            set
            {
                WindowsSettings.ShowUsedVcisToo = value;
                OnPropertyChanged();
                ShowLogic(false);
            }
        }
    }
}
