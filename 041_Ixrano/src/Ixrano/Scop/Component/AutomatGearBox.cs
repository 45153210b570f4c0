using System;
using Ixrano.Scop.IO;
using Ixrano.Scop.ScopMath;
using Ixrano.Scop.Phys;

namespace Ixrano.Scop.Component
{
	/// <summary>
	/// This class performs all calculation for the AutomaticGearBox.
	/// </summary>
	public class AutomatGearBox
	{
		/// <summary>
		/// This method is only used for the automatic gear box
		/// the Converter performs as an extra gear. It's an extra
		/// step between the gear box and the engine. 
		/// <param name="engineRpm">the pump side of the converter</param>
		/// <param name="velocity">Velocity in m/s</param>
		/// <param name="vehicle">vehicle</param>
		/// <param name="gear">Gear</param>
		/// </summary>
		public static double ConverterTorqueWithoutTR(double engineRpm, int gear, 
			double velocity, VehicleData vehicle)
		{
			double a, b, pumpTransmissionRatio, turbineEngineTorque;

			double[] speedRatio = vehicle.converterData_str.speedRatio;

			pumpTransmissionRatio = ConverterSpeedRatio(engineRpm, velocity, vehicle, gear);
			a = Ipol.OneDimension(vehicle.converterData_str.a, speedRatio, 
			                      pumpTransmissionRatio, true);
			b = Ipol.OneDimension(vehicle.converterData_str.b, speedRatio, 
			                      pumpTransmissionRatio, true);
			// The converter input torque is a second-order polynomial in pump speed, with
			// coefficients looked up at the current speed ratio.
			turbineEngineTorque = Polynomia.PolynomValue2O(a, b, 0, engineRpm);

			return turbineEngineTorque;
		}

		/// <summary>
		/// Calculates the max absorbtion torque
		/// A load flow that cant be handled by the converter has to be changed into RPM
		/// by use of so called K Values taken from converter data sheet converter data sheet
		/// <param name="vehicle">vehicle</param>
		/// </summary>
		public static double MaxAbsorbtionTorque(VehicleData vehicle, int gear, 
			double velocity)
		{
			double[] engineMaxTorqueArr = vehicle.engineData_str.rpmTorque[1];
			double[] engineRpm = vehicle.engineData_str.rpmTorque[0];
			double maxTorque = 0.0;
			double absorbRpmAtMaxTorque = 0.0;
			bool found = false;
			double startStep = 10.0;
			int j = 0;
			while(!found && j < engineRpm.Length - 1)
			{
				// The outer loop finds the first table point where the converter absorbs at least
				// full-load torque. The search then refines in 10 rpm steps from the previous
				// point, and finally in 1 rpm steps.
				j++;
				if (ConverterTorqueWithoutTR(engineRpm[j], gear, velocity, vehicle) >= 
					Engine.CalculateMaxEngineTorque(vehicle, engineRpm[j], gear)) 
				{
					double engineRpmTransversalPointer = engineRpm[j - 1];
					while(engineRpmTransversalPointer < engineRpm[engineRpm.Length - 1] && 
					      !found)
					{
						double engineTorqueAtPointer = 
							ConverterTorqueWithoutTR(engineRpmTransversalPointer, 
							                         gear, velocity, vehicle);
						if(engineTorqueAtPointer >= 
						    Engine.CalculateMaxEngineTorque(vehicle, 
						        engineRpmTransversalPointer, gear))
						{
							for(double i = engineRpmTransversalPointer - startStep; 
							    i <= engineRpm[j]; i++)
							{
								engineTorqueAtPointer = ConverterTorqueWithoutTR(i, gear,
								                                                 velocity, vehicle);
								if(engineTorqueAtPointer >= 
								   Engine.CalculateMaxEngineTorque(vehicle, i, gear))
								{
									absorbRpmAtMaxTorque = i;
									found = true;
									break;
								}
							}
						}
						engineRpmTransversalPointer += startStep;
					}
				}
			}

			// absorbtion torque multipliend by converter torq ratio
			maxTorque = ConverterTorqueWithoutTR(absorbRpmAtMaxTorque, gear, velocity, vehicle);
			maxTorque *= ConverterTR(absorbRpmAtMaxTorque, velocity, vehicle, gear);
			
			return maxTorque;
		}

		/// <summary>
		/// Calculates the converter speed ratio.
		/// </summary>
		/// <returns>The speed ratio.</returns>
		/// <param name="pump">the pump side of the converter</param>
		/// <param name="velocity">Velocity in m/s</param>
		/// <param name="vehicle">vehicle</param>
		/// <param name="gear">Gear</param>
		public static double ConverterSpeedRatio(double pump, double velocity, 
			VehicleData vehicle, int gear)
		{
			double turbine = ConvertUnit.RadToRpm(velocity * vehicle.rearAxleData_str.ratioFinalGear 
				* vehicle.gearboxData_str.gearBoxRatios[gear]/vehicle.tireRadius);

			// The speed ratio is turbine over pump speed. Turbine rpm is wheel rad/s times both
			// ratios. A pump speed of 0 gives infinity.
			double transmissionRatio = turbine / pump;
			return transmissionRatio;
		}

		/// <summary>
		/// Calculates the converter transmission ratio.
		/// </summary>
		/// <returns>The transmission ratio.</returns>
		/// <param name="engineRpm">the pump side of the converter</param>
		/// <param name="velocity">Velocity in m/s</param>
		/// <param name="vehicle">vehicle</param>
		/// <param name="gear">Gear</param>
		public static double ConverterTR(double engineRpm, double velocity, 
			VehicleData vehicle, int gear)
		{
			double transmissionRatio = ConverterSpeedRatio(engineRpm, velocity, vehicle, gear);
			double TR = Ipol.OneDimension(vehicle.converterData_str.TR, 
			                              vehicle.converterData_str.speedRatio, 
			                              transmissionRatio, true);
			return TR;
		}

		/// <summary>
		/// Calculates the automatic gear box traction force.
		/// </summary>
		/// <returns>The traction force.</returns>
		/// <param name="vehicle">Vehicle.</param>
		/// <param name="velocity">Velocity in m/s.</param>
		/// <param name="engineRpm">Engine RPM.</param>
		/// <param name="gear">Gear Number.</param>
		/// <param name="lockUp">If set to <c>true</c> lock up.</param>
		public static double AutomatTractionForce(VehicleData vehicle, double velocity, 
			double engineRpm, int gear, bool lockUp)
		{
			double tractionForce, torque;
			
			if(lockUp) 
			{	// if lock up the vehicle is directly coupled to engine via clutch
				// with efficiency 1 so the torque is the same as the engine torque
				torque = Engine.CalculateMaxEngineTorque(vehicle, engineRpm, gear);
			}
			else
			{ // with no lock up, the converter is a part of the transmission, its specific
				// "machine" torque is multiplied with torque ratio to get the turbine torque
				torque = 
					ConverterTorqueWithoutTR(engineRpm, gear, velocity, vehicle);
				torque *= ConverterTR(engineRpm, velocity, vehicle, gear);
			}
			
			// torque is then translated into velocity via rear axel and wheels			
			tractionForce = Common.CalculateTractionForce(torque, engineRpm, gear, vehicle);
			return tractionForce;
		}
	}
}
