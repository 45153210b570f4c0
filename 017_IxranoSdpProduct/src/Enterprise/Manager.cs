using System;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Enterprise
{
   /// <summary>
   /// Process-wide holder of one shared product; the instance and the product are both static.
   /// </summary>
   public sealed class Manager : IBSProduct, IDisposable
   {
      private static readonly object _lockObject = new object();
      private static readonly SdpSemaphore _productGlobalMutex = new SdpSemaphore();
      private static Manager _instance;
      private static IProduct _product;


      /// <summary>
      /// Use this property to be able to tell if another external Sdp library is using the library currently.
      /// </summary>
      public static SdpSemaphore ProductGlobalMutex
      {
         get { return _productGlobalMutex; }
      }

      /// <summary>
      /// Provides access to an IBSManager.
      /// </summary>
      /// <returns>Access to the IBSManager object.</returns>
      public static IBSProduct Instance
      {
         get
         {
            // The lock keeps two first callers from each creating a Manager.
            lock (_lockObject)
            {
               if (_instance == null) { _instance = new Manager(); }
               return _instance;
            }
         }
      }

      private Manager() { }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      private void Dispose(bool disposing)
      {
         // Clearing the statics lets the next Instance call build a fresh Manager with no product.
         if (!_disposed)
            if (disposing)
            {
               _product = null;
               _instance = null;
            }
         // Set even when disposing is false, so a later call does nothing.
         _disposed = true;
      }

      private bool _disposed;

      /// <summary>
      /// Same as calling Dispose.
      /// </summary>
      public void Release() { Dispose(); }

      /// <summary>
      /// Gets a Product.
      /// </summary>
      /// <returns>An IProduct object.</returns>
      public IProduct GetProduct()
      {
         // Null until CreateProduct has run, and again after Dispose.
         return _product;
      }

      /// <summary>
      /// Creates a Product.
      /// </summary>
      /// <returns>An IProduct object.</returns>
      public IProduct CreateProduct(IcsProduct iprod)
      {
         // Only the first call builds a product; later calls return it and ignore their argument.
         if (_product == null)
         {
            _product = new Product(iprod);
         }
         return _product;
      }

      public void ReleaseProduct()
      {
      }

      /// <summary>
      /// Gets an IIOServices object.
      /// </summary>
      /// <returns>An IIOServices object.</returns>
      public IIOServices GetIOServices()
      {
         // A new object on every call, so each caller's timer and read state stay separate.
         return new IOServices();
      }
   }
}
