/*
 * Contract for objects with a boxed native value, a Refresh call and a change event.
 */
using System;

namespace Ixrano.Sdp.ScommWrapper
{
    internal interface IIcsBase
    {
        event EventHandler WasModified;
        void Refresh();

        ValueType NativeSops { get; }
    }
}
