/*
 * Keeps one process-wide list of fuels, loaded lazily from XML. Fuels are looked up by a numeric
 * id passed as a string. GetFuelNames builds items whose keys feed straight back into that lookup.
 */
using System;
using System.Collections.Generic;

namespace Se.Ixrano.Buc.Data
{
    [Serializable]
    public class FuelCollection : List<Fuel>
    {
        #region Public Static

        static private volatile FuelCollection _singleton;
        static public FuelCollection All
        {
            get
            {
                if (_singleton == null)
                {
                    lock (syncRoot)
                    {
                        // Double-checked locking: the fuel file is read at most once, and every
                        // caller shares the resulting list.
                        if (_singleton == null)
                            _singleton = FuelCollection.Load();
                    }
                }
                return _singleton;
            }
        }

        static private readonly object syncRoot = new Object();
        static public readonly string DefaultFilename = "Fuels";

        public static FuelCollection Load()
        {
            return Common.Load<FuelCollection>(Common.XmlFilesCatalog + FuelCollection.DefaultFilename);
        }

        public static Fuel GetFuel(string fuelNo)
        {
            // Goes through the string indexer of the cached list, so it has the same parsing rules
            // and the same null result.
            return FuelCollection.All[fuelNo];
        }

        public Fuel this[string fuelNo]
        {
            get
            {
                // int.Parse throws on null or non-numeric input. For example, "12" becomes 12,
                // which then matches the fuel whose LangFileNo is 12.
                int _fno = int.Parse(fuelNo);
                // Returns the first fuel with that number, or null when there is none.
                return this.Find(f => f.LangFileNo == _fno);
            }
        }

        #endregion Public Static

        public List<ComboBoxItem> GetFuelNames()
        {
            // Each item's key is LangFileNo written as a string, which the string indexer parses
            // back to the same number.
            return this.ConvertAll(
                f => new ComboBoxItem
                {
                    VariantCode = f.LangFileNo.ToString(),
                    Name = f.Name
                }
            );
        }
    }
}
