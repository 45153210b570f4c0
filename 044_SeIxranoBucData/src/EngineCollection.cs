/*
 * Keeps one process-wide list of engines, loaded lazily from an XML file and looked up by variant
 * code. GetEngine and the string indexer share this lookup. GetEngineNames turns the list into
 * combo box items keyed by variant code.
 */
using System;
using System.Collections.Generic;

namespace Se.Ixrano.Buc.Data
{
    [Serializable]
    public class EngineCollection : List<Engine>
    {
        #region Public Static

        static private volatile EngineCollection _singleton;
        static public EngineCollection All
        {
            get
            {
                // Double-checked locking: Load runs at most once, and after that every caller gets
                // the same cached list.
                if (_singleton == null)
                {
                    lock (syncRoot)
                    {
                        if (_singleton == null)
                            _singleton = Load();
                    }
                }
                return _singleton;
            }
        }

        static private readonly object syncRoot = new Object();
        static public readonly string DefaultFilename = "Engines";

        public static EngineCollection Load()
        {
            return Common.Load<EngineCollection>(Common.XmlFilesCatalog + EngineCollection.DefaultFilename);
        }

        public static Engine GetEngine(string fpc)
        {
            // Same as indexing All by variant code. Returns null when no engine has that code.
            return EngineCollection.All[fpc];
        }

        public void Save()
        {
            Common.SaveToXml(this, Common.XmlFilesCatalog + EngineCollection.DefaultFilename);
        }

        public Engine this[string fpc]
        {
            get
            {
                // Compares VariantCode exactly and returns the first match. Engines with the same
                // code after the first can never be reached through this lookup.
                return this.Find(x => x.VariantCode == fpc);
            }
        }

        public List<ComboBoxItem> GetEngineNames()
        {
            // Type and Certification are joined with no separator, then spaces go before MaxPower
            // and MaxTorque. For example, Type "A", Certification "B", 400 and 2100 give "AB 400
            // 2100".
            return this.ConvertAll(edb => new ComboBoxItem { Name = edb.Type + edb.Certification + " " + edb.MaxPower + " " + edb.MaxTorque, VariantCode = edb.VariantCode });
        }

        #endregion Public Static
    }
}
