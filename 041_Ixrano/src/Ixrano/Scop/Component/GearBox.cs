using System;
using System.Collections;
using Ixrano.Scop.IO;
using Ixrano.Scop.ScopMath;
using Ixrano.Scop.Phys;

namespace Ixrano.Scop.Component
{
	/// <summary>
	/// This class performs all calculation for the Gearbox.
	/// </summary>
	public class GearBox
	{
		/// <summary>
		/// This method returns a recommendation of which gear should be used when its 
		/// necessary to break.
		/// </summary>
		/// <param name="velocity">The velocity.</param>
		/// <param name="vehicle">Vehicle.</param>
		public static int GearRecomendationForBreaking(double velocity, VehicleData  vehicle) 
		{		
			// Gears are checked from 1 upward and the first gear whose rounded speed is between
			// 500 and maxBrakeRpm is returned. The -1 sentinel is added last, so it is returned
			// only when no gear qualifies.
			int gear = -1;

			ArrayList validGears = new ArrayList();  
			
			//For all the gears			
			double engineRpm = 0.0;
			for(int i = 1; i <= vehicle.gearboxData_str.numberOfGears; i++) 
			{
				engineRpm = Math.Round(Engine.CalculateEngineSpeed (velocity, i, vehicle));
				
				if(engineRpm >= 500 && vehicle.engineData_str.maxBrakeRpm >= engineRpm)
				{
					validGears.Add(i);
					break;
				}
			}
			
			validGears.Add(-1);
			gear = (int) validGears[0];
			
			return gear;
		}

		/// <summary>
		/// This method calculates a retarder brake torque that corresponds to the brake force
		/// and gives a time it takes to affect that brake force.
		/// Returns time needed to reach a clutch engagement.
		/// </summary>
		/// <returns>double[] where element[0] is the time needed to reach clutch engagement and
		/// and element[1] the integrated engine work needed to reach clutch engagment</returns>
		/// <param name="vehicle">Vehicle.</param>
		/// <param name="slope">Slope.</param>
		public static double[] CalculateTimeUsingClutch(VehicleData vehicle, double slope)
		{
			double shiftDuration = 0.0;
			double torque = 0.0;
			double maxForceThatCanBeApplied, forceApplied;
			double currentVelocity = 0.0;
			double engineWork = 0.0;
			double resistingForceAt0kmh = 
				Enviroment.CalculateDrivingResistance(0.0, slope, vehicle).Total;
			double maxEngineTorque = 
				Engine.CalculateMaxEngineTorque(vehicle, 1000.0, 1)*0.65;
			// Torque rises to 65 % of full load at 1000 rpm in first gear over 0.5 s, in 5 ms
			// steps.
			double rateOfIncrease = maxEngineTorque/0.5; // rise from 0 Nm to maxEngineTorque in 0.5 s

			double lowestVelocity = 
				Common.CalculateLowestVelcoity(vehicle, resistingForceAt0kmh, 1);
			
			//Force that the tractor can apply compared to the resistance force should give us a delta force
			double maxTractionForce = Enviroment.MaxTractionForce(vehicle, slope);
			int index = 0; // running index
			// The loop runs at most 6000 steps of 5 ms, which is 30 s. If lowestVelocity is never
			// reached, 30 s and the accumulated work are returned.
			while(6000 > index) 
			{
				if(maxEngineTorque > torque) 
				{
					torque += rateOfIncrease*0.005;
				}

				maxForceThatCanBeApplied = Common.CalculateTractionForce(torque, 1000, 1, vehicle);

				forceApplied = Math.Min(maxForceThatCanBeApplied, maxTractionForce);

				if(forceApplied > resistingForceAt0kmh) 
				{
					// No loss when slipping is assumed at start, hence full force will build velocity
					currentVelocity += (forceApplied - resistingForceAt0kmh)/
					vehicle.totalMassKgs*0.005;

					if(currentVelocity >= lowestVelocity) 
					{
						break;
					}
				}
				// The slip work is torque times the slip speed, from 1000 rpm down to the
				// first-gear speed at the current velocity.
				engineWork += 0.005*torque*ConvertUnit.RpmToRadSec(1000
					- Engine.CalculateEngineSpeed(currentVelocity, 1, vehicle));				

				shiftDuration += 0.005;
				index++;
			}

			double[] returnVector = {shiftDuration, engineWork};
			return returnVector;			
		}

		/// <summary>
		/// Gears the recomendation.
		/// </summary>
		/// <returns>The recomendation.</returns>
		/// <param name="velocity">Velocity.</param>
		/// <param name="slope">Slope.</param>
		/// <param name="vehicle"></param>
		public static double[] gearRecommendation(double velocity, double slope, 
			VehicleData vehicle)
		{
			bool useOpticruiseSim = true;
			int gear = -1;
			double distanceUsed = 10.0;
			double[] rowToReturn = new double[2];
			ArrayList validGears = new ArrayList();
			double engineMaxRow = vehicle.engineData_str.rpmTorque[0][vehicle.engineData_str.rpmTorque[0].Length - 1];
			double engineMinRow;
			if(vehicle.Opticruise == useOpticruiseSim) 
			{
				engineMinRow = vehicle.engineData_str.rpmTorque[0][0];
			}
			else 
			{
				engineMinRow = 1000;
			}

			//Resistance force   
			double resistingForce = Enviroment.CalculateDrivingResistance
				(velocity, slope, vehicle).Total;
			
			// increase velocity from 0 km/h until traction force can overcome 
			// resitance force at E2 or E1 for this velocity
			while(validGears.Count == 0 && velocity > 0)
			{
				for(int i = 1; i <= vehicle.gearboxData_str.numberOfGears; i++) 
				{
					double engineRow = Engine.CalculateEngineSpeed(velocity, i, vehicle);
					if(engineMinRow < engineRow && engineMaxRow > engineRow)
					{
						double torque = Engine.CalculateMaxEngineTorque(vehicle, engineRow, i);
						double tractionForce = Common.CalculateTractionForce(torque, engineRow, i, vehicle);
						if(tractionForce >= resistingForce)
						{
							validGears.Add(i);
						}
					}
				}
				if(validGears.Count == 0)
				{
					// 1/12 m/s is 0.3 km/h.
					velocity -= 1.0/12.0;
					resistingForce = Enviroment.CalculateDrivingResistance(velocity,
						slope, vehicle).Total;
				}

			}
			rowToReturn[0] = velocity;
			if(vehicle.powerGearing) 
			{
				// only to be used for power car

				double maxPower = 0.0;
				
				//Check each validGears for a gear that gives us the greatest power output at the max row
				for (int i = validGears.Count - 1; i >= 0 ; i--) 
				{
					//Find the rowspeed
					double engineRow = Engine.CalculateEngineSpeed(velocity, (int)validGears[i], vehicle);

					//Find the engine torque for this rowspeed
					double engineTorque = 
						Engine.CalculateMaxEngineTorque(vehicle, engineRow, (int)validGears[i]);
			
					//Calculate the power, and see if it is higher than previously calculated
					double power = engineRow*engineTorque;
					// Only gears below maxPowerRpm qualify. If none do, the gear stays -1.
					if(power > maxPower && engineRow < vehicle.engineData_str.maxPowerRpm) 
					{
						gear = (int)validGears[i];
						maxPower = power;
					}
				}
				
			}
			else 
			{
				if(vehicle.Opticruise && !vehicle.powerGearing) 
				{
					//Taken from Opticruise.cs, Mediator
					double[] downShiftPaths = {0, 0.2, 0.4, 0.6, 0.8, 1};
					double[] engineRowsDownShiftPaths;
					// This branch is never taken, because the enclosing condition already requires
					// powerGearing to be false.
					if(vehicle.powerGearing) 
					{
						//Don't know this one. Taken from Mediator.
						if (vehicle.gearboxData_str.numberOfGears < 11) 
						{
							engineRowsDownShiftPaths = new double[] {1200, 1230, 1310, 1450, 1540, 1560};
						}
						else 
						{
							engineRowsDownShiftPaths = new double[] {1200, 1210, 1260, 1320, 1390, 1400};
						}
					}
						
					else 
					{
						switch(vehicle.engineData_str.numberOfCyliders)
						{
							case 5:
							{
								engineRowsDownShiftPaths = new double[] {1050, 1070, 1100, 1125, 1150, 1250};
								break;
							}
							case 6:
							{
								engineRowsDownShiftPaths = new double[] {1000, 1034, 1071, 1109, 1150, 1250};
								break;
							}
							case 8:
							{
								engineRowsDownShiftPaths = new double[] {950, 984, 1021, 1059, 1100, 1200};
								break;
							}
							default:
							{
								engineRowsDownShiftPaths = new double[] {1000, 1034, 1071, 1109, 1150, 1250};
								break;
							}
						}
					}				
				
					double lowestEngineRow = 
						Engine.CalculateEngineSpeed(80.0/3.6, 
																					vehicle.gearboxData_str.numberOfGears, vehicle);
					
					if(!vehicle.powerGearing) 
					{
						#region Mediator
						// 60/3.6 is 60 km/h in m/s. The top-gear rpm at 80 km/h below 1000 marks a
						// long top gear, and in that case the bottom target rpm is lowered by 150.
						if (velocity > 60.0/3.6 && lowestEngineRow < 1000.0) 
						{ 
							//if slow speed for highest gear, higher down shift limit below approx 60 kmh
							engineRowsDownShiftPaths[0] -= 150.0;
						}
						#endregion
					}
					
					bool foundValidMaxRow = true;
					
					//	while we have not found a valid max row, continue to try to apply lower and lower gears.
					// until a max row is found, or the idle engine rows is reached (when there are no acceptable gear  recommendation)
					while(foundValidMaxRow && validGears.Count > 0) 
					{
						int validGearIndex = (int)validGears[validGears.Count - 1];
						double row         = Engine.CalculateEngineSpeed(velocity, validGearIndex, vehicle);
						double torque      = Engine.CalculateMaxEngineTorque(vehicle, row, validGearIndex);
						double tractionForce = Common.CalculateTractionForce(torque, row, validGearIndex, vehicle);
						
						//How large share of the total tractionforce that is left when we apply the resistanceforce
						double shareOfTotalTractionforce = 1 - (tractionForce - resistingForce)/tractionForce;
						
						//Lower the number to zero when the resistingforce gets lower, to insure the lowest valid gear
						shareOfTotalTractionforce = Math.Max(0,shareOfTotalTractionforce);
						
						//Calculate which row we want to be at, based on the resistanceforce and the array engineRowsDownShiftpaths.
						double engineRowsAscending = 
							Ipol.OneDimension(engineRowsDownShiftPaths, 
							                  downShiftPaths, shareOfTotalTractionforce, true);
					
						double rowEcoRoll;
						// The highest valid gear is compared with the next lower valid gear. The
						// higher one is kept if its rpm is at least as close to the target,
						// otherwise it is dropped and the check repeats.
						if (validGears.Count > 1) 
						{
							int validGearIndex2 = (int)validGears[validGears.Count - 2];
							rowEcoRoll = Engine.CalculateEngineSpeed(velocity,validGearIndex2, vehicle);
						} 
						else 
						{
							//Last valid gear has been found
							rowToReturn[1] = validGearIndex;
							return rowToReturn;
						} 
						
						//Check which row is the closest to the calculated ascending row
						if (Math.Abs(engineRowsAscending - row) <= 
							    Math.Abs(engineRowsAscending - rowEcoRoll)) 
						{
							//choose lower gear since this one is closest to optimal shift point
							rowToReturn[1] = validGearIndex;
							return rowToReturn;
						} 
						else 
						{
							//Continue checking for the lower gear
							validGears.RemoveAt(validGears.Count - 1);
						}
					}
				}
				else
				{
					// The sentinel is large enough that any real consumption replaces it.
					double lowestFuelConsumption = 999999999.0;
					try 
					{
						for (int i = validGears.Count - 1; i >= 0 ; i--) 
						{
							//Finding the fuel consumption for each gear
							double[] statFuelConsumption = 
								Engine.StaticFuelConsumption((int)validGears[i],
							                             	velocity, 
								slope, 
								distanceUsed, vehicle);

							
							if (statFuelConsumption[0] <= lowestFuelConsumption && 
							    statFuelConsumption[0] != -1) 
							{
								double rpm = 
									Engine.CalculateEngineSpeed(velocity, 
							                            		(int)validGears[i], vehicle);

							// After the first pick, a gear can only replace it if its rpm is under
							// the last recommended engine speed, so a lower-consumption gear at
							// high rpm is skipped.
							if(gear == -1 || (rpm < vehicle.engineData_str.recomendedEngineSpeed[vehicle.engineData_str.recomendedEngineSpeed.Length-1])) 
							{
								//Set the validGear to the gear with the lowest fuel consumption.
								lowestFuelConsumption = statFuelConsumption[0];
								gear = (int)validGears[i];
							}
							}
						}
						
					}
				catch
					{
						//Not yet connected to vehicle data
							gear = (int)validGears[validGears.Count - 1];				
					}
				}
			}
			rowToReturn[1] = gear;
			return rowToReturn;
		}

		/// <summary>
		/// Gear recomendation for accelerate.
		/// </summary>
		/// <returns>The in event of an accelerate.</returns>
		/// <param name="currentGear">Current gear.</param>
		/// <param name="velocity">Velocity.</param>
		/// <param name="resistingForce">Resisting force.</param>
		/// <param name="vehicle">Vehicle.</param>
		public static int GearRecomendationForAcc(int currentGear, double velocity, 
		                                          double resistingForce, VehicleData vehicle) 
		{
			int gearNumber;
			// Check if under minimum engine rpm.
			
			double rpm = Engine.CalculateEngineSpeed(velocity, currentGear, vehicle);
			// In top gear above 900 rpm there is nothing to shift up to.
			if (rpm > 900 && currentGear == vehicle.gearboxData_str.numberOfGears) 
			{
				return currentGear;
			}
			// The lower half of the gears upshifts above 1800 rpm and the upper half above 1600
			// rpm. Integer division puts gear 6 of 12 in the lower half.
			if (currentGear <= vehicle.gearboxData_str.numberOfGears/2) 
			{
				gearNumber = 1800;
			} 
			else 
			{
				gearNumber = 1600;
			}
			if (rpm > gearNumber) 
			{
				int difference = 4;
				if(resistingForce > 25000.0) 
				{ 
					//for heavy acc use 1 gears lower acc
					difference = 1;
				}
				else if (resistingForce > 15000.0) 
				{
					//don't use full power if the resistingforce is light.
					difference = 2;
				} 
				else if (resistingForce > 10000.0) 
				{
					//don't use full power if the resistingforce is light.
					difference = 3;
				}
				int gear = currentGear;
				// The search starts two gears up and keeps climbing while the rpm stays above 900
				// and the surplus force exceeds 1000 N. It then steps back one gear, to the last
				// gear that passed.
				currentGear  = Math.Min(currentGear + 2, 
				                        vehicle.gearboxData_str.numberOfGears);
				rpm = Engine.CalculateEngineSpeed(velocity, currentGear, vehicle);
				
				while (rpm > 900 &&
				       Common.CalculateTractionForce
				       (Engine.CalculateMaxEngineTorque(vehicle, rpm, currentGear), 
						rpm, currentGear, vehicle) - resistingForce > 1000) 
				{
					currentGear++;
					if (currentGear > vehicle.gearboxData_str.numberOfGears) 
					{
						break;
					}
					rpm = Engine.CalculateEngineSpeed(velocity, currentGear, vehicle);
				}
				currentGear--;
				// The final gear is limited to `difference` gears above the starting gear: heavy
				// resistance allows one step, light resistance allows up to four.
				currentGear = Math.Min(currentGear, gear + difference);
			}
			return currentGear;
		}
		
		/// <summary>
		/// Calculates the gear box losses.
		/// </summary>
		/// <returns>The gear box losses.</returns>
		/// <param name="gear">Gear.</param>
		/// <param name="rpm">RPM.</param>
		/// <param name="torque">Torque.</param>
		/// <param name="vehicle">Vehicle.</param>
		public static double CalculateGearBoxLosses(int gear, double rpm, double torque, 
			VehicleData vehicle)
		{
			// Torque can be negative
			torque = Math.Abs(torque);
			double losses = 0.0;		
			double optional, plussForTwelvePlusGears, fuelUseLosses;

		 	double dragLosses = CalculateGearboxDragLosses(gear, rpm, vehicle);

			optional = 0.02 * torque;
			plussForTwelvePlusGears = 0.015 * torque;

			// efficiencyModel selects which torque-proportional terms are added to drag: 2 % and
			// 1.5 %, each, or neither. Model 5 uses the backup loss ratio with a 25 Nm floor.
			switch(vehicle.gearboxData_str.efficiencyModel[gear])
			{
				case 1:
				{					
					losses = dragLosses + optional + plussForTwelvePlusGears;
					break;
				}
				case 2:
				{
					losses = dragLosses + plussForTwelvePlusGears;
					break;
				}
				case 3:
				{
					
					losses = dragLosses + optional;
					break;
				}
				case 4:
				{
					losses = dragLosses;
					break;
				}
				case 5:
				{
					fuelUseLosses = (1 - vehicle.gearboxData_str.backupLossRatio[gear]) * torque;
					losses = Math.Max(fuelUseLosses, 25.0);		
					break;						
				}
				default:
				{
					losses = torque * 0.02;
					break;
				}
			}
			
			// Gearbox type 2 always adds a fixed 15 Nm. The backward version scales this by the
			// gear ratio.
			if(vehicle.gearboxData_str.gearboxType == 2)
			{
				double automatPlus = 15;
				losses += automatPlus;
			}

			return losses;
		}

		/// <summary>
		/// Calculates the drag losses in a gearbox.
		/// </summary>
		/// <returns>The gearbox drag losses.</returns>
		/// <param name="gear">Gear.</param>
		/// <param name="rpm">RPM.</param>
		/// <param name="vehicle">Vehicle.</param>
		private static double CalculateGearboxDragLosses(int gear, double rpm, 
			VehicleData vehicle)
		{
			double ratio = 1.0;			
			// Odd gears use the low split ratio and even gears the high split ratio. Negative odd
			// gears give -1 and keep ratio 1.0.
			if(gear % 2 == 1)
			{
				ratio = vehicle.gearboxData_str.splitLowRatio;
			}
			else if(gear % 2 == 0)
			{				
				ratio = vehicle.gearboxData_str.splitHighRatio;
			}

			double dragLosses;
			if (rpm <= 0) 
			{
				dragLosses = 0.0;
			}
			else 
			{
				// Drag power in kW is 1.03 + 0.00313·ratio per rpm above 1000. Dividing by rad/s
				// and multiplying by 1000 gives Nm. For example, 1500 rpm with ratio 1 gives
				// (1.03+1.565)/157.08·1000 ≈ 16.5 Nm.
				dragLosses = 
					(1.03 + (rpm - 1000.0) * 0.00313 * ratio)/ConvertUnit.RpmToRadSec(rpm) 
					* 1000.0;
			}
			// Below roughly 670 rpm with ratio 1 the power term turns negative, so it is clamped
			// to zero.
			if (dragLosses < 0.0 ) 
			{
				dragLosses = 0.0;
			}

			return dragLosses;

		}

		/// <summary>
		/// Calculates the gear box losses when going in the wrong direction. The torque is
		/// sent from the output axel towards the engine instead of in the normal direction.
		/// This might happen if the vehicle wants to brake. 
		/// </summary>
		/// <remarks>The retarder has no output torque, so the wheel torque will in this case 
		/// be the retarder's idle torque.
		/// </remarks>
		/// <returns>The gear box losses backward.</returns>
		/// <param name="gear">Gear.</param>
		/// <param name="rpm">RPM.</param>
		/// <param name="torque">Torque.</param>
		/// <param name="vehicle">Vehicle.</param>
		public static double CalculateGearboxLossesBackward(int gear, double rpm,
		                                                    double torque, VehicleData vehicle)
		{
			
			// Torque can be negative
			torque = Math.Abs(torque);	
			double losses = 0.0;
			double gearBox = vehicle.gearboxData_str.gearBoxRatios[gear];

			double optional = 0.02, plussForTwelvePlusGears = 0.015;
			double dragLosses = CalculateGearboxDragLosses(gear, rpm, vehicle);

			switch (vehicle.gearboxData_str.efficiencyModel[gear])
			{
				case 1:
				{
					// The torque terms are divided by the gear ratio to refer them to the engine
					// side. The sum is then raised by the same fractions to account for the losses
					// acting on the losses.
					losses = (dragLosses + torque * 
						(optional + plussForTwelvePlusGears) / gearBox)
							* (1 + (optional + plussForTwelvePlusGears));
					break;
				}
				case 2:
				{
					losses = (dragLosses +
					          torque * plussForTwelvePlusGears / gearBox) * (1 + plussForTwelvePlusGears);
					break;
				}
				case 3:
				{
					
					losses = (dragLosses + torque * optional / gearBox) *
						(1 + optional);
					break;
				}
				case 4:
				{
					losses = dragLosses;
					break;
				}
				case 5:
				{
					double useTorque = torque / gearBox * 
						(1 - vehicle.gearboxData_str.backupLossRatio[gear]);
					losses = Math.Max(useTorque, 25.0);		
					break;						
				}
				default:
				{
					losses = torque/gearBox * 0.02;
					break;
				}
			}

			if(vehicle.gearboxData_str.gearboxType == 2)
			{
				double automatPlus = 15 * gearBox;
				losses += automatPlus;
			}

			// The magnitude is returned so the losses always add to the torque demanded from the
			// engine.
			losses = Math.Abs(losses);
			return losses;
		}
	}
}
