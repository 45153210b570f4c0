using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// An extension to the IOReader framework to also enable activation and
    /// reset of the input pins (a.k.a in-pins)
    /// </summary>
    public interface IIOReaderActivator : IIOReader, INotifyPropertyChanged
    {
        /// <summary>
        /// Activate the provided IActivatable instance.
        /// </summary>
        /// <param name="activatable">An IActivatable, i.e. an IO that can be activated</param>
        void Activate(IActivatable activatable);

        /// <summary>
        /// Deactivate the provided IActivatable instance.
        /// </summary>
        /// <param name="activatable">An IActivatable, i.e. an IO that had been earlier activated</param>
        void Deactivate(IActivatable activatable);

        /// <summary>
        /// Reset all 'in-pins' (a.k.a. input pins).
        /// </summary>
        void ResetAllPins();

        /// <summary>
        /// Reset a specific input pin.
        /// </summary>
        /// <param name="ioName">The name of the IO pin (or the IOService) to be reset.</param>
        void ResetPin(string ioName);

        /// <summary>
        /// Gets The Activatables.
        /// </summary>
        ObservableCollection<IActivatable> Activatables { get; }

        /// <summary>
        /// Gets a value indicating whether [activation is enabled].
        /// </summary>
        bool IsActivationEnabled { get; }

        /// <summary>
        /// Event register method if the client want to listen to the Updated event.
        /// </summary>
        event EventHandler<ReadActivateEventArgs> Updated;
    }
}
