using Ixrano.Sdp.LogHandler;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Ixrano.Sdp.UserFramework.UI
{
	public partial class MatrixViewer : UserControl
	{
		private double _totalWidth;
		private double _totalHeight;
		private string _chartSamplePercentageText;
		public string Header { get; set; }

		/// <summary>
		/// List of two collections of breakpoints for indata axles, must contain X and Y in that order.
		/// Four breakpoints on X-axis and three breakpoints on Y-axis would result in a matrix with twelve entries.
		/// </summary>
		public List<ObservableCollection<string>> AxisBreakpoints { get; set; }

		private ObservableCollection<string> XAxisBreakpoints { get; set; }

		private ObservableCollection<string> YAxisBreakpoints { get; set; }
		
		/// <summary>
		/// A collection of samples that must have as many entries as the number of X-axle breakpoints
		/// multiplied by the number of Y-axle breakpoints.
		/// </summary>
		public ObservableCollection<double> Samples { get; set; }

		/// <summary>
		/// List of X-axle and Y-axle units. 
		/// Must contain and have X in index 0 and Y in index 1.
		/// </summary>
		public ObservableCollection<string> AxisUnits { get; set; }

		/// <summary>
		/// The unit of the data points.
		/// </summary>
		public string SampleUnit { get; set; }

		private bool ShowInPercentage { get; set; }

		private double SampleSum { get; set; }

		public MatrixViewer()
		{
			InitializeComponent();
			Initialize();
		}

		/// <summary>
		/// Properties are assigned before InitializeComponent and Initialize because Initialize
		/// reads AxisBreakpoints, AxisUnits and SampleUnit.
		/// </summary>
		public MatrixViewer(string header, List<ObservableCollection<string>> axisBreakpoints,
			ObservableCollection<string> axisUnits, ObservableCollection<double> samples, string sampleUnit)
		{
			AxisBreakpoints = axisBreakpoints;
			Samples = samples;
			AxisUnits = axisUnits;
			Header = header;
			SampleUnit = sampleUnit;
			ShowInPercentage = false;
			// NaN marks the sum as not yet computed, and OnShowInPercentageChecked computes it on
			// first use.
			SampleSum = Double.NaN;
			InitializeComponent();
			Initialize();
		}

		/// <summary>
		/// AxisBreakpoints and AxisUnits each need at least two entries, with X at index 0 and Y at
		/// index 1.
		/// </summary>
		private void Initialize()
		{
			if (AxisBreakpoints != null)
			{
				XAxisBreakpoints = AxisBreakpoints[0];
				YAxisBreakpoints = AxisBreakpoints[1];
			}
			if (AxisUnits != null)
			{
				_xAxisUnitTextBlock.Text = AxisUnits[0];
				_yAxisUnitTextBlock.Text = AxisUnits[1];
			}
			_radioButtonsUnitTextBlock.Text = UIResources.Get<string>("UserFramework", "ChartSampleUnitsText");
			_chartSamplePercentageText = UIResources.Get<string>("UserFramework", "ChartSamplePercentageText");
			_showInPercentageRadioButton.Content = _chartSamplePercentageText;
			_showInUnitRadioButton.Content = SampleUnit;
		}

		/// <summary>
		/// Callers clear the canvases first, because this only adds children and PositionSamples
		/// assumes the sample panels are the first chart children.
		/// </summary>
		public void DrawMatrix()
		{
			if (Samples == null)
			{
				return;
			}
			AddAxisBreakpoints(_xAxisValues, XAxisBreakpoints);
			AddAxisBreakpoints(_yAxisValues, YAxisBreakpoints);
			
			if (XAxisBreakpoints == null || YAxisBreakpoints == null)
			{
				return;
			}
			// PositionAxisLabels sets _totalWidth and _totalHeight, which the later steps use as
			// the minimum chart size. AddSamples runs before DrawFrame and DrawChartLines so the
			// first X*Y chart children are the sample panels PositionSamples walks.
			PositionAxisLabels();
			AddSamples();
			PositionSamples();
			DrawFrame();
			DrawChartLines();
			if (ShowInPercentage)
			{
				_headerTextBlock.Text = this.Header + " - " + _chartSamplePercentageText;
			}
			else
			{
				_headerTextBlock.Text = this.Header + " - " + SampleUnit;
			}
		}

		/// <summary>
		/// Clears all the canvases
		/// </summary>
		private void ClearCanvases()
		{
			_chartCanvas.Children.Clear();
			_yAxisValues.Children.Clear();
			_xAxisValues.Children.Clear();
		}

		/// <summary>
		/// Draws the lines inside of the chart
		/// </summary>
		private void DrawChartLines()
		{
			//Runtime calculations
			var columnWidth = (_chartCanvas.ActualWidth > _totalWidth ? _chartCanvas.ActualWidth : _totalWidth) / XAxisBreakpoints.Count;
			var rowHeight = (_chartCanvas.ActualHeight > _totalHeight ? _chartCanvas.ActualHeight : _totalHeight) / YAxisBreakpoints.Count;
			var totalHeight = _chartCanvas.ActualHeight > _totalHeight ? _chartCanvas.ActualHeight : _totalHeight;
			var totalWidth = _chartCanvas.ActualWidth > _totalWidth ? _chartCanvas.ActualWidth : _totalWidth;


			// Line i sits at the far edge of breakpoint i, so the last vertical and horizontal
			// lines fall on the frame's right and top edges.
			int i = 1;
			//Draw vertical lines
			foreach (var breakPoint in XAxisBreakpoints)
			{
				var xPolyline = new Polyline();
				//BreakPoint
				xPolyline.Points.Add(new Point(0 + columnWidth * i, totalHeight));
				xPolyline.Points.Add(new Point(0 + columnWidth * i, 0));
				//Polyline specifics
				xPolyline.StrokeThickness = 1;
				xPolyline.Stroke = Brushes.Black;
				_chartCanvas.Children.Add(xPolyline);
				i++;
			}
			
			//Draw horizontal lines
			i = 1;
			foreach (var breakPoint in YAxisBreakpoints)
			{
				var yPolyline = new Polyline();
				//BreakPoint
				yPolyline.Points.Add(new Point(0, totalHeight - rowHeight * i));
				yPolyline.Points.Add(new Point(totalWidth, totalHeight - rowHeight * i));
				//Polyline specifics
				yPolyline.StrokeThickness = 1;
				yPolyline.Stroke = Brushes.Black;
				_chartCanvas.Children.Add(yPolyline);
				i++;
			}
		}

		/// <summary>
		/// Draws the frame around the chart
		/// </summary>
		private void DrawFrame()
		{
			//Runtime calculations
			var totalHeight = _chartCanvas.ActualHeight > _totalHeight ? _chartCanvas.ActualHeight : _totalHeight;
			var frameTop = 0.0;
			var frameLeft = 0.0;
			var frameWidth = _chartCanvas.ActualWidth > _totalWidth ? _chartCanvas.ActualWidth : _totalWidth;

			
			//build polyline
			var polyLine = new Polyline();
			polyLine.Points.Add(new Point(frameLeft, totalHeight)); //Bottom Left
			polyLine.Points.Add(new Point(frameWidth, totalHeight));//Bottom Right
			polyLine.Points.Add(new Point(frameWidth, frameTop));	//Top Right
			polyLine.Points.Add(new Point(frameLeft, frameTop));	//Top Left
			polyLine.Points.Add(new Point(frameLeft, totalHeight));	//Bottom Left
			//Polyline specifics
			polyLine.StrokeThickness = 2;
			polyLine.Stroke = Brushes.Black;
			_chartCanvas.Children.Add(polyLine);
		}

		/// <summary>
		/// Positions all samples in the _chartCanvas's children.
		/// </summary>
		private void PositionSamples()
		{
			//Runtime calculations
			var columnWidth = (_chartCanvas.ActualWidth > _totalWidth ? _chartCanvas.ActualWidth : _totalWidth) / XAxisBreakpoints.Count;
			var rowHeight = (_chartCanvas.ActualHeight > _totalHeight ? _chartCanvas.ActualHeight : _totalHeight) / YAxisBreakpoints.Count;
			var totalHeight = _chartCanvas.ActualHeight > _totalHeight ? _chartCanvas.ActualHeight : _totalHeight;
			const double sampleLeft = 0;
			var enumerator = _chartCanvas.Children.GetEnumerator();
			if (enumerator == null)
			{
				return;
			}
			var columnIndex = 0;
			var rowIndex = 1;
			// Rows fill from the bottom, so sample index = row * X count + column. With 4 X and 3
			// Y breakpoints, sample 5 sits in the second row from the bottom, second column.
			foreach (var unused in YAxisBreakpoints)
			{
				columnIndex = 0;
				foreach (var unused2 in XAxisBreakpoints)
				{
					enumerator.MoveNext();
					//Positioning
					Canvas.SetTop(enumerator.Current as UIElement, totalHeight - rowIndex * rowHeight);
					Canvas.SetLeft(enumerator.Current as UIElement, sampleLeft + columnIndex * columnWidth);

					columnIndex++;
				}
				rowIndex++;
			}
		}

		/// <summary>
		/// Positions the axis labels according to their size.
		/// </summary>
		private void PositionAxisLabels()
		{
			//Runtime calculations
			_totalWidth = 0;
			_totalHeight = 0;
			foreach (UIElement element in _xAxisValues.Children)
			{
				// Newly added labels have not been laid out yet, so Arrange is needed to get
				// RenderSize. Each label plus a 5 gap adds to the minimum chart width or height.
				element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));
				_totalWidth += element.RenderSize.Width + 5;
			}

			foreach (UIElement element in _yAxisValues.Children)
			{
				element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));
				_totalHeight += element.RenderSize.Height + 5;
			}
			// Each dimension takes the larger of the canvas size and the label total, so labels do
			// not overlap on a small canvas.
			var columnWidth = (_chartCanvas.ActualWidth > _totalWidth ? _chartCanvas.ActualWidth : _totalWidth) /
							   XAxisBreakpoints.Count;
			var rowHeight = (_chartCanvas.ActualHeight > _totalHeight ? _chartCanvas.ActualHeight : _totalHeight) / YAxisBreakpoints.Count;
			var totalHeight = _chartCanvas.ActualHeight > _totalHeight ? _chartCanvas.ActualHeight : _totalHeight;
			const double labelTop = 0;

			var labelLeft = 0.0;
			var labelIndex = 0;
			foreach (UIElement element in _xAxisValues.Children)
			{
				Canvas.SetTop(element, labelTop);
				// This centres the label in its column. With 100 wide columns, a 20 wide label at
				// index 2 goes at 200 + 50 - 10 = 240.
				Canvas.SetLeft(element, labelLeft + columnWidth * labelIndex + columnWidth / 2 - element.RenderSize.Width / 2);
				labelIndex++;
			}
			labelIndex = 0;
			foreach (UIElement element in _yAxisValues.Children)
			{
				// Index 0 is the bottom row. With totalHeight 300 and 3 rows, a 16 high label at
				// index 0 goes at 300 - 0 - 50 - 8 = 242.
				Canvas.SetTop(element, totalHeight - rowHeight * labelIndex - rowHeight / 2 - element.RenderSize.Height / 2);
				Canvas.SetRight(element, labelLeft);
				if (_yAxisValues.ActualWidth < element.RenderSize.Width)
				{
					// A Canvas takes no size from its children, so the Auto column is widened
					// explicitly to fit the widest label.
					_yAxisValues.Width = element.RenderSize.Width + 5;
				}
				labelIndex++;
			}
		}

		/// <summary>
		/// Creates a new TextBlock and adds it to the _chartCanvas.
		/// </summary>
		private void AddSamples()
		{
			var columnWidth = (_chartCanvas.ActualWidth > _totalWidth ? _chartCanvas.ActualWidth : _totalWidth) / XAxisBreakpoints.Count;
			var rowHeight = (_chartCanvas.ActualHeight > _totalHeight ? _chartCanvas.ActualHeight : _totalHeight) / YAxisBreakpoints.Count;
			var enumerator = Samples.GetEnumerator();
			double sample;
			string sampleText;
			foreach (var unused in YAxisBreakpoints)
			{
				foreach (var unused2 in XAxisBreakpoints)
				{
					enumerator.MoveNext();
					sample = 0;
					//Calculate value
					if (double.IsNaN(enumerator.Current))
					{
						sample = double.NaN;
					}
					else if (ShowInPercentage)
					{
						// This is a whole percentage, and a zero sum gives 0 instead of dividing.
						// For example, 37 of 250 is 14.8, which becomes 15. NaN samples stay NaN.
						sample = SampleSum == 0 ? 0 : Math.Round(enumerator.Current / SampleSum * 100); //Percentage with no decimals
					}
					else
					{
						sample = enumerator.Current;
					}
					// A zero value shows as an empty cell, while the tooltip still shows the
					// value.
					if (sample == 0)
					{
						sampleText = string.Empty;
					}
					else
					{
						sampleText = Math.Round(sample, 2).ToString();
					}

					//Draw the sample
					var panel = new Grid() { Width = columnWidth, Height = rowHeight, VerticalAlignment = VerticalAlignment.Top };
					panel.Children.Add(new TextBlock()
					{
						Text = sampleText,
						ToolTip = sample.ToString(),
						TextAlignment = TextAlignment.Center,
						TextWrapping = TextWrapping.Wrap,
						VerticalAlignment = VerticalAlignment.Center
					});
					_chartCanvas.Children.Add(panel);
				}
			}
		}

		/// <summary>
		/// Adds the breakpoints to the specified parent.
		/// </summary>
		/// <param name="parent">The parent on which the breakpoints will be drawn.</param>
		/// <param name="breakpoints">The breakpoints that will be drawn.</param>
		private void AddAxisBreakpoints(Canvas parent, ObservableCollection<string> breakpoints)
		{
			if (breakpoints == null)
			{
				return;
			}
			foreach (var point in breakpoints)
			{
				parent.Children.Add(new TextBlock() { Text = point });
			}
		}

		/// <summary>
		/// Calculates the sum of the samples and stores it in SampleSum
		/// </summary>
		private void CalculateSampleSum()
		{
			SampleSum = 0;
			var enumerator = Samples.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// NaN samples are skipped so one missing value does not turn the whole sum into
				// NaN.
				if (!double.IsNaN(enumerator.Current))
				{
					SampleSum += enumerator.Current;
				}
			}
		}

		/// <summary>
		/// SizeChanged also fires on the first layout, which gives the first draw with real sizes.
		/// </summary>
		private void OnResize(object sender, SizeChangedEventArgs e)
		{
			ClearCanvases();
			DrawMatrix();
		}

		private void OnShowInPercentageChecked(object sender, RoutedEventArgs e)
		{
			ShowInPercentage = true;
			// The sum is computed once and then kept for later switches to percentage.
			if (Double.IsNaN(SampleSum))
			{
				CalculateSampleSum();
			}
			ClearCanvases();
			DrawMatrix();
		}

		private void OnShowInUnitChecked(object sender, RoutedEventArgs e)
		{
			ShowInPercentage = false;
			ClearCanvases();
			DrawMatrix();
		}
	}
}
