using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Product.Resource
{
    // Users of Product component shall not have the ResourceManager
    // as a part of product component interface. Therefore, the Enterpris interface
    // is implemeted PRIVATE.
    //
    // However, all implemented dependencies still need to be in public scope.
    //
    // The backend is however in order to enable editing of the local database a manner that
    // is not needed for users of the Product component API. Therefore, it is not part
    // of the public interface, but still in public scope.
    //

    /// <summary>
    /// Container interface for product resources (e.g. properties, hardware and shared data settings)
    /// </summary>
    internal interface IResourceManager
    {
        /// <summary>
        /// A resource builder that allows editing local resource database
        /// </summary>
        IPlcBuilder DatabaseBackend { get; }
    }
}
