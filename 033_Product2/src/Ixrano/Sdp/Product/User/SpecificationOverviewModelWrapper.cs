using System;
using System.Collections.Generic;
using System.Text;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The model wrapper of the SpecificationOverview view: the overview of the product's specification.
    ///</summary>
    public class SpecificationOverviewModelWrapper : ModelWrapper
    {
        /// <summary>The product's description and the control units of its SOPS as HTML; empty without a product.</summary>
        public string Overview
        {
            get
            {
                IProduct product = Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct();
                StringBuilder html = new StringBuilder(ProductDescModelWrapper.Describe(product));
                Dictionary<byte, IcsEcu> ecus = null;
                if (product != null && product.EvaluatedSops != null && product.EvaluatedSops.GetEcus(ref ecus) == 0)
                {
                    foreach (IcsEcu ecu in ecus.Values)
                    {
                        html.AppendFormat("<p>{0} ({1}): {2}</p>", ecu.EcuName, ecu.EcuFamilyName, ecu.ComplNo);
                    }
                }
                return html.ToString();
            }
        }
    }
}
