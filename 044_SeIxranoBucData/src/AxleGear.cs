/*
 * Serializable record of an axle gear's variant code, position and name.
 */
using System;

namespace Se.Ixrano.Buc.Data
{
    [Serializable]
    public class AxleGear
    {
        public string VariantCode;
        public string Position;
        public string Name;
    }
}
