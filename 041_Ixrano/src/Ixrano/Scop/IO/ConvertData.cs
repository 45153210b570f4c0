/*
 * Reads encrypted, delimited component tables for vehicle configuration from files under
 * ParameterValue.PATH_TO_DATABASE and turns them into codes, names, numbers and typed records. The
 * constructors parse a 32-byte key and a 16-byte IV from space-separated decimal strings in
 * ParameterValue, and each scanning method decrypts its whole file through RijndaelSample with
 * that pair before reading it line by line. Most tables store a record as a header line starting
 * with "*" that carries a code in field 1, followed by one or more ';'-separated data lines; the
 * gearbox table instead holds one comma-separated record per line. Some lookups go through GetData
 * helpers rather than scanning here. Most single-value lookups log through ErrorLoggHandler and
 * return "", 0 or a fallback, while several list builders have no catch and let exceptions reach
 * the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using Ixrano.Scop.Encryption;
using Ixrano.Scop.CommonPar;
using Ixrano.Scop.Errors;

namespace Ixrano.Scop.IO
{
    /// <summary>
    /// Holds the key and IV for one set of database reads and, optionally, a log file path; an
    /// instance keeps no cache, so every call decrypts its file again.
    /// </summary>
    public class ConvertData
    {
        /// <summary>
        /// Token i of ParameterValue._DBTal becomes key byte i, so the string needs at least 32
        /// space-separated decimal values from 0 to 255. Extra tokens are ignored, a missing one
        /// throws IndexOutOfRangeException and a value over 255 throws OverflowException, and none
        /// of these is caught here. The IV is built the same way from ParameterValue._DBIV with 16
        /// tokens. pathToLogFile stays null with this constructor.
        /// </summary>
        public ConvertData()
        {

            string tel = ParameterValue._DBTal;
            string[] lista = tel.Split(' ');
            _DBkey = new byte[32];
            for (int i = 0; i < 32; i++)
            {
                // Convert.ToByte without a provider parses with the current culture, and two
                // adjacent spaces in the source string give an empty token, which throws
                // FormatException.
                _DBkey[i] = Convert.ToByte(lista[i]);
            }
            string BisonTel = ParameterValue._DBIV;
            string[] lista2 = BisonTel.Split(' ');
            _IV = new byte[16];
            for (int i = 0; i < 16; i++)
                _IV[i] = Convert.ToByte(lista2[i]);
        }

        /// <summary>
        /// Parses the key and IV the same way as the parameterless constructor, but stores the log
        /// path first so the catch can log. If parsing fails, the object is still created with
        /// _DBkey or _IV left null or only partly filled, and later decryption calls use whatever
        /// was set.
        /// </summary>
        public ConvertData(string pathToLogFile)
        {
            try
            {
                this.pathToLogFile = pathToLogFile;

                string tel = ParameterValue._DBTal;
                string[] lista = tel.Split(' ');
                _DBkey = new byte[32];
                for (int i = 0; i < 32; i++)
                {
                    _DBkey[i] = Convert.ToByte(lista[i]);
                }
                string BisonTel = ParameterValue._DBIV;
                string[] lista2 = BisonTel.Split(' ');
                _IV = new byte[16];
                for (int i = 0; i < 16; i++)
                    _IV[i] = Convert.ToByte(lista2[i]);
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Error during creation of convertData object.", pathToLogFile);
            }

        }

        /// <summary>
        /// Treats the value from GetTyreCircumferenceFromFPC as a circumference and divides it by
        /// 2π: a stored 3250 becomes 3.25 there, and 3.25 / 6.2832 ≈ 0.517 here. That helper
        /// catches its own errors and returns 0, so an unknown code normally yields 0 through the
        /// division rather than through this catch.
        /// </summary>
        public double GetTireRadius(string FPCtyre)
        {
            double returnValue;
            try
            {
                double circumferenze = GetTyreCircumferenceFromFPC(FPCtyre);
                returnValue = circumferenze / (Math.PI * 2);
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + FPCtyre, pathToLogFile);
                returnValue = 0.0;
            }
            return returnValue;
        }

        /// <summary>
        /// Scans the gearbox table, one comma-separated record per line, for the first line whose
        /// field 2 equals name exactly (ordinal and case-sensitive) and returns that line's field
        /// 1. The found flag stops reading after the first hit, so later duplicates are ignored.
        /// GearBoxFromFPC does the reverse lookup on the same two fields.
        /// </summary>
        public string GearBoxNameToFPC(string name)
        {
            string FPC = null;

            bool found = false;

            try
            {
                string[] vector;
                string rad;

                string GearBoxString = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "SCOPGearBox.dat", _DBkey, _IV);

                StringReader sr = new StringReader(GearBoxString);

                while (!found && (null != (rad = sr.ReadLine())))
                {
                    vector = rad.Split(',');
                    // A line with fewer than three comma fields throws IndexOutOfRangeException.
                    // That ends the whole search in the catch and returns "" even if a later line
                    // would have matched.
                    if (vector[2].Equals(name))
                    {
                        found = true;
                        FPC = vector[1];
                    }
                }
                // Throwing here sends the not-found case through the same catch as parse errors,
                // so both log the name and return an empty string, never null.
                if (FPC == null)
                {
                    throw new Exception();
                }
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + name, pathToLogFile);

                FPC = "";
            }
            return FPC;
        }

        /// <summary>
        /// Engine records start with a line beginning "*". Only the line right after each header is
        /// split on ';' and compared, with field 3 holding the name. The returned code is field 1
        /// of that data line, not of the header, which differs from TyreDimToFPC. If a header is
        /// the last line, ReadLine returns null and Split throws, which ends in the catch with "".
        /// </summary>
        public string EngineToFPC(string name)
        {
            string FPC = null;

            bool found = false;

            try
            {
                string[] vector;
                string rad;

                string engine = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "SCOPEngine.dat", _DBkey, _IV);

                StringReader sr = new StringReader(engine);

                while (!found && (null != (rad = sr.ReadLine())))
                {
                    if (rad.StartsWith("*"))
                    {
                        rad = sr.ReadLine();
                        vector = rad.Split(';');
                        if (vector[3].Equals(name))
                        {
                            found = true;
                            FPC = vector[1];
                        }
                    }
                }
                if (FPC == null)
                    throw new Exception();
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + name, pathToLogFile);
                FPC = "";
            }

            return FPC;
        }

        /// <summary>
        /// Matches name against field 0 of the data line after each "*" header, but returns field 1
        /// of the header line itself. rad2 keeps the header because rad is overwritten by the next
        /// read. Example: header "*;X1" followed by "N;..." with name "N" returns "X1".
        /// </summary>
        public string TyreDimToFPC(string name)
        {
            string FPC = null;

            bool found = false;

            try
            {
                string[] vector;
                string rad, rad2;

                string engine = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "SCOPtireDim.dat", _DBkey, _IV);

                StringReader sr = new StringReader(engine);

                while (!found && (null != (rad = sr.ReadLine())))
                {
                    if (rad.StartsWith("*"))
                    {
                        rad2 = rad;
                        rad = sr.ReadLine();
                        vector = rad.Split(';');
                        if (vector[0].Equals(name))
                        {
                            found = true;
                            vector = rad2.Split(';');
                            FPC = vector[1];
                        }
                    }
                }
                // The exception message is never shown; the catch logs only the name.
                if (FPC == null)
                    throw new Exception("FPC-Code can't be null");
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + name, pathToLogFile);
                FPC = "";
            }

            return FPC;
        }


        /// <summary>
        /// hasFrontWheelDrive picks the table: RearAxelsForAllWheelDrive.dat when true and
        /// RearAxles.dat otherwise, so a name that is only in the other table is not found. The
        /// name is compared with field 2 of the line after each "*" header, and field 1 of that
        /// data line is returned. GetAvaibleRatiosForRearAxel relies on the "" result to try the
        /// other table.
        /// </summary>
        public string RearAxleToFPC(string name, bool hasFrontWheelDrive)
        {
            string FPC = null;

            bool found = false;

            try
            {
                string[] vector;
                string rad, rad2;

                if (hasFrontWheelDrive)
                {
                    rad2 = "RearAxelsForAllWheelDrive.dat";
                }
                else
                {
                    rad2 = "RearAxles.dat";
                }

                string axleString = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + rad2, _DBkey, _IV);

                StringReader sr = new StringReader(axleString);

                while (!found && (null != (rad = sr.ReadLine())))
                {
                    if (rad.StartsWith("*"))
                    {
                        rad = sr.ReadLine();
                        vector = rad.Split(';');
                        if (vector[2].Equals(name))
                        {
                            found = true;
                            FPC = vector[1];
                        }
                    }
                }
                sr.Close();
                if (FPC == null)
                    throw new Exception();
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + name, pathToLogFile);
                FPC = "";
            }

            return FPC;
        }

        /// <summary>
        /// Collects field 3 of the line after every "*;" header, in file order, except records
        /// whose field 0 is exactly "DD". Nothing is caught, so a decryption failure or a data line
        /// with fewer than four fields throws to the caller. A header on the last line ends the
        /// scan through the null check instead of throwing.
        /// </summary>
        public string[] GetAllEngineNames()
        {
            string[] returnValue;
            String heltal;

            string[] loppVector = new string[2] { "", "" };
            ArrayList ar = new ArrayList();


            string engineString = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "SCOPEngine.dat", _DBkey, _IV);

            StringReader sr = new StringReader(engineString);

            while (null != (heltal = sr.ReadLine()))
            {
                if (heltal.StartsWith("*;"))
                {
                    heltal = sr.ReadLine();
                    if (heltal == null)
                    {
                        break;
                    }
                    loppVector = heltal.Split(';');
                    if (loppVector[0] != "DD")
                        ar.Add(loppVector[3]);
                }
            }

            // loppVector starts as {"", ""}, so loppVector[0] is a string even when no record was
            // read. ToArray therefore always builds a string[], which is empty for a file with no
            // records.
            returnValue = (string[])ar.ToArray(loppVector[0].GetType());

            return returnValue;
        }

  

        /// <summary>
        /// Reads one fuel per "*;" header. Header field 1 is FuelTypeSpecific, and the next line
        /// gives FuelGroup, density, energy content, CO2 reduction and sulphur content in fields 1
        /// to 5, all parsed with Swedish culture so "0,835" reads as 0.835. Nothing is caught, so a
        /// malformed record or a header on the last line throws to the caller.
        /// </summary>
        public List<fuelProperties> GetAllFuelTypes()
        {
            List<fuelProperties> list = new List<fuelProperties>();
            fuelProperties fProperty = new fuelProperties();

            string heltal;

            string[] loppVector;

            string engineString = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "fuel.dat", _DBkey, _IV);

            StringReader sr = new StringReader(engineString);

            while (null != (heltal = sr.ReadLine()))
            {
                if (heltal.StartsWith("*;"))
                {
                    loppVector = heltal.Split(';');
                    fProperty.FuelTypeSpecific = Convert.ToInt32(loppVector[1], this.cultureSv);
                    heltal = sr.ReadLine();
                    loppVector = heltal.Split(';');
                    fProperty.FuelGroup = Convert.ToInt32(loppVector[1], this.cultureSv);



                    fProperty.densityForSpecificFuelType = Convert.ToDouble(loppVector[2], this.cultureSv);
                    fProperty.energyContentForSpecificFuelType = Convert.ToDouble(loppVector[3], this.cultureSv);
                    fProperty.CO2Reduction = Convert.ToDouble(loppVector[4], this.cultureSv);
                    fProperty.SulphurContent = Convert.ToDouble(loppVector[5], this.cultureSv);
                    // RealityCorrectionFactor is not stored in the file and is set to 1.0 for
                    // every fuel, and Density starts equal to the table density.
                    fProperty.RealityCorrectionFactor = 1.0;

                    fProperty.Density = fProperty.densityForSpecificFuelType;

                    list.Add(fProperty);
                }
            }

            return list;
        }


        /// <summary>
        /// Builds an EngineData_str for every "*;" header whose field 1 starts with "00408" and
        /// whose availability code passes the filter. Other headers are passed over, so their data
        /// lines are only tested for a "*;" prefix. A record has a fixed layout: an identity line,
        /// a torque line, a power line, an idle-and-speeds line, a point count, then that many
        /// rpm;value lines. Nothing is caught, so one malformed matching record aborts the whole
        /// call.
        /// </summary>
        public object[] GetAllEngines(bool truck, List<Availablity_str> showThis)
        {
            object[] returnValue;
            String heltal;

            string[] loppVector = new string[2] { "", "" };
            ArrayList ar = new ArrayList();
            string xception;

            string engine = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "SCOPEngine.dat", _DBkey, _IV);

            StringReader sr = new StringReader(engine);

            while (null != (heltal = sr.ReadLine()))
            {
                // Every torque-curve value is multiplied by 0.97 before it is stored, so a stored
                // 2000 becomes 1940. maxEngineTorque and maxPower from the earlier lines are not
                // scaled.
                double powerCorrFactor = 0.97;
                if (heltal.StartsWith("*;"))
                {
                    loppVector = heltal.Split(';');

                    if (loppVector[1].StartsWith("00408"))
                    {
                        EngineData_str str = new EngineData_str();
                        heltal = sr.ReadLine();
                        loppVector = heltal.Split(';');
                        // Field 0 of the identity line holds availability characters. Character 0
                        // is used for trucks and character 1 for buses further down, so this field
                        // needs at least two characters.
                        xception = loppVector[0];
                        str.name = loppVector[3];
                        str.cert = loppVector[4];

                        heltal = sr.ReadLine();
                        loppVector = heltal.Split(';');
                        str.maxEngineTorque = Convert.ToDouble(loppVector[4], this.cultureSv);

                        heltal = sr.ReadLine();
                        loppVector = heltal.Split(';');

                        str.maxPowerRpm = Convert.ToDouble(loppVector[0], this.cultureSv);

                        str.maxPower = Convert.ToDouble(loppVector[1], this.cultureSv);

                        heltal = sr.ReadLine();
                        loppVector = heltal.Split(';');
                        str.idleEngineSpeed = Convert.ToDouble(loppVector[0], this.cultureSv);
                        str.idleFuelConsumption = Convert.ToDouble(loppVector[1], this.cultureSv);
                        str.maxBrakeRpm = Convert.ToDouble(loppVector[2], this.cultureSv);
                        // Fields from index 3 onward form a variable-length list: a line with 6
                        // fields yields 3 recommended speeds, and a line with exactly 3 fields
                        // yields an empty array.
                        str.recomendedEngineSpeed = new double[loppVector.Length - 3];
                        for (int i = 3; i < loppVector.Length; i++)
                        {
                            str.recomendedEngineSpeed[i - 3] = Convert.ToDouble(loppVector[i], this.cultureSv);
                        }




                        heltal = sr.ReadLine();
                        loppVector = heltal.Split(';');
                        // The count sets how many following lines are read as curve points, so a
                        // count larger than the lines present reaches a null line and throws.
                        // Convert.ToInt16 also limits the count to 32767.
                        int numberOfParam = Convert.ToInt16(loppVector[0]);
                        double[] rpm = new double[numberOfParam];
                        double[] value = new double[numberOfParam];
                        double[][] vectorResult = new double[2][];

                        for (int i = 0; i < numberOfParam; i++)
                        {
                            heltal = sr.ReadLine();
                            loppVector = heltal.Split(';');
                            rpm[i] = double.Parse(loppVector[0], this.cultureSv);
                            value[i] = Convert.ToDouble(loppVector[1], this.cultureSv) * powerCorrFactor;
                        }
                        vectorResult[0] = rpm;
                        vectorResult[1] = value;
                        // Row 0 of vectorResult holds the rpm values and row 1 the scaled values;
                        // GetData.ConvertPowerVectors receives that pair and its result becomes
                        // rpmTorque.
                        str.rpmTorque = GetData.ConvertPowerVectors(vectorResult);

                        if (truck == true)
                        {
                            // GetData.checkAvability maps the code character to an
                            // Availablity_str, and List.Contains compares it with the entries of
                            // showThis using that type's default equality.
                            Availablity_str val = GetData.checkAvability(xception[0]);

                            if (showThis.Contains(val))
                                ar.Add(str);
                        }
                        else
                        {
                            Availablity_str val = GetData.checkAvability(xception[1]);
                            if (showThis.Contains(val))
                                ar.Add(str);
                        }
                    }
                }
            }

            // ArrayList.Sort uses the default comparer, so the order comes from how EngineData_str
            // compares itself.
            ar.Sort();
            returnValue = ar.ToArray();

            return returnValue;
        }




        /// <summary>
        /// Field 9 of the gearbox record from GetData.FindGearBox holds the accepted retarders as
        /// one ';'-separated string. Splitting it returns them as given, including a single empty
        /// entry when the field is empty. Nothing is caught.
        /// </summary>
        public string[] GetAllRetarders(string gearboxFPC)
        {

            string[] gearbox = GetData.FindGearBox(gearboxFPC, "SCOPGearBox.dat");
            string[] acceptedRetarders = gearbox[9].Split(';');
            return acceptedRetarders;

        }


        /// <summary>
        /// Every line of the gearbox file is a record, so no header test is made. Field 1 of each
        /// comma-split line is passed to GetData.ReadGearBoxData with the given automatic-gearbox
        /// application. The result is kept when its truck availability (busOrTruck true) or its bus
        /// availability (false) is in showThis. Errors from any line reach the caller.
        /// </summary>
        public GearboxData_str[] GetAllGearboxes(bool busOrTruck, List<Availablity_str> showThis, automaticGearboxApplication AutomaticGearboxApplication)
        {
            string heltal;

            string[] loppVector = new string[2] { "", "" };
            ArrayList ar = new ArrayList();
            List<GearboxData_str> strVector = new List<GearboxData_str>();

            string gearbox = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "SCOPGearBox.dat", _DBkey, _IV);

            StringReader sr = new StringReader(gearbox);

            while (null != (heltal = sr.ReadLine()))
            {
                loppVector = heltal.Split(',');
                GearboxData_str str = GetData.ReadGearBoxData(loppVector[1], AutomaticGearboxApplication);
                if (busOrTruck == true)
                {
                    if (showThis.Contains(str.AvailabilityTruck))
                    {
                        strVector.Add(str);
                    }
                }
                else
                {
                    if (showThis.Contains(str.AvailabilityBus))
                    {
                        strVector.Add(str);
                    }

                }
            }




            return strVector.ToArray();
        }

        /// <summary>
        /// frontWheelDrive selects the same two tables as RearAxleToFPC. After each "*;" header the
        /// data line gives availability characters in field 0 (character 0 for trucks, character 1
        /// for buses), the name in field 2, max torque in field 3, efficiency in field 4 and the
        /// ratio count in field 5. That many ratio lines then follow. Every record is fully parsed
        /// before the truck or bus filter runs, so a malformed record throws even if it would have
        /// been filtered out.
        /// </summary>
        public RearAxleData_str[] GetAllRearAxel(bool truckOrBus, List<Availablity_str> showThis, bool frontWheelDrive)
        {
            List<RearAxleData_str> strVector = new List<RearAxleData_str>();
            String heltal;
            string[] loppVector = new string[2] { "", "" };
            string rearAxel;
            if (frontWheelDrive)
            {
                rearAxel = "RearAxelsForAllWheelDrive.dat";
            }
            else
            {
                rearAxel = "RearAxles.dat";
            }

            string gearbox = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + rearAxel, _DBkey, _IV);

            StringReader sr = new StringReader(gearbox);

            while (null != (heltal = sr.ReadLine()))
            {
                if (heltal.StartsWith("*;"))
                {
                    RearAxleData_str str = new RearAxleData_str();
                    heltal = sr.ReadLine();
                    loppVector = heltal.Split(';');

                    str.AvailabilityBus = GetData.checkAvability(loppVector[0][1]);
                    str.AvailabilityTruck = GetData.checkAvability(loppVector[0][0]);
                    str.name = loppVector[2];
                    // The ratio count sizes the four parallel arrays and sets how many lines are
                    // consumed. If it is too large, the next record's header is parsed as a ratio
                    // and throws; if it is too small, the leftover ratio lines are skipped by the
                    // header scan.
                    str.numberOfRatios = Convert.ToInt16(loppVector[5]);
                    // Convert.ToInt16 limits max torque to -32768..32767, and larger values throw
                    // OverflowException.
                    str.driveAxleMaxTorque = Convert.ToInt16(loppVector[3]);
                    str.driveAxleEfficiency = Convert.ToDouble(loppVector[4], this.cultureSv);
                    str.driveAxleRatios = new double[str.numberOfRatios];
                    str.driveAxleMaxLoads = new double[str.numberOfRatios];
                    str.driveAxleMaxGTW = new double[str.numberOfRatios];
                    str.minTractionForce = new double[str.numberOfRatios];
                    for (int i = 0; i < str.numberOfRatios; i++)
                    {
                        heltal = sr.ReadLine();
                        loppVector = heltal.Split(';');
                        // Ratios are rounded to two decimals on load, so "3,0769" becomes 3.08,
                        // while the other three columns keep full precision.
                        str.driveAxleRatios[i] = Math.Round(double.Parse(loppVector[0], this.cultureSv), 2);
                        str.driveAxleMaxLoads[i] = double.Parse(loppVector[1], this.cultureSv);
                        str.driveAxleMaxGTW[i] = double.Parse(loppVector[2], this.cultureSv);
                        str.minTractionForce[i] = double.Parse(loppVector[3], this.cultureSv);
                    }

                    if (truckOrBus == true)
                    {
                        if (showThis.Contains(str.AvailabilityTruck))
                        {
                            strVector.Add(str);
                        }


                    }
                    else
                    {
                        if (showThis.Contains(str.AvailabilityBus))
                        {
                            strVector.Add(str);
                        }
                    }
                }
            }

            return strVector.ToArray();
        }

        /// <summary>
        /// Reads every tyre record. Header field 1 is the FPC code, and the next line gives name,
        /// radius, single load and double load in fields 0, 1, 3 and 4. Radius has no catch, so a
        /// bad radius aborts the call, while the two load fields fall back to 0 on any parse or
        /// index error. GetTireDimFromFPC searches the returned list.
        /// </summary>
        public List<Tyre_str> GetAllTireDimension()
        {

            string heltal;

            string[] loppVector = new string[2] { "", "" };

            List<Tyre_str> list = new List<Tyre_str>();
            Tyre_str tyr;

            string gearbox = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "ScoptireDim.dat", _DBkey, _IV);

            StringReader sr = new StringReader(gearbox);

            while (null != (heltal = sr.ReadLine()))
            {
                if (heltal.StartsWith("*;"))
                {
                    tyr = new Tyre_str();
                    loppVector = heltal.Split(';');
                    tyr.FPC = loppVector[1];
                    heltal = sr.ReadLine();

                    loppVector = heltal.Split(';');

                    tyr.name = loppVector[0];

                    tyr.radius = Convert.ToDouble(loppVector[1],this.cultureSv);
                    try
                    {
                        tyr.loadSingel = Convert.ToDouble(loppVector[3],this.cultureSv);
                    }
                    catch
                    {
                        tyr.loadSingel = 0;
                    }
                    try
                    {
                        // A "-" in field 4 skips the assignment, which leaves loadDouble at
                        // whatever new Tyre_str() set it to.
                        if (loppVector[4] != "-")
                        {
                            tyr.loadDouble = Convert.ToDouble(loppVector[4], this.cultureSv);
                        }
                    }
                    catch
                    {
                        tyr.loadDouble = 0;
                    }
                    list.Add(tyr);
                }
            }
            return list;
        }

        /// <summary>
        /// Finds the ratio-table record whose data-line field 0, parsed with Swedish culture,
        /// equals name and returns the header's field 1. The double comparison is exact: 3.08
        /// matches "3,08" or "3,080" but not "3,0769". Decryption runs outside the try and can
        /// throw, while scan errors are swallowed. Unlike the other ...ToFPC methods, the not-found
        /// result is null rather than "", and nothing is logged.
        /// </summary>
        public string RearAxleRatioToFPC(double name)
        {

            string FPC = null;
            bool found = false;
            string[] vector;

            string dataFile = "RearAxelRatio.dat";

            string rad;
            string numberStr;
            bool numberFound;

            string gearboxString = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + dataFile, _DBkey, _IV);

            StringReader sr = new StringReader(gearboxString);

            try
            {
                while (!found && (null != (rad = sr.ReadLine())))
                {
                    if (rad.StartsWith("*"))
                    {
                        vector = rad.Split(';');
                        // The code is taken from the header before the data line is read, because
                        // rad is overwritten by the next read.
                        numberStr = vector[1];
                        rad = sr.ReadLine();
                        vector = rad.Split(';');
                        numberFound = name.Equals(Convert.ToDouble(vector[0], new CultureInfo("sv-SE", false)));
                        if (numberFound)
                        {
                            found = true;
                            FPC = numberStr;
                        }
                    }
                }
            }
            catch { }
            return FPC;
        }

        /// <summary>
        /// Takes element 0 of GetData.SaveData's result for the engine table as a ';'-separated
        /// line and returns field 3, the same field EngineToFPC compares names against. Any error,
        /// including an empty result list, is logged and gives "".
        /// </summary>
        public string EngineFromFPC(string FPC)
        {
            string name;
            try
            {
                ArrayList EngineData = GetData.SaveData(FPC, "ScopEngine.dat");
                name = (string)EngineData[0];
                string[] vector = name.Split(';');
                name = vector[3];
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + FPC, pathToLogFile);
                name = "";
            }

            return name;
        }
        /// <summary>
        /// Reverse of GearBoxNameToFPC on the same comma-separated lines: the first line whose
        /// field 1 equals FPC supplies field 2. A short line or no match ends in the catch, which
        /// logs and returns "".
        /// </summary>
        public string GearBoxFromFPC(string FPC)
        {
            string name = null;

            bool found = false;

            try
            {
                string[] vector;
                string rad;

                string GearBoxString = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "SCOPGearBox.dat", _DBkey, _IV);

                StringReader sr = new StringReader(GearBoxString);

                while (!found && (null != (rad = sr.ReadLine())))
                {
                    vector = rad.Split(',');
                    if (vector[1].Equals(FPC))
                    {
                        found = true;
                        name = vector[2];
                    }
                }
                if (name == null)
                    throw new Exception();
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + FPC, pathToLogFile);
                name = "";
            }


            return name;
        }

        /// <summary>
        /// Defaults to the table used when there is no front-wheel drive, RearAxles.dat.
        /// </summary>
        public string RearAxleFromFPC(string FPC)
        {
            string returnString = RearAxleFromFPC(FPC, false);

            return returnString;
        }

        /// <summary>
        /// Both branches read field 2 of element 0 from GetData.SaveData and differ only in the
        /// table name. Field 2 is the same name field that RearAxleToFPC matches against.
        /// </summary>
        public string RearAxleFromFPC(string FPC, bool hasFrontWheelDrive)
        {
            string name;

            try
            {
                ArrayList RearAxelData;
                if (hasFrontWheelDrive)
                {
                    RearAxelData = GetData.SaveData(FPC, "RearAxelsForAllWheelDrive.dat");
                    name = (string)RearAxelData[0];
                    string[] vector = name.Split(';');
                    name = vector[2];
                }
                else
                {
                    RearAxelData = GetData.SaveData(FPC, "RearAxles.dat");
                    name = (string)RearAxelData[0];
                    string[] vector = name.Split(';');
                    name = vector[2];
                }
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + FPC, pathToLogFile);
                name = "";
            }

            return name;
        }


        /// <summary>
        /// Parses field 0 of element 0 from the ratio table with Swedish culture, so "3,08" gives
        /// 3.08. On any failure it logs and returns 0. GetRearAxelRatio reads the same value
        /// without a catch.
        /// </summary>
        public double RearAxleRatioFromFPC(string FPC)
        {
            string data;

            double dataDouble;

            try
            {
                ArrayList RearAxelData = GetData.SaveData(FPC, "RearAxelRatio.dat");
                data = (string)RearAxelData[0];
                string[] vector = data.Split(';');
                dataDouble = Convert.ToDouble(vector[0],this.cultureSv);
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + FPC, pathToLogFile);
                dataDouble = 0;
            }

            return dataDouble;
        }

        /// <summary>
        /// Same lookup as RearAxleRatioFromFPC, but a missing code or a bad number throws to the
        /// caller instead of returning 0.
        /// </summary>
        public double GetRearAxelRatio(string FPCRearAxelRatio)
        {
            double reAxelRatio;
            string aux;
            string[] aux1;
            ArrayList arl = GetData.SaveData(FPCRearAxelRatio, "RearAxelRatio.dat");
            aux = (string)arl[0];
            aux1 = aux.Split(';');
            reAxelRatio = Convert.ToDouble(aux1[0], this.cultureSv);
            return reAxelRatio;
        }

        /// <summary>
        /// Returns field 1 of the tyre dimension record, the same column GetAllTireDimension reads
        /// as radius, or 0 after logging. This catch uses the one-argument WriteToLogg, so
        /// pathToLogFile is not passed.
        /// </summary>
        public double GetTireRadiusFromFPCtireDim(string FPCtyreDim)
        {
            double radius;

            try
            {
                ArrayList tyreData = GetData.SaveData(FPCtyreDim, "ScoptireDim.dat");
                string tyreString = (string)tyreData[0];
                string[] vector = tyreString.Split(';');
                radius = Convert.ToDouble(vector[1], this.cultureSv);
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + FPCtyreDim);
                radius = 0;
            }

            return radius;
        }

        /// <summary>
        /// Loads and decrypts the whole tyre list on each call and returns the first entry whose
        /// FPC equals the trimmed argument. Only the argument is trimmed, so a stored code with
        /// surrounding spaces never matches. A null argument throws NullReferenceException at Trim,
        /// and no match throws ComponentNotFoundException instead of returning a default.
        /// </summary>
        public Tyre_str GetTireDimFromFPC(string FPCtireDim)
        {


            FPCtireDim = FPCtireDim.Trim();
            List<Tyre_str> tireData = GetAllTireDimension();
            for (int i = 0; i < tireData.Count; i++)
            {
                if (tireData[i].FPC == FPCtireDim)
                {
                    return tireData[i];
                }
            }

            throw new ComponentNotFoundException(errorCodes.WheelDontFound, "Tyre not found");
        }

        /// <summary>
        /// A fresh InVariables supplies the automatic-gearbox application from its own defaults,
        /// not from the caller's settings. gearNumber indexes gearNames directly, so an index
        /// outside the array is caught and gives "" after logging.
        /// </summary>
        public String ReadGearName(int gearNumber, string gearBoxFPC)
        {
            string name;
            try
            {
                InVariables invar = new InVariables();
                name = GetData.ReadGearBoxData(gearBoxFPC, invar.AutomaticGearboxApplication).gearNames[gearNumber];
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + gearBoxFPC);
                name = "";
            }

            return name;
        }
        /// <summary>
        /// Reads element 0 of the ActualGTW.dat lookup as a number. When the code is missing or the
        /// value does not parse, it logs and falls back to 40 rather than 0.
        /// </summary>
        public double GetActualGTWFormFPC(string actualGTWFPC)
        {
            double actualGTW;
            try
            {
                ArrayList actualGTWData = GetData.SaveData(actualGTWFPC, "ActualGTW.dat");
                actualGTW = Convert.ToDouble(actualGTWData[0], this.cultureSv);
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("ActualGTW not found for: " + actualGTWFPC);
                actualGTW = 40;
            }
            return actualGTW;
        }

        /// <summary>
        /// Element 0 of the tyre radius table lookup is converted with ToString, parsed with
        /// Swedish culture and divided by 1000, so "3250" gives 3.25. Errors are logged and return
        /// 0, which GetTireRadius then turns into a radius of 0.
        /// </summary>
        public double GetTyreCircumferenceFromFPC(string FPCDriveCircumference)
        {
            double driveCircumference;
            try
            {
                ArrayList driveCircumferenceData = GetData.SaveData(FPCDriveCircumference, "ScoptireRadius.dat");
                string driveCircumferenceString = driveCircumferenceData[0].ToString();
                driveCircumference = Convert.ToDouble(driveCircumferenceString, this.cultureSv) / 1000;
            }
            catch
            {
                ErrorLoggHandler.WriteToLogg("Unable to found " + FPCDriveCircumference);
                driveCircumference = 0;
            }

            return driveCircumference;
        }

        /// <summary>
        /// Each road record is a "*;" header with the id in field 1. Next comes a line with
        /// country, name, forward and backward traction class and max and min slope in fields 1 to
        /// 6, then a line with length, start and end height, number of stops, cruising speed and
        /// surface in fields 0 to 5. Any lines after those two are skipped by the header scan. A
        /// record that fails to parse is left out, and the lines already read for it are not
        /// revisited.
        /// </summary>
        public ArrayList GetAllRoads()
        {
            ArrayList returnArray = new ArrayList();

            string allRoads = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "ScopTopography.dat", _DBkey, _IV);

            StringReader sr = new StringReader(allRoads);

            // A local sv-SE culture with user overrides off, matching the cultureSv field, so
            // decimal commas parse the same way on every machine.
            CultureInfo swe = new CultureInfo("sv-SE", false);

            String lastRow;
            while (null != (lastRow = sr.ReadLine()))
            {
                if (lastRow.StartsWith("*;"))
                {
                    try
                    {
                        RoadToDisplay road = new RoadToDisplay();
                        string[] splitRow = lastRow.Split(';');
                        road.Id = splitRow[1];
                        lastRow = sr.ReadLine();
                        splitRow = lastRow.Split(';');
                        road.country = splitRow[1];
                        road.name = splitRow[2];
                        road.tractionClassForward = Convert.ToDouble(splitRow[3], swe);
                        road.tractionClassBackward = Convert.ToDouble(splitRow[4], swe);
                        road.maxSlope = Convert.ToDouble(splitRow[5], swe);
                        road.minSlope = Convert.ToDouble(splitRow[6], swe);
                        lastRow = sr.ReadLine();
                        splitRow = lastRow.Split(';');
                        road.length = Convert.ToDouble(splitRow[0], swe);
                        road.startHeight = Convert.ToDouble(splitRow[1], swe);
                        road.endHeight = Convert.ToDouble(splitRow[2], swe);
                        road.numberOfStops = Convert.ToInt32(splitRow[3], swe);
                        road.cruisingSpeed = Convert.ToDouble(splitRow[4], swe);
                        road.Surface = Convert.ToInt32(splitRow[5], swe);
                        returnArray.Add(road);
                    }
                    catch { }
                }
            }
            return returnArray;
        }

        /// <summary>
        /// Finds the first "*;" header whose field 1 equals roadID and fills the same fields as
        /// GetAllRoads from the next two lines. It then skips two more lines and reads profile rows
        /// until a row whose first field is exactly "*", which includes the next record's header.
        /// The outer break stops the scan after the first match; with no match, the returned road
        /// has only RoadToDisplay's default values.
        /// </summary>
        public RoadToDisplay GetSpecificRoad(string roadID)
        {
           
            string allRoads = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "ScopTopography.dat", _DBkey, _IV);

            StringReader sr = new StringReader(allRoads);

            CultureInfo swe = new CultureInfo("sv-SE", false);

            RoadToDisplay road = new RoadToDisplay();
            String lastRow;
            while (null != (lastRow = sr.ReadLine()))
            {
                if (lastRow.StartsWith("*;"))
                {
                    // An exception inside a matching record, such as a null line at the end of the
                    // file, is swallowed. The road keeps the fields set so far, and the scan
                    // continues from the current line looking for another match.
                    try
                    {

                        string[] splitRow = lastRow.Split(';');
                        if (splitRow[1] == roadID)
                        {
                            road.Id = roadID;
                            lastRow = sr.ReadLine();
                            splitRow = lastRow.Split(';');
                            road.country = splitRow[1];
                            road.name = splitRow[2];
                            road.tractionClassForward = Convert.ToDouble(splitRow[3], swe);
                            road.tractionClassBackward = Convert.ToDouble(splitRow[4], swe);
                            road.maxSlope = Convert.ToDouble(splitRow[5], swe);
                            road.minSlope = Convert.ToDouble(splitRow[6], swe);
                            lastRow = sr.ReadLine();
                            splitRow = lastRow.Split(';');
                            road.length = Convert.ToDouble(splitRow[0], swe);
                            road.startHeight = Convert.ToDouble(splitRow[1], swe);
                            road.endHeight = Convert.ToDouble(splitRow[2], swe);
                            road.numberOfStops = Convert.ToInt32(splitRow[3], swe);
                            road.cruisingSpeed = Convert.ToDouble(splitRow[4], swe);
                            road.Surface = Convert.ToInt32(splitRow[5], swe);
                            sr.ReadLine();
                            sr.ReadLine();
                            List<double[,]> returnDouble = new List<double[,]>();
                            while (true)
                            {
                                lastRow = sr.ReadLine();
                                splitRow = lastRow.Split(';');
                                if (splitRow[0] == "*")
                                {
                                    break;
                                }
                                
                                double[,] rad = new double[1,2];
                                // A value that starts with a bare decimal comma gets a leading
                                // zero, so ",5" becomes "0,5" and "-,25" becomes "-0,25", giving
                                // 0.5 and -0.25. Both fields of the row are handled the same way.
                                if (splitRow[0].StartsWith(","))
                                    rad[0, 0] = Convert.ToDouble("0" + splitRow[0], swe);
                                else if (splitRow[0].StartsWith("-,"))
                                    rad[0, 0] = Convert.ToDouble("-0," + splitRow[0].Substring(2, splitRow[0].Length - 2), swe);
                                else
                                    rad[0, 0] = Convert.ToDouble(splitRow[0], swe);

                                if (splitRow[1].StartsWith(","))
                                    rad[0,1] = Convert.ToDouble("0" + splitRow[1], swe);
                                else if (splitRow[1].StartsWith("-,"))
                                    rad[0, 1] = Convert.ToDouble("-0," + splitRow[1].Substring(2, splitRow[1].Length - 2), swe);
                                else
                                    rad[0, 1] = Convert.ToDouble(splitRow[1], swe);
                                returnDouble.Add(rad);
                            }
                            break;
                        }
                    }
                    catch(Exception) { }
                   
                }
            }
            sr.Close();
            return road;
        }
        /// <summary>
        /// Parses the same header and two data lines as GetAllRoads, but only for records with the
        /// given id, and does not read the profile rows. With no matching record, the road comes
        /// back with RoadToDisplay's defaults, and a record that fails part-way keeps the fields
        /// set before the failure.
        /// </summary>
        public RoadToDisplay GetRoadToDisplay(string roadId)
        {
            ArrayList returnArray = new ArrayList();
            RoadToDisplay road = new RoadToDisplay();
            string allRoads = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "ScopTopography.dat", _DBkey, _IV);

            StringReader sr = new StringReader(allRoads);

            CultureInfo swe = new CultureInfo("sv-SE", false);

            String lastRow;
            while (null != (lastRow = sr.ReadLine()))
            {
                // Only a header whose id field equals roadId exactly is read, so id "12" does
                // not match a record "*;123". Each match overwrites the fields, so the last matching record wins.
                if (lastRow.StartsWith("*;") && lastRow.Split(';')[1] == roadId)
                {
                    try
                    {

                        string[] splitRow = lastRow.Split(';');
                        road.Id = splitRow[1];
                        lastRow = sr.ReadLine();
                        splitRow = lastRow.Split(';');
                        road.country = splitRow[1];
                        road.name = splitRow[2];
                        road.tractionClassForward = Convert.ToDouble(splitRow[3], swe);
                        road.tractionClassBackward = Convert.ToDouble(splitRow[4], swe);
                        road.maxSlope = Convert.ToDouble(splitRow[5], swe);
                        road.minSlope = Convert.ToDouble(splitRow[6], swe);
                        lastRow = sr.ReadLine();
                        splitRow = lastRow.Split(';');
                        road.length = Convert.ToDouble(splitRow[0], swe);
                        road.startHeight = Convert.ToDouble(splitRow[1], swe);
                        road.endHeight = Convert.ToDouble(splitRow[2], swe);
                        road.numberOfStops = Convert.ToInt32(splitRow[3], swe);
                        road.cruisingSpeed = Convert.ToDouble(splitRow[4], swe);
                        road.Surface = Convert.ToInt32(splitRow[5], swe);
                        
                    }
                    catch { }
                }
            }
            return road;
        }

        /// <summary>
        /// Turns a rear axle name into its selectable ratios as display strings. The name is looked
        /// up first in the table chosen by hasFrontWheelDrive, then in the other table, and finally
        /// the method falls back to the axle named "R780" in RearAxles.dat. The flag ends up
        /// describing the table that was used, and each failed lookup is logged by RearAxleToFPC.
        /// </summary>
        public string[] GetAvaibleRatiosForRearAxel(string rearAxel, bool hasFrontWheelDrive, bool truckOrBuss, List<Availablity_str> showThis, bool transferboxLow)
        {
            InVariables tmpInvar = new InVariables();
            tmpInvar.TruckOrBus = truckOrBuss;

            tmpInvar.RearAxle = RearAxleToFPC(rearAxel, hasFrontWheelDrive);
            // RearAxleToFPC returns "" rather than null when the name is absent, so the
            // empty-string test is the one that triggers each fallback.
            if (tmpInvar.RearAxle == null || tmpInvar.RearAxle == "")
            {
                hasFrontWheelDrive = !hasFrontWheelDrive;
                tmpInvar.RearAxle = RearAxleToFPC(rearAxel, hasFrontWheelDrive);
                if (tmpInvar.RearAxle == null || tmpInvar.RearAxle == "")
                {
                    tmpInvar.RearAxle = RearAxleToFPC("R780", false);
                    hasFrontWheelDrive = false;
                }
            }
            tmpInvar.FrontWheelDrive = hasFrontWheelDrive;
            tmpInvar.TransferboxRatioLow = transferboxLow;

            // GetData.ReadDriveAxleData receives the truck/bus flag, axle code, drive table
            // choice, transfer box setting and showThis; only the driveAxleRatios of its result
            // are used here.
            RearAxleData_str rearData = GetData.ReadDriveAxleData(tmpInvar, showThis);

            string[] returnStr = new string[rearData.driveAxleRatios.Length];

            for (int i = 0; i < rearData.driveAxleRatios.Length; i++)
            {
                // Each ratio is rounded to two decimals and formatted with "{0:N}", which uses the
                // current culture's separators and default decimal count. Under en-US, 3.0769
                // gives "3.08"; under sv-SE it gives "3,08".
                returnStr[i] = string.Format("{0:N}", Math.Round(rearData.driveAxleRatios[i], 2));
            }

            return returnStr;
        }

        /// <summary>
        /// Each surface record is a "*;" header with its id in field 1, followed by four lines. The
        /// first holds the language id and traction class; the next three hold cr1, cr2 and the
        /// friction coefficient, each in field 0 of its own line. A record that fails to parse is
        /// skipped.
        /// </summary>
        public RoadData_str[] GetAllAvailableRoadSurface()
        {

            string allRoadSurface = RijndaelSample.DecryptTextFromFile(ParameterValue.PATH_TO_DATABASE + "Roads.dat", _DBkey, _IV);

            StringReader sr = new StringReader(allRoadSurface);

            CultureInfo swe = new CultureInfo("sv-SE", false);
            ArrayList returnArray = new ArrayList();
            String lastRow;
            RoadData_str[] returnStr;
            while (null != (lastRow = sr.ReadLine()))
            {
                if (lastRow.StartsWith("*;"))
                {
                    try
                    {

                        string[] splitRow = lastRow.Split(';');
                        RoadData_str road = new RoadData_str();
                        road.Id = splitRow[1];
                        lastRow = sr.ReadLine();
                        splitRow = lastRow.Split(';');
                        // The language id is parsed with Convert.ToInt32 under the current
                        // culture, unlike the Swedish-culture doubles around it.
                        road.languageId = Convert.ToInt32(splitRow[0]);
                        road.tractionClassSurface = Convert.ToDouble(splitRow[1], swe);
                        lastRow = sr.ReadLine();
                        splitRow = lastRow.Split(';');
                        road.cr1 = Convert.ToDouble(splitRow[0], swe);
                        lastRow = sr.ReadLine();
                        splitRow = lastRow.Split(';');
                        road.cr2 = Convert.ToDouble(splitRow[0], swe);
                        lastRow = sr.ReadLine();
                        splitRow = lastRow.Split(';');
                        road.frictionCoef = Convert.ToDouble(splitRow[0], swe);
                        returnArray.Add(road);
                    }
                    catch { }
                }
            }
            // returnArray[0] supplies the element type, so at least one record must parse. With
            // none, the index throws ArgumentOutOfRangeException and no empty array is returned.
            returnStr = (RoadData_str[])returnArray.ToArray(returnArray[0].GetType());
            return returnStr;
        }

        /// <summary>
        /// Decrypts any file under PATH_TO_DATABASE with the same key and IV and returns a stream.
        /// No reference to the stream is kept here, so disposing it is up to the caller.
        /// </summary>
        public Stream GetDecryptedStream(string filename)
        {
            return RijndaelSample.GetStreamFromEncryptedFile(ParameterValue.PATH_TO_DATABASE + filename, _DBkey, _IV);
        }

        /// <summary>
        /// Used by most of the parsers: sv-SE with user overrides disabled reads "1234,5" as 1234.5
        /// regardless of the machine's regional settings.
        /// </summary>
        private CultureInfo cultureSv = new System.Globalization.CultureInfo("sv-SE", false);
        /// <summary>
        /// Passed to ErrorLoggHandler.WriteToLogg by the methods that log with a path; it is null
        /// when the parameterless constructor was used.
        /// </summary>
        string pathToLogFile;
        /// <summary>
        /// The 32-byte key and the 16-byte IV below are set only by the constructors and passed to
        /// every decryption call.
        /// </summary>
        private byte[] _DBkey;
        private byte[] _IV;
    }
}
