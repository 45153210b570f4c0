using System;
using Ixrano.Sdp.MVVMFramework;
using Ixrano.Sdp.MVVMFramework.Domain;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Product.Resource
{
    /// <summary>
    /// Base class for resource objects.
    /// </summary>
    public abstract class ResourceObjectBase : BindableObjectBase, IResourceObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceObjectBase"/> class.
        /// </summary>
        /// <param name="plc">The database node that seeds this object.</param>
        protected ResourceObjectBase(IPLC plc)
        {
            if (plc == null) { throw new ArgumentNullException("No PLC provided!"); }
            // The node is kept for the lifetime of the object; every attribute getter reads
            // through it.
            Plc = plc;
        }

        /// <summary>
        /// The database node that seeds this object.
        /// </summary>
        protected IPLC Plc { get; private set; }

        /// <summary>
        /// Gets an attribute from the database node. (Cast to string)
        /// </summary>
        /// <param name="name">Name of attribute.</param>
        /// <returns>The requested attribute. (Cast to string)</returns>
        protected string GetAttributeAsString(string name)
        {
            // Starts as an empty string, which is returned if the node does not fill the value in.
            var value = string.Empty;
            Plc.GetAttribute(name, ref value);
            return value;
        }

        /// <summary>
        /// Gets an attribute from the database node. (Cast to double)
        /// </summary>
        /// <param name="name">Name of attribute.</param>
        /// <returns>The requested attribute. (Cast to double)</returns>
        protected double GetAttributeAsDouble(string name)
        {
            // Starts as NaN, which is returned if the node does not fill the value in, so callers
            // can tell a missing number from zero.
            var value = double.NaN;
            Plc.GetAttribute(name, ref value);
            return value;
        }
    }
}
