/*
 * Checks which fault codes the view filter lets through; FilterItem returns true to show an item.
 */
using System;
using Ixrano.Sdp.ECU.UI;
using Ixrano.Sdp.ECU.User;
using Xunit;

namespace ECUUI.Tests
{
    /// <summary>
    /// The filter behind showDTCs' "Show inactive" and "Show secondary" check boxes, on the fault
    /// codes the ECU component reads.
    /// </summary>
    public class FaultCodeFilterTests
    {
        private static unsafe DTC Code(bool isActive, bool isPrimary)
        {
            return new DTC(1, 1, "1", "1", "1", "Heading", "", "", "", "", "", DateTime.MinValue, DateTime.MinValue,
                           "EMS", isActive, isPrimary, false, null, null, null);
        }

        [Fact]
        public void FilterHidesInactiveAndSecondaryCodesOnlyWhenAsked()
        {
            // With FilterInActive, an inactive primary code is hidden and an active secondary one
            // is shown; with FilterSecondary it is the other way round.
            var filter = new UFViewFilter { FilterInActive = true, FilterSecondary = false };
            Assert.False(filter.FilterItem(Code(false, true)));
            Assert.True(filter.FilterItem(Code(true, false)));

            filter = new UFViewFilter { FilterInActive = false, FilterSecondary = true };
            Assert.True(filter.FilterItem(Code(false, true)));
            Assert.False(filter.FilterItem(Code(true, false)));
        }

        [Fact]
        public void FilterHidesItemsThatAreNoFaultCodes()
        {
            // A plain string is not a fault code and is hidden under default settings.
            Assert.False(new UFViewFilter().FilterItem("P0100"));
        }
    }
}
