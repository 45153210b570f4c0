/*
 * Tests of the start page's job-type wrapper: listing types, starting one, refusing an unknown
 * one, replacing a running job, and ending a job, demo mode or the application. Record subscribes
 * to the named broker events before the action under test and returns a list those events fill in
 * the order they are raised.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Job.User;
using Xunit;

namespace JobUI.Tests
{
    public class JobTypesTests
    {
        /// <summary>
        /// Each requested string event gets a handler writing "name=value"; Job.JobTypeEnded
        /// carries plain EventArgs, so it is handled apart and writes its name alone.
        /// </summary>
        static List<string> Record(params string[] names)
        {
            var raised = new List<string>();
            foreach (string name in new[] { "Job.JobTypeStarted", "Job.ShowJob", "Job.Demo" })
            {
                if (Array.IndexOf(names, name) >= 0)
                {
                    string n = name;
                    EventManager.Event<GenericEventArgs<string>>(n).Activated += (s, e) => raised.Add(n + "=" + e.Value);
                }
            }
            if (Array.IndexOf(names, "Job.JobTypeEnded") >= 0)
            {
                EventManager.Event<EventArgs>("Job.JobTypeEnded").Activated += (s, e) => raised.Add("Job.JobTypeEnded");
            }
            return raised;
        }

        [Fact]
        public void StartPage_ListsJobTypesAndStartingOneAnnouncesAndShowsIt()
        {
            var wrapper = new JobTypesModelWrapper();
            List<JobTypesInfo> infos = null;
            wrapper.OnJobTypesInfo += (s, e) => infos = e.Value;
            wrapper.LoadJobTypes();
            // Recording starts after LoadJobTypes, so only the events of the start are checked.
            var raised = Record("Job.JobTypeStarted", "Job.ShowJob");

            // The first listed type presents as Check; starting it raises JobTypeStarted before
            // ShowJob.
            wrapper.StartJobType(infos[0].Name);

            Assert.Equal("Check", infos[0].NamePresentation);
            Assert.Equal(new[] { "Job.JobTypeStarted=Check", "Job.ShowJob=Check" }, raised);
        }

        [Fact]
        public void StartJobType_UnknownType_Throws()
        {
            // Drive is not a known job type, so the start throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new JobTypesModelWrapper().StartJobType("Drive"));
        }

        [Fact]
        public void StartJobType_WhileAJobRuns_EndsItFirst()
        {
            var wrapper = new JobTypesModelWrapper();
            wrapper.StartJobType("Rebuild");
            // Recording begins after Rebuild started, so the list shows only its end and the start
            // of Maintain.
            var raised = Record("Job.JobTypeEnded", "Job.JobTypeStarted");

            wrapper.StartJobType("Maintain");

            Assert.Equal(new[] { "Job.JobTypeEnded", "Job.JobTypeStarted=Maintain" }, raised);
        }

        [Fact]
        public void EndActiveJob_WithoutJob_RaisesNothing()
        {
            var raised = Record("Job.JobTypeEnded");

            // With no active job, ending raises no JobTypeEnded.
            new JobTypesModelWrapper().EndActiveJob(false);

            Assert.Empty(raised);
        }

        [Fact]
        public void EndDemo_EndsTheJobAndDemoMode()
        {
            var wrapper = new JobTypesModelWrapper();
            wrapper.StartJobType("Check");
            var raised = Record("Job.JobTypeEnded", "Job.Demo");

            wrapper.EndDemo();

            // Ending the demo ends the job first, then raises Job.Demo with an empty value.
            Assert.Equal(new[] { "Job.JobTypeEnded", "Job.Demo=" }, raised);
        }

        [Fact]
        public void EndApplication_AsksTheApplicationToClose()
        {
            bool? force = null;
            EventManager.Event<GenericEventArgs<bool>>("Job.EndSDP3Application").Activated += (s, e) => force = e.Value;

            new JobTypesModelWrapper().EndApplication();

            // The close request is not forced: the event carries false.
            Assert.False(force);
        }
    }
}
