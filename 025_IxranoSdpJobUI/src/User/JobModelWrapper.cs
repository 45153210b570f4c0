using System;
using System.Diagnostics;
using System.IO;
using Ixrano.Sdp.Print.User;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;
using EventManager = Ixrano.Sdp.EventBroker.EventManager;

namespace Ixrano.Sdp.Job.User
{
    /// <summary>
    /// Model wrapper of a job screen (JobType): hands print and save requests to the shown views
    /// through "Job.Print" and "Job.Save", each carrying the id of the view that is to act.
    /// </summary>
    public class JobModelWrapper : ModelWrapper
    {
        /// <summary>The save file name of the open save batch; null outside a save batch</summary>
        string _batchSaveFileName;

        /// <summary>The navigation path and vehicle of the views printed or saved</summary>
        string _navigationPath;
        string _currentVehicleId;

        /// <summary>Inside a save batch a print request saves the view</summary>
        public void RaisePrintEvent(string viewId)
        {
            if (_batchSaveFileName != null)
            {
                RaiseSaveEvent(viewId);
                return;
            }
            EventManager.Invoke("Job.Print", this, new GenericEventArgs<string>(viewId));
        }

        public void RaiseSaveEvent(string viewId)
        {
            EventManager.Invoke("Job.Save", this, new GenericEventArgs<string>(viewId));
        }

        public void SetNavigationPath(string path)
        {
            _navigationPath = path;
        }

        public void SetCurrentVehicleId(string vehicleId)
        {
            _currentVehicleId = vehicleId;
        }

        /// <summary>
        /// The views saved in the batch are saved into the folder of the vehicle (the first element
        /// of the electrical navigation path), where the product keeps its SOPS and IO logs.
        /// </summary>
        public void StartBatchSave(string fileName)
        {
            _batchSaveFileName = fileName ?? "";
            if (!String.IsNullOrEmpty(_currentVehicleId))
            {
                string folder = String.Format(@"{0}\Ixrano\MIROTO\{1}", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), _currentVehicleId);
                Directory.CreateDirectory(folder);
                PrintModelWrapper.Instance().SaveFilePath = folder;
            }
        }

        public void EndBatchSave()
        {
            _batchSaveFileName = null;
        }

        public void StartBatchPrint()
        {
            _batchSaveFileName = null;
        }

        public void EndBatchPrint()
        {
            _batchSaveFileName = null;
        }

        /// <summary>Lets the user pick saved information and opens it in its program</summary>
        public void OpenInfo()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { Filter = "*.pdf|*.pdf|All Files|*.*" };
            if (dialog.ShowDialog() == true)
            {
                Process.Start(dialog.FileName);
            }
        }
    }
}
