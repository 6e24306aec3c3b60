/*
 * Tests the intersection routines. A point string is intersected with a line, with another string
 * and, as a closed polygon, with a point list. Also covered are Line.GetIntersectPointXz, the
 * strict segment test, point-on-segment checks, circle-line intersection and AreEqual.
 * CreateString and Coordinates come from TestPoints; Coordinates flattens points to x, z pairs.
 */
using System.Collections.Generic;
using Quarovan.WTIStability.Data.Geo;
using Xunit;
using static Quarovan.WTIStability.Data.Tests.TestPoints;

namespace Quarovan.WTIStability.Data.Tests
{
    public class IntersectionTests
    {
        [Fact]
        public void APointStringCrossesALineAnotherStringAndItsOwnClosingSegment()
        {
            // The peak string runs (0,0), (4,4), (8,0).
            GeometryPointString peak = CreateString(0, 0, 4, 4, 8, 0);
            var vertical = new Line(new Point2D(4, -1), new Point2D(4, 10));
            GeometryPointString level = CreateString(0, 2, 8, 2);

            // The vertical at x 4 hits the apex shared by both segments, and the point comes back
            // twice, once per segment.
            Assert.Equal(new[] { 4.0, 4, 4, 4 }, Coordinates(peak.IntersectionPointsXzWithLineXzWithAllPoints(vertical)));
            // The level at z 2 crosses the rising segment at x 2 and the falling segment at x 6.
            Assert.Equal(new[] { 2.0, 2, 6, 2 }, Coordinates(peak.IntersectionXzPointsWithGeometryString(level)));
            // As a closed polygon, the vertical at x 2 crosses the rising segment at (2,2) and the
            // closing segment (8,0)-(0,0) at (2,0).
            Assert.Equal(new[] { 2.0, 2, 2, 0 },
                         Coordinates(peak.ClosedGeometryIntersectionXzPointsWithGeometryPointList(
                             new List<Point2D> { new Point2D(2, -1), new Point2D(2, 10) })));
        }

        [Fact]
        public void LineCrossingIsNullWhereTheSegmentsDoNotMeet()
        {
            var line = new Line(new Point2D(0, 0), new Point2D(2, 2));

            Point2D crossing = line.GetIntersectPointXz(new Line(new Point2D(0, 2), new Point2D(2, 0)));

            Assert.Equal(new[] { 1.0, 1 }, Coordinates(new[] { crossing }));
            // The two lines would cross at (1.5,1.5), but that lies beyond the end of the first
            // segment and before the start of the second, so the result is null.
            Assert.Null(line.GetIntersectPointXz(new Line(new Point2D(3, 0), new Point2D(5, -2))));
        }

        [Fact]
        public void StrictIntersectionTellsCrossingParallelAndTouchingSegments()
        {
            Point2D point;

            Assert.Equal(LineIntersection.Intersects, Routines2D.DetermineIf2DLinesIntersectStrickly(0, 0, 2, 2, 0, 2, 2, 0, out point));
            Assert.Equal(new[] { 1.0, 1 }, Coordinates(new[] { point }));

            // These lines also meet at (1.5,1.5), beyond both segments, so the result is
            // NoIntersection and the out point is null.
            Assert.Equal(LineIntersection.NoIntersection, Routines2D.DetermineIf2DLinesIntersectStrickly(0, 0, 1, 1, 3, 0, 2, 1, out point));
            Assert.Null(point);

            // Disjoint parallel segments report Parallel rather than NoIntersection.
            Assert.Equal(LineIntersection.Parallel, Routines2D.DetermineIf2DLinesIntersectStrickly(0, 0, 2, 0, 0, 1, 2, 1, out point));
            Assert.Null(point);

            // Collinear segments that touch end to end count as Intersects, and the shared end
            // (1,0) is returned.
            Assert.Equal(LineIntersection.Intersects, Routines2D.DetermineIf2DLinesIntersectStrickly(0, 0, 1, 0, 1, 0, 2, 0, out point));
            Assert.Equal(new[] { 1.0, 0 }, Coordinates(new[] { point }));
        }

        [Fact]
        public void DoesPointExistInLineOnlyOnTheFiniteSegment()
        {
            // The segment runs from (0,0) to (2,0) with tolerance 1e-4. An offset of 0.00005 is
            // inside it, 0.5 is not, and (3,0) lies on the extension past the end. A zero-length
            // segment matches its own point.
            Assert.True(Routines2D.DoesPointExistInLine(0, 0, 2, 0, 1, 0.00005, 1e-4));
            Assert.False(Routines2D.DoesPointExistInLine(0, 0, 2, 0, 1, 0.5, 1e-4));
            Assert.False(Routines2D.DoesPointExistInLine(0, 0, 2, 0, 3, 0, 1e-4));
            Assert.True(Routines2D.DoesPointExistInLine(1, 1, 1, 1, 1, 1, 1e-4));
        }

        [Fact]
        public void IntersectCirclelineFindsTwoOneOrNoPoints()
        {
            // The results fit a unit circle at (0,0) and a segment given as x1, x2, z1, z2. At z 0
            // it crosses at x 1 and then x -1; at z 1 it touches once at (0,1); at z 3 it misses.
            // The segment from x 2 to 3 misses because both crossings lie outside it.
            Assert.Equal(new[] { 1.0, 0, -1, 0 }, Coordinates(Routines2D.IntersectCircleline(0, 0, 1, -2, 2, 0, 0)));
            Assert.Equal(new[] { 0.0, 1 }, Coordinates(Routines2D.IntersectCircleline(0, 0, 1, -2, 2, 1, 1)));
            Assert.Empty(Routines2D.IntersectCircleline(0, 0, 1, -2, 2, 3, 3));
            Assert.Empty(Routines2D.IntersectCircleline(0, 0, 1, 2, 3, 0, 0));
        }

        [Fact]
        public void AreEqualIsStrictAtTheTolerance()
        {
            // A difference of 0.5 is equal under tolerance 0.75 but not under tolerance 0.5, so
            // the tolerance itself is excluded.
            Assert.True(Routines2D.AreEqual(1, 1.5, 0.75));
            Assert.False(Routines2D.AreEqual(1, 1.5, 0.5));
        }
    }
}
