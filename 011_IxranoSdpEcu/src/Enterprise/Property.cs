namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Using directives

    using Ecu.Facade;

    #endregion

    /// <summary> A property </summary>
    public class Property : IProperty
    {
        /// <summary> 
        /// The resource for this property.
        /// </summary>
        public Ecu.Facade.Resource.IProperty Resource { get; set; }

        ///<inheritdoc/>
        public override string ToString()
        {
            // Throws if Resource has not been set.
            return this.Resource.NamePresentation;
        }
    }
}
