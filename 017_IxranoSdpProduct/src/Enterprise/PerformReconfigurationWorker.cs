/*
 * Runs a SOPS reconfiguration on a BackgroundWorker thread. It passes a local rebuild property's
 * wrapper and current value to PerformReconfiguration, reporting 0% at the start and 100% on
 * success. Exceptions thrown here reach the worker's completion result instead of the caller.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Enterprise
{
   class PerformReconfigurationWorker : BackgroundWorker
   {
      private readonly IcsSops _icsSops;
      private readonly ILocalRebuildProperty _property;

      private PerformReconfigurationWorker()
      {
         // This must be enabled, or the ReportProgress calls in OnDoWork throw
         // InvalidOperationException.
         WorkerReportsProgress = true;
         WorkerSupportsCancellation = true;
      }

      public PerformReconfigurationWorker( ILocalRebuildProperty property, IcsSops sops )
         : this()
      {
         _property = property;
         _icsSops = sops;
      }

      protected override void OnDoWork( DoWorkEventArgs e )
      {
         ReportProgress( 0 );

         if ( _icsSops == null ) { throw new InvalidOperationException( "Manager not initialized with SOPS" ); }

         if ( _property == null ) { throw new ArgumentNullException(); }

         // The concrete LocalRebuildProperty type is needed because the call uses its IcsWrapper.
         var prop = _property as LocalRebuildProperty;
         if ( prop == null ) { throw new InvalidCastException( "Expecte an LocalRebuildProperty" ); }

         IDictionary<string, string> serviceProcedureAsPresentation;
         var currentValue = _property.CurrentValueAsString;
         var returnStatus = _icsSops.PerformReconfiguration( prop.IcsWrapper, currentValue, out serviceProcedureAsPresentation );

         // Any nonzero status counts as failure. The presentation dictionary returned through out
         // is discarded.
         if ( returnStatus != 0 )
         {
            throw new Exception( "Failed to perform configuration." );
         }

         ReportProgress( 100 );
      }
   }
}
