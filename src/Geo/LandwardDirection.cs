/*
 * Tells whether the landward direction runs along positive or negative X.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public enum LandwardDirection
    {
        PositiveX = 0,
        NegativeX = 1,
    }
}
