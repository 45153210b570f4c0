using System;
using System.Collections.ObjectModel;
using Ixrano.Sdp.Product.Facade;

namespace Ixrano.Sdp.Product.User
{
    public partial class ProgramRebuildModelWrapper
    {
        /// <summary>Raised when the rebuild service has started and its first view can be shown.</summary>
        public event EventHandler<EventArgs> OnStartComplete;

        public ProgramRebuildModelWrapper()
        {
            _rebuildItemList = new ObservableCollection<RebuildItem>();
        }

        public string RemainingPurpose { get; set; }

        public string RemainingExplanation { get; set; }

        public string RemainingProcedure { get; set; }

        private IProduct ManagedProduct
        {
            get { return Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct(); }
        }

        public void ShowStartComplete()
        {
            EventHandler<EventArgs> handler = OnStartComplete;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Lists the local rebuild properties of the product, one row each.</summary>
        public void GetProductRebuildItems()
        {
            _rebuildItemList.Clear();
            if (ManagedProduct == null)
            {
                return;
            }
            foreach (ILocalRebuildProperty property in ManagedProduct.ReconfigServices.LocalRebuildProperties)
            {
                RebuildProperty rebuildProperty = new RebuildProperty(property);
                RebuildItem item = new RebuildItem();
                item.NamePresentation = rebuildProperty.NamePresentation;
                item.Info = rebuildProperty.Explanation;
                item.PropertyList.Add(rebuildProperty);
                _rebuildItemList.Add(item);
            }
        }

        /// <summary>Writes the changed rebuild properties of the list to the product.</summary>
        public void PerformLocalRebuild()
        {
            foreach (RebuildItem item in _rebuildItemList)
            {
                foreach (RebuildProperty property in item.PropertyList)
                {
                    if (property.Property.CurrentValueAsString != property.Property.OriginalValueAsString)
                    {
                        ManagedProduct.ReconfigServices.PerformReconfiguration(property.Property, null, null);
                    }
                }
            }
        }

        /// <summary>The specification of the product follows the changed property.</summary>
        public unsafe void PerformSpecUpdateForLocalRebuild(RebuildProperty rebuildProperty)
        {
            Module1.UpdateLocalRebuildSpecification(_product);
        }

        public void UpdateDiscreteValue(RebuildProperty rebuildProperty, string value)
        {
            rebuildProperty.updateDiscreteValue(value);
        }

        public string GetVinNo()
        {
            return ManagedProduct == null ? string.Empty : ManagedProduct.VehicleIdentificationNo;
        }

        /// <summary>The chassis number: the last six characters of the vehicle identification number.</summary>
        public string GetChassiNo()
        {
            string vin = GetVinNo();
            return vin.Length > 6 ? vin.Substring(vin.Length - 6) : vin;
        }

        /// <summary>Fetches the SOPS of the product from the SOPS holder.</summary>
        public unsafe void GetSops()
        {
            _sopsFromFile = Module1.DownloadSops(_product);
        }

        /// <summary>Makes the SOPS read from file the current SOPS of the product.</summary>
        public unsafe void OpenSops()
        {
            Module1.SetCurrentSops(_product, _sopsFromFile);
        }

        public unsafe bool GetSopsFromFile(string fileName)
        {
            _sopsFilePath = fileName;
            _sopsFromFile = Module1.ReadSopsFile(fileName);
            return _sopsFromFile != null;
        }

        public unsafe string GetOpenedSopsChassiNo()
        {
            return Module1.ReadWideString(Module1.GetSopsChassiNo(_sopsFromFile));
        }

        public unsafe string GetDownloadedSOPSFilePath()
        {
            return Module1.ReadWideString(Module1.GetDownloadedSopsFilePath(_product));
        }
    }
}
