using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ScommWrapper;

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

        /// <summary>
        /// Lists the local rebuild properties of the product, one row each; properties not read yet
        /// are read from the evaluated SOPS first, and the list is filled when they are.
        /// </summary>
        public void GetProductRebuildItems()
        {
            _rebuildItemList.Clear();
            if (ManagedProduct == null)
            {
                return;
            }
            if (ManagedProduct.ReconfigServices.LocalRebuildProperties == null)
            {
                ManagedProduct.ReconfigServices.ReadAllLocalRebuildProperties((sender, e) => { if (e.Result != null) GetProductRebuildItems(); }, null);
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

        /// <summary>
        /// Writes the changed rebuild properties of the list to the product's SOPS, then rebuilds
        /// the product with it: the control units the property belongs to get the new values. The
        /// rebuild sets the product's SOPS anew, which drops its local rebuild properties, so at its
        /// end the list is read again on the caller's thread, for the next rebuild to edit.
        /// </summary>
        public void PerformLocalRebuild()
        {
            SynchronizationContext caller = SynchronizationContext.Current ?? new SynchronizationContext();
            foreach (RebuildItem item in _rebuildItemList)
            {
                foreach (RebuildProperty property in item.PropertyList)
                {
                    if (property.Property.CurrentValueAsString != property.Property.OriginalValueAsString)
                    {
                        ILocalRebuildProperty changed = property.Property;
                        ManagedProduct.ReconfigServices.PerformReconfiguration(changed, (sender, e) => ManagedProduct.PropertiesServices.RebuildProduct(
                            ManagedProduct.EvaluatedSops, new List<ISdpServer>(), AffectedServers(changed), progress =>
                            {
                                if (progress.OverallProgress == 100 || progress.Result == PropertyResult.Failed)
                                    caller.Post(state => GetProductRebuildItems(), null);
                                Ixrano.Sdp.ProductWrapper.Enterprise.Product.RebuildProductCallback(progress);
                            }), null);
                    }
                }
            }
        }

        /// <summary>The servers of the control units in the SOPS that a reconfiguration names ("EMS.MaxSpeed" names EMS).</summary>
        private List<ISdpServer> AffectedServers(ILocalRebuildProperty property)
        {
            Dictionary<byte, IcsEcu> ecus = null;
            ManagedProduct.EvaluatedSops.GetEcus(ref ecus);
            return ecus.Where(ecu => property.Id.StartsWith(ecu.Value.EcuName + "."))
                .Select(ecu => Ixrano.Sdp.Ecu.Enterprise.Manager.Instance.GetSdpServer(ecu.Key.ToString())).Where(server => server != null).ToList();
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
            return ManagedProduct == null ? string.Empty : ManagedProduct.VehicleIdentificationNo ?? string.Empty;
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
