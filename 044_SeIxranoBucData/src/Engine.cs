using System;
using System.Collections.Generic;
#if !EXPORT && !N_21
#endif

namespace Se.Ixrano.Buc.Data
{
    [Serializable]
    public class Engine : ICloneable
    {
        public string VariantCode;
        public string Type;
        public string Availability;
        public int TypeOfFuel;
        public string Certification;
        public string InjectionType;
        public string Note;
        public string WideValidForCabs = string.Empty;
        public string ValidForCabs = string.Empty;
        public string PowerPD;
        public string EmissionTechnology = string.Empty;

        public int NumberOfCylinders;
        public double StrokeVolume;
        public double EngineMomentOfInertia;
        public double MaxTorqueRpm;
        public double MaxTorque;
        public double PartDynamic;
        public double MaxSulphurDamage;
        public double MaxPowerRpm;
        public double MaxPower;
        public string ExhaustRef;
        public double IdleEngineSpeed;
        public double IdleFuelConsumption;
        public double MaxBrakeRpm;
        public double GramNoxEmission;
        public double GramPmEmission;
        public double GramHcEmission;
        public double GramCoEmission;
        public double EngineFanRpm;
        public double EngineFanPower;
        public int StrokeVolumeDisplay;
        public double Weight;
        public double CogX;
        public double CogY;
        public double CogZ;
        public List<double> RecommendedEngineSpeeds;
        public List<PowerCurveData> PowerCurve;
        public List<EfficiencyMap> EfficiencyMaps;

        #region ICloneable Members

        public object Clone()
        {
            Engine _cl = (Engine)this.MemberwiseClone();
            _cl.RecommendedEngineSpeeds = new List<double>(this.RecommendedEngineSpeeds.Count);
            for (int i = 0; i < this.RecommendedEngineSpeeds.Count; i++)
            {
                _cl.RecommendedEngineSpeeds.Add(this.RecommendedEngineSpeeds[i]);
            }

            _cl.PowerCurve = new List<PowerCurveData>(this.PowerCurve.Count);
            for (int i = 0; i < this.PowerCurve.Count; i++)
            {
                _cl.PowerCurve.Add((PowerCurveData)this.PowerCurve[i].Clone());
            }

            _cl.EfficiencyMaps = new List<EfficiencyMap>(EfficiencyMaps.ConvertAll(itm => new EfficiencyMap { Type = itm.Type, Data = itm.Data == null ? null : itm.Data.ConvertAll(d => (EfficiencyData)d.Clone()) }));

            return _cl;
        }

        #endregion ICloneable Members

        public bool Equals(Engine obj)
        {
            if (obj == null) return false;
            if (this.VariantCode != obj.VariantCode) return false;
            if (this.Type != obj.Type) return false;
            if (this.Weight != obj.Weight) return false;
            if (this.CogX != obj.CogX) return false;
            if (this.CogY != obj.CogY) return false;
            if (this.CogZ != obj.CogZ) return false;
            if (this.WideValidForCabs != obj.WideValidForCabs) return false;
            if (this.Availability != obj.Availability) return false;
            if (this.TypeOfFuel != obj.TypeOfFuel) return false;
            if (this.Certification != obj.Certification) return false;
            if (this.InjectionType != obj.InjectionType) return false;
            if (this.Note != obj.Note) return false;
            if (this.PowerPD != obj.PowerPD) return false;
            if (this.EmissionTechnology != obj.EmissionTechnology) return false;
            if (this.GramNoxEmission != obj.GramNoxEmission) return false;
            if (this.GramPmEmission != obj.GramPmEmission) return false;
            if (this.GramHcEmission != obj.GramHcEmission) return false;
            if (this.GramCoEmission != obj.GramCoEmission) return false;
            if (this.EngineFanRpm != obj.EngineFanRpm) return false;
            if (this.EngineFanPower != obj.EngineFanPower) return false;
            if (this.NumberOfCylinders != obj.NumberOfCylinders) return false;
            if (this.StrokeVolume != obj.StrokeVolume) return false;
            if (this.StrokeVolumeDisplay != obj.StrokeVolumeDisplay) return false;
            if (this.EngineMomentOfInertia != obj.EngineMomentOfInertia) return false;
            if (this.MaxTorqueRpm != obj.MaxTorqueRpm) return false;
            if (this.MaxTorque != obj.MaxTorque) return false;
            if (this.PartDynamic != obj.PartDynamic) return false;
            if (this.MaxSulphurDamage != obj.MaxSulphurDamage) return false;
            if (this.MaxPowerRpm != obj.MaxPowerRpm) return false;
            if (this.MaxPower != obj.MaxPower) return false;
            if (this.ExhaustRef != obj.ExhaustRef) return false;
            if (this.IdleEngineSpeed != obj.IdleEngineSpeed) return false;
            if (this.IdleFuelConsumption != obj.IdleFuelConsumption) return false;
            if (this.MaxBrakeRpm != obj.MaxBrakeRpm) return false;
            if (this.RecommendedEngineSpeeds.Count != obj.RecommendedEngineSpeeds.Count) return false;
            for (int i = 0; i < this.RecommendedEngineSpeeds.Count; i++)
            {
                if (!this.RecommendedEngineSpeeds[i].Equals(obj.RecommendedEngineSpeeds[i])) return false;
            }
            if (this.PowerCurve.Count != obj.PowerCurve.Count) return false;
            for (int i = 0; i < this.PowerCurve.Count; i++)
            {
                if (!this.PowerCurve[i].Equals(obj.PowerCurve[i])) return false;
            }

            return true;
        }
    }

    [Serializable]
    public class PowerCurveData : ICloneable
    {
        public double Rpm;
        public double Torque;

        #region ICloneable Members

        public object Clone()
        {
            PowerCurveData _cl = this.MemberwiseClone() as PowerCurveData;
            return _cl;
        }

        #endregion ICloneable Members

        public bool Equals(PowerCurveData obj)
        {
            if (obj == null) return false;
            if (this.Rpm != obj.Rpm) return false;
            if (this.Torque != obj.Torque) return false;

            return true;
        }

    }

    [Serializable]
    public class EfficiencyData : ICloneable
    {
        public double Rpm;
        public double Torque;
        public double Value;

        #region ICloneable Members

        public object Clone()
        {
            EfficiencyData _cl = this.MemberwiseClone() as EfficiencyData;
            return _cl;
        }

        #endregion ICloneable Members

        public bool Equals(EfficiencyData obj)
        {
            if (obj == null) return false;
            if (this.Rpm != obj.Rpm) return false;
            if (this.Torque != obj.Torque) return false;
            if (this.Value != obj.Value) return false;

            return true;
        }
    }

    [Serializable]
    public class EfficiencyMap
    {
        public EngineMapType Type;
        public List<EfficiencyData> Data;
    }
}
