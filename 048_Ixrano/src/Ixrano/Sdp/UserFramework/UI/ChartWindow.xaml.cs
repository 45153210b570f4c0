/*
 * Shows a live line chart of one value in its own window. Callers set the Y range and titles, call
 * Initialize to build the chart data and its single serie from MinValue and MaxValue, then push
 * readings through Update from any thread, each reading becoming one more point. Closing the
 * window releases the chart data held by the viewer.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// One value read for a ChartWindow.
    /// </summary>
    public class ChartWindowData
    {
        public double Value { get; set; }
    }

    /// <summary>
    /// A window with a line chart of one monitored value. Set MinValue, MaxValue and HeaderTitleText, call
    /// Initialize, then feed it readings with Update.
    /// </summary>
    public partial class ChartWindow : Window
    {
        private const string SerieId = "ChartWindowSerie";

        /// <summary>
        /// Null until Initialize runs; Update drops readings that arrive before then.
        /// </summary>
        private ChartSerie _serie;

        public ChartWindow()
        {
            InitializeComponent();
            // When the resource lookup yields null the button keeps the content set in XAML.
            string okText = UIResources.Get<string>("UserFramework", "OkButtonText");
            if (okText != null)
            {
                _closeButton.Content = okText;
            }
        }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        /// <summary>
        /// The setter writes both the chart header and the window title, so reading back Title
        /// gives the last value set.
        /// </summary>
        public string HeaderTitleText
        {
            get { return Title; }
            set
            {
                _chartViewer.HeaderTitleText = value;
                Title = value;
            }
        }

        public string YAxisTitleText
        {
            get { return _chartViewer.YAxisTitleText; }
            set { _chartViewer.YAxisTitleText = value; }
        }

        /// <summary>
        /// Sets up the chart with one line serie over MinValue..MaxValue.
        /// </summary>
        public void Initialize()
        {
            _chartViewer.ChartData = new ChartData();
            _chartViewer.Type = ChartViewer.ChartType.Lines;
            _chartViewer.ShowGrid = true;
            _chartViewer.GridThickness = 1;
            _chartViewer.GridLineStyle = new DoubleCollection() { 10, 5 };
            _chartViewer.XResolution = 1;
            _chartViewer.XMinValue = 1;
            _chartViewer.XMaxValue = 0;
            _chartViewer.XGridSize = 1;
            _chartViewer.YAxisTitleRotation = 270;
            _chartViewer.YMinValue = MinValue;
            _chartViewer.YMaxValue = MaxValue;
            // Ten grid steps across the range, e.g. 0..100 gives a step of 10; an empty or
            // inverted range falls back to 1 so the step is never zero or negative.
            _chartViewer.YGridSize = MaxValue > MinValue ? (MaxValue - MinValue) / 10 : 1;

            _serie = new ChartSerie();
            _serie.SerieId = SerieId;
            _serie.Type = ChartViewer.ChartType.Lines;
            _serie.Values = new ObservableCollection<List<double>>();
            _chartViewer.ChartData.Data = _serie;
        }

        public void AddLegend(LegendData legendData)
        {
            _chartViewer.AddLegend(legendData);
        }

        /// <summary>
        /// Adds a reading to the chart; may be called from any thread.
        /// </summary>
        public void Update(ChartWindowData data)
        {
            // The serie's ObservableCollection is only changed on the window's own thread; calls
            // from other threads are queued to the dispatcher with BeginInvoke, re-enter Update
            // there, and return without waiting.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new System.Action(() => Update(data)));
                return;
            }

            if (_serie != null)
            {
                // Each reading is a one-element list, one Y value per point.
                _serie.Values.Add(new List<double> { data.Value });
            }
        }

        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected override void OnClosed(System.EventArgs e)
        {
            // Runs before base.OnClosed, so the viewer's data is released before Closed handlers
            // run.
            _chartViewer.ReleaseChartData();
            base.OnClosed(e);
        }
    }
}
