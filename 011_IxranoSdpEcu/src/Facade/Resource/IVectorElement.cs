/*
 * Describes a vector element by its resolution, minimum and maximum value, and recommended
 * interval.
 */
namespace Ixrano.Sdp.Ecu.Facade.Resource
{
    public interface IVectorElement
    {
        double Resolution { get; }
        double MinValue { get; }
        double MaxValue { get; }
        IRecommendedInterval RecommendedInterval { get; }
    }
}
