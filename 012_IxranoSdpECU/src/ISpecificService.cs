/*
 * Declares a specific service with input and output arguments, value texts and a native pointer.
 * It also declares an activator that collects such services for one server and can start or stop
 * reading them or activate one of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ECU
{
    public interface ISpecificService
    {
        string NamePresentation { get; set; }
		string RequestName { get; set; }
        string IOName { get; }
        string Type { get; set; }
        string InputValue { get; set; }
        string Value { get; set; }
        string PhysicalQuantity { get; set; }
        
		bool IsOmittedForDemo { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        ICollection<ICommandArgument> Inputs { get; set; }
        ICommandArgument Input { get; }

        ICollection<ICommandArgument> Outputs { get; set; }
        double HighestOutputMaxValue { get; }
        double LowestOutputMinValue { get; }
        ICommandArgument Output { get; }

        IntPtr NativePtr { get; }
    }

    public interface ISpecificServiceReaderActivator
    {
        /// <summary>
        /// One overload builds an entry from a name, a type and a result index; the other adds an
        /// existing ISpecificService object.
        /// </summary>
        void Add(String name, String type, int indexInResult);
        void Add(ISpecificService specificService);
        
        void StartReading();
        void StopReading();

        void Activate(ISpecificService service);
        
        IServer Server { get; }
        ICollection<ISpecificService> SpecificServices { get; }
    }
}
