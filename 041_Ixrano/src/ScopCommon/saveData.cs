/*
 * Writes simulation and program settings into XML documents and reads single values back. For
 * vehicles, saveVehicle finds or clones a vehicle element in a caller-supplied document and passes
 * it to editVehicle. editVehicle writes one child element per setting through saveXmlElement.
 * saveXmlElement and both read methods share one lookup rule: a tag found once is used, and a tag
 * found more than once throws. A missing tag is created by saveXmlElement and readXmlElement, but
 * ReadXmlElement treats it as empty. SaveConfigFile builds a new main configuration document with
 * the same helper and saves it to GUI_Parameters.configPath.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
using Ixrano.Scop.IO;
using Ixrano.Scop.CommonPar;
using Se.Ixrano.Buc.Data;
using GUI_Parameters = Ixrano.Scop.CommonPar.GUI_Parameters;

namespace ScopCommon
{
    /// <summary>
    /// Holds no state besides the formatting culture; each method works on the document it is
    /// given, except SaveConfigFile, which creates its own.
    /// </summary>
    public class saveData
    {

        /// <summary>
        /// The en-us culture formats decimals with a dot whatever the machine's culture, so 0.55 is
        /// written as "0.55" even where the current culture would write "0,55".
        /// </summary>
        private CultureInfo engCulture = new CultureInfo("en-us");
        #region ini file

        /// <summary>
        /// Updates the vehicle named vehicleName inside vehicleGroup, or adds it as a copy of the
        /// group's first child when no vehicle matches. The document is only changed in memory;
        /// saving it is left to the caller.
        /// </summary>
        public void saveVehicle(XmlDataDocument xmlDocument, XmlElement vehicleGroup, string vehicleName, CompleteSimulationData simulationData)
        {

            // GetElementsByTagName searches all descendants of the group, not just direct
            // children, so nested Vehicle elements are matched too.
            XmlNodeList vehicleList = vehicleGroup.GetElementsByTagName("Vehicle");
            for (int vehicleI = 0; vehicleI < vehicleList.Count; vehicleI++)
            {
                XmlElement vehicle = (XmlElement)vehicleList[vehicleI];
                XmlAttributeCollection attributes = vehicle.Attributes;
                // A vehicle is identified by the value of its first attribute. The first match is
                // edited and the method returns, so any later vehicle with the same name is left
                // unchanged.
                if (attributes[0].Value == vehicleName)
                {
                    editVehicle(xmlDocument, vehicle, simulationData);
                    return;
                }
            }
            // The group's first child is the template and must exist and be an element, or this
            // line fails. The deep clone carries all of the template's child values. Any element
            // that editVehicle does not write keeps the template's text, such as the elements of
            // the other program version's branch.
            XmlElement newVehicle = (XmlElement)vehicleGroup.FirstChild.CloneNode(true);
            XmlNode par = newVehicle.Attributes.GetNamedItem("VehicleType");
            // Setting InnerText on an attribute sets its value. The template must carry a
            // VehicleType attribute, otherwise par is null.
            par.InnerText = vehicleName;
            editVehicle(xmlDocument, newVehicle, simulationData);
            // The new vehicle is filled before it is appended, and it is appended as the last
            // child of the group.
            vehicleGroup.AppendChild(newVehicle);
        }

        /// <summary>
        /// Function for writing simulation-specific variables in the ini-file.
        /// </summary>
        private XmlElement editVehicle(XmlDataDocument xmlDocument, XmlElement vehicle, CompleteSimulationData simulationData)
        {
            // Each call either replaces the text of an existing child of the same name or appends
            // a new one. On a fresh element, the order of these calls is therefore the order of
            // the new children.
            saveXmlElement(xmlDocument, vehicle, "Engine", simulationData.powerTrainSelection.Engine);
            saveXmlElement(xmlDocument, vehicle, "GearBox", simulationData.powerTrainSelection.GearBox);
            saveXmlElement(xmlDocument, vehicle, "RearAxle", simulationData.powerTrainSelection.RearAxle);


            // Numeric values here are formatted with engCulture, so the file always uses a dot as
            // the decimal separator.
            saveXmlElement(xmlDocument, vehicle, "RatioFinalGear", simulationData.powerTrainSelection.RearAxleRatio.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "TireDim", simulationData.powerTrainSelection.WheelDim.FPC); // 12R24

            saveXmlElement(xmlDocument, vehicle, "VehicleMass", simulationData.externalSelection.totalVehicleWeight.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "PowerTakeOff", simulationData.externalSelection.PTO.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "AllWheelDrive", simulationData.powerTrainSelection.FrontWheelDrive.ToString());
            saveXmlElement(xmlDocument, vehicle, "AirResistanceCoeff", simulationData.externalSelection.aerodynamic.airResistanceCoefficient.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "CruisingSpeed", simulationData.externalSelection.cruisingSpeed.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "DriveAxleWeight", simulationData.externalSelection.driveAxleWeight.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "ExhaustBrake", simulationData.powerTrainSelection.HasExhaustBrake.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "Opticruise", simulationData.powerTrainSelection.opticruise.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "vehicleTypeTruck", simulationData.configSettings.BusOrTruck.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "RoadSurface", simulationData.externalSelection.roadSurface.Id);
            saveXmlElement(xmlDocument, vehicle, "RoadName", simulationData.externalSelection.roadTopography.Id);
            saveXmlElement(xmlDocument, vehicle, "NumberOfWheels", simulationData.powerTrainSelection.NumberOfWheels.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "height", simulationData.externalSelection.aerodynamic.height.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "width", simulationData.externalSelection.aerodynamic.width.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "AllowedSwung", simulationData.externalSelection.allowedSwung.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "NumberOfStops", simulationData.externalSelection.numberOfStops.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "AccelerationLimiter", simulationData.powerTrainSelection.AccelerationLimiter.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "Direction", simulationData.externalSelection.direction.ToString(engCulture));
            // Stars writes seven extra elements, and every other version writes retarderType and
            // driverSkillLevel instead. Elements from the branch not taken are neither written nor
            // removed, so old values stay in the vehicle.
            if (simulationData.configSettings.programVersion == programVersion.Stars)
            {
                saveXmlElement(xmlDocument, vehicle, "Crriso", simulationData.powerTrainSelection.Crriso.ToString(engCulture));
                // RoadNameStars receives the same topography Id that was written to RoadName
                // above.
                saveXmlElement(xmlDocument, vehicle, "RoadNameStars", simulationData.externalSelection.roadTopography.Id.ToString(engCulture));
                saveXmlElement(xmlDocument, vehicle, "retarderEnable", simulationData.powerTrainSelection.RetarderEnable.ToString(engCulture));
                saveXmlElement(xmlDocument, vehicle, "StarsDrivingStyle", simulationData.externalSelection.realityFactors.StarsDrivingStyle);
                saveXmlElement(xmlDocument, vehicle, "ShiftProgram", simulationData.powerTrainSelection.ShiftProgram.ToString(engCulture));
                saveXmlElement(xmlDocument, vehicle, "useDefaultCruisingSpeed", simulationData.externalSelection.useDefaultCruisingSpeed.ToString(engCulture));
                saveXmlElement(xmlDocument, vehicle, "preRunTime", simulationData.externalSelection.preRunTime.ToString(engCulture));
            }
            else
            {
                saveXmlElement(xmlDocument, vehicle, "retarderType", simulationData.powerTrainSelection.retarderType);
                saveXmlElement(xmlDocument, vehicle, "driverSkillLevel", simulationData.externalSelection.realityFactors.driverSkill.SkillId);
            }
            // These last four elements are written for every program version.
            saveXmlElement(xmlDocument, vehicle, "AutomaticGearboxApplication", simulationData.powerTrainSelection.AutomaticGearboxApplication.ToString());
            saveXmlElement(xmlDocument, vehicle, "TransferboxLow", simulationData.powerTrainSelection.TransferboxLow.ToString());
            saveXmlElement(xmlDocument, vehicle, "LifetimeMilage", simulationData.externalSelection.lifetimeMilage.ToString(engCulture));
            saveXmlElement(xmlDocument, vehicle, "LifeTime", simulationData.externalSelection.lifeTime.ToString(engCulture));

            // The same element that was passed in is returned. saveVehicle ignores the result.
            return vehicle;

        }


        /// <summary>
        /// Function for making sure that newly written variables by the user can be saved also.
        /// </summary>
        public void saveXmlElement(XmlDataDocument xmlDocument, XmlElement baseElement, string whatToRead, string valueToSave)
        {
            // The search covers all descendants of baseElement. A same-named element nested deeper
            // therefore counts as a match, and a second one counts as a duplicate.
            XmlNodeList attribList = baseElement.GetElementsByTagName(whatToRead);

            // Exactly one match is overwritten, more than one throws, and none leads to a new
            // child being appended directly under baseElement.
            if (attribList.Count == 1)
            {
                // The element's content is replaced by the text, so an empty element such as
                // <Engine/> is filled as well.
                attribList[0].InnerText = valueToSave;
            }
            else if (attribList.Count > 1)
            {
                // Duplicates stop the write before anything is changed. The exception goes to the
                // caller, so any calls after it in editVehicle or SaveConfigFile do not run.
                throw new Exception("More than one element was found");
            }
            else
            {
                try
                {
                    // The new element is created by the owning document and appended as the last
                    // child of baseElement.
                    XmlElement tmpNewElement = xmlDocument.CreateElement(whatToRead);
                    tmpNewElement.InnerText = valueToSave;
                    baseElement.AppendChild(tmpNewElement);
                }
                catch
                {
                    // A failure while creating or appending is reported in a message box and not
                    // rethrown, so the value is simply not written and the caller goes on.
                    MessageBox.Show("Unable to read: " + whatToRead);
                }
            }
        }


        /// <summary>
        /// Function for making sure that newly written variables by the user can also be read.
        /// </summary>
        public string readXmlElement(XmlDataDocument xmlDocument, XmlElement baseElement, string whatToRead, string defaultValue)
        {
            // defaultValue is returned whenever the element is missing. The missing element is
            // also added to the in-memory document with that default text, so a later save of this
            // document will include it.
            string returnValue = defaultValue;
            XmlNodeList attribList = baseElement.GetElementsByTagName(whatToRead);

            if (attribList.Count == 1)
            {
                // Every comma in the text becomes a dot, so a value stored as "0,6" is returned as
                // "0.6". This applies to any text, not only numbers.
                returnValue = attribList[0].InnerText.Replace(",", ".");
            }
            else if (attribList.Count > 1)
            {
                // As in saveXmlElement, duplicates throw and nothing is returned or added.
                throw new Exception("More then one element was found");
            }
            else
            {
                try
                {
                    // Only the in-memory document gains the element; nothing is written to disk
                    // here.
                    XmlElement tmpNewElement = xmlDocument.CreateElement(whatToRead);
                    tmpNewElement.InnerText = defaultValue;
                    baseElement.AppendChild(tmpNewElement);
                }
                catch
                {
                    MessageBox.Show("Unable to read: " + whatToRead);
                }
            }

            // The method returns the found text with commas replaced, or defaultValue if the
            // element was missing or could not be added.
            return returnValue;
        }

        /// <summary>
        /// A read-only variant: it takes no default, replaces no commas and never changes the
        /// document. A missing element gives an empty string.
        /// </summary>
        public string ReadXmlElement(XmlElement baseElement, string tagName)
        {
            string returnValue;

            XmlNodeList attribList = baseElement.GetElementsByTagName(tagName);

            if (attribList.Count == 1)
            {
                returnValue = attribList[0].InnerText;
            }
            else if (attribList.Count > 1)
            {
                // Duplicates throw just as in the other lookups.
                throw new Exception("More then one element was found");
            }
            else
            {
                returnValue = "";
            }

            return returnValue;
        }

        #endregion

        #region scop_main_config

        /// <summary>
        /// Builds the main configuration file from configSettings and overwrites the file at
        /// GUI_Parameters.configPath. roadData is not read here.
        /// </summary>
        public void SaveConfigFile(ConfigSettings_str configSettings, TransportMission roadData)
        {
            XmlDataDocument xmlDocument = new XmlDataDocument();
            // The document starts empty, so each saveXmlElement call below takes the append
            // branch. The previous file's contents are neither read nor kept.
            xmlDocument.LoadXml("<ScopMainConfig></ScopMainConfig>");

            XmlElement configNode = (XmlElement)xmlDocument.GetElementsByTagName("ScopMainConfig")[0];
            climate climate;
            climate = new climate();
            climate = configSettings.climate;
            // Convert.ToString formats numeric values with the current culture, unlike
            // editVehicle. readXmlElement turns commas back into dots when such values are read.
            saveXmlElement(xmlDocument, configNode, "ShowConfigAtStartup", Convert.ToString(configSettings.showConfigAtStartup));
            saveXmlElement(xmlDocument, configNode, "AmbientTemp", Convert.ToString(configSettings.ambientTemp));

            saveXmlElement(xmlDocument, configNode, "VeryCold", Convert.ToString(configSettings.climate.VeryCold));
            saveXmlElement(xmlDocument, configNode, "ColdNeverHot", Convert.ToString(configSettings.climate.ColdNeverHot));
            saveXmlElement(xmlDocument, configNode, "Mixed", Convert.ToString(configSettings.climate.Mixed));
            saveXmlElement(xmlDocument, configNode, "HotNeverCold", Convert.ToString(configSettings.climate.HotNeverCold));
            saveXmlElement(xmlDocument, configNode, "VeryHot", Convert.ToString(configSettings.climate.VeryHot));

            saveXmlElement(xmlDocument, configNode, "AccTestStartRpm", Convert.ToString(configSettings.startRpm));
            saveXmlElement(xmlDocument, configNode, "AccTestEndRpm", Convert.ToString(configSettings.endRpm));

            saveXmlElement(xmlDocument, configNode, "Language", Convert.ToString(configSettings.language));
            saveXmlElement(xmlDocument, configNode, "RoadGradient", Convert.ToString(configSettings.roadGradient));

            // The Fuel section is appended before it is filled. saveXmlElement then searches and
            // appends within this section only.
            XmlElement TransferFunctions = xmlDocument.CreateElement("Fuel");
            configNode.AppendChild(TransferFunctions);
            saveXmlElement(xmlDocument, TransferFunctions, "AdBlueSulphurContent", Convert.ToString(configSettings.fuel.AdBlue.SulphurContent));
            saveXmlElement(xmlDocument, TransferFunctions, "DieselSulphurContent", Convert.ToString(configSettings.fuel.Diesel.SulphurContent));
            saveXmlElement(xmlDocument, TransferFunctions, "EthanolSulphurContent", Convert.ToString(configSettings.fuel.Ethanol.SulphurContent));
            saveXmlElement(xmlDocument, TransferFunctions, "GasSulphurContent", Convert.ToString(configSettings.fuel.Gas.SulphurContent));
            saveXmlElement(xmlDocument, TransferFunctions, "AdBlueDensity", Convert.ToString(configSettings.fuel.AdBlue.Density));
            saveXmlElement(xmlDocument, TransferFunctions, "DieselDensity", Convert.ToString(configSettings.fuel.Diesel.Density));
            saveXmlElement(xmlDocument, TransferFunctions, "EthanolDensity", Convert.ToString(configSettings.fuel.Ethanol.Density));
            saveXmlElement(xmlDocument, TransferFunctions, "GasDensity", Convert.ToString(configSettings.fuel.Gas.Density));
            saveXmlElement(xmlDocument, TransferFunctions, "AdBlueCO2Reduction", Convert.ToString(configSettings.fuel.AdBlue.CO2Reduction));
            saveXmlElement(xmlDocument, TransferFunctions, "DieselCO2Reduction", Convert.ToString(configSettings.fuel.Diesel.CO2Reduction));
            saveXmlElement(xmlDocument, TransferFunctions, "EthanolCO2Reduction", Convert.ToString(configSettings.fuel.Ethanol.CO2Reduction));
            saveXmlElement(xmlDocument, TransferFunctions, "GasCO2Reduction", Convert.ToString(configSettings.fuel.Gas.CO2Reduction));
            saveXmlElement(xmlDocument, TransferFunctions, "AdBlueFuelTypeSpecific", Convert.ToString(configSettings.fuel.AdBlue.FuelTypeSpecific));
            saveXmlElement(xmlDocument, TransferFunctions, "DieselFuelTypeSpecific", Convert.ToString(configSettings.fuel.Diesel.FuelTypeSpecific));
            saveXmlElement(xmlDocument, TransferFunctions, "EthanolFuelTypeSpecific", Convert.ToString(configSettings.fuel.Ethanol.FuelTypeSpecific));
            saveXmlElement(xmlDocument, TransferFunctions, "GasFuelTypeSpecific", Convert.ToString(configSettings.fuel.Gas.FuelTypeSpecific));

            // Print settings get their own section and are filled the same way as Fuel.
            XmlElement printoutNode = xmlDocument.CreateElement("PrintSettings");
            configNode.AppendChild(printoutNode);

            saveXmlElement(xmlDocument, printoutNode, "printoutambientTemp", Convert.ToString(configSettings.printout.ambientTemp));
            saveXmlElement(xmlDocument, printoutNode, "printoutroadSimulation", Convert.ToString(configSettings.printout.roadSimulation));
            saveXmlElement(xmlDocument, printoutNode, "printoutairResistanceCoefficient", Convert.ToString(configSettings.printout.airResistanceCoefficient));
            saveXmlElement(xmlDocument, printoutNode, "printoutcertificate", Convert.ToString(configSettings.printout.certificate));
            saveXmlElement(xmlDocument, printoutNode, "printoutcruisingAccelleration", Convert.ToString(configSettings.printout.cruisingAccelleration));
            saveXmlElement(xmlDocument, printoutNode, "printoutcruisingGear", Convert.ToString(configSettings.printout.cruisingGear));
            saveXmlElement(xmlDocument, printoutNode, "printoutcruisingGradeability", Convert.ToString(configSettings.printout.cruisingGradeability));
            saveXmlElement(xmlDocument, printoutNode, "printoutcruisingHpInReserve", Convert.ToString(configSettings.printout.cruisingHpInReserve));
            saveXmlElement(xmlDocument, printoutNode, "printoutcruisingHpPerTonne", Convert.ToString(configSettings.printout.cruisingHpPerTonne));
            saveXmlElement(xmlDocument, printoutNode, "printoutcruisingRpm", Convert.ToString(configSettings.printout.cruisingRpm));
            saveXmlElement(xmlDocument, printoutNode, "printoutcruisingSpeed", Convert.ToString(configSettings.printout.cruisingSpeed));
            saveXmlElement(xmlDocument, printoutNode, "printoutoffsetSpeed", Convert.ToString(configSettings.printout.offsetSpeed));
            saveXmlElement(xmlDocument, printoutNode, "printoutdriveAxleWeight", Convert.ToString(configSettings.printout.driveAxleWeight));
            saveXmlElement(xmlDocument, printoutNode, "printoutengine", Convert.ToString(configSettings.printout.engine));
            saveXmlElement(xmlDocument, printoutNode, "printoutfrictionCoefficient", Convert.ToString(configSettings.printout.frictionCoefficient));
            saveXmlElement(xmlDocument, printoutNode, "printoutfrontArea", Convert.ToString(configSettings.printout.frontArea));
            saveXmlElement(xmlDocument, printoutNode, "printoutfuelConFlat", Convert.ToString(configSettings.printout.fuelConFlat));
            saveXmlElement(xmlDocument, printoutNode, "printoutfuelDensity", Convert.ToString(configSettings.printout.fuelDensity));
            saveXmlElement(xmlDocument, printoutNode, "printoutgearbox", Convert.ToString(configSettings.printout.gearbox));
            saveXmlElement(xmlDocument, printoutNode, "printoutgtw", Convert.ToString(configSettings.printout.gtw));
            saveXmlElement(xmlDocument, printoutNode, "printoutlifeTimeMilage", Convert.ToString(configSettings.printout.lifeTimeMilage));
            saveXmlElement(xmlDocument, printoutNode, "printoutmaxGradeability", Convert.ToString(configSettings.printout.maxGradeability));
            saveXmlElement(xmlDocument, printoutNode, "printoutmaxHpPerTonne", Convert.ToString(configSettings.printout.maxHpPerTonne));
            saveXmlElement(xmlDocument, printoutNode, "printoutmaxStartability", Convert.ToString(configSettings.printout.maxStartability));
            saveXmlElement(xmlDocument, printoutNode, "printoutmaxVelocity", Convert.ToString(configSettings.printout.maxVelocity));
            saveXmlElement(xmlDocument, printoutNode, "printoutminReverseVelocity", Convert.ToString(configSettings.printout.minReverseVelocity));
            saveXmlElement(xmlDocument, printoutNode, "printoutnrOfStops", Convert.ToString(configSettings.printout.nrOfStops));
            saveXmlElement(xmlDocument, printoutNode, "printoutpower", Convert.ToString(configSettings.printout.power));
            saveXmlElement(xmlDocument, printoutNode, "printoutpto", Convert.ToString(configSettings.printout.pto));
            saveXmlElement(xmlDocument, printoutNode, "printoutrearAxle", Convert.ToString(configSettings.printout.rearAxle));
            saveXmlElement(xmlDocument, printoutNode, "printoutrearAxleRatio", Convert.ToString(configSettings.printout.rearAxleRatio));
            saveXmlElement(xmlDocument, printoutNode, "printoutroadType", Convert.ToString(configSettings.printout.roadType));
            saveXmlElement(xmlDocument, printoutNode, "printouttorque", Convert.ToString(configSettings.printout.torque));
            saveXmlElement(xmlDocument, printoutNode, "printouttyre", Convert.ToString(configSettings.printout.tyre));
            saveXmlElement(xmlDocument, printoutNode, "printoutrealityCorrectionFuel", Convert.ToString(configSettings.printout.realityCorrectionFuel));
            saveXmlElement(xmlDocument, printoutNode, "printoutrealityCorrectionAdBlue", Convert.ToString(configSettings.printout.realityCorrectionAdBlue));
            saveXmlElement(xmlDocument, printoutNode, "printoutrealityDriverSkill", Convert.ToString(configSettings.printout.driverSkill));

            // The element is always written: it gets the GUI_Parameters value when the option is
            // on, and the text "false" otherwise. The two blocks below follow the same pattern.
            if (configSettings.showStars)
            {
                saveXmlElement(xmlDocument, configNode, "passwordForStars", Convert.ToString(GUI_Parameters.passwordForStars));
            }
            else
            {
                saveXmlElement(xmlDocument, configNode, "passwordForStars", "false");
            }

            if (configSettings.showExtraFunctions)
            {
                saveXmlElement(xmlDocument, configNode, "PasswordShowExtraFunctions", Convert.ToString(GUI_Parameters.PasswordShowExtraFunctions));
            }
            else
            {
                saveXmlElement(xmlDocument, configNode, "PasswordShowExtraFunctions", "false");
            }

            if (configSettings.showDeveloperTools)
            {
                saveXmlElement(xmlDocument, configNode, "PasswordForDeveloper", Convert.ToString(GUI_Parameters.PasswordForDeveloper));
            }
            else
            {
                saveXmlElement(xmlDocument, configNode, "PasswordForDeveloper", "false");
            }

            // Only Stars writes database and archive paths and creates folders. The other version
            // writes just the version name and the last vehicle.
            if (configSettings.programVersion == programVersion.Stars)
            {
                saveXmlElement(xmlDocument, configNode, "ProgramVersion", "Stars");
                // The element name itself comes from GUI_Parameters, and the Scop branch uses a
                // different one, so each version stores its last vehicle under its own tag.
                saveXmlElement(xmlDocument, configNode, GUI_Parameters.VehicleFromLastShutDownSTARS, Convert.ToString(configSettings.VehicleFromLastShutDown));

                // An empty path is replaced by a fixed default, stored into configSettings and
                // then written. The same rule applies to each path below.
                if (configSettings.pathToEngineDB.ToString() == "")
                {
                    configSettings.pathToEngineDB = "\\\\fileserver.example\\usermapp\\Stars\\Data\\Components\\Engines";
                }
                saveXmlElement(xmlDocument, configNode, "pathToEngineDB", Convert.ToString(configSettings.pathToEngineDB));

                if (configSettings.pathToRearAxleDB.ToString() == "")
                {
                    configSettings.pathToRearAxleDB = "\\\\fileserver.example\\usermapp\\Stars\\Data\\Components\\Axles";
                }
                saveXmlElement(xmlDocument, configNode, "pathToRearAxleDB", Convert.ToString(configSettings.pathToRearAxleDB));

                if (configSettings.pathToGearboxDB.ToString() == "")
                {
                    configSettings.pathToGearboxDB = "\\\\fileserver.example\\usermapp\\Stars\\Data\\Components\\Gearboxes";
                }
                saveXmlElement(xmlDocument, configNode, "pathToGearboxDB", Convert.ToString(configSettings.pathToGearboxDB));

                if (configSettings.pathToRoadDB.ToString() == "")
                {
                    configSettings.pathToRoadDB = "\\\\fileserver.example\\usermapp\\Stars\\Data\\Road";
                }
                saveXmlElement(xmlDocument, configNode, "pathToRoadDB", Convert.ToString(configSettings.pathToRoadDB));

                if (configSettings.pathToStarsArchive.ToString() == "")
                {
                    configSettings.pathToStarsArchive = "C:\\Stars\\Saved_simulations";
                }
                saveXmlElement(xmlDocument, configNode, "pathToStarsArchive", Convert.ToString(configSettings.pathToStarsArchive));
                // create saved_simulations catalog if not exist
                if (!Directory.Exists(configSettings.pathToStarsArchive))
                {
                    // CreateDirectory also creates missing parent folders. An IO failure here is
                    // not caught, so the exception leaves the method before the file is saved.
                    Directory.CreateDirectory(configSettings.pathToStarsArchive);
                }

                // pathToWorkCataloge
                if (configSettings.pathToWorkCataloge.ToString() == "")
                {
                    // Default work folder used when none is set; it is created below if missing,
                    // in the same way as the archive folder.
                    configSettings.pathToWorkCataloge = "c:\\stars_work\\";
                }
                saveXmlElement(xmlDocument, configNode, "pathToWorkCataloge", Convert.ToString(configSettings.pathToWorkCataloge));
                // create work catalog if not exist
                if (!Directory.Exists(configSettings.pathToWorkCataloge))
                {
                    // As with the archive folder, a failure here propagates and the configuration
                    // file is not written.
                    Directory.CreateDirectory(configSettings.pathToWorkCataloge);
                }

            }
            else
            {
                // Scop writes no paths and creates no folders, so any path settings are left out
                // of its file.
                saveXmlElement(xmlDocument, configNode, "ProgramVersion", "Scop");
                saveXmlElement(xmlDocument, configNode, GUI_Parameters.VehicleFromLastShutDownSCOP, Convert.ToString(configSettings.VehicleFromLastShutDown));
            }

            // Saving replaces the whole file, so only the elements written in this method appear
            // in it.
            xmlDocument.Save(GUI_Parameters.configPath);
        }

        #endregion
    }
}
