using System.Collections.Generic;

namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    /// <summary>
    /// Provides the base interface for IO component.
    /// </summary>
    public interface IIO
    {
        /// <summary>
        /// A string name of the IO component.
        /// </summary>        
        string Name { get; }
    
        /// <summary>
        /// Specifies the Scomm Id of the IO component.
        /// </summary>       
        string ScommId { get; }

        /// <summary>
        /// Specifies the Name Presentation of the IO component.
        /// </summary>        
        string NamePresentation { get; }

        /// <summary>
        /// Specifies the Type  of the IO component.
        /// </summary>        
        string Type { get; }

        /// <summary>
        /// Specifies the  PhysicalQuantites of the IO component.
        /// </summary>
        string PhysicalQuantity { get; }

        /// <summary>
        /// Specifies the  list ofeach IOService of the IO component.
        /// </summary>
        ICollection<IIOService> IOServiceList { get; set; }
    }
}
