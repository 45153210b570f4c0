/*
 * Bounds a recommended interval by a minimum and a maximum double value.
 */
namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    public interface IRecommendedInterval
    {
        double MinValue { get; }
        double MaxValue { get; }
    }
}
