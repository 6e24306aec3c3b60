namespace Quarovan.WTIStability.Data.Geo
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Custom geometry loop class that holds a collection of geometry curves
    /// </summary>
    public class GeometryLoop : GeometryPointString
    {
        /// <summary>
        /// Holds the collection geometry curves that make up the current loop
        /// </summary>
        private readonly List<GeometryCurve> curveList = new List<GeometryCurve>();

        /// <summary>
        /// Gets the list of geometry curves for the current instance
        /// </summary>
        public List<GeometryCurve> CurveList
        {
            get
            {
                return this.curveList;
            }
        }

        /// <summary>
        /// Gets the complete list of calculation points that make up the loop
        /// </summary>
        [XmlIgnore] // in order to avoid duplicates in serialization and deserialization
        public override List<Point2D> CalcPoints
        {
            get
            {
                // The point list is built from the curves on first access, and Points is then
                // synced to it; after a change to CurveList, calcPoints must be cleared before the
                // change shows.
                if (this.calcPoints.Count == 0)
                {
                    this.PopulateLoopPointList();
                    this.SyncPoints();
                }

                return this.calcPoints;
            }
        }

        /// <summary>
        /// Check whether geometry loop is closed
        /// </summary>
        /// <returns>True if Geometry Loop is closed</returns>
        public bool IsLoop()
        {
            // At least three curves are needed before the loop can be closed.
            if (this.CurveList.Count <= 2)
            {
                return false;
            }

            GeometryCurve firstCurve = this.curveList[0];
            GeometryCurve lastCurve = this.curveList[this.curveList.Count - 1];
            // The ends are compared with ==, so curves only count as joined when they share the
            // same point objects.
            if (firstCurve.HeadPoint == lastCurve.HeadPoint || firstCurve.HeadPoint == lastCurve.EndPoint ||
                firstCurve.EndPoint == lastCurve.HeadPoint || firstCurve.EndPoint == lastCurve.EndPoint)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check whether the specified point lies in the loop area
        /// </summary>
        /// <param name="aPoint">A specified calculation point</param>
        /// <returns>True if the point is inside or on the Loop</returns>
        public bool IsPointInLoopArea(Point2D aPoint)
        {
            return Routines2D.CheckIfPointIsInPolygon(this, aPoint.X, aPoint.Z) != PointInPolygon.OutsidePolygon;
        }

        /// <summary>
        /// Populates the loop calculation point collection
        /// </summary>
        private void PopulateLoopPointList()
        {
            if (this.calcPoints.Count > 0)
            {
                return;
            }

            for (var i = 0; i < this.curveList.Count; i++)
            {
                if (i == 0)
                {
                    this.calcPoints.Add(this.curveList[i].HeadPoint);
                    this.calcPoints.Add(this.curveList[i].EndPoint);
                }
                else
                {
                    if (this.curveList[i].HeadPoint == this.calcPoints[this.calcPoints.Count - 1])
                    {
                        this.calcPoints.Add(this.curveList[i].EndPoint);
                    }
                    else if (this.curveList[i].EndPoint == this.calcPoints[this.calcPoints.Count - 1])
                    {
                        this.calcPoints.Add(this.curveList[i].HeadPoint);
                    }
                    else
                    {
                        // When the second curve does not meet the first curve's end point, the
                        // first curve may have been taken backwards, so it is reversed and the
                        // test is repeated.
                        if (this.calcPoints.Count == 2)
                        {
                            this.calcPoints.Reverse();
                        }

                        if (this.curveList[i].HeadPoint == this.calcPoints[this.calcPoints.Count - 1])
                        {
                            this.calcPoints.Add(this.curveList[i].EndPoint);
                        }
                        else if (this.curveList[i].EndPoint == this.calcPoints[this.calcPoints.Count - 1])
                        {
                            this.calcPoints.Add(this.curveList[i].HeadPoint);
                        }
                    }
                }
            }

            // A closed chain ends back at its first point, so that repeat is dropped and the loop
            // is implied to close.
            if (this.calcPoints.Count > 0 && this.calcPoints[0] == this.calcPoints[this.calcPoints.Count - 1])
            {
                this.calcPoints.RemoveAt(this.calcPoints.Count - 1);
            }
        }
    }
}
