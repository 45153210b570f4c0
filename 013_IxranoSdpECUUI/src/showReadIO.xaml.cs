/*
 * A WPF user control that lists an IO model's activatable items, opens an activation dialog, and
 * shows a modal live chart for one monitored IO service. Initialize must run first, because it
 * stores the wrapper that the button, the monitor command and the read handler all use. The
 * monitor command builds the chart's range and legend from the service. It then subscribes to the
 * wrapper's IO reader while the modal chart is open and unsubscribes in a finally block. Each
 * matching measurement is passed to the chart on the UI thread.
 */
using System;
using System.Windows;
using State = System.Windows.Input;
using System.Windows.Controls;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.Measurement;
using System.Windows.Threading;
using System.Threading;
using System.Windows.Input;

namespace Ixrano.Sdp.ECU.UI
{
    public partial class showReadIO : UserControl, IView
    {
        #region Private Variables

        /// <summary>
        /// Set only by Initialize; the `as` cast leaves it null for any other wrapper type.
        /// </summary>
        Ixrano.Sdp.ECU.User.ReadIOModelWrapper _wrapper;
        /// <summary>
        /// The service chosen by the last monitor command; ReadRequestPerformed matches incoming
        /// events against its Name.
        /// </summary>
        IIOService _ioservice = null;
        /// <summary>
        /// The chart opened by the last monitor command, which UpdateChartWindow writes to.
        /// </summary>
        ChartWindow _chartWindow = null;

        #endregion Private Variables

        #region Public Functions
        
        public showReadIO()
        {
            InitializeComponent();
        }

        #endregion Public Functions
                
        #region IVew_Operations

        public void ModelLoaded()
        {            
        }

        public void ViewClosing()
        {            
        }

        public void Initialize(IModelWrapper wrapper)
        {
            _wrapper = wrapper as Ixrano.Sdp.ECU.User.ReadIOModelWrapper;

            // The list shows the wrapper's activatables, and the button binds to the wrapper
            // itself.
            listView.ItemsSource = _wrapper.Activatables;
            _activateButton.DataContext = _wrapper;
        }

        #endregion IVew_Operations              
        
        #region Event Handlers

        private void ActivateButton_Click(object sender, RoutedEventArgs e)
        {            
            // Activate IO boxes
            ActivateIODialog dialog = new ActivateIODialog();
            // The dialog gets the same wrapper, and ShowDialog blocks until it closes.
            dialog.Initialize(_wrapper);
            dialog.ShowDialog();
        }

        private void MonitorIO_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled; a parameter that is not an IIOService is handled in
            // the Executed handler instead.
            e.CanExecute = true;
        }

        private void MonitorIO_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                _ioservice = e.Parameter as IIOService;
                // Without a service no chart is created, but the finally block below still runs.
                if (_ioservice == null) return;

                // Create pop-up with graph dialog. Min and Max value depend on mode:
                // Continuous mode: Min and Max value are found in the IO service
                // Discrete mode: Min is 0 and Max value is number of discrete values -1
                double minValue;
                double maxValue;
                if (_ioservice.IsContinuous)
                {
                    minValue = _ioservice.MinValue;
                    maxValue = _ioservice.MaxValue;
                }
                else
                {
                    // For example, three discrete values give a range of 0 to 2, and these indexes
                    // are the values UpdateChartWindow sends for discrete readings.
                    maxValue = _ioservice.DiscreteValues.Count - 1;
                    minValue = 0;
                }
                                
                _chartWindow = new ChartWindow()
                {
                    MaxValue = maxValue,
                    MinValue = minValue,
                    HeaderTitleText = _ioservice.IO.NamePresentation
                };

                _chartWindow.Initialize();
                _chartWindow.Owner = System.Windows.Application.Current.MainWindow;

                // For legend curves to make sense, the values needs to be given in descending order
                for (int i = _ioservice.DiscreteValues.Count - 1; i >= 0; i--)
                {
                    // Each discrete value has a LegendData element in the chart
                    IDiscreteValue value = _ioservice.DiscreteValues[i];
                    string curveData;
                    if (string.IsNullOrEmpty(value.ImagePath))
                    {
                        // For example, index 2 named "High" gives "2 = High"; when an image path
                        // is set only "2 =" is written and the image is passed along with it.
                        curveData = string.Format("{0} = {1}", i, value.NamePresentation);
                    }
                    else
                    {
                        curveData = string.Format("{0} =", i);
                    }
                    // The legend loop also runs for continuous services, adding one entry per
                    // discrete value, if there are any.
                    _chartWindow.AddLegend(new LegendData(curveData, value.ImagePath));
                }

                // Chart updated from the monitored service               
                _wrapper.GetIOReader().ReadRequestPerformed += new EventHandler<ReadRequestEventArgs>(ReadRequestPerformed);
                
                // Open dialog (Blocks until pop-up dialog is closed)                
                _chartWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                ExtendedMessageBox box = new ExtendedMessageBox();                
                box.Show("Failed to create chart dialog: " + ex.Message, "Error");
            }
            finally
            {  
                // This runs after the dialog closes or setup fails, so the reader stops calling
                // into a closed chart.
                _wrapper.GetIOReader().ReadRequestPerformed -= new EventHandler<ReadRequestEventArgs>(ReadRequestPerformed);
            }

        }

        private void ReadRequestPerformed(object sender, ReadRequestEventArgs e)
        {
            // Check if the measurement belongs to the monitored IO service
            IMeasurement measurement = e.Measurement;
            // Events for other services, or without a measurement, are dropped; the match is by
            // name only.
            if (measurement == null || e.IOService == null || _ioservice.Name != e.IOService.Name) return;

            // The reader may raise the event off the UI thread, and chart updates must run on the
            // dispatcher.
            if (!System.Windows.Application.Current.CheckAccess())
            {
                // Invoke is synchronous, so the update has finished before the sleep below starts.
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate()
                {
                    UpdateChartWindow(measurement);
                }));

                // Widen out the send requests to a rate that customer / senders experience better
                Thread.Sleep(80);

                // The 80 ms pause applies only on this cross-thread path and blocks the thread
                // that raised the event.
                return;
            }

            UpdateChartWindow(measurement);
        }

        private void UpdateChartWindow(IMeasurement measurement)
        {
            // Update chart with measured data
            if (measurement.Type == MeasurementType.Continuous)
            {
                // measurement is IContinuousMeasurement here
                IContinuousMeasurement contMeasurement = measurement as IContinuousMeasurement;

                if (contMeasurement != null)
                {
                    // The axis title is reset from the measurement's standard unit on every
                    // continuous update.
                    _chartWindow.YAxisTitleText = contMeasurement.PhysicalQuantity.StandardUnit.NamePresentation;
                    _chartWindow.Update(new ChartWindowData() { Value = contMeasurement.ValueInStandardUnit });
                }
            }
            else
            {
                // measurement is IDiscreteMeasurement here
                IDiscreteMeasurement discMeasurement = measurement as IDiscreteMeasurement;

                if (discMeasurement != null)
                {
                    // Counter becomes the position of the current value within the measurement's
                    // Values list. For example, with Values [Off, On] and current value On, it
                    // plots 1. If no name matches, nothing is plotted.
                    int counter = 0;
                    foreach (Ixrano.Sdp.Measurement.IDiscreteValue value in discMeasurement.Values)
                    {
                        if (value.Name == discMeasurement.Value.Name)
                        {
                            _chartWindow.Update(new ChartWindowData() { Value = counter });
                            break;
                        }
                        counter++;
                    }
                }
            }
        }
        #endregion Event Handlers
    }
}
