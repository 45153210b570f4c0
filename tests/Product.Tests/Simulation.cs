/*
 * Fixture built once for all tests of the Simulation collection: it writes two temporary resource
 * files, adds their paths and those of Ecu.xml and Product.xml beside the test assembly to the
 * application settings, then has the measurement manager create its physical quantities. The
 * settings are all added before that call.
 */
using System;
using System.IO;
using System.Linq;
using Ixrano.Sdp.ApplicationFramework;
using Xunit;

namespace Product.Tests
{
    /// <summary>
    /// The resource databases the product and ECU components read: the shipped Product and ECU
    /// databases, the physical quantities they name and empty SCOMM error code lists.
    /// </summary>
    [CollectionDefinition("Simulation")]
    public class Simulation : ICollectionFixture<Simulation>
    {
        public Simulation()
        {
            // A GUID in the name keeps the files of separate runs apart.
            string measurement = Path.Combine(Path.GetTempPath(), "ProductMeasurement" + Guid.NewGuid().ToString("N") + ".xml");
            // Every quantity has km/h as its only unit, with factor 1 and offset 0, so a value
            // such as 100 stays 100.
            File.WriteAllText(measurement, "<Resources>" +
                string.Concat(new[] { "NoUnit", "Ratio", "Voltage", "Time", "Speed", "RotationalSpeed" }.Select(q =>
                    "<PhysicalQuantity Name='" + q + "' NamePresentation='" + q + "' StandardUnit='km/h'><Unit Name='km/h' NamePresentation='km/h' Factor='1' Offset='0' /></PhysicalQuantity>")) +
                "</Resources>");
            string scomm = Path.Combine(Path.GetTempPath(), "ProductScomm" + Guid.NewGuid().ToString("N") + ".xml");
            // The error code lists are declared but hold no codes.
            File.WriteAllText(scomm, "<Resources><ExternalErrorCodeList Name='SCOMM' /><ExternalErrorCodeList Name='SCOMM_GROUP' /><InternalErrorCodeList Name='SCOMM' /></Resources>");
            var settings = PropertiesHandler.CurrentSdp3ApplicationConfig.AppSettings.Settings;
            settings.Add("Measurement_Datasource", measurement);
            settings.Add("SCOMM_Datasource", scomm);
            settings.Add("ECUDatasource", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ecu.xml"));
            settings.Add("ProductDatasource", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Product.xml"));
            Ixrano.Sdp.Measurement.Factory.GetIBSManager().CreatePhysicalQuantity();
        }
    }
}
