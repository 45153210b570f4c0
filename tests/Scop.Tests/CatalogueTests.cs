/*
 * Saves a rear axle ratio collection into a new temp catalogue folder and loads it back, and
 * writes an element value into an XML document and reads it back.
 */
using System;
using System.IO;
using System.Xml;
using ScopCommon;
using Se.Ixrano.Buc.Data;
using Xunit;

namespace MIROTO.Tests.Scop
{
    public class CatalogueTests
    {
        [Fact]
        public void SavedCatalogueLoadsBack()
        {
            // A new GUID folder, ending in a separator, is used so that no earlier catalogue file
            // can be loaded.
            Common.XmlFilesCatalog = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            new RearaxleRatioCollection { new RearaxleRatio { VariantCode = "00022AV", Ratio = 3.08 } }.Save();

            Assert.Equal(3.08, RearaxleRatioCollection.Load()["00022AV"].Ratio);
        }

        [Fact]
        public void EmptyVehicleValueIsSavedAndReadBack()
        {
            var document = new XmlDataDocument();
            document.LoadXml("<Vehicle VehicleType=\"T1\"><Engine/></Vehicle>");
            var settings = new saveData();

            // The Engine element exists but is empty, so the value is written into an element that
            // is already there.
            settings.saveXmlElement(document, document.DocumentElement, "Engine", "DC13");

            Assert.Equal("DC13", settings.readXmlElement(document, document.DocumentElement, "Engine", ""));
        }
    }
}
