namespace Quarovan.WTIStability.Data.Geo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Quarovan.WTIStability.Data.Standard;

    /// <summary>
    /// class for a 2D geometry point string
    /// </summary>
    public class GeometryPointString : GeometryObject
    {
        /// <summary>
        /// Positions closer than this are treated as the same in every x or z comparison in this
        /// class, both for snapping to a point and for de-duplicating intersections.
        /// </summary>
        private const double epsilon = 0.001; // 0.001 m is more or less the minimum resolution we
                                              // can work with in WTI

        private double frozenMaxZ = double.NaN; // store max z as a frozen value

        /// <summary>
        /// Points is the persisted list and calcPoints the working copy; SyncCalcPoints and
        /// SyncPoints copy one into the other, and nothing keeps them in step automatically.
        /// </summary>
        private readonly List<GeometryPoint> points = new List<GeometryPoint>();

        // Calculation points
        protected readonly List<Point2D> calcPoints = new List<Point2D>();

        private bool isFrozen; // if this operation (Freeze()) has been done then all
                                  // analysis on this geometry can be done without having to be
                                  // recalculated all the time

        // The following two variables are used to make routines more efficient. Generally
        // we first sort the collection, and stop searching when happened upon the first point that is
        // too large (X ascending)or too low (Zdescending). If there are NaN values in X, we cannot do that
        // however.
        //
        // Note that most probable this will and should never happen
        // since we never change the initial state of the collection (only make derived ones, which we won't sort)
        // but we have not catered for every possibility.
        private bool hasNaNx;

        // a variant on CalcPoints that is sorted in x-ascending order
        private List<Point2D> sortedPoints;

        /// <summary>
        /// access to the points in the string as doubles. Will have less precedence than Points
        /// </summary>
        public virtual List<Point2D> CalcPoints
        {
            get
            {
                return this.calcPoints;
            }
        }

        /// <summary>
        /// Freeze a PointString (after analysis has been executed).
        /// </summary>
        public void Freeze()
        {
            if (!this.isFrozen)
            {
                // The sorted snapshot is a separate list, so calcPoints keeps its original order
                // for the order-dependent routines below.
                this.sortedPoints = new List<Point2D>(this.calcPoints.Count);
                foreach (Point2D point in this.calcPoints)
                {
                    this.sortedPoints.Add(point);
                    // One NaN x makes the sorted order unreliable, so GetMinX and GetMaxX then
                    // fall back to a full scan.
                    this.hasNaNx |= double.IsNaN(point.X);
                    // The first point seeds the maximum, because Math.Max with a NaN seed would
                    // stay NaN.
                    this.frozenMaxZ = double.IsNaN(this.frozenMaxZ) ? point.Z : Math.Max(this.frozenMaxZ, point.Z);
                }

                // Sort relies on the ordering Point2D defines, and GetMinX and GetMaxX read the
                // first and last entries as the smallest and largest x.
                this.sortedPoints.Sort();
            }

            // Freezing happens once; calcPoints changes made afterwards are not seen by GetMaxX,
            // GetMinX or GetMaxX's frozen value until a new instance is frozen.
            this.isFrozen = true;
        }

        /// <summary>
        /// Access to a point in the Point String
        /// </summary>
        [Validate]
        public virtual IList<GeometryPoint> Points
        {
            get
            {
                return this.points;
            }
        }

        /// <summary>
        /// Access to a point in the point string
        /// </summary>
        /// <param name = "index">point number</param>
        /// <returns>The selected point</returns>
        public Point2D this[int index]
        {
            get
            {
                return this.calcPoints[index];
            }
        }

        /// <summary>
        /// Return the number of points in the string
        /// </summary>
        public int Count
        {
            get
            {
                return this.calcPoints.Count;
            }
        }

        /// <summary>
        /// Create a copy of a point string
        /// </summary>
        /// <returns>A clone of the current GeometryPointString</returns>
        public virtual GeometryPointString Clone()
        {
            var pointString = new GeometryPointString();
            // Points is cleared after CloneProperties so the clone holds only the deep-copied
            // points added below.
            this.CloneProperties(pointString);

            pointString.Points.Clear();

            foreach (GeometryPoint point in this.Points)
            {
                pointString.Points.Add(new GeometryPoint(point));
            }

            // The clone's calcPoints are rebuilt from the copied Points, so calculation-only edits
            // on this instance that were never synced are not carried over.
            pointString.SyncCalcPoints();

            return pointString;
        }

        /// <summary>
        /// retrieve the z of the lowest point in the string
        /// </summary>
        /// <returns>returns minimum z. (NaN if no points)</returns>
        public double GetMinZ()
        {
            return this.CalcPoints.Any() ? this.CalcPoints.Min(p => p.Z) : double.NaN;
        }

        /// <summary>
        /// get the z of the highest point in the string
        /// </summary>
        /// <returns>maximum z. (NaN if no points)</returns>
        public double GetMaxZ()
        {
            // While frozen this returns the value captured by Freeze, even if calcPoints has
            // changed since.
            if (this.isFrozen)
            {
                return this.frozenMaxZ;
            }

            return this.CalcPoints.Any() ? this.CalcPoints.Max(p => p.Z) : double.NaN;
        }

        /// <summary>
        /// get the x of the leftmost point in the string
        /// </summary>
        /// <returns>minimum x. (NaN if no points)</returns>
        public double GetMinX()
        {
            // The Count check keeps a frozen empty string from indexing an empty list; it then
            // drops through and returns NaN.
            if (this.isFrozen && !this.hasNaNx && this.sortedPoints.Count > 0)
            {
                return this.sortedPoints[0].X; // this will only be reused when there are no NaN values in X
            }

            // NaN x values are skipped, so the result is NaN only when no point has a valid x.
            if (!this.CalcPoints.Any(p => !double.IsNaN(p.X)))
            {
                return double.NaN;
            }

            return this.CalcPoints.Where(p => !double.IsNaN(p.X)).Min(p => p.X);
        }

        /// <summary>
        /// retrieve the x of the rightmost point in the string
        /// </summary>
        /// <returns>returns the maximum x. (NaN if no points)</returns>
        public double GetMaxX()
        {
            if (this.isFrozen && !this.hasNaNx && this.sortedPoints.Count > 0)
            {
                return this.sortedPoints[this.sortedPoints.Count - 1].X; // this will only be reused when there are no NaN values in X
            }

            if (!this.CalcPoints.Any(p => !double.IsNaN(p.X)))
            {
                return double.NaN;
            }

            return this.CalcPoints.Where(p => !double.IsNaN(p.X)).Max(p => p.X);
        }

        /// <summary>
        /// retrieve the z (at surface level) located at the given x-coordinate
        /// </summary>
        /// <param name="x">x-coordinate</param>
        /// <returns>z-value</returns>
        public double GetZAtUnsortedX(double x)
        {
            if (this.calcPoints.Count > 0)
            {
                // A vertical probe from the highest to the lowest point of the string is crossed
                // by every segment that spans x, whatever order the points are in.
                var beginPoint = new Point2D { X = x, Z = this.GetMaxZ() };
                var endPoint = new Point2D { X = x, Z = this.GetMinZ() };
                var line = new Line(beginPoint, endPoint);
                // A flat string gives a zero-length probe, so it is stretched 1 m up and down to
                // still meet the segments. Example: all z at 2.0 gives a probe from 3.0 down to
                // 1.0.
                if (Math.Abs(line.BeginPoint.Z - line.EndPoint.Z) < epsilon)
                {
                    line.BeginPoint.Z += 1.0;
                    line.EndPoint.Z -= 1.0;
                }

                var intersectionPoints = this.IntersectionPointsXzWithLineXz(line);

                if (intersectionPoints.Count != 0)
                {
                    // Where several segments cross x, the highest crossing is taken as the surface
                    // level.
                    return intersectionPoints.Max(gp => gp.Z);
                }

                double z;
                // When no segment meets the probe, the z of the first or last point is used as a
                // constant beyond the ends.
                if (this.DoConstantExtrapolationXz(x, out z))
                {
                    return z;
                }
            }

            return double.NaN;
        }

        /// <summary>
        /// Access to the waterlevel at a certain x value
        /// </summary>
        /// <param name="x">The x-coordinate</param>
        /// <returns>the z value</returns>
        public virtual double GetZatX(double x)
        {
            double z;
            // Outside the string, at or before the first x or past the last x, the end z is
            // returned unchanged rather than extrapolated along the end slope.
            if (this.calcPoints.Any() && this.DoConstantExtrapolationXz(x, out z))
            {
                return z;
            }

            // This assumes x ascends along calcPoints; the first segment that contains x wins.
            for (var i = 0; i < this.calcPoints.Count - 1; i++)
            {
                var current = this.calcPoints[i];
                var next = this.calcPoints[i + 1];
                double distanceToCurrent = x - current.X;
                double distanceToNext = next.X - x;
                // Within epsilon of a vertex, that vertex's z is returned without interpolating.
                if (Math.Abs(distanceToCurrent) < epsilon)
                {
                    return current.Z;
                }

                if (Math.Abs(distanceToNext) < epsilon)
                {
                    return next.Z;
                }

                if (distanceToCurrent >= 0.0 && distanceToNext >= 0.0)
                {
                    // fraction is the part of the way from current to next. Example: x = 2 on the
                    // segment (0, 10) to (4, 18) gives fraction = 0.5 and z = 14.
                    var fraction = distanceToCurrent / (distanceToCurrent + distanceToNext);
                    return (1.0 - fraction) * current.Z + fraction * next.Z;
                }
            }

            return double.NaN;
        }

        /// <summary>
        /// Access to a point on a linear surface
        /// </summary>
        /// <param name="x">The x-coordinate</param>
        /// <param name="i">index of the last known segment</param>
        /// <returns>the z value</returns>
        public virtual double GetZatX(double x, ref int i)
        {
            // i carries the segment index between calls, so a caller walking x upwards can resume
            // where the last call ended; it is left on the segment that held x.
            while (i < this.calcPoints.Count - 1)
            {
                var current = this.calcPoints[i];
                double distanceToCurrent = x - current.X;
                var next = this.calcPoints[i + 1];
                double distanceToNext = next.X - x;

                // An x at or before the current point, within epsilon, snaps to the current z.
                if (distanceToCurrent < epsilon)
                {
                    return current.Z;
                }

                if (distanceToNext >= epsilon)
                {
                    double fraction = distanceToCurrent / (distanceToCurrent + distanceToNext);
                    return (1.0 - fraction) * current.Z + fraction * next.Z;
                }

                // Past the end of the last segment, the z of the last point is returned.
                if (i + 1 == this.calcPoints.Count - 1)
                {
                    return next.Z;
                }

                ++i;
            }

            return double.NaN;
        }

        /// <summary>
        /// Access to a point on a linear surface or a PhreaticLine
        /// </summary>
        /// <param name="x">The x-coordinate</param>
        /// <returns>a list of z values</returns>
        public List<double> GetAllZatXForLine(double x)
        {
            return this.GetAllZatX(x, false);
        }

        /// <summary>
        /// Access to a point on a linear surface including closing points for closed surface
        /// </summary>
        /// <param name="x">The x-coordinate</param>
        /// <returns>a list of z values</returns>
        public List<double> GetAllZatXForSurface(double x)
        {
            // The closing segment from the last point back to the first is included as well.
            return this.GetAllZatX(x, true);
        }

        /// <summary>
        /// retrieve the x (at intersection) located at the given z-coordinate
        /// </summary>
        /// <param name="z">z-coordinate</param>
        /// <param name="xmin">The minimum value (defaults to double.MinValue)</param>
        /// <returns>x-value</returns>
        public double GetXatZ(double z, double xmin = double.MinValue)
        {
            return this.GetXatZStartingAt(0, z, xmin);
        }

        /// <summary>
        /// retrieve the x (at intersection) located at the given z-coordinate
        /// </summary>
        /// <param name="start">Index to start with.</param>
        /// <param name="z">z-coordinate</param>
        /// <param name="xmin">The minimum value (defaults to double.MinValue)</param>
        /// <returns>x-value</returns>
        public double GetXatZStartingAt(int start, double z, double xmin = double.MinValue)
        {
            // Segments are scanned in string order, and the first crossing with x strictly greater
            // than xmin is returned. NaN means there is no such crossing.
            for (var i = start; i < this.calcPoints.Count - 1; i++)
            {
                var current = this.calcPoints[i];
                var next = this.calcPoints[i + 1];
                // A segment with an end within epsilon of z counts as crossing.
                if (!IsSegmentNotCrossingZ(z, current, next))
                {
                    double x = GetXIntersectingZ(z, current, next);
                    if (x > xmin)
                    {
                        return x;
                    }
                }
            }

            return double.NaN;
        }

        /// <summary>
        /// Returns the points where the points of the current instance intercept the line defined by its x-coordinate
        /// </summary>
        /// <param name="x">The X coordinate value</param>
        /// <returns>A collection of points that intercept the X coordinate</returns>
        public IEnumerable<Point2D> GetPointsAtX(double x)
        {
            return from Point2D point in this.calcPoints
                   where point.X.AlmostEquals(x, epsilon)
                   select point;
        }

        /// <summary>
        /// Returns the point with the specified coordinates
        /// </summary>
        /// <param name="x">The X coordinate value</param>
        /// <param name="z">The Z coordinate value</param>
        /// <returns>The desired point, or null if none was found</returns>
        public Point2D GetPointAt(double x, double z)
        {
            return this.calcPoints.FirstOrDefault(point => point.X.AlmostEquals(x, epsilon) && point.Z.AlmostEquals(z, epsilon));
        }

        /// <summary>
        /// The virtual or overridden method to remove or add a GeometryPointString
        /// to a GeometryPointString or GeometrySurface
        /// </summary>
        /// <param name="aPoint">GeometryPointString to add or remove</param>
        /// <param name="aToAdd">determines if the GeometryPointString has to be added or removed</param>
        /// <param name="aIndex">the position to insert at when adding</param>
        public virtual void AddOrRemoveListObject(object aPoint, bool aToAdd, int aIndex)
        {
            var point = aPoint as GeometryPoint;
            if (point == null)
            {
                return;
            }

            if (aToAdd)
            {
                // Insert throws when aIndex is outside 0..Count.
                this.Points.Insert(aIndex, point); // add on right place
            }
            else
            {
                if (this.Points.Contains(point))
                {
                    this.Points.Remove(point);
                }
            }
        }

        /// <summary>
        /// Calculate the point where the point-string and the line intersects
        /// </summary>
        /// <param name = "line">An intersecting line</param>
        /// <returns>the intersection point</returns>
        public IList<Point2D> IntersectionPointsXzWithLineXzWithAllPoints(Line line)
        {
            return this.IntersectionPointsWithLineCore(line, true);
        }

        /// <summary>
        /// Calculate the point where the point-string and the line intersects with the possibility to exclude
        /// </summary>
        /// <param name = "line">An intersecting line</param>
        /// <returns>the intersection point</returns>
        private IList<Point2D> IntersectionPointsXzWithLineXz(Line line)
        {
            return this.IntersectionPointsWithLineCore(line, false);
        }

        /// <summary>
        /// method to determine intersection of a line with a closed string.
        /// </summary>
        /// <param name = "line">an intersecting line</param>
        /// <returns>the intersection point</returns>
        private IList<Point2D> IntersectionPointsXzClosedStringWithLineXz(Line line)
        {
            // Determine the intersection point or points of the line with the surface line
            var intersectionPoints = this.IntersectionPointsXzWithLineXz(line);

            // The closing segment from the last point to the first is added after the open
            // segments, and it is de-duplicated against their results.
            if (this.calcPoints.Count > 0)
            {
                // Make the last point first point so collection is complete
                DoIntersectAndAddToCollection(
                    line,
                    this.calcPoints[this.calcPoints.Count - 1],
                    this.calcPoints[0],
                    intersectionPoints,
                    false);
            }

            return intersectionPoints;
        }

        /// <summary>
        /// Calculate the point or points where the two surfaces intercept
        /// </summary>
        /// <param name = "list">List to intersect the point string with</param>
        /// <returns>An intersecting point (can be null)</returns>
        public IList<Point2D> ClosedGeometryIntersectionXzPointsWithGeometryPointList(IList<Point2D> list)
        {
            return this.IntersectWithPointsListCore(list, true);
        }

        /// <summary>
        /// Determine the intersecting points between a closed point string and a line.
        /// </summary>
        /// <param name = "list">A GeometryPointList to intersect the current instance with</param>
        /// <returns>A collection of all intersection points</returns>
        private List<Point2D> IntersectionXzPointsWithGeometryPointList(IList<Point2D> list)
        {
            return this.IntersectWithPointsListCore(list, false);
        }

        /// <summary>
        /// Intersection of current string with another
        /// </summary>
        /// <param name="externalSurface">The surface to intersect with.</param>
        /// <returns>list of intersection points.</returns>
        public List<Point2D> IntersectionXzPointsWithGeometryString(GeometryPointString externalSurface)
        {
            return this.IntersectionXzPointsWithGeometryPointList(externalSurface.CalcPoints);
        }

        /// <summary>
        /// Method to sort the calculation-points
        /// </summary>
        public virtual void SortPointsByXAscending()
        {
            // This sorts calcPoints in place; Points stays in its old order until SyncPoints is
            // called.
            this.calcPoints.Sort();
        }

        /// <summary>
        /// Get a part of the given string between begin and end
        /// </summary>
        /// <param name = "begin">Begin x-values part</param>
        /// <param name = "end">End x-values part</param>
        /// <returns>New part of the pointstring</returns>
        public GeometryPointString GetPart(double begin, double end)
        {
            var result = new GeometryPointString();
            var begintoggle = false;
            var endtoggle = false;
            var index = 0;

            while (index < this.calcPoints.Count)
            {
                // The first toggle turns on at the first point with x at or past begin minus
                // epsilon. The second toggle, checked from the next point on, turns copying off at
                // the first point with x at or past end minus epsilon.
                if (!begintoggle && !endtoggle)
                {
                    // Let de x coord van de punten bepalen of het punt binnen den boot valt.
                    begintoggle = this.calcPoints[index].X >= begin - epsilon;
                }
                else
                {
                    endtoggle = this.calcPoints[index].X >= end - epsilon;
                    if (endtoggle)
                    {
                        begintoggle = false;
                    }
                }

                if (begintoggle)
                {
                    result.calcPoints.Add(this.calcPoints[index]);
                }

                ++index;
            }

            // The end points are interpolated on this string, so begin or end outside its range
            // gets the constant end z.
            var firstPoint = new Point2D(begin, this.GetZatX(begin));
            var lastPoint = new Point2D(end, this.GetZatX(end));

            // add extreme values
            if (result.calcPoints.Count == 0)
            {
                result.calcPoints.Add(firstPoint);
                result.calcPoints.Add(lastPoint);
            }

            // add end point extreme value when first point not the same as requested
            if (!result.calcPoints[0].LocationEquals(firstPoint))
            {
                result.calcPoints.Insert(0, firstPoint);
            }

            // add end point extreme value when last point not the same as requested
            if (!result.calcPoints[result.calcPoints.Count - 1].LocationEquals(lastPoint))
            {
                result.calcPoints.Add(lastPoint);
            }

            // The part's Points are rebuilt from its calcPoints; this instance is left as it is.
            result.SyncPoints();

            return result;
        }

        /// <summary>
        /// Remove points with equal x- and z-coordinates
        /// </summary>
        public void CondensePoints()
        {
            // The loop runs backwards so RemoveAt does not shift points that are still to be
            // compared; only adjacent duplicates are removed.
            for (var i = this.calcPoints.Count - 1; i > 0; i--)
            {
                if (this.calcPoints[i].LocationEquals(this.calcPoints[i - 1]))
                {
                    this.calcPoints.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes all points that are on a straight line in the actual geometry.
        /// </summary>
        public void RemoveUnnecessaryPoints()
        {
            // A repeated point would make a segment of zero length, so its slope would be 0/0 =
            // NaN and would never compare equal.
            this.CondensePoints(); // we must condense first because else we wont be able to remove secuences

            // Store the points from the loop in a new loop until it is complete
            for (var i = this.calcPoints.Count - 2; i >= 1; i--)
            {
                // Calculate the parameters
                double longitudinalCurrent = (this.calcPoints[i].Z - this.calcPoints[i - 1].Z) / (this.calcPoints[i].X - this.calcPoints[i - 1].X);
                double longitudinalNext = (this.calcPoints[i + 1].Z - this.calcPoints[i].Z) / (this.calcPoints[i + 1].X - this.calcPoints[i].X);

                // The middle point is dropped when both segments have the same slope. Example: (0,
                // 0), (1, 1), (2, 2) removes (1, 1).
                if (Routines2D.AreEqual(longitudinalCurrent, longitudinalNext, 1e-10))
                {
                    this.calcPoints.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Gets the bounds that define the left, right, top and bottom coordinates of the current instance
        /// </summary>
        /// <returns>A GeometryBound containing the spatial bounds of the current instance</returns>
        public override GeometryBounds GetGeometryBounds()
        {
            // Bounds come from Points; when it is empty, it is first filled from calcPoints, and
            // null is returned only when both are empty.
            if (!this.Points.Any())
            {
                this.SyncPoints();

                if (!this.Points.Any())
                {
                    return null;
                }
            }

            // The first point's bounds seed the result, and the other points widen it.
            GeometryBounds result = this.Points[0].GetGeometryBounds();

            for (var i = 1; i < this.Points.Count; i++)
            {
                GeometryPoint point = this.Points[i];

                result.Left = Math.Min(result.Left, point.X);
                result.Right = Math.Max(result.Right, point.X);
                result.Top = Math.Max(result.Top, point.Z);
                result.Bottom = Math.Min(result.Bottom, point.Z);
            }

            return result;
        }

        /// <summary>
        /// Determine whether we are in an extrapolated segment (outside the boundaries
        /// of the string)
        /// </summary>
        /// <param name="x">x value.</param>
        /// <param name="z">z-value</param>
        /// <returns>extrapolated or not</returns>
        private bool DoConstantExtrapolationXz(double x, out double z)
        {
            if (this.calcPoints.Count > 0)
            {
                Point2D first = this.calcPoints[0];
                // The first x counts as inside the constant region up to epsilon, but the last x
                // is only outside when strictly beyond it.
                if (x < first.X || Math.Abs(x - first.X) < epsilon)
                {
                    z = first.Z;
                    return true;
                }

                Point2D last = this.calcPoints[this.calcPoints.Count - 1];
                if (x > last.X)
                {
                    z = last.Z;
                    return true;
                }
            }

            z = double.NaN;
            return false;
        }

        /// <summary>
        /// Access to a point on a linear surface or a PhreaticLine
        /// </summary>
        /// <param name = "x">The x-coordinate</param>
        /// <param name = "asSurface">if true then the last point will also be considered a closing point of the surface</param>
        /// <returns>a list of z values</returns>
        private List<double> GetAllZatX(double x, bool asSurface)
        {
            var result = new List<double>();

            // With a single point there is no segment, so the point only counts when x is within
            // epsilon of it.
            if (this.calcPoints.Count == 1 && Math.Abs(this.calcPoints[0].X - x) < epsilon)
            {
                result.Add(this.calcPoints[0].Z);
            }

            var upperBound = this.calcPoints.Count - 1;

            if (asSurface)
            {
                upperBound = this.calcPoints.Count;
            }

            for (var i = 0; i < upperBound; i++)
            {
                Point2D current, next;

                if (i == this.calcPoints.Count - 1)
                {
                    // closing segment: connect the last point back to the first point
                    current = this.calcPoints[i];
                    next = this.calcPoints[0];
                }
                else
                {
                    // in all remaining circumstances, just deal with the normal situation
                    current = this.calcPoints[i];
                    next = this.calcPoints[i + 1];
                }

                double distanceToCurrent = x - current.X;
                double distanceToNext = next.X - x;

                var used = false;

                // When x falls on a shared vertex, its z is added by both neighbouring segments;
                // Distinct removes the exact duplicates.
                if (Math.Abs(distanceToCurrent) < epsilon)
                {
                    result.Add(current.Z);
                    used = true;
                }

                if (Math.Abs(distanceToNext) < epsilon)
                {
                    result.Add(next.Z);
                    used = true;
                }

                if (!used)
                {
                    if (distanceToCurrent > 0.0 && distanceToNext > 0.0)
                    {
                        var fraction = distanceToCurrent / (distanceToCurrent + distanceToNext);
                        result.Add((1.0 - fraction) * current.Z + fraction * next.Z);
                    }

                    // This covers segments drawn right to left, which the closing segment of a
                    // surface often is.
                    if (distanceToCurrent < 0.0 && distanceToNext < 0.0)
                    {
                        var fraction = distanceToNext / (distanceToNext + distanceToCurrent);
                        result.Add((1.0 - fraction) * next.Z + fraction * current.Z);
                    }
                }
            }

            return result.Distinct().ToList();
        }

        /// <summary>
        /// Calculate whether a segment crosses the boundary defined by z
        /// </summary>
        /// <param name = "z">z</param>
        /// <param name = "current">The current point</param>
        /// <param name = "next">The next point</param>
        /// <returns>True when both points lie strictly on the same side of z</returns>
        private static bool IsSegmentNotCrossingZ(double z, Point2D current, Point2D next)
        {
            if (double.IsNaN(z))
            {
                return true;
            }

            double dz = Math.Abs(current.Z - z);
            double dzNext = Math.Abs(next.Z - z);

            var currentSign = dz < epsilon ? 0 : Math.Sign(current.Z - z);
            var nextSign = dzNext < epsilon ? 0 : Math.Sign(next.Z - z);

            // Only when both ends are strictly above z, or both strictly below, is the segment not
            // crossing; touching within epsilon counts as crossing, and a NaN z matches nothing.
            return currentSign == nextSign && currentSign != 0;
        }

        /// <summary>
        /// Calculate the x location where a segment intersects when (on the boundary defined by z)
        /// </summary>
        /// <param name = "z">z</param>
        /// <param name = "current">The current point</param>
        /// <param name = "next">The next point</param>
        /// <returns>x location of intersection</returns>
        private static double GetXIntersectingZ(double z, Point2D current, Point2D next)
        {
            double dz = Math.Abs(current.Z - z);
            if (dz < epsilon)
            {
                return current.X;
            }

            double dzNext = Math.Abs(next.Z - z);
            if (dzNext < epsilon)
            {
                return next.X;
            }

            // fraction is measured from current. Example: z = 5 between z values 4 and 8 gives
            // fraction = 1 / 4, so x lies a quarter of the way from current.X to next.X.
            double fraction = dz / (dz + dzNext);

            return GeneralMathRoutines.LinearInterpolate(current.X, next.X, fraction);
        }

        /// <summary>
        ///  Determine all intersection between the current instance and a line using only the current instance coordinates
        /// </summary>
        /// <param name="line">The line to to intersect with</param>
        /// <param name="allowDuplicates">flag that determines whether to filter out duplicate intersection points or not</param>
        /// <returns>List of intersection points</returns>
        private IList<Point2D> IntersectionPointsWithLineCore(Line line, bool allowDuplicates)
        {
            var intersectionPoints = new List<Point2D>();

            for (var i = 0; i < this.calcPoints.Count - 1; ++i)
            {
                DoIntersectAndAddToCollection(line, this.calcPoints[i], this.calcPoints[i + 1], intersectionPoints, allowDuplicates);
            }

            return intersectionPoints;
        }

        /// <summary>
        /// Calculate whether the intersection point of the supplied line and the lines constructed by the supplied points
        /// exists in the supplied collection
        /// </summary>
        /// <param name="line">The line to intersect with</param>
        /// <param name="begin">The start of the line constructed by the two points</param>
        /// <param name="end">The end of the line constructed by the two points</param>
        /// <param name="intersectionPointsWithLine">Collection that has to be checked</param>
        /// <param name="allowDuplicates">flag that determines whether to filter out duplicate intersection points or not</param>
        private static void DoIntersectAndAddToCollection(Line line, Point2D begin, Point2D end, ICollection<Point2D> intersectionPointsWithLine, bool allowDuplicates)
        {
            var segment = new Line { BeginPoint = begin, EndPoint = end };
            Point2D intersectionPoint = segment.GetIntersectPointXz(line);
            if (intersectionPoint != null)
            {
                // only add when not present and not allow duplicates
                if (allowDuplicates || NoPointSameXzLocation(intersectionPointsWithLine, intersectionPoint))
                {
                    intersectionPointsWithLine.Add(intersectionPoint);
                }
            }
        }

        /// <summary>
        /// Checks whether a given point exists with a point collection
        /// </summary>
        /// <param name="collection">The collection of points</param>
        /// <param name="point">The point that must be checked</param>
        /// <returns>Whether the same point exists in the supplied collection</returns>
        private static bool NoPointSameXzLocation(IEnumerable<Point2D> collection, Point2D point)
        {
            // Points count as the same location when both x and z are within epsilon.
            return !collection.Any(p => (Math.Abs(p.X - point.X) < epsilon) && (Math.Abs(p.Z - point.Z) < epsilon));
        }

        /// <summary>
        /// Intersects the current point string with a collection of points.
        /// </summary>
        /// <param name="list">The collection to use</param>
        /// <param name="closePointString">If set to <c>true</c> the point string will be closed.</param>
        /// <returns>list of intersection points</returns>
        private List<Point2D> IntersectWithPointsListCore(IList<Point2D> list, bool closePointString)
        {
            var intersectionPoints = new List<Point2D>();
            var line = new Line();
            // Every segment of list is tested against every segment of this string; the results
            // are not de-duplicated across segments of list.
            for (var i = 0; i < list.Count - 1; i++)
            {
                line.BeginPoint = list[i];
                line.EndPoint = list[i + 1];

                intersectionPoints.AddRange(!closePointString ? this.IntersectionPointsXzWithLineXzWithAllPoints(line) : this.IntersectionPointsXzClosedStringWithLineXz(line));
            }

            return intersectionPoints;
        }

        /// <summary>
        /// Synchronize the calculation points list from point list
        /// </summary>
        public void SyncCalcPoints()
        {
            this.calcPoints.Clear();

            foreach (GeometryPoint point in this.Points)
            {
                Point2D calcPoint = new Point2D { X = point.X, Z = point.Z };
                this.calcPoints.Add(calcPoint);
            }
        }

        /// <summary>
        /// Synchronize the point list from the calculation points list
        /// </summary>
        public void SyncPoints()
        {
            this.points.Clear();
            foreach (Point2D calcPoint in this.calcPoints)
            {
                GeometryPoint point = new GeometryPoint { X = calcPoint.X, Z = calcPoint.Z };
                this.points.Add(point);
            }
        }
    }
}
