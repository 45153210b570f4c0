using System.Collections.Generic;

namespace Ixrano.Sdp.ResourceFramework
{
    /// <summary>
    /// Reads records of one data source.
    /// </summary>
    public interface IPlcBuilder
    {
        /// <summary>
        /// The record of this type whose Name attribute is name, or null.
        /// </summary>
        IPLC GetPlc(string type, string name);

        List<IPLC> GetPlcs(string type);

        void Close();
    }
}
