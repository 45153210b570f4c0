/*
 * Serves the IBict contract to clients, with one service object per client session, for the one
 * ECU found at a fixed CAN address. The read methods look up that ECU through the ECU manager and
 * return a text result with the communication error code, or -1 when the ECU is not found.
 * WriteLogicProgram stores the program under "LogicString" and starts a property write through the
 * product. It then blocks until CallBack has passed each progress report to the client's callback
 * channel and has seen a final Succeded or Failed result.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using InterfaceBict;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Ecu.Enterprise;
using Ixrano.Sdp.Product.Facade;

namespace ExternalCommunicationServer
{
    [ServiceBehaviorAttribute(InstanceContextMode=InstanceContextMode.PerSession)]
    public class BictContract : IBict
    {
        #region private

        private readonly object _lockObject = new object();
        /// <summary>
        /// Starts unsignalled, so WaitOne in WriteLogicProgram blocks until CallBack sets it. Auto
        /// reset returns it to unsignalled for the next write.
        /// </summary>
        private readonly AutoResetEvent _syncEvent = new AutoResetEvent(false);
        /// <summary>
        /// Every operation passes this to GetSdpServer, so all calls reach the same ECU.
        /// </summary>
        private const string _bweCanAddress = "230";
        /// <summary>
        /// Callback channel of the client that started the current write; CallBack reads it to
        /// forward progress.
        /// </summary>
        private IProgressCallback _progressCallback;
        /// <summary>
        /// Overwritten on every progress report, so after the final report it holds that report's
        /// error code.
        /// </summary>
        private ServerErrorInfo _writeProgramResult;
        #endregion
        private BictContract()
        {
        }
        
        #region IBict Members

        /// <summary>
        /// completeNumber stays empty when the ECU is missing. Otherwise the error code comes from
        /// the handler's last error information, not from the spare part number read.
        /// </summary>
        public ServerErrorInfo GetHwCompleteNr(out String completeNumber)
        {
            completeNumber = string.Empty;
            ISdpServer bweServerEcu = Manager.Instance.GetSdpServer(_bweCanAddress);
            if (bweServerEcu == null)
            {
                return new ServerErrorInfo(-1);
            }
            completeNumber = bweServerEcu.Identification.VehicleManSparePartNo;
            return new ServerErrorInfo(bweServerEcu.SpecificFunctionHandling.SdpErrorInformation.ScommErrorInformation.ErrorCode);
        }
        
        public void WriteLogicProgram(string logicProgram)
        {
            // A null or empty program returns at once, without writing, waiting or any progress
            // report.
            if (string.IsNullOrEmpty(logicProgram)) 
                return;
            IProduct product = Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct();
            ISdpServer bweServerEcu = Manager.Instance.GetSdpServer(_bweCanAddress);
            // Taken from the current operation context. Outside a service call it is null and the
            // check below returns without writing.
            _progressCallback = ProgressCallback;
            if ((null == product) || (null == Manager.Instance.EcuSops) || (null == bweServerEcu) || (null == _progressCallback))
                return;
            // The program is stored before the write starts; from here on, progress comes back
            // only through CallBack.
            Manager.Instance.EcuSops.UpdateXpc("LogicString", logicProgram, true);
            // The list holds only the target ECU, and CallBack is the progress handler.
            product.PropertiesServices.WriteProperties(new List<ISdpServer>{bweServerEcu}, CallBack);
            // Blocks the caller until CallBack sees Succeded or Failed.
            _syncEvent.WaitOne();
        }

        public ServerErrorInfo ReadLogicProgram(out String logicProgram)
        {
            logicProgram = string.Empty;
            ISdpServer bweServerEcu = Manager.Instance.GetSdpServer(_bweCanAddress);
            if (bweServerEcu == null)
            {
                return new ServerErrorInfo(-1);
            }
            // The result and the error code are read after ReadMode under the handler's lock, so
            // both describe this read even when another client reads at the same time.
            lock (bweServerEcu.SpecificFunctionHandling)
            {
                bweServerEcu.SpecificFunctionHandling.ReadMode("BWE-ReadBICProgram", string.Empty);
                logicProgram = bweServerEcu.SpecificFunctionHandling.ReadModeResult.Result;
                return new ServerErrorInfo(bweServerEcu.SpecificFunctionHandling.SdpErrorInformation.ScommErrorInformation.ErrorCode); 
            }
        }

        public ServerErrorInfo ReadLogicProgramVersion(out String programVersion)
        {
            programVersion = string.Empty;
            ISdpServer bweServerEcu = Manager.Instance.GetSdpServer(_bweCanAddress);
            if (bweServerEcu == null)
            {
                return new ServerErrorInfo(-1);
            }
            lock (bweServerEcu.SpecificFunctionHandling)
            {
                bweServerEcu.SpecificFunctionHandling.ReadMode("BWE-ReadECULanguageVersion", string.Empty);
                programVersion = bweServerEcu.SpecificFunctionHandling.ReadModeResult.Result;
                return new ServerErrorInfo(bweServerEcu.SpecificFunctionHandling.SdpErrorInformation.ScommErrorInformation.ErrorCode); 
            }
        }

        public ServerErrorInfo ReadAvailableIds(out String ids)
        {
            ids = string.Empty;
            ISdpServer bweServerEcu = Manager.Instance.GetSdpServer(_bweCanAddress);
            if (bweServerEcu == null)
            {
                return new ServerErrorInfo(-1);
            }
            lock (bweServerEcu.SpecificFunctionHandling)
            {
                bweServerEcu.SpecificFunctionHandling.ReadMode("BWE-ReadExistingIDs", string.Empty);
                ids = bweServerEcu.SpecificFunctionHandling.ReadModeResult.Result;
                return new ServerErrorInfo(bweServerEcu.SpecificFunctionHandling.SdpErrorInformation.ScommErrorInformation.ErrorCode); 
            }
        }
        
        /// <summary>
        /// io stays null when the ECU or the named IO cannot be found.
        /// </summary>
        public void ReadIO(string ioName, out InterfaceBict.IO io)
        {
            io = null;
            ISdpServer serverEcu = Manager.Instance.GetSdpServer(_bweCanAddress);
            if (serverEcu == null)
                return;
            Ixrano.Sdp.Ecu.Facade.IIO inputIO = serverEcu.IOHandling.ReadIO(ioName);
            if (inputIO == null)
                return;
            string tmpValue; //get proper ixrano state
            // Ixrano states are turned into status text through the state interface; any other
            // value is passed on as its raw Value string.
            if (inputIO.SdpUserData.UserData.IsIxranoState)
                tmpValue = inputIO.SdpUserData.UserData.GetStateInterface().SignalStausAsString();
            else
                tmpValue = inputIO.SdpUserData.UserData.Value;
            io = new InterfaceBict.IO(inputIO.SdpUserData.UserData.Name, tmpValue, inputIO.SdpUserData.UserData.DataType);
        }
        
        #endregion

        #region CallBack
        
        /// <summary>
        /// Runs once per progress report and is serialized by _lockObject. It maps the
        /// PropertyResult to a ProgressResult and sends the client a Progress with the error info
        /// and overall progress. It sets the wait event only for Succeded or Failed, so Pending
        /// reports leave WriteLogicProgram blocked. For example, Pending then Succeded gives two
        /// client reports and one release.
        /// </summary>
        private void CallBack(IProgress progress)
        {
            lock (_lockObject)
            {
                _writeProgramResult = new ServerErrorInfo(progress.SdpErrorInformation.ScommErrorInformation.ErrorCode);
                ProgressResult result;
                switch (progress.Result)
                {
                    case PropertyResult.Pending:
                        result = ProgressResult.Pending;
                        break;
                    case PropertyResult.Succeded:
                        result = ProgressResult.Succeded;
                        break;
                    case PropertyResult.Failed:
                        result = ProgressResult.Failed;
                        break;
                    // Any other result is reported to the client as Failed.
                    default:
                        result = ProgressResult.Failed;
                        break;
                }
                Progress endProgress = new Progress
                {
                    ServerErrorInfo = _writeProgramResult,
                    OverAllProgress = progress.OverallProgress,
                    Result = result
                };
                
                if (_progressCallback != null)
                {
                    try
                    {
                        // A failing client, such as a disconnected one or one that times out, is
                        // ignored, so the final report can still set the wait event.
                        _progressCallback.OnCallback(endProgress);
                    }
                    catch (Exception)
                    {
                    }
                }
                if ((progress.Result == PropertyResult.Failed) || (progress.Result == PropertyResult.Succeded))
                    _syncEvent.Set();
            }
        }

        /// <summary>
        /// Returns the duplex callback channel of the client making the current call, or null when
        /// no OperationContext exists.
        /// </summary>
        IProgressCallback ProgressCallback
        {
            get
            {
                OperationContext context = OperationContext.Current;
                if (context != null)
                {
                    return context.GetCallbackChannel<IProgressCallback>();
                }
                return null;
            }
        }

        #endregion
    }
}
