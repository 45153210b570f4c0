/*
 * One server as seen by clients: identity fields, an ECU reset, its IO, property, operational
 * data, SOPS and specific-function handlers, identification, and thread control with a WorkerReady
 * event.
 */
using Ixrano.Sdp.Ecu.Enterprise;
using Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpServer
    {
        event WorkerReadyEventHandler WorkerReady;
        void Release();
        void Dispose();

        string CanAddress { get; }
        bool IsInBoot { get; }
        string ServerName { get; }
        string EcuName { get; }
        string FamilyName { get; }

        long ResetEcu(ResetTypes resetType);

        IIOHandling IOHandling { get; }
        IPropertiesHandling PropertiesHandling { get; }
        IOperationalDataHandling OperationalDataHandling { get; }
        ISopsHandling SopsHandling { get; }
        SpecificFunctionHandling SpecificFunctionHandling { get; }
        Identification Identification { get; }

        IServer Resource { get; }

        /// <summary>
        /// This overload receives IO resource descriptions keyed by string; the parameterless
        /// overload below receives none.
        /// </summary>
        void StartServerThread(System.Collections.Generic.Dictionary<string, Resource.IIO> ioDict);
        void StartServerThread();

        void ResumeThread();
        void SuspendThread();
        bool NotSparePartAdapted { get; set; }

        string ToString();
    }
}
