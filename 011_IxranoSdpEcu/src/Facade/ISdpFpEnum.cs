/*
 * Enumerated form of ISdpFp: the current value as text and as a discrete value, the default, and
 * the allowed discrete values.
 */
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface ISdpFpEnum : ISdpFp
    {
        string Value { get; }
        IDiscreteValue CurrentValue { get; }
        string DefaultValue { get; }
        ICollection<IDiscreteValue> ValidDiscreteValues { get; }
    }
}
