using System.Runtime.Serialization;
using System.ServiceModel;

namespace InterfaceBict
{
    /// Bict server interface.
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IProgressCallback))]
    public interface IBict
    {
        /// Returns the hardware serial number.
        [OperationContract]
        ServerErrorInfo GetHwCompleteNr(out string completeNumber);

        /// Writes the current logic program to the backend.
        [OperationContract(IsOneWay = true)]
        void WriteLogicProgram(string logicProgram);

        /// Reads the current logic program from the backend.
        [OperationContract]
        ServerErrorInfo ReadLogicProgram(out string logicProgram);

        /// Reads the version number of the logic program from the backend.
        [OperationContract]
        ServerErrorInfo ReadLogicProgramVersion(out string programVersion);

        /// Reads all available IOs from the backend.
        [OperationContract]
        ServerErrorInfo ReadAvailableIds(out string ids);

        /// Reads one IO from the backend.
        [OperationContract]
        void ReadIO(string ioName, out IO io);
    }

    /// The enum which contains all possible results of a progress.
    [DataContract]
    public enum ProgressResult
    {
        /// The action is not started yet or still running.
        [EnumMember]
        Pending,
        /// The action is succeded.
        [EnumMember]
        Succeded,
        /// The action is failed.
        [EnumMember]
        Failed
    }

    /// This class shows the error information of the server.
    [DataContract]
    public class ServerErrorInfo
    {
        /// <summary>
        /// DataContractSerializer does not call this constructor when deserializing, so the
        /// receiving side gets ErrorCode only from the wire and any logic added here runs only
        /// where the object is built.
        /// </summary>
        public ServerErrorInfo(long errorCode)
        {
            // The setter must stay, because the serializer needs it to restore ErrorCode on the
            // other side.
            ErrorCode = errorCode;
        }
        /// The unique and service related errorcode.
        [DataMember]
        public long ErrorCode { get; set; }
        
    }

    /// This class shows the information struct contain about progress of the callback.
    [DataContract]
    public class Progress
    {
        /// Contains the last error of the server.
        [DataMember]
        public ServerErrorInfo ServerErrorInfo { get; set; }
        /// Overall progress in percentage.
        [DataMember]
        public int OverAllProgress { get; set; }
        /// The overall result.
        [DataMember]
        public ProgressResult Result { get; set; }
    }
    
    /// The callback interface of the server which the client should use for the callback session.
    public interface IProgressCallback
    {
        /// The callback of the server providing all the information of the progress.
        [OperationContract(IsOneWay = true)]
        void OnCallback(Progress progress);
    }

    /// Represents an IO
    [DataContract]
    public class IO
    {
        /// <summary>
        /// This constructor is also skipped on deserialization, so the receiving side gets an IO
        /// filled directly from its three members.
        /// </summary>
        public IO(string name, string value, string dataType)
        {
            Name = name;
            Value = value;
            DataType = dataType;
        }
        /// <summary>
        /// Each member needs its setter so the serializer can fill it when an IO arrives.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Value is carried as text whatever DataType says, so the receiver must read DataType to
        /// interpret it.
        /// </summary>
        [DataMember]
        public string Value { get; set; }
        /// <summary>
        /// DataType is free text; the contract places no limit on which type names may appear.
        /// </summary>
        [DataMember]
        public string DataType { get; set; }
    }
}
