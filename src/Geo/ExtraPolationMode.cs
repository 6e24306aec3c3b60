/*
 * Names the two extrapolation modes: Beyond and Horizontal.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public enum ExtraPolationMode
    {
        Beyond,
        Horizontal,
    }
}
