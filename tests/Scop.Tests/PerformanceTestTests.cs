/*
 * Builds a tiny encrypted component database in a fresh temporary folder and runs the Scop
 * simulations and readers against it. MakeDatabase writes each component file as plain text and
 * encrypts it with the test's key and IV. It then sets the static ParameterValue fields for key,
 * IV, database folder and error log, so the tests that read components all call it first and use
 * the folder from the latest call. The tests check gear names and per-gear results, the error code
 * for a missing cab file, the exception for a malformed ratio, the warnings reader and
 * one-dimensional interpolation.
 */
using System;
using System.IO;
using System.Linq;
using Ixrano.Scop;
using Ixrano.Scop.CommonPar;
using Ixrano.Scop.Encryption;
using Ixrano.Scop.Errors;
using Ixrano.Scop.IO;
using Ixrano.Scop.ScopMath;
using Xunit;

namespace MIROTO.Tests.Scop
{
    public class PerformanceTestTests
    {
        // A test key of the test's own, handed to ScopCommon the way a host does; the product's key stays a placeholder.
        static readonly byte[] Key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
        static readonly byte[] IV = Enumerable.Range(100, 16).Select(i => (byte)i).ToArray();

        // One engine, a two-gear gearbox (row 0 is reverse), a drive axle and a cab, in the component files' own layout.
        static string MakeDatabase(bool withCab)
        {
            // Format "N" gives 32 hex digits with no dashes, so every call gets its own folder;
            // the trailing separator matters because file paths are built by plain concatenation.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            Write(dir, "SCOPEngine.dat", "Engines\n*;EN1\nPP;x;0;DC13;Euro6;DC13;0;ECU1\n6;12,7;3;1200;2500;0,5\n1900;400;x;x;EB1\n600;1;2400\n3\n1000;200\n1500;300\n2000;350\n*;END\n");
            Write(dir, "ExhaustBrake.dat", "Brakes\n*;EB1\n0;0;0\n1000;50;100\n2000;100;200\n*;END\n");
            Write(dir, "SCOPGearBox.dat", "PP,GB1,GRS2,1,x,R1,60000,x,2500,00111Z\n");
            Write(dir, "SCOPGearBoxRatios.dat", "Ratios\n*;R1\nx;2;0;1;1\nR;-10;1;0;2500\n1;10;1;0;2500\n2;5;1;0;2500\n*;END\n");
            Write(dir, "RearAxles.dat", "Axles\n*;AX1\nx;x;R780;2500;0,97\n3,08;13000;60000;0;PP\n*;END\n");
            if (withCab)
                Write(dir, "ScopRadiator.dat", "Cabs\n*;00042H\nx\n1;400\n*;END\n");
            // The key and IV are stored as space-separated decimal bytes, so the key reads "1 2 3
            // … 32".
            ParameterValue.DBTal = string.Join(" ", Key);
            ParameterValue.DBIV = string.Join(" ", IV);
            ParameterValue.PATH_TO_DATABASE = dir;
            ParameterValue.PATH_TO_ERROR_LOGG = dir + "Scoplog.txt";
            return dir;
        }

        /// <summary>
        /// The plain text is kept beside the output under a ".txt" suffix, and the encrypted copy
        /// takes the bare name, for example SCOPGearBox.dat.
        /// </summary>
        static void Write(string dir, string name, string text)
        {
            File.WriteAllText(dir + name + ".txt", text);
            RijndaelSample.EncryptTextToFile(dir + name + ".txt", dir + name, Key, IV);
        }

        /// <summary>
        /// RatioFinalGear is a string, here formatted with the current culture.
        /// </summary>
        static InVariables Truck()
        {
            return new InVariables
            {
                TruckOrBus = true, TotalMass = 40, DriveAxleWeigth = 11.5, AirResistanceCoeff = 0.6, FrontalArea = 10,
                NumberOfWheels = 10, FuelDensity = 835, AmbientTemp = 20, TireRadius = 0.5, RatioFinalGear = 3.08.ToString(),
                EngineType = "EN1", GearBoxType = "GB1", RearAxle = "AX1", RoadGradientPercent = 10, RpmStart = 1000, RpmStop = 1800
            };
        }

        [Fact]
        public void HillTestGivesRpmAndSpeedPerGear()
        {
            string dir = MakeDatabase(true);
            // This call passes the log path explicitly; the other tests use the constructor
            // without it.
            HillTest test = new HillTest(Truck(), dir + "Scoplog.txt");
            double[][] result = test.Simulation();

            Assert.Equal(0, test.getErrorCode());
            Assert.Equal(new[] { "R", "1", "2" }, test.GetGearNames());
            // Although the gear names include R, the first result row lists only gears 1 and 2.
            Assert.Equal(new double[] { 1, 2 }, result[0]);
            // The speed check converts rpm to km/h: at 1500 rpm, 1500 × 0.5 × π / 30 ≈ 78.54,
            // divided by 10 × 3.08 = 30.8 gives ≈ 2.55, and × 3.6 gives ≈ 9.18, compared to six
            // decimals.
            Assert.True(result[1][0] > 1000 && result[1][0] < 2000);
            // Speed in km/h from rpm, tyre radius, gear and final ratio.
            Assert.Equal(result[1][0] * 0.5 * Math.PI / 30 / (10 * 3.08) * 3.6, result[2][0], 6);
        }

        [Fact]
        public void AccelerationTestTakesLongerInTheHigherGear()
        {
            MakeDatabase(true);
            AccelerationTest test = new AccelerationTest(Truck());
            double[][] result = test.Simulation();

            Assert.Equal(0, test.getErrorCode());
            Assert.Equal(new[] { "R", "1", "2" }, test.GetGearNames());
            // Unlike the hill test, the acceleration result row includes gear 0.
            Assert.Equal(new double[] { 0, 1, 2 }, result[0]);
            Assert.True(result[1][1] > 0);
            // Row 1 holds one time per gear; second gear must take longer than the first, which
            // must take a positive time.
            Assert.True(result[1][2] > result[1][1]);
        }

        [Fact]
        public void MissingCabFileGivesNoCabFound()
        {
            MakeDatabase(false);
            HillTest test = new HillTest(Truck());

            // The missing cab is reported through the error code after construction, and
            // Simulation then returns an empty array rather than throwing.
            Assert.Equal((int)errorCodes.NoCabFound, test.getErrorCode());
            Assert.Empty(test.Simulation());
        }

        [Fact]
        public void MalformedGearRatioGivesAnError()
        {
            string dir = MakeDatabase(true);
            // Only the second field of gear 2's row changes, from 5 to x; the reader reports this
            // as a missing gearbox, not as a parse error.
            Write(dir, "SCOPGearBoxRatios.dat", "Ratios\n*;R1\nx;2;0;1;1\nR;-10;1;0;2500\n1;10;1;0;2500\n2;x;1;0;2500\n*;END\n");
            ComponentNotFoundException e = Assert.Throws<ComponentNotFoundException>(() => GetData.ReadGearBoxData("GB1", Truck().AutomaticGearboxApplication));
            Assert.Equal(errorCodes.NoGearBoxFound, e.errorCode);
        }

        [Fact]
        public void WarningsFileIsReadToItsLastLine()
        {
            string dir = MakeDatabase(true);
            // The warnings file is written unencrypted, exactly as given.
            File.WriteAllText(dir + "Varnings.dat", "W1;Too heavy;mass;101\nW2;Too slow;speed;102\n");

            Assert.Equal(new[] { "W1", "W2" }, GetData.GetAllWarnings().Select(w => w.warningCode));
        }

        [Fact]
        public void OneDimensionInterpolatesAndClampsExtrapolation()
        {
            // At x = 5, halfway, the result is 150; at x = 30, with the flag set, it is 300, not
            // the 400 a straight extension of the line would give.
            double[] f = { 100, 200 }, x = { 0, 10 };
            Assert.Equal(150, Ipol.OneDimension(f, x, 5, false));
            Assert.Equal(300, Ipol.OneDimension(f, x, 30, true));
        }
    }
}
