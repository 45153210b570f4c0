/*
 * Singleton that loads local rebuild properties from the "Product" PLC database.
 * GetLocalRebuildProperties collects the ProductRebuildProperty children of each
 * "LocalProductRebuild" PLC. GetSortedLocalRebuildProperties indexes that list by Reconfig. Both
 * results are cached until Dispose clears them and closes the backend.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Product.Resource
{
   class Manager : IDisposable, IResourceManager
   {
      /// <summary>
      /// The instance is created by a static field initializer, before Instance is first read. An
      /// exception in the constructor then surfaces as a TypeInitializationException.
      /// </summary>
      private static readonly Manager _instance = new Manager();

      private List<LocalRebuildProperty> _localRebuildProperties;
      private Dictionary<string, LocalRebuildProperty> _sortedLocalRebuildProperties;

      private Manager()
      {
         DatabaseBackend = ResourceFramework.Factory.CreatePlcBuilderFromConfiguration( "Product" );
      }

      public static Manager Instance
      {
         get { return _instance; }
      }

      /// <summary>
      /// This is an explicit implementation, so it can only be called through an IDisposable
      /// reference. Clearing the caches makes the next getter call load again from DatabaseBackend.
      /// </summary>
      void IDisposable.Dispose()
      {
         _sortedLocalRebuildProperties = null;
         _localRebuildProperties = null;
         DatabaseBackend.Close();
      }

      public IPlcBuilder DatabaseBackend { get; private set; }

      public ICollection<LocalRebuildProperty> GetLocalRebuildProperties()
      {
         // The list is built on the first call, and the same list object is returned after that.
         // Changes a caller makes to it alter the cache.
         if ( _localRebuildProperties == null )
         {
            _localRebuildProperties = new List<LocalRebuildProperty>();
            var plcs = DatabaseBackend.GetPlcs( "LocalProductRebuild" );
            foreach ( var plc in plcs )
            {
               var childrens = plc.Children;

               if ( childrens == null || childrens.Count < 0 ) { continue; }

               foreach ( var children in childrens )
               {
                  // Child nodes of any other type are skipped.
                  if ( children.Type == "ProductRebuildProperty" )
                  {
                     var property = new LocalRebuildProperty( children );
                     _localRebuildProperties.Add( property );
                  }

               }
            }
         }
         return _localRebuildProperties;
      }

      public IDictionary<string, LocalRebuildProperty> GetSortedLocalRebuildProperties()
      {
         if ( _sortedLocalRebuildProperties == null )
         {
            // The dictionary reuses the cached list, so both views hold the same
            // LocalRebuildProperty objects.
            var rbldPropList = GetLocalRebuildProperties();
            var sorted = new Dictionary<string, LocalRebuildProperty>();
            foreach ( var rbldProp in rbldPropList )
            {
               // Keyed by Reconfig. A duplicate or null Reconfig value makes Add throw, and nothing
               // is cached, so later calls build the dictionary again.
               sorted.Add( rbldProp.Reconfig, rbldProp );
            }
            _sortedLocalRebuildProperties = sorted;
         }

         return _sortedLocalRebuildProperties;
      }
   }
}
