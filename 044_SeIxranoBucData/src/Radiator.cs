/*
 * Serializable holder that pairs a variant code and a name with a public list of RadiatorData
 * entries; the list is never created here, so it starts out null.
 */
using System;
using System.Collections.Generic;

namespace Se.Ixrano.Buc.Data
{
    [Serializable()]
    public class Radiator
    {
        public List<RadiatorData> Data;
        private string variantCode;
        private string name;

        public string VariantCode
        {
            get { return variantCode; }
            set { variantCode = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
