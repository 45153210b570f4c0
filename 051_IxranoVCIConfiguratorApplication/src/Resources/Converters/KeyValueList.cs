using System.Collections.Generic;

namespace Ixrano.VCIConfigurator.Application.Resources.Converters
{
    /// <summary>
    ///   This is a dictionary to use in Xaml.
    /// </summary>
    public class KeyValueList : Dictionary<string, string>
    {
    }
}
