using System.Collections;
using Ixrano.Sdp.UserFunction.UI;
using Ixrano.Sdp.UserFunction.User;
using Xunit;

namespace UserFunction.Tests
{
    public class MscChartTests
    {
        /// <summary>
        /// The chart the model hands over is laid out as the view reads it: instance columns
        /// by order, shape rows by time id.
        /// </summary>
        [Fact]
        public void ChartLaysOutInstancesByOrderAndShapesByTimeId()
        {
            MscModelWrapper wrapper = new MscModelWrapper();
            wrapper.AddInstance("Gateway", 2);
            wrapper.AddInstance("Driver", 0);
            wrapper.AddInstance("Engine", 1);
            wrapper.AddShape(new TimerData { TimeId = 3, Source = "Engine" });
            wrapper.AddShape(new SequenceEventData { TimeId = 1, Source = "Driver", Dest = "Engine" });
            wrapper.AddShape(new SequenceFunctionData { TimeId = 2, Source = "Engine" });

            Assert.Equal(new object[] { "Driver", "Engine", "Gateway" }, wrapper.getInstances().ToArray());

            ArrayList shapes = wrapper.getShapes();
            shapes.Sort(new TimeIdComparer());
            Assert.IsType<SequenceEventData>(shapes[0]);
            Assert.IsType<SequenceFunctionData>(shapes[1]);
            Assert.IsType<TimerData>(shapes[2]);
        }

        [Fact]
        public void InstancesOfEqualOrderKeepTheirOrderAndTheViewGetsCopies()
        {
            MscModelWrapper wrapper = new MscModelWrapper();
            wrapper.AddInstance("ControlUnit_1_2", 1);
            wrapper.AddInstance("Driver", 1);
            wrapper.AddShape(new SequenceFunctionData { TimeId = 1 });

            // The view clears and sorts what it gets; the wrapper's chart stays as handed over.
            wrapper.getInstances().Clear();
            wrapper.getShapes().Clear();

            Assert.Equal(new object[] { "ControlUnit_1_2", "Driver" }, wrapper.getInstances().ToArray());
            Assert.Single(wrapper.getShapes());
        }
    }
}
