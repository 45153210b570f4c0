/*
 * Runs one polling pass over the IO state held in an IoInfo. DoTask reads each IO that has a ready
 * asynchronous client and passes the IO to that client. It then serves the pending synchronous
 * read, the queued writes and the queued resets. The reader, update and reset collections are
 * shared with other threads, so this code uses each of them only while holding its SyncRoot lock.
 * Results are stored on each IO's user data through UpdateErrorCode instead of being returned.
 * CreateUserDataForIO and CreateUserDataForValue build that user data beforehand, and both write
 * into the same Io dictionary.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// Has no fields: all state lives in the IoInfo passed to each call, so the same instance works
    /// against whatever IoInfo it is given.
    /// </summary>
    class IOWorker
    {
        /// <summary>
        /// The order is async readers first, then the synchronous read, writes and resets.
        /// IoReaderAsync also repeats those last three after each client callback, so they are
        /// served between async reads as well.
        /// </summary>
        public void DoTask(IoInfo ioInfo)
        {
            string[] ioNames;
            // Copies the reader names under the lock so the loop walks a snapshot. Readers added
            // later wait for the next DoTask, and removed ones are caught by the key checks in
            // ShouldRead and CallClient.
            lock( ((System.Collections.ICollection)ioInfo.BeginReadIoDict).SyncRoot )
            {
                ioNames = new string[ioInfo.BeginReadIoDict.Count];
                ioInfo.BeginReadIoDict.Keys.CopyTo(ioNames, 0);
            }

            IoReaderAsync(ioInfo, ioNames);
            IoReaderSync(ioInfo);
            IoUpdates(ioInfo);
            IoResets(ioInfo);
        }

        /// <summary>
        /// An IO is read only if at least one of its clients is ready. Clients are called only when
        /// Read returned 0, and Read returns -1 when the IO has no user data yet, which skips the
        /// callback.
        /// </summary>
        private void IoReaderAsync(IoInfo ioInfo, IEnumerable<string> ioNames)
        {
            foreach (var ioName in ioNames)
            {
                // Stays 0 when no read happens; the shouldRead check below stops that default from
                // triggering a callback.
                long errorCode = 0;
                var shouldRead = ShouldRead(ioInfo, ioName);
                if (shouldRead)
                    errorCode = Read(ioInfo, ioName);

                if (errorCode == 0)
                {
                    if (shouldRead)
                    {
                        CallClient(ioInfo, ioName);
                        //When calling CallClient, we might wait for a while (possible reading etc), during that time new
                        //priority queries might arrive, lets see if there are any new queries and answer them
                        IoReaderSync(ioInfo);
                        IoUpdates(ioInfo);
                        IoResets(ioInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Starts each ready client's call asynchronously with the IO object, passing the entry
        /// itself as state so AsyncResult can end the call. A name removed since the snapshot was
        /// taken returns early at the key check.
        /// </summary>
        private void CallClient(IoInfo ioInfo, string ioName)
        {
            lock (((System.Collections.ICollection)ioInfo.BeginReadIoDict).SyncRoot)
            {
                if (!ioInfo.BeginReadIoDict.ContainsKey(ioName))
                    return;

                var readersList = ioInfo.BeginReadIoDict[ioName];
                foreach (var ioDelegate in readersList)
                {
                    if (ioDelegate.IsClientReady)
                        ioDelegate.BeginInvoke(ioInfo.Io[ioName], AsyncResult, ioDelegate);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one ready client is found. Returns false when the name is no
        /// longer in the dictionary or none of its clients is ready.
        /// </summary>
        private bool ShouldRead(IoInfo ioInfo, string ioName)
        {
            lock (((System.Collections.ICollection)ioInfo.BeginReadIoDict).SyncRoot)
            {
                if (!ioInfo.BeginReadIoDict.ContainsKey(ioName))
                    return false;

                var readersList = ioInfo.BeginReadIoDict[ioName];
                foreach (var ioDelegate in readersList)
                {
                    //IODelegateInfo.IsClientReady is used to take account for the case where the Client has answered 
                    //via calling EndReadIO=>RemoveAsyncIo which in effect will remove the delegate from the list
                    if (ioDelegate.IsClientReady)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// ReadIo holds at most one pending synchronous read name, and null or empty means nothing
        /// is pending. The read's error code is kept on the user data, not returned.
        /// </summary>
        private void IoReaderSync(IoInfo ioInfo)
        {
            if (!string.IsNullOrEmpty(ioInfo.ReadIo))
            {
                Read(ioInfo, ioInfo.ReadIo);
                // Cleared before the event is set, so the request is already consumed when a
                // waiting thread is released.
                ioInfo.ReadIo = string.Empty;

                //The IO has now been read, check if there is any thread waiting for it
                ((IOHandling)ioInfo.SdpServer.IOHandling).SetReadIOSyncEvent();
            }
        }

        /// <summary>
        /// Reads one IO with the device call chosen by its user data type, logs the value when it
        /// changed, and records the device error code on the user data. Returns -1 only when the IO
        /// has no user data and 0 otherwise, so callers learn of read failures from ErrorCode.
        /// </summary>
        private long Read(IoInfo ioInfo, string ioName)
        {
            long errorCode = 0;

            IIO ioResource = ioInfo.Io[ioName];
            if (ioResource.SdpUserData == null)
                return -1;

            // A type other than ReadIO or ReadValue makes no device call and keeps error code 0.
            switch(ioResource.SdpUserData.Type)
            {
                case ReadTypes.ReadIO:
                    errorCode = ioInfo.IcsCommonEcu.ReadIO(ioResource.SdpUserData.UserData);
                    break;
                case ReadTypes.ReadValue:
                    errorCode = ioInfo.IcsCommonEcu.ReadValue(ioResource.SdpUserData.UserData);
                    break;
            }

            // OldValue tracks the last logged value: a value that stays at 42 across polls is
            // logged once, and again only when it changes.
            if (ioResource.SdpUserData.UserData.OldValue != ioResource.SdpUserData.UserData.Value)
            {
                Log.WriteDeveloperLogEvent(LogTarget.DeveloperLogEventHandler, ioResource.SdpUserData.ToString());
                ioResource.SdpUserData.UserData.OldValue = ioResource.SdpUserData.UserData.Value;
            }

            UpdateErrorCode(ioInfo, (SdpUserData)ioResource.SdpUserData, errorCode);

            return 0;
        }

        /// <summary>
        /// Applies every queued write. Each value is first stored into the user data as text, then
        /// sent with UpdateIO or WriteValue depending on the type, logged, and its result recorded.
        /// The pass holds the dictionary lock throughout, and the dictionary is cleared afterwards
        /// so each queued value is sent once.
        /// </summary>
        private void IoUpdates(IoInfo ioInfo)
        {
            lock( ((System.Collections.ICollection)ioInfo.UpdateIoDict).SyncRoot )
            {
                if (ioInfo.UpdateIoDict.Count == 0)
                    return;

                long rc = 0;
                foreach (var keyValue in ioInfo.UpdateIoDict)
                {
                    var sdpUserData = ioInfo.Io[keyValue.Key].SdpUserData;
                    sdpUserData.UserData.SetValue(keyValue.Value);
                    switch (ioInfo.Io[keyValue.Key].SdpUserData.Type)
                    {
                        case ReadTypes.ReadIO:
                            rc = ioInfo.IcsCommonEcu.UpdateIO(sdpUserData.UserData);
                            break;
                        case ReadTypes.ReadValue:
                            rc = ioInfo.IcsCommonEcu.WriteValue(sdpUserData.UserData);
                            break;
                    }
                    Log.WriteDeveloperLogEvent(LogTarget.DeveloperLogEventHandler, "Update IO: " + sdpUserData.UserData.Name + " with value: " + keyValue.Value + " (ErrorCode: " + rc + ")");
                    UpdateErrorCode(ioInfo, (SdpUserData)sdpUserData, rc);
                }
                ioInfo.UpdateIoDict.Clear();
            }
        }

        /// <summary>
        /// A reset-all request is served before the individual resets, and its flag is cleared
        /// after the call without taking a lock. The individual resets then run under the list
        /// lock, each result is recorded, and the list is emptied.
        /// </summary>
        private void IoResets(IoInfo ioInfo)
        {
            if (ioInfo.ResetAllIO)
            {
                ioInfo.IcsCommonEcu.ResetAllIO();
                ioInfo.ResetAllIO = false;
            }

            lock( ((System.Collections.ICollection)ioInfo.ResetIoList).SyncRoot )
            {
                if (ioInfo.ResetIoList.Count == 0)
                    return;

                foreach (var ioName in ioInfo.ResetIoList)
                {
                    var sdpUserData = ioInfo.Io[ioName].SdpUserData;
                    var rc = ioInfo.IcsCommonEcu.ResetIO(sdpUserData.UserData);
                    UpdateErrorCode(ioInfo, (SdpUserData)sdpUserData, rc);
                }
                ioInfo.ResetIoList.Clear();
            }

        }

        /// <summary>
        /// Completion callback for CallClient. Ends the asynchronous call through the state's
        /// IOAsyncMethodCaller; a state of any other type is ignored.
        /// </summary>
        private void AsyncResult(IAsyncResult result)
        {
            var state = result.AsyncState as IODelegateInfo;
            if (state != null)
                state.IOAsyncMethodCaller.EndInvoke(result);
        }

        /// <summary>
        /// With database info, walks the existing Io entries and looks each one up by its resource
        /// ScommId; the device name list is then used only for the count in the log. Otherwise
        /// walks the device names and adds an IO for each name not yet present. An entry with no
        /// device data is skipped and keeps its earlier user data. A null name list returns with
        /// nothing changed.
        /// </summary>
        public void CreateUserDataForIO(IoInfo ioInfo)
        {
            DateTime start = DateTime.Now;
            var icsNames = ioInfo.IcsCommonEcu.GetAllIoNames();
            if (icsNames == null)
                return;

            Log.WriteDeveloperLogEvent(LogTarget.DeveloperLogEventHandler, "Scomm has a total number of ReadIos: " + icsNames.Count + " on " + ioInfo.SdpServer);

            if (ioInfo.IsCreatedWithDatabaseInfo)
            {
                Log.WriteDeveloperLogEvent(LogTarget.DeveloperLogEventHandler, "Database has a total number of IO: " + ioInfo.Io.Count + " on " + ioInfo.SdpServer);
                foreach (var keyValue in ioInfo.Io)
                {
                    IcsUserData icsUserData = null;
                    ioInfo.IcsCommonEcu.GetIO(keyValue.Value.Io.ScommId, ref icsUserData);
                    if (icsUserData == null)
                        continue;
                    var sdpUserData = this.CreateSdpUserData(icsUserData, ReadTypes.ReadIO, (IO)keyValue.Value, ioInfo);
                    AddIOFunctions(ioInfo, sdpUserData);
                    ((IO)keyValue.Value).SdpUserData = sdpUserData;
                }

            }
            else
            {
                foreach (var ioName in icsNames)
                {
                    IcsUserData icsUserData = null;
                    ioInfo.IcsCommonEcu.GetIO(ioName, ref icsUserData);
                    if (icsUserData == null)
                        continue;

                    IO io;
                    if (ioInfo.Io.ContainsKey(ioName))
                        io = (IO)ioInfo.Io[ioName];
                    else
                    {
                        io = new IO(ioInfo);
                        ioInfo.Io.Add(ioName, io);
                    }
                    var sdpUserData = this.CreateSdpUserData(icsUserData, ReadTypes.ReadIO, io, ioInfo);
                    AddIOFunctions(ioInfo, sdpUserData);
                    io.SdpUserData = sdpUserData;

                }
            }


            Log.WriteDeveloperLogEvent(LogTarget.DeveloperLogEventHandler, "Time for create ReadIos on " + ioInfo.SdpServer + " is " + (DateTime.Now - start));
        }

        /// <summary>
        /// Picks the user data class from the data. Enum or state flags take precedence over
        /// DataType, and DataType is compared case-insensitively: "INT" and "unsigned short" both
        /// give SdpUserDataInt, "Float" gives SdpUserDataDecimal, and any unlisted type falls back
        /// to SdpUserDataString. Type is set on every result before it is returned.
        /// </summary>
        private SdpUserData CreateSdpUserData(IcsUserData userData, ReadTypes type, IO io, IoInfo ioInfo)
        {
            SdpUserData sdpUserData;
            if (userData.IsEnum || userData.IsIxranoState)
            {
                var enumSdpUserData = new SdpUserDataEnum(userData);
                var icsDiscreteValues = new System.Collections.Generic.Dictionary<string, Facade.Resource.IDiscreteValue>();
                // Function flags are set here, before the discrete-value lookup, because that
                // lookup runs only when IsRead is already true.
                if (type == ReadTypes.ReadIO)
                    this.AddIOFunctions(ioInfo, enumSdpUserData);
                else if (type == ReadTypes.ReadValue)
                    this.AddValueFunctions(ioInfo, enumSdpUserData);

                if (io.Io != null)
                {
                    // Only the first readIO service supplies discrete values; for example, one
                    // listing Off and On yields a dictionary keyed Off and On. Dictionary.Add
                    // throws if two discrete values share a name. With no resource, or no such
                    // service, DiscreteValues is not assigned here.
                    foreach (var ioService in io.Io.IOServiceList)
                    {
                        if (enumSdpUserData.IsRead && ioService.CommandType == "readIO")
                        {
                            foreach (Resource.DiscreteValue discreteValue in ioService.DiscreteValueList)
                            {
                                icsDiscreteValues.Add(discreteValue.Name, discreteValue);
                            }
                            enumSdpUserData.DiscreteValues = icsDiscreteValues;
                            break;
                        }
                    }
                }
                sdpUserData = enumSdpUserData;
            }
            else if (userData.DataType.Equals("Int", StringComparison.OrdinalIgnoreCase) 
                || userData.DataType.Equals("unsigned int", StringComparison.OrdinalIgnoreCase) 
                || userData.DataType.Equals("long", StringComparison.OrdinalIgnoreCase) 
                || userData.DataType.Equals("unsigned long", StringComparison.OrdinalIgnoreCase) 
                || userData.DataType.Equals("short", StringComparison.OrdinalIgnoreCase) 
                || userData.DataType.Equals("unsigned short", StringComparison.OrdinalIgnoreCase)
                )
            {
                var intUserData = new SdpUserDataInt(userData);
                intUserData.Type = type;
                sdpUserData = intUserData;
            }
            else if (userData.DataType.Equals("Double", StringComparison.OrdinalIgnoreCase) || userData.DataType.Equals("Float", StringComparison.OrdinalIgnoreCase))
            {
                sdpUserData = new SdpUserDataDecimal(userData);
            }
            else if (userData.DataType.Equals("String", StringComparison.OrdinalIgnoreCase))
            {
                sdpUserData = new SdpUserDataString(userData);
            }
            else if (userData.DataType.Equals("bool", StringComparison.OrdinalIgnoreCase))
            {
                sdpUserData = new SdpUserDataBool(userData);
            }
            else if (userData.DataType.Equals("Byte Vector", StringComparison.OrdinalIgnoreCase))
            {
                sdpUserData = new SdpUserDataByteVector(userData);
            }
            else
            {
                sdpUserData = new SdpUserDataString(userData);
            }
            sdpUserData.Type = type;
            return sdpUserData;
        }

        /// <summary>
        /// Works in the same two modes as CreateUserDataForIO, but uses the device value names,
        /// GetValue and ReadValue user data. It replaces SdpUserData on the same IO objects, so an
        /// IO found by both lookups ends up with the user data of whichever call ran last.
        /// </summary>
        public void CreateUserDataForValue(IoInfo ioInfo)
        {
            DateTime start = DateTime.Now;
            var icsNames = ioInfo.IcsCommonEcu.GetAllValueNames();
            if (icsNames == null)
                return;

            Log.WriteDeveloperLogEvent(LogTarget.DeveloperLogEventHandler, "Scomm has a total number of ReadValues: " + icsNames.Count + " on " + ioInfo.SdpServer);

            if (ioInfo.IsCreatedWithDatabaseInfo)
            {
                Log.WriteDeveloperLogEvent(LogTarget.DeveloperLogEventHandler, "Database has a total number of IO: " + ioInfo.Io.Count + " on " + ioInfo.SdpServer);
                foreach (var keyValue in ioInfo.Io)
                {
                    IcsUserData icsUserData = null;
                    ioInfo.IcsCommonEcu.GetValue(keyValue.Value.Io.ScommId, ref icsUserData);
                    if (icsUserData == null)
                        continue;

                    var sdpUserData = this.CreateSdpUserData(icsUserData, ReadTypes.ReadValue, (IO)keyValue.Value, ioInfo);

                    this.AddValueFunctions(ioInfo, sdpUserData);
                    ((IO)keyValue.Value).SdpUserData = sdpUserData;
                }

            }
            else
            {
                foreach (var ioName in icsNames)
                {
                    IcsUserData icsUserData = null;
                    ioInfo.IcsCommonEcu.GetValue(ioName, ref icsUserData);
                    if (icsUserData == null)
                        continue;

                    IO io;
                    if (ioInfo.Io.ContainsKey(ioName))
                        io = (IO)ioInfo.Io[ioName];
                    else
                    {
                        io = new IO(ioInfo);
                        ioInfo.Io.Add(ioName, io);
                    }
                    var sdpUserData = this.CreateSdpUserData(icsUserData, ReadTypes.ReadValue, io, ioInfo);
                    AddValueFunctions(ioInfo, sdpUserData);
                    io.SdpUserData = sdpUserData;
                }
            }

            Log.WriteDeveloperLogEvent(LogTarget.DeveloperLogEventHandler, "Time for create ReadValues on " + ioInfo.SdpServer + " is " + (DateTime.Now - start));
        }

        /// <summary>
        /// Turns the device's function names into flags. Matching is exact and case-sensitive,
        /// unknown names are ignored, and flags are only ever set, never cleared.
        /// </summary>
        private void AddIOFunctions(IoInfo ioInfo, SdpUserData sdpUserData)
        {
            var icsFunctions = ioInfo.IcsCommonEcu.GetIOFunctions(sdpUserData.UserData);
            foreach (var function in icsFunctions)
            {
                switch (function)
                {
                    case "Read":
                        sdpUserData.IsRead = true;
                        break;
                    case "Control":
                        sdpUserData.IsControl = true;
                        break;
                    case "Reset":
                        sdpUserData.IsReset = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Value counterpart of AddIOFunctions; only Read and Write are recognised.
        /// </summary>
        private void AddValueFunctions(IoInfo ioInfo, SdpUserData sdpUserData)
        {
            var icsFunctions = ioInfo.IcsCommonEcu.GetValueFunctions(sdpUserData.UserData);
            foreach (var function in icsFunctions)
            {
                switch (function)
                {
                    case "Read":
                        sdpUserData.IsRead = true;
                        break;
                    case "Write":
                        sdpUserData.IsWrite = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns early when the code is unchanged, so error details are fetched only on a change.
        /// Going from 0 to 5 stores 5 and fetches new error info; going back to 0 stores 0 and
        /// leaves Error null.
        /// </summary>
        private void UpdateErrorCode(IoInfo ioInfo, SdpUserData sdpUserData, long errorCode)
        {
            if (errorCode == sdpUserData.ErrorCode)
                return;

            sdpUserData.ErrorCode = errorCode;
            //If for some reason Scomm says there is an error but we cant find the error in Scomm =>
            //the user must be shown the error so we need to set it to null to get default value from database
            sdpUserData.Error = null;
            if (errorCode != 0)
            {
                IcsError icsError = null;
                ioInfo.IcsCommonEcu.GetErrorInfo(out icsError);
                sdpUserData.Error = icsError;
            }
        }

    }
}
