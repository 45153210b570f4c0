/*
 * Groups the circuit components placed in one layout column, together with a location value and
 * the column's component type, which starts as ECU. The copy constructor and op_Assign copy the
 * list reference rather than the list, so the copies share one list and both see components added
 * through either of them.
 */
using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.Circuit.User
{
    public class Column : IDisposable
    {
        /// <summary>
        /// Held as a boxed value; it stays null until setLocation is called, because the default
        /// constructor does not set it.
        /// </summary>
        ValueType _location;
        CircuitComponent.ComponentType _componentType;
        List<CircuitComponent> _components;

        public Column(Column other)
        {
            _location = other._location;
            _componentType = other._componentType;
            _components = other._components;
        }

        public Column()
        {
   	        _componentType = CircuitComponent.ComponentType.ECU;
            _components = new List<CircuitComponent>();
        }

        private void cleanup()
        {
        }

        /// <summary>
        /// Skips self-assignment and returns this so that assignments can be chained, as with an
        /// assignment operator.
        /// </summary>
        public Column op_Assign(Column other)
        {
            if (this != other)
            {
                _location = other._location;
                _componentType = other._componentType;
                _components = other._components;
            }

            return this;
        }

        public void setLocation(ValueType location)
        {
            _location = location;
        }

        public ValueType getLocation()
        {
	        return _location;
        }

        public void setComponentType(CircuitComponent.ComponentType componentType)
        {
            _componentType = componentType;
        }

        public CircuitComponent.ComponentType getComponentType()
        {
	        return _componentType;
        }

        public void addComponent(CircuitComponent component)
        {
            _components.Add(component);
        }

        public List<CircuitComponent> getComponents()
        {
	        return _components;
        }

        protected virtual void Dispose(bool b)
        {
            if (b)
            {
                cleanup();
            }

        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
