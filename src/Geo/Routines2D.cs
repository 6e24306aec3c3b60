using System;
using System.Collections.Generic;

namespace Quarovan.WTIStability.Data.Geo
{
    public static class Routines2D
    {
        /// <summary>
        /// Shared tolerance for the public strict line intersection and for the parallel test used
        /// during extrapolation.
        /// </summary>
        private const double cEpsilon = 1E-4;

        /// <summary>
        /// Determines the intersection of two non-parallel lines. The lines are created using their
        /// 4 points of definition as an input. The function returns intersectionpoint and the
        /// position at the line in which the intersection occurs. The function assumes the lines
        /// have at least two points.
        /// </summary>
        public static LineIntersection DetermineIf2DLinesIntersectStrickly(double point1X, double point1Z, double point2X,
                                                                           double point2Z, double point3X, double point3Z,
                                                                           double point4X, double point4Z, out Point2D intersectionPoint)
        {
            // Uses cEpsilon (1E-4) as the tolerance for both the parallel test and the on-segment
            // test.
            return DetermineIf2DLinesIntersectStrickly(point1X, point1Z, point2X, point2Z, point3X, point3Z, point4X,
                                                       point4Z, out intersectionPoint, cEpsilon);
        }
        /// <summary>
        /// Tests whether a point lies on the finite segment, within tolerance both as a
        /// perpendicular distance and past the bounding box.
        /// </summary>
        public static bool DoesPointExistInLine(double linePoint1X, double linePoint1Z, double linePoint2X,
                                             double linePoint2Z, double pointX, double pointZ, double tolerance)
        {
            // A degenerate segment has zero length, and the distance formula below would divide by
            // zero, so it falls back to a point-to-point distance.
            if (Math.Abs(linePoint1X - linePoint2X) < tolerance && Math.Abs(linePoint1Z - linePoint2Z) < tolerance)
            {
                //Special case, points seem the same, so do check below will not yield expected result
                double distance = Compute2DDistance(pointX, pointZ, linePoint1X, linePoint1Z);
                return (distance < tolerance);
            }

            //Minimum en maximumcoordinaten bepalen. 
            double maxX = Math.Max(linePoint1X, linePoint2X);
            double minX = Math.Min(linePoint1X, linePoint2X);

            double maxZ = Math.Max(linePoint1Z, linePoint2Z);
            double minZ = Math.Min(linePoint1Z, linePoint2Z);

            // The bounding box is widened by tolerance so that horizontal or vertical segments,
            // whose box has zero width, can still accept points.
            minX = (minX - tolerance);
            minZ = (minZ - tolerance);
            maxX = (maxX + tolerance);
            maxZ = (maxZ + tolerance);

            //Is de x-coordinaat van het bovenstaande punt binnen de minimum- en maximum x-coordinaten van
            //de lijn?
            //Is de z-coordinaat van het bovenstaande punt binnen de minimum- en maximum z-coordinaten van
            //de lijn?

            // The comparisons are strict, so a point exactly tolerance away from the box edge
            // counts as outside.
            if ((pointX <= minX) || (pointX >= maxX) ||
                (pointZ <= minZ) || (pointZ >= maxZ))
            {
                return false;
            }

            // The line is written as a*x + b*z + c = 0. For (0,0)-(2,0), a=0, b=2, c=0.
            double a = linePoint1Z - linePoint2Z;
            double b = linePoint2X - linePoint1X;
            double c = -(a * linePoint1X + b * linePoint1Z);

            double num = (a * pointX) + (b * pointZ) + c;

            // Dividing by the segment length turns the implicit value into a signed perpendicular
            // distance. For point (1,0.5) on (0,0)-(2,0): 2*0.5/2 = 0.5.
            double distanceIntersectionPointToLine = num / Compute2DDistance(linePoint1X, linePoint1Z, linePoint2X, linePoint2Z);

            return Math.Abs(distanceIntersectionPointToLine) < tolerance;
        }

        /// <summary>
        /// Removes the closing point that CheckIfPointIsInPolygon appended temporarily, so the
        /// caller's polygon is left unchanged.
        /// </summary>
        private static void UndoAddIfNeeded(GeometryLoop polygon, bool needed)
        {
            if (needed)
            {
                polygon.CalcPoints.RemoveAt(polygon.CalcPoints.Count - 1);
            }
        }

        /// <summary>
        /// Uses the winding-angle method. The polygon's CalcPoints list is changed for the duration
        /// of the call and restored on every return path.
        /// </summary>
        public static PointInPolygon CheckIfPointIsInPolygon(GeometryLoop polygon, double x, double z)
        {
            PointInPolygon toReturn = PointInPolygon.OutsidePolygon;
            bool cycleAdded = false;
            // Closes the loop by appending the first point when it differs from the last, so the
            // final edge is also walked. This must be undone before any return.
            if (polygon.CalcPoints.Count > 0 && (!polygon.CalcPoints[0].LocationEquals(polygon.CalcPoints[polygon.CalcPoints.Count - 1])))
            {
                polygon.CalcPoints.Add(polygon.CalcPoints[0]);
                cycleAdded = true;
            }

            // With two or fewer points, including the appended closing point, there is no area, so
            // the result stays OutsidePolygon.
            if (polygon.CalcPoints.Count > 2)
            {
                double deltaX = polygon[0].X - x;
                double deltaZ = polygon[0].Z - z;
                double absDeltaX = Math.Abs(deltaX);
                double absDeltaZ = Math.Abs(deltaZ);
                // A point that coincides with a vertex counts as on the edge, which also avoids
                // Atan2(0,0).
                if (absDeltaX < 1.0E-10 && absDeltaZ < 1.0E-10)
                {
                    UndoAddIfNeeded(polygon, cycleAdded);
                    return PointInPolygon.OnPolygonEdge;
                }

                double resultingPhiAngle = Math.Atan2(deltaZ, deltaX);

                int nrOfPoints = polygon.CalcPoints.Count;
                double sumAngle = 0;

                for (int i = 1; i < nrOfPoints; i++)
                {
                    //if angle = ±180 or 0, point is ON the border of the polygon -> return OnPolygonEdge
                    deltaX = polygon[i].X - x;
                    deltaZ = polygon[i].Z - z;

                    absDeltaX = Math.Abs(deltaX);
                    absDeltaZ = Math.Abs(deltaZ);

                    if (absDeltaX < 1.0E-10 && absDeltaZ < 1.0E-10)
                    {
                        UndoAddIfNeeded(polygon, cycleAdded);
                        return PointInPolygon.OnPolygonEdge;
                    }

                    double phiAngle = Math.Atan2(deltaZ, deltaX);

                    // Wraps the angle step into [-PI, PI] so each edge adds its signed turn rather
                    // than a jump of 2*PI.
                    double angleToAdd = phiAngle - resultingPhiAngle;
                    if (angleToAdd < -Math.PI)
                    {
                        angleToAdd += (2 * Math.PI);
                    }
                    else if (angleToAdd > Math.PI)
                    {
                        angleToAdd -= (2 * Math.PI);
                    }
                    // A step of ±PI means the point lies between two consecutive vertices, so it
                    // is on the edge.
                    if ((Math.PI - angleToAdd < 1.0E-10) || (Math.PI + angleToAdd < 1.0E-10))
                    {
                        UndoAddIfNeeded(polygon, cycleAdded);
                        return PointInPolygon.OnPolygonEdge;
                    }
                    sumAngle += angleToAdd;
                    resultingPhiAngle = phiAngle;
                }

                // Sum should never attain 360 degrees, so integer bound with a few decimals are used.s
                if (sumAngle > 5.969026041820607 || sumAngle < -5.969026041820607)
                {
                    toReturn = PointInPolygon.InsidePolygon;
                }
                else
                {
                    toReturn = PointInPolygon.OutsidePolygon;
                }
            }
            UndoAddIfNeeded(polygon, cycleAdded);
            return toReturn;
        }

        /// <summary>
        /// Intersects the circle with centre (aX,aY) and radius aR with the segment from (aX1,aY1)
        /// to (aX2,aY2). Note the argument order: both X values come first, then both Y values.
        /// </summary>
        public static List<Point2D> IntersectCircleline(double aX, double aY, double aR, double aX1, double aX2, double aY1, double aY2)
        {
            double dx = aX2 - aX1;
            double dXcenter = aX1 - aX;
            double dy = aY2 - aY1;
            double dYcenter = aY1 - aY;

            var intersectionPoints = new List<Point2D>(0);

            // A segment shorter than 1e-8 on both axes has a = 0 and would divide by zero, so it
            // is handled as a single point further down.
            if ((Math.Abs(dx) > 1e-8) || (Math.Abs(dy) > 1e-8))
            {
                // Solves a*t^2 + b*t + c = 0 for the parameter t along the segment. Only t in
                // [0,1], widened by 1e-8, lies on the segment.
                double a = dx * dx + dy * dy;
                double b = 2.0 * (dx * dXcenter + dy * dYcenter);
                double c = dXcenter * dXcenter + dYcenter * dYcenter - aR * aR;
                double d = b * b - 4.0 * a * c;
                // A discriminant of at most 1e-8 in absolute value is treated as tangent. A
                // negative discriminant below that leaves the list empty.
                if (d > 1e-8)
                {
                    // These two points could be the same.  Theory states that they will not be,
                    // but floating point errors can force them to be the same.
                    // see posting: https://www.embt.net/forum/msgboard.php?thid=1181
                    double t = (-b + Math.Sqrt(d)) / (2.0 * a);
                    if ((t >= -1.0e-8) && (t <= 1.0 + 1.0e-8))
                    {
                        intersectionPoints.Add(new Point2D { X = aX1 + t * dx, Z = aY1 + t * dy });
                    }
                    t = (-b - Math.Sqrt(d)) / (2.0 * a);
                    if ((t >= -1.0e-8) && (t <= 1.0 + 1.0e-8))
                    {
                        intersectionPoints.Add(new Point2D { X = aX1 + t * dx, Z = aY1 + t * dy });
                    }
                }
                else if (Math.Abs(d) <= 1e-8)
                {
                    // Case where the line is tangential to the circle, only one intersection point available.
                    double t = -b / (2.0 * a);
                    if ((t >= -1.0e-8) && (t <= 1.0 + 1.0e-8))
                    {
                        intersectionPoints.Add(new Point2D { X = aX1 + t * dx, Z = aY1 + t * dy });
                    }
                }
            }
            else if (Math.Abs(Math.Pow(dXcenter, 2.0) + Math.Pow(dYcenter, 2.0) - Math.Pow(aR, 2.0)) < 1e-8)
            {
                // Special case, start and end point are the same and equal to radius.
                intersectionPoints.Add(new Point2D { X = aX1, Z = aY1 });
            }

            return intersectionPoints;
        }

        /// <summary>
        /// Determines if x1 and x2 are equal within the given tolerance.
        /// </summary>
        public static bool AreEqual(double x1, double x2, double tolerance)
        {
            return Math.Abs(x1 - x2) < tolerance;
        }

        #region Private Members

        private struct LineConstant
        {
            public double X;
            public double Y;
            public double Z;
        }

        private static double CrossProduct(double pointAx, double pointAy, double pointBx, double pointBy)
        {
            return (pointAx * pointBy) - (pointBx * pointAy);
        }

        /// <returns>A line constant for the normal line between two given points</returns>
        private static LineConstant CalculateNormalLineConstants(double point1X, double point1Z, double point2X, double point2Z)
        {
            // Builds the line X*x + Y*z = Z from two points, with normal (dz, -dx). For
            // (0,0)-(1,1) this gives X=1, Y=-1, Z=0.
            return new LineConstant
            {
                X = point2Z - point1Z,
                Y = -(point2X - point1X),
                Z = (point2Z - point1Z) * point1X - (point2X - point1X) * point1Z
            };
        }

        /// <summary>
        /// Returns 'true' if the lines are parallel, 'false' if they are not. The lines are considered parallel when the slope's
        /// deviation lie completely within tolerance
        /// </summary>
        private static bool AreLinesParallel(double aLine1ConstantX, double aLine1ConstantY, double aLine2ConstantX,
                                            double aLine2ConstantY, double tolerance)
        {
            // This call passes its arguments as (x1, x2, y1, y2), while the caller passes (a1, a2,
            // b1, b2). The cross product is therefore taken over that reordered pairing.
            return Math.Abs(CrossProduct(aLine1ConstantX, aLine2ConstantX, aLine1ConstantY, aLine2ConstantY)) < tolerance;
        }

        /// <summary>
        /// Determines the intersection of two non-parallel lines. The lines are created using their
        /// 4 points of definition as an input. The function returns intersectionpoint and the
        /// offset at the line in which the intersection occurs. The function assumes the lines have
        /// at least two points.
        /// </summary>
        private static LineIntersection DetermineIf2DLinesIntersectWithExtrapolation(LineConstant aLine1Constant,
                                                                   LineConstant aLine2Constant,
                                                                   out Point2D aIntersectionPoint)
        {
            aIntersectionPoint = new Point2D(0, 0);

            //line 1
            double a1 = aLine1Constant.X;
            double b1 = aLine1Constant.Y;
            double c1 = aLine1Constant.Z;

            //line 2
            double a2 = aLine2Constant.X;
            double b2 = aLine2Constant.Y;
            double c2 = aLine2Constant.Z;

            LineIntersection intersection;

            // The tolerance is applied to the raw, unnormalised line constants, so the effective
            // angle tolerance grows smaller as the segments get longer.
            if (AreLinesParallel(a1, a2, b1, b2, cEpsilon))
            {
                //adjacent lines
                aIntersectionPoint = null;
                intersection = LineIntersection.Parallel;
            }
            else
            {
                // Cramer's rule for the two line equations. The denominator is non-zero because
                // parallel lines were excluded above.
                double xIntersection = (b2 * c1 - b1 * c2) / (a1 * b2 - a2 * b1);
                double yIntersection = (c1 * a2 - c2 * a1) / (a2 * b1 - a1 * b2);

                aIntersectionPoint.X = xIntersection;
                aIntersectionPoint.Z = yIntersection;

                intersection = LineIntersection.Intersects;
            }

            return intersection;
        }

        private static double Compute2DDistance(double aX1, double aY1, double aX2, double aY2)
        {
            double deltaX = aX1 - aX2;
            double deltaY = aY1 - aY2;
            return Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
        }

        private static LineIntersection DetermineIf2DLinesIntersectStrickly(double point1X, double point1Z, double point2X, double point2Z,
                                                                     double point3X, double point3Z, double point4X, double point4Z,
                                                                     out Point2D intersectionPoint, double tolerance)
        {
            LineConstant line1 = CalculateNormalLineConstants(point1X, point1Z, point2X, point2Z);
            LineConstant line2 = CalculateNormalLineConstants(point3X, point3Z, point4X, point4Z);
            LineIntersection lineIntersection = DetermineIf2DLinesIntersectWithExtrapolation(line1, line2, out intersectionPoint);

            //If extrapolated intersection falls between lines, then the intersection is true
            //else if not, then the line intersection does not occur, hence return null

            if (lineIntersection == LineIntersection.Intersects)
            {
                // The extrapolated crossing only counts when it lies on both finite segments.
                if (!DoesPointExistInLine(point1X, point1Z, point2X, point2Z, intersectionPoint.X, intersectionPoint.Z, tolerance)
                    || !DoesPointExistInLine(point3X, point3Z, point4X, point4Z, intersectionPoint.X, intersectionPoint.Z, tolerance))
                {
                    intersectionPoint = null;
                    lineIntersection = LineIntersection.NoIntersection;
                }
            }
            else if (lineIntersection == LineIntersection.Parallel)
            {
                //if lines are parallel and have the same slope, then they may intersect at this tolerance.
                //Check if both lines overlap at some point, return that point
                if (!DoLinesAtLeastPartialyOverlap(point1X, point1Z, point2X, point2Z, point3X, point3Z, point4X, point4Z, tolerance))
                {
                    if (DetermineIfPointsCoincide(point1X, point1Z, point3X, point3Z, tolerance) ||
                        DetermineIfPointsCoincide(point1X, point1Z, point4X, point4Z, tolerance))
                    {
                        intersectionPoint = new Point2D(point1X, point1Z);
                        lineIntersection = LineIntersection.Intersects;
                    }
                    if (DetermineIfPointsCoincide(point2X, point2Z, point3X, point3Z, tolerance) ||
                        DetermineIfPointsCoincide(point2X, point2Z, point4X, point4Z, tolerance))
                    {
                        intersectionPoint = new Point2D(point2X, point2Z);
                        lineIntersection = LineIntersection.Intersects;
                    }
                }
            }

            return lineIntersection;
        }

        private static bool DoLinesAtLeastPartialyOverlap(double point1X, double point1Z, double point2X, double point2Z,
                                                   double point3X, double point3Z, double point4X, double point4Z,
                                                   double tolerance)
        {
            if (!AreLinesParallel(point1X, point1Z, point2X, point2Z, point3X, point3Z, point4X, point4Z, tolerance))
            {
                return false;
            }

            bool areEqual = true;
            
            // Double.Epsilon is the smallest positive double, so only exactly vertical segments
            // take the z-based branch.
            if (Math.Abs(point1X - point2X) < Double.Epsilon)
            {
                //lines are vertical and thus lines overlap based on z-coordinate; x-coordinate is the same
                double maxZOne = Math.Max(point1Z, point2Z);
                double minZOne = Math.Min(point1Z, point2Z);
                double maxZSecond = Math.Max(point3Z, point4Z);
                double minZSecond = Math.Min(point3Z, point4Z);

                // Segments that only touch at an end do not count as overlapping, because the
                // comparisons use <= and >=.
                if ((maxZOne <= minZSecond) || (minZOne >= maxZSecond))
                {
                    areEqual = false;
                }
            }
            else
            {
                //line overlap is based on x-coordinate side, use that coordinate to compare the two lines
                double maxX = Math.Max(point1X, point2X);
                double minX = Math.Min(point1X, point2X);
                double maxXSecond = Math.Max(point3X, point4X);
                double minXSecond = Math.Min(point3X, point4X);

                if ((maxX <= minXSecond) || (minX >= maxXSecond))
                {
                    areEqual = false;
                }
            }

            return areEqual;
        }

        private static bool AreLinesParallel(double point1X, double point1Z, double point2X, double point2Z,
                                      double point3X, double point3Z, double point4X, double point4Z,
                                      double tolerance)
        {
            double vectorX1 = point2X - point1X;
            double vectorY1 = point2Z - point1Z;
            double vectorX2 = point4X - point3X;
            double vectorY2 = point4Z - point3Z;

            Normalize(ref vectorX1, ref vectorY1);
            Normalize(ref vectorX2, ref vectorY2);

            return AreLinesParallel(vectorX1, vectorY1, vectorX2, vectorY2, tolerance);
        }

        /// <summary>
        /// Leaves a zero vector unchanged, avoiding a division by zero.
        /// </summary>
        private static void Normalize(ref double pointX, ref double pointY)
        {
            double magnitude = Math.Sqrt(pointX * pointX + pointY * pointY);
            if (magnitude != 0)
            {
                pointX = pointX / magnitude;
                pointY = pointY / magnitude;
            }
        }

        private static bool DetermineIfPointsCoincide(double point1X, double point1Z, double point2X, double point2Z, double tolerance)
        {
            if (Math.Abs(point1X - point2X) < tolerance && Math.Abs(point1Z - point2Z) < tolerance)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
