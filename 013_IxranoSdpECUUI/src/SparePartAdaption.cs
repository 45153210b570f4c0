/*
 * Writes the properties of a single ECU server through the current product and shows the progress
 * in a modal dialog. Perform creates the dialog, starts the write with ProgressCallback as the
 * callback, then blocks on ShowDialog until the user closes it. Each callback reaches
 * UpdateProgress on the dialog's thread, which maps the progress step to a sub-label and updates
 * the bar. On success or failure it puts in the final message and the matching button. AskUser is
 * a separate yes/no prompt that Perform does not call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Ixrano.Sdp.Ecu.Enterprise;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.ECU.UI
{
	/// <summary>
	/// Performs a spare part adaption by writing the properties to an ECU
	/// </summary>
	public class SparePartAdaption
	{

		/// <summary>
		/// Serialises callbacks that may arrive on several threads while they check and use the
		/// dialog.
		/// </summary>
		private readonly object _lockObject = new object();
		private ProgressDialog _progressDialog;

		public void Perform(ISdpServer sdpServer)
		{
			IProduct product = Product.Factory.GetIBSManager().GetProduct();
			// Without a product nothing is written and no dialog appears.
			if (product == null)
			{
				return;
			}

			// The dialog must exist before the write starts, because ProgressCallback drops every
			// report while it is null.
			CreateProgressDialog();

			var sdpServers = new List<ISdpServer>() { sdpServer };

			product.PropertiesServices.WriteProperties(sdpServers, ProgressCallback);

			ShowProgressDialog();
		}

		/// <summary>
		/// Progress the first step i.e writing the properties
		/// </summary>
		/// <param name="progress"></param>
		private void ProgressCallback(IProgress progress)
		{
			lock (_lockObject)
			{
				if (_progressDialog == null)
					return;

				// Reports from another thread are queued to the dialog's dispatcher with
				// BeginInvoke, so the lock is not held while the UI updates.
				if (!_progressDialog.CheckAccess())
				{
					_progressDialog.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => UpdateProgress(progress)));
				}
				else
				{
					UpdateProgress(progress);
				}
			}
		}

		private void UpdateProgress(IProgress progress)
		{
			switch (progress.ProgressStep)
			{
				case PropertyProgressSteps.WriteProperty:
					_progressDialog.SubLabel = UIResources.Get<string>("Product", "WritePropertiesMsg");
					break;
				case PropertyProgressSteps.WriteSops:
					// The sub-label names which SOPS holder is being written. A server that
					// matches none of the three keeps the previous text.
					if (progress.SdpServer == Ecu.Enterprise.Manager.Instance.GetSopsHolder(SopsHolder.COO))
					{
						_progressDialog.SubLabel = UIResources.Get<string>("Product", "WriteProdSpecPrimMsg");
					}
					else if (progress.SdpServer == Ecu.Enterprise.Manager.Instance.GetSopsHolder(SopsHolder.ICL))
					{
						_progressDialog.SubLabel = UIResources.Get<string>("Product", "WriteProdSpecSecMsg");
					}
				    else if (progress.SdpServer == Ecu.Enterprise.Manager.Instance.GetSopsHolder(SopsHolder.EMS))
				    {
				        _progressDialog.SubLabel = UIResources.Get<string>("Product", "IM_WriteProdSpecPrimMsg");
				    }
					break;
				case PropertyProgressSteps.None:
				case PropertyProgressSteps.ReadProperty:
				case PropertyProgressSteps.AdjustProperty:
				case PropertyProgressSteps.ReadSops:
					break;
				// Any step value not listed above is treated as invalid and throws.
				default:
					throw new ArgumentOutOfRangeException();
			}

			_progressDialog.Progress = progress.OverallProgress;
			if (progress.Result == PropertyResult.Succeded)
			{
				_progressDialog.Label = UIResources.Get<string>("Product", "SparePartAdaptPostMsg");
				_progressDialog.SubLabelVisibility = System.Windows.Visibility.Collapsed;
				_progressDialog.OkButtonVisibility = System.Windows.Visibility.Visible;
			}
            else if (progress.Result == PropertyResult.Failed)
            {
				// Without error information the label keeps its last text, but the sub-label is
				// still hidden and Cancel is shown.
				if (progress.SdpErrorInformation != null && progress.SdpErrorInformation.HasError)
				{
					if (progress.SdpErrorInformation.HasInformation)
					{
						_progressDialog.Label = progress.SdpErrorInformation.Description;
					}
					else
					{
						_progressDialog.Label = UIResources.Get<string>("Product", "WritePropertiesFailedMsg");  
					}
				}
				
                _progressDialog.SubLabelVisibility = System.Windows.Visibility.Collapsed;
                _progressDialog.CancelButtonVisibility = System.Windows.Visibility.Visible;
            }
		}

		private void CreateProgressDialog()
		{
			_progressDialog = new ProgressDialog
			{
				Owner = System.Windows.Application.Current.MainWindow,
				Title = UIResources.Get<string>("Product", "SparePartAdaptHdr")
			};
		}

		private void ShowProgressDialog()
		{
			_progressDialog.ShowDialog();
		}

		/// <summary>
		/// Ask user with question
		/// </summary>
		/// <returns>true if user has confirmed question</returns>
		public bool AskUser()
		{
			ExtendedMessageBox exMessageBox = new ExtendedMessageBox
			{
				Owner = System.Windows.Application.Current.MainWindow
			};

			ExtendedMessageBoxResult result = exMessageBox.Show
			  (
			  UIResources.Get<string>("Product", "SparePartAdaptPreMsg"),
			  UIResources.Get<string>("Product", "SparePartAdaptHdr"),
			  UIResources.Get<string>("Product", "Yes"),
			  UIResources.Get<string>("Product", "No"),
			  ExtendedMessageBoxImage.Question
			  );

			// Only the first button, labelled Yes, counts as confirmation; any other result gives
			// false.
			return result == ExtendedMessageBoxResult.First;
		}
	}
}
