/*
 * Property access for one server: properties and groups keyed by string, read, adjust and write
 * operations, error information, and an event raised when properties are removed.
 */
using System.Collections.Generic;
using Ixrano.Sdp.Scomm.Enterprise.Error;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IPropertiesHandling
    {
        event PropertiesRemovedHandler PropertiesRemovedEvent;
        Dictionary<string, IProperty> Properties { get; }
        Dictionary<string, IPropertyGroup> PropertyGroups { get; }
        bool HasProperties{ get; }

        SdpErrorInformation SdpErrorInformation{ get; }

        void ReadProperties();
        void AdjustProperties();
        void WriteProperties();
    }
}
