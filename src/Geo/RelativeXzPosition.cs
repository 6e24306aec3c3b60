/*
 * Position of a point relative to a line in XZ space: on, above, below or beyond.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public enum RelativeXzPosition
    {
        OnGeometricLine = 0,
        AboveGeometricLine = 1,
        BelowGeometricLine = 2,
        BeyondGeometricLine = 3
    }
}
