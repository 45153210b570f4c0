using System.Resources;
using Ixrano.Sdp.MVVMFramework;

namespace Ixrano.Sdp.Product.Enterprise
{
    /// <summary>
    /// This is a base class for all the Enterprise layer classes
    /// </summary>
    internal abstract class EnterpriseObjectBase : BindableObjectBase
    {
        /// <summary>
        /// Enterprise layer classes derive from this to gain BindableObjectBase behaviour.
        /// </summary>
        protected EnterpriseObjectBase()
        {
        }
    }
}
