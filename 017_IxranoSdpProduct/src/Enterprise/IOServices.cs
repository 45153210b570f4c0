/*
 * Polls IO values from ECU servers and hands them to a caller at a fixed period. BeginReadIO
 * registers IoCallBack for each IO under each CAN address, and IoCallBack stores the newest
 * reading keyed by CAN address and IO name. A timer then passes the stored values to the caller
 * until EndReadIO unregisters the callbacks and disposes it. All shared state is read and written
 * under one lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;

namespace Ixrano.Sdp.Product.Enterprise
{
   internal class IOServices : IIOServices
   {
      private readonly object lockObject = new object();
      private Timer _timer;
      private Facade.IOFreqAsyncMethodCaller _asyncMethodCaller;
      /// <summary>
      /// Holds the newest IIO for each (CAN address, IO name) pair. Each entry stays null until its
      /// first callback, so the caller can receive null values.
      /// </summary>
      private Dictionary<CanIoPair, IIO> iosStorage;

      public void BeginReadIO(Dictionary<string, List<IIO>> IOs, Facade.IOFreqAsyncMethodCaller asyncCaller, TimeSpan freq)
      {
         if (IOs.Count == 0 || asyncCaller == null) { throw new ArgumentNullException("asyncCaller"); }

         lock (lockObject)
         {
            iosStorage = new Dictionary<CanIoPair, IIO>();
            _asyncMethodCaller = asyncCaller;

            foreach (var canAddr in IOs.Keys)
            {
               var sdpServer = Ecu.Factory.GetIBSManager().GetSdpServer(canAddr);
               if (sdpServer != null)
               {
                  foreach (var io in IOs[canAddr])
                  {
                     // CAN addresses with no server get no entries. A repeated IO name under the
                     // same address makes Add throw, because the pair is the key.
                     iosStorage.Add(new CanIoPair(canAddr, io.Io.Name), null);
                     sdpServer.IOHandling.BeginReadIO(io.Io.Name, IoCallBack);
                  }
               }
            }

            // The timer first fires after freq and then every freq. It is created inside the lock,
            // so an early FreqCallBack waits until setup has finished.
            _timer = new Timer(FreqCallBack, null, freq, freq);
         }
      }

      public void EndReadIO()
      {
         lock (lockObject)
         {
            // Each server is looked up again by CAN address and unregistered with the same
            // IoCallBack delegate that BeginReadIO used.
            foreach (var canIoPair in iosStorage.Keys)
            {
               
               ISdpServer sdpServer = Ecu.Factory.GetIBSManager().GetSdpServer(canIoPair.CanAddr);
               sdpServer.IOHandling.EndReadIO(canIoPair.IoName, IoCallBack);
            }

            _timer.Dispose();
         }
      }

      private void FreqCallBack(object state)
      {
         lock (lockObject)
         {
            if(_asyncMethodCaller != null)
               _asyncMethodCaller(iosStorage.Values);
         }
      }

      private void IoCallBack(IIO iio)
      {
         lock (lockObject)
         {
            var key = new CanIoPair(iio.SdpServer.CanAddress, iio.Io.Name);

            // The indexer overwrites the entry, so only the newest reading per IO is kept.
            iosStorage[key] = iio;
         }

      }
   }
}
