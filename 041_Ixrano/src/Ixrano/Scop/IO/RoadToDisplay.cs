/*
 * Holds one road's parameters as a mutable struct and builds display text from them: country then
 * name, or, for list boxes, the share of total distance first.
 */
namespace Ixrano.Scop.IO
{
    public struct RoadToDisplay {
        public string Id;
        public string name;
        public string country;
        public double length;
        public double tractionClassForward;
        public double tractionClassBackward;
        public double maxSlope;
        public double minSlope;
        public int numberOfStops;
        public double cruisingSpeed;
        public double startHeight;
        public double endHeight;
        private int surface;
        public int direction;
        public double cruisingSpeedOffset;
        public decimal shareOfTotalDistance;
        public double preRunTime;
        public double stopTime;
        public double idleTime;
        public bool useDefaultCruisingSpeed;
        public double totalVehicleWeight;

        public override string ToString() {
            string s = this.country + ", " + this.name;
            return s;
        }

        public string LbDisplayName {
            get {
                // A share of 12.5 with country A and name B gives "12.5 %, A, B"; the decimal is
                // formatted by the current culture.
                return this.shareOfTotalDistance + " %, " + country + ", " + name;
            }
            
        }

        /// <summary>
        /// Exposes the one private field, surface, with no checks.
        /// </summary>
        public int Surface {
            get { return surface; }
            set { surface = value; }
        }
    }
}
