/*
 * Places a component with setLocation and checks its label, body and pin positions, then moves a
 * pin from the inputs to the outputs with swapPinsLeft.
 */
using System.Collections.Generic;
using System.Windows;
using Ixrano.Sdp.Circuit.User;
using Xunit;

namespace Circuit.Tests
{
    public class CircuitComponentTests
    {
        private static CircuitComponent Component(params Pin[] inPins)
        {
            CircuitComponent component = new CircuitComponent();
            component.Name = "K12";
            component.InPinList = new List<Pin>(inPins);
            component.OutPinList = new List<Pin>();
            return component;
        }

        [Fact]
        public void PlacingSpreadsInputsOnTheLeftEdgeAndOutputsOnTheRight()
        {
            Pin a = new Pin("X1:1", "3.2", "", "", "", "");
            Pin b = new Pin("X1:2", "3.2", "", "", "", "");
            Pin c = new Pin("X2:7", "3.2", "", "", "", "");
            CircuitComponent component = Component(a, b);
            component.OutPinList.Add(c);

            // The expected values fit a 30 × 18 label at (100, 50) and a 60 × 60 body just under
            // it at y = 68. Inputs sit on x = 100 and outputs on x = 100 + 60, spaced height /
            // (count + 1): the two inputs at 68 + 20 and 68 + 40, the one output at 68 + 30.
            component.setLocation(100, 50, 60);

            Assert.Equal(new Rect(100, 50, 30, 18), component.ComponentLabelRect);
            Assert.Equal(new Rect(100, 68, 60, 60), component.ComponentRect);
            Assert.Equal(new Point(100, 88), a.Location);
            Assert.Equal(new Point(100, 108), b.Location);
            Assert.Equal(new Point(160, 98), c.Location);
        }

        [Fact]
        public void NextToAnEcuAPinSwappedLeftMovesFromInputsToOutputsAndIsFoundByItsId()
        {
            Pin a = new Pin("X1:1", "3.2", "", "", "", "");
            CircuitComponent component = Component(a);

            component.swapPinsLeft(a, new CircuitComponent());

            Assert.Empty(component.InPinList);
            Assert.Same(a, component.OutPinList[0]);
            // Looking up "1" finds "X1:1", so the id is the part after the colon.
            Assert.Same(a, component.getPinFromId("1"));
        }
    }
}
