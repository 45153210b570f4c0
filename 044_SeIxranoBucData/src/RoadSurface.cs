using System;
using System.Drawing;

namespace Se.Ixrano.Buc.Data
{
	/// <summary>
	/// This class will hold the needed information about a road surface.
	/// </summary>
	[Serializable]
    public class RoadSurface
    {
        /// <summary>
        /// The SurfaceId of a road surface.
        /// </summary>
        public int SurfaceId;

        /// <summary>
        /// the name of the road surface in english.
        /// </summary>
        public string NameEng;

        /// <summary>
        /// The language id that is used for multi lingual support.
        /// </summary>
        public int LanguageId;

        /// <summary>
        /// The traction class surface number for this road surface.
        /// </summary>
        public double TractionClassSurface;

        /// <summary>
        /// The coefficient of Rolling resistance 1 for this surface.
        /// </summary>
		public double Cr1;

        /// <summary>
        /// The coefficient of Rolling resistance 2 for this surface.
        /// </summary>
		public double Cr2;

        /// <summary>
        /// The FrictionCoef of friction value of a road surface.
        /// </summary>
		public double FrictionCoef;

        /// <summary>
        /// The path to the image that represents this road surface.
        /// </summary>
        public string PathToImage;

        /// <summary>
        /// The image, in a byte[] form, that represents this road surface
        /// </summary>
		public byte[] Icon;

        /// <summary>
        /// The name of the road surface in the currently selected language.
        /// </summary>
		[System.Xml.Serialization.XmlIgnore]
        public string Name
		{
			get 
			{
				// Evaluated on each read, so it reflects the language selected at that time; not
				// written to XML.
				return Common.LanguageString(LanguageId, NameEng);
			}
		}

        /// <summary>
        /// Access the Icon field as a Bitmap object.
        /// </summary>
		[System.Xml.Serialization.XmlIgnore]
        public Bitmap Bitmap
		{
			get 
			{
                // Decodes Icon into a new Bitmap on every read; the caller owns each one and
                // should dispose it. A null Icon makes the MemoryStream constructor throw.
                using (var ms = new System.IO.MemoryStream(Icon))
                using (var img = Image.FromStream(ms))
                {
                    return new Bitmap(img);
				}
			}
		}

        /// <summary>
        /// returns the Name.
        /// </summary>
        /// <returns></returns>
		public override string ToString()
		{
			// Controls that display objects through ToString, such as list boxes, show the
			// localized name rather than NameEng.
			return Name;
		}

	}

}
