/*
 * Loads a temperature quantity from an XML resource file, converts values between its units and
 * checks the rounding helper. The resource paths are process-wide, hence the Settings collection.
 */
using System;
using System.IO;
using Ixrano.Sdp.Measurement;
using Xunit;

namespace Base.Tests
{
    [Collection("Settings")]
    public class MeasurementTests
    {
        [Fact]
        public void PhysicalQuantityFromTheDatabaseConvertsBetweenUnits()
        {
            var dir = Path.Combine(Path.GetTempPath(), "Measurement" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Resources.xml"),
                "<Resources><PhysicalQuantity Name='Temperature' NamePresentation='Temperature' StandardUnit='C'>" +
                "<Unit Name='C' NamePresentation='°C' Factor='1' Offset='0' />" +
                "<Unit Name='F' NamePresentation='°F' Factor='1.8' Offset='32' /></PhysicalQuantity></Resources>");
            ResourceFrameworkWrapper.FactoryWrapper.SetDataSourceRootPath(dir);
            ResourceFrameworkWrapper.FactoryWrapper.SetDataSource("Resources.xml");

            Factory.GetIBSManager().CreatePhysicalQuantity();
            var temperature = Factory.GetIBSManager().GetPhysicalQuantity("Temperature");

            // The results hold with the second unit as target, the third as source and each unit =
            // standard × Factor + Offset. So 100 °C gives 100 × 1.8 + 32 = 212 °F, and 99 °F gives
            // (99 − 32) / 1.8 = 37.2, returned as the long 37.
            Assert.Equal(212m, Factory.Convert(100m, temperature.Units["F"], temperature.StandardUnit));
            Assert.Equal(37L, Factory.Convert(99L, temperature.Units["C"], temperature.Units["F"]));
            Assert.Equal("°C", MeasurementHelper.GetDefaultUnitNamePresentation("Temperature"));
        }

        [Fact]
        public void RoundingGoesToTheNearestMultipleOfTheResolution()
        {
            // Value divided by resolution is rounded to a whole count: 1.2351 / 0.01 = 123.51 →
            // 124 → 1.24; 1.3 / 0.25 = 5.2 → 5 → 1.25; 4.9 / 2.5 = 1.96 → 2 → 5.0. Precision 9
            // absorbs floating error.
            Assert.Equal(1.24, MeasurementHelper.CalculateRounding(1.2351, 0.01), 9);
            Assert.Equal(1.25, MeasurementHelper.CalculateRounding(1.3, 0.25), 9);
            Assert.Equal(0.0, MeasurementHelper.CalculateRounding(0.06, 0.2), 9);
            Assert.Equal(5.0, MeasurementHelper.CalculateRounding(4.9, 2.5), 9);
        }
    }
}
