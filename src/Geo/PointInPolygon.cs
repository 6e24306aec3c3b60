/*
 * Result of a point test against a polygon, as Routines2D.CheckIfPointIsInPolygon returns it.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public enum PointInPolygon
    {
        InsidePolygon = 0,
        OnPolygonEdge = 1,
        OutsidePolygon = 2
    }
}
