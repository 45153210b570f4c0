/*
 * Wraps an SdpFp as a Property and forwards set, status and revert to it. It raises a change for
 * SdpFp when the enterprise object reinitializes and after a revert, so bindings to SdpFp refresh.
 */
using System;

namespace Ixrano.Sdp.ECU.UI
{
    class SimpleProperty : Property
    {
        public SimpleProperty(SdpFp sdpFp)
        {
            SdpFp = sdpFp;
            SdpFp.Enterprise.ReIntializeChanged += EnterpriseReIntializeChanged;
        }

        public SdpFp SdpFp { get; internal set; }

        void EnterpriseReIntializeChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("SdpFp");
        }

        public override void SetValue()
        {
            SdpFp.SetValue();
        }

        public override void SetPropertyStatus()
        {
            SdpFp.SetPropertyStatus();
        }

        public override void Revert()
        {
            SdpFp.Revert();
            OnPropertyChanged("SdpFp");
        }
    }
}
