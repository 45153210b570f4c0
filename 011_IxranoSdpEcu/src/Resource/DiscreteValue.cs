namespace Ixrano.Sdp.Ecu.Resource
{
    #region Using directives

    using Ecu.Facade.Resource;
    using ResourceFramework;

    #endregion

    /// <summary>
    /// Contains information about valid discrete values.
    /// </summary>
    public class DiscreteValue : IDiscreteValue
    {
        /// <summary>
        /// The ICS pin resource.
        /// </summary>
        private IPLC _plc;

        /// <summary>
        /// The name of the discrete value.
        /// </summary>
        private string _name;

        /// <summary>
        /// The name presentation of the discrete value.
        /// </summary>
        private string _namePresentation;

        /// <summary>
        /// The scomm id of the discrete value.
        /// </summary>
        private string _scommId;

        /// <summary>
        /// The image path of the discrete value.
        /// </summary>
        private string _imagePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiscreteValue"/> class based
        /// on <code>IPLC</code>.
        /// </summary>
        /// <param name="plc">The associated ICS pin instance, never null.</param>
        public DiscreteValue(IPLC plc)
        {
            _plc = plc;
        }

       /// <summary>
       ///  Initializes a new instance of the <see cref="DiscreteValue"/> class.
       /// </summary>
       /// <param name="name">Name of discrete value.</param>
       /// <param name="namePresentation">Name presentation of discrete value.</param>
       /// <param name="scommId">Scomm Id of discrete value.</param>
       /// <param name="imageName">Image path of discrete value.</param>
        public DiscreteValue(string name, string namePresentation, string scommId, string imageName)
        {
            Name = name;
            NamePresentation = namePresentation;
            ScommId = scommId;
            ImagePath = imageName;
        }

        /// <summary>
        /// Gets a value that represents the discrete value name.
        /// </summary>
        public string Name
        {
            get
            {
                if (_name == null)
                {
                    // Has no null check, unlike the other getters; a missing Name attribute throws
                    // here.
                    _name = _plc.GetAttribute("Name").ToString();
                }

                return _name;
            }

            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Gets a value that represents the discrete value name presentation.
        /// </summary>
        public string NamePresentation
        {
            // A null cache means not yet read. A value set through the setter, or built with the
            // string constructor, never touches _plc; null values there still fall back to it, and
            // then _plc is null.
            get
            {
                if (_namePresentation == null)
                {
                    IGDT gdt = _plc.GetAttribute("NamePresentation");
                    if (gdt != null)
                    {
                        _namePresentation = gdt.ToString();
                    }
                    else
                    {
                        // A missing presentation falls back to Name, so a display string is always
                        // produced.
                        _namePresentation = Name;
                    }
                }

                return _namePresentation;
            }

            set
            {
                _namePresentation = value;
            }
        }

        /// <summary>
        /// Gets a value that represents the discrete value scomm id.
        /// </summary>
        public string ScommId
        {
            get
            {
                if (_scommId == null)
                {
                    IGDT gdt = _plc.GetAttribute("ScommId");
                    if (gdt != null)
                    {
                        _scommId = gdt.ToString();
                    }
                    else
                    {
                        // A missing ScommId falls back to Name. SdpFpEnum matches on this value,
                        // so such a value is found by its name.
                        _scommId = Name;
                    }
                }

                return _scommId;
            }

            set
            {
                _scommId = value;
            }
        }

        /// <summary>
        /// Gets a value that represents the discrete value image path.
        /// </summary>
        public string ImagePath
        {
            get
            {
                if (_imagePath == null && _plc != null)
                {
                    IGDT gdt = _plc.GetAttribute("ImagePath");
                    if (gdt != null)
                    {
                        _imagePath = gdt.ToString();
                    }
                }

                // Stays null when no image is declared, and the lookup is repeated on every later
                // call.
                return _imagePath;
            }

            set
            {
                _imagePath = value;
            }
        }

        ///<inheritdoc/>
        ///<returns>Returns NamePresentation</returns>
        public override string ToString()
        {
            return NamePresentation;
        }
    }
}
