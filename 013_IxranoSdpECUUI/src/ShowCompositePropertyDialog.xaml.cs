/*
 * Shows a composite property in a dialog owned by the application's main window, with the property
 * name as the title, a line chart of its items and an HTML panel holding its name and description.
 * The constructor stores the item collection, builds the XAML tree, then fills the chart and the
 * browser, in that order because those controls exist only after InitializeComponent. Chart
 * building scans every item's x and y vectors for their declared limits, derives grid steps and
 * padded axis ranges, and adds one value serie. Three check boxes add or remove default, max and
 * min series, each found again by the id it was created with.
 */
namespace Ixrano.Sdp.ECU.UI
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.SDP3Extensions;
    using System.Windows.Media;

    using Ecu.Enterprise;

    using Ixrano.Sdp.UserFramework.UI;

    /// <summary>
    /// Interaction logic for ShowCompositePropertyDialog.xaml
    /// </summary>
    public partial class ShowCompositePropertyDialog : Window, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Backing store for CompositeProperties; the serie builders read it directly, so it must
        /// be set before CreateChartControl runs.
        /// </summary>
        private ObservableCollection<CompositePropertyItem> _compositeProperties;

        #endregion

        #region Public events

        /// <summary>
        /// Event that notify that a property value has been changed.
        /// Allows WPF binding to be set to compatible dependency properties.
        /// Some WPF bindings require that source object is implementing INotifyPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets collection of values in composite property.
        /// </summary>
        public ObservableCollection<CompositePropertyItem> CompositeProperties
        {
            get
            {
                return _compositeProperties;
            }

            set
            {
                _compositeProperties = value;
                // The event is raised only when a handler is attached; the literal name must match
                // the property name for bindings to refresh.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("CompositeProperties"));
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowCompositePropertyDialog"/> class.
        /// </summary>
        /// <param name="compositeProperty">Composite property enterprise object.</param>
        public ShowCompositePropertyDialog(CompositeProperty compositeProperty)
        {
            if (compositeProperty == null)
            {
                throw new ArgumentNullException("compositeProperty");
            }

            // The dialog is owned by the application's main window.
            this.Owner = System.Windows.Application.Current.MainWindow;
        
            this.Title = compositeProperty.Enterprise.Resource.NamePresentation;  
            
            // Assigned before InitializeComponent so XAML bindings to CompositeProperties find the
            // collection as soon as the tree is built.
            this.CompositeProperties = compositeProperty.CompositeProperties;
            
            InitializeComponent();
            
            // Needs chartViewer, which InitializeComponent creates, and reads the collection
            // assigned above.
            CreateChartControl();

            UpdateWebrowser(compositeProperty);
        }

        #endregion

        #region Private help methods

        /// <summary>
        /// Resets the chart to an empty ChartData with line type and margins, then fills it through
        /// CreateChartSeries.
        /// </summary>
        private void CreateChartControl()
        {
            // Release resources in previous chart data.
            if (this.chartViewer.ChartData != null && this.chartViewer.ChartData.Count > 0)
            {
                // Existing chart data is released before the new ChartData replaces it.
                this.chartViewer.ReleaseChartData();
            }

            this.chartViewer.ChartData = new ChartData();

            // Use different colors for each serie.
            this.chartViewer.UniqueDataColorForSeries = true;

            this.chartViewer.LeftMargin = new GridLength(30);
            this.chartViewer.RightMargin = new GridLength(150); 

            this.chartViewer.Type = ChartViewer.ChartType.Lines;
  
            CreateChartSeries();            
        }

        /// <summary>
        /// Builds the ecuValue serie and sizes both axes from the declared limits of every item's
        /// vectors.
        /// </summary>
        private void CreateChartSeries()
        {
            ObservableCollection<List<double>> primSecValueCollection = new ObservableCollection<List<double>>();
            // Extremes start inverted so the first vector seen replaces both of them.
            double xMax = double.MinValue;
            double xMin = double.MaxValue;
            double yMax = double.MinValue;
            double yMin = double.MaxValue;

            foreach (CompositePropertyItem item in _compositeProperties)
            {
                List<double> primSecValues = new List<double>();

                // Each item yields one point list, x first and then y. A value that is neither
                // vector type adds nothing, so a list can hold fewer than two numbers.
                if (item.X is SdpFpDecimalVector)
                {
                    SdpFpDecimalVector x = (SdpFpDecimalVector)item.X;
                    primSecValues.Add(Convert.ToDouble(x.Value));
                    // The range is widened by the vector's MinValue and MaxValue, not by its
                    // Value, so the axes cover the declared limits.
                    GetMinMax(x, ref xMax, ref xMin);
                }

                if (item.X is SdpFpIntVector)
                {
                    SdpFpIntVector x = (SdpFpIntVector)item.X;
                    primSecValues.Add(Convert.ToDouble(x.Value));
                    GetMinMax(x, ref xMax, ref xMin);
                }
            
                if (item.Y is SdpFpDecimalVector)
                {
                    SdpFpDecimalVector y = (SdpFpDecimalVector)item.Y;
                    primSecValues.Add(Convert.ToDouble(y.Value));
                    GetMinMax(y, ref yMax, ref yMin);
                }

                if (item.Y is SdpFpIntVector)
                {
                    SdpFpIntVector y = (SdpFpIntVector)item.Y;
                    primSecValues.Add(Convert.ToDouble(y.Value));
                    GetMinMax(y, ref yMax, ref yMin);
                }

                primSecValueCollection.Add(primSecValues);
            }

            // With no vector the extremes are still inverted; the axes are then laid around 0.
            if (xMax < xMin)
            {
                xMax = xMin = 0;
            }

            if (yMax < yMin)
            {
                yMax = yMin = 0;
            }

            // Example: y limits 0 and 100, x limits 0 and 100, giving a Y grid of 10 and an X grid
            // of 7.
            int ySpan = GetYGridSize(yMax, yMin);
            int xSpan = GetXGridSize(xMax, xMin);

            this.chartViewer.YGridSize = ySpan;
            this.chartViewer.XGridSize = xSpan;

            // Y minimum drops by 2% of the range and is floored; Y maximum rises by one grid step.
            // With 0 and 100 this gives -2 and 110.
            this.chartViewer.YMinValue = Math.Floor(yMin - Math.Abs((yMax - yMin) * 0.02));
            this.chartViewer.YMaxValue = Math.Ceiling(yMax + ySpan);            

            // X limits are padded by one grid step on each side, and only the maximum is rounded
            // up. With 0, 100 and a step of 7 this gives -7 and 107.
            this.chartViewer.XMinValue = xMin - xSpan;
            this.chartViewer.XMaxValue = Math.Ceiling(xMax) + xSpan;

            this.chartViewer.XAxisValueRotation = 45;
            this.chartViewer.ShowGrid = true;

            // A missing resource key gives a null legend text through the as cast.
            string name = this.Resources["EcuValue"] as string;
            
            this.chartViewer.ChartData.Data = CreateChartSerie("ecuValue", primSecValueCollection, name, Brushes.Coral, new System.Windows.Media.DoubleCollection() { 2, 4 });

            // Axis titles come from the first item's units only; the count check avoids an index
            // error on an empty collection.
            if (CompositeProperties.Count != 0)
            {
                this.chartViewer.XAxisTitleText = CompositeProperties[0].X.Enterprise.Unit.NamePresentation;
                this.chartViewer.YAxisTitleText = CompositeProperties[0].Y.Enterprise.Unit.NamePresentation;
                this.chartViewer.YAxisTitleRotation = 270;
            }
        }

        /// <summary>
        /// Builds the serie shown by the default check box: one point per item from its default x
        /// and y values.
        /// </summary>
        private ChartSerie CreateDefaultValueSerie()
        {
            ObservableCollection<List<double>> primSecValueCollection = new ObservableCollection<List<double>>();

            foreach (CompositePropertyItem item in _compositeProperties)
            {
                List<double> primSecValues = new List<double> { item.GetDefaultValue(CompositePropertyItem.AxisType.XAxis), item.GetDefaultValue(CompositePropertyItem.AxisType.YAxis) };

                primSecValueCollection.Add(primSecValues);
            }

            string name = this.Resources["EcuDefaultValue"] as string;
            return CreateChartSerie("defaultValue", primSecValueCollection, name, Brushes.Green, new System.Windows.Media.DoubleCollection() { 1, 2 });
        }

        /// <summary>
        /// Builds the max serie: x from each item's GetNewValue, y from its GetMaxValue.
        /// </summary>
        private ChartSerie CreateMaxValueSerie()
        {
            ObservableCollection<List<double>> primSecValueCollection = new ObservableCollection<List<double>>();

            foreach (CompositePropertyItem item in _compositeProperties)
            {
                List<double> primSecValues = new List<double> { item.GetNewValue(CompositePropertyItem.AxisType.XAxis), item.GetMaxValue(CompositePropertyItem.AxisType.YAxis) };

                primSecValueCollection.Add(primSecValues);
            }

            string name = this.Resources["MaxValueText"] as string;
            
            return CreateChartSerie("maxValue", primSecValueCollection, name, Brushes.Green, new System.Windows.Media.DoubleCollection() { 5, 5 });
        }

        /// <summary>
        /// Builds the min serie in the same way as the max serie, with y taken from GetMinValue.
        /// </summary>
        private ChartSerie CreateMinValueSerie()
        {
            ObservableCollection<List<double>> primSecValueCollection = new ObservableCollection<List<double>>();

            foreach (CompositePropertyItem item in _compositeProperties)
            {
                List<double> primSecValues = new List<double> { item.GetNewValue(CompositePropertyItem.AxisType.XAxis), item.GetMinValue(CompositePropertyItem.AxisType.YAxis) };

                primSecValueCollection.Add(primSecValues);
            }

            string name = this.Resources["MinValueText"] as string;
            return CreateChartSerie("minValue", primSecValueCollection, name, Brushes.Yellow, new System.Windows.Media.DoubleCollection() { 1, 3, 6, 3 });
        }

        /// <summary>
        /// Determine how many step GridSize for x-axis.
        /// </summary>
        /// <param name="xMax">Max Value of x</param>
        /// <param name="xMin">Min Value of x</param>
        /// <returns>the length of step GridSize.</returns>
        private int GetXGridSize(double xMax, double xMin)
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties to even, instead of
            // truncating: 100 / 15 = 6.67 gives 7. Results below 1.5 come out as 0 or 1 and are
            // raised to 1.
            double span = (Math.Ceiling(xMax) - Math.Floor(xMin)) / 15;
            int xSpan = Convert.ToInt32(span);

            if (xSpan <= 1)
            {
                xSpan = 1;
            }

            return xSpan;
        }

        /// <summary>
        /// Determine how many step GridSize for y-axis.
        /// </summary>
        /// <param name="yMax">Max Value of y</param>
        /// <param name="yMin">Min Value of y</param>
        /// <returns>the length of step GridSize</returns>
        private int GetYGridSize(double yMax, double yMin)
        {
            // A range of up to 15 units gives a step of 1. Wider ranges take the search below.
            double ySpan = (Math.Ceiling(yMax) - Math.Floor(yMin)) / 15;
            if (ySpan > 1)
            {
                int gridSize = 1;
                int span = (int)(Math.Ceiling(yMax) - Math.Floor(yMin));
                
                // Starts at the truncated step, raises it until it divides span, and accepts it
                // only if span splits into at least 10 steps and the step is smaller than span.
                // Otherwise span grows by 1 and the search restarts. For 0 to 100: 6, 7, 8 and 9
                // fail to divide 100, 10 does, and 100 / 10 = 10 is accepted.
                while (true)
                {
                    gridSize = (int)ySpan;
                    while (span % gridSize != 0)
                    {
                        gridSize++;
                    }

                    if (span != gridSize && span / gridSize >= 10)
                    {
                        break;
                    }

                    span++;
                }

                ySpan = gridSize;
            }
            else
            {
                ySpan = 1;
            }

            return Convert.ToInt32(ySpan);
        }
        
        /// <summary>
        /// Widens max and min to take in the decimal vector's declared limits. Each bound is
        /// changed only when it moves outward.
        /// </summary>
        private void GetMinMax(SdpFpDecimalVector dv, ref double max, ref double min)
        {
            if (max < Convert.ToDouble(dv.MaxValue))
            {
                max = Convert.ToDouble(dv.MaxValue);
            }

            if (min > Convert.ToDouble(dv.MinValue))
            {
                min = Convert.ToDouble(dv.MinValue);
            }
        }

        /// <summary>
        /// Same widening as the decimal overload, for integer vectors.
        /// </summary>
        private void GetMinMax(SdpFpIntVector dv, ref double max, ref double min)
        {
            if (max < Convert.ToDouble(dv.MaxValue))
            {
                max = Convert.ToDouble(dv.MaxValue);
            }

            if (min > Convert.ToDouble(dv.MinValue))
            {
                min = Convert.ToDouble(dv.MinValue);
            }
        }
        
        /// <summary>
        /// Every serie shares line type, thickness 2 and value size 2. The id is what the check box
        /// handlers use to find the serie again for removal.
        /// </summary>
        private ChartSerie CreateChartSerie(string serieId, ObservableCollection<List<double>> primSecValues, string legendText, Brush serieColor, DoubleCollection lineStyle)
        {
            ChartSerie chartSerie = new ChartSerie();

            chartSerie.SerieId = serieId;
            chartSerie.LineThickness = 2;

            chartSerie.Type = ChartViewer.ChartType.Lines;

            // Set value
            chartSerie.Values = primSecValues;

            // Set default serie color. Will be replaced when "UniqueDataColorForSeries" is true.
            chartSerie.SerieFirstColor = serieColor;

            chartSerie.SerieLegendText = legendText;

            // Lets all lines have the same linestyle.
            chartSerie.SerieValueLineStyle = lineStyle;

            // Use the same vale size for all segments.
            chartSerie.ValueSize = 2;

            return chartSerie;
        }

        /// <summary>
        /// Puts the property name as a heading and its description as a paragraph into the browser
        /// control. The text is inserted into the markup as it stands.
        /// </summary>
        private void UpdateWebrowser(CompositeProperty compositeProperty)
        {
            StringBuilder sb = new StringBuilder();
            string htmlHeader = string.Format("<h1>{0}</h1><div/>", compositeProperty.Enterprise.Resource.NamePresentation);
            string htmlDescription = string.Format("<p>{0}</p><div/>", compositeProperty.Enterprise.Resource.Description);

            sb.Append(htmlHeader);
            sb.Append(htmlDescription);
            sb.Append("<BR>");

            this._webBrowser.TryParseHTML(sb.ToString(), false);
        }
        
        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // Reports acceptance to the caller of the dialog before closing it.
            DialogResult = true;
            this.Close();
        }
        
        /// <summary>
        /// Checking adds a freshly built default serie through ChartData.Data; unchecking looks it
        /// up by the id "defaultValue" and removes it.
        /// </summary>
        private void ShowDefaultCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            CheckBox box = sender as CheckBox;
            if (box == null)
            {
                return;
            }

            if (box.IsChecked == true)
            {
                this.chartViewer.ChartData.Data = CreateDefaultValueSerie(); 
            }
            else
            {
                // The id must match the one passed in CreateDefaultValueSerie, or the lookup will
                // not find the added serie.
                ChartSerie serie = this.chartViewer.ChartData.GetChartSerie("defaultValue");
                this.chartViewer.ChartData.Remove(serie);
            }
        }

        /// <summary>
        /// Same add and remove pattern as the default check box, using the id "maxValue".
        /// </summary>
        private void ShowMaxCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            CheckBox box = sender as CheckBox;
            if (box == null)
            {
                return;
            }

            if (box.IsChecked == true)
            {
                this.chartViewer.ChartData.Data = CreateMaxValueSerie();
            }
            else
            {
                ChartSerie serie = this.chartViewer.ChartData.GetChartSerie("maxValue");
                this.chartViewer.ChartData.Remove(serie);
            }
        }

        /// <summary>
        /// Same add and remove pattern, using the id "minValue".
        /// </summary>
        private void ShowMinValueCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            CheckBox box = sender as CheckBox;
            if (box == null)
            {
                return;
            }

            if (box.IsChecked == true)
            {
                this.chartViewer.ChartData.Data = CreateMinValueSerie();
            }
            else
            {
                ChartSerie serie = this.chartViewer.ChartData.GetChartSerie("minValue");
                this.chartViewer.ChartData.Remove(serie);
            }
        }

        #endregion
    }
}
