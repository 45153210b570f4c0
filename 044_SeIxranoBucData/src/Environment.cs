/*
 * Holds two lazily loaded, process-wide XML data sets: a list of road surfaces and a single
 * program version record. Each is read once, with double-checked locking, on first use of its All
 * property. Road surfaces are looked up by their English name and turned into display items. The
 * version record exposes two version strings through static properties.
 */
using System;
using System.Collections.Generic;

namespace Se.Ixrano.Buc.Data
{
    [Serializable]
    public class RoadSurfaceCollection : List<RoadSurface>
    {
        #region Public Static

        static private volatile RoadSurfaceCollection _singleton;
        static public RoadSurfaceCollection All
        {
            get
            {
                if (_singleton == null)
                {
                    lock (syncRoot)
                    {
                        // The second check inside the lock stops a waiting thread from loading the
                        // list again.
                        if (_singleton == null)
                            _singleton = Load();
                    }
                }
                return _singleton;
            }

        }

        static private readonly object syncRoot = new Object();
        static public readonly string DefaultFilename = "RoadSurfaces";

        public static RoadSurfaceCollection Load()
        {
            return Common.Load<RoadSurfaceCollection>(Common.XmlFilesCatalog + RoadSurfaceCollection.DefaultFilename);
        }

        public void Save()
        {
            Common.SaveToXml(this, Common.XmlFilesCatalog + RoadSurfaceCollection.DefaultFilename);
        }

        public static RoadSurface GetRoadSurface(string roadType)
        {
            // Matches NameEng exactly and is case-sensitive. Returns null when nothing matches.
            return RoadSurfaceCollection.All.Find(rs => rs.NameEng == roadType);
        }

        static public List<SurfaceDescription> ReadAllRoadSurfaces()
        {
            // Id is the surface's LanguageId written as a string. For example, 17 becomes "17".
            return All.ConvertAll(rs => new SurfaceDescription { Name = rs.NameEng, Id = rs.LanguageId.ToString(), PathToImage = rs.PathToImage });
        }

        static public List<ComboBoxItem> GetRoadTypeNames()
        {
            // The display name is Name, but the item's key is NameEng. A selected item's
            // VariantCode can therefore go straight to GetRoadSurface.
            return All.ConvertAll(rd => new ComboBoxItem { Name = rd.Name, VariantCode = rd.NameEng });
        }

        #endregion Public Static
    }

    [Serializable]
    public class ProgramVersion
    {
        public string Scop;
        public string Stars;

        #region Public Static

        /// <summary>
        /// The cache holds one object, not a list. It is loaded from the "ProgramVersion" file the
        /// first time All is read.
        /// </summary>
        static private volatile ProgramVersion _singleton;
        static public ProgramVersion All
        {
            get
            {
                if (_singleton == null)
                {
                    lock (syncRoot)
                    {
                        // Double-checked locking: the record is read from disk at most once per
                        // process.
                        if (_singleton == null)
                            _singleton = Load();
                    }
                }
                return _singleton;
            }
        }

        static private readonly object syncRoot = new Object();
        static public readonly string DefaultFilename = "ProgramVersion";

        public static ProgramVersion Load()
        {
            return Common.Load<ProgramVersion>(Common.XmlFilesCatalog + ProgramVersion.DefaultFilename);
        }

        /// <summary>
        /// Save to XML
        /// </summary>
        public void Save()
        {
            Common.SaveToXml(this, Common.XmlFilesCatalog + ProgramVersion.DefaultFilename);
        }

        static public string ScopVersion
        {
            get
            {
                // Reading this triggers the lazy load of the version record if it has not happened
                // yet.
                return ProgramVersion.All.Scop;
            }
        }

        static public string StarsVersion
        {
            get
            {
                // Shares the cached record with ScopVersion, so both values come from the same
                // file read.
                return ProgramVersion.All.Stars;
            }
        }
        #endregion Public Static
    }
}
