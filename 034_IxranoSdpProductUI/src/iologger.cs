/*
 * A WPF control that lets the user tick IOs on each ECU server, poll them at a chosen frequency,
 * and save the samples as a tab-separated text file. Ticking a box adds the IO to both the
 * per-server IoLoggerData and the shared SelectedLoggingIos configuration, which can also be saved
 * and reopened. Start hands the per-server IO lists to IIOServices.BeginReadIO, whose IosCallBack
 * appends one timestamp and one value per IO on each read. AddMarker_Click adds a "*" row under
 * the same lock. Stop ends reading, and Save writes columns and clears the data. Start, Save and
 * the checkbox handlers depend on IsLogging to keep these steps in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Product.Enterprise;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Measurement.Facade;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.Ecu;
using Ixrano.Sdp.LogHandler;
using System.Globalization;
using System.Threading;

namespace Ixrano.Sdp.Product.UI
{
    public partial class IoLogger : UserControl
    {
        /// <summary>
        /// Keyed by server CAN address and IO name; each list holds one formatted value per read
        /// (or "*" per marker), in the same order as _timeStamps.
        /// </summary>
        private Dictionary<CanIoPair, List<string>> LoggedData;
        /// <summary>
        /// Both flags start false and are set again in the constructor; StartLogging, StopLogging
        /// and SaveLogging switch them to track the logging state.
        /// </summary>
        public static readonly DependencyProperty IsLoggingProperty =
            DependencyProperty.Register("IsLogging", typeof(bool), typeof(IoLogger),
                new UIPropertyMetadata(false));
              
        public static readonly DependencyProperty ContainsLoggedDataProperty =
            DependencyProperty.Register("ContainsLoggedData", typeof(bool), typeof(IoLogger),
                new UIPropertyMetadata(false));
              
        public bool IsLogging
        {
            get
            {
                return (bool)GetValue(IsLoggingProperty);
            }
            set
            {
                SetValue(IsLoggingProperty, value);
            }
        }

        public bool ContainsLoggedData
        {
            get
            {
                return (bool)GetValue(ContainsLoggedDataProperty);
            }
            set
            {
                SetValue(ContainsLoggedDataProperty, value);
            }
        }

        /// <summary>
        /// Exposes the per-server entries for EcuList, which the constructor uses as its item
        /// source.
        /// </summary>
        internal ICollection<IoLoggerData> ServerData
        {
            get { 
                return IoLoggerDataDict.Values; }
        }

        /// <summary>
        /// Rebuilt on each start with only the servers that have at least one selected IO, since
        /// that is the set passed to BeginReadIO.
        /// </summary>
        private Dictionary<string, List<Ecu.Facade.IIO>> IOdictionary = new Dictionary<string, List<IIO>>();
        /// <summary>
        /// One entry per callback or marker, so row i of the saved file pairs _timeStamps[i] with
        /// the i-th value of each IO list.
        /// </summary>
        private List<DateTime> _timeStamps;        
        /// <summary>
        /// The same converter the UI uses for display, so logged values are formatted exactly as
        /// they appear on screen.
        /// </summary>
        private MeasurementValueConverter _valueConverter = new MeasurementValueConverter();


        /// <summary>
        /// Mirrors every IO selected across all servers; the save and open configuration buttons
        /// work on it, and double-clicking shows it in a separate window.
        /// </summary>
        public IoLoggerConfiguration SelectedLoggingIos { get; private set; }
        /// <summary>
        /// One entry per server, keyed by CAN address; it holds the IOs currently selected for that
        /// server.
        /// </summary>
        private Dictionary<string, IoLoggerData> IoLoggerDataDict = new Dictionary<string, IoLoggerData>();
        /// <summary>
        /// Kept so that only one selection window is open at a time and so that the end-job menu
        /// item can close it.
        /// </summary>
        private Window _selectedLoggingIosWindow;

        private IIOServices _ioServices;

        public IoLogger()
        {
            InitializeComponent();
            SelectedLoggingIos = new IoLoggerConfiguration();
            DataContext = this;
            // Dictionary.Add throws if two servers report the same CAN address.
            foreach (ISdpServer server in Ixrano.Sdp.Ecu.Factory.GetIBSManager().SdpServers)
            {
                IoLoggerDataDict.Add(server.CanAddress, new IoLoggerData(server));
            }
            
            EcuList.DataContext = this;
            EcuList.ItemsSource = ServerData;
            IsLogging = false;
            ContainsLoggedData = false;

            // Subscribes to the "MainMenuFileEndJob" menu item so that any open selection window
            // is closed with it.
            MenuEvents.MenuItems["MainMenuFileEndJob"].Clicked += new EventHandler<EventArgs>(IoLogger_Clicked);
        }

        private void IoLogger_Clicked(object sender, EventArgs e)
        {
            if (_selectedLoggingIosWindow != null)
            {
                _selectedLoggingIosWindow.Close();
            }
        }


        private void LoggingCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == null)
            {
                return;
            }

            // Convert.ToBoolean on a null IsChecked gives false, so an unset or unchecked box
            // returns here and only a true value goes on.
            if (!System.Convert.ToBoolean(cb.IsChecked) || cb.IsChecked == null)
                return;

            IIO io = cb.Tag as IIO;
            if (io == null)
            {
                return;
            }
            IoLoggerData value;
            // Save selected Io
            if (IoLoggerDataDict.TryGetValue(io.SdpServer.CanAddress, out value))
            {
                // Stops an IO that is already selected from being added a second time to either
                // list.
                if (!SelectedLoggingIos.Ios.Contains(io))
                {
                    value.AddIO(io);
                    SelectedLoggingIos.Ios.Add(io);
                }               
            }
        }

        private void LoggingCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == null)
            {
                return;
            }

            // Goes on only when IsChecked is exactly false; checked or indeterminate boxes return.
            if (System.Convert.ToBoolean(cb.IsChecked) || cb.IsChecked == null)
                return;

            IIO io = cb.Tag as IIO;
            if (io == null)
            {
                return;
            }
            IoLoggerData value;
            // Remove selected Io
            if (IoLoggerDataDict.TryGetValue(io.SdpServer.CanAddress, out value))
            {
                // Removes the IO from both lists so they stay in step with each other.
                value.RemoveIO(io);
                SelectedLoggingIos.Ios.Remove(io);
            }
        }
        private void StartLogging_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            // A second click while running is ignored, so the read already in progress and its
            // collected data are left untouched.
            if (IsLogging)
                return;

            ContainsLoggedData = false;

            Log.WriteDeveloperLogEvent("IoLogger, StartLogging");

            IOdictionary = new Dictionary<string,List<IIO>>();

            // Only servers with selected IOs go into the read request; each of their IO names is
            // written to the developer log.
            foreach (string canAddress in IoLoggerDataDict.Keys)
            {
                if (IoLoggerDataDict[canAddress].IOs.Count > 0)
                {
                    IOdictionary.Add(canAddress, IoLoggerDataDict[canAddress].IOs);
                    Log.WriteDeveloperLogEvent(string.Format("Can 0x{0}, numner of IOs {1}", canAddress,IoLoggerDataDict[canAddress].IOs.Count));
                    foreach (var iio in IoLoggerDataDict[canAddress].IOs)
                    {
                        Log.WriteDeveloperLogEvent(string.Format("\t IO Name: {0}, NamePresentation: {1}", iio.Io.Name, iio.Io.NamePresentation));
                    }
                }
            }

            // With nothing selected, logging does not start and IsLogging stays false.
            if (IOdictionary.Count <= 0)
                return;
                
            IsLogging = true;
            _timeStamps = new List<DateTime>();
            LoggedData = new Dictionary<CanIoPair, List<string>>();

            // The frequency in hertz becomes a period in whole milliseconds, e.g. 4 Hz gives
            // 1/4*1000 = 250 ms, and 3 Hz gives 333.33, which Convert.ToInt32 rounds to 333.
            double frequency = _frequency.Value;
            double milliSeconds = 1.0 / frequency * 1000.0;
            int sleepPeriod = System.Convert.ToInt32(milliSeconds);
            TimeSpan sleep = new TimeSpan(0, 0, 0, 0, sleepPeriod);
            _ioServices = Factory.GetIBSManager().GetIOServices();
            // IosCallBack is called once per read with the IOs that were read; the IIOServices
            // instance is kept so Stop can end this read.
            _ioServices.BeginReadIO(IOdictionary, IosCallBack,  sleep);
        }
        private void StopLogging_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            // Ends the read only if one was started with IOs, then marks the data as ready to
            // save.
            if(IsLogging && IOdictionary.Count > 0)
            {
                Log.WriteDeveloperLogEvent("IoLogger, StopLogging");
                _ioServices.EndReadIO();

                IsLogging = false;
                ContainsLoggedData = true;
            }
        }

        private void SaveLogging_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }

            if (IsLogging)
                return;

            Log.WriteDeveloperLogEvent("IoLogger, SaveLog");

            // Nothing is written if no callback has stored a value.
            if (LoggedData.Count == 0)
                return;

            // Get a valid directory
            string filter = "*.txt|*.txt | *.*|*.*";
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Save logged data";
            
            string productDataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            string vin = Ixrano.Sdp.Product.Factory.GetIBSManager().GetProduct().VehicleIdentificationNo;
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            string defaultFileName = DateTime.Now.ToString("yyyy-MM-dd HHmmss", ci);


            // The default folder is CommonApplicationData\Ixrano\MIROTO, then the vehicle
            // identification number when known, then IoLog; it is created if missing so the dialog
            // can open in it.
            string dir = string.Format("{0}\\Ixrano\\MIROTO", productDataDir);

            if (!string.IsNullOrEmpty(vin))
            {
                dir = string.Format("{0}\\{1}", dir, vin);
            }

            dir = string.Format("{0}\\IoLog", dir);

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            dlg.InitialDirectory = dir;
            dlg.FileName = defaultFileName;
            dlg.DefaultExt = ".txt";
            dlg.Filter = filter;

            dlg.RestoreDirectory = true;
            dlg.OverwritePrompt = true;
            dlg.AddExtension = true;
            dlg.ValidateNames = true;
            // Cancelling the dialog leaves the logged data in place so it can still be saved.
            bool result = dlg.ShowDialog().Value;
            if (result)
            {
                _startLogg.IsEnabled = true;
                FileInfo _textFile = new FileInfo(dlg.FileName);

                if (!string.IsNullOrEmpty(_textFile.FullName))
                {
                    // Write text file
                    using (StreamWriter streamW = new StreamWriter(_textFile.FullName))
                    {

                        // The name row starts with a "Time" column and the unit row with an empty
                        // cell, so each IO's name and unit sit above its values.
                        string sIos = "Time\t";
                        string sUnits = "\t";


                        // A header cell and its tab are added only for keys whose server is still
                        // found; for an IO the server cannot find, its key name is used instead.
                        foreach (CanIoPair key in LoggedData.Keys)
                        {
                            ISdpServer sdpServer = Ixrano.Sdp.Ecu.Factory.GetIBSManager().GetSdpServer(key.CanAddr);
                            if (sdpServer != null)
                            {
                                IIO iio = sdpServer.IOHandling.GetIO(key.IoName);
                                if (iio != null)
                                {
                                    sIos += iio.Io.NamePresentation;
                                    string unit = iio.Unit.NamePresentation;
                                    // A unit shown as "-" is written as an empty cell, as
                                    // IoToUnitConverter does.
                                    if (unit.Equals("-"))
                                        unit = "";

                                    sUnits += unit;
                                }
                                else
                                {                                    
                                    sIos +=  key.IoName;
                                }

                                sIos += "\t";
                                sUnits += "\t";
                            }
                        }
                        streamW.WriteLine(sIos);
                        streamW.WriteLine(sUnits);


                        List<String> allLogs = new List<string>();

                        // Builds one row per timestamp; allLogs starts empty, so each timestamp is
                        // added as a new row.
                        int i = 0;
                        foreach (DateTime timeStamp in _timeStamps)
                        {
                            if (i < allLogs.Count)
                                allLogs[i] += timeStamp.ToString("HH:mm:ss:fff");
                            else
                                allLogs.Add(timeStamp.ToString("HH:mm:ss:fff"));

                            i++;
                        }

                        // Appends each IO's values by index across the rows, e.g. with three
                        // timestamps and IOs A and B, row 0 becomes "time0\tA0\tB0".
                        foreach (CanIoPair key in LoggedData.Keys)
                        {
                            List<string> values = LoggedData[key];
                            i = 0;

                            foreach (string s in values)
                            {
                                // A value beyond the timestamp rows starts a new row of its own,
                                // with no time or tab in front.
                                if (i < allLogs.Count)
                                    allLogs[i] += "\t" + s;
                                else
                                    allLogs.Add(s);

                                i++;
                            }
                        }
                        foreach (string sWork in allLogs)
                        {
                            streamW.WriteLine(sWork);
                        }

                        
                    }
                    // After a save the data is cleared, so the same log cannot be written twice.
                    ContainsLoggedData = false;                    
                    LoggedData.Clear();
                }
            }
        }
        
        private void SaveConfiguration_Click(object sender, RoutedEventArgs e)
        {
            SelectedLoggingIos.SaveConfiguration();
        }
        
        private void OpenConfiguration_Click(object sender, RoutedEventArgs e)
        {
            // The current selection is emptied before loading, so a cancelled or failed open (null
            // data) leaves nothing selected.
            SelectedLoggingIos.Ios.Clear();

            // Clear all selected Ios
            foreach (var pair in IoLoggerDataDict)
            {
                pair.Value.Clear();
            }

            List<Serializer.CanIoPair> data = SelectedLoggingIos.OpenConfiguration();

            IoLoggerData ioLoggerData;

            if (data == null)
            {
                return;
            }
           
            bool configurationOk = true;

            foreach (Serializer.CanIoPair pair in data)
            {
                bool isFound;

                // Check if supplied Server are on current product
                
                if (IoLoggerDataDict.TryGetValue(pair.ServerAddress, out ioLoggerData))
                {
                    isFound = false;
                    // Matches by IO name against the server's own IO list; every IO with that name
                    // is added, since the loop does not stop at the first match.
                    foreach (IIO iio in ioLoggerData.SdpServer.IOHandling.Ios)
                    {
                        // Check if Io exist in product
                        if (iio.Io.Name == pair.IoName)
                        {
                            IoLoggerData ioLoggerData2;

                            if (IoLoggerDataDict.TryGetValue(iio.SdpServer.CanAddress, out ioLoggerData2))
                            {
                                ioLoggerData2.AddIO(iio);
                                SelectedLoggingIos.Ios.Add(iio);
                            }
                            isFound = true;
                        }
                    }
                    // A missing server or IO does not stop the load; the matching entries are
                    // still selected, the gap is logged, and one error box is shown at the end.
                    if (!isFound)
                    {
                        configurationOk = false;
                        Log.WriteInfoLogEvent("Io from configuration is missing on product: " + pair.ServerAddress + " : " + pair.IoName);
                    }
                }
                else
                {
                    configurationOk = false;
                    Log.WriteInfoLogEvent("Sever from configuration is missing on product: " + pair.ServerAddress);
                }
            }

            if (!configurationOk)
            {
                ExtendedMessageBox messageBox = new ExtendedMessageBox();
                string message = Resources["ConfigurationError"].ToString();
                messageBox.Show(message, UIResources.Get<string>("Job","elview_IoLogger_Tab"), ExtendedMessageBoxButton.OK, ExtendedMessageBoxImage.Error);
            }
        }

        private void AddMaker()
        {
            // Markers are added only once at least one value has been logged, so each list they
            // extend already exists.
            if (LoggedData == null || LoggedData.Count == 0)
                return;

            // Takes the same lock as IosCallBack, so a marker's timestamp and its "*" values are
            // added without a read callback in between.
            lock (((System.Collections.ICollection)LoggedData).SyncRoot)
            {
                _timeStamps.Add(DateTime.Now);

                foreach (CanIoPair io in LoggedData.Keys)
                {
                    List<String> ioValues = null;
                    if (LoggedData.TryGetValue(io, out ioValues))
                    {
                        ioValues.Add("*");
                    }
                }
            }
        }

        private void IosCallBack(ICollection<IIO> data)
        {
            // Empty reads add no timestamp, so no row is created without values.
            if (data == null || data.Count == 0)
                return;

            lock (((System.Collections.ICollection)LoggedData).SyncRoot)
            {
                _timeStamps.Add(DateTime.Now);

                foreach (IIO iio in data)
                {
                    if (iio != null)
                    {
                        // The key is CAN address plus IO name, matching how SaveLogging finds the
                        // IO again through the server.
                        CanIoPair canIoPair = new CanIoPair(iio.SdpServer.CanAddress, iio.Io.Name);

                        List<String> ioValues = null;
                        if (LoggedData.TryGetValue(canIoPair, out ioValues))
                        {
                            string sValue = _valueConverter.GetConvertedValueAsString(iio);
                            ioValues.Add(sValue);
                        }
                        else
                        {
                            // The first value for an IO creates its list; an IO first seen after
                            // earlier reads therefore has fewer values than there are timestamps.
                            ioValues = new List<string>();
                            string sValue = _valueConverter.GetConvertedValueAsString(iio);
                            ioValues.Add(sValue);
                            LoggedData[canIoPair] = ioValues;
                        }
                    }
                }
            }
        }

        private void AddMarker_Click(object sender, RoutedEventArgs e)
        {
            AddMaker();
        }

        private void ListView_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Marks the wheel event handled and scrolls the outer viewer instead, e.g. one notch
            // with Delta 120 moves its offset up by 120.
            e.Handled = true;
            _mainScrollViewer.ScrollToVerticalOffset(_mainScrollViewer.VerticalOffset - e.Delta);
        }

        private void SelectedIosView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A window that is already shown is reused instead of opening a second one; once
            // closed, a new one is created.
            if (_selectedLoggingIosWindow != null && _selectedLoggingIosWindow.IsLoaded)
            {
                return;
            }
            SelectedIosView selectedLoggingIosView = new SelectedIosView();
            
            _selectedLoggingIosWindow = new Window();
            _selectedLoggingIosWindow.Width = 800;
            _selectedLoggingIosWindow.Height = 600;
            _selectedLoggingIosWindow.Content = selectedLoggingIosView;
            selectedLoggingIosView.DataContext = SelectedLoggingIos;

            // Owned by the main window and centred on it, and kept out of the taskbar.
            _selectedLoggingIosWindow.Owner = System.Windows.Application.Current.MainWindow;
            _selectedLoggingIosWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            _selectedLoggingIosWindow.Title = UIResources.Get<string>("Job", "elview_IoLogger_Tab"); 
            _selectedLoggingIosWindow.ShowInTaskbar = false;

            _selectedLoggingIosWindow.Show();
        }
    }
}
