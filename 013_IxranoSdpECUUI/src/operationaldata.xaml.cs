/*
 * A view that lists the operational data groups and variables of the server selected elsewhere in
 * the application and shows the chosen entry's name and description as HTML. It listens to the
 * Product.ServerSelectionChanged event to resolve the current server. While visible, or on
 * becoming visible, it queues GetStatistics on the dispatcher. GetStatistics shows a wait dialog,
 * then reuses the list cached for that server in _variableDict or builds one through
 * CreateOperationalDataVariables and PopulateVariableList. The bound list mixes group headers,
 * variables and plain object separators in one collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Threading;
using Ixrano.Sdp.Ecu;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.ECU.User;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for OperationalData.xaml
    /// </summary>
    public partial class OperationalData : INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by ServerSelectionChanged. While it is null, StartGetStatistics shows an empty
        /// list.
        /// </summary>
        private ISdpServer _sdpServer;

        private delegate void NoArgDelegate();

        /// <summary>
        /// The list is always replaced rather than edited, so the setter's notification is what
        /// makes the binding show the new rows.
        /// </summary>
        private ObservableCollection<object> _variables;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<Object> OperationalDataVariables
        {
            get
            {
                return _variables;
            }
            private set
            {
                _variables = value;
                NotifyPropertyChanged("OperationalDataVariables");
            }
        }

        /// <summary>
        /// A per-server cache keyed by the server instance; this class never removes entries, so
        /// reselecting a server reuses its list.
        /// </summary>
        private readonly Dictionary<ISdpServer, ObservableCollection<Object>> _variableDict
            = new Dictionary<ISdpServer, ObservableCollection<Object>>();

        public OperationalData()
        {
            // Assigned before InitializeComponent, so bindings created during it already see this
            // object.
            DataContext = this;
            InitializeComponent();
            SubscribeForExternalEvents();
            OperationalDataVariables = new ObservableCollection<Object>();
        }

        ~OperationalData()
        {
            // Detaches the ServerSelectionChanged handler when the finalizer runs.
            UnSubscribeForExternalEvents();
        }

        private void VariableSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The browser is cleared first, so a null selection leaves it blank.
            _webBrowser.TryParseHTML(string.Empty, false);
            if(_operationalDataList.SelectedItem == null)
            {
                return;
            }

            var sb = new StringBuilder();
            // A separator row (a plain object) matches neither branch, so the browser gets an
            // empty string.
            if (_operationalDataList.SelectedItem is IOperationalDataVariable) // Variable CMB
            {
                var variable = _operationalDataList.SelectedItem as IOperationalDataVariable;
                //Add name
                sb.Append(string.Format("<h1>{0}</h1><div/>", variable.NamePresentation));
                sb.Append(string.Format("<p>{0}</p><div/>", variable.Description));
            }
            else if (_operationalDataList.SelectedItem is IOperationalDataGroup)
            {
                var group = _operationalDataList.SelectedItem as IOperationalDataGroup;
                //Add name
                sb.Append(string.Format("<h1>{0}</h1><div/>", group.NamePresentation));
                sb.Append(string.Format("<p>{0}</p><div/>", group.Description));
            }
            _webBrowser.TryParseHTML(sb.ToString(), false);
        }

        private void SubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated += ServerSelectionChanged;
        }

        private void UnSubscribeForExternalEvents()
        {
            EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated -= ServerSelectionChanged;
        }

        private void StartGetStatistics()
        {
            if (_sdpServer != null)
            {
                // Deferred at Background priority behind input and rendering work. Each queued
                // call reads _sdpServer when it runs, not when it is queued.
                Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                       new NoArgDelegate(GetStatistics));
            }
            else
            {
                OperationalDataVariables = new ObservableCollection<object>();
            }
        }

        private void GetStatistics()
        {
            var title = UIResources.Get<string>("ECU", "OperationalDataNamePresentationText");

            var waitDialog = new NightRiderDialog
                                 {
                                     Title = title,
                                     Owner = ActiveWindow()
                                 };
            waitDialog.Show();
            if (_variableDict.ContainsKey(_sdpServer))
            {
                // The cached list is copied into a new collection, so later changes to the
                // displayed one do not touch the cache.
                OperationalDataVariables = new ObservableCollection<object>(_variableDict[_sdpServer]);
            }
            else
            {
                OperationalDataVariables = new ObservableCollection<object>();
                // The server builds its variables before the list is read. If PopulateVariableList
                // returns early, nothing is cached, so the next visit builds them again.
                _sdpServer.OperationalDataHandling.CreateOperationalDataVariables();
                PopulateVariableList(_sdpServer);
            }
            if (_operationalDataList.Items.Count > 0)
            {
                // Selecting the first row also fills the browser through VariableSelectionChanged.
                _operationalDataList.SelectedIndex = 0;
            }
            waitDialog.Close();
        }

        private void PopulateVariableList(ISdpServer server)
        {
            // If there is no server, no handler or no groups, the method returns without caching;
            // the list assigned by the caller stays empty.
            if (server == null || server.OperationalDataHandling == null ||
                server.OperationalDataHandling.OperationalDataGroups == null ||
                server.OperationalDataHandling.OperationalDataGroups.Count == 0)
            {
                return;
            }

            var variablesList = new ObservableCollection<Object>();
            foreach (var group in server.OperationalDataHandling.OperationalDataGroups)
            {
                if (group.HasOperationalDataVariables)
                {
                    variablesList.Add(group);
                    // This flag becomes true once any variable is added. If it stays false, the
                    // group header just added is removed again.
                    var tempListEmpty = false;
                    foreach (var variable in group.OperationalDataVariables)
                    {
                        variablesList.Add(variable);
                        tempListEmpty = true;
                    }
                    if (!tempListEmpty)
                    {
                        variablesList.Remove(group);
                    }
                    // A separator follows each group's variables. For example, G1 with v1 and v2
                    // and G2 with v3 gives G1, v1, v2, separator, G2, v3, separator.
                    if (variablesList.Count > 0 && variablesList[variablesList.Count - 1] is IOperationalDataVariable)
                    {
                        variablesList.Add(new object());
                    }
                }
            }

            // Dictionary.Add throws on an existing key; GetStatistics calls this method only after
            // ContainsKey returned false.
            _variableDict.Add(server, variablesList);
            OperationalDataVariables = variablesList;
        }

        /// <summary>
        /// Returns the first active application window, or null if none is active or enumeration
        /// throws; null then becomes the dialog's Owner.
        /// </summary>
        private Window ActiveWindow()
        {
            try
            {
                foreach (Window appWindow in System.Windows.Application.Current.Windows)
                {
                    if (appWindow.IsActive)
                    {
                        return appWindow;
                    }
                }
            }
            catch (Exception)
            {
                // User can kill the UI...
            }

            return null;
        }

        private void ServerSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            // Server.Marshal turns the event's IntPtr into a server object, and the string form of
            // its CanAddress is used to look up the ISdpServer.
            var server = Server.Marshal(e.Value);
            var intCAP = server.CanAddress;
            _sdpServer = Factory.GetIBSManager().GetSdpServer(intCAP.ToString());

            // While hidden, the server is only stored; loading waits for
            // UserControlIsVisibleChanged.
            if (_OperationalData.IsVisible)
            {
                StartGetStatistics();
            }
        }

        private void UserControlIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Reloads each time the view becomes visible; the cache makes repeat visits to a
            // server skip rebuilding.
            if ((bool)e.NewValue)
            {
                StartGetStatistics();
            }
        }

        private void NotifyPropertyChanged(String name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
