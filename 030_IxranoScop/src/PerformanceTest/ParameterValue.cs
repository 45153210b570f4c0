/*
 * Holds one shared constant: a simulation step of 10.
 */
using Ixrano.Scop;

namespace Ixrano.Scop.PerformanceTest
{
    public class ParameterValue
    {
        /// <summary>
        /// AccelerationSim steps rpm by its own local constant of the same value.
        /// </summary>
        public const int ACC_TEST_SIMSTEP = 10;

        public ParameterValue()
        {

        }
    }
}
