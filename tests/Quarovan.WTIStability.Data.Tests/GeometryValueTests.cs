/*
 * Tests GeometryBounds and GeometryPoint. For bounds: union with null and with other bounds, and
 * containment that includes the edges. For points: location matching within a tolerance, a NaN
 * point matching itself, ordering by X only, and cloning into a separate instance.
 */
using Quarovan.WTIStability.Data.Geo;
using Xunit;

namespace Quarovan.WTIStability.Data.Tests
{
    public class GeometryValueTests
    {
        [Fact]
        public void BoundsUniteAndContainTheirEdges()
        {
            // The constructor order is left, right, bottom, top, so these bounds span x 0 to 2 and
            // z 0 to 1.
            var bounds = new GeometryBounds(0, 2, 0, 1);

            // Adding null on either side returns the very same instance, not a copy.
            Assert.Same(bounds, bounds + null);
            Assert.Same(bounds, null + bounds);
            // The union takes the outer extremes: left min(0,1)=0, right max(2,5)=5, bottom
            // min(0,-1)=-1, top max(1,0)=1.
            GeometryBounds union = bounds + new GeometryBounds(1, 5, -1, 0);
            Assert.Equal(new[] { 0.0, 5, -1, 1 }, new[] { union.Left, union.Right, union.Bottom, union.Top });
            // A corner on the edge counts as inside, while x 5.01 just past the right edge does
            // not.
            Assert.True(union.ContainsPoint(5, -1));
            Assert.False(union.ContainsPoint(5.01, 0));
        }

        [Fact]
        public void PointsMatchWithinPrecisionAndOrderByX()
        {
            var point = new GeometryPoint(1, 2);

            // An offset of 0.0005 matches but 0.002 does not, so the tolerance lies between the
            // two.
            Assert.True(point.LocationEquals(new GeometryPoint(1.0005, 2)));
            Assert.False(point.LocationEquals(new GeometryPoint(1.002, 2)));
            Assert.False(point.LocationEquals(null));
            var nan = new GeometryPoint(double.NaN, 0);
            Assert.True(nan.LocationEquals(nan));
            // Z is ignored in ordering: Z 2 against Z 9 compares as 0.
            Assert.Equal(0, point.CompareTo(new GeometryPoint(1, 9)));
            Assert.True(point.CompareTo(new GeometryPoint(3, 0)) < 0);
            var clone = (GeometryPoint) point.Clone();
            Assert.NotSame(point, clone);
            Assert.True(point.LocationEquals(clone));
        }
    }
}
