/*
 * Models a straight segment between a head and an end Point2D. It builds a default name from its
 * endpoints, gives endpoint access by direction, and offers a bounding box and a point-on-segment
 * test. Reverse swaps the stored endpoints, while GetHeadPoint and GetEndPoint swap them only in
 * what they return.
 */
using Quarovan.WTIStability.Data.Standard;

namespace Quarovan.WTIStability.Data.Geo
{
    public class GeometryCurve : GeometryObject
    {
        private Point2D endPoint;
        private Point2D headPoint;

        public GeometryCurve() {}

        public GeometryCurve(Point2D headPoint, Point2D endPoint)
        {
            this.headPoint = headPoint;
            this.endPoint = endPoint;
        }

        public virtual Point2D HeadPoint
        {
            get
            {
                return headPoint;
            }
            set
            {
                headPoint = value;
            }
        }

        public virtual Point2D EndPoint
        {
            get
            {
                return endPoint;
            }
            set
            {
                endPoint = value;
            }
        }

        public override string Name
        {
            get
            {
                // An explicitly set name wins. Otherwise the name is derived from the trimmed
                // endpoint texts as head-end, so two missing points give just "-".
                if (!string.IsNullOrEmpty(base.Name))
                {
                    return base.Name;
                }

                string aName = "";
                if (HeadPoint != null)
                {
                    aName += HeadPoint.ToString().Trim();
                }
                aName += "-";
                if (EndPoint != null)
                {
                    aName += EndPoint.ToString().Trim();
                }
                return aName;
            }
            set
            {
                base.Name = value;
            }
        }

        public void Reverse()
        {
            // Swaps through the virtual properties, so overrides in subclasses see both
            // assignments.
            Point2D temp = HeadPoint;
            HeadPoint = EndPoint;
            EndPoint = temp;
        }

        /// <summary>
        /// Any direction other than Forward returns the stored end point as the head.
        /// </summary>
        public Point2D GetHeadPoint(CurveDirection aDirection)
        {
            if (aDirection == CurveDirection.Forward)
            {
                return headPoint;
            }
            return endPoint;
        }

        /// <summary>
        /// Mirror of GetHeadPoint: Forward returns the end, and every other direction returns the
        /// head.
        /// </summary>
        public Point2D GetEndPoint(CurveDirection aDirection)
        {
            if (aDirection == CurveDirection.Forward)
            {
                return endPoint;
            }
            return headPoint;
        }

        public override GeometryBounds GetGeometryBounds()
        {
            // Builds a zero-size box at each endpoint and merges them into the segment's envelope.
            // Without both endpoints it has no extent and returns null.
            if (HeadPoint != null && EndPoint != null)
            {
                var headBounds = new GeometryBounds(HeadPoint.X, HeadPoint.X, HeadPoint.Z, HeadPoint.Z);
                var endBounds = new GeometryBounds(EndPoint.X, EndPoint.X, EndPoint.Z, EndPoint.Z);
                return (headBounds + endBounds);
            }
            return null;
        }

        /// <summary>
        /// Indicates whether a specified point exists in this instance.
        /// </summary>
        /// <param name="point">The point to check.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns><c>true</c> if the curve given contains the point given; otherwise <c>false</c></returns>
        public bool ContainsPoint(Point2D point, double tolerance)
        {
            // Both endpoints must exist; only the X and Z of each point are passed on with the
            // tolerance.
            return HeadPoint != null && EndPoint != null &&
                   Routines2D.DoesPointExistInLine(HeadPoint.X, HeadPoint.Z, EndPoint.X, EndPoint.Z,
                                                   point.X, point.Z, tolerance);
        }

        public override string ToString()
        {
            // Replaces the Name-based ToString from GeometryObject, so a curve prints as an empty
            // string.
            return string.Empty;
        }
    }
}
