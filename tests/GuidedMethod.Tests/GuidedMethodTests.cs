/*
 * Tests of the guided-method wrapper and its helpers, each built with no running native model: a
 * started guide cancelled by a failed condition, the read-result and record-session handlers with
 * nothing loaded, and hill and acceleration tests held in native handle slots. Each handle test
 * allocates an unmanaged slot, has Module1 fill it, stores the test object, reads it back and then
 * frees handle and memory in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ixrano.Scop;
using Ixrano.Scop.IO;
using Ixrano.Sdp.GuidedMethod.User;
using Xunit;

namespace MIROTO.Tests.GuidedMethod
{
    public unsafe class GuidedMethodTests
    {
        /// <summary>
        /// Subscribes before the action under test, so the returned list collects every property
        /// name the wrapper announces afterwards, in order.
        /// </summary>
        static List<string> Changes(GuidedMethodModelWrapper wrapper)
        {
            List<string> changes = new List<string>();
            wrapper.PropertyChanged += (s, e) => changes.Add(e.PropertyName);
            return changes;
        }

        [Fact]
        public void StartedGuideIsCancelledByAFailedCondition()
        {
            // Made through Module1's factory and cast, so the test also fails if the factory
            // yields another wrapper type.
            GuidedMethodModelWrapper wrapper = (GuidedMethodModelWrapper)Module1.CreateModelWrapper(null);
            List<string> changes = Changes(wrapper);

            wrapper.StartWizard(null);
            Assert.True(wrapper.IsGuideRunning);
            // No step yet: Next has nothing to go on from.
            wrapper.GoToNextStep();
            // A false condition cancels the running guide: IsGuideRunning falls and that single
            // change is announced.
            wrapper.ConditionCancelAffect(false);

            Assert.False(wrapper.IsGuideRunning);
            // Only the end is announced: the view closes on it.
            Assert.Equal(new[] { "IsGuideRunning" }, changes);
        }

        [Fact]
        public void ReadResultsAreEmptyUntilAResultOrSortedResultIsGiven()
        {
            ReadResultHandler handler = new ReadResultHandler(new GuidedMethodModelWrapper());
            Assert.True(handler.IsEmpty);
            // Setting only the sorted result clears IsEmpty while ReadResultsIsEmpty stays true,
            // so the two flags follow different results.
            handler.SortedReadResult = new ReadResult(null);
            Assert.False(handler.IsEmpty);
            Assert.True(handler.ReadResultsIsEmpty);

            string path = null;
            handler.SaveDiagram += (s, e) => path = e.DiagramFilePath;
            // With no file chosen the handler still raises SaveDiagram, here with a path ending in
            // .png.
            handler.SaveToPdfFile();
            Assert.EndsWith(".png", path);
        }

        [Fact]
        public void RecordSessionWithoutRecordManagerNeitherRecordsNorStops()
        {
            IORecordSessionHandler handler = new IORecordSessionHandler(new GuidedMethodModelWrapper());
            handler.StartRecording();
            Assert.False(handler.IsRecording);
            Assert.True(handler.IsEmpty);

            string path = null;
            handler.SaveDiagram += (s, e) => path = e.DiagramFilePath;
            handler.SaveToFile();
            Assert.NotNull(path);
            handler.Dispose();
        }

        [Fact]
        public void HillTestIsHeldAndRunThroughItsHandleSlot()
        {
            // One pointer-sized slot holds the handle; AllocateHandle runs before SetHandleTarget,
            // and FreeHandle runs while the slot's memory still exists, before FreeHGlobal.
            ajr* slot = (ajr*)Marshal.AllocHGlobal(IntPtr.Size);
            Module1.AllocateHandle(slot);
            HillTest test = new HillTest(new InVariables(), System.IO.Path.GetTempFileName());
            Module1.SetHandleTarget(slot, test);

            HillTest held = Module1.GetHandleHillTest(slot);
            Assert.Same(test, held);
            // Without vehicle data files the test reports its error and simulates nothing.
            Assert.NotEqual(0, held.getErrorCode());
            Assert.Empty(held.Simulation());

            Module1.FreeHandle(slot);
            Marshal.FreeHGlobal((IntPtr)slot);
        }

        [Fact]
        public void AccelerationTestIsHeldAndRunThroughItsHandleSlot()
        {
            // Same life cycle as the hill test, through the acceleration variants of the Module1
            // calls.
            akx* slot = (akx*)Marshal.AllocHGlobal(IntPtr.Size);
            Module1.AllocateAccelerationHandle(slot);
            AccelerationTest test = new AccelerationTest(new InVariables());
            Module1.SetAccelerationTarget(slot, test);

            AccelerationTest held = Module1.GetAccelerationTest(slot);
            Assert.Same(test, held);
            Assert.NotEqual(0, held.getErrorCode());
            Assert.Empty(held.Simulation());

            Module1.FreeAccelerationHandle(slot);
            Marshal.FreeHGlobal((IntPtr)slot);
        }
    }
}
