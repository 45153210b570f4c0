using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.Scomm.Enterprise.Error;

namespace Ixrano.Sdp.Product.Enterprise
{
   /// <summary>
   /// Represents information to be displayed to the user during a ProgressDialog.
   /// Information is filled when an Eval is executed.
   /// </summary>
   class Progress : IProgress
   {
      /// <summary>
      /// Internal constructor
      /// </summary>
      internal Progress()
      {
      }

      /// <summary>
      /// Internal constructor
      /// </summary>
      internal Progress(int overallProgress, ISdpServer sdpServer, PropertyProgressSteps progressStep, PropertyResult result, SdpErrorInformation sdpErrorInformation)
      {
         // Expected to lie from 0 to 100.
         OverallProgress = overallProgress;
         SdpServer = sdpServer;
         ProgressStep = progressStep;
         Result = result;
         SdpErrorInformation = sdpErrorInformation;
      }

      /// <summary>
      /// Id error information
      /// </summary>
      public SdpErrorInformation SdpErrorInformation { get; internal set; }

      /// <summary>
      /// Calculated percentage value of 'how far the sequence has gone'.
      /// Valid from zero to one hundred percent.
      /// </summary>
      public int OverallProgress { get; internal set; }
      
      /// <summary>
      /// The step in which the CFG property is currently in.
      /// </summary>
      public PropertyProgressSteps ProgressStep { get; internal set; }

      /// <summary>
      /// The status of the evaluation.
      /// </summary>
      public PropertyResult Result { get; internal set; }

      /// <summary>
      /// The ECU on which the property being evaluated is present on.
      /// </summary>
      public ISdpServer SdpServer { get; internal set; }
   }
}
