/*
 * Carries one IO record event: RecordUpdated sends an IO service with its latest value and no
 * path, while SaveDiagram sends no service, zero and the file path.
 */
using System;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public class IORecordSessionEventArgs : EventArgs
    {
        public IORecordSessionEventArgs(IIOService ioService, double value, string diagramFilePath)
        {
            IOService = ioService;
            Value = value;
            DiagramFilePath = diagramFilePath;
        }

        public IIOService IOService { get; private set; }

        public double Value { get; private set; }

        public string DiagramFilePath { get; private set; }
    }
}
