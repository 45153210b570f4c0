/*
 * Holds one chart series as a collection of value lists and draws it on a WPF Canvas in one of
 * three forms: a polyline with a dot per value, a log line built from the newest value on each
 * draw, or one group of column rectangles. Setting Values subscribes _values_CollectionChanged,
 * which keeps only the newest entry for column types and passes every change on through the
 * CollectionChanged event that ChartData listens to. DrawSerie records the config it was given in
 * previousConfig, and ReSizeSerie uses that record to rescale the stored log-line points to a new
 * config. Set Type before any line styling, because its setter replaces the polyline. ReleaseSerie
 * unhooks and empties both the values and the line.
 */
namespace Ixrano.Sdp.UserFramework.UI
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Shapes;

    /// <summary>
    /// Represents the data list. Each element represents one column in the chart view. Each element in this list is a list with one or two items. 
    /// </summary>
    public class ChartSerie : INotifyCollectionChanged
    {
        #region public members

        /// <summary>
        /// Condition Checkbox for visibility of this serie.
        /// </summary>
        public CheckBox visibilityCondition = new CheckBox() { IsChecked = true };

        /// <summary>
        /// Raises the collection changed event with the given item.
        /// </summary>
        /// <param name="obj">The added item.</param>
        protected void OnCollectionChanged(Object obj)
        {
            // Exceptions thrown by any subscriber are caught here and shown in a message box, so
            // they do not propagate back into the code that changed Values.
            try
            {
                if (collectionChanged != null)
                {
                    // Each notification is reported as an Add whose single new item is either the
                    // string "Values" or the whole values collection. Listeners cannot tell which
                    // entry changed. ChartData responds by raising its own Add carrying this
                    // serie's SerieId.
                    collectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, obj));
                }
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show("Error : " + e.Message);
            }
        }

        /// <summary>
        /// A collection of list, each item in the list represent values for one data column.
        /// </summary>
        public ObservableCollection<List<Double>> Values
        {
            get
            {
                return _values;
            }

            set
            {
                if (_values != null)
                {
                    _values.CollectionChanged -= new NotifyCollectionChangedEventHandler(_values_CollectionChanged);
                }

                // A null value is not accepted: the subscription on the next line dereferences it.
                _values = value;
                // The handler is moved from the previous collection to the new one, so each
                // change is reported once.
                _values.CollectionChanged += new NotifyCollectionChangedEventHandler(_values_CollectionChanged);

                // An empty collection, or one whose first list is empty, is assigned without any
                // notification.
                if (_values.Count > 0 && _values[0].Count > 0)
                {
                    OnCollectionChanged("Values");
                }
            }
        }

        /// <summary>
        /// Runs on every change to the values collection (add, remove, replace, reset), including
        /// the removals this handler makes itself.
        /// </summary>
        private void _values_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (_values == null) 
                {
                    return;
                }

                // Column types keep only the newest entry. For example, after an add leaves
                // [a],[b],[c], index 0 is removed twice so that only [c] remains. Each RemoveAt
                // re-enters this handler, which then sees Count 1 and only notifies.
                if (Type == ChartViewer.ChartType.ClusteredColumns || Type == ChartViewer.ChartType.StackedColumns)
                {
                    while (_values.Count > 1)
                    {
                        _values.RemoveAt(0);
                    }
                }

                // The whole collection is passed on as the changed item. In the three-entry
                // example above, listeners receive three notifications: one per removal plus this
                // one.
                OnCollectionChanged(_values);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Values Error : " + ex.Message);
            }
        }

        /// <summary>
        /// Id of this serie. Should be change when serie is created.
        /// </summary>
        public string SerieId
        {
            // ChartData.GetChartSerie compares this value with an exact string match and returns
            // the first serie that matches, so duplicate ids hide the later series.
            get
            {
                return chartSerieId;
            }

            set
            {
                chartSerieId = value;
            }
        }

        /// <summary>
        /// Current type of serie.
        /// </summary>
        public ChartViewer.ChartType Type
        {
            get
            {
                return type;
            }

            set
            {
                // The condition is true for every value of Type. Each set therefore replaces
                // scaledLine with a new red, 2-pixel Polyline with no points, and any colour or
                // thickness given earlier through SerieFirstColor or LineThickness is lost.
                if (Type != ChartViewer.ChartType.ClusteredColumns || Type != ChartViewer.ChartType.StackedColumns)
                {
                    // Kör alltid detta annars spill i Column grafen
                    scaledLine = new Polyline();
                    scaledLine.StrokeThickness = 2;
                    scaledLine.Stroke = Brushes.Red;
                    scaledLine.Points = new PointCollection();
                }
                

                // The field is written after the line is rebuilt, so the check above reads the
                // previous type, which is the enum default on the first set.
                type = value;
            }
        }

        /// <summary>
        /// Sets the visual style of line value. When specifying the StrokeDashArray as a "1,0" you will acheive
        /// a solid line.
        /// </summary>
        public DoubleCollection SerieValueLineStyle
        {
            // Read only during DrawSerie, where it becomes the dash array of the polyline in the
            // Lines case and of every column rectangle.
            set { dc = value; }
        }

        /// <summary>
        /// Sets the Thickness of line value. Use with CastXml
        /// </summary>
        public double LineThickness
        {
            set
            {
                // Incase it gets called before Chart has created LineThickness
                if (scaledLine != null)
                {
                    scaledLine.StrokeThickness = value;
                }
            }
        }

        /// <summary>
        /// Changes the size of values of the line serie.
        /// </summary>
        public double ValueSize
        {
            // The dot diameter in Lines charts is the stroke thickness times this value: thickness
            // 2 and size 3 give 6-pixel dots.
            get { return valueSize; }
            set { valueSize = value; }
        }

        /// <summary>
        /// Gets or sets the text showed in lengend. If serie type is "Line" this is showed in Legend. If serie type is "Column" this text is showed on every column.
        /// </summary>
        public string SerieLegendText
        {
            get { return legendText; }
            set { legendText = value; }
        }

        /// <summary>
        /// Sets the x offset for the column graph.
        /// </summary>
        public double StapleXOffset
        {
            // The Canvas.Left of the column group. Clustered columns are placed to the right of it
            // in steps of ColumnWidth divided by the number of values.
            set { stapleXOffset = value; }
        }

        /// <summary>
        /// Get or sets the color of the serie. If this serie is a Column this is the color of the columns.
        /// </summary>
        public Brush SerieFirstColor
        {
            // If this getter runs before BrushList, it fixes the list at these two brushes and the
            // ten-brush default is never created. Columns and line dots then use these brushes
            // instead.
            get
            {
                if (brushList == null)
                {
                    brushList = new List<Brush>();
                    brushList.Add(Brushes.Red);
                    brushList.Add(Brushes.DarkRed);
                }

                if (scaledLine != null)
                {
                    return scaledLine.Stroke;
                }

                return brushList[0];
            }

            // After Type has been set and until ReleaseSerie runs, a line exists. During that time
            // this setter changes only the stroke and leaves BrushList, which fills the dots and
            // columns, as it is.
            set
            {
                if (scaledLine != null)
                { 
                    scaledLine.Stroke = value;
                }
                else
                {
                    if (brushList == null)
                    {
                        brushList = new List<Brush>();
                        brushList.Add(value);
                        return;
                    }

                    brushList[0] = value;
                }
            }
        }

        /// <summary>
        /// List of brushes. Applies to column chart, to support exceed value and withing range value.
        /// </summary>
        public List<Brush> BrushList
        {
            // Column i is filled with BrushList[i], so the list must hold at least as many brushes
            // as the largest column entry has values.
            get
            {
                if (brushList == null)
                {
                    brushList = new List<Brush>();
                    brushList.Add(Brushes.LightBlue);
                    brushList.Add(Brushes.Goldenrod);
                    brushList.Add(Brushes.DarkRed);
                    brushList.Add(Brushes.MidnightBlue);
                    brushList.Add(Brushes.ForestGreen);
                    brushList.Add(Brushes.DeepSkyBlue);
                    brushList.Add(Brushes.GreenYellow);
                    brushList.Add(Brushes.Firebrick);
                    brushList.Add(Brushes.Indigo);
                    brushList.Add(Brushes.Blue);
                }

                return brushList;
            }

            set
            {
                brushList = value;
            }
        }

        /// <summary>
        /// Draw the serie in the Canvas surface.
        /// </summary>
        public void DrawSerie(Canvas parent, ChartViewer.Config conf)
        {
            // Any exception raised while drawing is caught and shown in a message box.
            try
            {
                {
                    // The config is recorded before the empty-data return, so ReSizeSerie rescales
                    // from the config last seen by DrawSerie or ReSizeSerie.
                    previousConfig.ChartSize = conf.ChartSize;
                    previousConfig.PixelsInStepX = conf.PixelsInStepX;
                    previousConfig.PixelsInStepY = conf.PixelsInStepY;

                    // Nothing is drawn when there are no values or when the newest entry is empty.
                    if (Values == null || Values.Count == 0 || Values[Values.Count - 1].Count == 0)
                    {
                        return;
                    }

                    switch (Type)
                    {
                        case ChartViewer.ChartType.Lines:
                            {
                                // An unchecked or indeterminate checkbox skips drawing the Lines
                                // type entirely. The log types, by contrast, draw the line and
                                // then hide it.
                                if (visibilityCondition.IsChecked == false || visibilityCondition.IsChecked == null)
                                {
                                    return;
                                }
                                else 
                                {
                                    IEnumerator<List<Double>> e = Values.GetEnumerator();
                                    // Each draw starts a new point collection, so points from
                                    // earlier draws are not kept, and the polyline is added to
                                    // parent again.
                                    scaledLine.StrokeDashArray = dc;
                                    scaledLine.Points = new PointCollection();
                                    parent.Children.Add(scaledLine);
                                    double itemCount = 0;
                                    bool hasXvalues = false;
                                    while (e.MoveNext())
                                    {
                                        List<Double> curr = e.Current;
                                        // An entry with exactly two values is read as (x, y). An
                                        // entry of any other length supplies y in index 0, and x
                                        // advances by xResolution, or by 1 when xResolution is not
                                        // positive.
                                        hasXvalues = curr.Count == 2;
                                        // Decide the X- ordinate in chart.
                                        // Förskjuts pga av scale.
                                        if (hasXvalues)
                                        {
                                            // With xScaleMin 10, the entry [13, 5] gives an x of 3
                                            // steps.
                                            itemCount = curr[0] - conf.xScaleMin;
                                        }
                                        else
                                        {
                                            if (conf.xResolution > 0)
                                            {
                                                // The first entry without an x value lands at one
                                                // step, not at zero: with xResolution 0.5, three
                                                // entries fall at 0.5, 1.0 and 1.5.
                                                itemCount += conf.xResolution;
                                            }
                                            else
                                            {
                                                itemCount++;
                                            }
                                        }

                                        Point scaledPoint;
                                        if (hasXvalues)
                                        {
                                            scaledPoint = new Point(itemCount, curr[1]);
                                        }
                                        else
                                        {
                                            scaledPoint = new Point(itemCount, curr[0]);
                                        }

                                        // Chart units become pixels, and Y is flipped because
                                        // canvas Y grows downward. With yScaleMin 0, PixelsInStepY
                                        // 10, ActualHeight 200 and y 5, Y is 150; x 3 at
                                        // PixelsInStepX 20 gives X 60.
                                        scaledPoint.X = scaledPoint.X * conf.PixelsInStepX;
                                        scaledPoint.Y = scaledPoint.Y - conf.yScaleMin;
                                        scaledPoint.Y = scaledPoint.Y * conf.PixelsInStepY;
                                        scaledPoint.Y = parent.ActualHeight - scaledPoint.Y;

                                        // Add to list of points.
                                        scaledLine.Points.Add(scaledPoint);

                                        // Switch to draw value array.
                                        Ellipse el = new Ellipse();
                                        el.Width = scaledLine.StrokeThickness * valueSize;
                                        el.Height = el.Width;
                                        // Reads through BrushList, which creates the default list
                                        // when none exists yet.
                                        el.Fill = BrushList[0];
                                        // For an (x, y) entry, curr[0] is the x value, so the
                                        // tooltip shows x.
                                        el.ToolTip = curr[0].ToString();
                                        parent.Children.Add(el);
                                        // Shifting the dot by half its width centres it on the
                                        // line point.
                                        Canvas.SetLeft(el, scaledPoint.X - (el.Width / 2.0));
                                        Canvas.SetTop(el, scaledPoint.Y - (el.Width / 2.0));
                                    }
                                }

                                break;
                            }
                        // Keeps a fixed-width window. Existing points move one step left whenever
                        // Values has grown since the last draw, and the newest value is placed at
                        // the right edge.
                        case ChartViewer.ChartType.FixedSizeLog:
                            {
                                PointCollection pCol = new PointCollection();

                                foreach (Point pp in scaledLine.Points)
                                {
                                    Point p = pp;
                                    // Only the counts are compared, so a draw with no new entries
                                    // leaves the points in place, and growth by several entries
                                    // still shifts them by just one step.
                                    if (previousNumberOfValues < Values.Count)
                                    {
                                        p.X -= conf.xResolution * conf.PixelsInStepX;
                                    }

                                    // Whenever a shifted point is at X of 0 or less and the line
                                    // has more than two points, everything collected so far is
                                    // dropped. Shifted Xs of -40, -20, 0, 20 leave [0, 20].
                                    if (scaledLine.Points.Count > 2 && p.X <= 0)
                                    {
                                        pCol.Clear();
                                    }

                                    pCol.Add(p);
                                }

                                previousNumberOfValues = Values.Count;
                                // fix so it is not outside graph
                                if (pCol.Count > 0 && pCol[0].X < -conf.PixelsInStepX)
                                {
                                    // Point is a struct read by value from the collection, so the
                                    // first point is replaced rather than edited in place.
                                    Point p = pCol[0];
                                    p.X = -conf.PixelsInStepX;
                                    pCol.RemoveAt(0);
                                    pCol.Insert(0, p);
                                }

                                scaledLine.Points = pCol;

                                // yvalue is the newest entry's first value. xvalue holds newest
                                // minus previous, and prevxvalue holds previous minus the one
                                // before.
                                double yvalue = Values[Values.Count - 1][0];
                                double prevxvalue = 0;
                                if (Values.Count > 2)
                                {
                                    prevxvalue = Values[Values.Count - 2][0] - Values[Values.Count - 3][0];
                                }

                                double xvalue = Values.Count > 1 ? yvalue - Values[Values.Count - 2][0] : 0;

                                // A point is appended when the value changed at either of the last
                                // two steps, or when there is only one value or one point.
                                // Otherwise the last point is stretched to the chart width. For
                                // the values 4, 4, 4, both differences are 0, so the segment is
                                // extended and no point is added.
                                if (xvalue != 0 || prevxvalue != 0 || Values.Count == 1 || scaledLine.Points.Count == 1)
                                {
                                    // For an x range of 0 to 10 at 20 pixels per step, this gives
                                    // 180, or 200 when the newest value changed.
                                    double xPoint = (conf.xScaleMax - conf.xScaleMin) * conf.PixelsInStepX - conf.PixelsInStepX;
                                    if (xvalue != 0)
                                    {
                                        xPoint += conf.PixelsInStepX;
                                    }

                                    Point sp = new Point(xPoint, yvalue);
                                    sp.Y -= conf.yScaleMin;
                                    sp.Y *= conf.PixelsInStepY;
                                    sp.Y = parent.ActualHeight - sp.Y;
                                    scaledLine.Points.Add(sp);
                                }
                                else
                                {
                                    // Point is a struct, so the last point is copied, moved to
                                    // ChartSize.Width, and put back in place of the old one.
                                    Point p = scaledLine.Points[scaledLine.Points.Count - 1];
                                    p.X = conf.ChartSize.Width;
                                    scaledLine.Points.RemoveAt(scaledLine.Points.Count - 1);
                                    scaledLine.Points.Add(p);
                                }

                                parent.Children.Add(scaledLine);

                                // Check 
                                if (visibilityCondition.IsChecked == true)
                                {
                                    scaledLine.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    scaledLine.Visibility = Visibility.Hidden;
                                }

                                break;
                            }

                        // The line grows to the right instead of shifting, moving one step further
                        // per entry in Values. It is added to parent only once, when it gets its
                        // first point, so the canvas must keep it between draws.
                        case ChartViewer.ChartType.ScrollableLog:
                            {
                                double yvalue = Values[Values.Count - 1][0];
                                double prevxvalue = 0;
                                if (Values.Count > 2)
                                {
                                    prevxvalue = Values[Values.Count - 2][0] - Values[Values.Count - 3][0];
                                }

                                double xvalue = Values.Count > 1 ? yvalue - Values[Values.Count - 2][0] : 0;

                                if (xvalue != 0 || prevxvalue != 0 || Values.Count == 1 || scaledLine.Points.Count == 1)
                                {
                                    // XAxis
                                    double xPoint = (conf.xScaleMax - conf.xScaleMin) * conf.PixelsInStepX + (Values.Count - 1) * conf.PixelsInStepX;
                                    // For an x range of 10, 20 pixels per step and 5 values: 200 +
                                    // 80 = 280, and 300 if the newest value changed.
                                    if (xvalue != 0)
                                    {
                                        xPoint += conf.PixelsInStepX;
                                    }

                                    Point sp = new Point(xPoint, yvalue);
                                    sp.Y -= conf.yScaleMin;
                                    sp.Y *= conf.PixelsInStepY;
                                    sp.Y = parent.ActualHeight - sp.Y;

                                    scaledLine.Points.Add(sp);
                                }
                                else
                                {
                                    Point p = scaledLine.Points[scaledLine.Points.Count - 1];
                                    p.X = conf.ChartSize.Width;
                                    scaledLine.Points.RemoveAt(scaledLine.Points.Count - 1);
                                    scaledLine.Points.Add(p);
                                }

                                if (scaledLine.Points.Count == 1)
                                {
                                    parent.Children.Add(scaledLine);
                                }

                                // Check 
                                if (visibilityCondition.IsChecked == true)
                                {
                                    scaledLine.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    scaledLine.Visibility = Visibility.Hidden;
                                }

                                break;
                            }

                        // Only the first entry of Values is drawn, which the values handler keeps
                        // as the only entry for these types. Each value in it becomes one
                        // rectangle.
                        case ChartViewer.ChartType.ClusteredColumns:
                        case ChartViewer.ChartType.StackedColumns:
                            {
                                IEnumerator<List<Double>> e = Values.GetEnumerator();
                                if (e.MoveNext())
                                {
                                    double positiveLength = 0;
                                    double negativeLength = 0;
                                    List<Double> curr = e.Current;

                                    for (int i = 0; i < curr.Count; i++)
                                    {
                                        Double d = curr[i];
                                        Rectangle r = new Rectangle();
                                        r.StrokeDashArray = dc;
                                        double scaledHeight = 0;
                                        double scaledStart = 0;
                                        double top = 0;
                                        double pixelHeight = 0;

                                        // Taking yScaleMin 0, PixelsInStepY 10, chart height 200
                                        // and d 5 gives top 150 and height 50.
                                        if (d > 0)
                                        {
                                            // Positive
                                            scaledHeight = d - conf.yScaleMin;
                                            top = conf.ChartSize.Height - (scaledHeight * conf.PixelsInStepY);

                                            pixelHeight = (scaledHeight + conf.yScaleMin) * conf.PixelsInStepY;
                                        }
                                        else
                                        {
                                            // Negative
                                            scaledStart -= d;
                                            // A negative value hangs |d| steps below the level of
                                            // yScaleMin. With yScaleMin -10, d -3 and the same
                                            // scale, top is 100 and height is 30. A value of 0
                                            // takes this branch and gets height 0.
                                            scaledHeight -= conf.yScaleMin;
                                            top = conf.ChartSize.Height - (scaledHeight * conf.PixelsInStepY);

                                            pixelHeight = scaledStart * conf.PixelsInStepY;
                                        }

                                        // Positive
                                        if (i > 0 && (type == ChartViewer.ChartType.StackedColumns))
                                        {
                                            if (d >= 0)
                                            {
                                                top += positiveLength;
                                            }
                                            else
                                            {
                                                top += negativeLength;
                                            }
                                        }

                                        // A zero-height rectangle is made 1 pixel high, so a zero
                                        // value still shows as a line.
                                        if (pixelHeight == 0)
                                        {
                                            pixelHeight = 1;
                                        }

                                        r.Height = pixelHeight;

                                        r.Fill = BrushList[i];
                                        r.ToolTip = d;
                                        // Create multiple column in one stapel...
                                        if (Type == ChartViewer.ChartType.ClusteredColumns && curr.Count > 1)
                                        {
                                            // With ColumnWidth 60 and three values, each rectangle
                                            // is 20 wide, at offsets 0, 20 and 40 from
                                            // stapleXOffset.
                                            r.Width = conf.ColumnWidth / curr.Count;
                                            Canvas.SetLeft(r, stapleXOffset + (i * conf.ColumnWidth / curr.Count));
                                        }
                                        else
                                        {
                                            r.Width = conf.ColumnWidth;
                                            Canvas.SetLeft(r, stapleXOffset);
                                        }

                                        Canvas.SetTop(r, top);
                                        parent.Children.Add(r);

                                        // A value of 0 falls into the negative running length but
                                        // does not change it.
                                        if (d > 0)
                                        {
                                            positiveLength -= d * conf.PixelsInStepY;
                                        }
                                        else
                                        {
                                            negativeLength -= d * conf.PixelsInStepY;
                                        }
                                    }
                                }

                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show("DrawSerie Error : " + e.Message);
            }
        }

        /// <summary>
        /// Resize the serie so it fits the new size og the canvas surface.
        /// </summary>
        //Update Serie with new settings
        public void ReSizeSerie(Canvas parent, ChartViewer.Config conf)
        {
            // Only the log types are rescaled here. Lines and column draws rebuild their shapes
            // from Values on every DrawSerie call.
            if (Type == ChartViewer.ChartType.ScrollableLog || Type == ChartViewer.ChartType.FixedSizeLog)
            {
                if (scaledLine != null && scaledLine.Points.Count > 0)
                {
                    PointCollection pCol = new PointCollection();
                    foreach (Point pp in scaledLine.Points)
                    {
                        Point p = pp;
                        // Each point is taken back to chart units with the previous config and
                        // then into pixels with the new one. With a previous height of 200 and
                        // PixelsInStepY of 10, Y 150 is 5 units, which becomes 300 at
                        // PixelsInStepY 20 on a 400-high parent.
                        p.Y = previousConfig.ChartSize.Height - p.Y;
                        p.Y /= previousConfig.PixelsInStepY;
                        p.X /= previousConfig.PixelsInStepX;

                        p.Y *= conf.PixelsInStepY;
                        p.Y = parent.ActualHeight - p.Y;

                        p.X *= conf.PixelsInStepX;

                        pCol.Add(p);
                    }

                    scaledLine.Points.Clear();
                    scaledLine.Points = pCol;

                    // Recorded so that the next resize starts from this config.
                    previousConfig.ChartSize = conf.ChartSize;
                    previousConfig.PixelsInStepX = conf.PixelsInStepX;
                    previousConfig.PixelsInStepY = conf.PixelsInStepY;

                    // IsVisible is also false while the line is hidden by the checkbox or the
                    // parent is not shown, so the line is added only when parent lacks it.
                    var isVisible = scaledLine.IsVisible;
                    // Re-adds the line only when the canvas does not already contain it.
                    if (!isVisible && !parent.Children.Contains(scaledLine))
                    {
                        parent.Children.Add(scaledLine);
                    }
                }
            }
        }

        /// <summary>
        /// Get the number of values in one line.
        /// </summary>
        public int NumberOfLineValues
        {
            get
            {
                if (scaledLine != null)
                {
                    // Counts polyline points. For log series, runs of equal values are merged into
                    // one point, so this can be smaller than Values.Count.
                    return scaledLine.Points.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// The number of columns this serie is divided into.
        /// </summary>
        public int NumberOfColumns
        {
            get
            {
                // Requires Values to be set and non-empty; otherwise this getter throws.
                return Values[0].Count;
            }
        }

        /// <summary>
        /// This is a workaround to decouple the serie from the owner. Match the the owners release method.
        /// </summary>
        public void ReleaseSerie()
        {
            if (_values != null)
            {
                // The handler is removed before Clear so that the Reset raised by clearing is not
                // passed on to listeners. Subscribers to CollectionChanged stay attached, and
                // ChartData removes its own handler before calling here.
                _values.CollectionChanged -= new NotifyCollectionChangedEventHandler(_values_CollectionChanged);
                _values.Clear();
                _values = null;
            }

            if (scaledLine != null)
            {
                scaledLine.Points.Clear();
                // Afterwards DrawSerie returns early because Values is null, and
                // NumberOfLineValues reports 0 until Type is set again, which creates a new line.
                scaledLine = null;
            }
        }
        #endregion

        #region private members

        /// <summary>
        /// Holds the data values for this serie.
        /// </summary>
        private ObservableCollection<List<Double>> _values;

        /// <summary>
        /// On collection changed
        /// </summary>
        private event NotifyCollectionChangedEventHandler collectionChanged;

        /// <summary>
        /// previous number of values in a log serie.
        /// </summary>
        private int previousNumberOfValues;

        /// <summary>
        /// scaled line to be painted.
        /// </summary>
        private Polyline scaledLine;

        private Brush secondaryBrush = Brushes.DarkRed;

        private List<Brush> brushList;

        /// <summary>
        /// Read by DrawSerie and ReSizeSerie to choose how the serie is drawn and rescaled.
        /// </summary>
        private ChartViewer.ChartType type;

        private double stapleXOffset;

        /// <summary>
        /// Shared by DrawSerie and ReSizeSerie: it holds the scale that the current polyline points
        /// were computed with.
        /// </summary>
        private ChartViewer.Config previousConfig = new ChartViewer.Config();

        /// <summary>
        /// Starts as an empty collection, which WPF draws as a solid stroke.
        /// </summary>
        private DoubleCollection dc = new DoubleCollection();

        /// <summary>
        /// The default of 1 makes each dot as wide as the line stroke.
        /// </summary>
        private double valueSize = 1;

        private string legendText = string.Empty;

        private string chartSerieId;
    #endregion

        #region INotifyCollectionChanged Members

        /// <summary>
        /// Data event monitor.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            // Synchronized add and remove lock on this instance, so concurrent subscription
            // changes do not race. Raising the event takes no lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                collectionChanged += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                collectionChanged -= value;
            }
        }

        #endregion
    }
}
