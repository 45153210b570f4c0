using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// A Facade interface for a DTC instance (as a raw data object).
    /// </summary>
    public interface IDTC
    {
        /// <summary>
        /// A unique DTC identifier from the ECU. 
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// The number of times the DTC has occured
        /// since last cleaning operator. 
        /// </summary>
        int OccurCount { get; set; }

        /// <summary>
        /// The identity of a single DTC as a concatenated 
        /// string of 'SourceAddress - IdentityAsHex - Major 
        /// Identity'.
        /// </summary>
        string UniqueIdentity { get; set; }

        /// <summary>
        /// Same as IdentityAsHex but as a decimal 
        /// representation.
        /// </summary>
        string IdentityAsDecimal { get; set; }

        /// <summary>
        /// Same as IdentityAsDecimal but as a hex 
        /// representation.
        /// </summary>
        string IdentityAsHex { get; set; }

        /// <summary>
        /// A Short name/description of a single DTC. 
        /// </summary>
        string Heading { get; set; }
        
        /// <summary>
        /// A textual description of a single DTC. 
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// A descriptive text of the fault that 
        /// illuminated the DTC. 
        /// </summary>
        string FaultDescription { get; set; }
        
        /// <summary>
        /// A descriprive text of the most probable
        /// cause of the fault that illuminated the DTC. 
        /// </summary>
        string Cause { get; set; }
        
        /// <summary>
        /// A descriptive text string that is not 
        /// completely read out from the ECU. (Readed 
        /// on a need to know basis). 
        /// </summary>
        string Notes { get; set; }

        /// <summary>
        /// A textual description of possible solutions to 
        /// the problem described in the Cause and 
        /// FaultDescription properties. 
        /// </summary>
        string Measures { get; set; }

        /// <summary>
        /// The time this DTC was set locally. 
        /// </summary>
        DateTime LocalTimestamp { get; set; }

        /// <summary>
        /// The time this DTC was set according 
        /// to the UTC time standard.
        /// </summary>
        DateTime UtcTimestamp { get; set; }

        /// <summary>
        /// Names the server the DTC came from; Server holds the object itself.
        /// </summary>
        string ServerName { get; set; }
        
        /// <summary>
        /// States whether the DTC is incomming (true) or outgoing (false). 
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// States whether the DTC is the primary DTC (the DTC that originated the first 
        /// turn-on of the MIL - usually the one that should be analysed first. 
        /// </summary>
        bool IsPrimary { get; set; }

        /// <summary>
        /// A flag separate from IsActive and IsPrimary.
        /// </summary>
        bool IsReadStatusDTC { get; set; }

        /// <summary>
        /// Names of the IOs linked to this DTC.
        /// </summary>
        System.Collections.Generic.ICollection<string> IONames { get; set; }

        /// <summary>
        /// The server facade the DTC belongs to; it can differ from ServerName if only one of them
        /// is set.
        /// </summary>
        IServer Server { get; set; }

        /// <summary>
        /// Gets the unmanaged pointer associated with the Facade.
        /// </summary>
        IntPtr NativePtr { get; }
    }
}
