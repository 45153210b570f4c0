/*
 * Declares periodic IO reading: BeginReadIO takes IO lists grouped by string key, a delegate that
 * receives IO collections, and a frequency, and EndReadIO pairs with it.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.Product.Facade
{
    public delegate void IOFreqAsyncMethodCaller(ICollection<IIO> ios);

    public interface IIOServices
    {
        void BeginReadIO(Dictionary<string, List<IIO>> IOs, IOFreqAsyncMethodCaller asyncCaller, TimeSpan freq);

        void EndReadIO();
    }
}
