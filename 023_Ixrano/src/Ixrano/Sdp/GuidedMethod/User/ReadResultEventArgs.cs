/*
 * Carries a read result event: either an updated result without a path, or no result with the
 * chart's target file path.
 */
using System;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public class ReadResultEventArgs : EventArgs
    {
        public ReadResultEventArgs(ReadResult result, string diagramFilePath)
        {
            Result = result;
            DiagramFilePath = diagramFilePath;
        }

        public ReadResult Result { get; private set; }

        public string DiagramFilePath { get; private set; }
    }
}
