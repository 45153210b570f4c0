/*
 * Base class for editable ECU properties, exposing the facade property and abstract set, status
 * and revert operations.
 */
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.MVVMFramework;

namespace Ixrano.Sdp.ECU.UI
{
    public abstract class Property : NotifyPropertyChangedImplementation
    {
        public Ecu.Facade.IProperty Enterprise { get; internal set; }

        public abstract void SetValue();

        public abstract void SetPropertyStatus();

        public abstract void Revert();
    }
}
