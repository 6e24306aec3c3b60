/*
 * Represents an axis-aligned box, with Left and Right along X and Bottom and Top along the
 * vertical axis, and merges boxes into their common envelope.
 */
using System;

namespace Quarovan.WTIStability.Data.Geo
{
    public class GeometryBounds
    {
        public GeometryBounds()
            : this(0.0, 0.0, 0.0, 0.0) {}

        public GeometryBounds(double left, double right, double bottom, double top)
        {
            Left = left;
            Right = right;
            Bottom = bottom;
            Top = top;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        public bool ContainsPoint(double x, double y)
        {
            // Inclusive on every edge; y is tested against Bottom and Top.
            return x >= Left && x <= Right && y >= Bottom && y <= Top;
        }

        public static GeometryBounds operator +(
            GeometryBounds bounds1, GeometryBounds bounds2)
        {
            // A null side yields the other operand itself, not a copy. Example: (left 0, right 2,
            // bottom 0, top 1) + (1, 5, -1, 0) gives (0, 5, -1, 1).
            if (bounds2 == null)
            {
                return bounds1;
            }
            if (bounds1 == null)
            {
                return bounds2;
            }

            return new GeometryBounds(
                Math.Min(bounds1.Left, bounds2.Left),
                Math.Max(bounds1.Right, bounds2.Right),
                Math.Min(bounds1.Bottom, bounds2.Bottom),
                Math.Max(bounds1.Top, bounds2.Top));
        }
    }
}
