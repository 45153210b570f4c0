/*
 * Each assertion passes the result of ViewOf straight to CreateWrapper, so one line checks both
 * that the place has a view and which wrapper type that view gets.
 */
using Ixrano.Sdp.Circuit.User;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.Job.UI;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFunction.User;
using Xunit;

namespace JobUI.Tests
{
    /// <summary>
    /// The places of a Check job screen (CheckProduct.xaml) and the model wrapper of the view that
    /// JobPresenter.ShowJob puts into each, one place per component.
    /// </summary>
    public class JobScreenPlacesTests
    {
        [Fact]
        public void EachComponentsViewIsCreatedWithItsWrapperForItsPlace()
        {
            // The strings are place names as the screen names them; only the wrapper type is
            // checked, not its content.
            Assert.IsType<VehicleIdentificationModelWrapper>(JobPresenter.CreateWrapper(JobPresenter.ViewOf("piVehicleIdentification")));
            Assert.IsType<SopsRevisionModelWrapper>(JobPresenter.CreateWrapper(JobPresenter.ViewOf("piSopsRevision")));
            Assert.IsType<FunctionalNavigatorModelWrapper>(JobPresenter.CreateWrapper(JobPresenter.ViewOf("functionalNavigator")));
            Assert.IsType<CircuitDiagramViewerModelWrapper>(JobPresenter.CreateWrapper(JobPresenter.ViewOf("showComponents")));
            Assert.IsType<CircuitDescModelWrapper>(JobPresenter.CreateWrapper(JobPresenter.ViewOf("circuitShowIO")));
            Assert.IsType<FunctionalDiagramModelWrapper>(JobPresenter.CreateWrapper(JobPresenter.ViewOf("functionalDiagram")));
            Assert.IsType<FunctionTestModelWrapper>(JobPresenter.CreateWrapper(JobPresenter.ViewOf("ufControlTab")));
            Assert.IsType<ServerTestModelWrapper>(JobPresenter.CreateWrapper(JobPresenter.ViewOf("serverTest")));
            // showPinList has no view: ViewOf returns null, so no wrapper is built for it.
            Assert.Null(JobPresenter.ViewOf("showPinList"));
        }
    }
}
