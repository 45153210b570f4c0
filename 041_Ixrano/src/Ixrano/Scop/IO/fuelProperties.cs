/*
 * Describes a fuel: group, density, CO2 reduction, sulphur content, reality correction factor, a
 * type code, and specific density and energy content. Every property passes its value through
 * except EnergyContent, which derives a density-corrected energy value for some type codes.
 */
using Ixrano.Scop.CommonPar;
using System;

namespace Ixrano.Scop.IO
{
	public struct fuelProperties
	{
		private int fuelGroup;

		private double density;

		private double co2Reduction;

		private double sulphurContent;

		private double realityCorrectionFactor;

		private int fuelTypeSpecific;

		private double specificDensity;

		private double specificEnergyContent;

		public double densityForSpecificFuelType
		{
			get
			{
				return specificDensity;
			}
			set
			{
				specificDensity = value;
			}
		}

		public double energyContentForSpecificFuelType
		{
			get
			{
				return specificEnergyContent;
			}
			set
			{
				specificEnergyContent = value;
			}
		}

		public double RealityCorrectionFactor
		{
			get
			{
				return realityCorrectionFactor;
			}
			set
			{
				realityCorrectionFactor = value;
			}
		}

		public int FuelTypeSpecific
		{
			get
			{
				return fuelTypeSpecific;
			}
			set
			{
				fuelTypeSpecific = value;
			}
		}

		public double SulphurContent
		{
			get
			{
				return sulphurContent;
			}
			set
			{
				sulphurContent = value;
			}
		}

		public double CO2Reduction
		{
			get
			{
				return co2Reduction;
			}
			set
			{
				co2Reduction = value;
			}
		}

		public double EnergyContent
		{
			get
			{
				// Stays 0 unless fuelGroup is 0, in which case it becomes the specific density
				// minus the certified diesel density.
				double densityShift = 0.0;
				double energyContentCertAdBlue;
				// Picks a certified reference value for groups 0–3, with group 1 using
				// ParameterValue.noxAbsorbtionCertAdBlue; any other group falls back to the diesel
				// value.
				switch (fuelGroup)
				{
				case 0:
					energyContentCertAdBlue = ParameterValue.energyContentCertDiesel;
					densityShift = densityForSpecificFuelType - ParameterValue.densityCertDiesel;
					break;
				case 1:
					energyContentCertAdBlue = ParameterValue.noxAbsorbtionCertAdBlue;
					break;
				case 2:
					energyContentCertAdBlue = ParameterValue.energyContentCertEthanol;
					break;
				case 3:
					energyContentCertAdBlue = ParameterValue.energyContentCertGas;
					break;
				default:
					energyContentCertAdBlue = ParameterValue.energyContentCertDiesel;
					break;
				}
				double result;
				// Only type codes 314, 315 and 316 go through the density formula; every other
				// code returns the specific energy content unchanged.
				if (FuelTypeSpecific == 315 || FuelTypeSpecific == 316 || FuelTypeSpecific == 314)
				{
					// Worked example with Density − densityShift = 800: 4.187 × (12.4 − 0.0000021
					// × 640000) = 46.2915 and 0.2112 × (26 − 0.015 × 800) = 2.9568, which gives
					// 43.3347 before the specific energy is added and the reference is subtracted.
					result = 4.187 * (12.4 - 2.1 * Math.Pow(10.0, -6.0) * (Density - densityShift) * (Density - densityShift)) - 0.2112 * (26.0 - 15.0 * Math.Pow(10.0, -3.0) * (Density - densityShift)) + energyContentForSpecificFuelType - energyContentCertAdBlue;
				}
				else
				{
					result = energyContentForSpecificFuelType;
				}
				return result;
			}
		}

		public double Density
		{
			get
			{
				return density;
			}
			set
			{
				density = value;
			}
		}

		public int FuelGroup
		{
			get
			{
				return fuelGroup;
			}
			set
			{
				fuelGroup = value;
			}
		}
	}
}
