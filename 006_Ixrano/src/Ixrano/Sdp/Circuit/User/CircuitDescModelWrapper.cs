using System;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Circuit.User
{
    /// <summary>
    /// Model wrapper of the circuit description view.
    /// </summary>
    public class CircuitDescModelWrapper : ModelWrapper
    {
        /// <summary>
        /// Reads the texts of the circuit (a native Circuit2::CircuitEntities::Circuit) the event
        /// carries, with its IOs.
        /// </summary>
        public unsafe CircuitInfo CircuitSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            Circuit2.CircuitEntities.Circuit* circuit = (Circuit2.CircuitEntities.Circuit*)e.Value;
            CircuitInfo info = new CircuitInfo();
            info.NamePresentation = Module1.ToManagedString(Module1.GetCircuitName(circuit));
            info.PurposePresentation = Module1.ToManagedString(Module1.GetCircuitPurpose(circuit));
            info.FunctionDescriptionPresentation = Module1.ToManagedString(Module1.GetCircuitFunctionDescription(circuit));
            info.SpecificationPresentation = Module1.ToManagedString(Module1.GetCircuitSpecification(circuit));
            for (int i = 0; i < Module1.GetCircuitIOCount(circuit); i++)
            {
                NameAndDescription io = new NameAndDescription();
                io.NamePresentation = Module1.ToManagedString(Module1.GetCircuitIOName(circuit, i));
                io.Description = Module1.ToManagedString(Module1.GetCircuitIODescription(circuit, i));
                info.IONameAndDescriptions[io.NamePresentation] = io;
            }
            return info;
        }

        /// <summary>
        /// Hands the print of the shown description to the native model.
        /// </summary>
        public unsafe void PrintCircuitDescription()
        {
            Module1.PrintCircuitDescription((Circuit2.User2.CircuitDescModel*)_receiver);
        }
    }
}
