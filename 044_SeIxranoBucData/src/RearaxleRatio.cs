/*
 * Stores rear axle ratios, each tied to a variant code. They are kept as one process-wide list,
 * loaded lazily from XML and looked up by that code. Save writes the list to the same path Load
 * reads from.
 */
using System;
using System.Collections.Generic;

namespace Se.Ixrano.Buc.Data
{
    [Serializable]
    public class RearaxleRatio
    {
        public string VariantCode;
        public double Ratio;
    }

    [Serializable]
    public class RearaxleRatioCollection : List<RearaxleRatio>
    {
        #region Public Static

        /// <summary>
        /// Volatile, so the reference becomes visible to other threads only after Load has returned
        /// the complete list.
        /// </summary>
        static private volatile RearaxleRatioCollection _singleton;
        static public RearaxleRatioCollection All
        {
            get
            {
                if (_singleton == null)
                {
                    lock (syncRoot)
                    {
                        // Second check inside the lock, so only the first thread to get there runs
                        // Load.
                        if (_singleton == null)
                            _singleton = RearaxleRatioCollection.Load();
                    }
                }
                return _singleton;
            }
        }

        static private readonly object syncRoot = new Object();
        static public readonly string DefaultFilename = "RearaxleRatios";

        public static RearaxleRatioCollection Load()
        {
            return Common.Load<RearaxleRatioCollection>(Common.XmlFilesCatalog + RearaxleRatioCollection.DefaultFilename);
        }

        public static RearaxleRatio GetRearaxleRatio(string fpc)
        {
            // Uses the cached list through the indexer and returns null when the code is not
            // found.
            return RearaxleRatioCollection.All[fpc];
        }

        public void Save()
        {
            Common.SaveToXml(this, Common.XmlFilesCatalog + DefaultFilename);
        }

        public RearaxleRatio this[string fpc]
        {
            get
            {
                // Compares VariantCode exactly and returns only the first match.
                return this.Find(x => x.VariantCode == fpc);
            }
        }

        #endregion Public Static
    }
}
