/*
 * Describes a fuel and works out its energy content. For diesel fuel types, the stored default is
 * corrected for the fuel's actual density. The numeric LangFileNo acts as both the fuel-type enum
 * value and the language id for the display name. Density is set at runtime and is not part of the
 * XML data.
 */
using System;
using System.Xml.Serialization;

namespace Se.Ixrano.Buc.Data
{
    [Serializable]
    public class Fuel : ICloneable
    {
        string _name;

        public Fuel() { }

        /// <summary>
        /// The type argument is cast straight to FuelGroupEnum without any range check.
        /// RealityCorrectionFactor and Density keep their default of zero.
        /// </summary>
        public Fuel(int langId, string name, int type, double defaultDensity, double defaultEnergy, double noxRed, double co2Red, double sulphur)
        {
            LangFileNo = langId;
            _name = name;
            FuelGroup = (FuelGroupEnum)type;
            DefaultDensity = defaultDensity;
            DefaultEnergyContent = defaultEnergy;
            NOxUreaReductionRatio = noxRed;
            CO2Reduction = co2Red;
            SulphurContent = sulphur;
        }

        [XmlIgnore]
        public FuelTypeEnum FuelType
        {
            // No separate field is stored: the type is LangFileNo cast to FuelTypeEnum, so
            // changing LangFileNo changes FuelType too.
            get { return (FuelTypeEnum)this.LangFileNo; }
        }

        private FuelGroupEnum _fuelGroup;
        public FuelGroupEnum FuelGroup
        {
            get { return _fuelGroup; }
            set { _fuelGroup = value; }
        }

        public string Name
        {
            get
            {
                // The getter returns text from Common.LanguageString, keyed by the fuel type's
                // number, while the setter stores the raw text. Reading the value back may
                // therefore differ from what was set.
                return Common.LanguageString((int)FuelType, _name);
            }
            set { _name = value; }
        }

        public double DefaultDensity;
        public double DefaultEnergyContent;
        public double NOxUreaReductionRatio;
        public double RealityCorrectionFactor;
        public double SulphurContent;

        public int LangFileNo;

        public double CO2Reduction;

        /// <summary>
        /// Left out of XML, so a loaded fuel has a Density of 0 until code sets it.
        /// </summary>
        [XmlIgnore]
        public double Density;

        [XmlIgnore]
        public double EnergyContent
        {
            get
            {
                double u;
                double good_density = 0.0;
                double real_energy;
                // Chooses a certified energy figure for the fuel group. Only the diesel group also
                // sets good_density, as DefaultDensity minus 835. For example, a DefaultDensity of
                // 840 gives 5.
                switch (this.FuelGroup)
                {
                    case FuelGroupEnum.Diesel:
                        real_energy = ParameterValue.energyContentCertDiesel;
                        good_density = DefaultDensity - ParameterValue.densityCertDiesel;
                        break;
                    case FuelGroupEnum.AdBlue:
                        real_energy = ParameterValue.noxAbsorbtionCertAdBlue;
                        break;
                    case FuelGroupEnum.Ethanol:
                        real_energy = ParameterValue.energyContentCertEthanol;
                        break;
                    case FuelGroupEnum.Gas:
                        real_energy = ParameterValue.energyContentCertGas;
                        break;
                    default:
                        real_energy = ParameterValue.energyContentCertDiesel;
                        break;
                }
                // Only these three diesel types get the density correction. Every other type
                // returns DefaultEnergyContent unchanged.
                if (FuelType == FuelTypeEnum.DieselEuropean || FuelType == FuelTypeEnum.DieselHighSulphur || FuelType == FuelTypeEnum.DieselSwedishEC1)
                {
                    double cox = 4.187 * (12.4 - 2.1 * Math.Pow(10.0, -6.0) * (Density - good_density) * (Density - good_density)) - 0.2112 * (26.0 - 15.0 * Math.Pow(10.0, -3.0) * (Density - good_density));

                    // The result is the density-based formula plus the gap between the default and
                    // the certified energy. When the formula equals the certified figure, the
                    // result is exactly DefaultEnergyContent.
                    u = cox + DefaultEnergyContent - real_energy;
                }
                else
                {
                    u = DefaultEnergyContent;
                }
                return u;
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone copies every field, including the runtime Density. The class holds
            // no reference-type data besides the name string.
            return (Fuel)this.MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// The comparison covers group, type, densities, energy, sulphur, CO2 reduction and the
        /// correction factor. Name, NOxUreaReductionRatio and LangFileNo beyond its use as FuelType
        /// are not compared.
        /// </summary>
        public bool Equals(Fuel obj)
        {
            if (obj == null) return false;
            if (this.FuelGroup != obj.FuelGroup) return false;
            if (this.Density != obj.Density) return false;
            if (this.CO2Reduction != obj.CO2Reduction) return false;
            if (this.SulphurContent != obj.SulphurContent) return false;
            if (this.RealityCorrectionFactor != obj.RealityCorrectionFactor) return false;
            if (this.FuelType != obj.FuelType) return false;
            if (this.DefaultDensity != obj.DefaultDensity) return false;
            if (this.DefaultEnergyContent != obj.DefaultEnergyContent) return false;

            return true;
        }
    }

}
