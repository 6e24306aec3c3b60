namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// Straight segment from BeginPoint to EndPoint in the XZ plane.
    /// </summary>
    public class Line
    {
        /// <summary>
        /// Creates a line without end points.
        /// </summary>
        public Line() {}

        /// <summary>
        /// Creates the segment from begin to end.
        /// </summary>
        public Line(Point2D begin, Point2D end)
        {
            BeginPoint = begin;
            EndPoint = end;
        }

        /// <summary>
        /// First end of the segment.
        /// </summary>
        public Point2D BeginPoint { get; set; }

        /// <summary>
        /// Second end of the segment.
        /// </summary>
        public Point2D EndPoint { get; set; }

        /// <summary>
        /// The point where this segment and the other cross, or null where they do not.
        /// </summary>
        public Point2D GetIntersectPointXz(Line other)
        {
            Point2D intersectionPoint;
            LineIntersection intersection = Routines2D.DetermineIf2DLinesIntersectStrickly(
                BeginPoint.X, BeginPoint.Z, EndPoint.X, EndPoint.Z,
                other.BeginPoint.X, other.BeginPoint.Z, other.EndPoint.X, other.EndPoint.Z,
                out intersectionPoint);
            return intersection == LineIntersection.Intersects ? intersectionPoint : null;
        }
    }
}
