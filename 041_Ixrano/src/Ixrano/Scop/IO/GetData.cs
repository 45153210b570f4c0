/*
 * Loads vehicle component data (tires, drive configuration, fuel, gearboxes, torque converters,
 * drive axles, road surfaces, topography, engines, retarders, engine maps, exhaust brake,
 * radiators, transfer boxes, warnings) from files under ParameterValue.PATH_TO_DATABASE. Most
 * readers call SaveData, which decrypts a whole file with RijndaelSample and returns the lines of
 * one record found by id. Each reader then splits those lines on ';' and parses numbers with the
 * shared culture field. ReadGearBoxData first locates its row through FindGearBox, and the
 * converterTyp it stores is the key ReadConverterData needs later. ReadEngineData in turn calls
 * GetExhaustBrake and ReadEngineLandscape, which groups map points by engine speed and sorts them
 * through SortEngineLandScape.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ixrano.Scop.Encryption;
using Ixrano.Scop.Errors;
using Ixrano.Scop.CommonPar;

namespace Ixrano.Scop.IO
{
	public class GetData
	{
		/// <summary>
		/// Shared by nearly every parse below, so file numbers are read with Swedish formatting,
		/// where the decimal separator is a comma; passing false ignores user overrides, so parsing
		/// does not depend on the machine's regional settings.
		/// </summary>
		private static System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("sv-SE", false);

		#region variables from FPC
		/// <summary>
		/// Looks up the trimmed dimension code in ScoptireDim.dat and returns field 1 of the
		/// record's first line as the radius; an id with no record ends in an exception from
		/// SaveData.
		/// </summary>
		public static double getTireRadiusFromDimFPC(string dimensionFPC)
		{
			dimensionFPC = dimensionFPC.Trim();
			double tireRadius;
			ArrayList lines = GetData.SaveData(dimensionFPC, "ScoptireDim.dat");
			string line = (string)lines[0];
			string[] words = line.Split(';');
			tireRadius = Convert.ToDouble(words[1], culture);
			return tireRadius;
		}

		/// <summary>
		/// Field 2 of the first record line goes through Convert.ToBoolean, so the file must hold
		/// the text "True" or "False" (any case); a digit such as "1" throws FormatException.
		/// </summary>
		public static bool hasFrontWheelDrive(string konfigurationFPC)
		{
			konfigurationFPC = konfigurationFPC.Trim();
			bool frontWheelDrive;
			ArrayList lines = GetData.SaveData(konfigurationFPC, "ScopKonfiguration.dat");
			string line = (string)lines[0];
			string[] words = line.Split(';');
			frontWheelDrive = Convert.ToBoolean(words[2]);
			return frontWheelDrive;
		}
		#endregion

		#region other get functions
		/// <summary>
		/// The record key is the string form of FuelTypeSpecific; fields 1 to 3 of the first record
		/// line fill the group, density and energy content on the passed object, which is then
		/// returned.
		/// </summary>
		public static fuelProperties ReadFuelData(fuelProperties usedFuel)
		{
			ArrayList lines;
			lines = GetData.SaveData(Convert.ToString(usedFuel.FuelTypeSpecific), "fuel.dat");
			string line = (string)lines[0];
			string[] words = line.Split(';');
			usedFuel.FuelGroup = Convert.ToInt32(words[1], culture);
			usedFuel.densityForSpecificFuelType = Convert.ToDouble(words[2], culture);
			usedFuel.energyContentForSpecificFuelType = Convert.ToDouble(words[3], culture);

			return usedFuel;
		}

		/// <summary>
		/// Two files are involved: the row found by FindGearBox in SCOPGearBox.dat supplies
		/// availability, name, type, limits, retarder code and, in field 5, the key of the ratio
		/// record in SCOPGearBoxRatios.dat, whose first line holds gear counts and split ratios and
		/// whose next numberOfGears+1 lines hold one gear each.
		/// </summary>
		public static GearboxData_str ReadGearBoxData(string gearboxFPC, automaticGearboxApplication AutomaticGearboxApplication)
		{
			GearboxData_str gearboxData_str = new GearboxData_str();

			int gearRatioRow;
			string[] gearBoxLine1;
			string[] gearBoxLine2;

			string[] secundaryData = FindGearBox(gearboxFPC, "SCOPGearBox.dat");
			// A null from FindGearBox means no line of SCOPGearBox.dat had this code in its second
			// comma-separated field.
			if (secundaryData == null)
			{
				throw new ComponentNotFoundException(errorCodes.NoGearBoxFound, "gearbox " + gearboxFPC + " was found");
			}

			ArrayList lines;
			string line;
			string gearBoxName;
			// Any failure of SaveData, such as a missing file or missing ratio record, becomes a
			// ComponentNotFoundException with NoGearBoxFound.
			try
			{
				lines = GetData.SaveData(secundaryData[5], "SCOPGearBoxRatios.dat");
				gearBoxName = secundaryData[2];
			}
			catch
			{
				throw new ComponentNotFoundException(errorCodes.NoGearBoxFound, "The main gearbox for " + gearboxFPC + " was not found");
			}


			line = (string)lines[0];
			gearBoxLine2 = line.Split(';');

			// Field 0 is a two-character availability code: the first character is for trucks, the
			// second for buses, each decoded by checkAvability.
			gearboxData_str.AvailabilityTruck = checkAvability(secundaryData[0][0]);
			gearboxData_str.AvailabilityBus = checkAvability(secundaryData[0][1]);
			gearboxData_str.numberOfGears = Convert.ToInt16(gearBoxLine2[1]);
			gearboxData_str.nrOfCrawlers = Convert.ToInt16(gearBoxLine2[2]);
			gearboxData_str.splitLowRatio = Convert.ToDouble(gearBoxLine2[3], culture);
			gearboxData_str.splitHighRatio = Convert.ToDouble(gearBoxLine2[4], culture);
			gearboxData_str.maxGWT = Convert.ToDouble(secundaryData[6], culture);
			gearboxData_str.maxTorque = Convert.ToDouble(secundaryData[8], culture);
			gearboxData_str.gearboxType = Convert.ToInt16(secundaryData[3]);
			gearboxData_str.gearBoxName = gearBoxName;
			double converterMultiplyer;

			// Only type 2 sets converterTyp, which ReadConverterData needs, and a multiplier that
			// scales every gear ratio; it is parsed with en-gb, so it uses a dot decimal, e.g.
			// "1.5" turns a file ratio of 3,2 into 4.8. Every other type keeps the ratios
			// unchanged.
			if (gearboxData_str.gearboxType == 2)
			{
				gearboxData_str.converterTyp = secundaryData[12];
				converterMultiplyer = Convert.ToDouble(secundaryData[11], new System.Globalization.CultureInfo("en-gb", false));
			}
			else
			{
				converterMultiplyer = 1;
			}

			// The loop below runs from 0 to numberOfGears inclusive, so each array gets one extra
			// slot; e.g. 12 gears needs 13 gear lines, lines[1] through lines[13].
			gearboxData_str.gearBoxRatios = new double[gearboxData_str.numberOfGears + 1];
			gearboxData_str.gearNames = new string[gearboxData_str.numberOfGears + 1];
			gearboxData_str.efficiencyModel = new int[gearboxData_str.numberOfGears + 1];
			gearboxData_str.backupLossRatio = new double[gearboxData_str.numberOfGears + 1];
			gearboxData_str.maxTorqueWithoutReduction = new double[gearboxData_str.numberOfGears + 1];

			try
			{
				// Field 4 of a gear line is the default maximum-torque column; for a gearbox whose
				// name contains "GA" the column moves to 4 + (2 - the integer value of
				// AutomaticGearboxApplication), e.g. value 0 reads field 6 and value 2 stays on
				// field 4.
				int rowForMaxTorque = 4;

				if (gearBoxName.Contains("GA"))
				{
					rowForMaxTorque = rowForMaxTorque + (2 - (int)AutomaticGearboxApplication);
				}

				for (gearRatioRow = 0; gearRatioRow <= gearboxData_str.numberOfGears; gearRatioRow++)
				{
					line = (string)lines[gearRatioRow + 1];
					gearBoxLine1 = line.Split(';');
					gearboxData_str.efficiencyModel[gearRatioRow] = short.Parse(gearBoxLine1[2]);
					gearboxData_str.gearBoxRatios[gearRatioRow] = double.Parse(gearBoxLine1[1], culture) * converterMultiplyer;
					gearboxData_str.gearNames[gearRatioRow] = gearBoxLine1[0];
					gearboxData_str.maxTorqueWithoutReduction[gearRatioRow] = double.Parse(gearBoxLine1[rowForMaxTorque], culture);

					// Only efficiency model 5 reads a backup loss ratio from field 3; for all
					// other gears that slot stays 0.
					if (gearboxData_str.efficiencyModel[gearRatioRow] == 5)
					{
						gearboxData_str.backupLossRatio[gearRatioRow] = double.Parse(gearBoxLine1[3], culture);
					}
				}
			}
			catch
			{
				throw new ComponentNotFoundException(errorCodes.NoGearBoxFound, "Gearbox " + gearboxFPC + " unable to read correctly");
			}
			// The retarder flag is true for every field-9 value except the exact code "00111Z".
			gearboxData_str.retarder = (secundaryData[9] != "00111Z");
			return gearboxData_str;
		}

		public static ConverterData_str ReadConverterData(GearboxData_str gearboxData_str)
		{
			ConverterData_str converterData_str = new ConverterData_str();

			string isearchID = gearboxData_str.converterTyp;
			string filename = "converter.dat";
			try
			{

				ArrayList lines = GetData.SaveData(isearchID, filename);

				converterData_str.converterType = (string)lines[0];

				//speedRatio
				string line = (string)lines[1];
				string[] words = line.Split(';');
				converterData_str.speedRatio = new double[words.Length];
				for (int i = 0; i < words.Length; i++)
				{
					converterData_str.speedRatio[i] = double.Parse(words[i], culture);
				}
				//A
				line = (string)lines[3];
				words = line.Split(';');
				converterData_str.a = new double[words.Length];
				for (int i = 0; i < words.Length; i++)
				{
					converterData_str.a[i] = double.Parse(words[i], culture);
				}
				//B
				line = (string)lines[4];
				words = line.Split(';');
				converterData_str.b = new double[words.Length];
				for (int i = 0; i < words.Length; i++)
				{
					converterData_str.b[i] = double.Parse(words[i], culture);
				}
				//TR
				line = (string)lines[2];
				words = line.Split(';');
				converterData_str.TR = new double[words.Length];
				for (int i = 0; i < words.Length; i++)
				{
					converterData_str.TR[i] = double.Parse(words[i], culture);
				}
			}
			catch
			{
				throw new ComponentNotFoundException(errorCodes.NoConverterFound, "Converter " + isearchID + " not found");
			}
			return converterData_str;
		}

		/// <summary>
		/// Unlike SaveData, this scans comma-separated lines and compares field 1 with FPCcode
		/// exactly (no trimming, case-sensitive); the first matching line is returned whole as its
		/// fields.
		/// </summary>
		public static string[] FindGearBox(string FPCcode, string fileName)
		{
			bool gearBoxIsFound = false;
			string[] gearBoxLine = null;

			// The key string is split on spaces and its first 32 tokens are each parsed as a
			// decimal byte (0 to 255); fewer tokens throw IndexOutOfRangeException. The IV below
			// follows the same rule with 16 tokens.
			string keyTal = ParameterValue._DBTal;
			string[] keyTalWords = keyTal.Split(' ');
			byte[] DBTal = new byte[32];
			for (int i = 0; i < 32; i++)
			{
				DBTal[i] = Convert.ToByte(keyTalWords[i]);
			}

			string iv = ParameterValue._DBIV;
			string[] ivWords = iv.Split(' ');
			byte[] DBIV = new byte[16];
			for (int i = 0; i < 16; i++)
			{
				DBIV[i] = Convert.ToByte(ivWords[i]);
			}

			string decryptedfile;
			decryptedfile = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + fileName, DBTal, DBIV);

			System.IO.StringReader reader = new System.IO.StringReader(decryptedfile);

			string line;
			// The loop stops at the first match, so later lines with the same code are never seen.
			while ((!gearBoxIsFound) && (null != (line = reader.ReadLine())))
			{
				gearBoxLine = line.Split(',');
				if (gearBoxLine[1].Equals(FPCcode))
				{
					gearBoxIsFound = true;
				}
			}
			// When no line matches, gearBoxLine still holds the fields of the last line read, so
			// it is reset to give the caller null.
			if (!gearBoxIsFound) gearBoxLine = null;
			return gearBoxLine;
		}

		/// <summary>
		/// The final gear ratio comes from vehicle.RatioFinalGear: null gives 1, a number is parsed
		/// with the thread's current culture (not the shared sv-SE field), and any other text goes
		/// to ConvertData.GetRearAxelRatio. The axle record's first line gives name, maximum torque
		/// and efficiency. Each following line gives ratio, maximum load, maximum GTW and minimum
		/// traction force, plus a two-character availability code in field 4.
		/// </summary>
		public static RearAxleData_str ReadDriveAxleData(InVariables vehicle, List<Availablity_str> showThis)
		{
			double RatioFinalGear;
			ConvertData conversion = new ConvertData();
			double myresult;
			if (vehicle.RatioFinalGear != null)
			{
				if (double.TryParse(vehicle.RatioFinalGear, out myresult))
				{
					RatioFinalGear = myresult;
				}
				else
				{
					RatioFinalGear = conversion.GetRearAxelRatio(vehicle.RatioFinalGear);
				}
			}
			else
			{
				RatioFinalGear = 1;
			}
			RearAxleData_str rearAxleData_str = new RearAxleData_str();
			int lineNum;
			string[] words;
			string line;
			ArrayList lines;
			try
			{
				// Front-wheel-drive vehicles read their axle from RearAxelsForAllWheelDrive.dat,
				// all others from RearAxles.dat; a read failure is shown in a message box and then
				// rethrown unchanged.
				if (vehicle.FrontWheelDrive)
				{
					lines = GetData.SaveData(vehicle.RearAxle, "RearAxelsForAllWheelDrive.dat");
				}
				else
				{
					lines = GetData.SaveData(vehicle.RearAxle, "RearAxles.dat");
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message + e.StackTrace);
				throw;
			}
			line = (string)lines[0];
			words = line.Split(';');
			rearAxleData_str.name = words[2];
			rearAxleData_str.driveAxleMaxTorque = Convert.ToInt16(words[3]);
			rearAxleData_str.driveAxleEfficiency = Convert.ToDouble(words[4], culture);
			rearAxleData_str.numberOfRatios = 0;

			#region count number of useful rows
			// First pass only counts the lines whose availability is in showThis, so the arrays
			// below get exactly that length. TruckOrBus true uses the first character of field 4,
			// false the second; an unknown character makes checkAvability throw.
			if (vehicle.TruckOrBus)
			{
				for (lineNum = 0; lineNum < lines.Count - 1; lineNum++)
				{
					line = (string)lines[lineNum + 1];
					words = line.Split(';');
					if (showThis.Contains(checkAvability(Convert.ToChar(words[4].Substring(0, 1)))))
					{
						rearAxleData_str.numberOfRatios = rearAxleData_str.numberOfRatios + 1;
					}
				}
			}
			else
			{
				for (lineNum = 0; lineNum < lines.Count - 1; lineNum++)
				{

					line = (string)lines[lineNum + 1];
					words = line.Split(';');
					if (showThis.Contains(checkAvability(Convert.ToChar(words[4].Substring(1, 1)))))
					{
						rearAxleData_str.numberOfRatios = rearAxleData_str.numberOfRatios + 1;
					}
				}
			}
			#endregion
			rearAxleData_str.driveAxleRatios = new double[rearAxleData_str.numberOfRatios];
			rearAxleData_str.driveAxleMaxLoads = new double[rearAxleData_str.numberOfRatios];
			rearAxleData_str.driveAxleMaxGTW = new double[rearAxleData_str.numberOfRatios];
			rearAxleData_str.minTractionForce = new double[rearAxleData_str.numberOfRatios];

			// Second pass fills the arrays with the same filter, using realLine as a packed index;
			// truck ratios are rounded to two decimals (3.4167 becomes 3.42) while bus ratios are
			// kept as read.
			if (vehicle.TruckOrBus)
			{
				int realLine = 0;
				for (lineNum = 0; lineNum < lines.Count - 1; lineNum++)
				{
					line = (string)lines[lineNum + 1];
					words = line.Split(';');
					if (showThis.Contains(checkAvability(Convert.ToChar(words[4].Substring(0, 1)))))
					{
						rearAxleData_str.driveAxleRatios[realLine] = System.Math.Round(double.Parse(words[0], culture), 2);
						rearAxleData_str.driveAxleMaxLoads[realLine] = double.Parse(words[1], culture);
						rearAxleData_str.driveAxleMaxGTW[realLine] = double.Parse(words[2], culture);
						rearAxleData_str.minTractionForce[realLine] = double.Parse(words[3], culture);
						realLine++;
					}
				}
			}
			else
			{
				int realLine = 0;
				for (lineNum = 0; lineNum < lines.Count - 1; lineNum++)
				{
					line = (string)lines[lineNum + 1];
					words = line.Split(';');
					if (showThis.Contains(checkAvability(Convert.ToChar(words[4].Substring(1, 1)))))
					{
						rearAxleData_str.driveAxleRatios[realLine] = double.Parse(words[0], culture);
						rearAxleData_str.driveAxleMaxLoads[realLine] = double.Parse(words[1], culture);
						rearAxleData_str.driveAxleMaxGTW[realLine] = double.Parse(words[2], culture);
						rearAxleData_str.minTractionForce[realLine] = double.Parse(words[3], culture);
						realLine++;
					}
				}
			}

			rearAxleData_str.ratioFinalGear = RatioFinalGear;

			// If the filter left no ratios and showThis had fewer than three entries, the axle is
			// read again accepting Primary, Secundary and History; that retry list has three
			// entries, so recursion stops after one retry. Deleted lines are never accepted by it,
			// and a caller list of three or more entries gets empty arrays back.
			if (rearAxleData_str.driveAxleRatios.Length == 0 && showThis.Count < 3)
			{
				List<Availablity_str> tempShowThis = new List<Availablity_str>();
				tempShowThis.Add(Availablity_str.Primary);
				tempShowThis.Add(Availablity_str.Secundary);
				tempShowThis.Add(Availablity_str.History);
				rearAxleData_str = ReadDriveAxleData(vehicle, tempShowThis);
			}

			return rearAxleData_str;
		}

		/// <summary>
		/// A lookup failure and a parse failure raise the same NoRoadSurfaceFound error but with
		/// different messages, because the two steps are in separate try blocks.
		/// </summary>
		public static RoadData_str ReadRoadTypes(string roadType)
		{
			string filename;
			ArrayList lines;
			RoadData_str roadData_str = new RoadData_str();
			try
			{
				filename = "roads.dat";
				lines = GetData.SaveData(roadType, filename);
			}
			catch
			{
				throw new ComponentNotFoundException(errorCodes.NoRoadSurfaceFound, "Surface " + roadType + " not found");
			}

			try
			{
				string[] words;
				string line;
				line = (string)lines[0];
				words = line.Split(';');
				roadData_str.Id = roadType;
				roadData_str.languageId = Convert.ToInt32(words[0]);
				roadData_str.tractionClassSurface = double.Parse(words[1], culture);
				roadData_str.cr1 = double.Parse((string)lines[1], culture);
				roadData_str.cr2 = double.Parse((string)lines[2], culture);
				roadData_str.frictionCoef = double.Parse((string)lines[3], culture);
			}
			catch
			{
				throw new ComponentNotFoundException(errorCodes.NoRoadSurfaceFound, "Surface " + roadType + " unable to read correctly");
			}
			return roadData_str;
		}

		/// <summary>
		/// Direction 3, the round trip, is the default.
		/// </summary>
		public static Topography_str ReadTopography(string roadId)
		{
			return ReadTopography(roadId, 3);
		}

		public static Topography_str ReadTopography(string roadId, int direction)
		{
			Topography_str topography_str = new Topography_str();
			string line;
			string[] words;
			string filename = "ScopTopography.dat";
			int firstLine;
			try
			{
				ArrayList lines = GetData.SaveData(roadId, filename);
				firstLine = 4;
				line = (string)lines[0];
				words = line.Split(';');
				topography_str.name = words[2];
				topography_str.TractionClass = new double[2];
				topography_str.TractionClass[0] = Convert.ToDouble(words[3], culture);
				topography_str.TractionClass[1] = Convert.ToDouble(words[4], culture);
				line = (string)lines[1];
				words = line.Split(';');
				topography_str.startStopHight = new double[2];
				topography_str.startStopHight[0] = Convert.ToDouble(words[1], culture);
				topography_str.startStopHight[1] = Convert.ToDouble(words[2], culture);
				topography_str.roadLength = Convert.ToDouble(words[0], culture);
				topography_str.direction = direction;
				double heightIncreace;
				// Computed before direction 3 overwrites the stop height and doubles the length,
				// so it uses the one-way values; e.g. start 100, stop 150, length 5 gives 50 / 50
				// = 1.0, added to each forward value and subtracted from each negated one.
				heightIncreace = (topography_str.startStopHight[1] - topography_str.startStopHight[0])
					/ (topography_str.roadLength * 10);
				// For the round trip the array is twice the point count, the end height equals the
				// start and the length doubles; e.g. six record lines give two points and four
				// columns.
				if (direction == 3)
				{
					topography_str.topography = new double[3, (lines.Count - firstLine) * 2];
					topography_str.startStopHight[1] = topography_str.startStopHight[0];
					topography_str.roadLength = topography_str.roadLength * 2;
				}
				else
				{
					topography_str.topography = new double[3, lines.Count - firstLine];
				}
				if ((direction == 1) || (direction == 3))
				{
					for (int i = firstLine; i < lines.Count; i++)
					{
						line = (string)lines[i];
						words = line.Split(';');
						double d = Convert.ToDouble(words[0], culture);
						topography_str.topography[1, i - firstLine] = (Convert.ToDouble(words[0], culture) + heightIncreace);
						topography_str.topography[2, i - firstLine] = Convert.ToDouble(words[1], culture);
					}
				}
				if (direction == 2)
				{
					for (int i = firstLine; i < lines.Count; i++)
					{
						line = (string)lines[i];
						words = line.Split(';');
						double d = Convert.ToDouble(words[0], culture);
						topography_str.topography[1, i - firstLine] = (Convert.ToDouble(words[0], culture) * -1 - heightIncreace);
						topography_str.topography[2, i - firstLine] = Convert.ToDouble(words[1], culture);
					}
				}
				// The return half is written at offset lines.Count - firstLine, right after the
				// forward half, with the points in the same order as the file.
				if (direction == 3)
				{
					for (int i = firstLine; i < lines.Count; i++)
					{
						line = (string)lines[i];
						words = line.Split(';');
						topography_str.topography[1, i - firstLine + (lines.Count - firstLine)] =
						  Convert.ToDouble(words[0], culture) * -1 - heightIncreace;
						topography_str.topography[2, i - firstLine + (lines.Count - firstLine)] = Convert.ToDouble(words[1], culture);
					}
				}
			}
			catch
			{
				throw new ComponentNotFoundException(errorCodes.NoTopographyFound, "Road " + roadId + " not Found");
			}
			return topography_str;
		}

		/// <summary>
		/// Decrypts the whole file, then returns the lines of one record. A record starts at a line
		/// beginning with "*" whose second ';' field equals the trimmed model, and it runs up to
		/// the next "*" line; the header itself is not returned. E.g. with lines "title", "*;E1",
		/// "1;2", "*;E2" and model "E1", the result is the single line "1;2".
		/// </summary>
		public static ArrayList SaveData(string model, string fileName)
		{
			model = model.Trim();
			// Key and IV are built exactly as in FindGearBox: 32 and 16 space-separated decimal
			// byte tokens.
			string keyTal = ParameterValue._DBTal;

			string[] keyTalWords = keyTal.Split(' ');
			byte[] DBTal = new byte[32];
			for (int i = 0; i < 32; i++)
			{
				DBTal[i] = Convert.ToByte(keyTalWords[i]);
			}

			string iv = ParameterValue._DBIV;
			string[] ivWords = iv.Split(' ');
			byte[] DBIV = new byte[16];
			for (int i = 0; i < 16; i++)
			{
				DBIV[i] = Convert.ToByte(ivWords[i]);
			}

			string decryptedfile;
			decryptedfile = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + fileName, DBTal, DBIV);

			// A null from DecryptTextFromFile is reported with the full file path as the exception
			// message.
			if (decryptedfile == null)
			{
				throw new Exception(ParameterValue.PATH_TO_DATABASE + fileName);
			}


			System.IO.StringReader reader = new System.IO.StringReader(decryptedfile);
			bool lineFound;
			lineFound = false;
			// The file's first line is read and dropped before the search, so it is never taken as
			// a header.
			string line = reader.ReadLine();

			ArrayList lines;
			lines = new ArrayList();

			// The search ends only on a match, so a model with no record runs to the end of the
			// text, where ReadLine returns null and StartsWith throws NullReferenceException.
			while (!lineFound)
			{
				line = reader.ReadLine();

				if (line.StartsWith("*"))
				{
					string[] words = line.Split(';');
					if (words[1].Equals(model))
					{
						line = reader.ReadLine();

						// The first line after the header is added before any check, so a record
						// always has at least one line. The last record of a file must be followed
						// by another "*" line, or the null at the end of the text throws.
						do
						{
							lines.Add(line);
							line = reader.ReadLine();
						}
						while (!line.StartsWith("*"));
						lineFound = true;
					}
				}
			}
			reader.Close();
			return lines;
		}

		/// <summary>
		/// Turns a power curve into a torque curve, T = P * 60 * 1000 / (2 * pi * n); with power in
		/// kW and speed in rpm this gives N·m, e.g. 300 at 1500 rpm gives about 1909.9. The power
		/// array is overwritten in place and returned in slot 1, so the caller's rpmPower[1] holds
		/// torque afterwards.
		/// </summary>
		public static double[][] ConvertPowerVectors(double[][] rpmPower)
		{
			int i;
			double[][] retur = new double[2][];
			double[] power = rpmPower[1];
			double[] rpm = rpmPower[0];
			for (i = 0; i < rpm.Length; i++)
			{
				power[i] = power[i] * 60 * 1000 / ((rpm[i] * 2) * System.Math.PI);
			}
			retur[0] = rpmPower[0];
			retur[1] = power;
			return retur;
		}

		public static EngineData_str ReadEngineData(string engineFPC)
		{
			string engineName, engineCert;
			string engineECU;
			string numberOfCylinders;
			string lockToFuelType, lockToEngineType;
			string mussa = "", cykliskMussa = "";
			string unknown1 = "", unknown2 = "";
			int[] maxPower = new int[2];
			int[] maxMoment = new int[2];
			string ureaMap = "";
			string ureaMapAdvanced = "";

			double noxPermissionWithDiesel = -1;
			double noxPermissionWithEthanol = -1;

			double[] recomendedEngineSpeed = new double[4];
			double grammNox = 0;
			double grammPm = 0;
			double grammHc = 0;
			double grammCo = 0;

			ArrayList lines;
			try
			{
				lines = GetData.SaveData(engineFPC, "SCOPEngine.dat");
			}
			catch
			{
				throw new ComponentNotFoundException(errorCodes.NoEngineFound, "Engine " + engineFPC + " not found");
			}
			string line = (string)lines[0];
			string[] words = line.Split(';');
			string availableForTruck;

			availableForTruck = words[0];
			TypeOfFuel typeOfFuel = (TypeOfFuel)Convert.ToInt32(words[2]);
			engineName = words[3];
			engineCert = words[4];
			lockToEngineType = words[5];
			lockToFuelType = words[6];
			engineECU = words[7];
			// Emission fields 8 to 11 are optional: a missing or empty field leaves the value at
			// 0.
			if (words.Length > 8)
			{
				if (words[8].Length == 0)
					grammNox = 0;
				else grammNox = Convert.ToDouble(words[8], culture);
			}

			if (words.Length > 9)
			{
				if (words[9].Length == 0)
					grammPm = 0;
				else grammPm = Convert.ToDouble(words[9], culture);
			}

			if (words.Length > 10)
			{
				if (words[10].Length == 0)
					grammHc = 0;
				else grammHc = Convert.ToDouble(words[10], culture);
			}

			if (words.Length > 11)
			{
				if (words[11].Length == 0)
					grammCo = 0;
				else grammCo = Convert.ToDouble(words[11], culture);
			}

			line = (string)lines[1];
			words = line.Split(';');
			numberOfCylinders = words[0];
			double strokeVolume = Convert.ToDouble(words[1], culture);
			double momentOfInertia = Convert.ToDouble(words[2], culture);
			// Field 4 becomes maxEngineTorque; field 3 is read into maxMoment[1] but not stored on
			// the result.
			maxMoment[1] = Convert.ToInt16(words[3]);
			maxMoment[0] = Convert.ToInt16(words[4]);
			double partDynamic = Convert.ToDouble(words[5], culture);

			// Missing or empty NOx limit fields keep -1; field 6 ends up in MaxSulphurEmission and
			// field 7 in MaxSulphurDamage.
			if (words.Length > 6)
			{
				if (words[6].Length == 0)
					noxPermissionWithDiesel = -1;
				else noxPermissionWithDiesel = Convert.ToDouble(words[6], culture);
			}

			if (words.Length > 7)
			{
				if (words[7].Length == 0)
					noxPermissionWithEthanol = -1;
				else noxPermissionWithEthanol = Convert.ToDouble(words[7], culture);
			}

			line = (string)lines[2];
			words = line.Split(';');
			maxPower[1] = Convert.ToInt16(words[0]);
			maxPower[0] = Convert.ToInt16(words[1]);
			// Field 4 is the exhaust-brake key passed to GetExhaustBrake; it is used outside any
			// try block, so a missing exhaust-brake record makes the whole engine read throw.
			string noxMap = words[4];

			// Map keys come in pairs (5-6, 7-8, 9-10); a line that ends inside a pair throws
			// IndexOutOfRangeException here, which is swallowed, so the later keys stay empty and
			// their maps come back empty.
			try
			{
				if (words.Length > 5)
				{
					mussa = words[5];
					cykliskMussa = words[6];
				}
				if (words.Length > 7)
				{
					ureaMap = words[7];
					ureaMapAdvanced = words[8];
				}
				if (words.Length > 9)
				{
					unknown1 = words[9];
					unknown2 = words[10];
				}
			}
			catch
			{ }

			line = (string)lines[3];
			words = line.Split(';');
			double idleEngineSpeed = Convert.ToDouble(words[0], culture);
			double idleFuelConsumption = Convert.ToDouble(words[1], culture);
			double maxBrakeRpm = Convert.ToDouble(words[2], culture);
			int i;
			// Fields from 3 on fill the four-slot recommended-speed array, so at most four are
			// allowed; a fifth throws IndexOutOfRangeException.
			for (i = 3; i < words.Length; i++)
			{
				recomendedEngineSpeed[i - 3] = Convert.ToDouble(words[i], culture);
			}

			line = (string)lines[4];
			words = line.Split(';');
			int numberOfRpmmPoints = Convert.ToInt16(words[0]);

			double[] rpm = new double[numberOfRpmmPoints];
			double[] power = new double[numberOfRpmmPoints];
			for (i = 0; i < numberOfRpmmPoints; i++)
			{
				line = (string)lines[i + 5];
				words = line.Split(';');
				rpm[i] = double.Parse(words[0], culture);
				// Each power value is scaled by 0.97 before the torque conversion, e.g. 300
				// becomes 291.
				power[i] = Convert.ToDouble(words[1], culture) * 0.97;
			}

			double[][] rpmPower = new double[2][];
			rpmPower[0] = rpm;
			rpmPower[1] = power;

			EngineData_str engineData = new EngineData_str();

			engineData.rpmTorque = ConvertPowerVectors(rpmPower);
			engineData.strokeVolume = strokeVolume;
			// Only the first three characters of field 5 are kept, so that field must have at
			// least three characters.
			engineData.engineType = lockToEngineType.Substring(0, 3);
			engineData.numberOfCyliders = Convert.ToInt32(numberOfCylinders);
			engineData.rpmBrake = GetExhaustBrake(noxMap);
			engineData.recomendedEngineSpeed = recomendedEngineSpeed;
			engineData.maxEngineTorque = maxMoment[0];
			engineData.maxPowerRpm = maxPower[1];
			engineData.maxPower = maxPower[0];
			engineData.engineECU = engineECU;
			engineData.name = engineName;
			engineData.cert = engineCert;
			engineData.maxBrakeRpm = maxBrakeRpm;
			engineData.idleFuelConsumption = idleFuelConsumption;
			engineData.idleEngineSpeed = idleEngineSpeed;
			engineData.momentOfInertia = momentOfInertia;
			engineData.MaxSulphurDamage = noxPermissionWithEthanol;
			engineData.MaxSulphurEmission = noxPermissionWithDiesel;
			engineData.availabiltyForTrucks = checkAvability(availableForTruck[0]);
			engineData.availabilityForBus = checkAvability(availableForTruck[1]);
			engineData.TypeOfFuel = typeOfFuel;
			engineData.gramNoxEmission = grammNox;
			engineData.gramPmEmission = grammPm;
			engineData.gramHcEmission = grammHc;
			engineData.gramCoEmission = grammCo;

			// Any failure while reading the maps is swallowed, which leaves the map that failed
			// and all later ones unset.
			try
			{
				engineData.partDynamic = partDynamic;
				engineData.musslaStatic = ReadEngineLandscape(mussa);
				engineData.musslaDynamic = ReadEngineLandscape(cykliskMussa);
				engineData.musslaUreaStatic = ReadEngineLandscape(ureaMap, "UreaConsumtionMap.dat");
				engineData.musslaUreaDynamic = ReadEngineLandscape(ureaMapAdvanced, "UreaConsumtionMap.dat");
				engineData.musslaTempLowNox = ReadEngineLandscape(unknown1, "ScopTemperature.dat");
				engineData.musslaTempHighNox = ReadEngineLandscape(unknown2, "ScopTemperature.dat");
			}
			catch
			{ }

			return engineData;
		}

		/// <summary>
		/// Decodes one availability character; only upper-case P, S, H and D are accepted, and
		/// anything else, including lower case, throws a plain Exception.
		/// </summary>
		public static Availablity_str checkAvability(char avability)
		{
			switch (avability)
			{
				case 'P':
					return Availablity_str.Primary;
				case 'S':
					return Availablity_str.Secundary;
				case 'H':
					return Availablity_str.History;
				case 'D':
					return Availablity_str.Deleted;
				default:
					throw new Exception("Unabel to determain avability");
			}
		}

		/// <summary>
		/// Retarder.dat record: the first line gives the point count, maximum power and a primary
		/// flag, where any non-zero integer means true; each point line gives rpm and two curve
		/// values. Column 1 is treated as power and converted to torque by ConvertPowerVectors,
		/// while column 2 is stored as read; both curves share the same rpm array. A missing record
		/// is not turned into a ComponentNotFoundException.
		/// </summary>
		public static RetarderData_str ReadRetarderData(string retarderType)
		{
			int i;
			string[] words;
			string line;
			int numberOfRpmmPoints;
			double[] rpm, torque, power;
			double[][] powerVector = new double[2][];
			double[][] retarderFullLoad = new double[2][];

			double retarderMaxPower;
			bool primaryRetarder;

			RetarderData_str retarderData_str = new RetarderData_str();
			ArrayList lines = GetData.SaveData(retarderType, "Retarder.dat");

			line = (string)lines[0];
			words = line.Split(';');
			numberOfRpmmPoints = Convert.ToInt16(words[0]);
			retarderMaxPower = Convert.ToDouble(words[1], culture);
			primaryRetarder = Convert.ToBoolean(Convert.ToInt16(words[2]));

			rpm = new double[numberOfRpmmPoints];
			torque = new double[numberOfRpmmPoints];
			power = new double[numberOfRpmmPoints];

			for (i = 0; i < numberOfRpmmPoints; i++)
			{
				line = (string)lines[i + 1];
				words = line.Split(';');
				rpm[i] = double.Parse(words[0], culture);
				torque[i] = double.Parse(words[1], culture);
				power[i] = double.Parse(words[2], culture);
			}

			powerVector[0] = rpm;
			powerVector[1] = torque;
			retarderFullLoad[0] = rpm;
			retarderFullLoad[1] = power;
			retarderData_str.retarderIdleRpmTorque = ConvertPowerVectors(powerVector);
			retarderData_str.retarderBrakeTorque = retarderFullLoad;
			retarderData_str.maxRetarderPower = retarderMaxPower;
			retarderData_str.primaryRetarder = primaryRetarder;

			return retarderData_str;
		}

		public static ArrayList ReadEngineLandscape(string musselRef, string databaseFile)
		{
			if (musselRef.Length == 0)
			{
				return new ArrayList();
			}

			ArrayList linesMussla = GetData.SaveData(musselRef, databaseFile);

			string line = (string)linesMussla[1];
			string[] words = new string[3];
			ArrayList mussla = new ArrayList();
			ArrayList rpm = new ArrayList();
			ArrayList torque = new ArrayList();
			ArrayList fuelCon = new ArrayList();
			double myRpm, rpmMin, rpmMax;

			for (int i = 1; i < linesMussla.Count; i++)
			{
				line = (string)linesMussla[i];
				words = line.Split(';');
				rpm.Add(words[0]);
				torque.Add(words[1]);
				fuelCon.Add(words[2]);
			}
			for (int i = 0; i < rpm.Count; i++)
			{
				bool inserted = false;

				myRpm = Convert.ToDouble(rpm[i], culture);
				rpmMin = myRpm - 5;
				rpmMax = myRpm + 5;
				// A point joins every column whose running mean lies within ±5 rpm, not only the
				// first, and each join updates that column's mean; e.g. 1000, 1003, 1010 give a
				// column at 1000, moved to a mean of 1001.5 by 1003, and a new column for 1010,
				// since 1001.5 is outside 1005 to 1015.
				for (int j = 0; j < mussla.Count; j++)
				{
					TorqueAtRpm torqueAtRpm = (TorqueAtRpm)mussla[j];
					if (torqueAtRpm.rpmMean >= rpmMin && torqueAtRpm.rpmMean <= rpmMax)
					{
						torqueAtRpm.torque.Add(Convert.ToDouble(torque[i], culture));
						torqueAtRpm.fuelCon.Add(Convert.ToDouble(fuelCon[i], culture));
						torqueAtRpm.rpmMean = (torqueAtRpm.rpmMean * (torqueAtRpm.torque.Count - 1) + myRpm) / torqueAtRpm.torque.Count;
						inserted = true;

					}
				}
				if (!inserted)
				{
					TorqueAtRpm torqueAtRpm = new TorqueAtRpm();
					torqueAtRpm.rpmMean = myRpm;
					torqueAtRpm.torque = new ArrayList();
					double torquem = Convert.ToDouble(torque[i], culture);
					torqueAtRpm.torque.Add(torquem);
					torqueAtRpm.fuelCon = new ArrayList();
					torqueAtRpm.fuelCon.Add(Convert.ToDouble(fuelCon[i], culture));
					mussla.Add(torqueAtRpm);
				}
			}


			mussla = SortEngineLandScape(mussla);

			return mussla;
		}

		public static double[,] ReadEngineLandscapeMatrix(string musselRef, string databaseFile)
		{
			double[,] mussla = new double[30, 30];
			return mussla;
		}

		/// <summary>
		/// Uses ScopE.dat as the default map file.
		/// </summary>
		public static ArrayList ReadEngineLandscape(string musselRef)
		{
			return ReadEngineLandscape(musselRef, "ScopE.dat");
		}

		/// <summary>
		/// Empties the input list through a selection sort on rpmMean, from lowest to highest,
		/// dropping every column that has only one torque point. Each kept column's torque and fuel
		/// lists are then sorted together by torque, so pairs stay aligned; e.g. columns with means
		/// 1500, 1000 and 1200 come out in the order 1000, 1200, 1500.
		/// </summary>
		static private ArrayList SortEngineLandScape(ArrayList mussla)
		{
			ArrayList newMussla = new ArrayList();
			int totalMusselCount = mussla.Count;
			TorqueAtRpm myMussla;

			int changycount = 0;
			for (int colNumber = 0; colNumber < totalMusselCount; colNumber++)
			{
				int indexWithLowestValue = 0;
				double lowestValue = 99999999;


				for (int j = 0; j < mussla.Count; j++)
				{
					myMussla = (TorqueAtRpm)mussla[j];
					if (lowestValue > myMussla.rpmMean)
					{
						lowestValue = myMussla.rpmMean;
						indexWithLowestValue = j;
					}
				}

				myMussla = (TorqueAtRpm)mussla[indexWithLowestValue];

				if (myMussla.torque.Count > 1)
				{
					newMussla.Add(mussla[indexWithLowestValue]);
				}
				else
				{
					changycount++;
				}

				mussla.RemoveAt(indexWithLowestValue);
			}

			// changycount counts the dropped single-point columns, so the second loop runs only
			// over newMussla's entries.
			totalMusselCount = totalMusselCount - changycount;

			for (int colNumber = 0; colNumber < totalMusselCount; colNumber++)
			{

				myMussla = (TorqueAtRpm)newMussla[colNumber];
				double[] torque = new double[myMussla.torque.Count];
				double[] fuelCon = new double[myMussla.fuelCon.Count];

				myMussla.torque.CopyTo(torque);
				myMussla.fuelCon.CopyTo(fuelCon);
				Array.Sort(torque, fuelCon);
				myMussla.torque = new ArrayList(torque);
				myMussla.fuelCon = new ArrayList(fuelCon);
				newMussla[colNumber] = myMussla;
			}
			return newMussla;

		}

		public static double[][] GetExhaustBrake(string exhaustBrake)
		{
			double[][] powerpoints;
			ArrayList linesRPM = new ArrayList();


			linesRPM = GetData.SaveData(exhaustBrake, "ExhaustBrake.dat");

			powerpoints = new double[3][];
			powerpoints[0] = new double[linesRPM.Count];
			powerpoints[1] = new double[linesRPM.Count];
			powerpoints[2] = new double[linesRPM.Count];

			string line;
			string[] words;
			for (int i = 1; i < linesRPM.Count; i++)
			{
				line = (string)linesRPM[i];
				words = line.Split(';');

				for (int j = 0; j < 3; j++)
				{
					powerpoints[j][i] = Convert.ToDouble(words[j], culture);
				}
			}
			return powerpoints;
		}

		/// <summary>
		/// Returns the first line of the ProgramVersion.dat record keyed by the string form of the
		/// program value, as raw text.
		/// </summary>
		public static string GetProgramVersionNumber(programVersion program)
		{
			ArrayList lines;
			lines = GetData.SaveData(program.ToString(), "ProgramVersion.dat");
			string parameters = lines[0].ToString();
			return parameters;
		}

		/// <summary>
		/// Scans the cab's ScopRadiator.dat lines from index 1 for an exact double match of
		/// fanRatio with field 0 and returns field 1 of the first match. No match, or a matched
		/// value of 0, gives 330; any lookup or parse failure becomes NoCabFound.
		/// </summary>
		public static double GetRadiatorPower(string cab, double fanRatio)
		{
			ArrayList lines;
			double radiatorPower = 0;
			try
			{
				lines = GetData.SaveData(cab, "ScopRadiator.dat");
				string line;
				string[] words;
				for (int i = 1; i < lines.Count; i++)
				{
					line = (string)lines[i];
					words = line.Split(';');
					if (fanRatio == double.Parse(words[0], culture))
					{
						radiatorPower = Convert.ToDouble(words[1], culture);
						break;
					}
				}
				if (radiatorPower == 0)
				{
					radiatorPower = 330;
				}
			}
			catch
			{
				throw new ComponentNotFoundException(errorCodes.NoCabFound, "Cab " + cab + " not found");
			}

			return radiatorPower;
		}

		/// <summary>
		/// The record key is chosen by the flag, and the record's first line is read whole as the
		/// ratio with the shared culture.
		/// </summary>
		public static double GetTransferboxRatio(bool isLow)
		{
			double RatioTransferBox;
			string transferboxType;
			ArrayList lines;
			string filename = "ScopTransferbox.dat";
			if (isLow)
			{
				transferboxType = "transferboxLow";
			}
			else
			{
				transferboxType = "transferboxHigh";
			}

			lines = GetData.SaveData(transferboxType, filename);
			RatioTransferBox = Convert.ToDouble(lines[0], culture);
			return RatioTransferBox;
		}

		/// <summary>
		/// Each accepted line fills a Warning with code, English text, reason and an integer
		/// language text code from fields 0 to 3; a non-numeric field 3 throws.
		/// </summary>
		public static List<Warning> GetAllWarnings()
		{
			Warning oneWarning;
			string line;
			string[] words;
			List<Warning> warningList = new List<Warning>();
			// This file is read as plain text, not decrypted. The while loop runs until ReadLine
			// returns null, so every line is parsed. Lines with fewer than four
			// fields are skipped.
			System.IO.FileStream stream = new System.IO.FileStream(ParameterValue.PATH_TO_DATABASE + "Varnings.dat", System.IO.FileMode.Open, System.IO.FileAccess.Read);
			System.IO.StreamReader reader = new System.IO.StreamReader(stream);
			line = reader.ReadLine();
			while (line != null)
			{
				words = line.Split(';');
				if (words.Length > 3)
				{
					oneWarning = new Warning();
					oneWarning.warningCode = words[0];
					oneWarning.warningTextEng = words[1];
					oneWarning.reason = words[2];
					oneWarning.languageTextCode = Convert.ToInt32(words[3]);
					warningList.Add(oneWarning);
				}
				line = reader.ReadLine();
			}
			reader.Close();
			stream.Close();
			return warningList;
		}
		#endregion
	}
}
