using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections;
using System.Linq;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Interaction logic for VectorViewer.xaml
    /// </summary>
    public partial class VectorViewer : UserControl
    {
        # region Constants

            /// <summary>
            /// Upper bound on the number of y-axis values that CalculateResolution aims for.
            /// </summary>
            private const int _preferedMaximumNumberOfAxisValues = 25;
            /// <summary>
            /// Lower bound for CalculateResolution, and also the base of the decade steps in
            /// RoundUp. Changing it changes the axis rounding as well.
            /// </summary>
            private const int _preferedMinimumNumberOfAxisValues = 10;

        #endregion

        # region Member variables

            private double _bottom;
            private double _right;
            private String _chartSamplePercentageText;

            private bool _isInitialized;
            /// <summary>
            /// Width of all x labels plus one ColumnMargin each, from the last PositionAxisLabels
            /// run. DrawVector reads it before it is recomputed.
            /// </summary>
            private double _totalWidth;

        #endregion

        # region Properties

            /// <summary>
            /// The header of the chart is shown above the chart.
            /// </summary>
            public string Header { get; set; }

            /// <summary>
            /// AxisBreakpoints is given from the xml-file. It its a coolection with three ObservableCollections. To extract each one from:
            ///    AxisBreakpoints[0] = xAxisBreakpoint
            ///    AxisBreakpoints[1] = yAxisBreakpoint
            ///    AxisBreakpoints[2] = SearchValues
            /// </summary>
            public List<ObservableCollection<string>> AxisBreakpoints { get; set; }

            /// <summary>
            /// These are the values for how many items should be shown for each of the breakpoints in xAxisBreakpoints.
            /// </summary>
            public ObservableCollection<double> Samples { get; set; }

            /// <summary>
            /// The unit to show after the value of the xAxisBreakpoints.
            /// </summary>
            public string AxisUnit { get; set; }

            /// <summary>
            /// The unit to show on yAxis and in popup for each Sample.
            /// </summary>
            public string SampleUnitText { get; set; }

            /// <summary>
            /// The min value of Values
            /// </summary>
            private double MinValue { get; set; }

            /// <summary>
            /// The max value of Values
            /// </summary>
            private double MaxValue { get; set; }

            /// <summary>
            /// The resolution calculated from the intervall between MaxValue and MinValue
            /// </summary>
            private double Resolution { get; set; }

            private ObservableCollection<string> XAxisBreakpoints { get; set; }
            private ObservableCollection<string> YAxisBreakpoints { get; set; }

            // Show in percentage of total amout or in the unit of the Sample.
            private bool ShowInPercentage { get; set; }

            /// <summary>
            /// Stores the sum the percentages of the graph are calculated from
            /// </summary>
            private double SampleSum { get; set; }

            /// <summary>
            /// Checks the type of the axisvalues 
            /// </summary>
            private bool AxisTypeClosed { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize the visual components
        /// </summary>
        public VectorViewer()
        {
            // Without data, Initialize returns early and leaves _isInitialized false, so resizing
            // and unit switches draw nothing.
            this.InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Constructor where the data is passed.
        /// </summary>
        /// <param name="header">The header shown above the chart.</param>
        /// <param name="axisBreakpoints">A list of observable collections of type string; the first one represents the values for the xAxis.</param>
        /// <param name="axisUnit">The Unit for the values at the Axis</param>
        /// <param name="samples">An observable collection for the Samples.</param>
        /// <param name="sampleUnitText">The Unit for the samples, is shown in footnote and on yAxis if ShowInUnit is set to true.</param>
        public VectorViewer(string header, List<ObservableCollection<string>> axisBreakpoints, string axisUnit, ObservableCollection<double> samples, string sampleUnitText)
        {
            this.AxisBreakpoints = axisBreakpoints;
            this.Samples = samples;
            this.AxisUnit = axisUnit;
            this.Header = header;
            this.ShowInPercentage = false;
            this.SampleUnitText = sampleUnitText;
            // NaN marks the sum as not yet computed. It is calculated on the first switch to
            // percentage and kept afterwards.
            this.SampleSum = double.NaN;
            // Initialize needs both the data set above and the named elements created here, so it
            // must run after both.
            this.InitializeComponent();
            Initialize();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes the initialization that should be made after object is created but before drawing
        /// </summary>
        private void Initialize()
        {
            this.XAxisBreakpoints = AxisBreakpoints != null ? AxisBreakpoints[0] : null;
            if (XAxisBreakpoints == null || Samples == null)
                return;
            // The axis is closed when there are more x labels than samples, e.g. 6 labels for 5
            // bars, and labels then sit on the column edges. Otherwise each label is centred under
            // its bar and DrawAxes adds a final tick at the right end.
            AxisTypeClosed = (XAxisBreakpoints.Count > Samples.Count);

            _xAxisUnitTextBlock.Text = this.AxisUnit;
            _headerTextBlock.Text = this.Header;
            _radioButtonsUnitTextBlock.Text = UIResources.Get<String>("UserFramework", "ChartSampleUnitsText");
            _chartSamplePercentageText = UIResources.Get<String>("UserFramework", "ChartSamplePercentageText");
            _showInPercentageRadioButton.Content = _chartSamplePercentageText;
            _showInUnitRadioButton.Content = this.SampleUnitText;
            // Only reached with data present. The event handlers check this flag before drawing.
            _isInitialized = true;

        }

        /// <summary>
        /// This method visualizes all the values sent to the control. This method should be called after all data is sent and after the control is loaded.
        /// </summary>
        public void DrawVector()
        {

            // Only adds to the canvases. Callers clear them first, or elements are duplicated.
            if (Samples == null)
                return;

            this.XAxisBreakpoints = AxisBreakpoints != null ? AxisBreakpoints[0] : null;
            // Also sets MinValue, MaxValue and Resolution, which every later drawing step uses.
            this.YAxisBreakpoints = this.GetYAxisBreakpoints();

            // Check that there are values to show.
            if (XAxisBreakpoints == null || YAxisBreakpoints == null)
                return;

            _bottom = _chartCanvas.ActualHeight;
            // Provisional. PositionAxisLabels recomputes _right from the new labels, and
            // ColumnWidth depends on it, so labels must be positioned before the axes and bars are
            // drawn.
            _right = _chartCanvas.ActualWidth > _totalWidth ? _chartCanvas.ActualWidth : _totalWidth;

            // Add Axis breakpoints
            AddAxisBreakpoints(_xAxisValues, XAxisBreakpoints);
            AddAxisBreakpoints(_yAxisValues, YAxisBreakpoints);

            // Position Axis labels
            PositionAxisLabels();

            // Draw axes
            DrawAxes();

            // Draw chart lines
            DrawChartLines();

            // Add samples bars
            AddSamples();

            // Position Samples bars
            PositionSamples();

            if (ShowInPercentage)
                _yAxisUnitTextBlock.Text = _chartSamplePercentageText;
            else
                _yAxisUnitTextBlock.Text = this.SampleUnitText;

        }

        /// <summary>
        /// In percentage mode the axis runs from 0 to the rounded-up largest percentage. In unit
        /// mode it runs from the rounded-down minimum to the rounded-up maximum. NaN samples fail
        /// every comparison and never move the range. For finite inputs RoundUp never returns less
        /// than 1 and RoundDown never more than 0, so the interval is at least 1.
        /// </summary>
        private ObservableCollection<string> GetYAxisBreakpoints()
        {
            ObservableCollection<string> yAxisBreackpoints = new ObservableCollection<string>();
            MinValue = 0;
            MaxValue = 0;
            Resolution = 0;
            foreach (double sample in Samples)
            {
                double value = sample;
                if (ShowInPercentage)
                {
                    double roundValue = Math.Round((value / SampleSum) * 100);
                    if (MaxValue < roundValue)
                        MaxValue = roundValue;
                    MinValue = 0;
                }
                else
                {
                    if (MaxValue < value)
                        MaxValue = value;
                    if (MinValue > value)
                        MinValue = value;
                }
            }
            MaxValue = RoundUp(MaxValue);
            MinValue = RoundDown(MinValue);
            Resolution = CalculateResolution();
            double runner = 0;
            // Example: a range of 0 to 80 gives Resolution 5 and 17 labels, from 0 to 80.
            for (runner = MinValue; runner <= MaxValue; runner = Math.Round(runner + Resolution, 10))
            {
                yAxisBreackpoints.Add(Convert.ToString(runner));
            }
            return yAxisBreackpoints;
        }


        /// <summary>
        /// This method put all the breakpoints in the parent canvas.
        /// </summary>
        /// <param name="parent">If breakpoint contains xAxis values use _xAxisValues, if breakpoints contains yAxis values use _yAxisValues.</param>
        /// <param name="breakpoints">The collection to be placed in parent</param>
        private void AddAxisBreakpoints(Canvas parent, ObservableCollection<string> breakpoints)
        {
            if (breakpoints == null)
                return;
            foreach (string text in breakpoints)
            {
                parent.Children.Add(new TextBlock() { Text = text, ToolTip = text });
            }
        }

        /// <summary>
        /// This method position the axis breckpoints so that the values from AxisBreakpoints[1] is alligned at the bottom of the breakpoints and the values belonging to AxisBreakpoints[0] is placed at the middle of there breakpoints
        /// </summary>
        private void PositionAxisLabels()
        {
            _totalWidth = 0;
            foreach (UIElement label in _xAxisValues.Children)
            {
                // Arranging each label at the origin gives it a RenderSize before it is placed.
                label.Arrange(new Rect(new Point(0, 0), label.DesiredSize));
                _totalWidth += label.RenderSize.Width + ColumnMargin;
            }
            _right = _chartCanvas.ActualWidth > _totalWidth ? _chartCanvas.ActualWidth : _totalWidth;

            double maxWidth = 0;
            foreach (UIElement label in _yAxisValues.Children)
            {
                label.Arrange(new Rect(new Point(0, 0), label.DesiredSize));
                maxWidth = (maxWidth < (label as TextBlock).RenderSize.Width ? (label as TextBlock).RenderSize.Width : maxWidth);
            }

            int i = 0;
            foreach (UIElement label in _xAxisValues.Children)
            {
                Canvas.SetTop(label, 0);
                if (AxisTypeClosed)
                {
                    // On a closed axis, label i is centred on the left edge of column i.
                    Canvas.SetLeft(label, Left + ColumnWidth * i - label.RenderSize.Width / 2);
                }
                else
                {
                    Canvas.SetLeft(label, Left + ColumnWidth * i + ColumnWidth/2 - label.RenderSize.Width / 2);
                }
                i++;
            }

            i = 0;
            foreach (UIElement label in _yAxisValues.Children)
            {
                // Label i is centred on grid line i, counted up from the bottom as in
                // DrawChartLines.
                Canvas.SetTop(label, ChartHeight - RowHeight * i - label.RenderSize.Height / 2);
                Canvas.SetRight(label, Left);
                i++;
            }
            // Widens the y-axis canvas so the widest label fits with a margin.
            if (_yAxisValues.ActualWidth < maxWidth)
                _yAxisValues.Width = maxWidth + ColumnMargin;

        }

        /// <summary>
        /// This method creates the Graph bars for each Sample and gives them the right size.
        /// </summary>
        private void AddSamples()
        {
            IEnumerator<double> sampleEnumerator = Samples.GetEnumerator();
            while (sampleEnumerator.MoveNext())
            {
                double barValue = 0;
                double barHeight = 0;
                // NaN samples still get a zero-height bar and a label, so the bar/label pairs stay
                // in step with the columns.
                if (Double.IsNaN(sampleEnumerator.Current))
                {
                    barValue = Double.NaN;
                    barHeight = 0f;
                }
                else if (ShowInPercentage)
                {
                    if (SampleSum == 0)
                    {
                        barValue = 0;
                    }
                    else
                    {
                        barValue = (Math.Round(sampleEnumerator.Current / SampleSum * 100));
                    }
                    if (barValue < 0)
                    {
                        barHeight = barValue * -1;
                    }
                    else
                    {
                        barHeight = barValue;
                    }
                }
                else
                {
                    if (MinValue < 0)
                    {
                        if (sampleEnumerator.Current < 0)
                        {
                            barHeight = sampleEnumerator.Current - MinValue;
                            
                        }
                        else
                        {
                            // Positive samples are lifted by |MinValue| because bars start at
                            // Bottom, which is MinValue on the axis. For example, MinValue -50 and
                            // sample 30 give height 80, so the bar tops out at the 30 line.
                            barHeight = sampleEnumerator.Current + (MinValue * -1);
                        }
                        barValue = sampleEnumerator.Current;
                    }
                    else
                    {
                        barValue = sampleEnumerator.Current;
                        barHeight = sampleEnumerator.Current;
                    }
                }

                double runner = 0;
                // A bar is the column width less the 5 px margin. Narrower columns get width 0,
                // since WPF rejects a negative Width.
                if (ColumnWidth >= ColumnMargin)
                {
                    runner = ColumnWidth - ColumnMargin;
                }
                // Example: a canvas height of 340 with 17 y values gives RowHeight 20. A range of
                // 80 then gives (340 - 20) / 80 = 4 px per unit, so the value 80 reaches the top
                // grid line at 20.
                Grid bar = new Grid() { Width = runner, Height = barHeight * ValueHeightFactor, Background = Brushes.LightGray, ToolTip = barValue.ToString(), VerticalAlignment = System.Windows.VerticalAlignment.Top };
                _chartCanvas.Children.Add(bar);

                // This 20 px label box is placed directly above the bar by PositionSamples, which
                // uses the same 20.
                Grid textBox = new Grid() { Width = runner, Height = 20 };
                textBox.Children.Add(new TextBlock() { Text = Math.Round(barValue,2).ToString(), ToolTip = barValue.ToString(),TextAlignment = System.Windows.TextAlignment.Center, TextWrapping = System.Windows.TextWrapping.WrapWithOverflow, VerticalAlignment = System.Windows.VerticalAlignment.Bottom, HorizontalAlignment = System.Windows.HorizontalAlignment.Center });
                _chartCanvas.Children.Add(textBox);

                
            }
        }

        /// <summary>
        /// this method Positions the Graph bars on the right height.
        /// </summary>
        private void PositionSamples()
        {
            // Relies on AddSamples adding each bar directly followed by its label. Axis and grid
            // polylines are not Grids and are skipped. Z-index 1 puts bars above the grid lines
            // (0) and below the axes and zero line (2).
            IEnumerator children = _chartCanvas.Children.GetEnumerator();

            if (children == null)
                return;

            int i = 0;
            double barHeight = 0;
            i = 0;
            while (children.MoveNext())
            {
                Grid bar = children.Current as Grid;
                if (bar != null)
                { 
                    Canvas.SetTop(children.Current as UIElement, Bottom - bar.Height);
                    Canvas.SetLeft(children.Current as UIElement, Left + (ColumnMargin /2) +  i * ColumnWidth);
                    Panel.SetZIndex(children.Current as UIElement, 1);
                    barHeight = bar.Height;
                    // Steps onto the label so it is handled with the same column index i, which
                    // advances only after the label.
                    children.MoveNext();
                }
                Grid barValue = children.Current as Grid;
                if (barValue != null)
                {
                    Canvas.SetTop(barValue as UIElement, Bottom - barHeight - 20);
                    Canvas.SetLeft(barValue as UIElement, Left + (ColumnMargin / 2) + i * ColumnWidth);
                    Panel.SetZIndex(children.Current as UIElement, 1);
                    i++;
                }
                
            }
        }

        /// <summary>
        /// Draws the main axes and the breakpoint marks on the x axis.
        /// </summary>
        private void DrawAxes()
        {
            // Create main Axes
            Polyline axes = new Polyline();
            axes.Points.Add(new Point(Left, Top));
            axes.Points.Add(new Point(Left, Bottom));
            axes.Points.Add(new Point(Right, Bottom));
            axes.StrokeThickness = 2;
            axes.Stroke = Brushes.Black;
            Panel.SetZIndex(axes, 2);
            _chartCanvas.Children.Add(axes);

            // Create Axes breakpoints
            int i = 0;
            // One tick at the left edge of each column for every x label.
            foreach (string text in XAxisBreakpoints)
            {
                Polyline axis = new Polyline();
                axis.Points.Add(new Point(Left + i * ColumnWidth, Bottom + 5));
                axis.Points.Add(new Point(Left + i * ColumnWidth, Bottom - 5));
                axis.StrokeThickness = 0.5;
                axis.Stroke = Brushes.Black;
                _chartCanvas.Children.Add(axis);
                i++;
            }

            // Add last axisbreakpoint if axis is open.
            if (!AxisTypeClosed)
            {
                Polyline axis = new Polyline();
                axis.Points.Add(new Point(Right, Bottom + 5));
                axis.Points.Add(new Point(Right, Bottom - 5));
                axis.StrokeThickness = 0.5;
                axis.Stroke = Brushes.Black;
                _chartCanvas.Children.Add(axis);
            }

        }

        /// <summary>
        /// Draws lines for readability when comparing values.
        /// </summary>
        private void DrawChartLines()
        {
            // Draw chart lines.
            int i = 0;
            foreach (string text in YAxisBreakpoints)
            {
                Polyline axis = new Polyline();
                axis.Points.Add(new Point(Left - 5, Bottom - RowHeight * i));
                axis.Points.Add(new Point(Right, Bottom - RowHeight * i));
                axis.StrokeThickness = 0.5;
                Panel.SetZIndex(axis, 0);

                // When the axis spans negative values, the zero line is drawn thick and above the
                // bars. The label text is parsed back with the current culture, the same one
                // Convert.ToString used.
                if (MinValue < 0)
                {
                    double tmpDouble;
                    if (double.TryParse(text, out tmpDouble))
                    {
                        if (tmpDouble == 0)
                        {
                            axis.StrokeThickness = 2;
                            Panel.SetZIndex(axis, 2);
                        }
                    }
                }

                axis.Stroke = Brushes.Black;
                _chartCanvas.Children.Add(axis);
                i++;
            }

        }

        /// <summary>
        /// Clears the breakpoints and samples from there respective Canvases.
        /// </summary>
        private void ClearCanvases()
        {
            _chartCanvas.Children.Clear();
            _yAxisValues.Children.Clear();
            _xAxisValues.Children.Clear();
        }

        /// <summary>
        /// Calculates the width of one sample bar.
        /// </summary>
        private double ColumnWidth
        {
            get
            {
                // Divides the widened chart width evenly, e.g. 600 px over 12 samples gives 50 px
                // per column.
                if (this.Samples.Count > 0)
                    return ChartWidth / this.Samples.Count;
                else
                    return this.Width / (_preferedMaximumNumberOfAxisValues);
            }
        }

        /// <summary>
        /// Calculates the hight of one y axis value.
        /// </summary>
        private double RowHeight
        {
            get
            {
                // Never empty after GetYAxisBreakpoints, because MinValue never exceeds MaxValue.
                if (this.YAxisBreakpoints.Count > 0)
                    return ChartHeight / this.YAxisBreakpoints.Count;
                else
                    return this.Height / (_preferedMaximumNumberOfAxisValues);
            }
        }

        /// <summary>
        /// Calculates the space between to sample bars.
        /// </summary>
        private static double ColumnMargin
        {
            get
            {
                // Gap between bars. It is also added after each x label when the label widths are
                // summed.
                return 5;
            }
        }

        # region Axis Calculation Methods

        /// <summary>
        /// calculates the sum of all samples.
        /// </summary>
        private void CalculateSampleSum()
        {
            // Set default value
            SampleSum = 0;

            // Sum all values together.
            IEnumerator<double> sampleEnumerator = Samples.GetEnumerator();
            while (sampleEnumerator.MoveNext())
            {
                // Sums absolute values and skips NaN. For example, 30, -20 and NaN sum to 50, so
                // -20 shows as -40 percent.
                if (!Double.IsNaN(sampleEnumerator.Current))
                {
                    if (sampleEnumerator.Current < 0)
                        SampleSum += (sampleEnumerator.Current) * -1;
                    else
                        SampleSum += sampleEnumerator.Current;
                }
            }
        }

        /// <summary>
        /// This method calculates the upper breakpoint of the axis
        /// example
        ///     Value = 104.23   -> Max value = 200
        ///     Value = 56973.54 -> Max value = 60000
        ///     Value = 67       -> Max value = 70
        /// </summary>
        /// <param name="value">Max sample value</param>
        /// <returns>Axis Max value</returns>
        private static double RoundUp(double value)
        {
            int rounder = 1;
            // Grows rounder in powers of ten until the next step exceeds value. For example, 67
            // stops at 10 and gives 70, and 104.23 stops at 100 and gives 200. A value equal to
            // rounder * 10 (10, 100, 1000) is returned as is.
            while (value % (rounder * _preferedMinimumNumberOfAxisValues) < value && rounder * _preferedMinimumNumberOfAxisValues != value)
            {
                rounder = rounder * _preferedMinimumNumberOfAxisValues;
            }
            if (rounder * _preferedMinimumNumberOfAxisValues == value)
                return value;

            // Always goes one step above the value: 70 gives 80, 1 gives 2, and 0 or 0.5 give 1.
            return (((int)(value / rounder) + 1) * rounder);
        }

        /// <summary>
        /// This method calculates the lower breakpoint of the axis
        /// example
        /// value =     56,-127,34,-2,23.34 MinValue = -200
        /// value =     23.34,54,67         MinValue = 0
        /// value =     -45,-23,56,-2       MinValue = -50
        /// value =     0.54,0,13.53.64     MinValue = 0
        /// </summary>
        /// <param name="value">Min sample value</param>
        /// <returns>Axis Min value</returns>
        private static double RoundDown(double value)
        {
            if (value >= 0)
                return 0;
            value = RoundUp(value * -1);
            // Example: -127 gives RoundUp(127) = 200, so the result is -200.
            return ((int)value * -1);
        }

        /// <summary>
        /// Calculates a the resolution from an intervall so that the amount of values does not become to small or big.
        /// </summary>
        private double CalculateResolution()
        {
            // calculate min and max resolution.
            double axisInterval = Interval;
            double resolution = 0.001d;
            // Grows the step by tens until at most 25 values fit, then halves it until at least 10
            // do. For example, an interval of 80 goes to 10 and then 5, giving 16 steps.
            while (axisInterval / resolution > _preferedMaximumNumberOfAxisValues)
                resolution = resolution * 10;
            while (Interval / resolution < _preferedMinimumNumberOfAxisValues)
                resolution = resolution / 2;

            return resolution;

        }

        

        #endregion

        #endregion

        #region Properties

        private double Interval
        {
            get
            {
                return ((MinValue - MaxValue) * -1);
            }
        }

        private double ValueHeightFactor
        {
            get
            {
                // Pixels per unit. One row of height is kept free at the top.
                return ((ChartHeight - RowHeight) / Interval);
            }
        }

        private double Top
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Captured at draw time, unlike ChartHeight, which reads the live height.
        /// </summary>
        private double Bottom
        {
            get
            {
                return _bottom;
            }
        }

        private double Left
        {
            get
            {
                return 0;
            }
        }
        private double Right
        {
            get
            {
                return _right;
            }
        }

        private double ChartWidth
        {
            get
            {
                return _right;
            }
        }

        private double ChartHeight
        {
            get
            {
                return _chartCanvas.ActualHeight;
            }
        }

        # endregion

        #region Event handling

        /// <summary>
        /// This method is called when the form is resized and when this object is resized.
        /// </summary>
        private void OnResize(object sender, SizeChangedEventArgs e)
        {
            if (!_isInitialized)
                return;

            // DrawVector only appends, so the canvases are cleared before each redraw.
            ClearCanvases();
            this.DrawVector();
        }

        /// <summary>
        /// This method is called when ShowInPercentageRadioButton is selected. Changes the graph to show values in percentage.
        /// </summary>
        private void OnShowInPercentageChecked(object sender, RoutedEventArgs e)
        {
            // Set before the guard so that a choice made before initialization applies to the
            // first draw.
            ShowInPercentage = true;
            if (!_isInitialized)
                return;

            if (Double.IsNaN(SampleSum))
                CalculateSampleSum();

            ClearCanvases();
            this.DrawVector();
        }

        /// <summary>
        /// This method is called when ShowInUnitRadioButton is selected. Changes the graph to show values in unit.
        /// </summary>
        private void OnShowInUnitChecked(object sender, RoutedEventArgs e)
        {
            ShowInPercentage = false;
            if (!_isInitialized)
                return;

            ClearCanvases();
            this.DrawVector();
        }
        
        #endregion
    }
}
