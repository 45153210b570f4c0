using System.Collections.Generic;
using Ixrano.Sdp.Circuit.User;
using Xunit;

namespace Circuit.Tests
{
    public class CircuitDiagramViewerTests
    {
        private static CircuitComponent Component(string name, Pin inPin, Pin outPin)
        {
            CircuitComponent component = new CircuitComponent();
            component.Name = name;
            component.InPinList = new List<Pin> { inPin };
            component.OutPinList = new List<Pin> { outPin };
            return component;
        }

        /// <summary>
        /// The viewer's wrapper types the components of the diagram it is given; a component's pins
        /// then go to the side its neighbour's type calls for.
        /// </summary>
        [Fact]
        public void EachComponentOfTheGivenDiagramIsTypedAndPlacedOnItsSide()
        {
            Pin ecuIn = new Pin("A1:1", "1.1", "", "", "", "");
            Pin sensorIn = new Pin("B1:1", "2.1", "", "", "", "");
            Pin sensorOut = new Pin("B1:2", "2.1", "", "", "", "");
            CircuitComponent ecu = Component("EMS", ecuIn, new Pin("A1:2", "1.1", "", "", "", ""));
            CircuitComponent connector = Component("X12", new Pin("X12:1", "3.1", "", "", "", ""), new Pin("X12:2", "3.1", "", "", "", ""));
            connector.setConnectorType(CircuitComponent.ConnectorType.CONN_REGULAR);
            CircuitComponent sensor = Component("B1", sensorIn, sensorOut);
            CircuitDiagram diagram = new CircuitDiagram();
            diagram.PrimaryECUServers.Add("EMS");
            diagram.Components.AddRange(new[] { ecu, connector, sensor });

            CircuitDiagramViewerModelWrapper wrapper = new CircuitDiagramViewerModelWrapper();
            wrapper.SetCircuitDiagram(diagram);

            Assert.Same(diagram, wrapper.CircuitDiagramInfo);
            Assert.Equal(CircuitComponent.ComponentType.ECU, ecu.Type);
            Assert.Equal(CircuitComponent.ComponentType.CONNECTOR, connector.Type);
            Assert.Equal(CircuitComponent.ComponentType.COMPONENT, sensor.Type);

            // Left of the ECU an input turns to face it; left of a connector an output turns back.
            sensor.swapPinsLeft(sensorIn, ecu);
            Assert.Equal(new[] { sensorOut, sensorIn }, sensor.OutPinList);
            sensor.swapPinsLeft(sensorOut, connector);
            Assert.Equal(new[] { sensorOut }, sensor.InPinList);
            Assert.Equal(new[] { sensorIn }, sensor.OutPinList);
        }
    }
}
