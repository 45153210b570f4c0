using System;
using System.IO;
using Ixrano.Sdp.Search.User;
using Xunit;

namespace UI.Tests
{
    public class SearchTests
    {
        /// <summary>View -> Search over the shipped catalogue: Find looks within the group chosen in the dialog, "*" within all.</summary>
        [Fact]
        public void FindLooksWithinTheChosenGroup()
        {
            var wrapper = new SearchModelWrapper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Search.xml"));
            wrapper.TypeActivated("Control unit");
            wrapper.GroupActivated("Cab");

            Assert.Equal(new[] { "ICL", "COO" }, wrapper.FindButtonClicked("Control unit", "*").ConvertAll(line => line.Substring(9, 3)));

            wrapper.GroupActivated("*");
            Assert.Equal(4, wrapper.FindButtonClicked("Control unit", "*").Count);
        }
    }
}
