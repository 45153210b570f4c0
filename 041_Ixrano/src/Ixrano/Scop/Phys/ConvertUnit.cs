/*
 * Static unit conversions, a fuel-amount conversion driven by the fuel's group, and rounding of a
 * finished ScopResult for display. The methods keep no state and share no fields, so they can be
 * called in any order. Most take plain doubles and return the converted value.
 * roundCalculatedResult rounds rate and performance fields to fixed decimal places and hands
 * lifetime totals to the private roundValue, which rounds to a number of significant digits worked
 * out from the value's text form.
 */
using System;
using Ixrano.Scop.IO;

namespace Ixrano.Scop.Phys
{
    public class ConvertUnit
    {
        /// <summary>
        /// Function to convert miles per hour to kms per hour
        /// </summary>
        /// <param name="miles">the value in miles</param>
        /// <returns>the value in kms</returns>
        public static double MilesToKmPerHour(double miles)
        {
            // Multiplies by 1.6093 km per mile, so 60 gives 96.558.
            return (miles * 1.6093);
        }

        /// <summary>
        /// Function to convert from Celcius to Kelvin
        /// </summary>
        /// <param name="temp">value of temperature in Celcius</param>
        /// <returns>the value in Kelvin</returns>
        public static double CelciusToKelvin(double temp)
        {
            return temp + 273.15;
        }

        /// <summary>
        /// function that convert liter nor m^3 to liter per 100 km
        /// </summary>
        /// <param name="litre">the value in liter</param>
        /// <param name="distance">a distance</param>
        /// <returns>the value in liter pet 100 km</returns>
        public static double litreToLitrePer100km(double litre, double distance)
        {
            // Scales the amount to a per-100 distance rate, e.g. 8 litres over 200 gives 4; a
            // distance of 0 gives Infinity, or NaN when litre is also 0, rather than an exception.
            return (litre * 100) / distance;
        }
        /// <summary>
        /// function to convert kg to tonne
        /// </summary>
        /// <param name="weight">the value in kily gram</param>
        /// <returns>the value in tonne</returns>
        public static double TonneToKg(double weight)
        {
            // Divides by 1000, so an input of 2500 returns 2.5.
            return (weight / 1000.0);
        }

        public static double MJToMWh(double MegaJoule)
        {
            // 3600 MJ make one MWh, so 7200 returns 2.
            return MegaJoule / 3600.0;
        }

        public static double lTo1000l(double liter)
        {
            return liter / 1000.0;
        }

        public static double MilesToKm(double miles)
        {
            return miles * 1.6093;
        }

        public static double FarenhigtToCelcius(double farenhigt)
        {
            // The literals are written as 5.0 and 9.0 so the ratio is computed in double; 5 / 9 in
            // integers would be 0 and every result would be 0. Example: 212 gives 100.
            return 5.0 / 9.0 * (farenhigt - 32);
        }

        public static double gToKg(double gram)
        {
            return gram / 1000;
        }

        public static double MJToGJ(double megaJoule)
        {
            return megaJoule / 1000;
        }

        public static double gToTonne(double gram)
        {
            return gram / 1000000;
        }

        /// <summary>
        /// Only typ 0 selects the 1.016 factor; every other value, including negative or
        /// out-of-range ones, falls through to the 0.907 factor.
        /// </summary>
        public static double ImperalistisTonToMetricTon(double impTon, int typ)
        {
            // typ 0 gives a impTon lognn
            //typ 1 gives short ton
            if (typ == 0)
            {
                return impTon * 1.016;
            }
            else
            {
                return impTon * 0.907;
            }
        }

        public static double GalonToLiter(double galon, int typ)
        {
            // As with the ton conversion, any typ other than 0 is treated as the second case.
            if (typ == 0)
            {
                //galon = UK galon
                return galon * 4.546;
            }
            else
            {
                // galon = US galon
                return galon * 3.785;
            }
        }


        /// <summary>
        /// Turns a grade in percent into an angle, e.g. 100 percent gives atan(1) = π/4 rad;
        /// RadToPercent applies tan and reverses it.
        /// </summary>
        public static double PercentToRad(double percent)
        {
            return Math.Atan(percent / 100.0);
        }

        public static double RadToPercent(double rad)
        {
            return Math.Tan(rad) * 100;
        }

        public static double RpmToRadSec(double rpm)
        {
            // 2π/60 reduced to π/30, so 30 rpm gives π rad/s; RadToRpm multiplies by 30/π to undo
            // it.
            return rpm * Math.PI / 30.0;
        }
        public static double RadToRpm(double rad)
        {
            return rad * 30 / Math.PI;
        }

        public static double WattToHp(double watt)
        {
            // HpToWatt divides by the same 0.00136, so converting one way and back returns the
            // input up to floating-point rounding.
            return 0.00136 * watt;
        }

        public static double HpToWatt(double hp)
        {
            return hp / 0.00136;
        }

        public static double SecToHour(double seconds)
        {
            return seconds / 3600;
        }

        public static double hourToSecond(double seconds)
        {
            // Multiplies by 3600 and is the inverse of SecToHour, so 2 returns 7200.
            return seconds * 3600;
        }

        /// <summary>
        /// Divides the consumption by the fuel's Density scaled by a factor chosen from FuelGroup.
        /// Groups 0, 1, 2 and any unlisted group use 1000, and group 3 uses 1,000,000. Example: 850
        /// with density 0.85 in group 0 gives 850 / 850 = 1. A density of 0 gives Infinity or NaN.
        /// </summary>
        public static double mgToLiterOrM3(fuelProperties usedFuel, double consumptionFuel)
        {
           
            switch (usedFuel.FuelGroup)
            {
                //FuelGroup 0 = 0.001;	; diesel
                case 0:
                    {
                        consumptionFuel = consumptionFuel / (usedFuel.Density * 1000);
                        break;
                    }
                //FuelGroup 1 = 0.001		; ETHANOL
                case 1:	
                    {
                        consumptionFuel = consumptionFuel / (usedFuel.Density * 1000);
                        break;
            }
                //FuelGroup 2 = 0.001	       	; METHANOL
                case 2:
                    {
                        consumptionFuel = consumptionFuel / (usedFuel.Density * 1000);
                        break;
                    }
                //FuelGroup 3 = 0.000001		; LNG
                case 3:
                    {
                         // Group 3 is the only case with the larger factor, so its result is 1000
                         // times smaller than the other groups' for the same inputs.
                         consumptionFuel = consumptionFuel / (usedFuel.Density * 1000000);
                        break;
                    }
                //Diesel	    
                default:
                    {
                         // Unknown FuelGroup values get the same divisor as groups 0 to 2 instead
                         // of raising an error.
                         consumptionFuel = consumptionFuel / (usedFuel.Density * 1000);
                        break;
                    }
            }
            return consumptionFuel;
        }

        /// <summary>
        /// Writes every rounded value back through roundedResult and returns it. Math.Round here
        /// uses the default midpoint-to-even rule, so 2.25 rounded to one decimal gives 2.2.
        /// </summary>
        public static ScopResult roundCalculatedResult(ScopResult scopResult)
        {
            // Max perfrmance results
            ScopResult roundedResult = scopResult;

            roundedResult.maxPerformanceResult.hpPerTon = Math.Round(scopResult.maxPerformanceResult.hpPerTon, 1);
            roundedResult.maxPerformanceResult.maxVelocity = Math.Round(scopResult.maxPerformanceResult.maxVelocity, 0);
            roundedResult.maxPerformanceResult.minReverseVelocity = Math.Round(scopResult.maxPerformanceResult.minReverseVelocity, 1);
            roundedResult.maxPerformanceResult.gradeAbility = Math.Round(scopResult.maxPerformanceResult.gradeAbility, 1);
            roundedResult.maxPerformanceResult.startAbility = Math.Round(scopResult.maxPerformanceResult.startAbility, 1);

            // Cruise performance results
            roundedResult.cruisePerformanceResult.engineSpeed = Math.Round(scopResult.cruisePerformanceResult.engineSpeed, 0);
            roundedResult.cruisePerformanceResult.gradeAbility = Math.Round(scopResult.cruisePerformanceResult.gradeAbility, 1);
            roundedResult.cruisePerformanceResult.powerInReserv = Math.Round(scopResult.cruisePerformanceResult.powerInReserv, 0);
            roundedResult.cruisePerformanceResult.hpPerTon = Math.Round(scopResult.cruisePerformanceResult.hpPerTon, 1);
            roundedResult.cruisePerformanceResult.accelerationTimeToCruise = Math.Round(scopResult.cruisePerformanceResult.accelerationTimeToCruise, 0);

            // Fuel consumption results
            roundedResult.fuelConsumption.fuelConsumptionFlatRoad = Math.Round(scopResult.fuelConsumption.fuelConsumptionFlatRoad, 1);
            roundedResult.fuelConsumption.adBlueConsumptionFlatRoad = Math.Round(scopResult.fuelConsumption.adBlueConsumptionFlatRoad, 1);

            roundedResult.fuelConsumption.fuelConsumptionRoadSimulation = Math.Round(scopResult.fuelConsumption.fuelConsumptionRoadSimulation, 1);
            roundedResult.fuelConsumption.adBlueConsumptionRoadSimlation = Math.Round(scopResult.fuelConsumption.adBlueConsumptionRoadSimlation, 1);
            roundedResult.fuelConsumption.meanVelocityRoadSimulation = Math.Round(scopResult.fuelConsumption.meanVelocityRoadSimulation, 1);

            // Lifetime totals can be large, so they are rounded to significant digits by
            // roundValue instead of to decimal places.
            roundedResult.fuelConsumption.fuelConsumptionLifeTime = roundValue(scopResult.fuelConsumption.fuelConsumptionLifeTime, 3);
            roundedResult.fuelConsumption.adBlueConsumptionLifetime = roundValue(scopResult.fuelConsumption.adBlueConsumptionLifetime, 3);


            // Emission results
            roundedResult.emisson.Co2TonneLifeTime = roundValue(scopResult.emisson.Co2TonneLifeTime, 3);
            roundedResult.emisson.CoKgLifeTime = roundValue(scopResult.emisson.CoKgLifeTime, 2);
            roundedResult.emisson.EnergyGjLifeTime = roundValue(scopResult.emisson.EnergyGjLifeTime, 3);
            roundedResult.emisson.EnergyMwhLifeTime = roundValue(scopResult.emisson.EnergyMwhLifeTime, 3);
            roundedResult.emisson.HcKgLifeTime = roundValue(scopResult.emisson.HcKgLifeTime, 2);
            roundedResult.emisson.NoxKgLifeTime = roundValue(scopResult.emisson.NoxKgLifeTime, 2);
            roundedResult.emisson.PtKgLifeTime = roundValue(scopResult.emisson.PtKgLifeTime, 2);

            return roundedResult;
        }

        /// <summary>
        /// significantNumbers counts the digits kept from the left of the integer part; digits
        /// after the decimal separator are not counted.
        /// </summary>
        private static double roundValue(double valueToRound, double significantNumbers)
        {
            // ToString uses the current culture's number format, so the decimal separator can be a
            // point or a comma.
            string[] numberOfCipher = valueToRound.ToString().Split('.');

            if (numberOfCipher.Length < 2)
            {
                // When splitting on the point leaves one part, the split is tried again on the
                // comma. A whole number with no separator gives one part either way, and that part
                // is the full integer.
                numberOfCipher = valueToRound.ToString().Split(',');
            }
            // Example: 12345.678 with 3 gives an integer part "12345" of length 5, so the divisor
            // is 10^2 = 100. The value 123.45678 rounds to 123, giving 12300. For 0.5 with 3 the
            // length is 1 and the divisor is 0.01, so 0.5 is kept.
            double valueToDivide = Math.Pow(10, numberOfCipher[0].Length - significantNumbers);

            return Math.Round(valueToRound / valueToDivide) * valueToDivide;

        }
    }
}
