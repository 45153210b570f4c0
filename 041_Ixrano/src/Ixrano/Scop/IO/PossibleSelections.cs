/*
 * Bundles arrays of road, surface, fuel density, topography, stop frequency and fuel choices with
 * a received flag and an error message, all set directly.
 */
using System.Windows.Forms;

namespace Ixrano.Scop.IO
{
    /// <summary>
    /// Holds a number of different description objects for choice in a Popup-Form
    /// </summary>
    public struct PossibleSelections
    {
        public RoadDescription[] roadDescription;

        public SurfaceDescription[] surfaceDescription;

        public FuelDensityDescription[] fuelDensityDescription;

        public TypeOfTopography[] typeOfTopography;

        public StopFrequency[] stopFrequency;

        public fuelProperties[] fuelDescription;

        /// <summary>
        /// As a struct, every copy gets its own flag and message, while the choice arrays stay
        /// shared by reference.
        /// </summary>
        private bool allInfoRecived;

        private string errorMessage;

        public bool AllInfoRecived
        {
            get { return allInfoRecived; }
            set { allInfoRecived = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
    }
}
