/*
 * Builds a chart viewer for the operational data variable bound as the DataContext once the
 * control loads. It collects the breakpoints and unit for each breakpoint axis. A dimension of 3
 * gets a MatrixViewer and a dimension of 2 gets a VectorViewer, which then fills _contentControl.
 */
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.UserFramework.UI;
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.Sdp.ECU.UI
{
	internal delegate void Continue(string name);

	/// <summary>
	/// Interaction logic for OperationalDataChartHandler.xaml
	/// </summary>
	public partial class OperationalDataChartHandler : UserControl
	{
		public OperationalDataChartHandler()
		{
			InitializeComponent();
		}

		#region Private event handlers
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			IOperationalDataVariable odv = DataContext as IOperationalDataVariable;
			if (odv == null)
			{
				// If no operational data variable is bound, the existing content is left
				// unchanged.
				return;
			}

			List<System.Collections.ObjectModel.ObservableCollection<string>> axisBreakpoints = new List<System.Collections.ObjectModel.ObservableCollection<string>>();
			var axisUnits = new System.Collections.ObjectModel.ObservableCollection<string>();

			for (int axis = 0; axis < odv.NumberOfBreakpointAxes; axis++)
			{
				axisBreakpoints.Add(odv.GetAxisBreakpoints(axis));
				axisUnits.Add(odv.GetAxisUnit(axis));
			}

			object view = null;

			if (odv.Dimension == 3)
			{
				view = new MatrixViewer(odv.NamePresentation, axisBreakpoints, axisUnits, odv.Samples, odv.SampleUnit);
			}
			else if (odv.Dimension == 2)
			{
				// Passes only the first axis's unit, so NumberOfBreakpointAxes must be at least
				// one here.
				view = new VectorViewer(odv.NamePresentation, axisBreakpoints, axisUnits[0], odv.Samples, odv.SampleUnit);
			}

			// For any dimension other than 2 or 3, view stays null and the content is cleared.
			_contentControl.Content = view;
		}
		#endregion
	}

	public interface ISdpFpVector
	{
		string GetCurrentValue();
	}
}
