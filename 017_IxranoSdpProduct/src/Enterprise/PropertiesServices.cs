using System;
using System.Collections.Generic;
using System.Linq;
namespace Ixrano.Sdp.Product.Enterprise
{
    /// <summary>
    /// Services to read, adjust and write the properties of the SDP servers
    /// and to write the sops to the sops holders.
    /// </summary>
    internal class PropertiesServices : Facade.IPropertiesServices
    {
        /// <summary>
        /// define delgate to help us with the asynch call
        /// </summary>
        private delegate void PropertiesListWorkDelegate(List<Ecu.Facade.ISdpServer> sdpServer, Facade.ProgressAsyncCallback progressAsyncCallback);

        /// <summary>
        /// define delgate to help us with the asynch call
        /// </summary>
        private delegate void PropertiesWorkDelegate(Ecu.Facade.ISdpServer sdpServer, Facade.ProgressAsyncCallback progressAsyncCallback);

        /// <summary>
        /// define delgate to help us with the asynch call
        /// </summary>
        private delegate void RebuildWorkDelegate(ScommWrapper.IcsSops newSops, List<Ecu.Facade.ISdpServer> readFromSdpServers, List<Ecu.Facade.ISdpServer> writeToSdpServers, Facade.ProgressAsyncCallback progressAsyncCallback);

        /// <summary>
        /// Name of the file, used as source in the developer log.
        /// </summary>
        private const string FileName = "PropertiesServices.cs";

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesServices"/> class.
        /// </summary>
        /// <param name="product">The product.</param>
        internal PropertiesServices(Product product)
        {
            Product = product;
        }
        #endregion

        #region Private properties
        /// <summary>
        /// Gets or sets the product.
        /// </summary>
        /// <value>The product.</value>
        private Product Product { get; set; }
        #endregion

        #region Private methods
        /// <summary>
        /// Default call back from delegate
        /// </summary>
        /// <param name="result">The result.</param>
        private void AsyncResult(IAsyncResult result)
        {
            // Only ReadProperties and ReadPropertiesFromAllServers pass the delegate as async
            // state, so EndInvoke runs only for those two. The other operations reach here with a
            // null state and skip it.
            PropertiesListWorkDelegate del = result.AsyncState as PropertiesListWorkDelegate;

            try
            {
                if (del != null)
                {
                    del.EndInvoke(result);
                }
            }
            finally
            {
                // Every public entry point calls WaitOne before BeginInvoke, and this callback is the
                // only place that releases. Each started operation must therefore end here exactly
                // once, or the next operation blocks forever.
                Manager.ProductGlobalMutex.Release();
            }

        }

        /// <summary>
        /// Reads the properties from all servers work.
        /// </summary>
        /// <param name="allSdpServers">All SDP servers.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        private void ReadPropertiesFromAllServersWork(List<Ecu.Facade.ISdpServer> allSdpServers, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            // The clone is taken before the try block, and the finally block restores it unless
            // every server was read, so only a successful read leaves its changes in EvaluatedSops.
            ScommWrapper.IcsSops sopsClone = Product.EvaluatedSops.Clone();
            bool succeeded = false;

            try
            {
                List<Ecu.Facade.ISdpServer> nonBootSdpServers = new List<Ecu.Facade.ISdpServer>(allSdpServers.Count);
                nonBootSdpServers.AddRange(allSdpServers.Where(sdpServer => sdpServer.IsInBoot == false));

                // When every server is in boot, one Failed report is sent with a null server and
                // null error information, and no final report follows.
                if (nonBootSdpServers.Count == 0)
                {
                    // progress, sdpserver, step, result
                    Progress progress = new Progress(0, null, Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Failed, null);
                    progressAsyncCallback.BeginInvoke(progress, null, null);                    
                    return;
                }

                // Progress is split evenly over the servers and rounded per step. For 3 servers,
                // 100/3 = 33.33 rounds to 33, giving 0, 33, 66 and then a final 100. For 8
                // servers, 12.5 rounds to 12 under decimal banker's rounding.
                decimal parts = ((decimal)100 / (decimal)nonBootSdpServers.Count);
                int progressPerPart = decimal.ToInt32(decimal.Round(parts));

                int overallProgress = 0;
                bool error = false;
                foreach (Ecu.Facade.ISdpServer sdpServer in nonBootSdpServers)
                {
                    Progress progress = new Progress(overallProgress, sdpServer, Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Pending,
                                                            sdpServer.PropertiesHandling.SdpErrorInformation);
                    progressAsyncCallback.BeginInvoke(progress, null, null);
                    // A server that fails to read gets a Failed report, and the final Succeded
                    // report is then skipped.
                    sdpServer.PropertiesHandling.ReadProperties();
                    if (sdpServer.PropertiesHandling.SdpErrorInformation.HasError)
                    {
                        error = true;
                        Progress progressFailed = new Progress(overallProgress, sdpServer, Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Failed,
                                                            sdpServer.PropertiesHandling.SdpErrorInformation);
                        progressAsyncCallback.BeginInvoke(progressFailed, null, null);
                    }
                    overallProgress += progressPerPart;
                }

                if (error)
                {
                    LogHandler.Log.WriteDeveloperLogEvent("Read Properties done for all servers. Reading failed for one or more servers.", FileName);
                    return;
                }

                LogHandler.Log.WriteDeveloperLogEvent("Read Properties done for all servers with successful result.");
                // The final report is tied to the first server. Its error information is from that
                // server only.
                Progress progressFinal = new Progress(100, nonBootSdpServers[0], Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Succeded, nonBootSdpServers[0].PropertiesHandling.SdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progressFinal, null, null);
                succeeded = true;
            }
            catch (Exception)
            {
                // An exception is logged and reported to the caller as a Failed progress.
                LogHandler.Log.WriteDeveloperLogEvent("Read Properties done for all servers. Reading failed with an exception.", FileName);
                Progress progressFailed = new Progress(0, null, Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Failed, Scomm.Enterprise.Error.SdpErrorInformation.FailedSdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progressFailed, null, null);
            }
            finally
            {
                if (!succeeded)
                {
                    Product.EvaluatedSops = sopsClone;
                }
            }
        }

        /// <summary>
        /// Reads the properties work.
        /// </summary>
        /// <param name="allSdpServers">All SDP servers.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        private void ReadPropertiesWork(List<Ecu.Facade.ISdpServer> allSdpServers, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            List<Ecu.Facade.ISdpServer> nonBootSdpServers = new List<Ecu.Facade.ISdpServer>(allSdpServers.Count);
            nonBootSdpServers.AddRange(allSdpServers.Where(sdpServer => sdpServer.IsInBoot == false));
            
            if (nonBootSdpServers.Count == 0)
            {
                Progress progress = new Progress(0, null, Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Failed, Scomm.Enterprise.Error.SdpErrorInformation.FailedSdpErrorInformation); 
                progressAsyncCallback.BeginInvoke(progress, null, null);                
                return;
            }

            // The clone is taken after the boot check, so an empty list leaves EvaluatedSops
            // untouched.
            ScommWrapper.IcsSops sopsClone = Product.EvaluatedSops.Clone();

            decimal parts = ((decimal)100 / (decimal)nonBootSdpServers.Count);
            int progressPerPart = decimal.ToInt32(decimal.Round(parts));

            int overallProgress = 0;
            bool error = false;
            // Reading goes on past a failed server so that every server is tried. Each failure
            // resets EvaluatedSops to the same starting clone.
            foreach (Ecu.Facade.ISdpServer sdpServer in nonBootSdpServers)
            {
                if (ReadPropertiesHelper(sdpServer, overallProgress, progressAsyncCallback))
                {
                    Product.EvaluatedSops = sopsClone;
                    error = true;
                }

                overallProgress += progressPerPart;
			}

			// On any failure the final 100% report is skipped. The only failure signal is the
			// Failed report from the helper for each failed server.
			if (error)
			{
                LogHandler.Log.WriteDeveloperLogEvent("Read Properties done for all servers. Reading failed for one or more servers.", FileName);
				return;
			}

            LogHandler.Log.WriteDeveloperLogEvent("Read Properties done for all servers with successful result.", FileName);
            Progress progressFinal = new Progress(100, nonBootSdpServers[0], Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Succeded, nonBootSdpServers[0].PropertiesHandling.SdpErrorInformation);
            progressAsyncCallback.BeginInvoke(progressFinal, null, null);
        }

        /// <summary>
        /// Adjusts the properties work.
        /// </summary>
        /// <param name="sdpServer">The SDP server.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        private void AdjustPropertiesWork(Ecu.Facade.ISdpServer sdpServer, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            // A server in boot is refused at once, and the report is labelled ReadProperty even
            // though this is an adjustment.
            if (sdpServer.IsInBoot)
            {
                Progress progress = new Progress(0, null, Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Failed, Scomm.Enterprise.Error.SdpErrorInformation.FailedSdpErrorInformation); 
                progressAsyncCallback.BeginInvoke(progress, null, null);                
                return;
            }

            // The adjustment counts as one part and each sops holder as another. With 3 holders
            // that is 100/4 = 25, giving steps 0, 25, 50 and 75.
            decimal parts = ((decimal) 100/(decimal) (1 + Product.SopsHolders.Count));
            int progressPerPart = decimal.ToInt32(decimal.Round(parts));

            int overallProgress = 0;
            // Adjusting and then writing the sops is all or nothing for EvaluatedSops. Any failed
            // step puts back this clone and stops at once, so the remaining holders are not
            // written.
            ScommWrapper.IcsSops sopsClone = Product.EvaluatedSops.Clone();
            if (AdjustPropertiesHelper(sdpServer, overallProgress, progressAsyncCallback))
            {
                Product.EvaluatedSops = sopsClone;
                return;
            }

            overallProgress += progressPerPart;
            // The adjusted sops are written to every holder. Holders already written before a
            // failure keep the new data, because only the in-memory sops is restored.
            foreach (Ecu.Facade.SopsHolder holder in Product.SopsHolders)
            {
                if (WriteSopsHelper(holder, overallProgress, progressAsyncCallback))
                {
                    Product.EvaluatedSops = sopsClone;
                    return;
                }
                overallProgress += progressPerPart;
            }

            Progress progressFinal = new Progress(100, sdpServer, Facade.PropertyProgressSteps.AdjustProperty, Facade.PropertyResult.Succeded, sdpServer.PropertiesHandling.SdpErrorInformation); 
            progressAsyncCallback.BeginInvoke(progressFinal, null, null);
        }

        /// <summary>
        /// Writes the properties work.
        /// </summary>
        /// <param name="allSdpServers">All SDP servers.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        private void WritePropertiesWork(List<Ecu.Facade.ISdpServer> allSdpServers, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            List<Ecu.Facade.ISdpServer> nonBootSdpServers = new List<Ecu.Facade.ISdpServer>(allSdpServers.Count);
            nonBootSdpServers.AddRange(allSdpServers.Where(sdpServer => sdpServer.IsInBoot == false));

            // if there is no sdp server outside boot, then return
            if (nonBootSdpServers.Count == 0)
            {
                Progress progress = new Progress(0, null, Facade.PropertyProgressSteps.WriteProperty, Facade.PropertyResult.Failed, Scomm.Enterprise.Error.SdpErrorInformation.FailedSdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progress, null, null);
                return;
            }

			// save the underlying sops
			ScommWrapper.IcsSops sopsClone = Product.EvaluatedSops.Clone();

            // Both the server writes and the holder writes share the 100%. For 2 servers and 2
            // holders each step is 25.
            decimal parts = ((decimal)100 / (decimal)(nonBootSdpServers.Count + Product.SopsHolders.Count));
            int progressPerPart = decimal.ToInt32(decimal.Round(parts));

            int overallProgress = 0;
            // Servers are written before holders, so a holder never gets sops unless every server
            // write has succeeded.
            foreach (Ecu.Facade.ISdpServer sdpServer in nonBootSdpServers)
            {
                if (WritePropertiesHelper(sdpServer, overallProgress, progressAsyncCallback))
                {
                    Product.EvaluatedSops = sopsClone;
                    return;
                }
                overallProgress += progressPerPart;
            }

            foreach (Ecu.Facade.SopsHolder holder in Product.SopsHolders)
            {
                if (WriteSopsHelper(holder, overallProgress, progressAsyncCallback))
                {
					Product.EvaluatedSops = sopsClone;
					return;
                }
                overallProgress += progressPerPart;
            }

            // The list cannot be empty at this point, because of the early return above.
            Progress progressFinal = new Progress(100, nonBootSdpServers.Count == 0 ? null : nonBootSdpServers[0], Facade.PropertyProgressSteps.WriteProperty, Facade.PropertyResult.Succeded, nonBootSdpServers[0].PropertiesHandling.SdpErrorInformation);             
            progressAsyncCallback.BeginInvoke(progressFinal, null, null);
        }

        /// <summary>
        /// Complements the sops work.
        /// </summary>
        /// <param name="allSdpServers">All SDP servers.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        private void ComplementSopsWork(List<Ecu.Facade.ISdpServer> allSdpServers, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            // Reading the properties refreshes EvaluatedSops, and the merged result is then pushed
            // to every holder.
            List<Ecu.Facade.ISdpServer> nonBootSdpServers = new List<Ecu.Facade.ISdpServer>(allSdpServers.Count);
            nonBootSdpServers.AddRange(allSdpServers.Where(sdpServer => sdpServer.IsInBoot == false));

            if (nonBootSdpServers.Count == 0)
            {
                Progress progress = new Progress(0, null, Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Failed, Scomm.Enterprise.Error.SdpErrorInformation.FailedSdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progress, null, null);
                return;
            }

            decimal parts = ((decimal)100 / (decimal)(nonBootSdpServers.Count + Product.SopsHolders.Count));
            int progressPerPart = decimal.ToInt32(decimal.Round(parts));

            int overallProgress = 0;

            // lastOne starts as the first server, so it is never null for the final report, even
            // when the loop is cut short.
            Ecu.Facade.ISdpServer lastOne = nonBootSdpServers[0];
            // save the underlying sops
            ScommWrapper.IcsSops sopsClone = Product.EvaluatedSops.Clone();

            // Unlike ReadPropertiesWork, the first read failure stops the whole operation, and no
            // holder is written.
            foreach (Ecu.Facade.ISdpServer sdpServer in nonBootSdpServers)
            {
                lastOne = sdpServer;
                if (ReadPropertiesHelper(sdpServer, overallProgress, progressAsyncCallback))
                {
					Product.EvaluatedSops = sopsClone;
                    return;
                }
                overallProgress += progressPerPart;
            }

            foreach (Ecu.Facade.SopsHolder holder in Product.SopsHolders)
            {
                if (WriteSopsHelper(holder, overallProgress, progressAsyncCallback))
                {
					Product.EvaluatedSops = sopsClone;
					return;						
				}
                overallProgress += progressPerPart;
            }

            Progress progressFinal = new Progress(100, lastOne, Facade.PropertyProgressSteps.WriteSops, Facade.PropertyResult.Succeded, lastOne.PropertiesHandling.SdpErrorInformation);
            progressAsyncCallback.BeginInvoke(progressFinal, null, null);
        }

        /// <summary>
        /// Rebuilds the work.
        /// </summary>
        /// <param name="newSops">The new sops.</param>
        /// <param name="readFromAllSdpServers">The read from SDP servers.</param>
        /// <param name="writeToAllSdpServers">The write to SDP servers.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        private void RebuildWork(ScommWrapper.IcsSops newSops, List<Ecu.Facade.ISdpServer> readFromAllSdpServers, List<Ecu.Facade.ISdpServer> writeToAllSdpServers, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            List<Ecu.Facade.ISdpServer> readFromNonBootSdpServers = new List<Ecu.Facade.ISdpServer>(readFromAllSdpServers.Count);
            readFromNonBootSdpServers.AddRange(readFromAllSdpServers.Where(sdpServer => sdpServer.IsInBoot == false));

            List<Ecu.Facade.ISdpServer> writeToNonBootSdpServers = new List<Ecu.Facade.ISdpServer>(writeToAllSdpServers.Count);
            writeToNonBootSdpServers.AddRange(writeToAllSdpServers.Where(sdpServer => sdpServer.IsInBoot == false));

            // Having no writable server counts as success: it reports 100% with
            // OkSdpErrorInformation, and newSops is not applied.
            if (writeToNonBootSdpServers.Count == 0)
            {
                Progress progress = new Progress(100, null, Facade.PropertyProgressSteps.None, Facade.PropertyResult.Succeded, Scomm.Enterprise.Error.SdpErrorInformation.OkSdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progress, null, null);
                return;
            }

            // save the underlying sops
            ScommWrapper.IcsSops sopsClone = Product.EvaluatedSops.Clone();

            // set the new evaluated sops
            Product.EvaluatedSops = newSops;

            // Reads, writes and holder writes all share the 100%. For 1 read, 2 writes and 1
            // holder each step is 25.
            decimal parts = ((decimal)100 / (decimal)(readFromNonBootSdpServers.Count + writeToNonBootSdpServers.Count + Product.SopsHolders.Count));
            int progressPerPart = decimal.ToInt32(decimal.Round(parts));

            int overallProgress = 0;
            foreach (Ecu.Facade.ISdpServer sdpServer in readFromNonBootSdpServers)
            {
                // Read failures are ignored here on purpose: the result is not checked, so only
                // write failures roll back.
                ReadPropertiesHelper(sdpServer, overallProgress, progressAsyncCallback);
                overallProgress += progressPerPart;
            }

            // The writes start from newSops, as changed by the reads above. The servers written
            // before a failure keep what was written.
            foreach (Ecu.Facade.ISdpServer sdpServer in writeToNonBootSdpServers)
            {
                if (WritePropertiesHelper(sdpServer, overallProgress, progressAsyncCallback))
                {
                    // reset sops
                    Product.EvaluatedSops = sopsClone;
                    return;
                }
                overallProgress += progressPerPart;
            }

            foreach (Ecu.Facade.SopsHolder holder in Product.SopsHolders)
            {
                if (WriteSopsHelper(holder, overallProgress, progressAsyncCallback))
                {
                    // reset sops
                    Product.EvaluatedSops = sopsClone;
                    return;
                }
                overallProgress += progressPerPart;
            }

            Progress progressFinal = new Progress(100, writeToNonBootSdpServers.Count == 0 ? null : writeToNonBootSdpServers[0], Facade.PropertyProgressSteps.WriteSops, Facade.PropertyResult.Succeded, 
                                                            writeToNonBootSdpServers[0].PropertiesHandling.SdpErrorInformation);
            progressAsyncCallback.BeginInvoke(progressFinal, null, null);
        }
        #endregion
               
        #region Private helpers
        /// <summary>
        /// Reads the properties helper.
        /// </summary>
        /// <param name="sdpServer">The SDP server.</param>
        /// <param name="overallProgress">The overall progress.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        /// <returns>True if error happened, otherwise false.</returns>
        private bool ReadPropertiesHelper(Ecu.Facade.ISdpServer sdpServer, int overallProgress,
                                              Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            // The Pending report carries the error information from before the read, so any
            // earlier error state can show up in it.
            Progress progress = new Progress(overallProgress, sdpServer,
                                                       Facade.PropertyProgressSteps.ReadProperty,
                                                       Facade.PropertyResult.Pending,
                                                       sdpServer.PropertiesHandling.SdpErrorInformation);
            progressAsyncCallback.BeginInvoke(progress, null, null);
            sdpServer.PropertiesHandling.ReadProperties();

            // HasError is read after the call. The helper depends on PropertiesHandling keeping
            // the result of the last operation in SdpErrorInformation.
            if (sdpServer.PropertiesHandling.SdpErrorInformation.HasError)
            {
                progress = new Progress(overallProgress, sdpServer,
                                               Facade.PropertyProgressSteps.ReadProperty, Facade.PropertyResult.Failed,
                                               sdpServer.PropertiesHandling.SdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progress, null, null);
            }

            // True means failure, which is the reverse of a success flag, and every caller tests
            // it that way.
            return sdpServer.PropertiesHandling.SdpErrorInformation.HasError;
        }

        /// <summary>
        /// Properties the adjust helper.
        /// </summary>
        /// <param name="sdpServer">The SDP server.</param>
        /// <param name="overallProgress">The overall progress.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        /// <returns>True if error happened, otherwise false.</returns>
        private bool AdjustPropertiesHelper(Ecu.Facade.ISdpServer sdpServer, int overallProgress,
                                              Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            Progress progress = new Progress(overallProgress, sdpServer,
                                                       Facade.PropertyProgressSteps.AdjustProperty,
                                                       Facade.PropertyResult.Pending,
                                                       sdpServer.PropertiesHandling.SdpErrorInformation);
            progressAsyncCallback.BeginInvoke(progress, null, null);
            // The adjustment acts on the server's PropertiesHandling. Callers restore only
            // EvaluatedSops when this fails.
            sdpServer.PropertiesHandling.AdjustProperties();
            
            if (sdpServer.PropertiesHandling.SdpErrorInformation.HasError)
            {
                progress = new Progress(overallProgress, sdpServer,
                                               Facade.PropertyProgressSteps.AdjustProperty, Facade.PropertyResult.Failed,
                                               sdpServer.PropertiesHandling.SdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progress, null, null);
            }

            return sdpServer.PropertiesHandling.SdpErrorInformation.HasError;
        }

        /// <summary>
        /// Writes the properties helper.
        /// </summary>
        /// <param name="sdpServer">The SDP server.</param>
        /// <param name="overallProgress">The overall progress.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        /// <returns>True if error happened, otherwise false.</returns>
        private bool WritePropertiesHelper(Ecu.Facade.ISdpServer sdpServer, int overallProgress,
                                              Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            Progress progress = new Progress(overallProgress, sdpServer,
                                                       Facade.PropertyProgressSteps.WriteProperty,
                                                       Facade.PropertyResult.Pending,
                                                       sdpServer.PropertiesHandling.SdpErrorInformation);
            progressAsyncCallback.BeginInvoke(progress, null, null);
            
            // After the Pending report the write runs on the calling worker thread. The progress
            // callbacks run on other threads, so reports may arrive out of order.
            sdpServer.PropertiesHandling.WriteProperties();
            
            if (sdpServer.PropertiesHandling.SdpErrorInformation.HasError)
            {
                progress = new Progress(overallProgress, sdpServer,
                                               Facade.PropertyProgressSteps.WriteProperty, Facade.PropertyResult.Failed,
                                               sdpServer.PropertiesHandling.SdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progress, null, null);
            }


            return sdpServer.PropertiesHandling.SdpErrorInformation.HasError;
        }

        /// <summary>
        /// Writes the sops helper.
        /// </summary>
        /// <param name="holder">The holder.</param>
        /// <param name="overallProgress">The overall progress.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        /// <returns>True if error happened, otherwise false.</returns>
        private bool WriteSopsHelper(Ecu.Facade.SopsHolder holder, int overallProgress, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            Progress progress = null;

            // A holder with no matching server is an immediate failure. It is reported with a null
            // server and with FailedSdpErrorInformation.
            Ecu.Facade.ISdpServer temporarySdpServer = Ecu.Factory.GetIBSManager().GetSopsHolder(holder);
			if (temporarySdpServer == null)
			{
				// progress, sdpserver, step, result
				progress = new Progress(overallProgress, null,
											   Facade.PropertyProgressSteps.WriteSops, Facade.PropertyResult.Failed,
											   Scomm.Enterprise.Error.SdpErrorInformation.FailedSdpErrorInformation);

				progressAsyncCallback.BeginInvoke(progress, null, null);
				return true;
			}

            progress = new Progress(overallProgress, temporarySdpServer,
                                                       Facade.PropertyProgressSteps.WriteSops,
                                                       Facade.PropertyResult.Pending,
                                                       temporarySdpServer.SopsHandling.SdpErrorInformation);
            progressAsyncCallback.BeginInvoke(progress, null, null);

            temporarySdpServer.SopsHandling.WriteSopsData(Product.EvaluatedSops);
            
            // One failed write gets a single retry after a software reset of the unit. A second
            // failure is final.
            if (temporarySdpServer.SopsHandling.SdpErrorInformation.HasError)
            {
                temporarySdpServer.ResetEcu(Ecu.Facade.ResetTypes.SoftwareReset);
                LogHandler.Log.WriteDeveloperLogEvent("Reset of Ecu due to an error in writing SOPS");
                // The same EvaluatedSops is written again. The result of the retry alone decides
                // what is returned.
                temporarySdpServer.SopsHandling.WriteSopsData(Product.EvaluatedSops);
            }

            if (temporarySdpServer.SopsHandling.SdpErrorInformation.HasError)
            {
                progress = new Progress(overallProgress, temporarySdpServer,
                                               Facade.PropertyProgressSteps.WriteSops, Facade.PropertyResult.Failed,
                                               temporarySdpServer.SopsHandling.SdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progress, null, null);
            }

            return temporarySdpServer.SopsHandling.SdpErrorInformation.HasError;
        }

        /// <summary>
        /// Runs the work, reporting a failure if it throws.
        /// </summary>
        /// <param name="work">The work.</param>
        /// <param name="step">The step used in the failure report.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        private void WorkGuarded(Action work, Facade.PropertyProgressSteps step, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            try
            {
                work();
            }
            catch (Exception)
            {
                LogHandler.Log.WriteDeveloperLogEvent("Properties operation failed with an exception.", FileName);
                Progress progress = new Progress(0, null, step, Facade.PropertyResult.Failed, Scomm.Enterprise.Error.SdpErrorInformation.FailedSdpErrorInformation);
                progressAsyncCallback.BeginInvoke(progress, null, null);
            }
        }
        #endregion

        #region IPropertiesServices Members

        /// <summary>
        /// Reads the properties async based on the given sdp servers and other parameters
        /// </summary>
        /// <param name="sdpServers">Sdp servers to be read from</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        public void ReadProperties(List<Ecu.Facade.ISdpServer> sdpServers, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            // Blocks the caller until any earlier operation releases the mutex in AsyncResult, so
            // only one operation runs at a time.
            Manager.ProductGlobalMutex.WaitOne();

            PropertiesListWorkDelegate del = ReadPropertiesWork;

            // start doing the read properties
            del.BeginInvoke(sdpServers, progressAsyncCallback, AsyncResult, del);            
        }

        /// <summary>
        /// Reads the properties from all servers.
        /// </summary>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        public void ReadPropertiesFromAllServers(Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            Manager.ProductGlobalMutex.WaitOne();

            PropertiesListWorkDelegate del = ReadPropertiesFromAllServersWork;

            // The server collection is copied, so the background work loops over a snapshot and
            // not the live collection.
            List<Ecu.Facade.ISdpServer> allSdpServers = new List<Ecu.Facade.ISdpServer>(Ecu.Enterprise.Manager.Instance.SdpServers);

            // start doing the read properties
            del.BeginInvoke(allSdpServers, progressAsyncCallback, AsyncResult, del);
        }

        /// <summary>
        /// Adjusts the properties for the selected server and underlying ECUs
        /// </summary>
        /// <param name="sdpServer">Sdp service to be written to and all its underlying controllers</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        public void AdjustProperties(Ecu.Facade.ISdpServer sdpServer, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            Manager.ProductGlobalMutex.WaitOne();

            PropertiesWorkDelegate del = (server, callback) => WorkGuarded(() => AdjustPropertiesWork(server, callback), Facade.PropertyProgressSteps.AdjustProperty, callback);
            
            // start doing the adjust properties
            del.BeginInvoke(sdpServer, progressAsyncCallback, AsyncResult, null);
        }

        /// <summary>
        /// Writes the properties for the given sdp servers and underlying ecus
        /// </summary>
        /// <param name="sdpServers">Sdp servers to be written to and all their underlying controllers</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        public void WriteProperties(List<Ecu.Facade.ISdpServer> sdpServers, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            Manager.ProductGlobalMutex.WaitOne();

            PropertiesListWorkDelegate del = (servers, callback) => WorkGuarded(() => WritePropertiesWork(servers, callback), Facade.PropertyProgressSteps.WriteProperty, callback);

            // start doing the write properties
            del.BeginInvoke(sdpServers, progressAsyncCallback, AsyncResult, null);            
        }

        /// <summary>
        /// Complements the sops based on the given sdpServer
        /// </summary>
        /// <param name="sdpServers">The SDP servers.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        public void ComplementSops(List<Ecu.Facade.ISdpServer> sdpServers, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            Manager.ProductGlobalMutex.WaitOne();

            PropertiesListWorkDelegate del = (servers, callback) => WorkGuarded(() => ComplementSopsWork(servers, callback), Facade.PropertyProgressSteps.WriteSops, callback);

            // start doing the complement sops
            del.BeginInvoke(sdpServers, progressAsyncCallback, AsyncResult, null);
        }

        /// <summary>
        /// Rebuilds the product with the new sops.
        /// </summary>
        /// <param name="updatedSops">The updated sops.</param>
        /// <param name="readFromSdpServers">The read from SDP servers.</param>
        /// <param name="writeToSdpServers">The write to SDP servers.</param>
        /// <param name="progressAsyncCallback">The progress async callback.</param>
        public void RebuildProduct(ScommWrapper.IcsSops updatedSops, List<Ecu.Facade.ISdpServer> readFromSdpServers, List<Ecu.Facade.ISdpServer> writeToSdpServers, Facade.ProgressAsyncCallback progressAsyncCallback)
        {
            // updatedSops becomes EvaluatedSops only when RebuildWork has at least one writable
            // server, and it is restored if a write fails.
            Manager.ProductGlobalMutex.WaitOne();

            RebuildWorkDelegate del = (sops, readFrom, writeTo, callback) => WorkGuarded(() => RebuildWork(sops, readFrom, writeTo, callback), Facade.PropertyProgressSteps.WriteSops, callback);

            del.BeginInvoke(updatedSops, readFromSdpServers, writeToSdpServers, progressAsyncCallback, AsyncResult, null);
        }

        /// <summary>
        /// Rolls back if there are adjustments made.
        /// </summary>
        /// <param name="sdpServer">The SDP server.</param>
        /// <returns></returns>
        public Facade.PropertyResult RollBackAdjustment(Ecu.Facade.ISdpServer sdpServer)
        {
            // Calling this always throws, and it does not wait on or release the global mutex.
            throw new Exception();
        }

        #endregion
    }
}
