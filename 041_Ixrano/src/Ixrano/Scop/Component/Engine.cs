using System;
using System.Collections;
using Ixrano.Scop.IO;
using Ixrano.Scop.ScopMath;
using Ixrano.Scop.Phys;
using Ixrano.Scop.CommonPar;

namespace Ixrano.Scop.Component
{
	/// <summary>
	/// This class performs all calculation for the Engine.
	/// </summary>
	public class Engine
	{
		////////////////////////////////////////////////////////////
		// Calculation methods 
		////////////////////////////////////////////////////////////
		#region Static methods 
		/// <summary>
		/// Calculates engine speed for a given speed and gear.
		/// </summary>
		/// <returns>Engine speed</returns>
		/// <param name="velocity">Speed</param>
		/// <param name="gear">Gear</param>
		/// <param name="vehicle">Vehicle data</param>
		public static double CalculateEngineSpeed(double velocity, int gear, 
			VehicleData vehicle)
		{
			// Calculate engine speed of a given speed
			double engineRpm = 30 * velocity * vehicle.gearboxData_str.gearBoxRatios[gear] 
				* vehicle.rearAxleData_str.ratioFinalGear / (vehicle.tireRadius * Math.PI) ;
			
			// Engine speed is 30·v·i_gear·i_final/(π·r), the wheel rate v/r in rad/s times both
			// ratios, converted with 60/(2π). Example: v = 20 m/s, gear ratio 1.0, final ratio
			// 3.0, r = 0.5 m gives 30·20·3/(0.5π) ≈ 1146 rpm.
			return engineRpm;

		}

		/// <summary>
		/// Calculates engine fuel consumption.
		/// </summary>
		/// <remarks>Returns the fuel consumption with unit  [liter/sek]</remarks>
		/// <param name="ignitions">Number of engine ignitions</param>
		/// <param name="torque">Torque</param>
		/// <param name="rpm">Rotations per minute</param>
		/// <param name="DynamiskEllerHögNoxMussla">DynamiskEllerLågNoxMussla</param>
		/// <param name="StatiskEllerLågNoxMussla">StatiskEllerLågNoxMussla</param>
		/// <param name="partDynamic">Dynamic fuel injection. 0.0 please!</param>
		/// <param name="usedFuel">Fuel</param>
		/// <returns>Fuel Consumption [liter/sek]</returns>
		public static double CalculateFuelConsumption
			(double ignitions, double torque, double rpm,
			 ArrayList DynamiskEllerHögNoxMussla, ArrayList StatiskEllerLågNoxMussla,	
			 double partDynamic, fuelProperties usedFuel)
		{

			// With neither map present there is nothing to interpolate, so the result is zero
			// rather than an error. The urea call relies on this when an engine has no urea maps.
			if ( (StatiskEllerLågNoxMussla == null || StatiskEllerLågNoxMussla.Count == 0) &&
				(DynamiskEllerHögNoxMussla == null || DynamiskEllerHögNoxMussla.Count == 0) )
			{
				return 0.0;
			}

			else
			{
				// Get fuel map value for low~~ fuel map
				
				double mass_dot_low_nox;
				if (StatiskEllerLågNoxMussla != null && StatiskEllerLågNoxMussla.Count != 0)
				{
					mass_dot_low_nox = Ipol.TwoDimensionTri(StatiskEllerLågNoxMussla, rpm, torque);
				}
				else
				{
					mass_dot_low_nox = 0.0;
					// When only the dynamic map exists, the blend is forced fully onto it so the
					// missing static map (taken as zero) cannot pull the result down.
					partDynamic = 1.0;
				}

				// Get fuel map value for high~~ fuel map
				double mass_dot_high_nox;
				if (DynamiskEllerHögNoxMussla != null && DynamiskEllerHögNoxMussla.Count != 0)
				{
					mass_dot_high_nox = Ipol.TwoDimensionTri(DynamiskEllerHögNoxMussla, rpm, torque);
				}
				else
				{
					mass_dot_high_nox = 0.0;
					// When only the static map exists, the blend is forced fully onto it. If both
					// maps are present, the caller's partDynamic is used unchanged.
					partDynamic = 0.0;
				}

				// Calc fuel injection rate
				double fuel = (mass_dot_low_nox * (1.0 - partDynamic) + mass_dot_high_nox * partDynamic); // mg/cycle
				// The map value is per combustion cycle, so multiplying by the ignition count
				// gives total mass for the distance or period that produced the ignitions.
				double mass_dot = ignitions * fuel;

				// To volume consumtion
				mass_dot = ConvertUnit.mgToLiterOrM3(usedFuel, mass_dot); // liter/sec 

				// Map interpolation can undershoot below zero near the map edges; consumption is
				// clamped so it never goes negative.
				if (mass_dot < 0) // To avoid numerical errors
				{
					mass_dot = 0.0;
				}

				return mass_dot;

			}
		}

		/// <summary>
		/// Calculates the partDynamic for a given torque, rpm and engineData_str.
		/// </summary>
		/// <returns>A double between 0 and 1.</returns>
		/// <param name="torque">Torque.</param>
		/// <param name="rpm">Rpm.</param>
		/// <param name="engine">Engine.</param>
		private static double CalculatePartDynamic(double torque, double rpm, 
			EngineData_str engine)
		{
			double partDynamic;

			// Only musslaTempHighNox is checked, but musslaTempLowNox is also read below, so both
			// temperature maps must be present together.
			if (engine.musslaTempHighNox != null && engine.musslaTempHighNox.Count != 0)
			{
				double tempLowNox = Ipol.TwoDimensionTri(engine.musslaTempLowNox, rpm, torque);
				double tempHighNox = Ipol.TwoDimensionTri(engine.musslaTempHighNox, rpm, torque);
				double Tmin = engine.KatTempForChoosingEngineMode - 20.0;;
				double Tmax = engine.KatTempForChoosingEngineMode + 20.0;
				// The band is ±20 °C around KatTempForChoosingEngineMode. For example, a limit of
				// 300 gives Tmin = 280 and Tmax = 320.
				if ( tempLowNox <= Tmin && tempHighNox <= Tmin ) 
				{
					partDynamic = 0.0; // för säkerhets skull så utnyttjar vi low nox
				}
				else if ( tempLowNox >= Tmax && tempHighNox >= Tmax ) 
				{
					partDynamic = 1.0; // för säkerhets skull så utnyttjar vi hiGh nox
				}
				else
				{
					// Between the limits the share rises linearly from 0 at Tmin to 1 at Tmax,
					// keyed on the mean of both catalyst temperatures. For example, with a mean of
					// 300 in a 280–320 band the share is 0.5.
					double[] xvals = {0, 1};
					double[] yvals = {Tmin, Tmax};
					double KatAvg = (tempLowNox + tempHighNox )/2.0;
					partDynamic = Ipol.OneDimension(xvals, yvals, KatAvg, false);
				}
			}
			else
			{
				// Without temperature maps, the fixed share from the engine data is used.
				partDynamic = engine.partDynamic;
			}
			return partDynamic;

		}

		/// <summary>
		/// Calculates the fuel density coefficent used in the torque simulation.
		/// </summary>
		/// <returns>The fuel density coefficent.</returns>
		/// <param name="fuel">Fuel.</param>
		/// <param name="ambientTemp">Ambient temperature.</param>
		/// <param name="engine">Engine.</param>
		public static double CalculateFuelDensityCoeffMD17(fuelProperties fuel, 
			double ambientTemp, EngineData_str engine)
		{
			double fuelDensityCoeff, fuelDensityCoeffMD27, deltaFuelTemp, deltaFuelEnergy, partDeltaFuelDensity, certFuelDensity, DF01; 
	
			// FuelGroup selects the certification reference values. Groups outside 0–3 fall back
			// to diesel.
			switch (fuel.FuelGroup) 
			{
				case 0: DF01 = ParameterValue.energyContentCertDiesel; certFuelDensity = ParameterValue.densityCertDiesel; break;
				case 1: DF01 = ParameterValue.energyContentCertDiesel; certFuelDensity = ParameterValue.densityCertAdBlue; break;
				case 2: DF01 = ParameterValue.energyContentCertEthanol; certFuelDensity = ParameterValue.densityCertEthanol; break;
				case 3: DF01 = ParameterValue.energyContentCertGas; certFuelDensity = ParameterValue.densityCertGas; break;
				default: DF01 = ParameterValue.energyContentCertDiesel; certFuelDensity = ParameterValue.densityCertDiesel; break;
			}

			// Only the "PDE" and "XPI" engine types get a density correction. Every other type
			// returns 1.0, and the string comparison is case-sensitive.
			if ( engine.engineType.Equals("PDE") || engine.engineType.Equals("XPI") )
			{ // PDE , Dynamic mass consumtion & High NOx valves & SCR				
				double fuelTempCorr    = CalcFuelTempCorr(ambientTemp);
				deltaFuelTemp          = 0.0018*(fuelTempCorr - 35.0); 
				fuelDensityCoeffMD27   = CalculateFuelDensityCoeffMD27(fuel, fuelTempCorr, engine, DF01); 
				partDeltaFuelDensity   = 1.0*(1-fuel.Density/certFuelDensity);
				deltaFuelEnergy        = deltaFuelTemp+partDeltaFuelDensity;
				// The coefficient is 1/(MD27·(1+ΔE)). With reference fuel at 35 °C both terms are
				// 0, so it is exactly 1. Fuel 1 % lighter than certification gives ΔE = 0.01 and
				// roughly 0.99.
				fuelDensityCoeff       = 1.0/(fuelDensityCoeffMD27*(1+deltaFuelEnergy));
			}
			else if ( engine.engineType.Equals("HPI")) 
			{// HPI, Static mass consumtion & Low NOx valves 
				fuelDensityCoeff = 1.0;
			}
			else
			{
				fuelDensityCoeff = 1.0;
			}
			return fuelDensityCoeff;
		}

		/// <summary>
		/// Calculates the fuel temperature corrected ambient temperature [°C].
		/// </summary>
		/// <returns>The fuel temperature corrected ambient temperature [°C].</returns>
		/// <param name="ambientTemp">Ambient temperature [°C].</param>
		public static double CalcFuelTempCorr(double ambientTemp) 
		{ // fuel heated above 65°C by cold is not investigted by now. Only 
	  		// heat transfer since fuel information is given at 35°C
			double fuelTempCorr = 35.0 - (25.0 - ambientTemp);  // ambientTemp is the outdoor temp extrapolated to test facilities. 25.0°C is the test facilities mean temp	
			// The fuel is assumed to sit 10 °C above ambient. For example, 25 °C ambient gives 35
			// °C, the reference temperature, and -5 °C gives 5 °C.
			return fuelTempCorr;
		}

		/// <summary>
		/// Calculates the fuel density coeffmd27.
		/// </summary>
		/// <returns>The fuel density coeffmd27.</returns>
		/// <param name="fuel">Fuel.</param>
		/// <param name="fuelTempCorr">Fuel temp corr.</param>
		/// <param name="engine">Engine.</param>
		/// <param name="JB01">J b01.</param>
		private static double CalculateFuelDensityCoeffMD27(fuelProperties fuel, 
			double fuelTempCorr, EngineData_str engine, double JB01)
		{

			double energyContent  = fuel.EnergyContent;

			// Calculate effect of actual fuel lower heating capability. 
			double deltaFuelEnergy = JB01/energyContent-1.0;		

			double deltaFuelTemp       = 0.0005*(fuelTempCorr - 35.0);
			// The correction is 1 plus the relative heating-value deficit plus 0.05 % per °C away
			// from 35. For example, 2 % lower energy content at 45 °C gives 1 + 0.0204 + 0.005 ≈
			// 1.025.
			double fuelDensityCoeffMD27  = 1.0+deltaFuelEnergy+deltaFuelTemp;

			return fuelDensityCoeffMD27;
		}

		/// <summary>
		/// Calculates the max engine torque for a given velocity.
		/// </summary>
		/// <returns>Engine torque.</returns>
		/// <param name="vehicle">Vehicle data.</param>
		/// <param name="rpm">Engine RPM.</param>
		/// <param name="gear">Current gear.</param>
		public static double CalculateMaxEngineTorque(VehicleData vehicle, double rpm,
			int gear)
		{
			double max = Ipol.OneDimension(
				vehicle.engineData_str.rpmTorque[1],
				vehicle.engineData_str.rpmTorque[0], rpm, true); 
			// The full-load curve is scaled by the fuel density coefficient. CalculateEngineTorque
			// divides by the same coefficient, so demand and limit stay in the same units.
			max *= vehicle.fuelDensityTorqueCoeff;

			// gearbox: max torque from gearbox can be limitted
			double maxGearbox;
			// A zero per-gear limit means the gearbox has no gear-specific reduction, so the
			// general gearbox maximum applies instead.
			if(vehicle.gearboxData_str.maxTorqueWithoutReduction[gear] == 0)
			{
				maxGearbox = vehicle.gearboxData_str.maxTorque;
			}
			else
			{
				maxGearbox = vehicle.gearboxData_str.maxTorqueWithoutReduction[gear];
			}
			max = Math.Min(max, maxGearbox);

			// The power take-off torque is subtracted after the gearbox cap, so the power take-off
			// always reduces the torque available for traction, even in a capped gear.
			max -= CalculateTorqueFromPower(rpm, vehicle.powerTakeOff);

			return max;
		}

		/// <summary>
		/// The point where the engine torque limit begins.
		/// </summary>
		/// <returns>A vector containing the two engine rpm values, at the torque limit.</returns>
		/// <param name="vehicle">Vehicle.</param>
		public static double[] GetMaxEngineTorque(VehicleData vehicle) 
		{
			double[] torqueArr = vehicle.engineData_str.rpmTorque[1];
			double[] rpmArr    = vehicle.engineData_str.rpmTorque[0];
			double[] output    = new double[2];
			double max = 0.0;
			for (int i = 0; i < torqueArr.Length; i++)
			{
				max = Math.Max( max, torqueArr[i]);
			}
			// This finds the first occurrence of the peak, so on a flat top the lowest rpm of the
			// plateau is returned. If every torque is ≤ 0, the search is for 0.0 and may return
			// -1, which then fails on the index.
			int index  = Array.IndexOf(torqueArr, max);
			output[0]  = rpmArr[index];
			output[1]  = max;

			return output;
		}

		/// <summary>
		/// Calculates the engine torque.
		/// </summary>
		/// <returns>Amount of torque.</returns>
		/// <param name="resistanceForce">Resitance force.</param>
		/// <param name="engineRpm">Engine rpm.</param>
		/// <param name="vehicle">Vehicle data.</param>
		public static double CalculateEngineTorque(double resistanceForce, double engineRpm,
			int gear, VehicleData vehicle)
		{
			// The wheel torque is referred to the gearbox output through the final gear before the
			// axle losses are added. The losses are evaluated at propeller shaft speed, which is
			// engine rpm divided by the gear ratio.
			double torque = resistanceForce * vehicle.tireRadius / 
				vehicle.rearAxleData_str.ratioFinalGear;

			torque += Rearaxel.calcRearAxleLosses
				(engineRpm/vehicle.gearboxData_str.gearBoxRatios[gear], torque, vehicle);

			// Check if vehicle has retarder and if the retarder is located before or after 
			// the gearbox
			if(vehicle.gearboxData_str.retarder)
			{
				// A primary retarder sits before the gearbox when seen from the engine. Walking
				// back from the wheels, the gearbox is therefore passed first and the retarder
				// last. For a secondary retarder the order is the reverse.
				if(vehicle.gearboxData_str.retarderData_str.primaryRetarder)
				{
					ChangeInTorqueAfterGearboxBackward(engineRpm, gear, vehicle, ref torque);
					ChangeInTorqueAfterRetarderBackward(engineRpm, gear, vehicle, ref torque);					
				}
				else
				{
					ChangeInTorqueAfterRetarderBackward(engineRpm, gear, vehicle, ref torque);
					ChangeInTorqueAfterGearboxBackward(engineRpm, gear, vehicle, ref torque);						
				}
			}
			else
			{
				ChangeInTorqueAfterGearboxBackward(engineRpm, gear, vehicle, ref torque);
			}
			// Dividing by the coefficient expresses the demand in map torque, the inverse of the
			// scaling in CalculateMaxEngineTorque.
			torque /= vehicle.fuelDensityTorqueCoeff;

			return torque;
		}

		/// <summary>
		/// Changes in torque after gearbox backward.
		/// </summary>
		/// <param name="rpm">Engine RPM</param>
		/// <param name="gear">Current gear</param>
		/// <param name="vehicle">Vehicle data.</param>
		/// <param name="torque">Torque.</param>
		private static void ChangeInTorqueAfterGearboxBackward(double rpm, int gear,
			VehicleData vehicle, ref double torque)
		{
			double gearboxLosses = 0;

			// Calculates gearbox losses and adds on the torque
			gearboxLosses = GearBox.CalculateGearboxLossesBackward(gear, rpm, torque, vehicle);
			// The output torque is referred back to the engine side by dividing by the gear ratio.
			// The losses are already on the engine side and are simply added.
			torque = gearboxLosses + (torque / vehicle.gearboxData_str.gearBoxRatios[gear]);
		}

		/// <summary>
		/// Changes in torque after retarder backward.
		/// </summary>
		/// <param name="rpm">RPM.</param>
		/// <param name="gear">Gear.</param>
		/// <param name="vehicle">Vehicle.</param>
		/// <param name="torque">Torque.</param>
		private static void ChangeInTorqueAfterRetarderBackward(double rpm, int gear,
			VehicleData vehicle, ref double torque)
		{
			double retarderLosses = 0;

			// Calculates retarder losses and adds on the torque
			retarderLosses = Retarder.RetarderIdleTorque(rpm, gear, vehicle);			
			torque = torque + retarderLosses;
		}

		/// <summary>
		/// Calculates the ignitions for a given distance and gear.
		/// </summary>
		/// <returns>Rate of ignitions</returns>
		/// <param name="distance">Distance.</param>
		/// <param name="gear">Gear.</param>
		/// <param name="vehicle">Vehicle data.</param>
		public static double CalculateIgnitions(double distance, int gear, VehicleData vehicle)
		{
			double rotations, ignitions;
			double gearRatio =  vehicle.rearAxleData_str.ratioFinalGear 
				* vehicle.gearboxData_str.gearBoxRatios[gear];
			// Distance is taken in km (×1000 to metres). Rotations are wheel turns times the total
			// ratio.
			rotations = 1000*distance*gearRatio/(2*Math.PI*vehicle.tireRadius);
			// A four-stroke engine fires each cylinder once every two revolutions. For example,
			// 1000 rotations with 6 cylinders gives 3000 ignitions.
			ignitions = rotations * vehicle.engineData_str.numberOfCyliders/2.0;

			return ignitions;
		}

		/// <summary>
		/// Torques from exhaust brake.
		/// </summary>
		/// <returns>The from exhaust brake.</returns>
		/// <param name="rpm">Rpm.</param>
		/// <param name="vehicle">Vehicle.</param>
		public static double TorqueFromExhaustBrake(double rpm, VehicleData vehicle)
		{
			double brakeTorque;
			double[] engineRpmArray = vehicle.engineData_str.rpmBrake[0];
			double[] brakeTorqueArray;
			// Row 1 of rpmBrake holds the curve with exhaust brake and row 2 the curve without it.
			// Both share the rpm axis in row 0.
			if (vehicle.engineData_str.hasExhaustBrake)
			{
				brakeTorqueArray = vehicle.engineData_str.rpmBrake[1];
			}
			else
			{
				brakeTorqueArray = vehicle.engineData_str.rpmBrake[2];
			}

			brakeTorque = Ipol.OneDimension(brakeTorqueArray, engineRpmArray, rpm, true);
			return brakeTorque;
		}

		/// <summary>
		/// Calculates the max engine rows at current gear.
		/// </summary>
		/// <returns>The engine rows at current gear.</returns>
		/// <param name="gear">Gear.</param>
		/// <param name="slope">Slope.</param>
		/// <param name="vehicle">Vehicle.</param>
		public static double MaxEngineRowsAtCurrentGear(int gear, double slope, 
			VehicleData vehicle)
		{
			double engineRows = 0.0;
			double start = vehicle.engineData_str.rpmTorque[0][0];
			double end = vehicle.engineData_str.rpmTorque[0][vehicle.engineData_str.rpmTorque[0].Length - 1];
			double resultPrevious = -1;
			bool firstResultPositive = false;
			// The scan runs in 10 rpm steps across the full-load curve. The last rpm where the
			// force surplus is positive but shrinking is kept as the highest sustainable engine
			// speed in this gear.
			for(double i = start; i < end; i += 10)
			{
				double torque           = CalculateMaxEngineTorque(vehicle, i, gear);
				double velocity         = Enviroment.CalculateVelocity(i, gear, vehicle);
				double resistanceForce  = Enviroment.CalculateDrivingResistance(velocity,
					ConvertUnit.PercentToRad(slope), vehicle).Total;
				double tractionForce    = Common.CalculateTractionForce(torque, i, gear, vehicle);
				double result           = tractionForce - resistanceForce;
				if(result < resultPrevious && result > 0)
				{
					engineRows          = i;
				}
				if(result > 0)
				{
					firstResultPositive = true;
				}
				resultPrevious          = result;
			}

			// The result is kept at least 30 rpm below the curve end, giving a gap from maximum
			// rpm. If no step ever had a positive surplus, 0 is returned.
			if(engineRows > (end - 30))
			{
				if(firstResultPositive == false)
				{
					engineRows = 0;
				}
				else
				{
					engineRows = end - 30;
				}
				// Problem with simulation if remaining rows are too close to max.
				// Make sure there is a gap.
			}

			return engineRows;
		}

		/// <summary>
		/// Statics the fuel consumption.
		/// </summary>
		/// <returns>The fuel consumption.</returns>
		/// <param name="gear">Gear.</param>
		/// <param name="velocity">Velocity.</param>
		/// <param name="slope">Slope.</param>
		/// <param name="distance">Distance.</param>
		/// <param name="vehicle">Vehicle.</param>
		public static double[] StaticFuelConsumption(int gear, double velocity, double slope, 
			double distance, VehicleData vehicle)
		{
			double[] fuelConsumption = new double[5]; // Diesel, AdBlue, engineWork, engineSpeed, engineTorque
			double[] consumption;
			double engineSpeed = CalculateEngineSpeed(velocity, gear, vehicle);

			double resistanceForce = Enviroment.CalculateDrivingResistance(velocity, slope, vehicle).Total;	
			double engineTorque = CalculateEngineTorque(resistanceForce, engineSpeed, gear,
			                                            vehicle);
			double engineMaxTorque = CalculateMaxEngineTorque(vehicle, engineSpeed, gear)
				+ CalculateTorqueFromPower(engineSpeed, vehicle.powerTakeOff);

			engineTorque += CalculateTorqueFromPower(engineSpeed, vehicle.powerTakeOff);
			double ignitions = CalculateIgnitions(distance, gear, vehicle);

			consumption = fuelConsumptionCalcSub(engineSpeed, engineTorque, ignitions, vehicle);
			fuelConsumption[0] = consumption[0];
			fuelConsumption[1] = consumption[1];
			// Engine work is in kW: T·n·2π/60/1000. Negative torque, for example when braking,
			// counts as zero work.
			fuelConsumption[2] = Math.Max(0.0, engineTorque * engineSpeed * 2.0 * Math.PI / 60.0 / 1000.0);
			fuelConsumption[3] = engineSpeed;
			fuelConsumption[4] = engineTorque;
			
			// When demand exceeds what the engine can give, the results are scaled up by the
			// overload ratio. Torque in index 4 is left unscaled.
			if(engineMaxTorque < engineTorque) 
			{
				double reductionFactor = engineTorque/engineMaxTorque;
				fuelConsumption[0] *= reductionFactor;
				fuelConsumption[1] *= reductionFactor;
				fuelConsumption[2] *= reductionFactor;
				fuelConsumption[3] *= reductionFactor;
			}

			return fuelConsumption;
		}

		/// <summary>
		/// Fuels the consumption cals sub.
		/// </summary>
		/// <returns>The consumption cals sub.</returns>
		/// <param name="rpm">Engine RPM.</param>
		/// <param name="torque">Torque.</param>
		/// <param name="ignitions">Ignitions.</param>
		/// <param name="vehicle">Vehicle.</param>
		public static double[] fuelConsumptionCalcSub(double rpm, double torque, double ignitions, 
			VehicleData vehicle) 
		{
			double[] fuelConsumption = new double[2];
			// The same dynamic share is used for fuel and urea, so both blends always use the same
			// map weighting.
			double partDynamic = CalculatePartDynamic(torque, rpm,
			                                          vehicle.engineData_str);

			fuelConsumption[0] = CalculateFuelConsumption
				(ignitions, torque, rpm,
				vehicle.engineData_str.musslaDynamic, 
				vehicle.engineData_str.musslaStatic, 
				partDynamic, vehicle.Fuel);

			fuelConsumption[1] = CalculateFuelConsumption
				(ignitions, torque, rpm,
				vehicle.engineData_str.musslaUreaDynamic, 
				vehicle.engineData_str.musslaUreaStatic, 
				partDynamic, vehicle.AdBlue);
			return fuelConsumption;
		}

		/// <summary>
		/// Calculates the engine torque during gear shift.
		/// </summary>
		/// <returns>The torque during gear shift.</returns>
		/// <param name="rpm">Engine RPM.</param>
		/// <param name="time">Time.</param>
		/// <param name="vehicle">Vehicle.</param>
		public static double EngineTorqueDuringGearShift(double rpm, double time, 
			VehicleData vehicle)
		{
			// According to model LPX6286x Support for verification and validation of 
			// product requirements, page 6
			double maxLimitedTorqueAtCurrentRpm = CalculateMaxEngineTorque(vehicle, rpm, vehicle.gearboxData_str.numberOfGears); 
			double torque;
			if(time < 0.5)
			{
				// Torque ramps down linearly from full to zero over 0.5 s, stays at 0 until 1.5 s,
				// and then ramps up to the smoke limit at 2 s.
				torque = maxLimitedTorqueAtCurrentRpm - (time * maxLimitedTorqueAtCurrentRpm) / 0.5;
			}
			else if(time >= 0.5 && time < 1.5)
			{
				torque = 0;
			}
			else if(time >= 1.5 && time < 2)
			{
				torque = ((time - 1.5) * SmokeLimiterTorque(0, vehicle)) / 0.5;
			}
			else
			{
				torque = SmokeLimiterTorque(time - 2, vehicle);
			}
			return torque;
		}

		/// <summary>
		/// Smokes the limiter torque.
		/// </summary>
		/// <returns>The limiter torque.</returns>
		/// <param name="time">Time, time after gear shift is completed.</param>
		/// <param name="vehicle">Vehicle data.</param>
		public static double SmokeLimiterTorque(double time, VehicleData vehicle)
		{
			// The smoke limit is 180 Nm per cylinder at shift end and rises by 500 Nm per second.
			// For example, 6 cylinders 1 s after the shift gives 1580 Nm. It has no upper cap
			// here.
			double torque = 180.0 * vehicle.engineData_str.numberOfCyliders + time * 500.0;
			return torque;
		}

		/// <summary>
		/// With an automatic gearbox, engine speed is given by the rotate speed of gearbox
		/// in practice engine rows are always(?) in balance with gear rows
		/// where the rows aren't in balance a clutch is used to adjust the 
		/// speed of gearbox and engine
		/// </summary>
		/// <returns>The engine speed for automatic gear box.</returns>
		/// <param name="lockup">If set to <c>true</c> lockup.</param>
		/// <param name="engineRpm">Engine RPM.</param>
		/// <param name="timeStep">Time step.</param>
		/// <param name="velocity">Velocity.</param>
		/// <param name="vehicle">Vehicle.</param>
		/// <param name="gear">Gear.</param>
		/// <param name="timeSinceGearShift">Time since gear shift.</param>
		/// <param name="engineDerivative">Engine derivative.</param>
		public static double EngineSpeedForAutomatGearBox
			(bool lockup, double engineRpm, double timeStep,
		     double velocity, VehicleData vehicle, int gear, double timeSinceGearShift, double engineDerivative)
		{
			// if the clutch isn't connected the engine speed must be computed by integration of derivative
			if(timeSinceGearShift > 0.4)
			{
				if (lockup == true) 
				{
					engineRpm
						= CalculateEngineSpeed(velocity, gear, vehicle);				
				} 
				else
				{				
					// Without lockup the converter decouples the engine, so the speed is
					// integrated from the angular acceleration in rad/s².
					engineRpm += ConvertUnit.RadToRpm(timeStep * engineDerivative);
				}
			}
			else
			{ // interpolate between engine rows for this and previous gear for this velocity
				double previousEngineRpm = CalculateEngineSpeed(velocity, gear - 1, vehicle);
				double thisEngineRpm = CalculateEngineSpeed(velocity, gear, vehicle);
				engineRpm = previousEngineRpm + ((thisEngineRpm - previousEngineRpm)/0.4) * timeSinceGearShift;
			}
			return engineRpm;
		}

		/// <summary>
		/// Calculates the torque from power.
		/// </summary>
		/// <returns>The torque from power.</returns>
		/// <param name="rpm">Rpm.</param>
		/// <param name="power">Power.</param>
		public static double CalculateTorqueFromPower(double rpm, double power) 
		{
			// At rpm 0 this divides by zero and gives infinity or NaN, so callers must pass a
			// running speed.
			double torque = power/ConvertUnit.RpmToRadSec(rpm);
			return torque;
		}

		/// <summary>
		/// Determines whether this fuel simulation results are ok the specified averagePowerDemand engine.
		/// </summary>
		/// <returns><c>true</c> if this fuel simulation results are ok the specified averagePowerDemand engine; otherwise, <c>false</c>.</returns>
		/// <param name="averagePowerDemand">Average power demand.</param>
		/// <param name="engine">Engine.</param>
		public static bool IsFuelSimulationOK (double averagePowerDemand, EngineData_str engine) 
		{
			bool fuelSimulationOk = true;
			if(engine.cert == "Euro 6") // Exhaust cert regulation 
			{
				// 1/7/2015 : 5-series MY1617 will be OEM-certified according to Euro 6 regulation
				double minPowerDemandEuro6; // Euro 6 test cycle power demand limit
				// For Euro 6 engines above 12.5 litres the simulation is considered valid only if
				// the average demand reaches 60. Smaller Euro 6 engines are always accepted.
				if (engine.strokeVolume > 12.5)  // 7 and 9 series
				{ 
					minPowerDemandEuro6 = 60.0; 
				}
				else 
				{
					return true;
				}
				if(averagePowerDemand < minPowerDemandEuro6)
				{
					fuelSimulationOk = false;;
				}
			}
			return fuelSimulationOk;
		}
		#endregion
	}
}
