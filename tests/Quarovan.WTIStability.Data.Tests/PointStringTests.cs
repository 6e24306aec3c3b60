/*
 * Tests GeometryPointString. Covered are reading z at x and x at z, including a resumable segment
 * index, and crossings on the closing segment. Also covered are extremes frozen against later
 * edits, taking a part, removing points and cloning. The last test covers how sorting, syncing and
 * AddOrRemoveListObject act on Points versus CalcPoints.
 */
using System.Linq;
using Quarovan.WTIStability.Data.Geo;
using Xunit;
using static Quarovan.WTIStability.Data.Tests.TestPoints;

namespace Quarovan.WTIStability.Data.Tests
{
    public class PointStringTests
    {
        [Fact]
        public void ReadsZAtXAndXAtZAlongTheString()
        {
            // The peak string runs (0,0), (4,4), (8,0).
            GeometryPointString peak = CreateString(0, 0, 4, 4, 8, 0);

            Assert.Equal(2, peak.GetZatX(2));
            // x 6 falls on the descending segment: 4 + (0-4)*(6-4)/4 = 2.
            Assert.Equal(2, peak.GetZAtUnsortedX(6));
            Assert.Equal(2, peak.GetXatZ(2));
            // Before the start and past the end both give 0 here.
            Assert.Equal(0, peak.GetZatX(-1));
            Assert.Equal(0, peak.GetZatX(9));
            Assert.Equal(6, peak.GetXatZ(2, 2));
            // Starting at segment index 1 skips the rising segment, so the crossing at x 6 is
            // found instead of x 2.
            Assert.Equal(6, peak.GetXatZStartingAt(1, 2));
            // z 5 is above the apex at 4, so no x exists and NaN comes back.
            Assert.True(double.IsNaN(peak.GetXatZ(5)));
            // A query 0.0005 off the apex still returns that same point instance.
            Assert.Same(peak[1], peak.GetPointAt(4, 4.0005));
            Assert.Equal(new[] { peak[2] }, peak.GetPointsAtX(8));
        }

        [Fact]
        public void GetZatXWithIndexResumesFromTheLastSegment()
        {
            GeometryPointString peak = CreateString(0, 0, 4, 4, 8, 0);
            // The index carries the segment position from one call to the next.
            var index = 0;

            Assert.Equal(2, peak.GetZatX(2, ref index));
            Assert.Equal(0, index);
            // x 6 lies in the second segment, so the index advances to 1.
            Assert.Equal(2, peak.GetZatX(6, ref index));
            Assert.Equal(1, index);
            // Past the end the value is 0, as without an index.
            Assert.Equal(0, peak.GetZatX(9, ref index));
        }

        [Fact]
        public void GetAllZatXForSurfaceAlsoCrossesTheClosingSegment()
        {
            GeometryPointString peak = CreateString(0, 0, 4, 4, 8, 0);

            // As a line, x 4 hits the apex once and x 2 hits only the rising segment.
            Assert.Equal(new[] { 4.0 }, peak.GetAllZatXForLine(4));
            Assert.Equal(new[] { 2.0 }, peak.GetAllZatXForLine(2));
            // As a surface, x 2 also crosses the closing segment (8,0)-(0,0) at z 0.
            Assert.Equal(new[] { 2.0, 0 }, peak.GetAllZatXForSurface(2));
            Assert.Equal(new[] { 0.0 }, peak.GetAllZatXForSurface(8));
        }

        [Fact]
        public void AFrozenStringKeepsItsExtremes()
        {
            // The points are deliberately out of X order: (4,4), (0,0), (8,1).
            GeometryPointString pointString = CreateString(4, 4, 0, 0, 8, 1);
            pointString.Freeze();
            // Adding (10,9) after Freeze does not change the extremes: max X stays 8 and max Z
            // stays 4.
            pointString.CalcPoints.Add(new Point2D(10, 9));

            Assert.Equal(0, pointString.GetMinX());
            Assert.Equal(8, pointString.GetMaxX());
            Assert.Equal(4, pointString.GetMaxZ());
            Assert.Equal(0, pointString.GetMinZ());
            // Freezing does not sort; the first point is still at x 4.
            Assert.Equal(4, pointString[0].X);
        }

        [Fact]
        public void GetPartInterpolatesItsEndsAndLeavesTheSourceAlone()
        {
            GeometryPointString source = CreateString(0, 0, 1, 1, 3, 3, 4, 2);
            source.SyncPoints();
            GeometryPoint[] sourcePoints = source.Points.ToArray();

            GeometryPointString part = source.GetPart(0.5, 3.5);

            // The ends are interpolated and the inner points kept: x 0.5 on (0,0)-(1,1) gives 0.5,
            // and x 3.5 on (3,3)-(4,2) gives 2.5.
            var expected = new[] { 0.5, 0.5, 1, 1, 3, 3, 3.5, 2.5 };
            Assert.Equal(expected, Coordinates(part.CalcPoints));
            Assert.Equal(expected, Coordinates(part.Points));
            Assert.Equal(expected, Coordinates(part.Clone().Points));
            Assert.Equal(sourcePoints, source.Points);
        }

        [Fact]
        public void RemoveUnnecessaryPointsDropsEveryPointOnAStraightRun()
        {
            GeometryPointString straight = CreateString(0, 0, 1, 1, 2, 2);
            // (1,1) lies on the straight run from (0,0) to (2,2) and is removed.
            straight.RemoveUnnecessaryPoints();
            Assert.Equal(new[] { 0.0, 0, 2, 2 }, Coordinates(straight.CalcPoints));

            GeometryPointString bent = CreateString(0, 0, 1, 1, 2, 2, 3, 3, 4, 2);
            bent.RemoveUnnecessaryPoints();
            // (1,1) and (2,2) lie on the run to (3,3), which stays because the string bends there.
            Assert.Equal(new[] { 0.0, 0, 3, 3, 4, 2 }, Coordinates(bent.CalcPoints));
        }

        [Fact]
        public void CondensePointsRemovesOnlyAdjacentDuplicates()
        {
            // (0.0005,0) is within tolerance of its (0,0) neighbour and is removed. The final
            // (0,0) is not adjacent to the first point, so it stays.
            GeometryPointString pointString = CreateString(0, 0, 0.0005, 0, 1, 1, 0, 0);

            pointString.CondensePoints();

            Assert.Equal(new[] { 0.0, 0, 1, 1, 0, 0 }, Coordinates(pointString.CalcPoints));
        }

        [Fact]
        public void CloneCopiesThePointsAndRebuildsCalcPointsFromThem()
        {
            var original = new GeometryPointString { Name = "original" };
            original.Points.Add(new GeometryPoint(0, 1));
            original.Points.Add(new GeometryPoint(2, 3));
            original.CalcPoints.Add(new Point2D(9, 9));

            GeometryPointString clone = original.Clone();

            Assert.Equal("original", clone.Name);
            Assert.Equal(new[] { 0.0, 1, 2, 3 }, Coordinates(clone.Points));
            // The clone holds new point objects, not the original's.
            Assert.NotSame(original.Points[0], clone.Points[0]);
            Assert.Equal(new[] { 0.0, 1, 2, 3 }, Coordinates(clone.CalcPoints));
        }

        [Fact]
        public void SortingAndSyncingMoveBetweenTheTwoPointLists()
        {
            GeometryPointString pointString = CreateString(5, 1, 2, 3);
            // An empty string has no bounds and gives null.
            Assert.Null(new GeometryPointString().GetGeometryBounds());

            GeometryBounds bounds = pointString.GetGeometryBounds();

            // The bounds read left 2, right 5, bottom 1, top 3 from the points (5,1) and (2,3).
            Assert.Equal(new[] { 2.0, 5, 1, 3 }, new[] { bounds.Left, bounds.Right, bounds.Bottom, bounds.Top });
            Assert.Equal(new[] { 5.0, 1, 2, 3 }, Coordinates(pointString.Points));

            // Sorting reorders CalcPoints only; Points keep their order.
            pointString.SortPointsByXAscending();
            Assert.Equal(new[] { 2.0, 3, 5, 1 }, Coordinates(pointString.CalcPoints));
            Assert.Equal(new[] { 5.0, 1, 2, 3 }, Coordinates(pointString.Points));

            var added = new GeometryPoint(0, 0);
            // A GeometryPoint goes into Points at index 1, while a Point2D goes into CalcPoints at
            // index 0.
            pointString.AddOrRemoveListObject(added, true, 1);
            pointString.AddOrRemoveListObject(new Point2D(7, 7), true, 0);
            Assert.Same(added, pointString.Points[1]);
            // Syncing rebuilds CalcPoints from Points, so the (7,7) added to CalcPoints is gone
            // and (0,0) sits in the middle.
            pointString.SyncCalcPoints();
            Assert.Equal(new[] { 5.0, 1, 0, 0, 2, 3 }, Coordinates(pointString.CalcPoints));

            // With false the object is removed, leaving two Points.
            pointString.AddOrRemoveListObject(added, false, 0);
            Assert.Equal(2, pointString.Points.Count);
        }
    }
}
