using System.Collections.Generic;
using System.Linq;
using Quarovan.WTIStability.Data.Geo;

namespace Quarovan.WTIStability.Data.Tests
{
    /// <summary>
    /// Builds point strings from coordinates and reads coordinates back, for the tests.
    /// </summary>
    internal static class TestPoints
    {
        /// <summary>
        /// A point string whose CalcPoints are the given x, z pairs.
        /// </summary>
        public static GeometryPointString CreateString(params double[] xz)
        {
            var pointString = new GeometryPointString();
            for (var i = 0; i < xz.Length; i += 2)
            {
                pointString.CalcPoints.Add(new Point2D(xz[i], xz[i + 1]));
            }
            return pointString;
        }

        /// <summary>
        /// The points as x, z pairs.
        /// </summary>
        public static double[] Coordinates(IEnumerable<Point2D> points)
        {
            return points.SelectMany(p => new[] { p.X, p.Z }).ToArray();
        }

        /// <summary>
        /// The points as x, z pairs.
        /// </summary>
        public static double[] Coordinates(IEnumerable<GeometryPoint> points)
        {
            return points.SelectMany(p => new[] { p.X, p.Z }).ToArray();
        }
    }
}
