using System.Collections.Generic;
using Ixrano.Sdp.GuidedMethod.User;
using Xunit;

namespace MIROTO.Tests.GuidedMethod
{
    public unsafe class GuideEndTests
    {
        /// <summary>
        /// The dialog closes on every change of IsGuideRunning and then reads the step: starting the
        /// guide must not close it, and the step must still be there when the guide ends.
        /// </summary>
        [Fact]
        public void GuideStartedThenEndedKeepsTheLastStepForTheClosingDialog()
        {
            GuidedMethodModelWrapper wrapper = new GuidedMethodModelWrapper();
            List<string> closedOn = new List<string>();
            // As GuidedMethodDialog: Close on IsGuideRunning, whose Window_Closed reads the step.
            wrapper.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "IsGuideRunning")
                {
                    closedOn.Add(wrapper.StepInformation.ID);
                }
            };
            StepInformation last = new StepInformation("S3", "Bleed the brakes", "", "", "", 2);

            wrapper.StartWizard(null);
            wrapper.SetStep(null, last);
            Assert.True(wrapper.IsGuideRunning);
            Assert.Empty(closedOn);

            // The native model has no step left: the guide has ended.
            wrapper.Notify(true, null);

            Assert.False(wrapper.IsGuideRunning);
            Assert.Equal(new[] { "S3" }, closedOn);
            Assert.Same(last, wrapper.StepInformation);
        }
    }
}
