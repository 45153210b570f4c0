/*
 * Draws data series as a WPF chart onto a canvas inside a scroll viewer, in one of five modes
 * chosen by Type: lines, clustered or stacked columns, a fixed-size log and a scrollable log. Axis
 * ranges and pixels-per-unit scales live in a nested Config object that is recomputed from the
 * canvas size on each size change and handed to every ChartSerie when it draws or resizes itself.
 * Redraws come from control size changes, from change notifications of the assigned ChartData,
 * from scroll changes (which rebuild the axis value labels) and from the series filter check
 * boxes. Each full redraw clears the canvas, lays a background rectangle at z-index -1, optionally
 * draws grid lines, then asks each series to draw itself, while legends go into a separate
 * right-hand canvas. The rendered chart can also be written to a PNG, JPEG or GIF file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using Ixrano.Sdp.LogHandler;


namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Interaction logic for ChartViewer.xaml
    /// </summary>
    public partial class ChartViewer : UserControl
    {
        Brush XaxisColor = Brushes.Black;
        Brush YaxisColor = Brushes.Black;
        /// <summary>
        /// Brush written into the first colour of every series when UniqueDataColorForSeries is
        /// switched off.
        /// </summary>
        Brush defaultDataSerieBrush = Brushes.Red;
        Brush gridColor = Brushes.LightGray;
        Brush backGroundColor = Brushes.White;
        /// <summary>
        /// Stroke for the horizontal grid line at value zero and for the two recommended-range
        /// lines drawn by drawGrid.
        /// </summary>
        Brush yAxisZeroLineColor = Brushes.Blue;
        /// <summary>
        /// Stroke for the vertical grid line whose x value is exactly zero; that line is drawn even
        /// when xAxisVisible is false.
        /// </summary>
        Brush xAxisZeroLineColor = Brushes.Blue;
        /// <summary>
        /// Gates only the non-zero vertical grid lines in drawGrid; the zero line ignores it.
        /// </summary>
        bool xAxisVisible = true;
        /// <summary>
        /// Gates only the non-zero horizontal grid lines in drawGrid; the zero line ignores it.
        /// </summary>
        bool yAxisVisible = true;
        double gridThickness = 0.5;
        /// <summary>
        /// Data source for all drawing; assigning it through ChartData subscribes to its change
        /// event, and ReleaseChartData unsubscribes and clears it.
        /// </summary>
        ChartData _chartData;
        /// <summary>
        /// Shared drawing state: chart size, axis ranges and pixels per unit, passed by reference
        /// to every series in DrawSeries and ReSizeSeries, so a change here changes how each series
        /// lays itself out.
        /// </summary>
        ChartViewer.Config config = null;
        double xAxisGridSize = 1;
        double yAxisGridSize = 1;
        /// <summary>
        /// Zoom factors applied as the canvas LayoutTransform by ZoomFactor; a size change
        /// overwrites them with the ratio of new to previous size, and in FixedSizeLog any value
        /// other than 1 makes drawGrid discard its cached horizontal lines.
        /// </summary>
        double xScale = 1, yScale = 1;
        ChartType chartType;
        TextBlock legendTitle;
        /// <summary>
        /// Background rectangle covering ChartSize at z-index -1; the log-mode paths create it once
        /// and then only update its size and fill, whereas UpdateChart builds a fresh one on every
        /// call.
        /// </summary>
        Rectangle backGround;
        /// <summary>
        /// Horizontal grid lines and recommended-range lines from the last full grid pass;
        /// FixedSizeLog re-adds these cached lines instead of rebuilding them, and ScrollableLog
        /// only stretches their right end when the canvas grows.
        /// </summary>
        List<Line> yGridLines = new List<Line>();
        DoubleCollection gridLineStyle;
        /// <summary>
        /// Bound to _legendItemsControl as its ItemsSource in the constructor, so adding to this
        /// collection shows up in that items control without further calls.
        /// </summary>
        ObservableCollection<LegendData> legendDataList = new ObservableCollection<LegendData>();
        public ObservableCollection<LegendData> LegendDataList
        {
            get
            {
                return this.legendDataList;
            }
        }

        /// <summary>
        /// Its Height is the top coordinate for x-axis value labels; its Width is the combined
        /// width of the vertical title and vertical value canvas, as set on each size change.
        /// </summary>
        Size horzontalAxisLabelOffset;
        /// <summary>
        /// Its Width bounds where x-axis labels may be placed (labels up to 20 px past it are still
        /// drawn); it follows the chart column width in the log and line paths.
        /// </summary>
        Size horisontalAxisLabelExtent;
        Size verticalAxisLabelOffset;
        /// <summary>
        /// Its Height (the chart height) bounds which y-axis labels are placed in the scroll
        /// handler.
        /// </summary>
        Size verticalAxisLabelExtent;
        /// <summary>
        /// When true in the two log modes, DrawLegends puts each series' visibility check box next
        /// to its legend text.
        /// </summary>
        bool showSeriesFilter = false;
        bool showGridEnabled = false;
        bool useUniqueDataSeriesColor = false;

        /// <summary>
        /// True while the scroll viewer holds mouse capture with the left button down; while set,
        /// new data in ScrollableLog does not auto-scroll to the right end, so a user dragging the
        /// scroll bar is not pulled away.
        /// </summary>
        bool isScrollMouseCaptured = false;

        /// <summary>
        /// Scroll offsets from the last ScrollChanged event, in canvas pixels; used to map grid
        /// positions to visible label positions.
        /// </summary>
        double vScrollOffset = 0;
        double hScrollOffset = 0;
        /// <summary>
        /// Pixel position and x value of the last vertical grid line handled by drawGrid;
        /// UpdateScrollableLog continues the grid one step to the right of this position instead of
        /// redrawing it from the start.
        /// </summary>
        double rightMostGridXPos = 0;
        double rightMostGridValue = 0;

        /// <summary>
        /// Counts ChartData change notifications; the log modes redraw only when this count is a
        /// multiple of the series count. Reset to zero by ReleaseChartData.
        /// </summary>
        long totalNumberOfNotifications = 0;

        public ChartViewer()
        {
            this.InitializeComponent();

            // Every size change recomputes the chart size and scales in config and redraws in the
            // current mode; see ChartViewer_SizeChanged.
            SizeChanged += new SizeChangedEventHandler(ChartViewer_SizeChanged);

            config = new ChartViewer.Config();

            // Starts the canvas background equal to backGroundColor so the ChartBackgroundColor
            // getter and the visible canvas agree before the setter is ever used.
            chartCanvas.Background = backGroundColor;
            _legendItemsControl.ItemsSource = legendDataList;
        }

        #region CommandButton
        /// <summary>
        /// When invoking  RegisterClickHandler(). the ClickEventHandler will be called after the click is done, after both rendering 
        /// and after and internal click logic of the button is done. A caller can decide to cancel this event.
        /// </summary>
        /// <param name="handler"></param>
        public void RegisterSaveButtonClickedEventHandler(RoutedEventHandler handler)
        {
            // Handlers are added to the button's Click event with normal event semantics: the same
            // handler added twice runs twice and must be removed twice through
            // UnRegisterSaveButtonClickedEventHandler.
            Log.WriteInfoLogEvent("Registered ClickEventHandler for ChartView SaveButton");
            this._saveChartButton.Click += handler;
        }

        public void UnRegisterSaveButtonClickedEventHandler(RoutedEventHandler handler)
        {
            _saveChartButton.Click -= handler;
        }

        /// <summary>
        /// Write-only; sets whatever content the save button displays.
        /// </summary>
        public string SaveButtonContent
        {
            set
            {
                this._saveChartButton.Content = value;
            }
        }

        public Visibility SaveButtonVisibility
        {
            get
            {
                return this._saveChartButton.Visibility;
            }
            set
            {
                this._saveChartButton.Visibility = value;
            }
        }

        #endregion

        /// <summary>
        /// Setting the type only changes which scroll bars the scroll viewer shows; it draws
        /// nothing, so the new mode appears at the next size change or data notification. Lines
        /// uses automatic bars, FixedSizeLog and both column types hide them, and ScrollableLog
        /// always shows the horizontal bar.
        /// </summary>
        public ChartType Type
        {
            get
            {
                return this.chartType;
            }
            set
            {
                this.chartType = value;
                switch (this.chartType)
                {
                    case ChartType.Lines:
                        this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                        this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                        break;
                    case ChartType.FixedSizeLog:
                        this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                        this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                        break;
                    case ChartType.ScrollableLog:
                        this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                        this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                        break;
                    case ChartType.ClusteredColumns:
                    case ChartType.StackedColumns:
                        this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                        this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                        break;
                }
            }
        }
        /// <summary>
        /// Dispose the ChartData.
        /// </summary>
        public void ReleaseChartData()
        {
            // Runs only when data is assigned and holds at least one series; an empty ChartData
            // stays subscribed and the canvases keep their content.
            if (this._chartData != null && this._chartData.Count > 0)
            {
                this._chartData.ReleaseChartData();
                // Unsubscribing before dropping the reference stops late notifications from the
                // released data from redrawing this control.
                this._chartData.ChartViewCollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_chartData_ChartViewCollectionChanged);
                this._chartData = null;

                // Restarting the counter keeps the modulo test in the notification handler aligned
                // with the series count of the next data set.
                totalNumberOfNotifications = 0;
                //clear chart data
                chartCanvas.Children.Clear();
                // Axis labels, vertical values and legends are cleared along with the plot so no
                // trace of the released data remains visible.
                horizontalAxisValues.Children.Clear();
                verticalAxisCanvas.Children.Clear();
                rightCanvas.Children.Clear();

                //invoke the GC, to force collection of disposed chartdata object
                GC.Collect();
            }
        }

        /// <summary>
        /// Save is trigged from the Save button on the ChartViewer User Control.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public bool Save(string filePath, ImageFormat format)
        {
            // Returns false for a null or empty path or an unrecognised format, and true after the
            // file is written; file errors from SaveBitmap are not caught here and reach the
            // caller.
            Log.WriteInfoLogEvent("Save() FilePath: " + filePath);
            Log.WriteInfoLogEvent("Save() Format: " + format);
            if (String.IsNullOrEmpty(filePath))
            {
                return false;
            }
            // encoder type depends on the file extension.
            RenderTargetBitmap renderTargetBitmap = null;

            // In ScrollableLog the canvas can be far wider than the visible viewport, so the
            // canvas children are rendered at the canvas's full width instead of rendering the
            // on-screen control; the extra 15 px of height leaves room for the x labels drawGrid
            // places at top = ChartSize.Height.
            if (ChartType.ScrollableLog == Type)
            {
                renderTargetBitmap = new RenderTargetBitmap((int)chartCanvas.ActualWidth, (int)chartCanvas.ActualHeight+15, 96, 96, PixelFormats.Pbgra32);
                Render(renderTargetBitmap);
            }
            else
            {
                // Other modes render the whole chart view, so the save button is hidden for the
                // capture and its previous visibility restored afterwards, keeping it out of the
                // image.
                Visibility bakVisibility = _saveChartButton.Visibility;
                _saveChartButton.Visibility = Visibility.Hidden;
                renderTargetBitmap = new RenderTargetBitmap((int)chartView.ActualWidth, (int)chartView.ActualHeight, 96, 96, PixelFormats.Pbgra32);
                renderTargetBitmap.Render(this.chartView);
                _saveChartButton.Visibility = bakVisibility;
            }
            // To free up resource, since buffer size is large
            if (renderTargetBitmap.CanFreeze == true)
            {
                renderTargetBitmap.Freeze();
            }
            BitmapFrame frame = BitmapFrame.Create(renderTargetBitmap);

            // The encoder is chosen only from the format argument; the extension of filePath is
            // not consulted, so a PNG can be written to a file named .jpg.
            if (ImageFormat.Png == format)
            {
                PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
                return this.SaveBitmap(filePath, frame, pngEncoder);
            }
            else if (ImageFormat.Jpg == format)
            {
                JpegBitmapEncoder jpgEncoder = new JpegBitmapEncoder();
                return this.SaveBitmap(filePath, frame, jpgEncoder);
            }
            else if (ImageFormat.Gif == format)
            {
                GifBitmapEncoder gifEncoder = new GifBitmapEncoder();
                return this.SaveBitmap(filePath, frame, gifEncoder);
            }

            return false;
        }

        /// <summary>
        /// Check that scrollable can trigger the saving of boundaries.
        /// this.chartView is inheriting from the UserControl, which in this case is not showing all the content.
        /// </summary>
        /// <param name="bmp"></param>
        private void Render(RenderTargetBitmap bmp)
        {
            //Render colorbar except the Daytime 
            foreach (Visual child in chartCanvas.Children)
            {
                // Renders chart canvas children one at a time, raising text labels to z-index 100
                // first; ellipses are always left out, and in the column modes text blocks are
                // too. The legend canvas and vertical axis values are rendered after the plot, and
                // finally every canvas text block is put back to z-index -10, the value drawGrid
                // gives its x labels.
                TextBlock dateText = child as TextBlock;
                if (dateText != null)
                {
                    if (chartType == ChartType.ClusteredColumns || chartType == ChartType.StackedColumns)
                    {
                        continue;
                    }
                    Panel.SetZIndex(dateText, 100);
                }
                else if (child is Ellipse)
                {
                    continue;
                }
                bmp.Render(child);
            }

            //Rendering legend shows that checkboxed selected by user
            foreach (Visual rightCanvasChild in rightCanvas.Children)
            {
                bmp.Render(rightCanvasChild);
            }

            //Rendering vertival axis values
            foreach (Visual verticalAxisCanvasChild in verticalAxisCanvas.Children)
            {
                bmp.Render(verticalAxisCanvasChild);
            }
            //Setting the z index value of Daytime to -10.
            foreach (Visual child in chartCanvas.Children)
            {
                TextBlock dateText = child as TextBlock;
                if (dateText != null)
                {
                    Panel.SetZIndex(dateText, -10);
                }
            }
        }

        /// <summary>
        /// Private method for saving the chart
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="frame"></param>
        /// <param name="encoder"></param>
        /// <returns></returns>
        private bool SaveBitmap(string filePath, BitmapFrame frame, BitmapEncoder encoder)
        {

            // Each call uses a new encoder with exactly one frame; FileMode.Create overwrites an
            // existing file, and an I/O error propagates out of this method since nothing here
            // catches it.
            encoder.Frames.Add(frame);
            using (FileStream stream = new FileStream(filePath, FileMode.Create))
            {
                encoder.Save(stream);
                stream.Flush();
                stream.Close();
            }
            return true;
        }
        /// <summary>
        /// Zoom the chart. 
        /// </summary>
        public double ZoomFactor
        {
            // Multiplies the current scales by the value. If either product would drop below 1,
            // both reset to 1, so the chart cannot be shrunk below its layout size: scales 2 with
            // value 0.4 give 0.8 and reset to 1, while scales 1 with value 1.5 give 1.5. The
            // ScaleTransform is a LayoutTransform, so a larger zoom enlarges the scrollable
            // extent.
            set
            {
                if ((this.xScale * value < 1) || (this.yScale * value < 1))
                {
                    this.xScale = 1;
                    this.yScale = 1;
                }
                else
                {
                    this.xScale = this.xScale*value;
                    this.yScale = this.yScale*value;
                }
                chartCanvas.LayoutTransform = new ScaleTransform(this.xScale, this.yScale);
            }
        }

        private void ReSizeFixedSizeLog()
        {
            // Size-change path for FixedSizeLog: recolours series if needed, clears the canvas,
            // sizes it, refreshes the background, draws the grid and x labels, then lets each
            // series resize itself.
            if (this.ChartData == null) return;
            //setup one color for the data series if unique is true
            if (this.useUniqueDataSeriesColor)
            {
                this.setUniqueDataColorForSeries();
            }
            // The recolouring above runs before this check, so it still happens if the type is no
            // longer FixedSizeLog.
            if (this.Type != ChartType.FixedSizeLog)
            {
                return;
            }
            chartCanvas.Children.Clear();

            // With xResolution 1 and ChartSize just taken from the canvas, the product equals the
            // canvas width and the else branch runs; only a resolution above 1 makes the canvas
            // keep the stored ChartSize width.
            if ((config.ChartSize.Width * config.xResolution) > chartCanvas.ActualWidth)
            {
                chartCanvas.Width = config.ChartSize.Width;
            }
            else
            {
                config.ChartSize.Width = chartColumn.ActualWidth;
                horisontalAxisLabelExtent.Width = chartColumn.ActualWidth;

                // Pixels per x unit over the column width; for example a 400 px column over
                // -10..10 gives 20 px per unit.
                double width = chartColumn.ActualWidth / (config.xScaleMax - config.xScaleMin);
                config.PixelsInStepX = width;
            }

            //trying to allocate some memory
            if (this.backGround == null)
            {
                this.backGround = new Rectangle();
                chartCanvas.Children.Add(this.backGround);
                Canvas.SetLeft(this.backGround, 0);
                Canvas.SetTop(this.backGround, 0);
                Canvas.SetZIndex(this.backGround, -1);
            }

            this.backGround.Height = config.ChartSize.Height;
            this.backGround.Width = config.ChartSize.Width;
            this.backGround.Fill = this.ChartBackgroundColor;
            if (showGridEnabled)
            {
                // The grid is shifted left by the sample count modulo one grid step so lines
                // appear to move as samples arrive. Example: 7 samples, 20 px per unit and grid
                // size 5 give a start of -(140 % 100) = -40 px, with start value xScaleMin + 7.
                double drawGridStartValue = this.GetSeriesNumberOfSamples();
                double drawGridCompensationValue = config.xScaleMin + drawGridStartValue;
                double drawGridStartPos = -((drawGridStartValue * config.PixelsInStepX) % (this.XGridSize * config.PixelsInStepX));
                drawGrid(drawGridStartPos, drawGridCompensationValue);
                //for redrawing the horizontal scroll values.
                drawHorizontalScrollValues(drawGridStartPos, drawGridCompensationValue);
            }

            // Uses each series' ReSizeSerie rather than DrawSerie, which the update paths call.
            this.ReSizeSeries();
        }

        /// <summary>
        /// Size-change path for ScrollableLog; unlike the fixed-size path the canvas grows with the
        /// sample count and the grid starts at pixel 0 with xScaleMin.
        /// </summary>
        private void ReSizeScrollableLog()
        {
            if (this.ChartData == null) return;
            //setup one color for the data series if unique is true
            if (this.useUniqueDataSeriesColor)
            {
                this.setUniqueDataColorForSeries();
            }
            if (this.Type != ChartType.ScrollableLog)
            {
                return;
            }

            //prepares the chart viewer to render a new series, clear the view.

            this.chartCanvas.Children.Clear();

            if ((config.ChartSize.Width * config.xResolution) > chartCanvas.ActualWidth)
            {
                chartCanvas.Width = config.ChartSize.Width;
            }
            else
            {
                int maxNumOfSamples = this.GetSeriesNumberOfSamples();

                config.ChartSize.Width = chartColumn.ActualWidth;


                horisontalAxisLabelExtent.Width = chartColumn.ActualWidth;

                // The canvas width is the column width plus one column-scale step per sample.
                // Example: a 400 px column over -10..10 gives 20 px per unit, and 50 samples at
                // resolution 1 add 1000 px, making the canvas 1400 px wide.
                double widthPixelsInStepPixels = chartColumn.ActualWidth / (config.xScaleMax - config.xScaleMin);
                double widthSamples = maxNumOfSamples * widthPixelsInStepPixels * config.xResolution;
                // With no samples the width stays at the column width.
                if (widthSamples > 0)
                {
                    config.ChartSize.Width = chartColumn.ActualWidth + widthSamples;
                    chartCanvas.Width = config.ChartSize.Width;
                }
                config.PixelsInStepX = widthPixelsInStepPixels;
            }

            //trying to allocate some memory
            if (this.backGround == null)
            {
                this.backGround = new Rectangle();
                chartCanvas.Children.Add(this.backGround);
                Canvas.SetLeft(this.backGround, 0);
                Canvas.SetTop(this.backGround, 0);
                Canvas.SetZIndex(this.backGround, -1);
            }

            this.backGround.Height = config.ChartSize.Height;
            this.backGround.Width = config.ChartSize.Width;
            this.backGround.Fill = this.ChartBackgroundColor;
            if (showGridEnabled)
            {
                // The grid is drawn from the left edge every time here, which also resets
                // rightMostGridXPos for later incremental updates.
                drawGrid(0, config.xScaleMin);
            }

            this.ReSizeSeries();
        }

        private void UpdateFixedSizeLog()
        {
            // Data-notification path for FixedSizeLog; it matches ReSizeFixedSizeLog except that
            // it skips recolouring and redraws series with DrawSerie instead of resizing them.
            // Series check box clicks also come through here.
            if (this.ChartData == null || this.Type != ChartType.FixedSizeLog) return;

            //prepares the chart viewer to render a new series, clear the view.
            chartCanvas.Children.Clear();

            if ((config.ChartSize.Width * config.xResolution) > chartCanvas.ActualWidth)
            {
                chartCanvas.Width = config.ChartSize.Width;
            }
            else
            {
                config.ChartSize.Width = chartColumn.ActualWidth;
                horisontalAxisLabelExtent.Width = chartColumn.ActualWidth;

                double width = chartColumn.ActualWidth / (config.xScaleMax - config.xScaleMin);
                config.PixelsInStepX = width;
            }

            //trying to allocate some memory
            if (this.backGround == null)
            {
                this.backGround = new Rectangle();
                chartCanvas.Children.Add(this.backGround);
                Canvas.SetLeft(this.backGround, 0);
                Canvas.SetTop(this.backGround, 0);
                Canvas.SetZIndex(this.backGround, -1);
            }
            this.backGround.Height = config.ChartSize.Height;
            this.backGround.Width = config.ChartSize.Width;
            this.backGround.Fill = this.ChartBackgroundColor;
            if (showGridEnabled)
            {
                double drawGridStartValue = this.GetSeriesNumberOfSamples();
                double drawGridCompensationValue = config.xScaleMin + drawGridStartValue;
                double drawGridStartPos = -((drawGridStartValue * config.PixelsInStepX) % (this.XGridSize * config.PixelsInStepX));
                drawGrid(drawGridStartPos, drawGridCompensationValue);
                //for redrawing the horizontal scroll values.
                drawHorizontalScrollValues(drawGridStartPos, drawGridCompensationValue);
            }
            this.DrawSeries();
        }

        /// <summary>
        /// Data-notification path for ScrollableLog. It does not clear the canvas: earlier grid
        /// lines and series shapes stay, and only grid lines to the right of the last drawn one are
        /// added before the series draw again. Any exception is shown in a message box.
        /// </summary>
        private void UpdateScrollableLog()
        {
            try
            {
                if (this.ChartData == null || this.Type != ChartType.ScrollableLog) return;

                if ((config.ChartSize.Width * config.xResolution) > chartCanvas.ActualWidth)
                {
                    chartCanvas.Width = config.ChartSize.Width;
                }
                else
                {
                    int maxNumOfSamples = this.GetSeriesNumberOfSamples();

                    config.ChartSize.Width = chartColumn.ActualWidth;

                    horisontalAxisLabelExtent.Width = chartColumn.ActualWidth;

                    double widthPixelsInStepPixels = chartColumn.ActualWidth / (config.xScaleMax - config.xScaleMin);
                    double widthSamples = maxNumOfSamples * widthPixelsInStepPixels * config.xResolution;

                    if (widthSamples > 0)
                    {
                        config.ChartSize.Width = chartColumn.ActualWidth + widthSamples;
                        chartCanvas.Width = config.ChartSize.Width;
                    }
                    config.PixelsInStepX = widthPixelsInStepPixels;
                }

                //trying to allocate some memory
                if (this.backGround == null)
                {
                    this.backGround = new Rectangle();
                    chartCanvas.Children.Add(this.backGround);
                    Canvas.SetLeft(this.backGround, 0);
                    Canvas.SetTop(this.backGround, 0);
                    Canvas.SetZIndex(this.backGround, -1);
                }
                this.backGround.Height = config.ChartSize.Height;
                this.backGround.Width = config.ChartSize.Width;
                this.backGround.Fill = this.ChartBackgroundColor;
                if (showGridEnabled)
                {
                    // Continues from the last grid line drawGrid recorded. Example: last line at
                    // 300 px with 20 px per unit and grid size 1 gives a start of 320 px at
                    // rightMostGridValue, the value already advanced past that line; with no
                    // previous line it starts at 0 with xScaleMin.
                    double drawGridStartValue = rightMostGridXPos > 0 ? rightMostGridValue : config.xScaleMin;
                    double drawGridStartPos = rightMostGridXPos > 0 ? rightMostGridXPos + (xAxisGridSize * config.PixelsInStepX) : 0;

                    drawGrid(drawGridStartPos, drawGridStartValue);
                }
                this.DrawSeries();
            }
            catch (Exception ex)
            {
                MessageBox.Show("UpdateScrollableLog Error : " + ex.Message);
            }
        }

        /// <summary>
        /// Full redraw used by the Lines and column modes: clears the canvas, sizes it or lays out
        /// columns, then draws background, grid, series and legends in that order so the background
        /// sits beneath everything.
        /// </summary>
        private void UpdateChart()
        {
            if (this.ChartData == null) return;

            this.chartCanvas.Children.Clear();

            //setup one color for the data series if unique is true
            if (this.useUniqueDataSeriesColor)
            {
                this.setUniqueDataColorForSeries();
            }
            // The line and log modes size the canvas from sample count; the column modes instead
            // divide the fixed chart width among series.
            if ((this.Type != ChartType.ClusteredColumns) && (this.Type != ChartType.StackedColumns))
            {
                if ((config.ChartSize.Width * config.xResolution) > chartCanvas.ActualWidth)
                {
                    chartCanvas.Width = config.ChartSize.Width;
                }
                else
                {
                    int maxNumOfSamples = this.GetSeriesNumberOfSamples();

                    config.ChartSize.Width = chartColumn.ActualWidth;

                    horisontalAxisLabelExtent.Width = chartColumn.ActualWidth;
                    double widthPixelsInStepPixels = chartColumn.ActualWidth / (config.xScaleMax - config.xScaleMin);
                    double widthSamples = maxNumOfSamples * widthPixelsInStepPixels * config.xResolution;

                    // For Lines the canvas is widened to the full sample width when that exceeds
                    // the canvas or column width. Example: 400 px column, 20 px per unit and 30
                    // samples at resolution 1 give 600 px, so the canvas becomes 600 px wide.
                    if ((this.chartType == ChartType.Lines))
                    {
                        if ((chartCanvas.ActualWidth < widthSamples) || (chartColumn.ActualWidth < widthSamples))
                        {
                            chartCanvas.Width = widthSamples;
                            config.ChartSize.Width = widthSamples;
                        }
                    }
                    if (this.Type == ChartType.ScrollableLog)
                    {

                        if (widthSamples > 0)
                        {

                            config.ChartSize.Width = chartColumn.ActualWidth + widthSamples;
                            chartCanvas.Width = config.ChartSize.Width;
                        }
                    }
                    config.PixelsInStepX = widthPixelsInStepPixels;
                }
            }
            else
            {
                if (this.ChartData.Count > 0)
                {
                    // Columns take 80% of the width split evenly, and the remaining 20% is split
                    // into count + 1 gaps. Example: 500 px and 4 series give 100 px columns and 20
                    // px gaps, placing columns at 20, 140, 260 and 380 px, ending at 480 with a
                    // final 20 px gap.
                    config.ColumnWidth = (config.ChartSize.Width * 0.8) / this.ChartData.Count;
                    config.ColumnSpaceWidth = (config.ChartSize.Width - (config.ChartSize.Width * 0.8)) / (this.ChartData.Count + 1);
                }

                // Column mode uses the horizontal axis area for series names instead of numeric
                // values, so earlier labels are removed first.
                horizontalAxisValues.Children.Clear();

                // If any series name is longer than 10 characters, every name label is rotated a
                // further -20 degrees from XAxisValueRotation.
                bool isLargeText = false;
                IEnumerator<ChartSerie> verticalAxisEnumerator = this.ChartData.GetEnumerator();
                while (verticalAxisEnumerator.MoveNext())
                {
                    if (verticalAxisEnumerator.Current.SerieLegendText.Length > 10)
                        isLargeText = true;
                }

                double i = 0;
                double xOffset = config.ColumnSpaceWidth;
                verticalAxisEnumerator = this.ChartData.GetEnumerator();

                while (verticalAxisEnumerator.MoveNext())
                {
                    xOffset = config.ColumnSpaceWidth + i * (config.ColumnWidth + config.ColumnSpaceWidth);
                    ChartSerie aSerie = verticalAxisEnumerator.Current;
                    // Each series' left offset is stored on the series before DrawSeries runs.
                    aSerie.StapleXOffset = xOffset;
                    TextBlock validationText = new TextBlock();
                    validationText.TextAlignment = TextAlignment.Center;
                    validationText.TextWrapping = TextWrapping.Wrap;
                    // Each name label spans a column plus one gap and is shifted half a gap left,
                    // so it is centred under its column.
                    validationText.Width = config.ColumnWidth + config.ColumnSpaceWidth;
                    validationText.Text = aSerie.SerieLegendText;


                    horizontalAxisValues.Children.Add(validationText);
                    Canvas.SetLeft(validationText, xOffset - config.ColumnSpaceWidth / 2);
                    if (isLargeText)
                    {
                        validationText.LayoutTransform = new RotateTransform(this.XAxisValueRotation - 20);
                    }
                    else
                    {
                        validationText.LayoutTransform = new RotateTransform(this.XAxisValueRotation);
                    }
                    Canvas.SetTop(validationText, 10);
                    i++;
                }

            }
            //drawing BackGround
            this.backGround = new Rectangle();
            this.chartCanvas.Children.Add(this.backGround);
            Canvas.SetLeft(this.backGround, 0);
            Canvas.SetTop(this.backGround, 0);
            Canvas.SetZIndex(this.backGround, -1);
            this.backGround.Height = config.ChartSize.Height;
            this.backGround.Width = config.ChartSize.Width;
            this.backGround.Fill = this.ChartBackgroundColor;

            //drawing Grid
            if (showGridEnabled)
            {
                // Grid always starts at pixel 0 with xScaleMin here.
                drawGrid(0, config.xScaleMin);
            }
            //Drawing Sereis !atn for clusteredColumns and stackedColumns
            this.DrawSeries();

            //Drawing Legends for all series datas. !atn for clusteredColumns and stackedColumns
            this.DrawLegends();

        }

        #region Margins
        public GridLength LeftMargin
        {
            set
            {
                // The four margin properties read and write the widths and heights of the layout
                // grid's outer columns and rows.
                this.leftColumn.Width = value;
            }
            get
            {
                return this.leftColumn.Width;
            }
        }

        public GridLength RightMargin
        {
            set
            {
                this.rightColumn.Width = value;
            }
            get
            {
                return this.rightColumn.Width;
            }
        }

        public GridLength TopMargin
        {
            set
            {
                this.headerRow.Height = value;
            }
            get
            {
                return this.headerRow.Height;
            }
        }

        public GridLength BottomMargin
        {
            set
            {
                this.bottomRow.Height = value;
            }
            get
            {
                return this.bottomRow.Height;
            }
        }
        #endregion

        #region Data
        public ChartData ChartData
        {
            get
            {
                return this._chartData;
            }
            set
            {
                // Assigning subscribes to the data's change event; the subscription is removed
                // only by ReleaseChartData.
                this._chartData = value;
                this._chartData.ChartViewCollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_chartData_ChartViewCollectionChanged);
            }
        }
        #endregion

        #region Legend
        public TextBlock LegendTitle
        {
            get
            {
                return legendTitle;
            }
            set
            {
                legendTitle = value;
            }
        }
        /// <summary>
        /// Adding a serie to the chart view.
        /// </summary>
        /// <param name="legendData"></param>
        public void AddLegend(LegendData legendData)
        {
            // Switches the legend area from the right canvas to the scroll panel, then adds the
            // entry unless the collection already contains it, so duplicates are ignored.
            showCanvas(false);
            if (!legendDataList.Contains(legendData))
            {
                legendDataList.Add(legendData);
            }
        }

        /// <summary>
        /// true shows the right canvas and hides the scroll panel; false does the reverse.
        /// </summary>
        private void showCanvas(bool show)
        {
            if (show)
            {
                rightCanvas.Visibility = Visibility.Visible;
                rightScrollPanel.Visibility = Visibility.Hidden;
            }
            else
            {
                rightCanvas.Visibility = Visibility.Hidden;
                rightScrollPanel.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #region HeaderTitle
        public double HeaderTitleFontSize
        {
            get
            {
                return this.headerCanvas.FontSize;
            }
            set
            {
                this.headerCanvas.FontSize = value;
            }
        }

        public string HeaderTitleText
        {
            set
            {
                this.headerCanvas.Text = value;
            }
        }

        #endregion

        #region Grid
        /// <summary>
        /// Get or set the maximum number of sampling points that is rendered.
        /// This number is used to calculate the width of the sampling points and the size of the column separators and sampling points.
        /// If the value is <= 0 then the number of sampling points is calculated based on the number sampling points in each serie.
        /// Default value = -1.
        /// Be aware that if this is set to 1 and there area multiple series and multiple points in each series the this will hide points.
        /// </summary>
        public int MaximumNumberOfSamplingPoints
        {
            get
            {
                // Stored in config, where the series can read it; no method shown here reads it.
                return this.config.maximumNumberOfSamplingPoints;
            }
            set
            {
                this.config.maximumNumberOfSamplingPoints = value;
            }
        }


        public double XGridSize
        {
            set
            {
                // Non-positive values are ignored and the previous size is kept; the grid and
                // label loops step by this size, so zero would never advance them.
                if (value > 0)
                {
                    this.xAxisGridSize = value;
                }
            }
            get
            {
                return this.xAxisGridSize;
            }
        }

        public double YGridSize
        {
            set
            {
                // Non-positive values are ignored, as for XGridSize; the horizontal grid and y
                // label loops step by this value.
                if (value > 0)
                {
                    this.yAxisGridSize = value;
                }
            }
            get
            {
                return this.yAxisGridSize;
            }
        }

        public Brush GridColor
        {
            get
            {
                return this.gridColor;
            }
            set
            {
                this.gridColor = value;
            }
        }

        /// <summary>
        /// Dash pattern applied to non-zero grid lines in both directions; the zero and
        /// recommended-range lines stay solid.
        /// </summary>
        public DoubleCollection GridLineStyle
        {
            get
            {
                return this.gridLineStyle;
            }
            set
            {
                this.gridLineStyle = value;
            }
        }

        public bool XAxisLinesVisible
        {
            set
            {
                this.xAxisVisible = value;
            }
        }

        public bool YAxisLinesVisible
        {
            set
            {
                this.yAxisVisible = value;
            }
        }

        public Brush XAxisZeroLineColor
        {
            get
            {
                return this.xAxisZeroLineColor;
            }
            set
            {
                this.xAxisZeroLineColor = value;
            }
        }

        public Brush YAxisZeroLineColor
        {
            get
            {
                return this.yAxisZeroLineColor;
            }
            set
            {
                this.yAxisZeroLineColor = value;
            }
        }
        #endregion

        #region Axis
        public Visibility YAxisLabelVisible
        {
            get
            {
                return this.verticalAxisValues.Visibility;
            }
            set
            {
                this.verticalAxisValues.Visibility = value;
            }
        }

        public double XMinValue
        {
            get
            {
                return this.config.xScaleMin;
            }
            set
            {
                // Turning off the default axis stops setAxisValues from resetting the range to
                // -10..10, and the call recomputes pixels per unit at once. If the other bound has
                // not been set, a range of zero or less falls back to the width divided by 20.
                this.config.xScaleMin = value;
                this.config.useDefaultXaxis = false;
                this.config.setAxisValues();
            }
        }

        public double XMaxValue
        {
            get
            {
                return this.config.xScaleMax;
            }
            set
            {
                this.config.xScaleMax = value;
                this.config.useDefaultXaxis = false;
                this.config.setAxisValues();
            }
        }

        public double XResolution
        {
            get
            {
                return this.config.xResolution;
            }
            set
            {
                // Does not recompute pixels per unit; the resolution multiplies sample widths in
                // the sizing code and sets the number of decimals shown on x labels.
                this.config.xResolution = value;
                this.config.useDefaultXaxis = false;
            }
        }

        public double XAxisTitleRotation
        {
            set
            {
                this.bottomCanvas.LayoutTransform = new RotateTransform(value);
            }
        }

        public double XAxisValueRotation { get; set; }

        public double XAxisTitleFontSize
        {
            set
            {
                this.bottomCanvas.FontSize = value;
            }
        }

        public string XAxisTitleText
        {
            set
            {

                // An empty or null title hides the bottom title area instead of leaving a blank
                // space.
                if (!String.IsNullOrEmpty(value))
                {
                    bottomCanvas.Visibility = Visibility.Visible;
                }
                else
                {
                    bottomCanvas.Visibility = Visibility.Hidden;
                }
                this.bottomCanvas.Text = value;
            }
        }

        public double YMinValue
        {
            get
            {
                return this.config.yScaleMin;
            }
            set
            {
                // Same as XMinValue but for the y range and PixelsInStepY.
                this.config.yScaleMin = value;
                this.config.useDefaultYaxis = false;
                this.config.setAxisValues();
            }
        }

        public double YMaxValue
        {
            get
            {
                return this.config.yScaleMax;
            }
            set
            {
                this.config.yScaleMax = value;
                this.config.useDefaultYaxis = false;
                this.config.setAxisValues();
            }
        }

        public double YRecommendedMin
        {
            get
            {
                return this.config.yRecommendedMin;
            }
            set
            {
                // The recommended minimum and maximum are drawn by drawGrid as two thick lines
                // whenever they differ; equal values draw neither.
                this.config.yRecommendedMin = value;
            }
        }
        public double YRecommendedMax
        {
            get
            {
                return this.config.yRecommendedMax;
            }
            set
            {
                this.config.yRecommendedMax = value;
            }
        }

        public double YResolution
        {
            get
            {
                return this.config.yResolution;
            }
            set
            {
                // Does not recompute pixels per unit; it only sets how many decimals the y labels
                // are rounded to in the scroll handler.
                this.config.yResolution = value;
                this.config.useDefaultYaxis = false;
            }
        }

        public double YAxisTitleRotation
        {
            set
            {
                this.verticalAxisValues.LayoutTransform = new RotateTransform(value);
            }
        }

        public double YAxisTitleFontSize
        {
            set
            {
                this.verticalAxisValues.FontSize = value;
            }
        }

        public string YAxisTitleText
        {
            set
            {
                this.verticalAxisValues.Text = value;
            }
            get
            {
                return this.verticalAxisValues.Text;
            }
        }

        #endregion

        #region Misc
        public bool UniqueDataColorForSeries
        {
            set
            {
                // Takes effect immediately: true gives each series a colour derived from the
                // background and redraws legends, false sets every series back to
                // defaultDataSerieBrush.
                this.useUniqueDataSeriesColor = value;
                if (value)
                {
                    this.setUniqueDataColorForSeries();
                }
                else
                {
                    this.resetDefaultDataColorForSeries();
                }
            }
            get
            {
                return this.useUniqueDataSeriesColor;
            }
        }

        public bool ShowGrid
        {
            set
            {
                // Read at the next redraw; nothing is redrawn when it is set.
                this.showGridEnabled = value;
            }
            get
            {
                return this.showGridEnabled;
            }
        }

        public bool ShowSeriesFilter
        {

            get
            {
                return showSeriesFilter;
            }
            set
            {
                // Ignored while Type is a column mode, so Type must be set before this property
                // for it to take effect.
                if (this.Type != ChartType.ClusteredColumns && this.Type != ChartType.StackedColumns)
                {
                    showSeriesFilter = value;
                }
            }
        }

        public Brush ChartBackgroundColor
        {
            get
            {
                return this.backGroundColor;
            }
            set
            {
                // Also becomes the fill of the background rectangle at the next redraw.
                this.backGroundColor = value;
                this.chartCanvas.Background = value;
            }
        }

        public double GridThickness
        {
            get
            {
                return this.gridThickness;
            }
            set
            {
                this.gridThickness = value;
            }
        }

        public Canvas RightCanvas
        {
            get
            {
                return this.rightCanvas;
            }
        }
        #endregion

        #region Handlers
        void ChartViewer_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // A zero size (for example a collapsed control) is ignored, so config keeps the last
            // usable size.
            if (e.NewSize.Height == 0 && e.NewSize.Width == 0)
            {
                return;
            }
            // The chart size is taken from the canvas, then setAxisValues recomputes pixels per
            // unit from it. Example: a 400 x 300 canvas with default ranges gives 20 px per x unit
            // and 15 px per y unit.
            config.ChartSize.Height = chartCanvas.ActualHeight;
            config.ChartSize.Width = chartCanvas.ActualWidth;
            config.setAxisValues();

            // X labels are offset past the vertical title and value canvases; the label extent is
            // the chart width and 50 px high.
            horzontalAxisLabelOffset = new Size(verticalAxisValues.ActualWidth + verticalAxisCanvas.ActualWidth, 0);
            horisontalAxisLabelExtent = new Size(config.ChartSize.Width, 50);

            verticalAxisLabelOffset = new Size(verticalAxisValues.ActualWidth, 0);
            verticalAxisLabelExtent = new Size(0, config.ChartSize.Height);

            // The scales become the resize ratio: growing from 400 to 600 px wide gives xScale
            // 1.5. On the first layout the previous size is zero, so the new size is used and the
            // scale is 1. This overwrites any zoom set through ZoomFactor.
            double prevWidth = e.PreviousSize.Width > 0 ? e.PreviousSize.Width : e.NewSize.Width;
            double prevHeight = e.PreviousSize.Height > 0 ? e.PreviousSize.Height : e.NewSize.Height;
            this.xScale = e.NewSize.Width / prevWidth;
            this.yScale = e.NewSize.Height / prevHeight;

            // Each mode has its own resize path; Lines and the column modes take the full
            // UpdateChart redraw.
            if (this.Type == ChartType.ScrollableLog)
            {
                this.ReSizeScrollableLog();
            }
            else if (this.Type == ChartType.FixedSizeLog)
            {
                this.ReSizeFixedSizeLog();
            }
            else
            {
                UpdateChart();
            }
        }

        /// <summary>
        /// Rebuilds the visible axis value labels from the scroll offsets. X labels are rebuilt
        /// only for Lines and ScrollableLog, because FixedSizeLog draws its own in
        /// drawHorizontalScrollValues and the column modes show series names; y labels are rebuilt
        /// in every mode.
        /// </summary>
        void chartCanvas_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            if (this.Type != ChartType.FixedSizeLog && this.Type != ChartType.ClusteredColumns && this.Type != ChartType.StackedColumns)
            {
                this.horizontalAxisValues.Children.Clear();
            }
            this.verticalAxisCanvas.Children.Clear();

            //update scrollOffsets
            vScrollOffset = e.VerticalOffset;
            hScrollOffset = e.HorizontalOffset;

            // The first label value is the scrolled distance in units, snapped down to a grid
            // multiple. Example: offset 430 px at 20 px per unit is 21.5, and grid size 5 snaps it
            // to 20, so the first value is xScaleMin + 20 = 10 for the default range.
            double drawGridStartValue = hScrollOffset / config.PixelsInStepX;
            drawGridStartValue = drawGridStartValue - (drawGridStartValue % this.XGridSize);
            double drawGridCompensationValue = config.xScaleMin + drawGridStartValue;

            if ((this.Type != ChartType.ClusteredColumns && this.Type != ChartType.StackedColumns && this.Type != ChartType.FixedSizeLog))
            {
                for (double i = drawGridStartValue; i <= config.ChartSize.Width / config.PixelsInStepX; i += xAxisGridSize)
                {

                    //first get horizontal pixel from scrollpanel
                    double hValuePixel = ((i * config.PixelsInStepX) - hScrollOffset);

                    // Only labels whose pixel lies in the visible extent are created. Continuing
                    // the example, value 10 sits at 400 - 430 = -30 px and is skipped, while the
                    // next one, 15, lands at 70 px.
                    if (hValuePixel >= 0 && hValuePixel <= this.horisontalAxisLabelExtent.Width + 20)
                    {
                        // Decimal places follow the x resolution: 0.05 becomes 0.5 and then 5, two
                        // steps, so values are rounded to 2 decimals.
                        int decimalCount = 0;
                        double drawGridRoundedCompensationValue = drawGridCompensationValue;
                        if (config.xResolution != 0)
                        {
                            double lvResolution = config.xResolution;
                            while (lvResolution < 1)
                            {
                                lvResolution *= 10;
                                decimalCount++;
                            }
                            drawGridRoundedCompensationValue = Math.Round(drawGridCompensationValue, decimalCount);
                        }
                        string xString = drawGridRoundedCompensationValue.ToString();
                        TextBlock xValue = new TextBlock(new Run(xString));
                        this.horizontalAxisValues.Children.Add(xValue);
                        Canvas.SetLeft(xValue, hValuePixel);
                        Canvas.SetTop(xValue, this.horzontalAxisLabelOffset.Height);
                        if (XAxisValueRotation != 0)
                        {
                            xValue.LayoutTransform = new RotateTransform(XAxisValueRotation);
                        }
                    }

                    // The value advances on every step, drawn or not, so it stays matched to the
                    // grid position.
                    drawGridCompensationValue = drawGridCompensationValue + xAxisGridSize;
                }
            }

            //drawing vertical axis values

            int roundCount = 0;
            // Same decimal rule for y: a resolution of 0.1 gives one decimal place.
            if ((config.yResolution < 1) && (config.yResolution != 0))
            {
                for (double val = config.yResolution; val < 1; val = val * 10)
                {
                    roundCount++;
                }
            }

            // Y labels run from the top down: k starts at yScaleMax and drops one grid size per
            // row. Example: range -10..10, grid 2 and 15 px per unit put 10 at 0 px, 8 at 30 px
            // and 6 at 60 px, minus the vertical scroll offset.
            double k = config.yScaleMax;
            double i2 = 0;
            while (i2 <= (config.yScaleMax - config.yScaleMin))
            {
                double val = ((i2 * config.PixelsInStepY) - vScrollOffset);
                if (val >= 0 && (val <= (this.verticalAxisLabelExtent.Height + 0)))
                {
                    string yString = k.ToString();
                    // Cuts the text two digits after a point or comma (either decimal separator a
                    // culture may produce) without rounding, so 3.14159 shows as 3.14.
                    if (yString.IndexOf(".") != -1 && yString.IndexOf(".") < (yString.Length - 3))
                    {
                        yString = yString.Substring(0, (yString.IndexOf(".") + 3));
                    }

                    if (yString.IndexOf(",") != -1 && yString.IndexOf(",") < (yString.Length - 3))
                    {
                        yString = yString.Substring(0, (yString.IndexOf(",") + 3));
                    }
                    TextBlock yValue = new TextBlock(new Run(yString));
                    this.verticalAxisCanvas.Children.Add(yValue);
                    Canvas.SetLeft(yValue, 0);
                    // Moved up 8 px so the text is roughly centred on its grid line.
                    Canvas.SetTop(yValue, val - 8);
                }
                k = k - yAxisGridSize;
                // Rounding through decimal to the resolution's decimal count keeps repeated
                // subtraction of a fractional grid size from building up binary floating-point
                // error in the labels.
                decimal rounded = (decimal)k;
                rounded = decimal.Round(rounded, roundCount);
                k = (double)rounded;
                i2 += yAxisGridSize;
            }

            // For Lines, scrolling back to the top-left corner triggers a full redraw.
            if (this.Type == ChartType.Lines && vScrollOffset == 0 && hScrollOffset == 0)
            {
                UpdateChart();
            }
        }


        void _chartData_ChartViewCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // A notification whose first new item renders as the text Data redraws the legends
                // before the chart itself is handled.
                if (e.NewItems != null && e.NewItems[0] != null && e.NewItems[0].ToString().Equals("Data"))
                {
                    DrawLegends();
                }

                totalNumberOfNotifications++;
                ChartData d = sender as ChartData;

                if (this.Type == ChartType.FixedSizeLog && d != null)
                {
                    // With several series, each change raises one notification per series, so the
                    // log modes redraw only on every Nth notification: with 3 series, on the 3rd,
                    // 6th and so on. With no series the modulo by zero throws, and the catch below
                    // shows the message.
                    int numberCharts = d.Count;
                    //wait for all charts to be notified that data changed.
                    if (totalNumberOfNotifications % numberCharts == 0)
                    {
                        UpdateFixedSizeLog();
                    }
                }
                else if (this.Type == ChartType.ScrollableLog && d != null)
                {
                    int numberCharts = d.Count;
                    //wait for all charts to be notified that data changed.
                    if (totalNumberOfNotifications % numberCharts == 0)
                    {
                        UpdateScrollableLog();
                    }
                }
                else
                {
                    // Lines and the column modes redraw on every notification.
                    UpdateChart();
                }

                // Keeps the newest samples in view unless the user is dragging the scroll bar.
                if (this.Type == ChartType.ScrollableLog && !this.isScrollMouseCaptured)
                {
                    this.scrollViewer.ScrollToRightEnd();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : " + ex.Message);
            }
        }

        void setUniqueDataColorForSeries()
        {
            if (this.ChartData == null) return;

            Brush backGround = ChartBackgroundColor;
            IEnumerator<ChartSerie> series = this.ChartData.GetEnumerator();

            // The background colour is read back through the brush's string form, which a
            // SolidColorBrush gives as a colour string such as #FFFFFFFF.
            Color bgColor = (Color)ColorConverter.ConvertFromString(backGround.ToString());
            byte r = bgColor.R;
            byte g = bgColor.G;
            byte b = bgColor.B;
            int numOfSeries = this.ChartData.Count;
            int count = 0;
            //we have one first color with the serie but we want a new color instead. 
            while (count < numOfSeries && series.MoveNext())
            {
                ChartSerie current = series.Current;
                // Each series steps its channels from the previous colour, computed in int and
                // reduced modulo 255 before the cast. Starting from white: the first series gets
                // 110, 170, 20 and the second gets 220, 85, 40.
                r = (byte)((r + 110) % 255);
                g = (byte)((g + 170) % 255);
                b = (byte)((b + 20) % 255);
                SolidColorBrush newColorBrush = new SolidColorBrush(Color.FromRgb(r, g, b));
                current.SerieFirstColor = newColorBrush;

                count++;
            }
            // Legends are redrawn so their colour squares match the new series colours.
            this.DrawLegends();
        }

        void resetDefaultDataColorForSeries()
        {
            // Every series gets the same default brush instance.
            if (this.ChartData != null && this.ChartData.GetEnumerator() != null)
            {
                IEnumerator<ChartSerie> series = this.ChartData.GetEnumerator();

                int numOfSeries = this.ChartData.Count;
                int count = 0;
                while (count < numOfSeries && series.MoveNext())
                {
                    ChartSerie current = series.Current;
                    current.SerieFirstColor = this.defaultDataSerieBrush;
                    count++;
                }
            }
        }

        void ReSizeSeries()
        {
            // Skipped until the control has a laid-out size.
            if (this.config.ChartSize.Width == 0 && this.config.ChartSize.Height == 0) return;

            IEnumerator<ChartSerie> serieData = this.ChartData.GetEnumerator();
            while (serieData.MoveNext())
            {
                ChartSerie serie = serieData.Current;
                serie.ReSizeSerie(this.chartCanvas, this.config);
            }
        }

        /// <summary>
        /// Asks each series to draw itself onto the canvas with the shared config; any exception is
        /// shown in a message box instead of propagating.
        /// </summary>
        void DrawSeries()
        {
            try
            {
                if (this.config.ChartSize.Width == 0 && this.config.ChartSize.Height == 0) return;

                IEnumerator<ChartSerie> serieData = this.ChartData.GetEnumerator();
                while (serieData.MoveNext())
                {
                    ChartSerie serie = serieData.Current;
                    serie.DrawSerie(this.chartCanvas, this.config);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("DrawSeries Error : " + ex.Message);
            }
        }

        void DrawLegends()
        {
            // Legends are cleared first; the column modes show no legend here because UpdateChart
            // writes series names under the columns instead.
            this.rightCanvas.Children.Clear();
            if (this.Type == ChartType.ClusteredColumns || this.Type == ChartType.StackedColumns)
            {
                return;
            }
            // In this method width is the running top coordinate and height the fixed 20 px step
            // and left inset: the title goes at (20, 20) and each series 20 px lower than the one
            // before, the first at top 40.
            double height = 20,
            width = 20;
            if (LegendTitle != null)
            {
                rightCanvas.Children.Add(LegendTitle);
                Canvas.SetTop(LegendTitle, height);
                Canvas.SetLeft(LegendTitle, width);
            }
            IEnumerator<ChartSerie> verticalAxisEnumerator = this.ChartData.GetEnumerator();
            while (verticalAxisEnumerator.MoveNext())
            {
                ChartSerie aSerie = verticalAxisEnumerator.Current;

                string legendText = aSerie.SerieLegendText;
                if (String.IsNullOrEmpty(aSerie.SerieLegendText))
                {
                    aSerie.SerieLegendText = string.Empty;
                }
                TextBlock legend = new TextBlock(new Run(legendText));
                legend.ToolTip = legendText;
                width += height;

                // The colour square is only given a 10 x 10 size and added in unique-colour mode;
                // otherwise it stays zero-sized and off the canvas, so legend text starts at left
                // 20 instead of 40.
                Rectangle rectangle = new Rectangle();
                rectangle.Fill = aSerie.SerieFirstColor;
                rectangle.Width = 0;
                rectangle.Height = 0;
                if (this.UniqueDataColorForSeries)
                {
                    rectangle.Width = 10;
                    rectangle.Height = 10;
                    rightCanvas.Children.Add(rectangle);
                    Canvas.SetTop(rectangle, width + 3);
                    Canvas.SetLeft(rectangle, height);
                }
                rightCanvas.Children.Add(legend);
                Canvas.SetTop(legend, width);
                Canvas.SetLeft(legend, rectangle.Width * 2 + height);
                if (this.ShowSeriesFilter)
                {
                    if (this.Type == ChartType.ScrollableLog || this.Type == ChartType.FixedSizeLog)
                    {
                        if (!aSerie.visibilityCondition.IsVisible)
                        {

                            aSerie.visibilityCondition.Click +=
                                new RoutedEventHandler(visibilityCondition_Click);

                        }
                        // Each series' own check box is placed at the left edge beside its legend
                        // text, so the filter appears only in the log modes.
                        rightCanvas.Children.Add(aSerie.visibilityCondition);
                        Canvas.SetTop(aSerie.visibilityCondition, width + 2);
                        Canvas.SetLeft(aSerie.visibilityCondition, 3);
                    }
                }
            }
        }

        /// <summary>
        /// Clicking a series check box redraws: FixedSizeLog rebuilds the whole chart, while
        /// ScrollableLog only redraws the series over the existing grid.
        /// </summary>
        void visibilityCondition_Click(object sender, RoutedEventArgs e)
        {
            if (this.Type == ChartType.FixedSizeLog)
            {
                this.UpdateFixedSizeLog();
            }
            else if (this.Type == ChartType.ScrollableLog)
            {
                this.DrawSeries();
            }
        }

        /// <summary>
        /// Draws vertical grid lines from xStartPos at one grid step apart with their x values,
        /// then the horizontal lines. Series are drawn afterwards, so grid lines added here sit
        /// beneath them only if later drawing does. The last vertical position and value are
        /// recorded in rightMostGridXPos and rightMostGridValue.
        /// </summary>
        void drawGrid(double xStartPos, double xStartValue)
        {
            try
            {
                double xComp = xStartValue;
                if (this.config.ChartSize.Width == 0 && this.config.ChartSize.Height == 0) return;

                for (double i = xStartPos; i <= this.config.ChartSize.Width; i = i + (xAxisGridSize * config.PixelsInStepX))
                {
                    // A value off the grid is snapped down to a grid multiple and that position is
                    // skipped; the position advances but the value does not. Example: grid size 5
                    // and value 7 snap to 5, which is then drawn at the next position.
                    if ((xComp % this.XGridSize) != 0)
                    {
                        xComp = xComp - (xComp % this.XGridSize);
                        rightMostGridValue = xComp;
                        continue;
                    }


                    Line xLine = new Line();
                    rightMostGridXPos = i;
                    xLine.X1 = i;
                    xLine.Y1 = 0;
                    xLine.X2 = xLine.X1;
                    xLine.Y2 = config.ChartSize.Height;
                    xLine.StrokeThickness = gridThickness;

                    // The zero line is always drawn, in the zero-line colour, even when
                    // xAxisVisible is false.
                    if (xComp == 0)
                    {
                        xLine.Stroke = xAxisZeroLineColor;
                        this.chartCanvas.Children.Add(xLine);
                    }
                    else if (xAxisVisible)
                    {
                        xLine.StrokeDashArray = gridLineStyle;
                        xLine.Stroke = gridColor;
                        this.chartCanvas.Children.Add(xLine);
                    }

                    // A label is placed at every fifth grid step. With grid size 1 and resolution
                    // 1 the test holds at values 4, 9, 14 and so on; at value 9 it writes 5 and
                    // places it four steps to the left, at the line for value 5. Its z-index of
                    // -10 keeps it below other canvas content.
                    if (xComp > 1 && (xComp % (xAxisGridSize * 5)) == (this.XGridSize * 4))
                    {
                        double offsetValue = this.XGridSize * 4 * config.xResolution;
                        string xString = (xComp - offsetValue).ToString();
                        //plotting textblock.
                        TextBlock xValue = new TextBlock();
                        xValue.Text = xString;
                        chartCanvas.Children.Add(xValue);
                        Canvas.SetTop(xValue, config.ChartSize.Height);
                        Canvas.SetLeft(xValue, rightMostGridXPos - offsetValue * config.PixelsInStepX);
                        Canvas.SetZIndex(xValue, -10);
                    }
                    xComp = xComp + xAxisGridSize;
                    rightMostGridValue = xComp;
                }
                //for scrollable chart we redraw the grid when the size of the canvas changes.
                if (this.Type == ChartType.ScrollableLog && xStartPos > 0)
                {
                    foreach (Line line in this.yGridLines)
                    {
                        line.X2 = config.ChartSize.Width;
                    }
                    return;
                }

                if (this.Type == ChartType.FixedSizeLog)
                {
                    // After a resize the cached lines have old coordinates, so they are dropped
                    // and rebuilt below.
                    if (this.xScale != 1 || this.yScale != 1)
                    {
                        this.yGridLines.Clear();
                    }
                }

                // Cached lines removed from the canvas by an earlier Clear are no longer visible,
                // so only those are added back.
                if (this.Type == ChartType.FixedSizeLog && yGridLines.Count > 0)
                {
                    //here we have allocated grid lines already, and we simply make them visible again,
                    //not perfect, can be a problem when resizing.
                    foreach (Line line in this.yGridLines)
                    {
                        if (!line.IsVisible)
                        {
                            this.chartCanvas.Children.Add(line);
                        }
                    }
                    return;
                }

                this.yGridLines.Clear();

                // Recommended min and max become two double-thickness lines at (yScaleMax - value)
                // × PixelsInStepY from the top. Example: yScaleMax 10, minimum -2 and 15 px per
                // unit give a line at 180 px.
                if (config.yRecommendedMax != config.yRecommendedMin)
                {
                    Line zeroLineRef = new Line();
                    zeroLineRef.X1 = 0;
                    zeroLineRef.X2 = config.ChartSize.Width;
                    zeroLineRef.Y1 = (config.yScaleMax * config.PixelsInStepY);
                    zeroLineRef.Y1 -= this.YRecommendedMin * config.PixelsInStepY;
                    zeroLineRef.Y2 = zeroLineRef.Y1;
                    zeroLineRef.Stroke = this.yAxisZeroLineColor;
                    zeroLineRef.StrokeThickness = gridThickness * 2;

                    Line zeroLineRef2 = new Line();
                    zeroLineRef2.X1 = 0;
                    zeroLineRef2.X2 = config.ChartSize.Width;
                    zeroLineRef2.Y1 = (config.yScaleMax * config.PixelsInStepY);
                    zeroLineRef2.Y1 -= this.YRecommendedMax * config.PixelsInStepY;
                    zeroLineRef2.Y2 = zeroLineRef2.Y1;
                    zeroLineRef2.Stroke = this.yAxisZeroLineColor;
                    zeroLineRef2.StrokeThickness = gridThickness * 2;

                    this.chartCanvas.Children.Add(zeroLineRef);
                    this.chartCanvas.Children.Add(zeroLineRef2);
                    yGridLines.Add(zeroLineRef);
                    yGridLines.Add(zeroLineRef2);
                }

                // Horizontal lines run from the top in grid steps; at i equal to yScaleMax the
                // row's value is zero, so that line gets the zero colour. Example: range -10..10
                // puts the zero line at i = 10.
                for (double i = 0; i <= config.yScaleMax - config.yScaleMin; i = i + yAxisGridSize)
                {
                    // Stops before drawing when width or vertical scale is zero, which would
                    // collapse every line to the top edge.
                    if (config.ChartSize.Width == 0 || config.PixelsInStepY == 0) return;

                    Line yLine = new Line();
                    yLine.X1 = 0;
                    yLine.Y1 = i * config.PixelsInStepY;
                    yLine.X2 = config.ChartSize.Width;
                    yLine.Y2 = yLine.Y1;
                    yLine.StrokeThickness = gridThickness;

                    if (i == config.yScaleMax)
                    {
                        yLine.Stroke = this.yAxisZeroLineColor;
                        this.chartCanvas.Children.Add(yLine);
                        yGridLines.Add(yLine);
                    }
                    else if (yAxisVisible)
                    {
                        yLine.StrokeDashArray = this.gridLineStyle;
                        yLine.Stroke = this.gridColor;
                        this.chartCanvas.Children.Add(yLine);
                        yGridLines.Add(yLine);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("DrawGrid Error : " + ex.Message);
            }
        }

        /// <summary>
        /// Places the FixedSizeLog x labels along the same shifted grid positions drawGrid uses.
        /// Positions left of zero only realign the value to a grid multiple. Example: start -40 px
        /// with value -3, grid size 5 and 20 px per unit: -3 becomes 2 and then 0, and the next
        /// position, 60 px, is labelled 0, matching the zero line drawGrid places there.
        /// </summary>
        void drawHorizontalScrollValues(double xStartPos, double xStartValue)
        {
            if (this.config.ChartSize.Width == 0 && this.config.ChartSize.Height == 0) return;
            if (this.Type == ChartType.FixedSizeLog)
            {
                this.horizontalAxisValues.Children.Clear();
                double drawStartVal = xStartValue;
                double drawStartPos = xStartPos;

                while (drawStartPos < config.ChartSize.Width)
                {
                    //to handle negative startValue
                    if (drawStartPos < 0)
                    {
                        // A value smaller than one grid step is moved up by one step before
                        // snapping, so a small negative value snaps to zero instead of staying
                        // negative.
                        if (Math.Abs(drawStartVal) < XGridSize)
                        {
                            drawStartVal = drawStartVal + XGridSize;
                        }
                        drawStartVal = drawStartVal - (drawStartVal % XGridSize);
                    }
                    else
                    {
                        double xvaluepixel = drawStartPos;
                        if (xvaluepixel >= 0 && xvaluepixel <= this.horisontalAxisLabelExtent.Width + 20)
                        {
                            int decimalCount = 0;
                            double drawGridRoundedCompensationValue = drawStartVal;
                            if (config.xResolution != 0)
                            {
                                double lvResolution = config.xResolution;
                                while (lvResolution < 1)
                                {
                                    lvResolution *= 10;
                                    decimalCount++;
                                }
                                drawGridRoundedCompensationValue = Math.Round(drawStartVal, decimalCount);
                            }
                            string xString = drawGridRoundedCompensationValue.ToString();
                            TextBlock xValue = new TextBlock(new Run(xString));
                            this.horizontalAxisValues.Children.Add(xValue);
                            Canvas.SetLeft(xValue, xvaluepixel);
                            Canvas.SetTop(xValue, this.horzontalAxisLabelOffset.Height);
                            if (XAxisValueRotation != 0)
                            {
                                xValue.LayoutTransform = new RotateTransform(XAxisValueRotation);
                            }
                        }

                        drawStartVal = drawStartVal + xAxisGridSize;
                    }
                    drawStartPos = drawStartPos + (xAxisGridSize * config.PixelsInStepX);
                }
            }
        }

        /// <summary>
        /// Histo
        /// </summary>
        /// <returns></returns>
        int GetSeriesNumberOfSamples()
        {
            // Returns 0 when there is no data or no series has values; the result sizes the
            // scrollable canvas and shifts the fixed-size grid.
            int maxNumberOfSamples = 0;
            if (this.ChartData == null) return maxNumberOfSamples;

            IEnumerator<ChartSerie> seriesEnumerator = this.ChartData.GetEnumerator();
            while (seriesEnumerator.MoveNext())
            {
                ChartSerie serie = seriesEnumerator.Current;
                if (serie.Values != null && serie.Values.Count > 0 && serie.Values[0] != null && serie.Values[0].Count > maxNumberOfSamples)
                {
                    maxNumberOfSamples = serie.Values.Count;
                }
            }
            return maxNumberOfSamples;
        }

        void scrollViewer_GotMouseCapture(object sender, MouseEventArgs e)
        {
            // The flag follows the left button state at the moment capture is taken; see
            // isScrollMouseCaptured.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                isScrollMouseCaptured = true;
            }
            if (e.LeftButton == MouseButtonState.Released)
            {
                isScrollMouseCaptured = false;
            }
        }
        #endregion

        /// <summary>
        /// Explicit numeric values for the five chart modes that switch sizing, grid, label and
        /// legend behaviour throughout the control.
        /// </summary>
        public enum ChartType
        {
            Lines = 0, ClusteredColumns = 1, StackedColumns = 2, ScrollableLog = 3, FixedSizeLog = 4,
        }
        public class Config
        {
            /// <summary>
            /// Chart size in pixels, taken from the canvas on each size change and widened by the
            /// log and line paths when samples exceed the view.
            /// </summary>
            public Size ChartSize = new Size();
            public double yScaleMin;
            public double yScaleMax;
            public double yResolution;
            public double xScaleMin;
            public double xScaleMax;
            public double xResolution;
            public double yRecommendedMin;
            public double yRecommendedMax;
            /// <summary>
            /// While true, setAxisValues resets the axis to -10..10 with resolution 1; the X and Y
            /// range and resolution setters clear the flag.
            /// </summary>
            public bool useDefaultXaxis = true;
            public bool useDefaultYaxis = true;
            public int maximumNumberOfSamplingPoints = -1;
            /// <summary>
            /// Pixels per axis unit, the factor every grid line, label and series position is
            /// multiplied by.
            /// </summary>
            public double PixelsInStepX = 0;
            public double PixelsInStepY = 0;
            public double ColumnWidth = 0;
            public double ColumnSpaceWidth = 0;

            /// <summary>
            /// Applies default ranges where still enabled, forces zero resolutions to 1, then
            /// derives pixels per unit as size divided by range. Example: width 400 over -10..10
            /// gives 20 px per unit. A range of zero or less falls back to size divided by 20, so
            /// the scale never divides by zero.
            /// </summary>
            public void setAxisValues()
            {
                if (this.useDefaultXaxis)
                {
                    this.xScaleMin = -10;
                    this.xScaleMax = 10;
                    this.xResolution = 1;
                }
                if (this.useDefaultYaxis)
                {
                    this.yScaleMin = -10;
                    this.yScaleMax = 10;
                    this.yResolution = 1;
                }

                if (yResolution == 0)
                {
                    yResolution = 1;
                }
                if (xResolution == 0)
                {
                    xResolution = 1;
                }

                double xMax = this.xScaleMax - this.xScaleMin;
                this.PixelsInStepX = xMax > 0 ? this.ChartSize.Width / (xMax) : this.ChartSize.Width / (20);

                double yMax = this.yScaleMax - this.yScaleMin;
                this.PixelsInStepY = yMax > 0 ? this.ChartSize.Height / (yMax) : this.ChartSize.Height / (20);
            }
        }
    }
}
