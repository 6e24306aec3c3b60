/*
 * Tests GeometryLoop, GeometrySurface and GeometryCurve. A loop built from curves encloses an
 * area, is found only when curves share point instances, and answers point-in-area queries. A
 * surface on a loop yields its top and bottom edges. A curve gives its ends by direction, its
 * default name, its bounds and containment, including the case of a missing end.
 */
using Quarovan.WTIStability.Data.Geo;
using Xunit;
using static Quarovan.WTIStability.Data.Tests.TestPoints;

namespace Quarovan.WTIStability.Data.Tests
{
    public class LoopTests
    {
        /// <summary>
        /// Each curve ends on the same Point2D instance that the next one starts from, and the
        /// modulo closes the last corner back to the first. Those shared instances are what IsLoop
        /// needs.
        /// </summary>
        private static GeometryLoop CreateRectangle()
        {
            var corners = new[] { new Point2D(0, 0), new Point2D(0, 5), new Point2D(10, 5), new Point2D(10, 0) };
            var loop = new GeometryLoop();
            for (var i = 0; i < corners.Length; i++)
            {
                loop.CurveList.Add(new GeometryCurve(corners[i], corners[(i + 1) % corners.Length]));
            }
            return loop;
        }

        [Fact]
        public void ALoopOfCurvesEnclosesAnAreaWithATopAndABottom()
        {
            GeometryLoop loop = CreateRectangle();

            Assert.True(loop.IsLoop());
            // CalcPoints list the corners in curve order: (0,0), (0,5), (10,5), (10,0).
            Assert.Equal(new[] { 0.0, 0, 0, 5, 10, 5, 10, 0 }, Coordinates(loop.CalcPoints));
            Assert.True(loop.IsPointInLoopArea(new Point2D(5, 2)));
            Assert.False(loop.IsPointInLoopArea(new Point2D(15, 2)));
            // (5,0) lies on the bottom edge, so it is reported as on the edge rather than inside.
            Assert.Equal(PointInPolygon.OnPolygonEdge, Routines2D.CheckIfPointIsInPolygon(loop, 5, 0));
            // The same order as before shows the polygon check left CalcPoints unchanged.
            Assert.Equal(new[] { 0.0, 0, 0, 5, 10, 5, 10, 0 }, Coordinates(loop.CalcPoints));

            var surface = new GeometrySurface(loop);
            Assert.Equal(new[] { 0.0, 5, 10, 5 }, Coordinates(surface.DetermineTopGeometrySurface().CalcPoints));
            Assert.Equal(new[] { 0.0, 0, 10, 0 }, Coordinates(surface.DetermineBottomGeometrySurface().CalcPoints));

            // Top and bottom stay the same after the point order is reversed.
            loop.CalcPoints.Reverse();
            Assert.Equal(new[] { 0.0, 5, 10, 5 }, Coordinates(surface.DetermineTopGeometrySurface().CalcPoints));
            Assert.Equal(new[] { 0.0, 0, 10, 0 }, Coordinates(surface.DetermineBottomGeometrySurface().CalcPoints));
        }

        [Fact]
        public void CurvesOnlyJoinWhereTheyShareAPointObject()
        {
            var loop = new GeometryLoop();
            // Each curve gets new Point2D objects even where locations match, so no two curves
            // share an end.
            loop.CurveList.Add(new GeometryCurve(new Point2D(0, 0), new Point2D(0, 5)));
            loop.CurveList.Add(new GeometryCurve(new Point2D(0, 5), new Point2D(10, 5)));
            loop.CurveList.Add(new GeometryCurve(new Point2D(10, 5), new Point2D(0, 0)));

            Assert.False(loop.IsLoop());
            // An empty loop is not a loop either.
            Assert.False(new GeometryLoop().IsLoop());
        }

        [Fact]
        public void CurveEndsFollowTheDirection()
        {
            var head = new Point2D(0, 0);
            var end = new Point2D(10, 5);
            var curve = new GeometryCurve(head, end);

            // Forward gives the constructor's first point as head; Reverse swaps head and end.
            Assert.Same(head, curve.GetHeadPoint(CurveDirection.Forward));
            Assert.Same(end, curve.GetEndPoint(CurveDirection.Forward));
            Assert.Same(end, curve.GetHeadPoint(CurveDirection.Reverse));
            Assert.Same(head, curve.GetEndPoint(CurveDirection.Reverse));
        }

        [Fact]
        public void CurveNameBoundsReverseAndContainsPoint()
        {
            var curve = new GeometryCurve(new Point2D(0, 0), new Point2D(10, 5));

            // The default name joins the two ends' "(x;z)" texts with "-".
            Assert.Equal("(0.000;0.000)-(10.000;5.000)", curve.Name);
            GeometryBounds bounds = curve.GetGeometryBounds();
            Assert.Equal(new[] { 0.0, 10, 0, 5 }, new[] { bounds.Left, bounds.Right, bounds.Bottom, bounds.Top });
            // (4,2) lies on z = x/2 between the ends, while (4,3) is one unit off.
            Assert.True(curve.ContainsPoint(new Point2D(4, 2), 0.001));
            Assert.False(curve.ContainsPoint(new Point2D(4, 3), 0.001));

            // Reverse swaps the ends, and the derived name follows.
            curve.Reverse();
            Assert.Equal("(10.000;5.000)-(0.000;0.000)", curve.Name);
            // Once set, the name keeps the given text.
            curve.Name = "dike base";
            Assert.Equal("dike base", curve.Name);

            // With a null end the name ends in "-", containment is false even at the head, and the
            // bounds are null.
            var open = new GeometryCurve(new Point2D(0, 0), null);
            Assert.Equal("(0.000;0.000)-", open.Name);
            Assert.False(open.ContainsPoint(new Point2D(0, 0), 0.001));
            Assert.Null(open.GetGeometryBounds());
        }
    }
}
