using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// Per-unit holder for pending input/output jobs: reads, updates and resets.
    /// </summary>
    internal class IoInfo : ServerInfo
    {
        /// <summary>
        /// Gets a value indicating whether the initialization is done.
        /// </summary>
        public bool IsInitializationDone { get; internal set; }

        public bool IsCreatedWithDatabaseInfo { get; private set; }

        /// <summary>
        /// Gets or sets the ios.
        /// </summary>
        public ObservableCollection<Ixrano.Sdp.Ecu.Facade.IIO> Ios { get; set; }

        /// <summary>
        /// Gets or sets the io.
        /// </summary>
        public Dictionary<string, Ixrano.Sdp.Ecu.Facade.IIO> Io { get; private set; }

        /// <summary>
        /// Gets or sets the begin read io dictionary.
        /// </summary>
        public Dictionary<string, List<IODelegateInfo>> BeginReadIoDict { get; private set; }

        /// <summary>
        /// Gets or sets the read io.
        /// </summary>
        public string ReadIo { get; set; }

        /// <summary>
        /// Gets or sets the update io dictionary.
        /// </summary>
        public Dictionary<string, string> UpdateIoDict { get; private set; }

        /// <summary>
        /// Gets or sets the reset io list.
        /// </summary>
        public List<string> ResetIoList { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [reset all IO].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [reset all IO]; otherwise, <c>false</c>.
        /// </value>
        public bool ResetAllIO { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        public bool IsEmpty
        {
            // Empty means no job of any kind is queued; Io itself is not considered.
            get
            {
                if (BeginReadIoDict.Count == 0 &&
                    String.IsNullOrEmpty(ReadIo) &&
                    UpdateIoDict.Count == 0 &&
                    ResetIoList.Count == 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Each database entry is wrapped in an IO tied to this holder; a repeated key makes Add
        /// throw.
        /// </summary>
        public IoInfo(SdpServer sdpServer, IEnumerable<KeyValuePair<string, IIO>> ioDict) : base(sdpServer)
        {
            Io = new Dictionary<string, Facade.IIO>();
            BeginReadIoDict = new Dictionary<string, List<IODelegateInfo>>();
            ReadIo = string.Empty;
            UpdateIoDict = new Dictionary<string, string>();
            ResetIoList = new List<string>();

            if (ioDict != null)
            {
                foreach (KeyValuePair<string, IIO> iokeyValuePair in ioDict)
                {
                    Io.Add(iokeyValuePair.Key, new IO(this) { Io = iokeyValuePair.Value });
                }
            }

            // Marks that the IO set came from the database, unlike the constructor without a list.
            IsCreatedWithDatabaseInfo = true;
            IsInitializationDone = false;
        }

        public IoInfo(SdpServer sdpServer) : base(sdpServer)
        {
            Io = new Dictionary<string, Facade.IIO>();
            BeginReadIoDict = new Dictionary<string, List<IODelegateInfo>>();
            ReadIo = string.Empty;
            UpdateIoDict = new Dictionary<string, string>();
            ResetIoList = new List<string>();
            IsCreatedWithDatabaseInfo = false;
            IsInitializationDone = false;
        }
    }
}
