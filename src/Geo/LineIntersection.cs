/*
 * Outcome of a line intersection test: none, intersecting or parallel.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public enum LineIntersection
    {
        NoIntersection = 0,
        Intersects = 1,
        Parallel = 2
    }
}
