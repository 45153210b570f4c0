/*
 * Keeps one process-wide list of axle gears, read lazily from an XML file on first use of All and
 * written back to that same path by Save. Static helpers search that shared list; instance methods
 * work on whichever list they are called on.
 */
using System;
using System.Collections.Generic;

namespace Se.Ixrano.Buc.Data
{
    #region Axlegear
    [Serializable]
    public class AxleGearCollection : List<AxleGear>
    {
        #region Public Static

        /// <summary>
        /// Volatile, so a thread that sees a non-null reference also sees the list fully built by
        /// Load.
        /// </summary>
        static private volatile AxleGearCollection _singleton;
        static public AxleGearCollection All
        {
            get
            {
                if (_singleton == null)
                {
                    // The lock makes sure only one thread runs Load. The second null check stops a
                    // thread that waited on the lock from loading the list again.
                    lock (syncRoot)
                    {
                        if (_singleton == null)
                            _singleton = AxleGearCollection.Load();
                    }
                }
                return _singleton;
            }
        }

        static private readonly object syncRoot = new Object();
        static public readonly string DefaultFilename = "AxleGears";

        public static AxleGearCollection Load()
        {
            // Builds the path as Common.XmlFilesCatalog followed by "AxleGears". Each call returns
            // a new list and does not replace the cached one behind All.
            return Common.Load<AxleGearCollection>(Common.XmlFilesCatalog + AxleGearCollection.DefaultFilename);
        }

        /// <summary>
        /// Gives the same result as calling GetAxleGearByFPC on All, so the first call here also
        /// triggers the lazy load.
        /// </summary>
        public static AxleGear GetAxleGear(string positionFPC, string axleFPC)
        {
            return AxleGearCollection.All.GetAxleGearByFPC(positionFPC, axleFPC);
        }

        public void Save()
        {
            Common.SaveToXml(this, Common.XmlFilesCatalog + AxleGearCollection.DefaultFilename);
        }

        public AxleGear GetAxleGearByFPC(string positionFPC, string axleFPC)
        {
            // Both the position and the variant code must match. List.Find returns the first such
            // gear, or null when none matches.
            return this.Find((gear) => gear.VariantCode == axleFPC && gear.Position == positionFPC);
        }

        public List<ComboBoxItem> GetAxleGearNames()
        {
            // Makes one item per gear, in list order, with the gear's VariantCode as the item's
            // key.
            return this.ConvertAll(axl => new ComboBoxItem { Name = axl.Name, VariantCode = axl.VariantCode });
        }

        #endregion Public Static
    }
    #endregion Axlegear 
}
