using System.Collections.Generic;
using System;
using System.Linq;
using Ixrano.Scop.ScopMath;
using Se.Ixrano.Scop.ScopCommon;
using Ixrano.Scop.Component;
using Common = Ixrano.Scop.Component.Common;

namespace Ixrano.Scop.Phys
{
    /// <summary>
    /// Static physics helpers; gravity is written inline as 9.8066 m/s² throughout, so a change to
    /// it must be made in every method.
    /// </summary>
    public class Enviroment
    {
        /// <summary>
        /// The force that is travling in the ground in z-riktning
        /// </summary>
        /// <param name="vehicleMass"></param>
        /// <param name="Alpha"></param>
        /// <returns></returns>
        public static double CalculateMgSinAlpha(double vehicleMass, double Alpha)
        {
            // Alpha is in radians; a positive slope gives a positive force that adds to the
            // driving resistance, and a negative slope reduces it.
            return vehicleMass * 9.8066 * Math.Sin(Alpha);

        }

        /// <summary>
        /// Calculates the rotational speed on the wheel.
        /// The calcualtion is taken from page 22 of the SCOP Theory Guide.
        /// </summary>
        /// <param name="rpm"></param>
        /// <param name="gear"></param>
        /// <param name="vehicle"></param>
        /// <returns></returns>

        public static double CalculateVelocity(double rpm, int gear, IO.VehicleData vehicle)
        {
            double gearboxRatio = vehicle.gearboxData_str.gearBoxRatios[gear];
            double finalGearRatio = vehicle.rearAxleData_str.ratioFinalGear;
            double tiredR = vehicle.tireRadius;
            // Pi/30 turns rpm into rad/s, so the result is wheel speed in m/s; e.g. 1200 rpm,
            // radius 0.5, ratios 1 and 3 give about 20.9 m/s. A zero ratio divides by zero.
            double velocity = (rpm * tiredR * (Math.PI / 30)) / (gearboxRatio * finalGearRatio);
            
            return velocity;
        }


        /// <summary>
        /// Calculates the air resistance on a vehicle
        /// This calculation is taken from page 33 in the user guide.
        /// </summary>
        /// <param name="velocity"></param>
        /// <param name="vehicle"></param>
        /// <returns></returns>
        public static double CalculateAirResistance(double velocity, IO.VehicleData vehicle)
        {

            // Grows with the square of velocity, so doubling the speed gives four times the drag;
            // the sign is lost for negative velocities.
            double resistens = 0.5 * vehicle.airResistanceCoeff * vehicle.airDensity *
                                vehicle.frontalArea * velocity * velocity;
            return resistens;
        }

        /// <summary>
        /// Calculates the air density base on the ambient temparutre and pressure level.
        /// Equations can be foune in the thesis fra scientific publishing.
        /// </summary>
        /// <param name="ambientTemp"></param>
        /// <param name="vehicle"></param>
        /// <returns></returns>
        public static double CalculateAirDensity(double ambientTemp,IO.VehicleData vehicle)
        {
            // Altitude is fixed at zero, so only temperature changes the result and the vehicle
            // argument is not read.
            double altitude = 0;
            // Ideal gas law: 1013 hPa times 100 gives Pa, 0.0293 is the molar mass and 8.314472
            // the gas constant; at 15 °C (288.15 K) this gives about 1.24 kg/m³.
            double airDensity = (1013 + (-altitude/10)) *100 / (ConvertUnit.CelciusToKelvin(ambientTemp))*0.0293/8.314472;
            return airDensity;
        }

        /// <summary>
        /// Calculates the max traction force with no slippage
        /// </summary>
        /// <param name="vehicle"></param>
        /// <param name="slope"></param>
        /// <returns></returns>
        public static double MaxTractionForce(IO.VehicleData vehicle, double slope)
        {
            // Friction limit on the driven axle only; the cosine reduces the normal load as the
            // slope gets steeper.
            double maxPullingCapabilityOfOneWheel = vehicle.driveAxleLoad * 9.8066 * vehicle.roadData_str.frictionCoef * Math.Cos(slope);
            return maxPullingCapabilityOfOneWheel;
        }



        /// <summary>
        /// With no slippage
        /// </summary>
        /// <param name="gear"></param>
        /// <param name="rpm"></param>
        /// <param name="slope"></param>
        /// <param name="vehicle"></param>
        /// <returns></returns>
        public static double ForceEquation(int gear, double rpm, double slope, IO.VehicleData vehicle)
        {
            // Velocity is computed again further down, so this first result is not used.
            double vel = CalculateVelocity(rpm, gear, vehicle);
            double torque = 0;
            double driveForce = 0;
            double driveResistance = 0;
            double PineEquation = 0;
            torque = Engine.CalculateMaxEngineTorque(vehicle, rpm, gear);
            vel = CalculateVelocity(rpm, gear, vehicle);
            driveResistance = CalculateDrivingResistance(vel,slope, vehicle).Total; //Several forces acts against the vehicle's heading direction.
            driveForce = Common.CalculateTractionForce(torque, rpm, gear, vehicle); //The force at the breaking the power at the road. After power train and gear losses
            // Net force; a positive value means the vehicle can still accelerate in this gear at
            // this rpm.
            PineEquation = driveForce - driveResistance;
            return PineEquation;
        }

        
       

        /// <summary>
        /// Calculates the driving resistance on place.
        /// </summary>
        /// <param name="velocity"></param>
        /// <param name="slope"></param>
        /// <param name="vehicle"></param>
        /// <returns></returns>
        public static IO.drivingResistance CalculateDrivingResistance(double velocity, double slope, IO.VehicleData vehicle)
        {
            IO.drivingResistance dr = new IO.drivingResistance();
            // Uses total mass while the traction limits use drive axle load, so the two are not
            // interchangeable.
            dr.MgSinAlpha = CalculateMgSinAlpha(vehicle.totalMassKgs, slope);
            dr.Rolling = Wheel.CalculateRollingResistance(velocity,slope, vehicle);
            dr.Air = CalculateAirResistance(velocity, vehicle);
            return dr;
        }

        /// <summary>
        /// Calculates the rotational acceleration 
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="deltaT"></param>
        /// <returns></returns>
        public static double Accelration(double v1, double v2, double deltaT)
        {
            // A deltaT of zero gives infinity or NaN instead of an exception.
            double A = (v2 - v1)/deltaT;
            return A;
        }

        /// <summary>
        /// Simulation on a road with a constant slope with constant fuel consumption
        /// </summary>
        /// <param name="cruiseVelocity"></param>
        /// <param name="vehicle"></param>
        /// <param name="distance"></param>
        /// <param name="slope"></param>
        /// <returns> A list with Road Simulation data which can be used to antoher force simulation so that it is possible to calculate fuel and AdBlue consumption </returns>
        // Slope could be calculated outside
        public static List<RoadSimulationData> OneSlopeSimulation(double cruiseVelocity, IO.VehicleData vehicle,
                                                                  double distance, double slope)
        {
            // Builds a single-column topography: row 1 holds the slope in percent and row 2 the
            // distance in km, which is the layout TopographySimulation reads.
            double[,] topography = new double[3, 1];
            topography[0, 0] = 0; //starting point
            topography[1, 0] = slope; // slope
            // Converted to km because TopographySimulation multiplies by 1000 again.
            topography[2, 0] = distance / 1000; //ending point in km
            List<RoadSimulationData> oneSlopeSimuluation = TopographySimulation(cruiseVelocity, vehicle, topography);
            return oneSlopeSimuluation;
        }


        public static List<RoadSimulationData> RetardationSimulation(double velocity, IO.VehicleData vehicle)
        {
            List<RoadSimulationData> retardationSimulation = new List<RoadSimulationData>();
            RoadSimulationData data;
            data = new RoadSimulationData();
            data.engineRpm = 0;
            data.engineTorque = 0;
            data.time = 0;
            data.distance = 0;
            data.velocity = velocity;
            data.fuelConsumption = 0;
            data.adBlueConsumption = 0;
            retardationSimulation.Add(data);
            // Constant deceleration of 2.5 m/s²; e.g. 20 m/s stops in 8 s over 80 m.
            double ds = 2.5;
            double retardationTime = velocity / ds;
            double retardationDistance = retardationTime * (velocity / 2);


            // data is a struct already added to the list, so setting its fields again does not
            // change the first entry.
            data.engineRpm = 0;
            data.engineTorque = 0;
            data.time = retardationTime;
            data.distance = retardationDistance;
            data.velocity = 0;
            data.fuelConsumption = 0;
            data.adBlueConsumption = 0;
            retardationSimulation.Add(data);

            return retardationSimulation;
        }
        /// <summary>
        /// Simulates idling as a single step
        /// </summary>
        /// <param name="timeIdle"></param>
        /// <param name="vehicle"></param>
        /// <returns></returns>
        public static List<RoadSimulationData> IdleSimulation(double timeIdle, IO.VehicleData vehicle)
        {
            List<RoadSimulationData> idleSimulation = new List<RoadSimulationData>();
            RoadSimulationData data;
            data = new RoadSimulationData();
            data.engineRpm = 0;
            data.engineTorque = 0;
            data.time = 0;
            data.distance = 0;
            data.velocity = 0;
            data.fuelConsumption = 0;
            data.adBlueConsumption = 0;
            idleSimulation.Add(data);

            data.engineRpm = vehicle.engineData_str.idleEngineSpeed;
            // Fixed idle torque of 300, recorded whatever the engine data says.
            data.engineTorque = 300;
            data.time = timeIdle;
            data.distance = 0;
            data.velocity = 0;
            // Idle consumption is scaled by time and by 1000 before conversion; fuel is the only
            // quantity counted, and AdBlue stays zero.
            data.fuelConsumption = ConvertUnit.mgToLiterOrM3(vehicle.Fuel , timeIdle * vehicle.engineData_str.idleFuelConsumption
                * 1000);
            data.adBlueConsumption = 0;
            idleSimulation.Add(data);
           
           
            
            
            return idleSimulation;

        }

        /// <summary>
        /// Simulates an accelleration  from one velocity to an accelleration. 
        /// The accellerationen is calculated with the pine force.
        /// This function should only accelleration data if there is enough power available. 
        /// Otherwis it will cause infinate loop more or less
        /// </summary>
        /// <param name="cruiseVelocity"></param>
        /// <param name="vehicle"></param>
        /// <param name="calculateFuelConsumption"></param>
        /// <returns></returns>
        public static List<RoadSimulationData> AccelerationSimulation(double cruiseVelocity, IO.VehicleData vehicle,
                                                                       bool calculateFuelConsumption)
        {
            List<RoadSimulationData> accSimulation = new List<RoadSimulationData>();
            // Only gearbox type 2 counts as automatic; every other value takes the manual path.
            if (vehicle.gearboxData_str.gearboxType == 2) // Automatic Gear Box
            {
                accSimulation = AutomatAccTimeToCruise(cruiseVelocity, vehicle, calculateFuelConsumption);
            }
            else
            {
                accSimulation = ManuelAccTimeToCruise(cruiseVelocity, vehicle, calculateFuelConsumption);
            }


            return accSimulation;
        }


        /// <summary>
        /// Simulation for manuel gear box
        /// </summary>
        /// <param name="cruiseVelocity"></param>
        /// <param name="vehicle"></param>
        /// <param name="calculateFuelConsumption"> Destinguish between fuel consumption calcualtion or not</param>
        /// <returns>A list of calculated data</returns>
        private static List<RoadSimulationData> ManuelAccTimeToCruise(double cruiseVelocity, IO.VehicleData vehicle,
                                                                       bool calculateFuelConsumption) //also calculates fuel and adblue consumption
        {
            double time = 0;
            double velocity = 0;
            double distance = 0;
            double slope = 0;
            int gear = 1;
            int gear0 = gear;
            double timeSpentInGear = 0;
            bool calculateWithTimeSpentinGear = false;
            // Holds a traction force at the wheel, not a ratio.
            double ratioOfGears; // Viktigt med gars momentjämviktsekvationer
            double deltaT = 0.005;
            double engineSpeed0Driving;
            double transferableForce;
            double fuelInMgTotalSimulation = 0;
            double adBlueTotalSimulation = 0;
            double fuelConsumptionPerTime = 0;
            double[] fuel = new double[2];
            double acceleration;
            double engineTorque;
            IO.drivingResistance drivingResistance;
            List<RoadSimulationData> manuelSimulation = new List<RoadSimulationData>();
            RoadSimulationData data;
            data = new RoadSimulationData();
            // Resistance is evaluated at 3 m/s to pick a starting velocity, so the simulation
            // never begins from standstill.
            drivingResistance = CalculateDrivingResistance(3, slope, vehicle);
            velocity = Common.CalculateLowestVelcoity(vehicle, drivingResistance.Total, 1);
            engineSpeed0Driving = Engine.CalculateEngineSpeed(velocity, gear, vehicle);
            // Adds the clutch engagement time before the loop; powertrain losses are not included
            // in it.
            time += GearBox.CalculateTimeUsingClutch(vehicle, 0)[0]; // ska egentligen ha med kraftkedjans effektförluster, men jag gör det ej. 
            while (velocity < cruiseVelocity)
            {
                drivingResistance = CalculateDrivingResistance(velocity, slope, vehicle);
                gear0 = gear; // store previouse gear
                gear = GearBox.GearRecomendationForAcc(gear, velocity, drivingResistance.Total, vehicle);
                // Only an upshift restarts the torque ramp; a downshift keeps whatever state the
                // ramp is in.
                if (gear0 < gear)
                {
                    calculateWithTimeSpentinGear = true;
                    timeSpentInGear = 0;
                }
                if (calculateWithTimeSpentinGear)
                {
                    // Must match deltaT, or the shift ramp and the simulated time drift apart.
                    timeSpentInGear += 0.005;
                    engineTorque = Engine.EngineTorqueDuringGearShift(engineSpeed0Driving, timeSpentInGear, vehicle);
                    // Ramp ends once the shift torque reaches the full-load torque, and max torque
                    // is used from then on.
                    if (engineTorque >= (Engine.CalculateMaxEngineTorque(vehicle, engineSpeed0Driving, gear)))
                    {
                        calculateWithTimeSpentinGear = false;
                    }

                }
                else
                {
                    engineTorque = Engine.CalculateMaxEngineTorque(vehicle, engineSpeed0Driving, gear);
                }
                ratioOfGears = Common.CalculateTractionForce(engineTorque, engineSpeed0Driving, gear, vehicle);
                transferableForce = FrictionLimitingTransferableForce(vehicle, slope, ratioOfGears); //Hur stor kraft klrar däcken att överföra ner till ground
                if (vehicle.accelerationLimiter)
                {
                    // Acceleration limiter: the force is capped to what gives the allowed
                    // acceleration plus the current resistance.
                    transferableForce = Math.Min(transferableForce, (Common.CalculateMaxAllowedAcceleration(velocity, 4, 2) * vehicle.totalMassKgs + drivingResistance.Total));
                }
                // Back-calculates engine torque from the force that was actually transferred, so
                // fuel follows the limited force and not full load.
                engineTorque = Engine.CalculateEngineTorque(transferableForce, engineSpeed0Driving, gear, vehicle);

                if (calculateFuelConsumption)
                {
                    // Floating-point division: for an odd cylinder count the number of injections
                    // keeps its half (e.g. 5 becomes 2.5).
                    fuelConsumptionPerTime = deltaT * (vehicle.engineData_str.numberOfCyliders / 2.0) *
                                             engineSpeed0Driving / 60;
                    fuel = Engine.fuelConsumptionCalcSub(engineSpeed0Driving, engineTorque, fuelConsumptionPerTime,
                                                         vehicle);
                }
                else
                {
                    fuel[0] = 0;
                    fuel[1] = 0;
                }
                // Stops after 500 s of simulated time or when the vehicle rolls back, and appends
                // an all-zero row as the sentinel for failure. Without this guard the loop would
                // not end when the available force stays below the resistance.
                if (time > 500 || velocity < 0)
                {
                    data.engineRpm = 0;
                    data.engineTorque = 0;
                    data.time = 0;
                    data.distance = 0;
                    data.velocity = 0;
                    data.fuelConsumption = 0;
                    data.adBlueConsumption = 0;
                    manuelSimulation.Add(data);
                    break;
                }
                data.engineRpm = engineSpeed0Driving;
                data.engineTorque = engineTorque;
                data.time = time;
                data.distance = distance;
                data.velocity = velocity;
                // The row stores the totals before this step's fuel is added, so the first row
                // always reads zero.
                data.fuelConsumption = fuelInMgTotalSimulation;
                data.adBlueConsumption = adBlueTotalSimulation;
                manuelSimulation.Add(data);
                fuelInMgTotalSimulation += fuel[0];
                adBlueTotalSimulation += fuel[1];
                acceleration = (transferableForce - drivingResistance.Total) / vehicle.totalMassKgs;

                time += deltaT;
                // Trapezoidal distance with constant acceleration over the step, then explicit
                // Euler for the velocity.
                distance += deltaT * (velocity + acceleration * deltaT * 0.5);
                velocity += acceleration * deltaT;

                engineSpeed0Driving = Engine.CalculateEngineSpeed(velocity, gear, vehicle);



            }

            return manuelSimulation;
        }



        /// <summary>
        /// Accleartion simulation for automative vehicles.
        /// It uses a converter to compensate for the accelleration. 
        /// It could be improved by using a dynamic model for the converter
        /// </summary>
        /// <param name="cruiseVelocity"></param>
        /// <param name="vehicle"></param>
        /// <param name="calculateFuelConsumption"></param>
        /// <returns></returns>
        private static List<RoadSimulationData> AutomatAccTimeToCruise(double cruiseVelocity, IO.VehicleData vehicle,
                                                                             bool calculateFuelConsumption)
        {
            double time = 0;
            double velocity = 0;
            double distance = 0;
            double slope = 0;
            int gear = 1;
            double engineSpeed0Driving;
            double engineTorque;
            double tractionForce;
            double transferableForce;
            double deltaT = 0.005;
            double idleEngineSpeed = vehicle.engineData_str.idleEngineSpeed;
            bool lockOnLock = false;
            // Starts far in the past so the 0.4 s shift delay does not block the first gear
            // change.
            double timeSinceJumpingGear = -500;
            double engineSpeedExtraIncrement = vehicle.engineData_str.maxPowerRpm; //Stanardvärde
            double engineSpeedDownShiftStaticT = 1700;
            double engineSpeedDownShiftStaticNT = 2200;
            // Resistance threshold scaled by max torque; 2300 Nm corresponds to 20000 N.
            double treshholdForForceStartClutch = 20000 * vehicle.engineData_str.maxEngineTorque / 2300; 
            double torqueEngineDerivative = 0;
            double acceleration = 0;
            double fuelInMgTotalSimulation = 0;
            double adBlueTotalSimulation = 0;
            double fuelConsumptionPerTime = 0;
            double[] fuel = new double[2];
            List<RoadSimulationData> automatSimulation = new List<RoadSimulationData>();
            RoadSimulationData data1;
            data1 = new RoadSimulationData();
            GetEngineDerivative ed = new GetEngineDerivative();
            IO.drivingResistance drivingResistance;
            drivingResistance = CalculateDrivingResistance(velocity, slope, vehicle);
            double epsilon = 0.5;
            double torqueLimit;
            // Takes the first rpm in the torque table whose first-gear converter force beats the
            // resistance at standstill, and uses it as the launch speed.
            foreach (double rpm in vehicle.engineData_str.rpmTorque[0])
            {
                torqueLimit = (double)rpm;
                
                if (drivingResistance.Total < Ixrano.Scop.Component.AutomatGearBox.AutomatTractionForce(vehicle, 0, torqueLimit, 1, false))
                {
                    idleEngineSpeed = torqueLimit;
                    break;
                }
            }


            // Launch speed is never below 900 rpm.
            if (idleEngineSpeed < 900)
            {
                idleEngineSpeed = 900;
            }
            engineSpeed0Driving = idleEngineSpeed;
            velocity = 0;
            // Time starts at epsilon, so the first row does not show 0 s.
            time = epsilon;
            
            int gear1Or2;
            // Gearbox names containing "GA" allow lock-up only from second gear.
            if(vehicle.gearboxData_str.gearBoxName.Contains("GA"))
            {
                gear1Or2 = 2;
            }
            else
            {
                gear1Or2 = 1;
            }

            while (velocity < cruiseVelocity)
            {
                drivingResistance = CalculateDrivingResistance(velocity, slope, vehicle);
                engineSpeed0Driving = Engine.EngineSpeedForAutomatGearBox(lockOnLock, engineSpeed0Driving, deltaT,
                                                                          velocity, vehicle, gear, time - timeSinceJumpingGear,
                                                                          torqueEngineDerivative);
                if (lockOnLock)
                {
                    if (drivingResistance.Total > treshholdForForceStartClutch)
                    {
                        engineSpeedExtraIncrement = engineSpeedDownShiftStaticNT;
                    }
                    else
                    {
                        engineSpeedExtraIncrement = engineSpeedDownShiftStaticT;
                    }
                }
                else
                {
                    if (drivingResistance.Total > treshholdForForceStartClutch)
                    {
                        engineSpeedExtraIncrement = engineSpeedDownShiftStaticNT;
                    }
                    else
                    {
                        engineSpeedExtraIncrement = vehicle.engineData_str.maxPowerRpm;
                    }
                }

                // Lock-up needs the converter speed ratio above 0.8 and at least 0.4 s since the
                // last shift; in a single step this branch takes precedence over an upshift.
                if (!lockOnLock && gear >= gear1Or2 && timeSinceJumpingGear + 0.4 < time &&
                    AutomatGearBox.ConverterSpeedRatio(engineSpeed0Driving, velocity, vehicle, gear) > 0.8)
                {
                    lockOnLock = true;
                }
                else if(engineSpeed0Driving > engineSpeedExtraIncrement && gear < vehicle.gearboxData_str.numberOfGears && timeSinceJumpingGear + 0.4 < time)
                {
                    gear++;
                    // Each upshift unlocks the converter again.
                    lockOnLock = false;
                    timeSinceJumpingGear = time;
                }

                
                // startsituationen kan inte bli helt korrekt då den behöver en accelleration och därmed kräver en hastighet som är den hastigheten som accelerationen ska uppnå. 
                // det går att kompensera genom att ge en accelleration vid nolla hastigiheten som är baserad på statisk.
                tractionForce = AutomatGearBox.AutomatTractionForce(vehicle, velocity, engineSpeed0Driving, gear,lockOnLock);
                transferableForce = FrictionLimitingTransferableForce(vehicle, slope, tractionForce); //Hur stor kraft klrar däcken att överföra ner till ground
                if (vehicle.accelerationLimiter)
                {
                    transferableForce = Math.Min(transferableForce, (Common.CalculateMaxAllowedAcceleration(velocity, 4, 2)*vehicle.totalMassKgs + drivingResistance.Total));
                }
                // CALCULATING ENGINE TORQE, WE NEED TO CALCULATE BOTH INTERNAL TORQUE AND EXTERNALTORQUE

                if (lockOnLock && transferableForce < tractionForce) // Lockon lock
                {
                    engineTorque = Engine.CalculateEngineTorque(transferableForce, engineSpeed0Driving, gear, vehicle);
                    torqueEngineDerivative = 0;
                }
                else if (lockOnLock) //if we are not limited by the enging force.
                {
                    engineTorque = Engine.CalculateMaxEngineTorque(vehicle, engineSpeed0Driving, gear); 
                    torqueEngineDerivative = 0;
                }
                else if (!lockOnLock && transferableForce < tractionForce) // limited force through the converter
                {
                    double converterOutputTorque = Engine.CalculateEngineTorque(transferableForce, engineSpeed0Driving, gear, vehicle);
                    // Converter case: engine torque is the output torque divided by the torque
                    // ratio.
                    engineTorque = converterOutputTorque / AutomatGearBox.ConverterTR(engineSpeed0Driving, velocity, vehicle, gear);
                    torqueEngineDerivative = 0;
                }
                else
                {
                    engineTorque = Engine.CalculateMaxEngineTorque(vehicle, engineSpeed0Driving, gear);
                    double converterOutputTorque = AutomatGearBox.ConverterTorqueWithoutTR(engineSpeed0Driving, gear, velocity,vehicle);
                    // Excess torque spins up the engine through its inertia; the derivative is fed
                    // into the next step's engine speed.
                    torqueEngineDerivative = ed.EngineDerivative(engineTorque, converterOutputTorque, vehicle.engineData_str.momentOfInertia);
                }

                // CALCULATING ENGINE CONSUMPTION

                if (calculateFuelConsumption)
                {                    
                    fuelConsumptionPerTime = deltaT * (vehicle.engineData_str.numberOfCyliders / 2.0) *
                                             engineSpeed0Driving / 60;
                    fuel = Engine.fuelConsumptionCalcSub(engineSpeed0Driving, engineTorque, fuelConsumptionPerTime,
                                                         vehicle);
                }
                else
                {
                    fuel[0] = 0;
                    fuel[1] = 0;
                }                

                // Same failure sentinel as in the manual path: one zero row and then stop.
                if (time > 500 || velocity<0) // No suitable accelleration was found. We got to a dead stop.
                {
                    data1.engineRpm = 0;
                    data1.engineTorque = 0;
                    data1.time = 0;
                    data1.distance = 0;
                    data1.velocity = 0;
                    data1.fuelConsumption = 0;
                    data1.adBlueConsumption = 0;
                    automatSimulation.Add(data1);
                    break;
                }
                
                data1.engineRpm = engineSpeed0Driving;
                data1.engineTorque = engineTorque;
                data1.time = time;
                data1.distance = distance;
                data1.velocity = velocity;
                data1.fuelConsumption = fuelInMgTotalSimulation;
                data1.adBlueConsumption = adBlueTotalSimulation;
                automatSimulation.Add(data1);
                fuelInMgTotalSimulation += fuel[0];
                adBlueTotalSimulation += fuel[1];

                acceleration = (transferableForce - drivingResistance.Total) / vehicle.totalMassKgs;

                time += deltaT;
                distance += deltaT * (velocity + acceleration * deltaT * 0.5);
                velocity += acceleration * deltaT;

            }

            return automatSimulation;
        }

        /// <summary>
        /// With the friction limiter
        /// </summary>
        /// <param name="vehicle"></param>
        /// <param name="slopeRad"></param>
        /// <param name="TractionForce"></param>
        /// <returns></returns>
        private static double FrictionLimitingTransferableForce(IO.VehicleData vehicle, double slopeRad, double TractionForce)
        {
            double FörstaDelenAvekv = vehicle.driveAxleLoad*9.8066*vehicle.roadData_str.frictionCoef*Math.Cos(slopeRad);
            // Traction is the smaller of the powertrain force and the axle friction limit.
            FörstaDelenAvekv = Math.Min(TractionForce, FörstaDelenAvekv);
                                 
            return FörstaDelenAvekv;
        }
        /// <summary>
        /// This function can be used for a fast estimation of fuel consumption on a specific slope. 
        /// Inputs data: topography (row 1 slope [%], row 2 distance [km]), cruiseVelocity [m/s], vehicle
        /// </summary>
        /// <param name="cruiseVelocity"></param>
        /// <param name="vehicle"></param>
        /// <param name="topography"></param>
        /// <returns></returns>
        public static List<RoadSimulationData> TopographySimulation(double cruiseVelocity, IO.VehicleData vehicle,
                                                                    double[,] topography)
        {
            List<RoadSimulationData> topographySimulation = new List<RoadSimulationData>();
            RoadSimulationData data;
            data = new RoadSimulationData();
            double slope, velocity, distance, time;
            // Column count of a 3-row array. A topography that does not have 3 rows gives a wrong
            // count.
            double numberOfSlopes = topography.Length / 3; // topography[x, y]
            double[] gearAndVelocity;
            int gear;
            double[] fuelConsumption;
            double engineRpm;
            double engineTorque;
            for (int i = 0; i < numberOfSlopes; i++)
            {
                slope = ConvertUnit.PercentToRad(topography[1, i]);
                distance = topography[2, i];
                gearAndVelocity = Common.CalculateVelocity(cruiseVelocity, slope, vehicle);
                velocity = gearAndVelocity[0];
                gear = (int)gearAndVelocity[1];
                // On a slope the vehicle cannot hold, a single zero row is added and the remaining
                // segments are skipped.
                if (velocity <= 0)
                {
                    data.engineRpm = 0;
                    data.engineTorque = 0;
                    data.time = 0;
                    data.distance = 0;
                    data.velocity = 0;
                    data.fuelConsumption = 0;
                    data.adBlueConsumption = 0;
                    topographySimulation.Add(data);
                    break; // To hungry
                }
                // Distance is in km, so the 1000 gives seconds when velocity is in m/s.
                time = 1000 * distance / velocity;
                fuelConsumption = Engine.StaticFuelConsumption(gear, velocity, slope, distance, vehicle);
                engineRpm = fuelConsumption[3];
                engineTorque = fuelConsumption[4];
                data.engineRpm = engineRpm;
                data.engineTorque = engineTorque;
                // data is reused, so time, distance and consumption build up as running totals
                // across the segments.
                data.time = data.time + time;
                data.distance = data.distance + distance * 1000;
                data.velocity = velocity;
                data.fuelConsumption = data.fuelConsumption + fuelConsumption[0];
                data.adBlueConsumption = data.adBlueConsumption + fuelConsumption[1];
                topographySimulation.Add(data);

            }
            return topographySimulation;
        }

        /// <summary>
        /// Calculates the transferable force and the steepest slope [%] that can be climbed at the given velocity
        /// </summary>
        /// <param name="vehicle"></param>
        /// <param name="powertrainForce"></param>
        /// <param name="velocity"></param>
        /// <returns></returns>
        public static double[] MaxTractionForce(IO.VehicleData vehicle, double powertrainForce, double velocity)
        {
            double transferableForce =  powertrainForce;
            double drivingResistance = 0;
            double [] answer = new double[2];

            double epsilonAlpha = ConvertUnit.PercentToRad(0.1); // 0,1 procent lutning
            double slope = epsilonAlpha * 100;
            double i = 0;
            double kurAlpha = 0;
            // Fixed-point search on the slope, ending when the step is under 0.1 % or after 50
            // iterations.
            while (Math.Abs(slope) >= epsilonAlpha && i++ < 50) // at most 50 iterations
            {
                double testTransferableForce = vehicle.roadData_str.frictionCoef * vehicle.driveAxleLoad * 9.8066 * Math.Cos(kurAlpha);
                transferableForce = Math.Min(powertrainForce, testTransferableForce);
                drivingResistance = CalculateDrivingResistance(velocity,kurAlpha, vehicle).Total;
                double forceInX = transferableForce - drivingResistance;
                // Asin of a ratio above 1 in magnitude gives NaN, which then passes into the
                // result.
                slope = Math.Asin(forceInX / (vehicle.totalMassKgs * 9.8066));
                kurAlpha = kurAlpha + slope;
                
            }


            answer[0] = transferableForce;
            answer[1] = ConvertUnit.RadToPercent(kurAlpha);
            return answer;
        }


        /// <summary>
        /// Calculates the steepest downhill slope where the powertrain can hold the given velocity
        /// </summary>
        /// <param name="velocity"></param>
        /// <param name="vehicle"></param>
        public static double MaxDownhillSlopeAtVelocity(double velocity, IO.VehicleData vehicle)
        {
            double powertrainForce, brakeForce, maxDownHillSlope;
            int gear = GearBox.GearRecomendationForBreaking(velocity, vehicle);
            // Returns -1 as a sentinel when no gear can take this velocity.
            if (gear == -1) // Cant enter the velocity if we are over speding the system. I would say this is a safe way of doing it. 
            {
                return -1d;
            }
            double engineRpm = Engine.CalculateEngineSpeed(velocity, gear, vehicle);
            powertrainForce = CalculatePowertrainLosses(engineRpm, gear, vehicle).powertrainTotal;
            // Powertrain losses act as braking, so the sign is flipped to give a force along the
            // direction of travel.
            brakeForce = -1 * powertrainForce;
            maxDownHillSlope = -1 * CalcAlphaForEquilibirum(velocity, vehicle, brakeForce);
            return maxDownHillSlope;
        }

        /// <summary>
        /// Calculate the slope that is needed to be in an equilibirum at a given velocity with a given force
        /// </summary>
        /// <param name="velocity"></param>
        /// <param name="vehicle"></param>
        /// <param name="actualForce"></param>
        /// <returns></returns>
        public static double CalcAlphaForEquilibirum(double velocity, IO.VehicleData vehicle, double actualForce)
        {
            double slope;
            double rollingResistance = Wheel.CalculateRollingResistance(velocity, vehicle);
            double airResistance = CalculateAirResistance(velocity, vehicle);
            slope = (actualForce - rollingResistance - airResistance) / (vehicle.totalMassKgs * 9.8066);
            // Result is in radians; a force ratio above 1 in magnitude gives NaN.
            slope = Math.Asin(slope);
            return slope;
        }


        /// <summary>
        /// A simplified tractionclass. It is valid for road section were the slope is constant. 
        /// </summary>
        /// <param name="tractionClassSurface"></param>
        /// <param name="tractionClassTopography"></param>
        /// <param name="numberOfStops"></param>
        /// <param name="roadLength"></param>
        /// <returns></returns>
        public static double TractionClass(double tractionClassSurface, double tractionClassTopography, int numberOfStops, double roadLength)
        {
            double tractionClass;
            double velocityContribution = TractionClassVelocity(numberOfStops, roadLength);
            tractionClass = velocityContribution + tractionClassSurface + tractionClassTopography;
            // Always clamped to the range [1, 3].
            tractionClass = Math.Min(tractionClass, 3);
            tractionClass = Math.Max(tractionClass, 1);
            return tractionClass;
        }

        /// <summary>
        /// numberOfStops should indicate the number of stops on the entire topography
        /// because this is the way it is solved in the trucknav software. 
        /// </summary>
        /// <param name="numberOfStop"></param>
        /// <param name="roadLength"></param>
        /// <returns></returns>

        public static double TractionClassVelocity(double numberOfStop, double roadLength)
        {
            // Stops per 100 length units minus 2, divided by 150; e.g. 5 stops on 100 give
            // (5-2)/150 = 0.02. A zero length divides by zero.
            double tractionClassVelocity = (((numberOfStop / roadLength) * 100) - 2) / 150;
            tractionClassVelocity = Math.Max(0, tractionClassVelocity);
            return tractionClassVelocity;
        }


        /// <summary>
        /// Combines the forward and backward topography traction classes for the given direction
        /// </summary>
        /// <param name="tractionForceForward"></param>
        /// <param name="tractionForceBackward"></param>
        /// <param name="direction">forward = 1 or backward=2 or both forward and backward=3</param> 
        /// <returns></returns>
        public static double TractionClassTopogrphy(double tractionForceForward, double tractionForceBackward,
                                                    int direction)
        {
            double tractionClassTopography;
            switch (direction)
            {

                case 1: //forward
                    tractionClassTopography = tractionForceForward;
                    break;
                case 2: //Backward
                    tractionClassTopography = tractionForceBackward;
                    break;
                case 3: // Forwards and backwards
                    // Cubic mean of both directions, matching the cube weighting used in
                    // TractionClassTopography.
                    tractionClassTopography = (Math.Pow(tractionForceForward, 3) * 0.5) + (Math.Pow(tractionForceBackward, 3) * 0.5);
                    tractionClassTopography = Math.Pow(tractionClassTopography, 0.33333333);
                    break;
                default:
                    // Any direction other than 1, 2 or 3 throws.
                    throw new Exception("unknomn direction");

            }
            return tractionClassTopography;
        }        
                
        public static IO.powertrainLosses CalculatePowertrainLosses(double engineRpm, int gear, IO.VehicleData vehicle)
        {
            double gearboxRatio = vehicle.gearboxData_str.gearBoxRatios[gear];
            double finalGearRatio = vehicle.rearAxleData_str.ratioFinalGear;
            double tiredR = vehicle.tireRadius;
            IO.powertrainLosses powertrain = new IO.powertrainLosses();
            // Order matters: the retarder input uses the exhaust brake torque before it is scaled
            // by the gear ratio only when the retarder is not primary.
            powertrain.exhaustbrakeOrEnginebrake = Engine.TorqueFromExhaustBrake(engineRpm, vehicle);
            if (!vehicle.gearboxData_str.retarderData_str.primaryRetarder)
            {
                // powertrainTotal is read while the struct is still only partly filled.
                powertrain.gearbox = GearBox.CalculateGearBoxLosses(gear, engineRpm, powertrain.powertrainTotal, vehicle);
                powertrain.gearbox *= gearboxRatio;
                powertrain.exhaustbrakeOrEnginebrake *= gearboxRatio;
                powertrain.retarder = Retarder.TorqueFromRetarder(engineRpm, gear, vehicle, powertrain.exhaustbrakeOrEnginebrake);
            }
            else
            {
                powertrain.retarder = Retarder.TorqueFromRetarder(engineRpm, gear, vehicle, powertrain.exhaustbrakeOrEnginebrake);
                powertrain.gearbox = GearBox.CalculateGearBoxLosses(gear, engineRpm, powertrain.powertrainTotal, vehicle);
                powertrain.gearbox *= gearboxRatio;
                powertrain.exhaustbrakeOrEnginebrake *= gearboxRatio;
                powertrain.retarder *= gearboxRatio;
                
            }
            powertrain.finalGear = Rearaxel.calcRearAxleLosses(engineRpm / gearboxRatio, powertrain.powertrainTotal, vehicle);
            // Turns every torque into a force at the wheel using final gear ratio divided by tire
            // radius.
            powertrain.exhaustbrakeOrEnginebrake *= finalGearRatio / tiredR;
            powertrain.gearbox *= finalGearRatio / tiredR;

            powertrain.retarder *= finalGearRatio / tiredR;
            powertrain.finalGear *= finalGearRatio / tiredR;

            return powertrain;
        }

        /// <summary>
        /// Layout differs from TopographySimulation: here each row is one segment, with column 0
        /// the slope in percent and column 1 the distance.
        /// </summary>
        public static void TractionClassTopography(double[,] topography,
                                                           out double tractionClassForward,
                                                           out double tractionClassBackward)
        {

            tractionClassForward = 0;
            tractionClassBackward = 0;
            double distance, slope;
            double totalDistance = 0;
            int numberOfSlopes = topography.Length / 3;
            for (int i = 0; i < numberOfSlopes; i++)
            {
                totalDistance += topography[i, 1];
            }


            for (int i = 0; i < numberOfSlopes; i++)
            {

                distance = topography[i, 1];
                slope = topography[i, 0] / 100;
                // Zero-length segments are skipped; an all-zero distance gives total 0 and then
                // NaN through 0/0 only if some distance is nonzero, which cannot happen, so both
                // classes stay 0.
                if (distance == 0)
                {
                    // do noting
                }
                else if (slope >= 0)//forward
                {
                    // Weighted mean of the cubed slope fraction; flat segments count as forward.
                    tractionClassForward = tractionClassForward + Math.Pow(slope, 3) * (distance / totalDistance);
                }

                else  //backward
                {
                    tractionClassBackward = tractionClassBackward + Math.Pow(-1 * slope, 3) * (distance / totalDistance);
                }

            }
            double exponent = 1;
            exponent = exponent / 3;

            // Cube root scaled by 29.4198; e.g. a constant 5 % slope gives 29.4198 * 0.05 = 1.47.
            tractionClassForward = 29.4198 * Math.Pow(tractionClassForward, exponent);
            tractionClassBackward = 29.4198 * Math.Pow(tractionClassBackward, exponent);


        }
    }  
}
