/*
 * Shows details of the selected ECU as HTML in the Description control and forwards print jobs
 * aimed at this view to its model wrapper. Initialize stores the wrapper, ModelLoaded subscribes
 * to the broker's selection-changed and print events, and ViewClosing unsubscribes them.
 * Initialize has to run before any event arrives, because both handlers use the wrapper. On a
 * selection change, the wrapper returns an ECUInfo, and ShowECUInfo builds HTML from it.
 */
using System;
using Ixrano.Sdp.ECU.User;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using Ixrano.Sdp.EventBroker;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;
using Ixrano.Sdp.UserFramework;

namespace Ixrano.Sdp.ECU.UI
{
	/// <summary>
	/// Interaction logic for ECUDescription.xaml
	/// </summary>
	public partial class ECUDescription : UserControl, IView
	{
		/// <summary>
		/// Set only by Initialize, and null if the wrapper passed in is not an ECUDescModelWrapper;
		/// the event handlers use it without a null check.
		/// </summary>
		private ECUDescModelWrapper _wrapper;

		public ECUDescription()
		{
			InitializeComponent();
		}

		private void SubscribeForExternalEvents()
		{
			EventManager.Event<GenericEventArgs<IntPtr>>("Product.ECUSelectionChanged").Activated += ECUSelectionChanged;
			EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated += PrintEcuDescription;
		}

		private void UnsubscribeForExternalEvents()
		{
			EventManager.Event<GenericEventArgs<IntPtr>>("Product.ECUSelectionChanged").Activated -= ECUSelectionChanged;
			EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated -= PrintEcuDescription;
		}

		private void ShowECUInfo(ECUInfo ecuInfo)
		{
			StringBuilder sb = new StringBuilder();

			// Purpose and explanation are joined with no separator or tags, while each later
			// label/value pair becomes its own paragraph.
			sb.AppendFormat("{0}{1}", ecuInfo.PurposePresentation, ecuInfo.ExplanationPresentation);
			AppendFormat(sb, ecuInfo.CompleteNoText, ecuInfo.VehicleManSparePartNo);
			AppendFormat(sb, ecuInfo.SystemNameText, ecuInfo.SystemNameOrEngineType);
			AppendFormat(sb, ecuInfo.VinText, ecuInfo.VehicleIdNo);
			AppendFormat(sb, ecuInfo.VehicleManECUhwNoText, ecuInfo.VehicleManECUhwNo);
			AppendFormat(sb, ecuInfo.VehicleManECUswNoText, ecuInfo.VehicleManECUswNo);
			AppendFormat(sb, ecuInfo.VehicleManECUswVerNoText, ecuInfo.VehicleManECUswVerNo);
			AppendFormat(sb, ecuInfo.ECUManufactoringSerialNoText, ecuInfo.ECUManufactoringSerialNo);
			AppendFormat(sb, ecuInfo.SystemSuppECUswVerNoText, ecuInfo.SystemSuppECUswVerNo);

			Description.TryParseHTML(sb.ToString(), false);
		}

		private void AppendFormat(StringBuilder sb, string text, string value)
		{
			// Drops the whole pair if either label or value is null or empty, so a missing value
			// leaves no empty heading.
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(value))
			{
				return;
			}

			// For example, text "VIN" and value "123" append "<p><h1>VIN</h1>123</p>"; both are
			// inserted as-is into the HTML.
			sb.AppendFormat("<p><h1>{0}</h1>{1}</p>", text, value);
		}

		#region IView implementation
		public void Initialize(IModelWrapper wrapper)
		{
			_wrapper = wrapper as ECUDescModelWrapper;
		}

		public void ModelLoaded()
		{
			// Subscribing here rather than in the constructor means the handlers only fire after
			// the view and wrapper are set up.
			SubscribeForExternalEvents();
		}

		public void ViewClosing()
		{
			// Removes the same handlers that ModelLoaded added, so the broker stops calling into
			// this closed view.
			UnsubscribeForExternalEvents();
		}
		#endregion

		private void ECUDescription_Unload(object sender, RoutedEventArgs e)
		{
		}

		private void ECUDescription_Load(object sender, RoutedEventArgs e)
		{
		}

		private void ECUSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
		{
			ECUInfo ecuInfo= _wrapper.ECUSelectionChanged(sender, e);
			ShowECUInfo(ecuInfo);
		}

		private void PrintEcuDescription(object sender, GenericEventArgs<string> e)
		{
			// The print event carries a target name, and only the view whose Name matches starts
			// printing.
			if (e.Value == Name)
			{
				_wrapper.PrintEcuDescription();
			}
		}
	}
}
