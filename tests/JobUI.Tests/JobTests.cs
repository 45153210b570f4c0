/*
 * Checks two job wrappers through named broker events: a print request made during a batch save
 * becomes a save, and a campaign shows each step description once, in order.
 */
using System.Collections.Generic;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Job.User;
using Xunit;

namespace JobUI.Tests
{
    public class JobTests
    {
        [Fact]
        public void PrintRequest_InsideSaveBatchSaves_AfterItPrints()
        {
            var raised = new List<string>();
            EventManager.Event<GenericEventArgs<string>>("Job.Print").Activated += (s, e) => raised.Add("print " + e.Value);
            EventManager.Event<GenericEventArgs<string>>("Job.Save").Activated += (s, e) => raised.Add("save " + e.Value);
            var wrapper = new JobModelWrapper();

            wrapper.StartBatchSave("Truck");
            // Inside the batch this request raises Job.Save; after EndBatchSave the same request
            // raises Job.Print, giving the expected order save then print.
            wrapper.RaisePrintEvent("_sopsRevision");
            wrapper.EndBatchSave();
            wrapper.RaisePrintEvent("_sopsRevision");

            Assert.Equal(new[] { "save _sopsRevision", "print _sopsRevision" }, raised);
        }

        [Fact]
        public void Campaign_ShowsEachStepOnceInOrder()
        {
            var shown = new List<string>();
            System.EventHandler<GenericEventArgs<string>> handler = (s, e) => shown.Add(e.Value);
            // StepDescriptionChanged is static, so the handler is removed right after the starts.
            CampaignJobModelWrapper.StepDescriptionChanged += handler;
            var wrapper = new CampaignJobModelWrapper(new List<string> { "<p>1</p>", "<p>2</p>" });

            wrapper.StartCampaign();
            // Three starts over two steps: the third raises nothing, so the list ends with the
            // last step.
            wrapper.StartCampaign();
            wrapper.StartCampaign();
            CampaignJobModelWrapper.StepDescriptionChanged -= handler;

            Assert.Equal(new[] { "<p>1</p>", "<p>2</p>" }, shown);
        }
    }
}
