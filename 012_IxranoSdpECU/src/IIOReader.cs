using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// IIOReader can read a sub set of the IOs from the ECU, and enables clients to 
    /// select one or more IIOServices and assign them to any regular CAN input or output 
    /// pins on the ECU. Clients can also register for the ReadRequestPerformed events 
    /// that is performed for each IIOSerivce with. 
    /// </summary>
    public interface IIOReader : IDisposable
    {
        /// <summary>
        /// Add an IIOService to be ready later with an association to
        /// a certain input or output pin.
        /// </summary>
        /// <param name="s">An new IIOService to be read from the ECU at a certain CAN pin.</param>
        /// <param name="CANaddress">The associated CAN address to be read at.</param>
        void Add(IIOService s, string CANaddress);

        /// <summary>
        /// Add more than 1 IO to read without any CAN association.
        /// </summary>
        /// <param name="ioServiceNames">The IO Services to read. The IOReader object will make the CAN address association.</param>
        void Add(ICollection<string> ioServiceNames);

        /// <summary>
        /// Add a new IOService to read without a CAN association. 
        /// The IOReader will take of the assocaition.
        /// </summary>
        /// <param name="ioServiceName">The name of an IO service to be read from the ECU.</param>
        /// <param name="CANaddress">The CAN pin to read.</param>
        void Add(string ioServiceName, string CANaddress);

        /// <summary>
        /// Starts to read all client added IOServices.
        /// </summary>
        void StartReading();

        /// <summary>
        /// Stops reading all the added IOService from the ECU.
        /// </summary>
        void StopReading();

        /// <summary>
        /// Get flag that says if this IIOReader is currently working with IOs or not.
        /// </summary>
        bool IsReading { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has servers (Activatables).
        /// </summary>
        bool HasActivatables { get; set; }

        /// <summary>
        /// The server given to the factory that created this reader.
        /// </summary>
        IServer Server { get; }
        
        /// <summary>
        /// The IIOServices that is currently read for client.
        /// </summary>
        ICollection<IIOService> IOServices { get; }

        /// <summary>
        /// An event register calss for the subscriber (client) to attach to 
        /// when wanting to listen to a PIN reading event (if the IOService's CAN address).
        /// </summary>
        event EventHandler<ReadRequestEventArgs> ReadRequestPerformed;
    }
}
