using System;
using Quarovan.WTIStability.Data.Standard;

namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// Calculation point in the XZ plane. It is compared as an object, not by value: loops join
    /// curves only where they share the same point instance.
    /// </summary>
    public class Point2D : IComparable<Point2D>
    {
        /// <summary>
        /// Creates a point at (0, 0).
        /// </summary>
        public Point2D() {}

        /// <summary>
        /// Creates a point at (x, z).
        /// </summary>
        public Point2D(double x, double z)
        {
            X = x;
            Z = z;
        }

        /// <summary>
        /// Horizontal coordinate.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Vertical coordinate.
        /// </summary>
        public double Z { get; set; }

        /// <summary>
        /// True when other lies at the same location within GeometryConstants.Accuracy; false for
        /// null.
        /// </summary>
        public bool LocationEquals(Point2D other)
        {
            return other != null &&
                   X.AlmostEquals(other.X, GeometryConstants.Accuracy) &&
                   Z.AlmostEquals(other.Z, GeometryConstants.Accuracy);
        }

        /// <summary>
        /// Orders points by X only, so sorting a list of points runs it by ascending X.
        /// </summary>
        public int CompareTo(Point2D other)
        {
            return X.CompareTo(other.X);
        }

        /// <summary>
        /// The location as "(x;z)" with three decimals.
        /// </summary>
        public override string ToString()
        {
            return "(" + X.ToString("F3") + ";" + Z.ToString("F3") + ")";
        }
    }
}
