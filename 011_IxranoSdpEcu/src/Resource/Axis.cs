namespace Ixrano.Sdp.Ecu.Resource
{
    using Ecu.Facade.Resource;
    using ResourceFramework;

    #region Using directives

    #endregion

    /// <summary>
    /// Reads axis attributes from its resource on every access; no value is cached.
    /// </summary>
    internal class Axis : IAxis
    {
        /// <summary>
        /// Resource file holding all information.
        /// </summary>
        private readonly IPLC _plc;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="plc">The resource to load the information from (cannot be own resource below PLC), never null.</param>
        public Axis(IPLC plc)
        {
            _plc = plc;
        }

        /// {@inheritDoc}
        public string NamePresentation
        {
            get
            {
                // Throws when the attribute is missing, because ToString is called on the lookup
                // result without a null check.
                return _plc.GetAttribute("NamePresentation").ToString();
            }
        }

        /// {@inheritDoc}
        public string PhysicalQuantity
        {
            get
            {
                return _plc.GetAttribute("PhysicalQuantity").ToString();
            }
        }

        /// {@inheritDoc}
        public string Direction
        {
            get
            {
                return _plc.GetAttribute("Direction").ToString();
            }
        }

        /// {@inheritDoc}
        public string FunctionParameter
        {
            get
            {
                return _plc.GetAttribute("FunctionParameter").ToString();
            }
        }
    }
}
