using System;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// A MIO resembles an IO wrapper in native c++ for
    /// the ECU framework.
    /// </summary>
    public interface IIO
    {
        /// <summary>
        /// Name identifies the IO, NamePresentation is for display and ServerName tells which
        /// server owns it.
        /// </summary>
        string Name { get; set; }

        string ScommId { get; set; }

        string NamePresentation { get; set; }

        /// <summary>
        /// Type and PhysicalQuantity are free-form strings.
        /// </summary>
        string Type { get; set; } 

        string PhysicalQuantity { get; set; }

        string ServerName { get; set; } 
    }
}
