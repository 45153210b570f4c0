/*
 * Checks that a start from the command line takes the demo file and job type from the thread's
 * named data slots and raises Job.ShowJob, adding Job.Demo only when demo mode is allowed. The
 * finally block empties the slots and removes both handlers, so later tests on this thread see
 * neither.
 */
using System.Collections.Generic;
using System.Threading;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Job.User;
using Xunit;

namespace JobUI.Tests
{
    /// <summary>
    /// What MIROTO's command line names ("-DF demo.xml -JT rebuild-im"), left by its
    /// ParseArgumentHandler in the thread's named data slots, handed on by the start page.
    /// </summary>
    public class CommandLineJobTests
    {
        [Fact]
        public void CommandLineJobTypeStartsAndItsDemoOnlyWhenDemoModeIsAllowed()
        {
            var raised = new List<string>();
            var refused = new JobTypesModelWrapper();
            var allowed = new JobTypesModelWrapper();
            // The events are looked up by name on EventManager, so only those sent by these two
            // wrappers are recorded.
            System.EventHandler<GenericEventArgs<string>> demo = (s, e) => { if (s == refused || s == allowed) raised.Add("Demo=" + e.Value); };
            System.EventHandler<GenericEventArgs<string>> show = (s, e) => { if (s == refused || s == allowed) raised.Add("ShowJob=" + e.Value); };
            EventManager.Event<GenericEventArgs<string>>("Job.Demo").Activated += demo;
            EventManager.Event<GenericEventArgs<string>>("Job.ShowJob").Activated += show;
            // Named data slots belong to the thread, so the values are set on the thread that
            // calls StartFromCommandLine.
            Thread.SetData(Thread.GetNamedDataSlot("DemoFile"), "demo.xml");
            Thread.SetData(Thread.GetNamedDataSlot("JobType"), "rebuild-im");
            try
            {
                refused.StartFromCommandLine(false);
                allowed.StartFromCommandLine(true);
            }
            finally
            {
                Thread.SetData(Thread.GetNamedDataSlot("DemoFile"), "");
                Thread.SetData(Thread.GetNamedDataSlot("JobType"), "");
                EventManager.Event<GenericEventArgs<string>>("Job.Demo").Activated -= demo;
                EventManager.Event<GenericEventArgs<string>>("Job.ShowJob").Activated -= show;
            }

            // The type comes back as Rebuild-IM, not the raw rebuild-im; the refused start raises
            // only ShowJob, the allowed one raises Demo before ShowJob.
            Assert.Equal(new[] { "ShowJob=Rebuild-IM", "Demo=demo.xml", "ShowJob=Rebuild-IM" }, raised);
        }
    }
}
