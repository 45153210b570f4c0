/*
 * EcuProperties is a WPF user control that shows the properties of the currently selected control
 * unit, grouped under headings, and offers property adjustment and spare part adaptation. A
 * product server-selection event makes it resolve the matching ISdpServer by CAN address and, if
 * the list is visible, queue ReadProperties on the dispatcher. ReadProperties either rebuilds the
 * list from the unit's entry in _propertyDict, carrying each property's status across by name, or
 * starts a read with a modal progress dialog whose result arrives through ProgressCallback. A
 * unit's entry is dropped when it reports its properties removed, and the control is its own
 * DataContext, so bindings reach Properties, SelectedProperty and the two allowed flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Input;
using System.Windows.SDP3Extensions;
using System.Windows.Threading;

using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.UserFramework.UI;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;
using Factory = Ixrano.Sdp.Product.Factory;


namespace Ixrano.Sdp.ECU.UI
{
  /// <summary>
  /// EcuProperties
  /// </summary>
  public partial class EcuProperties : UserControl, INotifyPropertyChanged
  {
    /// <summary>
    /// SdpServer
    /// </summary>
    private Ecu.Facade.ISdpServer _sdpServer;

    /// <summary>
    /// EcuUserServer
    /// </summary>
    private IServer _ecuUserServer;

    /// <summary>
    /// Properties
    /// </summary>
    private ObservableCollection<object> _properties;

    /// <summary>
    /// Serialises ProgressCallback so two completions do not update _propertyDict at the same
    /// time.
    /// </summary>
    private readonly object _lockObject = new object();

    /// <summary>
    /// Built display list per unit: ReadProperties rebuilds from an entry without starting a read,
    /// ProgressCallback stores one after a successful read, and PropertiesRemovedEvent deletes it.
    /// </summary>
    private readonly Dictionary<Ecu.Facade.ISdpServer, ObservableCollection<object>> _propertyDict = new Dictionary<Ecu.Facade.ISdpServer, ObservableCollection<object>>();

    /// <summary>
    /// Progress Dialog
    /// </summary>
    private ProgressDialog _progressDialog;

    /// <summary>
    /// NoArgDelegate
    /// </summary>
    private delegate void NoArgDelegate();

    /// <summary>
    /// Property changed handler
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Does nothing when no handler is attached.
    /// </summary>
    private void NotifyPropertyChanged(string name)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(name));
    }

    /// <summary>
    /// Indicates if the server has any properties in it.
    /// </summary>
    private bool HasProperties
    {
      // The count includes group headings and separator entries as well as properties.
      get { return Properties.Count > 0; }
    }

    /// <summary>
    /// SelectedProperty
    /// </summary>
    public Property SelectedProperty
    {
      get
      {
        return _selectedProperty;
      }
      private set
      {
        _selectedProperty = value;
        // Set only from PropertySelectionChanged when the selected row is a Property, so selecting
        // a heading keeps the previous value.
        NotifyPropertyChanged("SelectedProperty");
      }
    }
    private Property _selectedProperty;

    /// <summary>
    /// Gets set the properties of the ecu.
    /// </summary>
    public ObservableCollection<object> Properties
    {
      get { return _properties; }
      private set
      {
        _properties = value;
        // Each set swaps the whole collection and raises the change so the bound list rebinds to
        // it.
        NotifyPropertyChanged("Properties");
      }
    }

    /// <summary>
    /// Indicates if Adjust is allowed or not.
    /// </summary>
    public bool IsAdjustPropertiesAllowed
    {
      get
      {
        // Checked first so the resource is never read before a unit is selected; otherwise allowed
        // only when the unit is EOL programmed, not flagged NotSparePartAdapted, and the list has
        // entries, e.g. programmed, adapted and 5 entries gives true.
        if (_sdpServer == null || Properties.Count == 0)
        {
          return false;
        }
        return _sdpServer.Resource.IsEolProgrammed && !_sdpServer.NotSparePartAdapted && HasProperties;
      }
    }

    /// <summary>
    /// Indicates if the SPA is allowed.
    /// </summary>
    public bool IsSpaAllowed
    {
      // False until ServerSelectionChanged has stored a user server.
      get { return _ecuUserServer != null && _ecuUserServer.IsSpaAllowed(); }
    }

    /// <summary>
    /// Start frame
    /// </summary>
    public EcuProperties()
    {
      // Set before InitializeComponent so the XAML bindings resolve against this control from the
      // start.
      this.DataContext = this;
      InitializeComponent();
      SubscribeForExternalEvents();
    }

    private void SubscribeForExternalEvents()
    {
      EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated += ServerSelectionChanged;

      // Only units not in boot at construction time get the removed handler.
      foreach (Ecu.Facade.ISdpServer sdpServer in Ecu.Enterprise.Manager.Instance.SdpServers.Where(sdpServer => !sdpServer.IsInBoot))
      {
        sdpServer.PropertiesHandling.PropertiesRemovedEvent += PropertiesRemovedEvent;
      }
    }

    private void UnSubscribeForExternalEvents()
    {
      EventManager.Event<GenericEventArgs<IntPtr>>("Product.ServerSelectionChanged").Activated -= ServerSelectionChanged;
      
      // Uses the same filter as subscribing, so it detaches from the same units as long as their
      // boot state is unchanged.
      foreach (Ecu.Facade.ISdpServer sdpServer in Ecu.Enterprise.Manager.Instance.SdpServers.Where(sdpServer => !sdpServer.IsInBoot))
      {
        sdpServer.PropertiesHandling.PropertiesRemovedEvent -= PropertiesRemovedEvent;
      }
    }

    private void PropertiesRemovedEvent(object sender, Sdp.Ecu.Facade.PropertiesRemovedHandlerArgs args)
    {
      // Without a cache entry the next ReadProperties for this unit starts a real read instead of
      // rebuilding.
      _propertyDict.Remove(args.SdpServer);

      if (_sdpServer == args.SdpServer)
      {
        // The visible list is cleared only when the removed unit is the one shown.
        Properties = new ObservableCollection<object>();
      }
    }

    /// <summary>
    /// Creates the list for the properties.
    /// </summary>
    private ObservableCollection<object> CreateProperties(Ecu.Facade.ISdpServer server, out Dictionary<string, Property> properties)
    {
      // Builds a flat list of a PropertyGroup heading, one entry per valid property and a plain
      // object as separator for each group, and fills a name-to-Property dictionary used by
      // ReIntializeFps.
      var newProperties = new ObservableCollection<object>();
      properties = new Dictionary<string, Property>();

      // No server gives an empty list and an empty dictionary.
      if (server == null)
      {
        return newProperties;
      }

      foreach (Ecu.Facade.IPropertyGroup group in server.PropertiesHandling.PropertyGroups.Values)
      {
        if (!group.HasProperties)
        {
          continue;
        }

        // The heading goes in first and is taken out again below if every property of the group
        // was skipped as not valid.
        var propertyGroup = new PropertyGroup { Enterprise = group };
        newProperties.Add(propertyGroup);
        bool isPropertyGroupUsed = false;

        Property property = null;
        foreach (Ecu.Facade.IProperty ecuProperty in group.Properties)
        {
          if (ecuProperty is Ecu.Facade.ISimpleProperty)
          {
            Ecu.Facade.ISimpleProperty simpleProperty = (Ecu.Facade.ISimpleProperty) ecuProperty;

            if (simpleProperty.SdpFp.IsNotValid)
            {
              continue;
            }

            SdpFp fp = CreateSdpFp(simpleProperty.SdpFp);
            property = new SimpleProperty(fp) { Enterprise = ecuProperty };
            // Dictionary.Add throws ArgumentException if two properties share a resource name.
            properties.Add(property.Enterprise.Resource.Name, property);
          }
          else if (ecuProperty is Ecu.Facade.ICompositeProperty)
          {
            Ecu.Facade.ICompositeProperty compositeProperty = (Ecu.Facade.ICompositeProperty) ecuProperty;

            // A composite is skipped when either of its two values is not valid.
            if (compositeProperty.SdpFpX.IsNotValid || compositeProperty.SdpFpY.IsNotValid)
            {
              continue;
            }

            property = new CompositeProperty(compositeProperty) { Enterprise = ecuProperty };
            properties.Add(property.Enterprise.Resource.Name, property);
          }

          newProperties.Add(property);
          isPropertyGroupUsed = true;
        }

        if (!isPropertyGroupUsed)
        {
          newProperties.Remove(propertyGroup);
        }

        // add a separator if last item is a fp
        if (newProperties.Count > 0 && newProperties[newProperties.Count - 1] is Property)
        {
          // The plain object is the separator. Example: group A with two valid properties gives
          // [A, p1, p2, sep]; group B with none has its heading removed, the last item is then
          // sep, not a Property, so no second separator is added.
          newProperties.Add(new object());
        }
      }

      return newProperties;
    }

    private static SdpFp CreateSdpFp(Ecu.Facade.ISdpFp fp)
    {
      // Bool and Enum share the enum wrapper and float types map to decimal wrappers; any other
      // type throws ArgumentOutOfRangeException, which propagates out of CreateProperties.
      switch (fp.Type)
      {
        case Ecu.Facade.FpType.Bool:
        case Ecu.Facade.FpType.Enum:
          return new SdpFpEnum(fp);
        case Ecu.Facade.FpType.Int:
          return new SdpFpInt(fp);
        case Ecu.Facade.FpType.Float:
          return new SdpFpDecimal(fp);
        case Ecu.Facade.FpType.IntExtraEnum:
          return new SdpFpIntExtraEnum(fp);
        case Ecu.Facade.FpType.FloatExtraEnum:
          return new SdpFpDecimalExtraEnum(fp);
        case Ecu.Facade.FpType.IntVector:
          return new SdpFpIntVector(fp);
        case Ecu.Facade.FpType.FloatVector:
          return new SdpFpDecimalVector(fp);
        case Ecu.Facade.FpType.NoType:
          return new SdpFpNoType(fp);
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Start reading the properties from the Ecu.
    /// </summary>
    private void StartReadProperties()
    {
      // Queued at Background priority, below input and rendering, so callers such as click
      // handlers return before the read path runs.
      Dispatcher.BeginInvoke(DispatcherPriority.Background, new NoArgDelegate(ReadProperties));
    }

    private void ReadProperties()
    {
      // With no unit or a unit in boot the list is emptied and nothing is read.
      if (_sdpServer == null || _sdpServer.IsInBoot)
      {
        Properties = new ObservableCollection<object>();
      }
      else
      {
        ObservableCollection<object> oldProperties = null;

        // Cached path: a fresh list is built from the unit's current groups, statuses are copied
        // over from the cached list, and the cache entry is replaced.
        if (_propertyDict.TryGetValue(_sdpServer, out oldProperties))
        {
          // A null cached entry leaves Properties unchanged.
          if (oldProperties != null)
          {
            Dictionary<string, Property> properties;
            ObservableCollection<object> newProperties = CreateProperties(_sdpServer, out properties);
            ReIntializeFps(properties, oldProperties);
            Properties = newProperties;

            _propertyDict.Remove(_sdpServer);
            _propertyDict.Add(_sdpServer, newProperties);
          }
        }
        else if (!_sdpServer.NotSparePartAdapted)
        {
          // The dialog must exist before the read because UpdateProgress closes or relabels
          // _progressDialog.
          CreateProgressDialog();
          IPropertiesServices propertyService = Factory.GetIBSManager().GetProduct().PropertiesServices;
          List<Ecu.Facade.ISdpServer> servers = new List<Ecu.Facade.ISdpServer>();
          servers.Add(_sdpServer);
          propertyService.ReadProperties(servers, ProgressCallback);
          // ShowDialog is modal, so this returns only after ForceClose on success or the user
          // closing it after a failure.
          ShowProgressDialog();
        }
      }
      // Raised on every path so the bound buttons re-evaluate their enabled state.
      NotifyPropertyChanged("IsSpaAllowed");
      NotifyPropertyChanged("IsAdjustPropertiesAllowed");
    }

    /// <summary>
    /// Matches old entries to new ones by resource name and same kind and copies their status;
    /// headings, separators and unmatched names are ignored. Example: old simple "X" with a changed
    /// status and new simple "X" copies it, while a new composite "X" gets nothing.
    /// </summary>
    private void ReIntializeFps(Dictionary<string, Property> properties, ObservableCollection<object> oldProperties)
    {
      Property newProperty;

      foreach (object obj in oldProperties)
      {
        newProperty = null;
        if (obj is SimpleProperty)
        {
          SimpleProperty oldProperty = (SimpleProperty) obj;

          if (properties.TryGetValue(oldProperty.Enterprise.Resource.Name, out newProperty) && newProperty is SimpleProperty)
          {
            ((SimpleProperty) newProperty).SdpFp.PropertyStatus = oldProperty.SdpFp.PropertyStatus;
          }
        }
        else if (obj is CompositeProperty)
        {
          CompositeProperty oldProperty = (CompositeProperty) obj;

          if (properties.TryGetValue(oldProperty.Enterprise.Resource.Name, out newProperty) && newProperty is CompositeProperty)
          {
            ((CompositeProperty) newProperty).PropertyStatus = oldProperty.PropertyStatus;
            ((CompositeProperty) newProperty).SetPropertyStatus(oldProperty.CompositeProperties);
          }
        }
      }
    }

    /// <summary>
    /// Callback that is called from Product when a ReadProperties is finished.
    /// </summary>
    /// <param name="progress"></param>
    public void ProgressCallback(IProgress progress)
    {
      // Serialises completions that may arrive on other threads.
      lock (_lockObject)
      {
        if (progress.Result == PropertyResult.Succeded)
        {
          Dictionary<string, Property> properties;
          // When the unit has no groups no list is built, but the dialog is still updated below.
          if (_sdpServer.PropertiesHandling.PropertyGroups != null)
          {
            ObservableCollection<object> newProperties = CreateProperties(_sdpServer, out properties);
            // The indexer replaces an entry already cached for this unit, for example after a
            // second read finishes.
            _propertyDict[_sdpServer] = newProperties;
            Properties = newProperties;
          }
        }

        // Invoke runs UpdateProgress on the UI thread and blocks this thread, still holding the
        // lock, until it returns.
        Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => UpdateProgress(progress)));
      }
    }

    private void UpdateProgress(IProgress progress)
    {
      if (progress.Result == PropertyResult.Succeded)
      {
        // On success the dialog closes and the first Property row, skipping the heading, is
        // selected, which fires PropertySelectionChanged to fill the info pane.
        _progressDialog.ForceClose();

        foreach (object item in Properties)
        {
          if (item is Property)
          {
            _propertyList.SelectedItem = item;
            break;
          }
        }
      }
      else if (progress.Result == PropertyResult.Failed)
      {
        // The label shows the unit's error description when there is one, otherwise a generic
        // resource message; without error information the label is left as it was.
        if (progress.SdpErrorInformation != null && progress.SdpErrorInformation.HasError)
        {
          if (progress.SdpErrorInformation.HasInformation)
          {
            _progressDialog.Label = progress.SdpErrorInformation.Description;
          }
          else
          {
            _progressDialog.Label = UIResources.Get<string>("Product", "ReadPropertiesFailedMsg");
          }
        }

        // Showing Cancel lets the user close the dialog, which releases the ShowDialog call in
        // ReadProperties; results other than succeeded or failed change nothing.
        _progressDialog.CancelButtonVisibility = Visibility.Visible;
        NotifyPropertyChanged("IsSpaAllowed");
        NotifyPropertyChanged("IsAdjustPropertiesAllowed");
      }
    }

    private void AdjustPropertiesButtonClick(object sender, RoutedEventArgs e)
    {
      EcuPropertiesChange ecuPropertiesChangeDialog = new EcuPropertiesChange();
      ecuPropertiesChangeDialog.Init(_sdpServer, Properties, _propertyList.SelectedItem);
      // Only a true result re-reads; false or null leaves the list as it is, and when the unit has
      // a cache entry the re-read is a rebuild with carried-over statuses.
      bool? result = ecuPropertiesChangeDialog.ShowDialog();

      if (result.HasValue && result.Value)
      {
        StartReadProperties();
      }
    }

    private void SpaButtonClick(object sender, RoutedEventArgs e)
    {
      User.SparePartAdapt spa = new User.SparePartAdapt();
      spa.startSPAGuide(_ecuUserServer);

      // The list is re-read whatever the guide's outcome.
      StartReadProperties();
    }

    private void PropertySelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // A null selection, e.g. after the list was replaced, leaves the info pane unchanged.
      if (_propertyList.SelectedItem == null)
      {
        return;
      }

      StringBuilder htmlFragment = new StringBuilder();
      // Key info is hidden first and shown again only for a Property row.
      _usbsKeyInfo.Visibility = Visibility.Collapsed;

      if (_propertyList.SelectedItem is Property)
      {
        var property = _propertyList.SelectedItem as Property;
        htmlFragment.AppendFormat("<h1>{0}</h1><div/>", property.Enterprise.Resource.NamePresentation);
        htmlFragment.AppendFormat("<p>{0}</p><div/>", property.Enterprise.Resource.Description);
        _usbsKeyInfo.Visibility = Visibility.Visible;

        SelectedProperty = property;
      }
      else if (_propertyList.SelectedItem is PropertyGroup)
      {
        var propertyGroup = _propertyList.SelectedItem as PropertyGroup;
        htmlFragment.AppendFormat("<h1>{0}</h1><div/>", propertyGroup.Enterprise.Resource.NamePresentation);
        htmlFragment.AppendFormat("<p>{0}</p><div/>", propertyGroup.Enterprise.Resource.Description);
      }

      // A separator row adds nothing, so an empty fragment is passed.
      _propertyInfo.TryParseHTML(htmlFragment.ToString(), false);
    }

    private void ServerSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
    {
      // Cleared first so the previous unit's properties never show, even when the marshalled
      // server is null.
      this.Properties = new ObservableCollection<object>();

      // get the server
      IServer selectedServer = User.Server.Marshal(e.Value);

      if (selectedServer == null)
      {
        return;
      }

      _ecuUserServer = selectedServer;
      int canAddress = _ecuUserServer.CanAddress;
      // The unit is looked up by the CAN address as decimal text, e.g. 18 gives "18".
      _sdpServer = Ecu.Factory.GetIBSManager().GetSdpServer(canAddress.ToString());

      NotifyPropertyChanged("IsSpaAllowed");
      NotifyPropertyChanged("IsAdjustPropertiesAllowed");

      _propertyInfo.TryParseHTML("", false);
      _usbsKeyInfo.Visibility = Visibility.Collapsed;

      // A hidden list defers the read; UserControlIsVisibleChanged starts it when the control
      // becomes visible.
      if (_propertyList.IsVisible)
      {
        StartReadProperties();
      }
    }

    private void ShowProgressDialog()
    {
      this._progressDialog.ShowDialog();
    }

    private void CreateProgressDialog()
    {
      // The owner keeps the dialog in front of the main window.
      _progressDialog = new ProgressDialog { Owner = System.Windows.Application.Current.MainWindow, Title = UIResources.Get<string>("Product", "ReadPropertiesMsg") };
    }

    private void UserControlIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Every time the control becomes visible the read path runs again, using the cache when
      // present.
      if ((bool) e.NewValue)
      {
        StartReadProperties();
      }
    }

    private void CompositeButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // The composite button is always enabled.
      e.CanExecute = true;
    }

    private void CompositeButtonExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // A parameter that is not a CompositeProperty throws InvalidCastException.
      ShowCompositePropertyDialog d = new ShowCompositePropertyDialog((CompositeProperty) e.Parameter);
      d.ShowDialog();
    }
  }
}
