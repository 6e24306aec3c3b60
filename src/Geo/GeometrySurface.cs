namespace Quarovan.WTIStability.Data.Geo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Custom geometry surface class that holds a collection of geometry curves which determine
    /// inner and outer areas
    /// </summary>
    [Serializable]
    public class GeometrySurface : GeometryObject
    {
        /// <summary>
        /// A collection of inner loops
        /// </summary>
        private readonly List<GeometryLoop> innerLoops = new List<GeometryLoop>();

        /// <summary>
        /// The outer loop of the surface.
        /// </summary>
        private GeometryLoop outerLoop = new GeometryLoop();

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeometrySurface" /> class.
        /// </summary>
        public GeometrySurface()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GeometrySurface" /> class.
        /// </summary>
        /// <param name="loop">The outer loop of the surface.</param>
        public GeometrySurface(GeometryLoop loop)
        {
            this.outerLoop = loop;
        }

        #endregion

        #region Additional Properties

        /// <summary>
        /// Gets or sets outer loop
        /// </summary>
        public GeometryLoop OuterLoop
        {
            get
            {
                return this.outerLoop;
            }

            set
            {
                this.outerLoop = value;
            }
        }

        /// <summary>
        /// Gets collection of inner loops
        /// </summary>
        public List<GeometryLoop> InnerLoops
        {
            get
            {
                return this.innerLoops;
            }
        }

        #endregion

        /// <summary>
        /// Detects the top geometry surface with highest z-values from outer loop
        /// </summary>
        /// <returns>A geometry surface</returns>
        public GeometryPointString DetermineTopGeometrySurface()
        {
            return this.DetermineTopCurves();
        }

        /// <summary>
        /// Detects the bottom geometry surface with lowest z-values from outer loop
        /// </summary>
        /// <returns>A geometry surface</returns>
        public GeometryPointString DetermineBottomGeometrySurface()
        {
            return this.DetermineBottomCurves();
        }

        /// <summary>
        /// Gets the bounds that define the left, right, top and bottom coordinates of the current instance
        /// </summary>
        /// <returns>A GeometryBound containing the spatial bounds of the current instance</returns>
        public override GeometryBounds GetGeometryBounds()
        {
            return this.OuterLoop.GetGeometryBounds();
        }

        /// <summary>
        /// Determines top curves from outer loop.
        /// </summary>
        /// <returns>a geometry point string of the list of the points</returns> 
        private GeometryPointString DetermineTopCurves()
        {
            // Among the points at the leftmost and rightmost x, the highest is taken as the top
            // corner.
            IEnumerable<Point2D> minPoints = this.OuterLoop.GetPointsAtX(this.OuterLoop.GetMinX());
            IEnumerable<Point2D> maxPoints = this.OuterLoop.GetPointsAtX(this.OuterLoop.GetMaxX());
            Point2D topLeft = minPoints.OrderByDescending(p => p.Z).First();
            Point2D topRight = maxPoints.OrderByDescending(p => p.Z).First();

            GeometryPointString topGeometrySurface = new GeometryPointString();

            // The loop is walked, wrapping at its ends, from the top-left corner to the top-right
            // corner in the direction that runs along the top. It never ends if topRight is not in
            // the loop.
            int step = this.DetermineWalkStep();
            int index = this.OuterLoop.CalcPoints.IndexOf(topLeft);
            while (!topGeometrySurface.CalcPoints.Contains(topRight))
            {
                topGeometrySurface.CalcPoints.Add(this.OuterLoop.CalcPoints[index]);
                index = (index + step + this.OuterLoop.CalcPoints.Count) % this.OuterLoop.CalcPoints.Count;
            }

            for (int j = 0; j < topGeometrySurface.CalcPoints.Count; j++)
            {
                // The points are replaced with fresh copies so that changes to the result do not
                // reach the loop's points.
                topGeometrySurface.CalcPoints[j] = new Point2D(topGeometrySurface.CalcPoints[j].X, topGeometrySurface.CalcPoints[j].Z);
            }

            return topGeometrySurface;
        }

        /// <summary>
        /// Determines bottom curves from outer loop.
        /// </summary>
        /// <returns>a geometry point string of the list of the points</returns> 
        private GeometryPointString DetermineBottomCurves()
        {
            IEnumerable<Point2D> minPoints = this.OuterLoop.GetPointsAtX(this.OuterLoop.GetMinX());
            IEnumerable<Point2D> maxPoints = this.OuterLoop.GetPointsAtX(this.OuterLoop.GetMaxX());
            Point2D bottomLeft = minPoints.OrderBy(p => p.Z).First();
            Point2D bottomRight = maxPoints.OrderBy(p => p.Z).First();

            GeometryPointString bottomGeometrySurface = new GeometryPointString();

            // The walk from bottom-right to bottom-left, in the direction the top is walked from
            // left to right, is the lower side.
            int step = this.DetermineWalkStep();
            int index = this.OuterLoop.CalcPoints.IndexOf(bottomRight);
            while (!bottomGeometrySurface.CalcPoints.Contains(bottomLeft))
            {
                bottomGeometrySurface.CalcPoints.Add(this.OuterLoop.CalcPoints[index]);
                index = (index + step + this.OuterLoop.CalcPoints.Count) % this.OuterLoop.CalcPoints.Count;
            }

            for (int j = 0; j < bottomGeometrySurface.CalcPoints.Count; j++)
            {
                bottomGeometrySurface.CalcPoints[j] = new Point2D(bottomGeometrySurface.CalcPoints[j].X, bottomGeometrySurface.CalcPoints[j].Z);
            }

            // need to be reversed to get correct intersection
            bottomGeometrySurface.CalcPoints.Reverse();

            return bottomGeometrySurface;
        }

        /// <summary>
        /// Determines the step through the outer loop's points that runs along its top from left
        /// to right: 1 when the loop turns clockwise, -1 when it turns anticlockwise.
        /// </summary>
        /// <returns>1 or -1, by the sign of the loop's area</returns>
        private int DetermineWalkStep()
        {
            List<Point2D> points = this.OuterLoop.CalcPoints;
            double twiceArea = 0;
            for (int i = 0; i < points.Count; i++)
            {
                Point2D next = points[(i + 1) % points.Count];
                twiceArea += points[i].X * next.Z - next.X * points[i].Z;
            }

            return twiceArea < 0 ? 1 : -1;
        }
    }
}
