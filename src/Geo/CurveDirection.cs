/*
 * Names the direction of a curve: unknown, forward or reverse.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public enum CurveDirection
    {
        Unknown = -1,
        Forward = 0,
        Reverse = 1
    }
}
