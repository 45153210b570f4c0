/*
 * Shows a composite property as a line chart in a modal window, next to an HTML heading and
 * description of its resource. The constructor stores the property's items, builds the chart and
 * fills the browser. CreateChartSeries walks the items once to read each X and Y vector's current
 * value, widen the axis range from the vectors' limits, and subscribe to their value changes. The
 * ECU value and new value series are added at once, while the default, maximum and minimum series
 * are added or removed by check boxes and found again by their series id. When any axis vector
 * reports a new value, the new value series is rebuilt, and closing the window unsubscribes from
 * every vector.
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
using Ixrano.Sdp.UserFramework.UI;
using System.Windows.Media;

namespace Ixrano.Sdp.ECU.UI
{
    /// <summary>
    /// Interaction logic for CompositePropertyDialog.xaml
    /// </summary>
    public partial class CompositePropertyDialog : Window, INotifyPropertyChanged
    {

        /// <summary>
        /// Composite property items that are currently being shown.
        /// </summary>
        private ObservableCollection<CompositePropertyItem> _compositeProperties;

        /// <summary>
        /// The composite property items that are currently being shown.
        /// </summary>
        public ObservableCollection<CompositePropertyItem> CompositeProperties
        {
            get { return _compositeProperties; }
            set { _compositeProperties = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CompositeProperties"));
                }
            }
        }


        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Constructor that gets a composite property to work on.
        /// </summary>
        /// <param name="compositeProperty">Composite property to show.</param>
        /// <exception cref="ArgumentNullException">If compositeProperty is null.</exception>
        public CompositePropertyDialog(CompositeProperty compositeProperty)
        {
            if (compositeProperty == null)
            {
                throw new ArgumentNullException("compositeProperty");
            }

            // The main window owns the dialog, so the dialog stays above it.
            Owner = System.Windows.Application.Current.MainWindow;
            Title = compositeProperty.Enterprise.Resource.NamePresentation;
            // The items are stored before InitializeComponent, and chart creation below iterates
            // them, so the composite property's item collection must not be null.
            CompositeProperties = compositeProperty.CompositeProperties;

            InitializeComponent();

            // Must follow InitializeComponent, which assigns the named chartViewer and _webBrowser
            // elements.
            CreateChartControl();

            UpdateWebrowser(compositeProperty);
        }

        private void CreateChartControl()
        {
            // Releases any data the viewer already holds before a fresh ChartData is attached.
            if (chartViewer.ChartData != null && chartViewer.ChartData.Count > 0)
            {
                chartViewer.ReleaseChartData();  
            }


            chartViewer.ChartData = new ChartData();

            chartViewer.UniqueDataColorForSeries = true;

            chartViewer.LeftMargin = new GridLength(30);
            chartViewer.RightMargin = new GridLength(150);
            chartViewer.Type = ChartViewer.ChartType.Lines;
            CreateChartSeries();
        }


        private void CreateChartSeries()
        {
            var modelCollection = new ObservableCollection<List<double>>();
            

            // The extremes start inverted so that the first vector's limits replace them. They are
            // widened from each vector's MinValue and MaxValue rather than its current value, so
            // the axes cover the whole permitted range.
            double maxXValue = Double.MinValue;
            double minXValue = Double.MaxValue;

            double maxYValue = Double.MinValue;
            double minYValue = Double.MaxValue;
            foreach(var compProp in _compositeProperties)
            {
                // Holds this item's current X value and then its Y value. An axis whose vector is
                // neither decimal nor int adds nothing, so a point can hold fewer than two values.
                var valuelist = new List<double>();
                if (compProp.X is SdpFpDecimalVector)
                {
                    SdpFpDecimalVector x = (SdpFpDecimalVector) compProp.X;

                    // Subscribed here and removed again in OnClosed; each change rebuilds only the
                    // new value series.
                    x.NewValueChanged += NewValueChanged;
                    valuelist.Add(Convert.ToDouble(x.Value));
                    GetMinMax(x, ref maxXValue, ref minXValue);
                }

                if (compProp.X is SdpFpIntVector)
                {
                    SdpFpIntVector x = (SdpFpIntVector) compProp.X;

                    x.NewValueChanged += NewValueChanged;
                    valuelist.Add(Convert.ToDouble(x.Value));
                    GetMinMax(x, ref maxXValue, ref minXValue);
                }

                if (compProp.Y is SdpFpDecimalVector)
                {
                    SdpFpDecimalVector y = (SdpFpDecimalVector) compProp.Y;

                    y.NewValueChanged += NewValueChanged;
                    valuelist.Add(Convert.ToDouble(y.Value));
                    GetMinMax(y, ref maxYValue, ref minYValue);
                }

                if (compProp.Y is SdpFpIntVector)
                {
                    SdpFpIntVector y = (SdpFpIntVector) compProp.Y;

                    y.NewValueChanged += NewValueChanged;
                    valuelist.Add(Convert.ToDouble(y.Value));
                    GetMinMax(y, ref maxYValue, ref minYValue);
                }

                modelCollection.Add(valuelist);
            }

            // With no item the extremes are still inverted; the axes are then laid around 0.
            if (maxXValue < minXValue)
            {
                maxXValue = minXValue = 0;
            }

            if (maxYValue < minYValue)
            {
                maxYValue = minYValue = 0;
            }
        

            // Example: Y limits of 0 to 100 give a Y grid step of 10, so YMinValue is Floor(0 - 2)
            // = -2 and YMaxValue is Ceiling(100 + 10) = 110. X limits of 0 to 100 give a step of
            // 7, so X runs from -7 to 107.
            int ygridsize = GetYGridSize(maxYValue, minYValue);
            int xgridsize = GetXGridSize(maxXValue, minXValue);
            chartViewer.YGridSize = ygridsize;
            chartViewer.XGridSize = xgridsize;
            chartViewer.YMinValue = Math.Floor(minYValue - Math.Abs((maxYValue - minYValue) * 0.02));
            chartViewer.YMaxValue = Math.Ceiling(maxYValue + ygridsize); 
            chartViewer.XMinValue = minXValue -  xgridsize;
            chartViewer.XMaxValue = Math.Ceiling(maxXValue) + xgridsize;
            chartViewer.XAxisValueRotation = 45;
            chartViewer.ShowGrid = true;

            //Ecu value
            string legendText = this.Resources["EcuValue"] as String;
            // The ECU value series plots the values read when the dialog opened and is not rebuilt
            // on later changes.
            chartViewer.ChartData.Data = CreateChartSerie("ecuValue", modelCollection, legendText, Brushes.Coral, new DoubleCollection() {2, 4});
           
           //NewValue
            chartViewer.ChartData.Data = CreateNewValueSerie();

            // Axis titles come from the first item only, so all items are taken to share its
            // units; with no item they stay unset.
            if (CompositeProperties.Count != 0)
            {
                chartViewer.XAxisTitleText = CompositeProperties[0].X.Enterprise.Unit.NamePresentation;
                chartViewer.YAxisTitleText = CompositeProperties[0].Y.Enterprise.Unit.NamePresentation;

                chartViewer.YAxisTitleRotation = 270;
            }
        }

        /// <summary>
        /// Builds one point per item from its new X and Y values, in item order. NewValueChanged
        /// calls it again to replace the series.
        /// </summary>
        private ChartSerie CreateNewValueSerie()
        {
            var modelCollection = new ObservableCollection<List<double>>();
            foreach(var compProp in CompositeProperties)
            {
                var list = new List<double>() { compProp.GetNewValue(CompositePropertyItem.AxisType.XAxis), compProp.GetNewValue(CompositePropertyItem.AxisType.YAxis) };
                modelCollection.Add(list);
            }

            string legendText = this.Resources["NewValue"] as String;

            return CreateChartSerie("newValue", modelCollection, legendText, Brushes.Blue, new DoubleCollection() {1, 3, 6, 3});
        }

        /// <summary>
        /// Pairs each item's default X with its default Y. The series is built once, when the
        /// default check box is ticked.
        /// </summary>
        private ChartSerie CreateDefaultValueSerie()
        {
            var modelCollection = new ObservableCollection<List<double>>();
            foreach (var compProp in CompositeProperties)
            {
                var list = new List<double>() { compProp.GetDefaultValue(CompositePropertyItem.AxisType.XAxis), compProp.GetDefaultValue(CompositePropertyItem.AxisType.YAxis) };
                modelCollection.Add(list);
            }

            string legendText = this.Resources["EcuDefaultValue"] as String;

            return CreateChartSerie("defaultValue", modelCollection, legendText, Brushes.Green, new DoubleCollection() { 1, 2 });
        }

        /// <summary>
        /// Plots each item's maximum Y against its new X value rather than a fixed X. The series is
        /// built once when ticked and is not refreshed by NewValueChanged.
        /// </summary>
        private ChartSerie CreateMaxValueSerie()
        {
            var modelCollection = new ObservableCollection<List<double>>();
            foreach (var compProp in CompositeProperties)
            {
                var list = new List<double>() { compProp.GetNewValue(CompositePropertyItem.AxisType.XAxis), compProp.GetMaxValue(CompositePropertyItem.AxisType.YAxis) };
                modelCollection.Add(list);
            }

            string legendText = this.Resources["MaxValueText"] as String;

            return CreateChartSerie("maxValue", modelCollection, legendText, Brushes.Green, new DoubleCollection() { 5, 5 });
        }

        /// <summary>
        /// Has the same shape as the maximum series but uses each item's minimum Y. It is also
        /// built once, when its check box is ticked.
        /// </summary>
        private ChartSerie CreateMinValueSerie()
        {
            var modelCollection = new ObservableCollection<List<double>>();
            foreach (var compProp in CompositeProperties)
            {
                var list = new List<double>() { compProp.GetNewValue(CompositePropertyItem.AxisType.XAxis), compProp.GetMinValue(CompositePropertyItem.AxisType.YAxis) };
                modelCollection.Add(list);
            }

            string legendText = this.Resources["MinValueText"] as String;

            return CreateChartSerie("minValue", modelCollection, legendText, Brushes.Yellow, new DoubleCollection() { 1, 3, 6, 3 });
        }

        /// <summary>
        /// Splits the rounded-out X range into about 15 steps. Convert.ToInt32 rounds to the
        /// nearest integer, with halves going to even, and the step never drops below 1. Example: 0
        /// to 100 gives 100 / 15 = 6.67, which becomes 7.
        /// </summary>
        private int GetXGridSize(double xMax, double xMin)
        {
            double size = (Math.Ceiling(xMax) - Math.Floor(xMin)) / 15;
            int result = Convert.ToInt32(size);
            if (result <= 1) result = 1;
            return result;
        }

        /// <summary>
        /// Picks a whole Y step that divides the rounded-out range into at least 10 equal parts. It
        /// starts from range / 15 and returns 1 when that estimate is at most 1.
        /// </summary>
        private int GetYGridSize(double yMax, double yMin)
        {
            double size = (Math.Ceiling(yMax) - Math.Floor(yMin)) / 15;
            if (size > 1)
            {
                int sizeadjust = 1;
                int range = (int)(Math.Ceiling(yMax) - Math.Floor(yMin));
                while (true)
                {
                    // Each pass restarts from the truncated first estimate and climbs to the
                    // smallest divisor of the current range. Example: range 100 gives an estimate
                    // of 6.67, truncated to 6. Steps 6 to 9 leave remainders, 10 divides evenly
                    // and 100 / 10 = 10 parts, so the step is 10.
                    sizeadjust = (int) size;
                    while (range % sizeadjust != 0)
                        sizeadjust++;

                    // A step equal to the range, as with a prime range, or a step giving fewer
                    // than 10 parts is rejected, and the range grows by one. Example: range 37
                    // climbs to 37 and is rejected, then range 38 accepts 2, giving 19 parts.
                    if (range != sizeadjust && (range / sizeadjust) >= 10)
                        break;

                    range++;
                }

                size = sizeadjust;
            }
            else
            {
                size = 1;
            }
            return Convert.ToInt32(size);
        }

        /// <summary>
        /// Widens max and min in place to cover the vector's limits. A vector whose limits lie
        /// inside the current range leaves both unchanged.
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
        /// Applies the same widening to an integer vector, with its limits converted to double.
        /// </summary>
        private void GetMinMax(SdpFpIntVector dv, ref double max, ref double min)
        {
            //Maximum value
            if (max < Convert.ToDouble(dv.MaxValue))
            {
                max = Convert.ToDouble(dv.MaxValue);
            }

            //Minimum value
            if (min > Convert.ToDouble(dv.MinValue))
            {
                min = Convert.ToDouble(dv.MinValue);
            }
        }



        /// <summary>
        /// All series share the line type, a thickness of 2 and a value size of 2. Callers differ
        /// only in id, point list, legend text, colour and line style. GetChartSerie later uses the
        /// id to find a series for removal.
        /// </summary>
        private ChartSerie CreateChartSerie(string serieId, ObservableCollection<List<double>> primSecValues, string legendText,  Brush serieColor, DoubleCollection lineStyle)
        {
            ChartSerie chartSerie = new ChartSerie()
            {
                SerieId = serieId,
                LineThickness = 2.0,
                Type = ChartViewer.ChartType.Lines,
                Values = primSecValues,
                SerieFirstColor = serieColor,
                SerieLegendText = legendText,
                SerieValueLineStyle = lineStyle,
                ValueSize = 2                
            };

            return chartSerie;
        }
        /// <summary>
        /// Update webrowser in the dialog
        /// </summary>
        /// <param name="compositeProperty"></param>
        private void UpdateWebrowser(CompositeProperty compositeProperty)
        {
            StringBuilder sb = new StringBuilder();

            // The resource name becomes the heading and its description the paragraph, both
            // inserted into the markup as they are.
            sb.Append(String.Format("<h1>{0}</h1><div/>", compositeProperty.Enterprise.Resource.NamePresentation));

            sb.Append(String.Format("<p>{0}</p><div/>", compositeProperty.Enterprise.Resource.Description));

            sb.Append("<BR>");
            this._webBrowser.TryParseHTML(sb.ToString(), false);
        }

        /// <summary>
        /// Event handler for when ok button is clicked.
        /// </summary>
        /// <param name="sender">Parameter not used.</param>
        /// <param name="e">Parameter not used.</param>
        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Event handler for when cancel button is clicked.
        /// </summary>
        /// <param name="sender">Parameter not used.</param>
        /// <param name="e">Parameter not used.</param>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return false. Setting it on a window not shown that way throws.
            DialogResult = false;
        }

        /// <summary>
        /// New value changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewValueChanged(object sender, EventArgs e)
        {
            // Swaps the new value series for one rebuilt from every item's current new values. All
            // subscribed vectors share this handler, so any single change redraws the whole
            // series.
            ChartSerie chartSerie = chartViewer.ChartData.GetChartSerie("newValue");
            chartViewer.ChartData.Remove(chartSerie);
            chartViewer.ChartData.Data = CreateNewValueSerie();
        }

        /// <summary>
        /// Stops listening to the axis vectors once the dialog has closed.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnClosed(EventArgs e)
        {
            // Mirrors the subscriptions made in CreateChartSeries and checks all four vector kinds
            // for each item. Without this, the vectors would keep the closed dialog reachable and
            // keep rebuilding its chart.
            foreach (var compProp in _compositeProperties)
            {
                var xd = compProp.X as SdpFpDecimalVector;
                if (xd != null) xd.NewValueChanged -= NewValueChanged;
                var xi = compProp.X as SdpFpIntVector;
                if (xi != null) xi.NewValueChanged -= NewValueChanged;
                var yd = compProp.Y as SdpFpDecimalVector;
                if (yd != null) yd.NewValueChanged -= NewValueChanged;
                var yi = compProp.Y as SdpFpIntVector;
                if (yi != null) yi.NewValueChanged -= NewValueChanged;
            }
            base.OnClosed(e);
        }

        private void ShowDefaultCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            var box = sender as CheckBox;
            if (box == null)
                return;

            // IsChecked is a nullable bool, so only true adds the default series. False or an
            // indeterminate state removes it by its id.
            if (box.IsChecked == true)
            {
                chartViewer.ChartData.Data = CreateDefaultValueSerie();
            }
            else
            {
                ChartSerie chartSerie = chartViewer.ChartData.GetChartSerie("defaultValue");
                chartViewer.ChartData.Remove(chartSerie);
            }
        }

        private void ShowMaxCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            var box = sender as CheckBox;
            if (box == null)
                return;

            // A ticked box adds the maximum series built from the current values; any other state
            // removes it by id.
            if (box.IsChecked == true)
            {
                chartViewer.ChartData.Data = CreateMaxValueSerie();
            }
            else
            {
                ChartSerie chartSerie = chartViewer.ChartData.GetChartSerie("maxValue");
                chartViewer.ChartData.Remove(chartSerie);
            }
        }

        private void ShowMinValueCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            var box = sender as CheckBox;
            if (box == null)
                return;


            // A ticked box adds the minimum series built from the current values; any other state
            // removes it by id.
            if (box.IsChecked == true)
            {
                chartViewer.ChartData.Data = CreateMinValueSerie();
            }
            else
            {
                ChartSerie chartSerie = chartViewer.ChartData.GetChartSerie("minValue");
                chartViewer.ChartData.Remove(chartSerie);
            }
        }
    }
}
