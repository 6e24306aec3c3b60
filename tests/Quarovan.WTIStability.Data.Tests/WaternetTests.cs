/*
 * Checks a Waternet with a phreatic line at Z 0, a head line at Z 5 and a waternet line at Z -5
 * tied to that head, all spanning X 0 to 10.
 */
using Quarovan.WTIStability.Data.Geo;
using Xunit;

namespace Quarovan.WTIStability.Data.Tests
{
    public class WaternetTests
    {
        /// <summary>
        /// Makes a horizontal two-point line of the given type at height z.
        /// </summary>
        private static T CreateLine<T>(double z) where T : GeometryPointString, new()
        {
            var line = new T();
            line.CalcPoints.Add(new Point2D(0, z));
            line.CalcPoints.Add(new Point2D(10, z));
            return line;
        }

        [Fact]
        public void PorePressureFollowsTheHeadsAboveAndBelow()
        {
            var waternet = new Waternet { UnitWeight = 9.81 };
            waternet.PhreaticLine = CreateLine<PhreaticLine>(0);
            var headLine = CreateLine<HeadLine>(5);
            waternet.HeadLineList.Add(headLine);
            var waternetLine = CreateLine<WaternetLine>(-5);
            waternetLine.HeadLine = headLine;
            waternet.AddWaternetLine(waternetLine);
            // The waternet line is added twice but stored once.
            waternet.AddWaternetLine(waternetLine);

            Assert.Same(waternet, waternet.PhreaticLine.Waternet);
            Assert.Equal(2, waternet.PhreaticLine.Points.Count);
            Assert.Single(waternet.WaternetLineList);
            // At and below the waternet line the head of 5 applies: (5 - -10) × 9.81 = 147.15 and
            // (5 - -5) × 9.81 = 98.1. Between the lines the pressure runs linearly from 0 at Z 0:
            // 98.1 × 2/5 = 39.24.
            Assert.Equal(147.15, waternet.PorePressureFromPiezoLevelLines(5, -10), 6);
            Assert.Equal(98.1, waternet.PorePressureFromPiezoLevelLines(5, -5), 6);
            Assert.Equal(39.24, waternet.PorePressureFromPiezoLevelLines(5, -2), 6);
            Assert.Equal(0, waternet.PorePressureFromPiezoLevelLines(5, 0), 6);

            // At X 5 only the waternet line is crossed, together with its head line. X 12 lies
            // outside 0–10, so nothing is crossed there.
            Waternet.IntersectWaterLine crossing = Assert.Single(waternet.IntersectListOnlyWaterlines(5));
            Assert.Equal(-5, crossing.Z, 6);
            Assert.Same(waternetLine, crossing.WaterLine);
            Assert.Same(headLine, crossing.HeadLine);
            Assert.Empty(waternet.IntersectListOnlyWaterlines(12));
        }
    }
}
