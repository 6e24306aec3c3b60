namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// Geometry routines on coordinates given as {x, z} arrays.
    /// </summary>
    public static class GeometryData
    {
        /// <summary>
        /// True where the segment line1P1-line1P2 crosses the segment line2P1-line2P2; the crossing
        /// is then written to intersection[0] (x) and intersection[1] (z).
        /// </summary>
        public static bool CheckIfIntersect(double[] line1P1, double[] line1P2, double[] line2P1, double[] line2P2,
                                            ref double[] intersection)
        {
            Point2D point;
            if (Routines2D.DetermineIf2DLinesIntersectStrickly(line1P1[0], line1P1[1], line1P2[0], line1P2[1],
                                                               line2P1[0], line2P1[1], line2P2[0], line2P2[1],
                                                               out point) != LineIntersection.Intersects)
            {
                return false;
            }

            intersection[0] = point.X;
            intersection[1] = point.Z;
            return true;
        }
    }
}
