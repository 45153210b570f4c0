namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// Defines an OperationalDataElement (ODE).
    /// </summary>
    public interface IOperationalDataElement
    {
        /// <summary>
        /// The Name Presentation of the ODE.
        /// </summary>
        string NamePresentation { get; }

        /// <summary>
        /// The logical name of the ODE.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The description of the ODE.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The vector index of the ODE.
        /// </summary>
        int VectorIndex { get; }

        /// <summary>
        /// The physical quantity of the ODE.
        /// </summary>
        string PhysicalQuantity { get; }
    }
}
